namespace Ixvinix.Application.Catalog;

/// <summary>Lists the branches an owner may move stock between.</summary>
public interface IShopDirectory
{
    /// <summary>
    /// Every branch in the account, marking the current one, with the holding shop
    /// left out since it is a bookkeeping record rather than a place that sells.
    /// </summary>
    Task<IReadOnlyList<ShopSummary>> ListAsync(CancellationToken cancellationToken = default);
}
