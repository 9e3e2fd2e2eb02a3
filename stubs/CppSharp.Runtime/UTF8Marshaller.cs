// Stand-in for the CppSharp.Runtime package, which the package registry does not serve: only the
// UTF8Marshaller that the library's P/Invoke declarations and callback delegates name.
using System;
using System.Runtime.InteropServices;

namespace CppSharp.Runtime
{
    /// <summary>
    /// Hands native code a null-terminated UTF-8 copy of a string (null stays a null pointer) and
    /// frees it after the call; turns a native UTF-8 pointer into a string for callbacks.
    /// </summary>
    public class UTF8Marshaller : ICustomMarshaler
    {
        private static readonly UTF8Marshaller instance = new UTF8Marshaller();

        public static ICustomMarshaler GetInstance(string cookie)
        {
            return instance;
        }

        public IntPtr MarshalManagedToNative(object managedObj)
        {
            return managedObj == null ? IntPtr.Zero : Marshal.StringToCoTaskMemUTF8((string) managedObj);
        }

        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            return Marshal.PtrToStringUTF8(pNativeData);
        }

        public void CleanUpNativeData(IntPtr pNativeData)
        {
            Marshal.FreeCoTaskMem(pNativeData);
        }

        public void CleanUpManagedData(object managedObj)
        {
        }

        public int GetNativeDataSize()
        {
            return -1;
        }
    }
}
