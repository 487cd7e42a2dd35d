/*
 * Declares the shop-scoped reading and upkeep of expense categories. Every write reports back
 * through the catalogue's CatalogueChangeResult, which is why the catalog namespace is imported.
 */
using Ixvinix.Application.Catalog;

namespace Ixvinix.Application.Expenses;

/// <summary>Expense categories, read and maintained independently of Products → Categories.</summary>
public interface IExpenseCategories
{
    Task<IReadOnlyList<ExpenseCategorySummary>> ListAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Description may be left out when creating, but an update must always pass one.
    /// </summary>
    Task<CatalogueChangeResult> CreateAsync(string shopUuid, string name, string? description = null, CancellationToken cancellationToken = default);

    Task<CatalogueChangeResult> UpdateAsync(string shopUuid, string uuid, string name, string description,
        CancellationToken cancellationToken = default);

    Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default);
}
