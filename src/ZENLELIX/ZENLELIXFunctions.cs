/*
 * Exposes the ZENLELIX native library to .NET as static methods on zenlelix, backed by the raw
 * imports in the nested __Internal struct. Each wrapper turns its managed arguments into native
 * form and calls the matching import exactly once. Wrapper objects become their __Instance
 * addresses, delegates become function pointers, ref variables are pinned with fixed, and strings
 * go through the UTF-8 marshaller. The opaque ulong handles that OpenDevice, CreateDataStream and
 * RegisterEvent write out are the values later calls take as their device, dataStream and evt
 * arguments. Apart from the read-only ZENLELIX_EMPTY_HANDLE, no managed state is kept.
 */
namespace BraleLix.ZENLELIX
{
    using __CallingConvention = global::System.Runtime.InteropServices.CallingConvention;
    using __IntPtr = global::System.IntPtr;
    using global::System;
    
    /// <summary>
    /// Holds only static members, so instances of this class carry no state; all work happens in
    /// the static wrappers, and every native object lives behind a ulong handle or a wrapper's
    /// __Instance pointer that the caller owns.
    /// </summary>
    public class zenlelix
    {
        /// <summary>
        /// Raw P/Invoke entry points into the "ZENLELIX" native library, all using the Cdecl
        /// convention. Strings marked with UTF8Marshaller are converted to null-terminated UTF-8
        /// for the call. Each public wrapper below forwards to one of these and returns the native
        /// ZenlelixErr unchanged, so no wrapper throws on a native error. Callers must check the
        /// returned code.
        /// </summary>
        public struct __Internal
        {
            /// <summary>
            /// The library name has no extension, so the runtime adds the platform's usual prefix
            /// and suffix when it probes, and it resolves the library on the first call to any
            /// import. A missing library raises DllNotFoundException and a missing symbol raises
            /// EntryPointNotFoundException, both thrown from the calling wrapper rather than
            /// reported through ZenlelixErr. logCallbackFunc and userdata arrive here already
            /// reduced to raw addresses, with IntPtr.Zero standing for a null managed argument.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixInit")]
            [global::System.Security.SuppressUnmanagedCodeSecurityAttribute]
            internal static extern ZenlelixErr Init(global::BraleLix.ZENLELIX.ZenlelixLogLevel logLvl, __IntPtr logCallbackFunc, __IntPtr userdata);
            
            /// <summary>
            /// SuppressUnmanagedCodeSecurity, repeated on every import, removes the per-call
            /// security stack walk on .NET Framework and has no effect on .NET Core. Close takes no
            /// arguments, so it acts on library-wide state rather than on any handle.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixClose")]
            [global::System.Security.SuppressUnmanagedCodeSecurityAttribute]
            internal static extern ZenlelixErr Close();
            
            /// <summary>
            /// discoveryInfoOut is the native address held by a ZenlelixDiscoveryInfo wrapper, so
            /// results land in memory that object owns. The by-value bool overrideSearchPath has no
            /// MarshalAs, so it uses the default P/Invoke bool marshalling, a 4-byte Win32 BOOL.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixDiscoverDevices")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr DiscoverDevices(__IntPtr discoveryInfoOut, ulong timeoutMilliseconds, __IntPtr discCallbackFunc, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string additionalSearchPaths, bool overrideSearchPath);
            
            /// <summary>
            /// deviceIndex is passed as given, with no managed bounds check, so any range rule
            /// belongs to the native side and shows up only in the returned code.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetDeviceInfo")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr GetDeviceInfo(uint deviceIndex, __IntPtr deviceInfoOut);
            
            /// <summary>
            /// The count is a signed 32-bit int, while GetTLProducerPathByIndex takes a uint index,
            /// so a loop over the count needs a cast; a value of -1 cast to uint becomes
            /// 4294967295.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetNumberOfTLProducers")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr GetNumberOfTLProducers(int* numTLProducers);
            
            /// <summary>
            /// The caller supplies both the buffer and bufferSize. Nothing here checks that
            /// bufferSize matches the real allocation, so the native side trusts whatever capacity
            /// is passed.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetTLProducerPathByIndex")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr GetTLProducerPathByIndex(sbyte* transportLayerPath, ulong bufferSize, uint index);
            
            /// <summary>
            /// Takes a producer name as UTF-8 text and fills the native struct behind
            /// tlProdcrInfos; a null wrapper reaches here as a zero address.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetTLProducerInfobyFilePath")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr GetTLProducerInfobyFilePath(__IntPtr tlProdcrInfos, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string producerName);
            
            /// <summary>
            /// The device handle is written through deviceHandleOut. openMode is an enum, passed as
            /// its underlying integer with no validation in managed code.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixOpenDevice")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr OpenDevice([global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string deviceIdentifier, ulong* deviceHandleOut, ulong timeoutMilliseconds, global::BraleLix.ZENLELIX.ZenlelixDeviceAccessMode openMode);
            
            /// <summary>
            /// Takes the handle by value, so the caller's variable keeps the old number after a
            /// successful close and is not reset to ZENLELIX_EMPTY_HANDLE.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixCloseDevice")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr CloseDevice(ulong device);
            
            /// <summary>
            /// The acquisition mode enum crosses as its underlying integer; StartAcquisition and
            /// StopAcquisition both act on a device handle, not on a data stream handle.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixStartAcquisition")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr StartAcquisition(ulong device, ZenlelixAcquisitionMode mode);
            
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixStopAcquisition")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr StopAcquisition(ulong device);
            
            /// <summary>
            /// The stream count is unsigned here, unlike the signed producer count, and it matches
            /// the uint dsIndex taken by GetDataStreamInfo and CreateDataStream.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetNumberOfDataStreams")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr GetNumberOfDataStreams(ulong device, uint* numberOfStreamsOut);
            
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetDataStreamInfo")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr GetDataStreamInfo(ulong device, uint dsIndex, __IntPtr dataStreamInfoOut);
            
            /// <summary>
            /// numberOfBuffers and bufferSize pass through unchanged; the stream handle the native
            /// side creates comes back through dataStreamOut.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixCreateDataStream")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr CreateDataStream(ulong device, uint dsIndex, ulong* dataStreamOut, uint numberOfBuffers, ulong bufferSize);
            
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixCloseDataStream")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr CloseDataStream(ulong dataStream);
            
            /// <summary>
            /// moduleHandle is a plain ulong, and the module level beside it is a separate enum;
            /// the types do not tie the two together, so any mismatch is caught only by the native
            /// side.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixRegisterEvent")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr RegisterEvent(ulong moduleHandle, ZenlelixEventType evtType, ulong* eventOut, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module);
            
            /// <summary>
            /// Declared with a plain IntPtr; the public wrapper passes the address of a local slot
            /// that holds the wrapper's native address, not the address itself.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixWaitForEvent")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr WaitForEvent(ulong evt, ulong timeoutMilliseconds, __IntPtr evtDataOut);
            
            /// <summary>
            /// UnregisterEvent and EventKill both take only the event handle by value, and neither
            /// changes the caller's copy of it.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixUnregisterEvent")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr UnregisterEvent(ulong evt);
            
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixEventKill")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr EventKill(ulong evt);
            
            /// <summary>
            /// Here the output pointer comes before the timeout, the reverse of WaitForEvent, so
            /// the two imports cannot share an argument order when they are edited together.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetNextImage")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr GetNextImage(ulong eventHandle, __IntPtr bufferInfoOut, ulong timeoutMilliseconds);
            
            /// <summary>
            /// Takes the dataStream handle together with the buffer-info address, so releasing
            /// needs both the stream and the same native struct that GetNextImage filled.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixReleaseImage")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr ReleaseImage(ulong dataStream, __IntPtr bufferInfo);
            
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetAcquisitionStatistics")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr GetAcquisitionStatistics(ulong dataStream, __IntPtr stats);
            
            /// <summary>
            /// bool* is a plain pointer with no marshalling, so the native side writes into the
            /// 1-byte managed bool itself, not a 4-byte BOOL.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetFeatureBool")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr GetFeatureBool(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, bool* valueOut, ZenlelixModuleLevel module);
            
            /// <summary>
            /// Unlike the bool* getter, this by-value bool is marshalled by default as a 4-byte
            /// Win32 BOOL.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixSetFeatureBool")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr SetFeatureBool(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, bool value, ZenlelixModuleLevel module);
            
            /// <summary>
            /// long* and, below, double* are blittable, so the native side writes 64-bit values
            /// straight into the pinned caller variables.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetFeatureInt")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr GetFeatureInt(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, long* valueOut, ZenlelixModuleLevel module);
            
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixSetFeatureInt")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr SetFeatureInt(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, long value, ZenlelixModuleLevel module);
            
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetFeatureFloat")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr GetFeatureFloat(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, double* valueOut, ZenlelixModuleLevel module);
            
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixSetFeatureFloat")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr SetFeatureFloat(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, double value, ZenlelixModuleLevel module);
            
            /// <summary>
            /// valueOut is a caller-owned raw byte buffer, and sizeOut is a pointer the native side
            /// can both read and write, so one variable carries a size in each direction.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetFeatureString")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr GetFeatureString(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, sbyte* valueOut, ulong* sizeOut, ZenlelixModuleLevel module);
            
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixSetFeatureString")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr SetFeatureString(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string value, ZenlelixModuleLevel module);
            
            /// <summary>
            /// ExecuteCommand returns nothing but the code; IsCommandActive, below, reports a
            /// separate bool through the same 1-byte pointer form as GetFeatureBool.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixExecuteCommand")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr ExecuteCommand(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, ZenlelixModuleLevel module);
            
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixIsCommandActive")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr IsCommandActive(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, bool* isActive, ZenlelixModuleLevel module);
            
            /// <summary>
            /// Register reads use a raw sbyte buffer with an in/out ulong length, while register
            /// writes, below, take the data as a UTF-8 string.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetFeatureReg")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr GetFeatureReg(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, sbyte* buffer, ulong* length, ZenlelixModuleLevel module);
            
            /// <summary>
            /// buffer is marshalled as null-terminated UTF-8 text, and length is passed separately,
            /// exactly as given.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixSetFeatureReg")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr SetFeatureReg(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string buffer, ulong length, ZenlelixModuleLevel module);
            
            /// <summary>
            /// GetFeatureEnum and GetFeatureParameter share this signature and both fill a
            /// ZenlelixFeatureParameter wrapper's native memory.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetFeatureEnum")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr GetFeatureEnum(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, __IntPtr featureParamOut, ZenlelixModuleLevel module);
            
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixSetFeatureEnum")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr SetFeatureEnum(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string value, ZenlelixModuleLevel module);
            
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetFeatureParameter")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr GetFeatureParameter(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, __IntPtr featureParamOut, ZenlelixModuleLevel module);
            
            /// <summary>
            /// The name is written into a caller-owned buffer of nameBuffSize bytes, and the
            /// feature type is written through a pointer to a ZenlelixFeatureType enum variable.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixIterateFeatureTree")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr IterateFeatureTree(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string rootFeatureName, uint index, sbyte* featureNameOut, ulong nameBuffSize, ZenlelixFeatureType* type, ZenlelixModuleLevel module);
            
            /// <summary>
            /// enumIndex is a signed int, unlike the uint indexes used by IterateFeatureTree and
            /// the device and stream calls.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetFeatureEnumEntryByIndex")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr GetFeatureEnumEntryByIndex(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, int enumIndex, __IntPtr featureParamOut, ZenlelixModuleLevel module);
            
            /// <summary>
            /// Both the feature name and the enum entry name are converted to UTF-8, and the result
            /// is written into the ZenlelixFeatureParameter wrapper's memory.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetFeatureEnumEntryByName")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr GetFeatureEnumEntryByName(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string enumValue, __IntPtr featureParamOut, ZenlelixModuleLevel module);
            
            /// <summary>
            /// The file name goes in as UTF-8; the type text comes back in a caller-owned buffer of
            /// bufferSize bytes.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetUpdateFileType")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr GetUpdateFileType(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string fileName, sbyte* fileTypeOut, ulong bufferSize);
            
            /// <summary>
            /// Download and upload share one signature: listener is a native function pointer and
            /// userdata is a raw address, and both may be zero.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixFileDownloadToDevice")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr FileDownloadToDevice(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string fileName, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string fileType, ulong timeoutMilliseconds, __IntPtr listener, __IntPtr userdata);
            
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixFileUploadFromDevice")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr FileUploadFromDevice(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string fileName, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string fileType, ulong timeoutMilliseconds, __IntPtr listener, __IntPtr userdata);
            
            /// <summary>
            /// Reads sizeBytes bytes at address into a caller-owned buffer that must hold at least
            /// that many bytes, since no managed check compares them.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixReadMemory")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr ReadMemory(ulong device, ulong address, sbyte* buffer, ulong sizeBytes);
            
            /// <summary>
            /// The write buffer is a string that goes through the UTF-8 marshaller, so the bytes
            /// sent are the UTF-8 encoding of the text, and sizeBytes is passed separately.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixWriteMemory")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr WriteMemory(ulong device, ulong address, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string buffer, ulong sizeBytes);
            
            /// <summary>
            /// The returned code reports whether the lookup itself worked and is distinct from the
            /// error argument being described.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetErrorDescription")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr GetErrorDescription(ZenlelixErr error, sbyte* bufferOut, ulong bufferSize);
            
            /// <summary>
            /// The only import that does not return ZenlelixErr, so a format the native side does
            /// not recognise cannot be reported through an error code.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixBitsPerPixelFromFormat")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern byte BitsPerPixelFromFormat(ZenlelixPixelFormat format);
            
            /// <summary>
            /// objCB is passed through untouched as an opaque address, next to the callback
            /// pointer.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixRegisterInvalidateCB")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr RegisterInvalidateCB(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, __IntPtr objCB, __IntPtr pfnFeatureInvalidateCB, ZenlelixModuleLevel module);
            
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixUnRegisterInvalidateCB")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern ZenlelixErr UnRegisterInvalidateCB(ulong device, [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(global::CppSharp.Runtime.UTF8Marshaller))] string featureName, ZenlelixModuleLevel module);
            
            /// <summary>
            /// Five separate out-pointers, one for each version component, all written in a single
            /// native call.
            /// </summary>
            [global::System.Runtime.InteropServices.DllImportAttribute("ZENLELIX", CallingConvention = __CallingConvention.Cdecl,
                EntryPoint="zenlelixGetLibraryVersion")]
            [global::System.Security.SuppressUnmanagedCodeSecurity]
            internal static extern unsafe ZenlelixErr GetLibraryVersion(uint* major, uint* minor, uint* patch, uint* revision, uint* build);
        }
        
        /// <summary>
        /// Get-only auto property with no initializer, and the class has no static constructor, so
        /// it always reads 0, the default for ulong. Nothing in this class passes it to a native
        /// call or compares against it.
        /// </summary>
        public static ulong ZENLELIX_EMPTY_HANDLE
        {
            get;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr Init(global::BraleLix.ZENLELIX.ZenlelixLogLevel logLvl, global::BraleLix.ZENLELIX.ZenlelixLogSinkCallbackFunc logCallbackFunc, global::BraleLix.ZENLELIX.ZenlelixLogUserData userdata)
        {
            // A null delegate becomes IntPtr.Zero. Otherwise Marshal.GetFunctionPointerForDelegate
            // makes a native thunk, but the pointer does not keep the delegate alive, so the
            // caller must hold a reference for as long as the native side may call it; once the
            // delegate is collected, calls through the pointer are invalid.
            var __arg1 = ReferenceEquals(logCallbackFunc, null) ? global::System.IntPtr.Zero : global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate<global::BraleLix.ZENLELIX.ZenlelixLogSinkCallbackFunc>(logCallbackFunc);
            // Passes the address of the native memory the ZenlelixLogUserData wrapper owns, not a
            // managed reference, so that object must outlive any use the native side makes of it.
            var __arg2 = ReferenceEquals(userdata, null) ? global::System.IntPtr.Zero : userdata.__Instance;
            // Arguments keep their declared order. For example, Init(level, null, null) reaches
            // the import as Init(level, IntPtr.Zero, IntPtr.Zero).
            var __ret = __Internal.Init(logLvl, __arg1, __arg2);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr Close()
        {
            // A direct forward with no arguments; the code comes back unchanged.
            var __ret = __Internal.Close();
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr DiscoverDevices(global::BraleLix.ZENLELIX.ZenlelixDiscoveryInfo discoveryInfoOut, ulong timeoutMilliseconds, global::BraleLix.ZENLELIX.ZenlelixDiscoveryInfoCallbackFunc discCallbackFunc, string additionalSearchPaths, bool overrideSearchPath)
        {
            // The native side fills the memory behind this address, so the caller has to create
            // the ZenlelixDiscoveryInfo first and read it after the call; passing null sends
            // IntPtr.Zero.
            var __arg0 = ReferenceEquals(discoveryInfoOut, null) ? global::System.IntPtr.Zero : discoveryInfoOut.__Instance;
            // Same lifetime rule as the log callback: if the native side keeps the callback after
            // the call, the delegate must stay referenced for that long.
            var __arg2 = ReferenceEquals(discCallbackFunc, null) ? global::System.IntPtr.Zero : global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate<global::BraleLix.ZENLELIX.ZenlelixDiscoveryInfoCallbackFunc>(discCallbackFunc);
            // additionalSearchPaths stays a managed string here; the UTF-8 conversion happens in
            // the import's marshaller, not in this method.
            var __ret = __Internal.DiscoverDevices(__arg0, timeoutMilliseconds, __arg2, additionalSearchPaths, overrideSearchPath);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr GetDeviceInfo(uint deviceIndex, global::BraleLix.ZENLELIX.ZenlelixDeviceInfo deviceInfoOut)
        {
            // Converts the output wrapper to its native address; the call fills deviceInfoOut in
            // place rather than returning a new object.
            var __arg1 = ReferenceEquals(deviceInfoOut, null) ? global::System.IntPtr.Zero : deviceInfoOut.__Instance;
            var __ret = __Internal.GetDeviceInfo(deviceIndex, __arg1);
            return __ret;
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr GetNumberOfTLProducers(ref int numTLProducers)
        {
            // fixed pins numTLProducers so the garbage collector cannot move it while the native
            // side writes the count through the pointer. The pointer is valid only inside this
            // block, so the native side must not keep it.
            fixed (int* __ptrnumTLProducers = &numTLProducers)
            {
                // Because the pointer targets the caller's own variable, the count shows up in
                // numTLProducers with no copy-back step.
                var __ret = __Internal.GetNumberOfTLProducers(__ptrnumTLProducers);
                return __ret;
            }
        }
        
        /// <summary>
        /// Passes the caller's raw pointer straight through, so this wrapper is unsafe and the
        /// caller must pin or allocate the buffer for the whole call.
        /// </summary>
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr GetTLProducerPathByIndex(sbyte* transportLayerPath, ulong bufferSize, uint index)
        {
            var __ret = __Internal.GetTLProducerPathByIndex(transportLayerPath, bufferSize, index);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr GetTLProducerInfobyFilePath(global::BraleLix.ZENLELIX.ZenlelixTLProducerInfos tlProdcrInfos, string producerName)
        {
            // A null tlProdcrInfos sends IntPtr.Zero; any other object sends the native memory it
            // owns for the native side to fill.
            var __arg0 = ReferenceEquals(tlProdcrInfos, null) ? global::System.IntPtr.Zero : tlProdcrInfos.__Instance;
            var __ret = __Internal.GetTLProducerInfobyFilePath(__arg0, producerName);
            return __ret;
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr OpenDevice(string deviceIdentifier, ref ulong deviceHandleOut, ulong timeoutMilliseconds, global::BraleLix.ZENLELIX.ZenlelixDeviceAccessMode openMode)
        {
            // Pins the caller's handle variable for the call, so the opened device handle is
            // written directly into deviceHandleOut.
            fixed (ulong* __ptrdeviceHandleOut = &deviceHandleOut)
            {
                // deviceIdentifier is still a managed string here and becomes UTF-8 inside the
                // import. The returned code, not the handle value, tells whether deviceHandleOut
                // was set.
                var __ret = __Internal.OpenDevice(deviceIdentifier, __ptrdeviceHandleOut, timeoutMilliseconds, openMode);
                return __ret;
            }
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr CloseDevice(ulong device)
        {
            // Forwards the handle as a value; this wrapper keeps no list of open devices and no
            // record of closed ones.
            var __ret = __Internal.CloseDevice(device);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr StartAcquisition(ulong device, global::BraleLix.ZENLELIX.ZenlelixAcquisitionMode mode)
        {
            // The mode passes through as its enum value, with no managed check that it is a
            // defined member.
            var __ret = __Internal.StartAcquisition(device, mode);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr StopAcquisition(ulong device)
        {
            // Takes only the device handle; no data stream handle is involved in stopping.
            var __ret = __Internal.StopAcquisition(device);
            return __ret;
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr GetNumberOfDataStreams(ulong device, ref uint numberOfStreamsOut)
        {
            // Pins numberOfStreamsOut for the duration of the native write.
            fixed (uint* __ptrnumberOfStreamsOut = &numberOfStreamsOut)
            {
                // After a successful call, stream indexes such as the dsIndex given to
                // GetDataStreamInfo and CreateDataStream are meant to be checked against this
                // count; no wrapper here enforces that.
                var __ret = __Internal.GetNumberOfDataStreams(device, __ptrnumberOfStreamsOut);
                return __ret;
            }
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr GetDataStreamInfo(ulong device, uint dsIndex, global::BraleLix.ZENLELIX.ZenlelixDataStreamInfo dataStreamInfoOut)
        {
            // Supplies the native address of the ZenlelixDataStreamInfo wrapper as the destination
            // for the stream description.
            var __arg2 = ReferenceEquals(dataStreamInfoOut, null) ? global::System.IntPtr.Zero : dataStreamInfoOut.__Instance;
            var __ret = __Internal.GetDataStreamInfo(device, dsIndex, __arg2);
            return __ret;
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr CreateDataStream(ulong device, uint dsIndex, ref ulong dataStreamOut, uint numberOfBuffers, ulong bufferSize)
        {
            // Pins dataStreamOut so the new stream handle is written directly into the caller's
            // variable.
            fixed (ulong* __ptrdataStreamOut = &dataStreamOut)
            {
                // The handle written here is the same ulong kind that CloseDataStream,
                // ReleaseImage and GetAcquisitionStatistics take as dataStream.
                var __ret = __Internal.CreateDataStream(device, dsIndex, __ptrdataStreamOut, numberOfBuffers, bufferSize);
                return __ret;
            }
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr CloseDataStream(ulong dataStream)
        {
            // A pure pass-through; closing a stream does not change any managed variable that
            // holds its handle.
            var __ret = __Internal.CloseDataStream(dataStream);
            return __ret;
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr RegisterEvent(ulong moduleHandle, global::BraleLix.ZENLELIX.ZenlelixEventType evtType, ref ulong eventOut, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // Pins eventOut so the native side can store the new event handle in it; that value is
            // what WaitForEvent, GetNextImage, UnregisterEvent and EventKill later take.
            fixed (ulong* __ptreventOut = &eventOut)
            {
                var __ret = __Internal.RegisterEvent(moduleHandle, evtType, __ptreventOut, module);
                return __ret;
            }
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr WaitForEvent(ulong evt, ulong timeoutMilliseconds, global::BraleLix.ZENLELIX.ZenlelixEventData evtDataOut)
        {
            // Takes the native address of the ZenlelixEventData wrapper, or zero for null, and
            // stores it in a local.
            var __arg2 = ReferenceEquals(evtDataOut, null) ? global::System.IntPtr.Zero : evtDataOut.__Instance;
            // Takes the address of that local, so the native side receives a pointer to a pointer.
            // The slot lives on this method's stack and lasts only for the call, and nothing
            // written into it is copied back to evtDataOut. This is the only wrapper here that
            // adds this extra level of indirection.
            var __ptrarg2 = new IntPtr(&__arg2);
            // The order is evt, timeout, then the output slot; the timeout is passed in
            // milliseconds as an unsigned 64-bit value with no managed clamping.
            var __ret = __Internal.WaitForEvent(evt, timeoutMilliseconds, __ptrarg2);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr UnregisterEvent(ulong evt)
        {
            // Forwards the event handle; the caller's copy still holds the same number afterwards.
            var __ret = __Internal.UnregisterEvent(evt);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr EventKill(ulong evt)
        {
            // Forwards the event handle unchanged, just as UnregisterEvent does; this wrapper does
            // not tie the two calls together.
            var __ret = __Internal.EventKill(evt);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr GetNextImage(ulong eventHandle, global::BraleLix.ZENLELIX.ZenlelixNewBufferEventData bufferInfoOut, ulong timeoutMilliseconds)
        {
            // The buffer description is written into the ZenlelixNewBufferEventData wrapper's
            // native memory, so the same object can be passed to ReleaseImage afterwards.
            var __arg1 = ReferenceEquals(bufferInfoOut, null) ? global::System.IntPtr.Zero : bufferInfoOut.__Instance;
            // Note the argument order: handle, output, then timeout.
            var __ret = __Internal.GetNextImage(eventHandle, __arg1, timeoutMilliseconds);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr ReleaseImage(ulong dataStream, global::BraleLix.ZENLELIX.ZenlelixNewBufferEventData bufferInfo)
        {
            // Passing the same wrapper object that GetNextImage filled sends the same native
            // address back, which is how the native side learns which buffer is meant.
            var __arg1 = ReferenceEquals(bufferInfo, null) ? global::System.IntPtr.Zero : bufferInfo.__Instance;
            var __ret = __Internal.ReleaseImage(dataStream, __arg1);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr GetAcquisitionStatistics(ulong dataStream, global::BraleLix.ZENLELIX.ZenlelixAcquistionStatistics stats)
        {
            // stats must be an allocated wrapper for the native side to have memory to write into;
            // null becomes IntPtr.Zero.
            var __arg1 = ReferenceEquals(stats, null) ? global::System.IntPtr.Zero : stats.__Instance;
            var __ret = __Internal.GetAcquisitionStatistics(dataStream, __arg1);
            return __ret;
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr GetFeatureBool(ulong device, string featureName, ref bool valueOut, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // Pins valueOut; the native side writes one byte into it, the size of a C# bool.
            fixed (bool* __ptrvalueOut = &valueOut)
            {
                // featureName is converted to UTF-8 by the import, and module picks the level the
                // lookup runs against.
                var __ret = __Internal.GetFeatureBool(device, featureName, __ptrvalueOut, module);
                return __ret;
            }
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr SetFeatureBool(ulong device, string featureName, bool value, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // value is marshalled here as a 4-byte BOOL, unlike the 1-byte pointer write in
            // GetFeatureBool.
            var __ret = __Internal.SetFeatureBool(device, featureName, value, module);
            return __ret;
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr GetFeatureInt(ulong device, string featureName, ref long valueOut, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // Pins the 64-bit integer so the native side can write the feature's value directly
            // into it.
            fixed (long* __ptrvalueOut = &valueOut)
            {
                var __ret = __Internal.GetFeatureInt(device, featureName, __ptrvalueOut, module);
                return __ret;
            }
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr SetFeatureInt(ulong device, string featureName, long value, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // The 64-bit value is passed by value with no managed range check; any limits are
            // enforced by the native side and reported in the returned code.
            var __ret = __Internal.SetFeatureInt(device, featureName, value, module);
            return __ret;
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr GetFeatureFloat(ulong device, string featureName, ref double valueOut, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // Pins the double so the native side writes the floating-point value in place.
            fixed (double* __ptrvalueOut = &valueOut)
            {
                var __ret = __Internal.GetFeatureFloat(device, featureName, __ptrvalueOut, module);
                return __ret;
            }
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr SetFeatureFloat(ulong device, string featureName, double value, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // Passes the double unchanged; NaN or infinity would reach the native side as is.
            var __ret = __Internal.SetFeatureFloat(device, featureName, value, module);
            return __ret;
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr GetFeatureString(ulong device, string featureName, sbyte* valueOut, ref ulong sizeOut, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // Only sizeOut is pinned here; valueOut is already a raw pointer that the caller must
            // keep valid, and it must point to at least as many bytes as sizeOut says.
            fixed (ulong* __ptrsizeOut = &sizeOut)
            {
                // The size goes in and may come back changed through the same pinned variable, so
                // the caller should read sizeOut after the call rather than reuse the value it
                // passed.
                var __ret = __Internal.GetFeatureString(device, featureName, valueOut, __ptrsizeOut, module);
                return __ret;
            }
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr SetFeatureString(ulong device, string featureName, string value, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // Both featureName and value become null-terminated UTF-8 inside the import.
            var __ret = __Internal.SetFeatureString(device, featureName, value, module);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr ExecuteCommand(ulong device, string featureName, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // Only the returned code comes back; IsCommandActive is the separate call that reports
            // whether the command is still running.
            var __ret = __Internal.ExecuteCommand(device, featureName, module);
            return __ret;
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr IsCommandActive(ulong device, string featureName, ref bool isActive, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // Pins isActive so its single byte can be written by the native side.
            fixed (bool* __ptrisActive = &isActive)
            {
                var __ret = __Internal.IsCommandActive(device, featureName, __ptrisActive, module);
                return __ret;
            }
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr GetFeatureReg(ulong device, string featureName, sbyte* buffer, ref ulong length, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // Pins the length variable while buffer, a raw pointer from the caller, is passed
            // unchanged.
            fixed (ulong* __ptrlength = &length)
            {
                // length is both input and output, so its value after the call may differ from
                // what was passed.
                var __ret = __Internal.GetFeatureReg(device, featureName, buffer, __ptrlength, module);
                return __ret;
            }
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr SetFeatureReg(ulong device, string featureName, string buffer, ulong length, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // length passes through as given rather than being taken from the string, so it has to
            // count the UTF-8 bytes the marshaller produces: "é" has Length 1 but encodes as 2
            // bytes.
            var __ret = __Internal.SetFeatureReg(device, featureName, buffer, length, module);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr GetFeatureEnum(ulong device, string featureName, global::BraleLix.ZENLELIX.ZenlelixFeatureParameter featureParamOut, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // Converts the ZenlelixFeatureParameter wrapper to the native address that will
            // receive the enum feature's details.
            var __arg2 = ReferenceEquals(featureParamOut, null) ? global::System.IntPtr.Zero : featureParamOut.__Instance;
            var __ret = __Internal.GetFeatureEnum(device, featureName, __arg2, module);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr SetFeatureEnum(ulong device, string featureName, string value, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // The enum entry is chosen by its name as text, converted to UTF-8, not by a numeric
            // value.
            var __ret = __Internal.SetFeatureEnum(device, featureName, value, module);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr GetFeatureParameter(ulong device, string featureName, global::BraleLix.ZENLELIX.ZenlelixFeatureParameter featureParamOut, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // Same conversion as GetFeatureEnum; the two differ only in the native entry point
            // they call.
            var __arg2 = ReferenceEquals(featureParamOut, null) ? global::System.IntPtr.Zero : featureParamOut.__Instance;
            var __ret = __Internal.GetFeatureParameter(device, featureName, __arg2, module);
            return __ret;
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr IterateFeatureTree(ulong device, string rootFeatureName, uint index, sbyte* featureNameOut, ulong nameBuffSize, ref global::BraleLix.ZENLELIX.ZenlelixFeatureType type, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // Pins type so the native side can write the feature type of the entry at index into
            // the caller's enum variable.
            fixed (global::BraleLix.ZENLELIX.ZenlelixFeatureType* __ptrtype = &type)
            {
                // featureNameOut and nameBuffSize pass through unchecked, so the caller must size
                // the buffer for the longest expected name plus its terminator.
                var __ret = __Internal.IterateFeatureTree(device, rootFeatureName, index, featureNameOut, nameBuffSize, __ptrtype, module);
                return __ret;
            }
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr GetFeatureEnumEntryByIndex(ulong device, string featureName, int enumIndex, global::BraleLix.ZENLELIX.ZenlelixFeatureParameter featureParamOut, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // enumIndex is an int, so a negative value reaches the native side unchanged; only the
            // returned code shows whether it was accepted.
            var __arg3 = ReferenceEquals(featureParamOut, null) ? global::System.IntPtr.Zero : featureParamOut.__Instance;
            var __ret = __Internal.GetFeatureEnumEntryByIndex(device, featureName, enumIndex, __arg3, module);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr GetFeatureEnumEntryByName(ulong device, string featureName, string enumValue, global::BraleLix.ZENLELIX.ZenlelixFeatureParameter featureParamOut, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // Same output conversion as the by-index lookup, with the entry selected by the UTF-8
            // enumValue instead of an index.
            var __arg3 = ReferenceEquals(featureParamOut, null) ? global::System.IntPtr.Zero : featureParamOut.__Instance;
            var __ret = __Internal.GetFeatureEnumEntryByName(device, featureName, enumValue, __arg3, module);
            return __ret;
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr GetUpdateFileType(ulong device, string fileName, sbyte* fileTypeOut, ulong bufferSize)
        {
            // Passes the caller's raw fileTypeOut pointer and its size unchanged.
            var __ret = __Internal.GetUpdateFileType(device, fileName, fileTypeOut, bufferSize);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr FileDownloadToDevice(ulong device, string fileName, string fileType, ulong timeoutMilliseconds, global::BraleLix.ZENLELIX.ZenlelixMemTransferCallbackFunc listener, global::BraleLix.ZENLELIX.ZenlelixMemTransferUserData userdata)
        {
            // The listener pointer must stay valid for as long as the native side may call it, so
            // the caller must keep the delegate referenced at least until the transfer finishes.
            var __arg4 = ReferenceEquals(listener, null) ? global::System.IntPtr.Zero : global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate<global::BraleLix.ZENLELIX.ZenlelixMemTransferCallbackFunc>(listener);
            // userdata is passed as the address of its native memory, or zero, with no managed
            // link to listener.
            var __arg5 = ReferenceEquals(userdata, null) ? global::System.IntPtr.Zero : userdata.__Instance;
            // fileName and fileType both become UTF-8, and timeoutMilliseconds is passed
            // unchanged.
            var __ret = __Internal.FileDownloadToDevice(device, fileName, fileType, timeoutMilliseconds, __arg4, __arg5);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr FileUploadFromDevice(ulong device, string fileName, string fileType, ulong timeoutMilliseconds, global::BraleLix.ZENLELIX.ZenlelixMemTransferCallbackFunc listener, global::BraleLix.ZENLELIX.ZenlelixMemTransferUserData userdata)
        {
            // Same conversion as the download path: null becomes IntPtr.Zero, and otherwise a
            // thunk is made whose delegate the caller must keep alive.
            var __arg4 = ReferenceEquals(listener, null) ? global::System.IntPtr.Zero : global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate<global::BraleLix.ZENLELIX.ZenlelixMemTransferCallbackFunc>(listener);
            var __arg5 = ReferenceEquals(userdata, null) ? global::System.IntPtr.Zero : userdata.__Instance;
            // Same signature as FileDownloadToDevice; only the entry point differs.
            var __ret = __Internal.FileUploadFromDevice(device, fileName, fileType, timeoutMilliseconds, __arg4, __arg5);
            return __ret;
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr ReadMemory(ulong device, ulong address, sbyte* buffer, ulong sizeBytes)
        {
            // sizeBytes is the only bound on how far the native side writes from buffer; no
            // managed check compares it with the real buffer size.
            var __ret = __Internal.ReadMemory(device, address, buffer, sizeBytes);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr WriteMemory(ulong device, ulong address, string buffer, ulong sizeBytes)
        {
            // buffer is marshalled as null-terminated UTF-8 text, so sizeBytes has to be given in
            // UTF-8 bytes: three ASCII characters are 3 bytes, but "ü" alone is 2.
            var __ret = __Internal.WriteMemory(device, address, buffer, sizeBytes);
            return __ret;
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr GetErrorDescription(global::BraleLix.ZENLELIX.ZenlelixErr error, sbyte* bufferOut, ulong bufferSize)
        {
            // The description text goes into the caller's buffer, up to bufferSize bytes.
            var __ret = __Internal.GetErrorDescription(error, bufferOut, bufferSize);
            return __ret;
        }
        
        /// <summary>
        /// Returns the native byte directly. No ZenlelixErr is produced for this call.
        /// </summary>
        public static byte BitsPerPixelFromFormat(global::BraleLix.ZENLELIX.ZenlelixPixelFormat format)
        {
            // The result is an 8-bit unsigned value, so it lies between 0 and 255.
            var __ret = __Internal.BitsPerPixelFromFormat(format);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr RegisterInvalidateCB(ulong device, string featureName, global::System.IntPtr objCB, global::BraleLix.ZENLELIX.CB_FEATURE_INVALIDATED_PFN pfnFeatureInvalidateCB, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // pfnFeatureInvalidateCB is turned into a function pointer the native side keeps
            // beyond this call, so the delegate must stay referenced until UnRegisterInvalidateCB
            // is called for the same feature; objCB is forwarded as is.
            var __arg3 = ReferenceEquals(pfnFeatureInvalidateCB, null) ? global::System.IntPtr.Zero : global::System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate<global::BraleLix.ZENLELIX.CB_FEATURE_INVALIDATED_PFN>(pfnFeatureInvalidateCB);
            var __ret = __Internal.RegisterInvalidateCB(device, featureName, objCB, __arg3, module);
            return __ret;
        }
        
        public static global::BraleLix.ZENLELIX.ZenlelixErr UnRegisterInvalidateCB(ulong device, string featureName, global::BraleLix.ZENLELIX.ZenlelixModuleLevel module)
        {
            // Takes the device, feature name and module level, with no callback pointer, so the
            // registration is identified by those three values.
            var __ret = __Internal.UnRegisterInvalidateCB(device, featureName, module);
            return __ret;
        }
        
        public static unsafe global::BraleLix.ZENLELIX.ZenlelixErr GetLibraryVersion(ref uint major, ref uint minor, ref uint patch, ref uint revision, ref uint build)
        {
            // Stacked fixed statements pin all five variables for the same span, so every pointer
            // stays valid for the single native call inside the block.
            fixed (uint* __ptrmajor = &major)
            fixed (uint* __ptrminor = &minor)
            fixed (uint* __ptrpatch = &patch)
            fixed (uint* __ptrrevision = &revision)
            fixed (uint* __ptrbuild = &build)
            {
                // If the caller passes one variable to more than one ref parameter, those pointers
                // alias, and the last native write to that slot is the value left behind.
                var __ret = __Internal.GetLibraryVersion(__ptrmajor, __ptrminor, __ptrpatch, __ptrrevision, __ptrbuild);
                return __ret;
            }
        }
    }
}
