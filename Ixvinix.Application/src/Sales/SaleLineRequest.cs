using Ixvinix.Application.Abstractions;
using Ixvinix.Domain.Pricing;

namespace Ixvinix.Application.Sales;

/// <summary>One priced line handed to a sale or refund. The server resolves tax and
/// discount; the client only states quantity and any amount-based discount.</summary>
public sealed record SaleLineRequest
{
    /// <summary>
    /// Identifies the product, whereas Description is kept as a label snapshot that does not follow
    /// later renames.
    /// </summary>
    public required string ProductUuid { get; init; }

    /// <summary>Snapshotted label shown on receipts and invoices.</summary>
    public required string Description { get; init; }

    /// <summary>
    /// Carries the quantity and any amount-based discount, while tax and the final price are
    /// resolved on the server.
    /// </summary>
    public required CartLine Pricing { get; init; }

    /// <summary>How the quantity is measured, e.g. "kg".</summary>
    public string? Unit { get; init; }
}
