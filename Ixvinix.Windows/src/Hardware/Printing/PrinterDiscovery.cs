namespace Ixvinix.Hardware.Printing;

/// <summary>
/// The printers this machine already knows, for the settings screen to offer.
/// </summary>
public static class PrinterDiscovery
{
    // Drivers that install themselves as printers but turn the job into a file, a note or a fax.
    private static readonly string[] VirtualMarks =
        ["PDF", "XPS", "Fax", "OneNote", "Print to", "Send To", "Document Writer", "Image Writer"];

    /// <summary>
    /// The print queues installed on this machine, local and connected, by name. Only Windows has
    /// them; elsewhere the list is empty and a printer is added by its network address.
    /// </summary>
    public static IReadOnlyList<string> InstalledQueues() =>
        OperatingSystem.IsWindows() ? WindowsSpooler.Queues() : [];

    /// <summary>
    /// Whether the name is that of a printer that makes files rather than paper. Null is no
    /// printer, so nothing virtual.
    /// </summary>
    public static bool LooksVirtual(string? queueName) =>
        queueName is not null
        && VirtualMarks.Any(mark => queueName.Contains(mark, StringComparison.OrdinalIgnoreCase));
}
