/* Stand-in for Windows' kernel32.dll, which Linux does not have: only SetDllDirectory, which
 * Library calls before it loads the camera SDK. Built into libkernel32.dll.so, the name under
 * which .NET looks for "kernel32.dll" on Linux. It changes nothing and answers true. */

int SetDllDirectory(const char *pathName)
{
    (void) pathName;
    return 1;
}
