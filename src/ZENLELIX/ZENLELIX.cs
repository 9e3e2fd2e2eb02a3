/*
 * Interop wrappers for three native structs. Each wrapper keeps a pointer to native memory in
 * __Instance, a flag for whether it owns that memory, and a static map from native pointer to
 * wrapper. Wrappers built from a struct value copy it into memory from Marshal.AllocHGlobal, own
 * that memory and enter themselves in the map. Wrappers built from a pointer only refer to it.
 * __GetOrCreateInstance reuses a mapped wrapper for a pointer and otherwise wraps the pointer
 * without taking ownership. ZenlelixFeatureParameter is the one class here that frees memory, in
 * Dispose, and only memory it owns.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using BraleLix.ZENLELIX;

namespace BraleLix.ZENLELIX
{

    /// <summary>
    /// An object providing list of feature node data
    /// </summary>
    public unsafe class ZenlelixFeatureParameter : IDisposable
    {
        
        /// <summary>
        /// Sequential layout keeps the fields in declaration order. Size makes the struct at least
        /// 2696 bytes, and that size is what sizeof and the allocations below use.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 2696)]
        public struct __Internal
        {
            internal ZenlelixFeatureType type;
            
            internal ZenlelixFeatureVisibility visibility;
            
            internal ZenlelixAccessMode access;
            
            internal ZenlelixDisplayNotation displayNotation;
            
            internal ZenlelixRepresentation representation;
            
            internal sbyte displayPrecision;
            
            internal long valueInt;
            
            internal long incrementInt;
            
            internal long minimumInt;
            
            internal long maximumInt;
            
            internal double valueFlt;
            
            internal double incrementFlt;
            
            internal double minimumFlt;
            
            internal double maximumFlt;
            
            /// <summary>
            /// Text fields are fixed 512-byte inline buffers, so copying the struct also copies
            /// their contents.
            /// </summary>
            internal fixed sbyte valueStr[512];
            
            internal ulong maximumStringLength;
            
            internal long level;
            
            internal uint enumCounter;
            
            internal sbyte enumIndex;
            
            internal fixed sbyte displayName[512];
            
            internal fixed sbyte name[512];
            
            internal fixed sbyte tooltip[512];
            
            internal fixed sbyte valueUnit[512];
            
            internal ulong featureRegLength;
            
            internal long featureRegAddress;
            
            internal byte isFeature;
            
            /// <summary>
            /// cctor imports a native entry point that takes a target instance pointer and a source
            /// pointer and returns a pointer.
            /// </summary>
            [SuppressUnmanagedCodeSecurity]
            [DllImport("../ZENLELIX.dll", CallingConvention = global::System.Runtime.InteropServices.CallingConvention.Cdecl,
                EntryPoint="??0csiFeatureParameter@ZENLELIX@@QEAA@AEBU01@@Z")]
            internal static extern global::System.IntPtr cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
        }

        public global::System.IntPtr __Instance { get; protected set; }

        /// <summary>
        /// This is true only for memory the wrapper allocated itself; otherwise Dispose frees
        /// nothing.
        /// </summary>
        protected bool __ownsNativeInstance;

        /// <summary>
        /// Wraps an existing native pointer without owning it and without entering it in the map.
        /// </summary>
        internal static ZenlelixFeatureParameter __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            return new ZenlelixFeatureParameter((ZenlelixFeatureParameter.__Internal*) native, skipVTables);
        }

        /// <summary>
        /// Returns null for a zero pointer, or the mapped wrapper when the pointer is in the map.
        /// Otherwise it returns a new non-owning wrapper that is stored only when saveInstance is
        /// true. Two calls with the same unmapped pointer and saveInstance false therefore give two
        /// wrappers.
        /// </summary>
        internal static ZenlelixFeatureParameter __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            if (native == global::System.IntPtr.Zero)
                return null;
            ZenlelixFeatureParameter managed;
            if (NativeToManagedMap.TryGetValue(native, out managed))
                return managed;
            var result = ZenlelixFeatureParameter.__CreateInstance(native, skipVTables);
            if (saveInstance)
                NativeToManagedMap[native] = result;
            return result;
        }

        /// <summary>
        /// Shared by all instances and threads; ConcurrentDictionary allows lookups and updates to
        /// run at the same time.
        /// </summary>
        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, ZenlelixFeatureParameter> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, ZenlelixFeatureParameter>();

        internal static ZenlelixFeatureParameter __CreateInstance(ZenlelixFeatureParameter.__Internal native, bool skipVTables = false)
        {
            return new ZenlelixFeatureParameter(native, skipVTables);
        }

        /// <summary>
        /// Copies a struct value into newly allocated unmanaged memory and returns a pointer to
        /// that memory.
        /// </summary>
        private static void* __CopyValue(ZenlelixFeatureParameter.__Internal native)
        {
            var ret = Marshal.AllocHGlobal(sizeof(ZenlelixFeatureParameter.__Internal));
            *(ZenlelixFeatureParameter.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private ZenlelixFeatureParameter(ZenlelixFeatureParameter.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            // The copy is owned and registered, so Dispose frees it and removes it from the map.
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
        }

        protected ZenlelixFeatureParameter(void* native, bool skipVTables = false)
        {
            // A null pointer leaves __Instance at IntPtr.Zero, so Dispose later returns at once.
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

        public ZenlelixFeatureParameter()
        {
            // Marshal.AllocHGlobal does not clear memory, so the fields hold whatever the
            // allocation contained until they are written.
            __Instance = Marshal.AllocHGlobal(sizeof(ZenlelixFeatureParameter.__Internal));
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
        }

        public ZenlelixFeatureParameter(BraleLix.ZENLELIX.ZenlelixFeatureParameter _0)
        {
            // Copies the whole struct, fixed text buffers included, into a new owned allocation,
            // so later changes to either object do not affect the other. _0 must have a non-zero
            // __Instance, because it is dereferenced.
            __Instance = Marshal.AllocHGlobal(sizeof(ZenlelixFeatureParameter.__Internal));
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
            *((ZenlelixFeatureParameter.__Internal*) __Instance) = *((ZenlelixFeatureParameter.__Internal*) _0.__Instance);
        }

        public void Dispose()
        {
            Dispose(true, __ownsNativeInstance);
        }

        protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
        {
            // Returns at once when __Instance is already zero, so repeated Dispose calls do
            // nothing.
            if (__Instance == IntPtr.Zero)
                return;
            ZenlelixFeatureParameter __dummy;
            // The map entry is removed before any freeing. A non-owning wrapper only leaves the
            // map, and its memory stays with its owner.
            NativeToManagedMap.TryRemove(__Instance, out __dummy);
            if (__ownsNativeInstance)
                Marshal.FreeHGlobal(__Instance);
            __Instance = IntPtr.Zero;
        }

    }

    public unsafe partial class ZenlelixEventUserData
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        public partial struct __Internal
        {
            /// <summary>
            /// The only field is one native pointer, which fills the 8 bytes set by Size in a
            /// 64-bit process.
            /// </summary>
            internal global::System.IntPtr userData;
        }

        /// <summary>
        /// Follows the same pattern as ZenlelixFeatureParameter, but the class has no public
        /// constructor and no Dispose. Instances come only from __CreateInstance and
        /// __GetOrCreateInstance.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        protected bool __ownsNativeInstance;

        internal static ZenlelixEventUserData __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            return new ZenlelixEventUserData((ZenlelixEventUserData.__Internal*) native, skipVTables);
        }

        internal static ZenlelixEventUserData __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            // Same lookup rules as above: null for zero, the map entry if one exists, and
            // otherwise a non-owning wrapper saved only on request.
            if (native == global::System.IntPtr.Zero)
                return null;
            ZenlelixEventUserData managed;
            if (NativeToManagedMap.TryGetValue(native, out managed))
                return managed;
            var result = ZenlelixEventUserData.__CreateInstance(native, skipVTables);
            if (saveInstance)
                NativeToManagedMap[native] = result;
            return result;
        }

        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, ZenlelixEventUserData> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, ZenlelixEventUserData>();

        internal static ZenlelixEventUserData __CreateInstance(ZenlelixEventUserData.__Internal native, bool skipVTables = false)
        {
            return new ZenlelixEventUserData(native, skipVTables);
        }

        private static void* __CopyValue(ZenlelixEventUserData.__Internal native)
        {
            // The copy is owned by the wrapper built from it, and that wrapper also registers
            // itself in the map.
            var ret = Marshal.AllocHGlobal(sizeof(ZenlelixEventUserData.__Internal));
            *(ZenlelixEventUserData.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private ZenlelixEventUserData(ZenlelixEventUserData.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
        }

        protected ZenlelixEventUserData(void* native, bool skipVTables = false)
        {
            // A null pointer leaves __Instance at zero.
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

    }

    public unsafe partial class ZenlelixMemTransferUserData
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        public partial struct __Internal
        {
            /// <summary>
            /// Same single pointer field and 8-byte size as ZenlelixEventUserData.
            /// </summary>
            internal global::System.IntPtr userData;
        }

        /// <summary>
        /// Same wrapper pattern as ZenlelixEventUserData: no public constructor and no Dispose.
        /// </summary>
        public global::System.IntPtr __Instance { get; protected set; }

        protected bool __ownsNativeInstance;

        internal static ZenlelixMemTransferUserData __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
        {
            return new ZenlelixMemTransferUserData((ZenlelixMemTransferUserData.__Internal*) native, skipVTables);
        }

        internal static ZenlelixMemTransferUserData __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
        {
            // A zero pointer gives null, and a mapped pointer gives its existing wrapper.
            if (native == global::System.IntPtr.Zero)
                return null;
            ZenlelixMemTransferUserData managed;
            if (NativeToManagedMap.TryGetValue(native, out managed))
                return managed;
            var result = ZenlelixMemTransferUserData.__CreateInstance(native, skipVTables);
            if (saveInstance)
                NativeToManagedMap[native] = result;
            return result;
        }

        internal static readonly System.Collections.Concurrent.ConcurrentDictionary<IntPtr, ZenlelixMemTransferUserData> NativeToManagedMap = new System.Collections.Concurrent.ConcurrentDictionary<IntPtr, ZenlelixMemTransferUserData>();

        internal static ZenlelixMemTransferUserData __CreateInstance(ZenlelixMemTransferUserData.__Internal native, bool skipVTables = false)
        {
            return new ZenlelixMemTransferUserData(native, skipVTables);
        }

        private static void* __CopyValue(ZenlelixMemTransferUserData.__Internal native)
        {
            // The copy is owned by the wrapper built from it, which registers itself in the map.
            var ret = Marshal.AllocHGlobal(sizeof(ZenlelixMemTransferUserData.__Internal));
            *(ZenlelixMemTransferUserData.__Internal*) ret = native;
            return ret.ToPointer();
        }

        private ZenlelixMemTransferUserData(ZenlelixMemTransferUserData.__Internal native, bool skipVTables = false)
            : this(__CopyValue(native), skipVTables)
        {
            __ownsNativeInstance = true;
            NativeToManagedMap[__Instance] = this;
        }

        protected ZenlelixMemTransferUserData(void* native, bool skipVTables = false)
        {
            // A null pointer leaves __Instance at zero.
            if (native == null)
                return;
            __Instance = new global::System.IntPtr(native);
        }

    }
}
