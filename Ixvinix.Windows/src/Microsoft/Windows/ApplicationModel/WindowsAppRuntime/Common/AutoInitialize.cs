using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS;

namespace Microsoft.Windows.ApplicationModel.WindowsAppRuntime.Common
{
    /// <summary>
    /// Hooks the Windows App SDK start-up into module load, so the runtime is located and loaded
    /// before any type in this assembly runs, WinUI included.
    /// </summary>
    internal class AutoInitialize
    {
        [ModuleInitializer]
        internal static unsafe void InitializeWindowsAppSDK()
        {
            // Call the auto-generated initializer from Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS
#if MICROSOFT_WINDOWSAPPSDK_AUTOINITIALIZE_UNDOCKEDREGFREEWINRT
            global::Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS.AutoInitialize.AccessWindowsAppSDK();
#endif
        }
    }
}

namespace Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS
{
    internal class AutoInitialize
    {
        /// <summary>
        /// Both variables must be set before the load call below, because the native loader reads
        /// them when it starts.
        /// </summary>
        internal static unsafe void AccessWindowsAppSDK()
        {
            // Tell the native code where the Windows App Runtime binaries live: our own base directory.
            global::System.Environment.SetEnvironmentVariable("MICROSOFT_WINDOWSAPPRUNTIME_BASE_DIRECTORY", AppContext.BaseDirectory);

            // Also pass the current process ID, so that a value inherited from a parent process can be told apart
            // from one set by this process.
            global::System.Environment.SetEnvironmentVariable("MICROSOFT_WINDOWSAPPRUNTIME_BASE_DIRECTORY_PID", Environment.ProcessId.ToString(CultureInfo.InvariantCulture));

            // Make sure the library is loaded
            NativeMethods.WindowsAppRuntime_EnsureIsLoaded();
        }
    }
}
