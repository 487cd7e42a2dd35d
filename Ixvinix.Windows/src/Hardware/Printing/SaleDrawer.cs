using Ixvinix.Application.Abstractions;

namespace Ixvinix.Hardware.Printing;

/// <summary>
/// The cash drawer as a finished sale opens it: right after the receipt, through the same
/// printer, when the shop asked for the drawer to open with each receipt. It goes out even when
/// the receipt did not print, so the cash can still be put away.
/// </summary>
internal sealed class SaleDrawer : ICashDrawer
{
    private readonly ReceiptDevices _devices;

    public SaleDrawer(ReceiptDevices devices) => _devices = devices;

    /// <summary>Kicks the drawer, or leaves it shut with nothing to report when the shop turned the option off.</summary>
    public Task<HardwareResult> OpenAsync(CancellationToken cancellationToken = default) =>
        _devices.Options.OpenDrawerWithReceipt
            ? _devices.OpenAsync(cancellationToken)
            : Task.FromResult(HardwareResult.Success());
}
