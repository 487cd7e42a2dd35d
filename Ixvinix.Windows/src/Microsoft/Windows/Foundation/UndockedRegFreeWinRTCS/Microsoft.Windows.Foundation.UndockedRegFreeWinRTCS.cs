/*
 * Declares one P/Invoke import from the Windows App Runtime native library, returning an int.
 */
namespace Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS;

using global::System.Runtime.InteropServices;

internal static class NativeMethods
{
    /// <summary>
    /// ExactSpelling binds only this exact export name, with no A or W suffix probing.
    /// </summary>
    [DllImport("Microsoft.WindowsAppRuntime.dll", ExactSpelling = true, CharSet = CharSet.Unicode)]
    internal static extern int WindowsAppRuntime_EnsureIsLoaded();
}
