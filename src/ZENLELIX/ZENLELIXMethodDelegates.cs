using System;
using System.Runtime.InteropServices;
using System.Security;
using CppSharp.Runtime;
using BraleLix.ZENLELIX;

namespace BraleLix.ZENLELIX
{
    /// <summary>
    /// Cdecl must match the native convention; the message is marshalled as UTF-8 through the
    /// custom marshaller.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate void ZenlelixLogSinkCallbackFunc(ZenlelixLogLevel __0, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(UTF8Marshaller))] string message, System.IntPtr userdata);

    /// <summary>
    /// Raised with the invalidated feature's name and the feature manager pointer; keep the
    /// delegate referenced while native code holds it.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate void CB_FEATURE_INVALIDATED_PFN([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(UTF8Marshaller))] string featureName, System.IntPtr featureManager);

    /// <summary>
    /// Raised during discovery with the pointer to the ZenlelixDiscoveryInfo being filled.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate void ZenlelixDiscoveryInfoCallbackFunc(System.IntPtr discoveryInfo);

    /// <summary>
    /// Raised during a file transfer with the pointer to a ZenlelixMemTransferInfo and the user
    /// data pointer given to the transfer.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate void ZenlelixMemTransferCallbackFunc(System.IntPtr memTransferInfo, System.IntPtr userdata);
}
