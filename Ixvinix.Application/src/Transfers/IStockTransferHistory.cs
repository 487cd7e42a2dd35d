namespace Ixvinix.Application.Transfers;

/// <summary>The stock transfers already made, newest first, from one shop.</summary>
public interface IStockTransferHistory
{
    /// <summary>
    /// The newest transfers from the shop, at most limit of them.
    /// </summary>
    Task<IReadOnlyList<TransferEntry>> ListAsync(string shopUuid, int limit, CancellationToken cancellationToken = default);
}
