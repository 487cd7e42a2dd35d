/*
 * Plain records for purchase-return data: list entries with a cancelled flag derived from Status,
 * purchases with the amount still open to refund, and a return's detail with its product lines.
 */
namespace Ixvinix.Application.PurchaseReturns;

public sealed record PurchaseReturnEntry
{
  public required string Uuid { get; init; }
  public required DateTimeOffset At { get; init; }
  public string? SupplierName { get; init; }
  public string? PurchaseName { get; init; }
  public required decimal TotalRefund { get; init; }
  public required string PaymentMethod { get; init; }
  public string? Reason { get; init; }
  public required string Status { get; init; }
  public string? CancelReason { get; init; }
  public int ItemCount { get; init; }
  public decimal ItemQuantity { get; init; }
  /// <summary>
  /// Unlike IsCancelled, this is stored as given and not derived from Status.
  /// </summary>
  public bool IsPending { get; init; }
  /// <summary>
  /// Exact, case-sensitive match, so "Cancelled" yields false.
  /// </summary>
  public bool IsCancelled => Status == "cancelled";
}

public sealed record ReturnablePurchase(string Uuid, string Name, DateTimeOffset At, decimal Total, decimal AlreadyReturned)
{
  /// <summary>
  /// Floored at zero, e.g. Total 100 and AlreadyReturned 120 give 0, not -20.
  /// </summary>
  public decimal Room => Math.Max(0m, Total - AlreadyReturned);
}

public sealed record PurchaseReturnDetail(
  string Uuid, string SupplierUuid, string PurchaseUuid, decimal TotalRefund, string PaymentMethod,
  string? Reason, bool IsCancelled, IReadOnlyList<PurchaseReturnDetailLine> Lines);

public sealed record PurchaseReturnDetailLine(
  string ProductUuid, string Name, decimal Quantity, decimal UnitCost, decimal Stock,
  string UnitSymbol, bool DecimalAllowed);
