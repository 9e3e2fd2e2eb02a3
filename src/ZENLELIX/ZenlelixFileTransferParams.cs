/*
 * Wraps an unmanaged pair of UTF-8 string pointers, file name and file type, which makes up the
 * file part of the download and upload records. The block follows the same ownership scheme as the
 * other parameter wrappers: owned when allocated here, adopted otherwise, and tracked by address
 * in NativeToManagedMap. Each string pointer also has its own ownership flag, which is set when a
 * value is assigned through FileName or FileType. Dispose releases the flagged strings with
 * FreeCoTaskMem before it frees the block, so strings must be assigned through the properties to
 * keep each pointer and its flag in step.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace BraleLix.ZENLELIX
{
    /// <summary>
    /// <para>Parameter structure for ZENLELIX camera file transfer functions.</para>
    /// </summary>
    public unsafe partial class ZenlelixFileTransferParams : IDisposable
    {
        /// <summary>
        /// Two pointer fields in 16 bytes; the download and upload records embed this same layout
        /// at their start.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        public struct __Internal
        {
            [SuppressUnmanagedCodeSecurity]
            [DllImport("../ZENLELIX.dll", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="??0csiFileTransferParams@ZENLELIX@@QEAA@AEBU01@@Z")]
            internal static extern global::System.IntPtr cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            
            /// <summary>
            /// Either zero or a pointer to a zero-terminated UTF-8 string; no length is stored.
            /// </summary>
            internal global::System.IntPtr fileName;
            
            internal global::System.IntPtr fileType;
        }

        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, ZenlelixFileTransferParams> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, ZenlelixFileTransferParams>();

        /// <summary>
        /// True only after FileName assigned a non-null value; pointers copied from another wrapper
        /// or adopted with the block leave it false and are never freed here.
        /// </summary>
        private bool __fileName_OwnsNativeMemory;

        /// <summary>
        /// Follows the same rule as the file name flag, but for the fileType pointer.
        /// </summary>
        private bool __fileType_OwnsNativeMemory;

        protected bool __ownsNativeInstance;

        public IntPtr __Instance { get; protected set; }

        internal static ZenlelixFileTransferParams __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            return new ZenlelixFileTransferParams((void*) native, skipVTables);
        }

        /// <summary>
        /// A wrapper already registered for the address is returned as it is; a new one is stored
        /// in the map only when saveInstance is true, and a zero pointer gives null.
        /// </summary>
        internal static ZenlelixFileTransferParams __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            ZenlelixFileTransferParams managed;
            if (NativeToManagedMap.TryGetValue(native, out managed))
                return managed;
            managed = ZenlelixFileTransferParams.__CreateInstance(native, skipVTables);
            if (saveInstance)
                NativeToManagedMap[native] = managed;
            return managed;
        }

        internal static ZenlelixFileTransferParams __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new ZenlelixFileTransferParams(native, skipVTables);
        }

        /// <summary>
        /// The new block starts as a byte copy of the struct, so it points at the same strings, and
        /// neither ownership flag is set for it.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*) ret = native;
            return ret.ToPointer();
        }

        private ZenlelixFileTransferParams(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
        }

        /// <summary>
        /// A wrapper built this way owns neither the block nor its strings, so its Dispose only
        /// removes the map entry.
        /// </summary>
        protected ZenlelixFileTransferParams(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }

        /// <summary>
        /// The new block is not zeroed, so assign both properties before reading either of them.
        /// </summary>
        public ZenlelixFileTransferParams()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
        }

        /// <summary>
        /// After the byte copy, both blocks hold the source's string pointers and this wrapper's
        /// flags are false. For each string the source owns, the setter then swaps in this
        /// wrapper's own copy. For example, if the source set "image.raw" itself, the result is two
        /// separate buffers, each freed by its own Dispose. Strings the source only adopted stay
        /// shared and are not owned by either wrapper.
        /// </summary>
        public ZenlelixFileTransferParams(ZenlelixFileTransferParams _0)
        {
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
            *((__Internal*) __Instance) = *((__Internal*) _0.__Instance);
            // The setter runs while this wrapper's flag is still false, so the shared pointer is
            // passed to ReplaceUTF8 marked as not owned.
            if (_0.__fileName_OwnsNativeMemory)
                FileName = _0.FileName;
            if (_0.__fileType_OwnsNativeMemory)
                FileType = _0.FileType;
        }

        public void Dispose()
        {
            Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
        }

        /// <summary>
        /// Also frees the file name and type that this wrapper set.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            // The strings are freed before the block because their pointers are read out of it; if
            // the block were freed first, the strings could no longer be reached.
            if (__Instance == IntPtr.Zero)
                return;
            ZenlelixFileTransferParams __dummy;
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            if (__fileName_OwnsNativeMemory)
                Marshal.FreeCoTaskMem(((__Internal*) __Instance)->fileName);
            if (__fileType_OwnsNativeMemory)
                Marshal.FreeCoTaskMem(((__Internal*) __Instance)->fileType);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

        /// <summary>
        /// The native UTF-8 file name; a value set here is a copy that this wrapper owns.
        /// </summary>
        public string FileName
        {
            // PtrToStringUTF8 returns null for a zero pointer; otherwise it decodes bytes up to
            // the first zero byte as UTF-8.
            get => Marshal.PtrToStringUTF8(((__Internal*) __Instance)->fileName);
            // Passes the current pointer and its current ownership flag to
            // Util.Convert.ReplaceUTF8 and stores the pointer it returns. The flag is updated only
            // afterwards, so ReplaceUTF8 sees the old ownership; assigning null leaves the flag
            // false.
            set
            {
                ((__Internal*) __Instance)->fileName = Util.Convert.ReplaceUTF8(((__Internal*) __Instance)->fileName, __fileName_OwnsNativeMemory, value);
                __fileName_OwnsNativeMemory = value != null;
            }
        }

        /// <summary>
        /// The native UTF-8 file type; a value set here is a copy that this wrapper owns.
        /// </summary>
        public string FileType
        {
            // Reads the fileType pointer the same way as FileName, returning null when it is zero.
            get => Marshal.PtrToStringUTF8(((__Internal*) __Instance)->fileType);
            // Uses the same order as the FileName setter: first replace the pointer under the old
            // flag, then set the flag from whether the new value is non-null.
            set
            {
                ((__Internal*) __Instance)->fileType = Util.Convert.ReplaceUTF8(((__Internal*) __Instance)->fileType, __fileType_OwnsNativeMemory, value);
                __fileType_OwnsNativeMemory = value != null;
            }
        }
    }
}
