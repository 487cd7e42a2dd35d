namespace Ixvinix.Application.Transfers;

/// <summary>Posts a stock transfer's two journal halves and adjusts both sides' stock.</summary>
public interface IStockTransferService
{
    /// <summary>
    /// Posts both halves of the transfer, so stock leaves one shop and arrives at the other.
    /// </summary>
    Task<TransferResult> SendAsync(TransferRequest request, CancellationToken cancellationToken = default);
}
