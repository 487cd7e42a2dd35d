namespace Ixvinix.Application.Purchasing;

/// <summary>Past stock-in purchases, and the nested questions the payment section of the screen asks.</summary>
public interface IPurchases
{
    /// <summary>One page of the purchase history, newest first.</summary>
    Task<PurchasePage> PageAsync(string shopUuid, int offset, int limit, CancellationToken cancellationToken = default);

    /// <summary>
    /// One page of the purchase history under a filter plus a sort — the screen's source
    /// when any narrowing is on, so a page is never a page of an already-sliced list.
    /// </summary>
    Task<PurchasePage> PageAsync(
        PurchaseFilter filter, int offset, int limit, CancellationToken cancellationToken = default);

    /// <summary>Payment methods that have been used on this shop's purchases, most recent first.</summary>
    Task<IReadOnlyList<string>> PaymentMethodsAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>The lines of one purchase, for the subtotal columns.</summary>
    Task<IReadOnlyList<PurchaseLine>> LinesAsync(
        string shopUuid, string purchaseUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Records a purchase in one atomic write, then corrects the product's stock and costs
    /// and flags what changed.
    /// </summary>
    Task<PurchaseResult> RecordAsync(PurchaseRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// One purchase plus everything the edit screen needs to seed itself: its lines,
    /// the products behind them, the supplier and shop names, and the warehouses available.
    /// </summary>
    Task<PurchaseForEdit?>
        FindForEditAsync(string shopUuid, string purchaseUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Revises an existing purchase in place: rewrites the purchase + lines rows, adjusts stock by the
    /// per-line delta, and reposts its journal.
    /// </summary>
    Task<PurchaseResult> UpdateAsync(PurchaseUpdate update, CancellationToken cancellationToken = default);
}
