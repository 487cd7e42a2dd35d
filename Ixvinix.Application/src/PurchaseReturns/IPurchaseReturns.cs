using Ixvinix.Application.Returns;

namespace Ixvinix.Application.PurchaseReturns;

/// <summary>Goods the company returns to a supplier — a debit note against the purchase bill.</summary>
public interface IPurchaseReturns
{
    /// <summary>
    /// Every purchase return for the shop, for the returns list.
    /// </summary>
    Task<IReadOnlyList<PurchaseReturnEntry>> ListAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>The purchases a return can be taken against, optionally narrowed to one supplier.</summary>
    /// <remarks>Only those with quantity still to return, so a fully-returned bill drops out.</remarks>
    Task<IReadOnlyList<ReturnablePurchase>> PurchasesAsync(string shopUuid, string? supplierUuid,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Refuses a quantity over what the return still has outstanding on a line, rather than
    /// clamping it, so the two screens — which both ask before saving — agree on what is rejected.
    /// </summary>
    Task<ReturnResult> RecordAsync(PurchaseReturnRequest request, CancellationToken cancellationToken = default);

    /// <summary>
    /// Cancels a return, storing the given reason with it. The reason is required so a cancellation
    /// always explains itself.
    /// </summary>
    Task<ReturnResult> CancelAsync(string shopUuid, string uuid, string cancelReason,
        CancellationToken cancellationToken = default);

    /// <summary>One return's header and lines, for the view screen.</summary>
    Task<PurchaseReturnDetail?> DetailAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Edits an existing return in place: the header fields are rewritten and the lines are
    /// diffed against what is already there by (purchase_line, product). Stock is rebalanced
    /// afterwards by the delta.
    /// </summary>
    Task<ReturnResult> UpdateAsync(string uuid, PurchaseReturnRequest request,
        CancellationToken cancellationToken = default);
}
