namespace Ixvinix.Hardware.Printing;

/// <summary>
/// How this till reaches its receipt printer and the cash drawer behind it, as chosen on the
/// settings screen and stored in the device settings.
/// </summary>
public sealed record PrinterOptions
{
    /// <summary>
    /// A Windows print queue, or a network printer's address ("192.168.1.50", "host:9100",
    /// "[fe80::1]:9100"). Null or blank means the till has no receipt printer.
    /// </summary>
    public string? QueueName { get; init; }

    /// <summary>58 or 80: the roll in the printer, which sets how many characters fit a line.</summary>
    public int PaperWidthMm { get; init; } = 80;

    /// <summary>The drawer connector pin the kick goes to: 0 is pin 2 (most drawers), 1 is pin 5.</summary>
    public byte DrawerPin { get; init; }

    /// <summary>Whether a finished sale opens the drawer right after its receipt.</summary>
    public bool OpenDrawerWithReceipt { get; init; } = true;
}
