namespace Ixvinix.Application.Quotations;

/// <summary>
/// One line of a quote: what was asked and at what price. The name, unit, and
/// base price are a snapshot at the moment the line was adopted or carried forward:
/// a later price edit, retention sweep, or hard delete must not reprice an offer already
/// promised to a customer — so `QuotationStore.LoadAsync` joins the product only for display
/// fields, never as a field source.
/// </summary>
public sealed record QuoteLine
{
    public required string ProductUuid { get; init; }
    public required string ProductName { get; init; }

    /// <summary>
    /// Sellable units on the line; fractional only where the product's unit allows it (the
    /// draft store pins whole quantities for whole-number units, as the POS does).
    /// </summary>
    public required decimal Quantity { get; init; }

    /// <summary>
    /// The price promised on this line, kept independent of later product edits.
    /// </summary>
    public required decimal UnitPrice { get; init; }

    /// <summary>
    /// Computed from the snapshot price, so for 2.5 at 4.00 it stays 10.00 after the product's
    /// price changes.
    /// </summary>
    public decimal LineTotal => Quantity * UnitPrice;

    /// <summary>Snapshot of the product's whole-number rule at adoption; display-only after.</summary>
    public bool DecimalAllowed { get; init; }

    /// <summary>Snapshot of the product's unit at adoption; display-only after.</summary>
    public string? UnitSymbol { get; init; }

    /// <summary>
    /// The sales price as it stood when the line was adopted or carried forward — the
    /// comparison baseline of the current-prices review. Compared against
    /// the live product, never shown as a field (display stays the snapshot rule).
    /// </summary>
    public decimal RetailPrice { get; init; }

    /// <summary>
    /// The count accounting stock on hand as it stood when this line was adopted or carried
    /// forward — the second comparison baseline of the current-prices review: a line that
    /// repriced but ran short is still reported. Compared against the live
    /// <c>StockOnHand</c>, never shown as a field.
    /// </summary>
    public decimal Stock { get; init; }
}
