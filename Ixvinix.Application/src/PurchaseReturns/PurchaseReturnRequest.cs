namespace Ixvinix.Application.PurchaseReturns;

/// <summary>One product going back to the supplier, at what it cost when it came in.</summary>
public sealed record PurchaseReturnLine
{
    public required string ProductUuid { get; init; }
    public required string ProductName { get; init; }
    public required decimal Quantity { get; init; }
    public required decimal UnitCost { get; init; }
    /// <summary>
    /// Defaults to false when not set, which marks a product bought only in whole units.
    /// </summary>
    public bool DecimalAllowed { get; init; }
}

/// <summary>
/// A whole purchase return. <see cref="TotalRefund"/> is what the supplier pays back; when it is
/// <c>null</c> the lines speak for themselves.
/// </summary>
public sealed record PurchaseReturnRequest
{
    public required string ShopUuid { get; init; }
    public required int UserId { get; init; }
    /// <summary>The supplier the goods go back to, when one was chosen.</summary>
    public string? SupplierUuid { get; init; }
    /// <summary>The purchase bill the return is taken against, when one was chosen.</summary>
    public string? PurchaseUuid { get; init; }
    public required IReadOnlyList<PurchaseReturnLine> Lines { get; init; }
    public decimal? TotalRefund { get; init; }
    /// <summary>How the supplier refunded it.</summary>
    public required string PaymentMethodName { get; init; }
    public string? Reason { get; init; }
}
