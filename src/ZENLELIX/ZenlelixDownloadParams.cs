/*
 * Wraps an unmanaged block that holds a download parameter record: an embedded file transfer
 * record followed by a download options value. A wrapper either allocates the block with
 * AllocHGlobal and owns it, or adopts a pointer it does not own. NativeToManagedMap maps each
 * registered address back to its wrapper, so a lookup by pointer returns the same object. Dispose
 * removes the map entry, frees the block only when this wrapper owns it, and zeroes __Instance, so
 * later calls return straight away.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace BraleLix.ZENLELIX
{
    /// <summary>
    /// <para>Parameter structure for ZENLELIX camera download functions.</para>
    /// </summary>
    public unsafe class ZenlelixDownloadParams : IDisposable
    {
        /// <summary>
        /// Size = 24 fits the 16-byte embedded file record plus the four-byte options enum, padded
        /// out to 24 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        public struct __Internal
        {
            /// <summary>
            /// Binds to a Cdecl export by its exact entry-point name and takes a destination
            /// pointer and a source pointer, so the DLL must export exactly that symbol.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("../ZENLELIX.dll", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="??0csiDownloadParams@ZENLELIX@@QEAA@AEBU01@@Z")]
            internal static extern global::System.IntPtr cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            
            /// <summary>
            /// Embedded by value, not by pointer, so its two string pointers take up the first 16
            /// bytes of this block.
            /// </summary>
            internal global::BraleLix.ZENLELIX.ZenlelixFileTransferParams.__Internal fileParams;
            
            internal global::BraleLix.ZENLELIX.ZenlelixDownloadOptions options;
        }

        /// <summary>
        /// Static and shared across threads, keyed by native address; an entry keeps its wrapper
        /// reachable until Dispose removes it.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, ZenlelixDownloadParams> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, ZenlelixDownloadParams>();

        /// <summary>
        /// True only when this wrapper allocated the block itself; Dispose frees memory only in
        /// that case.
        /// </summary>
        protected bool __ownsNativeInstance;

        public IntPtr __Instance { get; protected set; }

        internal static ZenlelixDownloadParams __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            return new ZenlelixDownloadParams((void*) native, skipVTables);
        }

        /// <summary>
        /// Returns the wrapper already registered for the pointer if there is one. Otherwise it
        /// builds a non-owning wrapper and registers it only when saveInstance is true, so two
        /// unsaved calls give two distinct objects. A zero pointer returns null.
        /// </summary>
        internal static ZenlelixDownloadParams __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            ZenlelixDownloadParams managed;
            if (NativeToManagedMap.TryGetValue(native, out managed))
                return managed;
            managed = ZenlelixDownloadParams.__CreateInstance(native, skipVTables);
            if (saveInstance)
                NativeToManagedMap[native] = managed;
            return managed;
        }

        internal static ZenlelixDownloadParams __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new ZenlelixDownloadParams(native, skipVTables);
        }

        /// <summary>
        /// Copies the struct value into a new AllocHGlobal block, and the caller must then track
        /// that block for freeing.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// The chained constructor stores the copied pointer first; only then can this body mark it
        /// owned and register it under __Instance.
        /// </summary>
        private ZenlelixDownloadParams(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
        }

        /// <summary>
        /// Adopts the pointer without owning or registering it; a null pointer leaves __Instance
        /// zero, so Dispose then does nothing.
        /// </summary>
        protected ZenlelixDownloadParams(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }

        /// <summary>
        /// AllocHGlobal does not zero memory, so the fields hold arbitrary bytes until they are
        /// written.
        /// </summary>
        public ZenlelixDownloadParams()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
        }

        /// <summary>
        /// Allocates a new owned block and copies the source's bytes into it; the string pointers
        /// inside the embedded file record are copied as they are, so both blocks point at the same
        /// strings.
        /// </summary>
        public ZenlelixDownloadParams(ZenlelixDownloadParams _0)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
            *((__Internal*) __Instance) = *((__Internal*) _0.__Instance);
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// The first call zeroes __Instance, so further calls are harmless. The map entry is
        /// removed before the memory is freed, so a lookup never returns a wrapper for a freed
        /// block.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            ZenlelixDownloadParams __dummy;
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }
    }
}
