/*
 * Wraps an unmanaged upload parameter record: the file name and type record embedded by value,
 * followed by an upload options value. The public constructors allocate an owned, unzeroed block
 * and register it in NativeToManagedMap by address. The pointer constructor adopts memory without
 * ownership or registration, and __GetOrCreateInstance registers it only on request. Dispose
 * unregisters, frees only owned memory, and zeroes __Instance, so a second Dispose does nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace BraleLix.ZENLELIX
{
    /// <summary>
    /// <para>Parameter structure for ZENLELIX camera upload functions.</para>
    /// </summary>
    public unsafe class ZenlelixUploadParams : IDisposable
    {
        /// <summary>
        /// Size = 24 fits the 16-byte file record and the four-byte options enum, padded out to 24
        /// bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        public struct __Internal
        {
            /// <summary>
            /// Binds to a Cdecl export by its exact name; it takes a destination pointer and a
            /// source pointer and returns a pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("../ZENLELIX.dll", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="??0csiUploadParams@ZENLELIX@@QEAA@AEBU01@@Z")]
            internal static extern global::System.IntPtr cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            
            /// <summary>
            /// Laid out inline, so fileName and fileType sit at the start of this block rather than
            /// behind a separate pointer.
            /// </summary>
            internal global::BraleLix.ZENLELIX.ZenlelixFileTransferParams.__Internal fileParams;
            
            /// <summary>
            /// Holds a ZenlelixUploadOptions value, such as 1 to ignore the checksum.
            /// </summary>
            internal global::BraleLix.ZENLELIX.ZenlelixUploadOptions options;
        }

        /// <summary>
        /// A static, thread-safe map from address to wrapper; an entry keeps its wrapper alive
        /// until that wrapper is disposed.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, ZenlelixUploadParams> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, ZenlelixUploadParams>();

        /// <summary>
        /// Set only by the constructors that allocate the block; Dispose frees memory only when it
        /// is true.
        /// </summary>
        protected bool __ownsNativeInstance;

        public IntPtr __Instance { get; protected set; }

        internal static ZenlelixUploadParams __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            return new ZenlelixUploadParams((void*) native, skipVTables);
        }

        /// <summary>
        /// A zero address gives null; an address already registered gives its existing wrapper;
        /// anything else gets a fresh non-owning wrapper, which is stored only when saveInstance is
        /// true.
        /// </summary>
        internal static ZenlelixUploadParams __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            ZenlelixUploadParams managed;
            if (NativeToManagedMap.TryGetValue(native, out managed))
                return managed;
            managed = ZenlelixUploadParams.__CreateInstance(native, skipVTables);
            if (saveInstance)
                NativeToManagedMap[native] = managed;
            return managed;
        }

        internal static ZenlelixUploadParams __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new ZenlelixUploadParams(native, skipVTables);
        }

        /// <summary>
        /// Copies the struct into a new AllocHGlobal block, which the private constructor below
        /// then marks as owned.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// Chains to the pointer constructor first, so __Instance is set before this body marks it
        /// owned and uses it as the map key.
        /// </summary>
        private ZenlelixUploadParams(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
        }

        /// <summary>
        /// Leaves __Instance zero for a null pointer; otherwise it adopts the address without
        /// taking ownership.
        /// </summary>
        protected ZenlelixUploadParams(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }

        /// <summary>
        /// The allocated bytes are not cleared, so options and the file pointers are arbitrary
        /// until they are written.
        /// </summary>
        public ZenlelixUploadParams()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
        }

        /// <summary>
        /// Copies the source's bytes into a new owned block; the embedded string pointers are
        /// copied as they are, so this wrapper and the source refer to the same strings.
        /// </summary>
        public ZenlelixUploadParams(ZenlelixUploadParams _0)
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
        /// Removes the map entry, then frees owned memory, then zeroes __Instance; the early return
        /// makes repeated calls harmless.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            ZenlelixUploadParams __dummy;
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }
    }
}
