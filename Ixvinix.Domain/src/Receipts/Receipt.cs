/*
 * Immutable receipt data: shop header, sale identifiers, lines, money totals, taxes, payments and
 * print flags, all set through init properties. The record stores totals as given and never
 * derives Subtotal, Total, ChangeDue or AmountDue from the lines or payments, so callers must keep
 * them consistent.
 */
namespace Ixvinix.Domain.Receipts;

public sealed record Receipt
{
    public required ReceiptShop Shop { get; init; }
    public required string SaleNumber { get; init; }
    public required DateTimeOffset IssuedAt { get; init; }
    public string? CashierName { get; init; }
    public string? CustomerName { get; init; }
    public required IReadOnlyList<ReceiptLine> Lines { get; init; }
    public decimal Subtotal { get; init; }
    public decimal DiscountTotal { get; init; }
    public IReadOnlyList<ReceiptTax> Taxes { get; init; } = [];
    public decimal Total { get; init; }
    public IReadOnlyList<ReceiptPayment> Payments { get; init; } = [];
    public decimal ChangeDue { get; init; }
    public string? FooterText { get; init; }
    public bool IsReprint { get; init; }
    /// <summary>
    /// Nullable, unlike AmountDue, so an absent paid amount stays distinct from zero.
    /// </summary>
    public decimal? AmountPaid { get; init; }
    public decimal AmountDue { get; init; }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    public bool BrandingAllowed { get; init; } = true;

    public bool WhiteLabel { get; init; }
}

public sealed record ReceiptShop
{
    public required string Name { get; init; }
    public IReadOnlyList<string> AddressLines { get; init; } = [];
    public string? Phone { get; init; }
    public string? TaxNumber { get; init; }
    public string? Email { get; init; }
}
