/*
 * Gives managed access to fixed-layout native records, each class holding __Instance, the address
 * of its record in unmanaged memory. A wrapper either borrows an address it is handed, or
 * allocates the record with Marshal.AllocHGlobal, empty or as a byte copy, and then owns it and
 * records itself in its class's static address map. Classes with a Dispose remove that map entry,
 * free owned memory and zero __Instance, so a second call does nothing. Records nest by value: a
 * discovery record holds device records back to back, and each device record embeds a producer
 * record, so resizing an inner layout shifts every outer offset. The last three classes only
 * allocate a buffer of their record's size.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

namespace BraleLix
{
    namespace ZENLELIX
    {
        /// <summary>
        /// <para>Stores log-user data.</para>
        /// </summary>
        public unsafe partial class ZenlelixLogUserData
        {
            [StructLayout(LayoutKind.Sequential, Size = 8)]
            public partial struct __Internal
            {
                /// <summary>
                /// Size = 8 on the struct is exactly one pointer on a 64-bit process, so this field
                /// is the whole record.
                /// </summary>
                internal global::System.IntPtr userData;
            }

            /// <summary>
            /// Zero when the wrapper was built from a null pointer; otherwise the record's address,
            /// whether borrowed or allocated here.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Set only by the by-value constructor below, where the wrapper allocated the 8 bytes
            /// itself; wrappers around a borrowed address leave it false.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Static and shared across threads, one map per class, keyed by native address, so
            /// __GetOrCreateInstance can hand back the same wrapper for an address instead of
            /// building a second one.
            /// </summary>
            internal static readonly ConcurrentDictionary<IntPtr, ZenlelixLogUserData> NativeToManagedMap = new ConcurrentDictionary<IntPtr, ZenlelixLogUserData>();

            /// <summary>
            /// Wraps the given address as is: nothing is copied, the wrapper does not own the
            /// memory, and it is not added to the map.
            /// </summary>
            internal static ZenlelixLogUserData __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                return new ZenlelixLogUserData(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Returns null for a zero address and the mapped wrapper on a hit. On a miss it builds
            /// a borrowing wrapper and records it only when saveInstance is true, so two calls on
            /// the same unrecorded address with the default false yield two distinct wrappers.
            /// </summary>
            internal static ZenlelixLogUserData __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                ZenlelixLogUserData managed;
                if (NativeToManagedMap.TryGetValue(native, out managed))
                    return managed;
                managed = ZenlelixLogUserData.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    NativeToManagedMap[native] = managed;
                return managed;
            }

            /// <summary>
            /// Unlike the pointer overload, this copies the record into fresh unmanaged memory, so
            /// the result owns its bytes and does not depend on where the argument came from.
            /// </summary>
            internal static ZenlelixLogUserData __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new ZenlelixLogUserData(native, skipVTables);
            }

            /// <summary>
            /// Allocates sizeof(__Internal), 8 bytes, and writes the struct into it; the pointer
            /// returned is the only reference to that block, so whoever stores it owns it.
            /// </summary>
            private static void* __CopyValue(__Internal native)
            {
                var ret = Marshal.AllocHGlobal(sizeof(__Internal));
                *(__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// Chaining to the pointer constructor runs first, so __Instance already holds the new
            /// copy when ownership is marked and the map entry is written under that address.
            /// </summary>
            private ZenlelixLogUserData(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
            }

            /// <summary>
            /// A null pointer leaves __Instance at zero; any other pointer is borrowed, with
            /// ownership left false.
            /// </summary>
            protected ZenlelixLogUserData(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }
        }

        /// <summary>
        /// <para>Stores byte transfer information.</para>
        /// </summary>
        public unsafe partial class ZenlelixMemTransferInfo : IDisposable
        {
            /// <summary>
            /// Same role as in ZenlelixLogUserData: the address of a 40-byte record, zero after
            /// Dispose.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// True for every wrapper built by the three allocating constructors; Dispose frees the
            /// 40 bytes only when it is set.
            /// </summary>
            protected bool __ownsNativeInstance;

            /// <summary>
            /// Tracks only the progressText pointer inside the record. It turns true once the
            /// ProgressText setter stores a non-null string and back to false when null is set; a
            /// pointer that arrived with the record's bytes starts with it false.
            /// </summary>
            private bool __progressText_OwnsNativeMemory = false;

            /// <summary>
            /// Per-class map: a ZenlelixMemTransferInfo address never resolves to a wrapper of
            /// another class.
            /// </summary>
            internal static readonly ConcurrentDictionary<IntPtr, ZenlelixMemTransferInfo> NativeToManagedMap = new ConcurrentDictionary<IntPtr, ZenlelixMemTransferInfo>();

            internal static ZenlelixMemTransferInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                return new ZenlelixMemTransferInfo(native.ToPointer(), skipVTables);
            }

            /// <summary>
            /// Same lookup rules as the other classes: zero gives null, a map hit wins, and a miss
            /// is recorded only with saveInstance.
            /// </summary>
            internal static ZenlelixMemTransferInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                ZenlelixMemTransferInfo managed;
                if (NativeToManagedMap.TryGetValue(native, out managed))
                    return managed;
                managed = ZenlelixMemTransferInfo.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    NativeToManagedMap[native] = managed;
                return managed;
            }

            internal static ZenlelixMemTransferInfo __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new ZenlelixMemTransferInfo(native, skipVTables);
            }

            /// <summary>
            /// 40 is the declared Size of __Internal: three ulongs take offsets 0 to 23, status and
            /// errorCode follow, and the pointer ends at 40, which fits when both enums are 4 bytes
            /// (24 + 4 + 4 = 32, plus 8).
            /// </summary>
            private static void* __CopyValue(__Internal native)
            {
                var ret = Marshal.AllocHGlobal(40);
                *(__Internal*) ret = native;
                return ret.ToPointer();
            }

            /// <summary>
            /// Copies the argument's 40 bytes, including its progressText pointer, but not the text
            /// it points to, so the new wrapper does not own that text.
            /// </summary>
            private ZenlelixMemTransferInfo(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
            }

            protected ZenlelixMemTransferInfo(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            /// <summary>
            /// AllocHGlobal does not clear memory, so the 40 bytes, progressText included, hold no
            /// defined value until written.
            /// </summary>
            public ZenlelixMemTransferInfo()
            {
                __Instance = Marshal.AllocHGlobal(40);
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
            }

            /// <summary>
            /// Copies all 40 bytes from the source record, so both records first share the same
            /// progressText pointer.
            /// </summary>
            public ZenlelixMemTransferInfo(BraleLix.ZENLELIX.ZenlelixMemTransferInfo _0)
            {
                __Instance = Marshal.AllocHGlobal(40);
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
                *((__Internal*) __Instance) = *((__Internal*) _0.__Instance);
                // When the source owns its text, the getter reads the source string and the setter
                // stores it again. The new wrapper's flag is still false here, so ReplaceUTF8
                // receives false with the copied pointer, and the new flag then marks what it
                // returns as owned. Each wrapper then frees only its own text on Dispose.
                // Otherwise both keep sharing a pointer neither frees.
                if (_0.__progressText_OwnsNativeMemory)
                    this.ProgressText = _0.ProgressText;
            }

            /// <summary>
            /// Forwards with callNativeDtor set to whether this wrapper allocated the record.
            /// </summary>
            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            }

            /// <summary>
            /// Also frees the progress text when this wrapper set it.
            /// </summary>
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                // __Instance is zeroed at the end, so this guard makes every later Dispose call
                // return at once.
                if (__Instance == IntPtr.Zero)
                    return;
                ZenlelixMemTransferInfo __dummy;
                // Removing the entry first keeps __GetOrCreateInstance from handing out a wrapper
                // whose memory is about to be freed.
                NativeToManagedMap.TryRemove(__Instance, out __dummy);
                // The text is freed before the record, because its pointer is read from inside the
                // record; freeing the record first would leave that read touching freed memory.
                if (__progressText_OwnsNativeMemory)
                    Marshal.FreeCoTaskMem(((__Internal*) __Instance)->progressText);
                // Borrowed records are left for their owner to release.
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            /// <summary>
            /// The native UTF-8 text; a value set here is a copy that this wrapper owns.
            /// </summary>
            public string ProgressText
            {
                // Marshal.PtrToStringUTF8 returns null for a zero pointer and otherwise reads up
                // to the first zero byte.
                get => Marshal.PtrToStringUTF8(((__Internal*) __Instance)->progressText);
                // ReplaceUTF8 gets the old pointer and the current flag before the flag is
                // overwritten; reversing these two steps would pass it the new string's ownership
                // for the old pointer.
                set
                {
                    ((__Internal*) __Instance)->progressText = Util.Convert.ReplaceUTF8(((__Internal*) __Instance)->progressText, __progressText_OwnsNativeMemory, value);
                    // A null value leaves the flag false, so Dispose frees nothing for a cleared
                    // text.
                    __progressText_OwnsNativeMemory = value != null;
                }
            }

            [StructLayout(LayoutKind.Sequential, Size = 40)]
            public partial struct __Internal
            {
                /// <summary>
                /// Sequential layout: device at offset 0, totalBytesToTransfer at 8,
                /// bytesTransferred at 16, status at 24.
                /// </summary>
                internal ulong device;
                internal ulong totalBytesToTransfer;
                internal ulong bytesTransferred;
                internal ZenlelixMemTransferStatus status;
                internal ZenlelixErr errorCode;
                /// <summary>
                /// A pointer, not inline bytes: copying the struct copies the address only, which
                /// is why ownership is tracked beside it in __progressText_OwnsNativeMemory.
                /// </summary>
                internal global::System.IntPtr progressText;

                [SuppressUnmanagedCodeSecurity]
                [DllImport("../ZENLELIX.dll", EntryPoint = "??0csiMemTransferInfo@ZENLELIX@@QEAA@AEBU01@@Z", CallingConvention = CallingConvention.Cdecl)]
                internal static extern global::System.IntPtr cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            }
        }

        /// <summary>
        /// <para>Stores Transport-Layer producer information.</para>
        /// </summary>
        public unsafe class ZenlelixTLProducerInfos : IDisposable
        {
            /// <summary>
            /// Address of a 2568-byte record; it holds no pointers, so a byte copy of it stands on
            /// its own.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            protected bool __ownsNativeInstance;

            /// <summary>
            /// Separate from the map of ZenlelixDeviceInfo, even though each device record embeds
            /// one of these records.
            /// </summary>
            internal static readonly ConcurrentDictionary<IntPtr, ZenlelixTLProducerInfos> NativeToManagedMap = new ConcurrentDictionary<IntPtr, ZenlelixTLProducerInfos>();

            internal static ZenlelixTLProducerInfos __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                return new ZenlelixTLProducerInfos(native.ToPointer(), skipVTables);
            }

            internal static ZenlelixTLProducerInfos __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                ZenlelixTLProducerInfos managed;
                if (NativeToManagedMap.TryGetValue(native, out managed))
                    return managed;
                managed = ZenlelixTLProducerInfos.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    NativeToManagedMap[native] = managed;
                return managed;
            }

            /// <summary>
            /// Copies the record into 2568 fresh bytes that the resulting wrapper owns.
            /// </summary>
            internal static ZenlelixTLProducerInfos __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new ZenlelixTLProducerInfos(native, skipVTables);
            }

            private static void* __CopyValue(__Internal native)
            {
                // 2568 = five 512-byte text buffers (2560) plus the 8-byte pathSizeInBytes.
                var ret = Marshal.AllocHGlobal(2568);
                *(__Internal*) ret = native;
                return ret.ToPointer();
            }

            private ZenlelixTLProducerInfos(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
            }

            protected ZenlelixTLProducerInfos(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            /// <summary>
            /// Allocates the record uncleared, so the buffers hold no defined text until written.
            /// </summary>
            public ZenlelixTLProducerInfos()
            {
                __Instance = Marshal.AllocHGlobal(2568);
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
            }

            /// <summary>
            /// All five text buffers live inside the record, so this byte copy fully separates the
            /// two wrappers.
            /// </summary>
            public ZenlelixTLProducerInfos(BraleLix.ZENLELIX.ZenlelixTLProducerInfos _0)
            {
                __Instance = Marshal.AllocHGlobal(2568);
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
                *((__Internal*) __Instance) = *((__Internal*) _0.__Instance);
            }

            /// <summary>
            /// Same order as the other classes: map entry removed, owned memory freed, __Instance
            /// zeroed; there is no inner pointer to release here.
            /// </summary>
            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                ZenlelixTLProducerInfos __dummy;
                NativeToManagedMap.TryRemove(__Instance, out __dummy);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            }

            [StructLayout(LayoutKind.Sequential, Size = 2568)]
            public partial struct __Internal
            {
                /// <summary>
                /// Each name field is 512 inline bytes held by value, so moving or copying the
                /// struct moves the text with it.
                /// </summary>
                internal fixed sbyte transportLayerName[512];
                internal fixed sbyte transportLayerDisplayName[512];
                internal fixed sbyte transportLayerType[512];
                internal fixed sbyte transportLayerPath[512];
                internal fixed sbyte transportLayerID[512];
                /// <summary>
                /// Last field, at offset 2560; no padding follows, since 2568 is a multiple of 8.
                /// </summary>
                internal ulong pathSizeInBytes;

                [SuppressUnmanagedCodeSecurity]
                [DllImport("../ZENLELIX.dll", EntryPoint = "??0csiTLProducerInfos@ZENLELIX@@QEAA@AEBU01@@Z", CallingConvention = CallingConvention.Cdecl)]
                internal static extern global::System.IntPtr cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            }
        }

        /// <summary>
        /// <para>Stores device information.</para>
        /// </summary>
        public unsafe class ZenlelixDeviceInfo : IDisposable
        {
            /// <summary>
            /// Address of a 7200-byte record, either allocated here or copied out of a discovery
            /// record by its Devices getter.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            protected bool __ownsNativeInstance;

            internal static readonly ConcurrentDictionary<IntPtr, ZenlelixDeviceInfo> NativeToManagedMap = new ConcurrentDictionary<IntPtr, ZenlelixDeviceInfo>();

            internal static ZenlelixDeviceInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                return new ZenlelixDeviceInfo(native.ToPointer(), skipVTables);
            }

            internal static ZenlelixDeviceInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                ZenlelixDeviceInfo managed;
                if (NativeToManagedMap.TryGetValue(native, out managed))
                    return managed;
                managed = ZenlelixDeviceInfo.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    NativeToManagedMap[native] = managed;
                return managed;
            }

            /// <summary>
            /// The by-value path used by ZenlelixDiscoveryInfo.Devices: the record is copied again
            /// into fresh memory owned by the result.
            /// </summary>
            internal static ZenlelixDeviceInfo __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new ZenlelixDeviceInfo(native, skipVTables);
            }

            private static void* __CopyValue(__Internal native)
            {
                // 7200 traced: nine 512-byte buffers end at 4608, the long ends at 4616, the
                // embedded producer record ends at 7184, accessStatus starts at 7184, and
                // timestampFrequency is aligned to 7192, ending at 7200.
                var ret = Marshal.AllocHGlobal(7200);
                *(__Internal*) ret = native;
                return ret.ToPointer();
            }

            private ZenlelixDeviceInfo(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
            }

            protected ZenlelixDeviceInfo(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            public ZenlelixDeviceInfo()
            {
                // Uncleared allocation of the full 7200 bytes, embedded producer record included.
                __Instance = Marshal.AllocHGlobal(7200);
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
            }

            /// <summary>
            /// The byte copy includes the embedded producer record, so no separate
            /// ZenlelixTLProducerInfos wrapper is involved.
            /// </summary>
            public ZenlelixDeviceInfo(BraleLix.ZENLELIX.ZenlelixDeviceInfo _0)
            {
                __Instance = Marshal.AllocHGlobal(7200);
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
                *((__Internal*) __Instance) = *((__Internal*) _0.__Instance);
            }

            /// <summary>
            /// The bytes of the fixed field, as Util.Convert.StringFromBytes takes them.
            /// </summary>
            public byte[] DeviceIdentifier => new ReadOnlySpan<byte>(((__Internal*) __Instance)->deviceIdentifier, 512).ToArray();

            /// <summary>
            /// Each read copies all 512 bytes into a new array, so bytes past the text's terminator
            /// come along and changes to the array do not reach the record.
            /// </summary>
            public byte[] Name => new ReadOnlySpan<byte>(((__Internal*) __Instance)->name, 512).ToArray();

            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                ZenlelixDeviceInfo __dummy;
                NativeToManagedMap.TryRemove(__Instance, out __dummy);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            }

            [StructLayout(LayoutKind.Sequential, Size = 7200)]
            public partial struct __Internal
            {
                /// <summary>
                /// Nine inline 512-byte buffers at offsets 0, 512, up to 4096, ending at 4608.
                /// </summary>
                internal fixed sbyte deviceIdentifier[512];
                internal fixed sbyte name[512];
                internal fixed sbyte model[512];
                internal fixed sbyte vendor[512];
                internal fixed sbyte serialNumber[512];
                internal fixed sbyte interfaceDescription[512];
                internal fixed sbyte interfaceID[512];
                internal fixed sbyte userName[512];
                internal fixed sbyte version[512];
                /// <summary>
                /// Offset 4608; 8 bytes wide, it keeps the embedded record that follows on an
                /// 8-byte boundary at 4616.
                /// </summary>
                internal long cameraSwPackageIsConsistent;
                /// <summary>
                /// This field embeds the whole 2568-byte producer layout by value, not a pointer to
                /// it. Resizing ZenlelixTLProducerInfos.__Internal therefore shifts every later
                /// field here and changes the 7200 total.
                /// </summary>
                internal ZenlelixTLProducerInfos.__Internal tlProducerInfos;
                /// <summary>
                /// Starts at 7184, the end of the embedded producer record.
                /// </summary>
                internal ZenlelixDeviceAccessStatus accessStatus;
                /// <summary>
                /// At 7192 on a 64-bit layout, since an 8-byte field is aligned to 8 whatever the
                /// width of accessStatus.
                /// </summary>
                internal ulong timestampFrequency;

                [SuppressUnmanagedCodeSecurity]
                [DllImport("../ZENLELIX.dll", EntryPoint = "??0csiDeviceInfo@ZENLELIX@@QEAA@AEBU01@@Z", CallingConvention = CallingConvention.Cdecl)]
                internal static extern global::System.IntPtr cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            }
        }

        /// <summary>
        /// <para>Stores discovery information.</para>
        /// </summary>
        public unsafe class ZenlelixDiscoveryInfo : IDisposable
        {
            /// <summary>
            /// Address of a 115224-byte record whose device records sit inline, not behind
            /// pointers.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            protected bool __ownsNativeInstance;

            internal static readonly ConcurrentDictionary<IntPtr, ZenlelixDiscoveryInfo> NativeToManagedMap = new ConcurrentDictionary<IntPtr, ZenlelixDiscoveryInfo>();

            internal static ZenlelixDiscoveryInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                return new ZenlelixDiscoveryInfo(native.ToPointer(), skipVTables);
            }

            internal static ZenlelixDiscoveryInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                ZenlelixDiscoveryInfo managed;
                if (NativeToManagedMap.TryGetValue(native, out managed))
                    return managed;
                managed = ZenlelixDiscoveryInfo.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    NativeToManagedMap[native] = managed;
                return managed;
            }

            internal static ZenlelixDiscoveryInfo __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new ZenlelixDiscoveryInfo(native, skipVTables);
            }

            private static void* __CopyValue(__Internal native)
            {
                // 115224 traced: numDevices at 0, 4 padding bytes, progress at 8, discoveryRunning
                // at 16, 7 explicit padding bytes, then 115200 device bytes from 24 onward.
                var ret = Marshal.AllocHGlobal(115224);
                *(__Internal*) ret = native;
                return ret.ToPointer();
            }

            private ZenlelixDiscoveryInfo(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
            }

            protected ZenlelixDiscoveryInfo(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            public ZenlelixDiscoveryInfo()
            {
                // Over 112 KB uncleared, so numDevices holds no defined count until written, and
                // the Devices getter relies on that count.
                __Instance = Marshal.AllocHGlobal(115224);
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
            }

            public ZenlelixDiscoveryInfo(BraleLix.ZENLELIX.ZenlelixDiscoveryInfo _0)
            {
                // Copies every device slot, unused ones included, in one assignment.
                __Instance = Marshal.AllocHGlobal(115224);
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
                *((__Internal*) __Instance) = *((__Internal*) _0.__Instance);
            }

            /// <summary>
            /// The numDevices entries of devices, each read at its 7200-byte offset and copied
            /// into a wrapper that owns its memory, so it outlives this discovery info.
            /// </summary>
            public List<ZenlelixDeviceInfo> Devices
            {
                get
                {
                    // Reads through this wrapper's current address, so the list reflects the
                    // record at the time of the call; each access builds a new list and new
                    // wrappers.
                    var native = (__Internal*) __Instance;
                    var devices = new List<ZenlelixDeviceInfo>();
                    // numDevices alone sets how many 7200-byte slots are read; for example, a
                    // count of 3 reads bytes 0 to 21599 of devices.
                    for (var i = 0; i < native->numDevices; i++)
                    {
                        // Dereferencing copies the slot onto the stack, and __CreateInstance then
                        // copies it into fresh memory registered in the ZenlelixDeviceInfo map;
                        // each returned wrapper owns that block and needs its own Dispose.
                        devices.Add(ZenlelixDeviceInfo.__CreateInstance(*(ZenlelixDeviceInfo.__Internal*) (native->devices + i * 7200)));
                    }
                    return devices;
                }
            }

            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                ZenlelixDiscoveryInfo __dummy;
                NativeToManagedMap.TryRemove(__Instance, out __dummy);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            }

            [StructLayout(LayoutKind.Sequential, Size = 115224)]
            public partial struct __Internal
            {
                /// <summary>
                /// Offset 0; 4 padding bytes follow so the double can sit at 8.
                /// </summary>
                internal uint numDevices;
                internal double progress;
                /// <summary>
                /// Offset 16, one byte wide.
                /// </summary>
                internal byte discoveryRunning;
                /// <summary>
                /// A byte buffer has 1-byte alignment, so without these 7 bytes devices would start
                /// at 17; with them it starts at 24, an 8-byte boundary.
                /// </summary>
                internal fixed byte devicesPadding[7];
                /// <summary>
                /// The devices field is raw bytes. 115200 is exactly 16 times the 7200-byte
                /// ZenlelixDeviceInfo layout, so its contents must be read by offset and not as
                /// typed fields.
                /// </summary>
                internal fixed byte devices[115200];

                [SuppressUnmanagedCodeSecurity]
                [DllImport("../ZENLELIX.dll", EntryPoint = "??0csiDiscoveryInfo@ZENLELIX@@QEAA@AEBU01@@Z", CallingConvention = CallingConvention.Cdecl)]
                internal static extern global::System.IntPtr cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            }
        }

        /// <summary>
        /// <para>Stores datastream information.</para>
        /// </summary>
        public unsafe class ZenlelixDataStreamInfo : IDisposable
        {
            /// <summary>
            /// Address of a 1028-byte record of two inline text buffers and an index.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            protected bool __ownsNativeInstance;

            internal static readonly ConcurrentDictionary<IntPtr, ZenlelixDataStreamInfo> NativeToManagedMap = new ConcurrentDictionary<IntPtr, ZenlelixDataStreamInfo>();

            internal static ZenlelixDataStreamInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                return new ZenlelixDataStreamInfo(native.ToPointer(), skipVTables);
            }

            internal static ZenlelixDataStreamInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                ZenlelixDataStreamInfo managed;
                if (NativeToManagedMap.TryGetValue(native, out managed))
                    return managed;
                managed = ZenlelixDataStreamInfo.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    NativeToManagedMap[native] = managed;
                return managed;
            }

            internal static ZenlelixDataStreamInfo __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new ZenlelixDataStreamInfo(native, skipVTables);
            }

            private static void* __CopyValue(__Internal native)
            {
                // 1028 = two 512-byte buffers plus a 4-byte index; nothing in the record needs
                // 8-byte alignment, so no tail padding is added.
                var ret = Marshal.AllocHGlobal(1028);
                *(__Internal*) ret = native;
                return ret.ToPointer();
            }

            private ZenlelixDataStreamInfo(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
            }

            protected ZenlelixDataStreamInfo(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            public ZenlelixDataStreamInfo()
            {
                // Uncleared allocation; Identifier returns whatever bytes are there until written.
                __Instance = Marshal.AllocHGlobal(1028);
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
            }

            public ZenlelixDataStreamInfo(BraleLix.ZENLELIX.ZenlelixDataStreamInfo _0)
            {
                __Instance = Marshal.AllocHGlobal(1028);
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
                *((__Internal*) __Instance) = *((__Internal*) _0.__Instance);
            }

            /// <summary>
            /// Same copying read as ZenlelixDeviceInfo.Name: all 512 bytes, each access a new
            /// array.
            /// </summary>
            public byte[] Identifier => new ReadOnlySpan<byte>(((__Internal*) __Instance)->identifier, 512).ToArray();

            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                ZenlelixDataStreamInfo __dummy;
                NativeToManagedMap.TryRemove(__Instance, out __dummy);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            }

            [StructLayout(LayoutKind.Sequential, Size = 1028)]
            public partial struct __Internal
            {
                internal fixed sbyte identifier[512];
                internal fixed sbyte displayName[512];
                /// <summary>
                /// Offset 1024, right after the two buffers.
                /// </summary>
                internal uint index;

                [SuppressUnmanagedCodeSecurity]
                [DllImport("../ZENLELIX.dll", EntryPoint = "??0csiDataStreamInfo@ZENLELIX@@QEAA@AEBU01@@Z", CallingConvention = CallingConvention.Cdecl)]
                internal static extern global::System.IntPtr cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            }
        }

        /// <summary>
        /// <para>Stores image information.</para>
        /// </summary>
        public unsafe class ZenlelixImageInfo : IDisposable
        {
            /// <summary>
            /// Address of a 20-byte record that ZenlelixNewBufferEventData also embeds by value.
            /// </summary>
            public global::System.IntPtr __Instance { get; protected set; }

            protected bool __ownsNativeInstance;

            internal static readonly ConcurrentDictionary<IntPtr, ZenlelixImageInfo> NativeToManagedMap = new ConcurrentDictionary<IntPtr, ZenlelixImageInfo>();

            internal static ZenlelixImageInfo __CreateInstance(global::System.IntPtr native, bool skipVTables = false)
            {
                return new ZenlelixImageInfo(native.ToPointer(), skipVTables);
            }

            internal static ZenlelixImageInfo __GetOrCreateInstance(global::System.IntPtr native, bool saveInstance = false, bool skipVTables = false)
            {
                if (native == global::System.IntPtr.Zero)
                    return null;
                ZenlelixImageInfo managed;
                if (NativeToManagedMap.TryGetValue(native, out managed))
                    return managed;
                managed = ZenlelixImageInfo.__CreateInstance(native, skipVTables);
                if (saveInstance)
                    NativeToManagedMap[native] = managed;
                return managed;
            }

            internal static ZenlelixImageInfo __CreateInstance(__Internal native, bool skipVTables = false)
            {
                return new ZenlelixImageInfo(native, skipVTables);
            }

            private static void* __CopyValue(__Internal native)
            {
                // 20 bytes, the declared Size of __Internal.
                var ret = Marshal.AllocHGlobal(20);
                *(__Internal*) ret = native;
                return ret.ToPointer();
            }

            private ZenlelixImageInfo(__Internal native, bool skipVTables = false)
                : this(__CopyValue(native), skipVTables)
            {
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
            }

            protected ZenlelixImageInfo(void* native, bool skipVTables = false)
            {
                if (native == null)
                    return;
                __Instance = new global::System.IntPtr(native);
            }

            public ZenlelixImageInfo()
            {
                // Uncleared: width, height and the rest are undefined until written.
                __Instance = Marshal.AllocHGlobal(20);
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
            }

            public ZenlelixImageInfo(BraleLix.ZENLELIX.ZenlelixImageInfo _0)
            {
                __Instance = Marshal.AllocHGlobal(20);
                __ownsNativeInstance = true;
                NativeToManagedMap[__Instance] = this;
                *((__Internal*) __Instance) = *((__Internal*) _0.__Instance);
            }

            protected internal virtual void Dispose(bool disposing, bool callNativeDtor)
            {
                if (__Instance == IntPtr.Zero)
                    return;
                ZenlelixImageInfo __dummy;
                NativeToManagedMap.TryRemove(__Instance, out __dummy);
                if (__ownsNativeInstance)
                    Marshal.FreeHGlobal(__Instance);
                __Instance = IntPtr.Zero;
            }

            public void Dispose()
            {
                Dispose(disposing: true, callNativeDtor: __ownsNativeInstance);
            }

            [StructLayout(LayoutKind.Sequential, Size = 20)]
            public partial struct __Internal
            {
                /// <summary>
                /// Worked layout: four uints take 16 bytes and format takes the last 4, giving 20.
                /// This only holds while ZenlelixPixelFormat is 4 bytes wide.
                /// </summary>
                internal uint width;
                internal uint height;
                internal uint linePitch;
                internal uint numChannels;
                internal ZenlelixPixelFormat format;

                [SuppressUnmanagedCodeSecurity]
                [DllImport("../ZENLELIX.dll", EntryPoint = "??0csiImageInfo@ZENLELIX@@QEAA@AEBU01@@Z", CallingConvention = CallingConvention.Cdecl)]
                internal static extern global::System.IntPtr cctor(global::System.IntPtr __instance, global::System.IntPtr _0);
            }
        }

        /// <summary>
        /// <para>Stores one delivered image, as zenlelix.GetNextImage fills it.</para>
        /// </summary>
        public unsafe class ZenlelixNewBufferEventData
        {
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// sizeof(__Internal) is computed from the fields: three ulongs (24), the data pointer
            /// (32), dataSize (40), the 20-byte image record (60), then tail padding to 64 for
            /// 8-byte alignment on a 64-bit process.
            /// </summary>
            public ZenlelixNewBufferEventData()
            {
                // Unlike the classes above, this allocation is not put in any address map, and the
                // class keeps no ownership flag.
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            }

            /// <summary>
            /// The data stream handle that delivered the image, which zenlelix.ReleaseImage takes.
            /// </summary>
            public ulong Sender => ((__Internal*) __Instance)->sender;

            [StructLayout(LayoutKind.Sequential)]
            public partial struct __Internal
            {
                /// <summary>
                /// Offset 0, the 8 bytes Sender returns.
                /// </summary>
                internal ulong sender;
                internal ulong frameId;
                internal ulong timestamp;
                /// <summary>
                /// At offset 24 and paired with dataSize at 32; only the pointer is held here, not
                /// the bytes it points to.
                /// </summary>
                internal global::System.IntPtr data;
                internal ulong dataSize;
                /// <summary>
                /// Offset 40; the image record is held by value, so its 20 bytes sit inside this
                /// buffer rather than in a separate ZenlelixImageInfo allocation.
                /// </summary>
                internal ZenlelixImageInfo.__Internal imageInfo;
            }
        }

        /// <summary>
        /// <para>Stores one device event, as zenlelix.WaitForEvent fills it.</para>
        /// </summary>
        public unsafe class ZenlelixEventData
        {
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// With both enums 4 bytes wide, sizeof(__Internal) is 8 for type and module, 8 for
            /// sender, 8 for timestamp and 512 for name, 536 in all, uncleared.
            /// </summary>
            public ZenlelixEventData()
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            }

            [StructLayout(LayoutKind.Sequential)]
            public partial struct __Internal
            {
                /// <summary>
                /// type and module fill the first 8 bytes when each is 4 bytes, which puts sender
                /// on its 8-byte boundary with no padding.
                /// </summary>
                internal ZenlelixEventType type;
                internal ZenlelixModuleLevel module;
                internal ulong sender;
                internal ulong timestamp;
                /// <summary>
                /// Inline 512 bytes at the end of the record.
                /// </summary>
                internal fixed sbyte name[512];
            }
        }

        /// <summary>
        /// <para>Stores the acquisition counters of a data stream.</para>
        /// </summary>
        public unsafe class ZenlelixAcquistionStatistics
        {
            public global::System.IntPtr __Instance { get; protected set; }

            /// <summary>
            /// Allocates the counter record uncleared, so every counter is undefined until written.
            /// </summary>
            public ZenlelixAcquistionStatistics()
            {
                __Instance = Marshal.AllocHGlobal(sizeof(__Internal));
            }

            /// <summary>
            /// Twelve counters, 96 bytes; the counters after numFramesStarted may stay zero.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public partial struct __Internal
            {
                /// <summary>
                /// Counters follow one another at 8-byte steps: numBuffersAnnounced at 0,
                /// numFramesStarted at 40, numPacketsMissing at 88.
                /// </summary>
                internal ulong numBuffersAnnounced;
                internal ulong numBuffersFree;
                internal ulong numFramesDelivered;
                internal ulong numFramesReleased;
                internal ulong numFramesAwaitingRelease;
                internal ulong numFramesStarted;
                internal ulong numFramesIncomplete;
                internal ulong numFramesLost;
                internal ulong numFramesUnderrun;
                internal ulong numFramesCorrupt;
                internal ulong numPacketsResent;
                internal ulong numPacketsMissing;
            }
        }
    }
}
