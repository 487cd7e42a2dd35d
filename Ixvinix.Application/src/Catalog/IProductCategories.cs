namespace Ixvinix.Application.Catalog;

/// <summary>Product categories, named and kept apart from product types.</summary>
public interface IProductCategories
{
    /// <summary>
    /// Every category for the shop, for the categories page and for product pickers.
    /// </summary>
    Task<IReadOnlyList<ProductCategory>> ListAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>How many products and open templates use each category, for the warning before deleting it.</summary>
    Task<IReadOnlyList<CategoryTally>> TalliesAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Adds a category. The result carries any refusal, so the page does not have to catch an
    /// exception.
    /// </summary>
    Task<CatalogueChangeResult> CreateAsync(string shopUuid, string name, string? description, CancellationToken cancellationToken = default);

    /// <summary>
    /// Renames a category or rewrites its description, located by its uuid within the shop.
    /// </summary>
    Task<CatalogueChangeResult> UpdateAsync(string shopUuid, string uuid, string name, string description, CancellationToken cancellationToken = default);

    /// <summary>
    /// Removes a category. TalliesAsync lets the page warn about the products and templates that
    /// still use it.
    /// </summary>
    Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Removes a category after moving its products to <paramref name="successorUuid"/>, another of
    /// the shop's categories, so they stay filed rather than read as uncategorised; a null
    /// successor moves nothing.
    /// </summary>
    Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, string? successorUuid, CancellationToken cancellationToken = default);
}
