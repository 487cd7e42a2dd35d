using Ixvinix.Domain.Pricing;
using Ixvinix.Domain.Receipts;

namespace Ixvinix.Application.Sales;

/// <summary>A single tender leg (method + amount), mirrors OL's sale_payment.</summary>
public sealed record TenderRequest
{
    public required string MethodUuid { get; init; }
    public required string MethodName { get; init; }
    /// <summary>
    /// Amount is this leg's share of the payment, not the sale total.
    /// </summary>
    public required decimal Amount { get; init; }
}

/// <summary>One applied tax row (OL sale_tax) — a % amount captured at the rate used.</summary>
public sealed record SaleTaxRequest(string Uuid, string Name, decimal RatePercent);

/// <summary>Everything the cashier screen sends to complete a sale.</summary>
public sealed record CompleteSaleRequest
{
    public required string ShopUuid { get; init; }
    public required string ShopName { get; init; }
    public required int UserId { get; init; }
    /// <summary>
    /// Each SaleLineRequest is one sold line, and init-only properties keep the list reference
    /// fixed once the request is built.
    /// </summary>
    public required IReadOnlyList<SaleLineRequest> Lines { get; init; }
    /// <summary>
    /// Tenders are separate payment legs, so one sale can be split across methods, each with its
    /// own amount.
    /// </summary>
    public required IReadOnlyList<TenderRequest> Tenders { get; init; }
    /// <summary>Optional customer.</summary>
    public string? CustomerUuid { get; init; }
    /// <summary>
    /// Carried alongside CustomerUuid so the name can appear without a further lookup; both stay
    /// null when no customer is attached.
    /// </summary>
    public string? CustomerName { get; init; }
    /// <summary>Loyalty points the cashier chose to redeem (0 = none).</summary>
    public int RedeemPoints { get; init; }
    /// <summary>The customer's available points balance, for the redeem cap.</summary>
    public int CustomerPoints { get; init; }
    /// <summary>Cart-level discount (OL sale.discount + discounttype + tax).</summary>
    public decimal DiscountValue { get; init; }
    /// <summary>
    /// None is the default, so a request that leaves this unset applies no cart discount whatever
    /// DiscountValue holds.
    /// </summary>
    public DiscountType DiscountType { get; init; } = DiscountType.None;
    /// <summary>Optional applied taxes (OL sale_tax) — the cashier screen computes + passes these.</summary>
    public IReadOnlyList<SaleTaxRequest> Taxes { get; init; } = [];
    /// <summary>The signed-in cashier, for the receipt's "Cashier:" block.</summary>
    public string? CashierName { get; init; }
    /// <summary>The shop block for the receipt, from the shop profile.</summary>
    public ReceiptShop? ReceiptShop { get; init; }
    public string? ReceiptFooter { get; init; }
    /// <summary>The tenant allows receipt branding — sets
    /// <see cref="Receipt.BrandingAllowed"/> at creation. Defaults to true (including
    /// for legacy clients that don't send it).</summary>
    public bool BrandingAllowed { get; init; } = true;
    /// <summary>Tenant-wide white-label flag — stamped onto every receipt so the
    /// footer levers reduce to "advice unless custom footer".</summary>
    public bool WhiteLabel { get; init; }
}

/// <summary>Outcome. <see cref="SaleUuid"/> is what the receipt foundations
/// (print/reprint/email) key off.</summary>
public sealed record CompleteSaleResult
{
    /// <summary>
    /// Required, so every result states success or failure explicitly; a PrintError can accompany a
    /// true value.
    /// </summary>
    public required bool Succeeded { get; init; }
    public string? SaleUuid { get; init; }
    public string? SaleNumber { get; init; }
    public string? Error { get; init; }
    /// <summary>The sale's persisted <see cref="Receipt"/> (print-rendered on
    /// the counter). Null on failure.</summary>
    public Receipt? Receipt { get; init; }
    /// <summary>Reason the optional receipt print did not happen (e.g. no active
    /// receipt printer) — the sale is still <see cref="Succeeded"/>.</summary>
    public string? PrintError { get; init; }

    /// <summary>
    /// Builds a failed result carrying only the error, so SaleUuid, SaleNumber, Receipt and
    /// PrintError stay null and callers must check Succeeded before using them.
    /// </summary>
    public static CompleteSaleResult Failed(string error) => new() { Succeeded = false, Error = error };
}
