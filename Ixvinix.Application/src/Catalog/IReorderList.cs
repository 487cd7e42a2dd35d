namespace Ixvinix.Application.Catalog;

/// <summary>The stock that needs restocking, for the reorder-alerts page.</summary>
public interface IReorderList
{
    /// <summary>
    /// Products the shop should restock, for the reorder-alerts page.
    /// </summary>
    Task<IReadOnlyList<ReorderItem>> ListAsync(string shopUuid, CancellationToken cancellationToken = default);
}
