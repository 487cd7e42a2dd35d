using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using Ixvinix.Application.Abstractions;

namespace Ixvinix.Hardware.Printing;

/// <summary>
/// The Windows print spooler, asked directly: the installed queues, and jobs handed over as RAW
/// data so that the driver passes the ESC/POS bytes to the printer untouched.
/// </summary>
[SupportedOSPlatform("windows")]
internal static class WindowsSpooler
{
    private const int PrinterEnumLocal = 0x2;
    private const int PrinterEnumConnections = 0x4;

    /// <summary>Names of the local and connected print queues.</summary>
    public static IReadOnlyList<string> Queues()
    {
        const int flags = PrinterEnumLocal | PrinterEnumConnections;
        // The first call only asks how large a buffer the list needs.
        EnumPrinters(flags, null, 4, IntPtr.Zero, 0, out int needed, out _);
        // A needed size of 0 means there are no queues or the call failed. Both cases give an
        // empty list.
        if (needed == 0)
        {
            return [];
        }

        IntPtr buffer = Marshal.AllocHGlobal(needed);
        try
        {
            if (!EnumPrinters(flags, null, 4, buffer, needed, out _, out int count))
            {
                return [];
            }

            int size = Marshal.SizeOf<PrinterInfo4>();
            var names = new List<string>(count);
            for (int i = 0; i < count; i++)
            {
                // Each entry starts size bytes after the one before it. In a 64-bit process, two
                // pointers and a uint pad to 24 bytes, so entry 2 starts at offset 48.
                PrinterInfo4 info = Marshal.PtrToStructure<PrinterInfo4>(buffer + (i * size));
                // PtrToStringUni copies each name into a managed string, so the names outlive the
                // buffer freed below. Null and empty names are left out of the list.
                if (Marshal.PtrToStringUni(info.PrinterName) is { Length: > 0 } name)
                {
                    names.Add(name);
                }
            }
            return names;
        }
        finally
        {
            Marshal.FreeHGlobal(buffer);
        }
    }

    /// <summary>Hands the bytes to the queue as one RAW job named <paramref name="document"/>, off the calling thread.</summary>
    public static Task<HardwareResult> SendAsync(string queue, byte[] bytes, string document, CancellationToken cancellationToken) =>
        Task.Run(() => Send(queue, bytes, document), cancellationToken);

    private static HardwareResult Send(string queue, byte[] bytes, string document)
    {
        if (!OpenPrinter(queue, out IntPtr printer, IntPtr.Zero))
        {
            return Failed($"The print queue {queue} could not be opened");
        }

        try
        {
            var job = new DocInfo1 { DocName = document, DataType = "RAW" };
            if (StartDocPrinter(printer, 1, job) == 0)
            {
                return Failed($"The print queue {queue} refused the job");
            }

            try
            {
                if (!StartPagePrinter(printer))
                {
                    return Failed($"The print queue {queue} refused the job");
                }

                // A write that succeeds but takes fewer bytes than it was given, say 300 of 512,
                // still counts as a failure. Nothing resends the remaining bytes.
                bool written = WritePrinter(printer, bytes, bytes.Length, out int count);
                HardwareResult result = written && count == bytes.Length
                    ? HardwareResult.Success()
                    : Failed($"The print queue {queue} took only part of the job");
                // EndPagePrinter is called only after the result is built. On a failed write,
                // Failed then reads the error left by WritePrinter and not one left by ending the
                // page.
                EndPagePrinter(printer);
                return result;
            }
            finally
            {
                // This finally is reached only once StartDocPrinter has returned a job. Every
                // started document is therefore ended, even when starting the page or writing
                // fails.
                EndDocPrinter(printer);
            }
        }
        finally
        {
            // ClosePrinter runs once OpenPrinter has succeeded, whatever happens to the job after
            // that. The handle never outlives Send.
            ClosePrinter(printer);
        }
    }

    // The spooler's own reason, read straight after the call that failed.
    private static HardwareResult Failed(string what) =>
        HardwareResult.Failure($"{what}: {new Win32Exception(Marshal.GetLastPInvokeError()).Message}");

    /// <summary>
    /// The fields must keep this order. Sequential layout maps them one for one onto the spooler's
    /// DOC_INFO_1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private sealed class DocInfo1
    {
        public string? DocName;
        public string? OutputFile;
        public string? DataType;
    }

    /// <summary>
    /// The fields must keep this order, matching level 4 of EnumPrinters. Each name is a pointer
    /// into the enumeration buffer and is valid only until that buffer is freed.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    private struct PrinterInfo4
    {
        public IntPtr PrinterName;
        public IntPtr ServerName;
        public uint Attributes;
    }

    [DllImport("winspool.drv", EntryPoint = "EnumPrintersW", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool EnumPrinters(int flags, string? name, int level, IntPtr printerEnum, int size, out int needed, out int returned);

    [DllImport("winspool.drv", EntryPoint = "OpenPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern bool OpenPrinter(string printerName, out IntPtr printer, IntPtr defaults);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool ClosePrinter(IntPtr printer);

    [DllImport("winspool.drv", EntryPoint = "StartDocPrinterW", CharSet = CharSet.Unicode, SetLastError = true)]
    private static extern int StartDocPrinter(IntPtr printer, int level, [In] DocInfo1 docInfo);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool EndDocPrinter(IntPtr printer);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool StartPagePrinter(IntPtr printer);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool EndPagePrinter(IntPtr printer);

    [DllImport("winspool.drv", SetLastError = true)]
    private static extern bool WritePrinter(IntPtr printer, byte[] bytes, int count, out int written);
}
