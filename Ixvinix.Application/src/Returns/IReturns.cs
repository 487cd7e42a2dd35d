namespace Ixvinix.Application.Returns;

/// <summary>Records the return of goods a customer has brought back.</summary>
public interface IReturns
{
    /// <summary>Returns a page of the returns already recorded, narrowed by a filter.</summary>
    /// <param name="shopUuid">The shop to page within.</param>
    /// <param name="offset">How many returns to skip from the start.</param>
    /// <param name="limit">How many returns to take.</param>
    /// <param name="filter">Which returns to show and in what order.</param>
    /// <param name="cancellationToken">Observed for cancellation.</param>
    /// <returns>One slice of the return history.</returns>
    Task<ReturnPage> PageAsync(string shopUuid, int offset, int limit, ReturnFilter filter, CancellationToken cancellationToken = default);

    /// <summary>Returns a page of a shop's return history with no filter applied.</summary>
    /// <param name="shopUuid">The shop to page within.</param>
    /// <param name="offset">How many returns to skip from the start.</param>
    /// <param name="limit">How many returns to take.</param>
    /// <param name="cancellationToken">Observed for cancellation.</param>
    /// <returns>One slice of the return history.</returns>
    Task<ReturnPage> PageAsync(string shopUuid, int offset, int limit, CancellationToken cancellationToken = default) =>
        PageAsync(shopUuid, offset, limit, ReturnFilter.None, cancellationToken);

    /// <summary>Records a return and the refund that goes with it.</summary>
    /// <param name="request">The return and where the goods are coming back into.</param>
    /// <param name="cancellationToken">Observed for cancellation.</param>
    /// <returns>The recorded return's identifiers, or a reason it was refused.</returns>
    Task<ReturnResult> RecordAsync(ReturnRequest request, CancellationToken cancellationToken = default);

    /// <summary>Cancels a recorded return.</summary>
    /// <param name="shopUuid">The shop the return belongs to.</param>
    /// <param name="uuid">The return to cancel.</param>
    /// <param name="cancelReason">Why the return is being cancelled.</param>
    /// <param name="cancellationToken">Observed for cancellation.</param>
    /// <returns>Whether the return was cancelled, or why not.</returns>
    Task<ReturnResult> CancelAsync(string shopUuid, string uuid, string cancelReason, CancellationToken cancellationToken = default);
}
