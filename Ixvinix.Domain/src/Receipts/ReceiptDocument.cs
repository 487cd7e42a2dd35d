/*
 * Immutable records that carry a receipt's item lines, tax entries and payments as plain labelled
 * amounts, with no arithmetic of their own.
 */
namespace Ixvinix.Domain.Receipts;

public sealed record ReceiptLine
{
    public required string Description { get; init; }
    public required decimal Quantity { get; init; }
    public required decimal UnitPrice { get; init; }
    public required decimal LineTotal { get; init; }
    /// <summary>
    /// Unit is the only member here that isn't required; if it is left unset, it stays null.
    /// </summary>
    public string Unit { get; init; }
}

public sealed record ReceiptTax
{
    public required string Label { get; init; }
    public required decimal Amount { get; init; }
}

public sealed record ReceiptPayment
{
    public required string Method { get; init; }
    public required decimal Amount { get; init; }
}
