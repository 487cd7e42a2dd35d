using System.Globalization;
using Ixvinix.Application.Abstractions;
using Ixvinix.Domain.Receipts;
using Ixvinix.Hardware.EscPos;

namespace Ixvinix.Hardware.Printing;

/// <summary>
/// The till's receipt printer and the cash drawer wired behind it, as the settings screen chose
/// them. Receipts, test slips and drawer pulses all go out through here, to a network printer's
/// raw port or to a Windows print queue.
/// </summary>
public sealed class ReceiptDevices : IReceiptPrinter
{
    // Device settings keys, in the section.name style of the other settings.
    public const string QueueKey = "printer.queue";
    public const string PaperWidthKey = "printer.paper_width_mm";
    public const string DrawerPinKey = "printer.drawer_pin";
    public const string OpenDrawerWithReceiptKey = "printer.open_drawer_with_receipt";

    private readonly IClock _clock;

    public ReceiptDevices(IClock clock) => _clock = clock;

    /// <summary>The options in force: what was last loaded or saved, the defaults before that.</summary>
    public PrinterOptions Options { get; private set; } = new();

    /// <summary>Whether a printer is chosen at all; without one nothing is printed and the drawer cannot open.</summary>
    public bool HasPrinter => !string.IsNullOrWhiteSpace(Options.QueueName);

    /// <summary>Reads the stored choice. Anything not stored keeps its default.</summary>
    public async Task LoadAsync(IDeviceSettings settings, CancellationToken cancellationToken)
    {
        string? queue = await settings.GetAsync(QueueKey, cancellationToken).ConfigureAwait(false);
        string? width = await settings.GetAsync(PaperWidthKey, cancellationToken).ConfigureAwait(false);
        string? pin = await settings.GetAsync(DrawerPinKey, cancellationToken).ConfigureAwait(false);
        string? withReceipt = await settings.GetAsync(OpenDrawerWithReceiptKey, cancellationToken).ConfigureAwait(false);

        // Only the values the settings screen offers are taken: 58 or 80 mm, pin 2 or pin 5.
        Options = new PrinterOptions
        {
            QueueName = string.IsNullOrWhiteSpace(queue) ? null : queue,
            PaperWidthMm = width == "58" ? 58 : 80,
            DrawerPin = (byte)(pin == "1" ? 1 : 0),
            OpenDrawerWithReceipt = withReceipt != "0",
        };
    }

    /// <summary>
    /// Stores the choice and puts it in force. Throws <see cref="InvalidOperationException"/> for a
    /// print queue this machine cannot print to, so the screen can say so instead of "saved".
    /// </summary>
    public async Task SaveAsync(IDeviceSettings settings, PrinterOptions options, CancellationToken cancellationToken)
    {
        string? queue = string.IsNullOrWhiteSpace(options.QueueName) ? null : options.QueueName.Trim();
        if (queue is not null && !OperatingSystem.IsWindows() && !NetworkPrinter.TryParse(queue, out _, out _))
        {
            throw new InvalidOperationException(
                $"{queue} is not a printer address, and print queues can only be used on Windows.");
        }

        if (queue is null)
        {
            await settings.RemoveAsync(QueueKey, cancellationToken).ConfigureAwait(false);
        }
        else
        {
            await settings.SetAsync(QueueKey, queue, cancellationToken).ConfigureAwait(false);
        }
        await settings.SetAsync(PaperWidthKey, options.PaperWidthMm.ToString(CultureInfo.InvariantCulture), cancellationToken).ConfigureAwait(false);
        await settings.SetAsync(DrawerPinKey, options.DrawerPin.ToString(CultureInfo.InvariantCulture), cancellationToken).ConfigureAwait(false);
        await settings.SetAsync(OpenDrawerWithReceiptKey, options.OpenDrawerWithReceipt ? "1" : "0", cancellationToken).ConfigureAwait(false);

        Options = options with { QueueName = queue };
    }

    /// <summary>Prints the receipt on the chosen printer, fitted to its paper.</summary>
    public Task<HardwareResult> PrintAsync(Receipt receipt, CancellationToken cancellationToken = default)
    {
        PrinterOptions options = Options;
        return SendAsync(options, EscPosReceiptFormatter.Format(receipt, options.PaperWidthMm), receipt.SaleNumber, cancellationToken);
    }

    /// <summary>Prints a document already laid out as ESC/POS, such as a stock transfer's ticket.</summary>
    public Task<HardwareResult> PrintAsync(byte[] document, CancellationToken cancellationToken = default) =>
        SendAsync(Options, document, "Document", cancellationToken);

    /// <summary>Prints a test slip headed with the shop's name.</summary>
    public Task<HardwareResult> PrintTestAsync(string shopName, CancellationToken cancellationToken)
    {
        PrinterOptions options = Options;
        byte[] slip = EscPosReceiptFormatter.TestSlip(
            shopName, options.QueueName ?? string.Empty, options.PaperWidthMm, options.DrawerPin, _clock.Now);
        return SendAsync(options, slip, "Test slip", cancellationToken);
    }

    /// <summary>Opens the cash drawer: the printer's kick pulse on the configured pin.</summary>
    public Task<HardwareResult> OpenAsync(CancellationToken cancellationToken)
    {
        PrinterOptions options = Options;
        return SendAsync(options, EscPosReceiptFormatter.DrawerPulse(options.DrawerPin), "Cash drawer", cancellationToken);
    }

    /// <summary>
    /// One job to the printer. An installed Windows queue is printed to through the spooler; any
    /// other name that reads as an address goes to that printer's raw port.
    /// </summary>
    private static async Task<HardwareResult> SendAsync(PrinterOptions options, byte[] bytes, string document, CancellationToken cancellationToken)
    {
        if (string.IsNullOrWhiteSpace(options.QueueName))
        {
            return HardwareResult.Failure("No receipt printer is chosen in Settings.");
        }

        string queue = options.QueueName;
        bool installed = PrinterDiscovery.InstalledQueues().Contains(queue, StringComparer.OrdinalIgnoreCase);
        if (!installed && NetworkPrinter.TryParse(queue, out string host, out int port))
        {
            return await NetworkPrinter.SendAsync(host, port, bytes, cancellationToken).ConfigureAwait(false);
        }
        if (OperatingSystem.IsWindows())
        {
            return await WindowsSpooler.SendAsync(queue, bytes, document, cancellationToken).ConfigureAwait(false);
        }
        return HardwareResult.Failure($"The print queue {queue} is not available: print queues can only be used on Windows.");
    }
}
