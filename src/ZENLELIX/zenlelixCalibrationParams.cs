/*
 * Wraps an unmanaged record of calibration settings: a region of interest, left and right
 * extrapolation, the first valid pixel, a target value, an improvement flag, contrast and
 * brightness. Memory handling matches the other parameter wrappers. The public constructors
 * allocate an owned, unzeroed block and register it in NativeToManagedMap, the pointer constructor
 * adopts memory without ownership, and Dispose unregisters, frees owned memory and zeroes
 * __Instance. The fields are reached by casting __Instance to __Internal*.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace BraleLix.ZENLELIX
{
    /// <summary>
    /// <para>zenlelixCalibrationParams - CLASS.  This class contains parameters</para>
    /// <para>to customize how a calibration is performed.</para>
    /// </summary>
    public unsafe class zenlelixCalibrationParams : IDisposable
    {
        /// <summary>
        /// Sequential layout keeps the declaration order with natural alignment, and Size sets a
        /// minimum of 76 bytes; reordering or inserting fields moves every later offset.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 76)]
        public struct __Internal
        {
            /// <summary>
            /// Binds to a Cdecl export by its exact entry-point name; it takes a destination
            /// pointer and a source pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("../ZENLELIX.dll", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="??0csiCalibrationParams@ZENLELIX@@QEAA@AEBU01@@Z")]
            internal static extern global::System.IntPtr cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            
            /// <summary>
            /// Flags are stored as single bytes, and each flag is followed by padding up to the
            /// next eight-byte field.
            /// </summary>
            internal byte enableROI;
            
            internal long yStartROI;
            
            internal long heightROI;
            
            internal byte enableExtrapolationLeft;
            
            internal byte enableExtrapolationRight;
            
            internal long extrapolationLeft;
            
            internal long extrapolationRight;
            
            internal long extrapolationWidth;
            
            /// <summary>
            /// The only unsigned integer in the record; the other counts and positions are signed
            /// long.
            /// </summary>
            internal ulong firstValidPixel;
            
            internal long targetValue;
            
            internal byte calcImprove;
            
            /// <summary>
            /// The two double fields come last, after the calcImprove byte and its padding.
            /// </summary>
            internal double contrast;
            
            internal double brightness;
        }

        /// <summary>
        /// A static, thread-safe map from native address to wrapper; disposing a wrapper removes
        /// its entry.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, zenlelixCalibrationParams> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, zenlelixCalibrationParams>();

        /// <summary>
        /// True only for blocks this class allocated, either directly or through __CopyValue.
        /// </summary>
        protected bool __ownsNativeInstance;

        public IntPtr __Instance { get; protected set; }

        internal static zenlelixCalibrationParams __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            return new zenlelixCalibrationParams((void*) native, skipVTables);
        }

        /// <summary>
        /// A zero pointer gives null; a registered address gives its existing wrapper; otherwise a
        /// non-owning wrapper is created, and it is registered only when saveInstance is true.
        /// </summary>
        internal static zenlelixCalibrationParams __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == IntPtr.Zero)
                return null;
            zenlelixCalibrationParams managed;
            if (NativeToManagedMap.TryGetValue(native, out managed))
                return managed;
            managed = zenlelixCalibrationParams.__CreateInstance(native, skipVTables);
            if (saveInstance)
                NativeToManagedMap[native] = managed;
            return managed;
        }

        internal static zenlelixCalibrationParams __CreateInstance(__Internal native, bool skipVTables = false)
        {
            return new zenlelixCalibrationParams(native, skipVTables);
        }

        /// <summary>
        /// Allocates a block and copies the struct value into it; ownership passes to the private
        /// constructor that calls this.
        /// </summary>
        private static void* __CopyValue(__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(__Internal));
            *(__Internal*) ret = native;
            return ret.ToPointer();
        }

        /// <summary>
        /// The chained constructor assigns __Instance first, so the map key used here is the new
        /// block's address.
        /// </summary>
        private zenlelixCalibrationParams(__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
        }

        /// <summary>
        /// Adopts an existing block without ownership, so Dispose never frees it; a null pointer
        /// leaves the wrapper empty.
        /// </summary>
        protected zenlelixCalibrationParams(void* native, bool skipVTables = false)
        {
            if (native == null)
                return;
            __Instance = new IntPtr(native);
        }

        /// <summary>
        /// The settings start as arbitrary bytes, because AllocHGlobal does not clear memory; write
        /// every field that the native side reads.
        /// </summary>
        public zenlelixCalibrationParams()
        {
            __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
        }

        /// <summary>
        /// Makes an independent owned copy of every field; the record holds no pointers, so the two
        /// copies share no memory afterwards.
        /// </summary>
        public zenlelixCalibrationParams(zenlelixCalibrationParams _0)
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
        /// Unregisters and, if owned, frees the block, then zeroes __Instance so further calls
        /// return at once.
        /// </summary>
        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            if (__Instance == IntPtr.Zero)
                return;
            zenlelixCalibrationParams __dummy;
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }
    }
}
