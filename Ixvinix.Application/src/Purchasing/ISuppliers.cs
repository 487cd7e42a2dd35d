/*
 * Declares the shop-scoped supplier list and its upkeep. Create and update both take a whole
 * SupplierDraft, and every write answers with the catalogue's CatalogueChangeResult.
 */
using Ixvinix.Application.Catalog;

namespace Ixvinix.Application.Purchasing;

/// <summary>Suppliers, read and maintained independently of Customers. Deletes are soft flags.</summary>
public interface ISuppliers
{
    Task<IReadOnlyList<SupplierRecord>> ListAsync(string shopUuid, CancellationToken cancellationToken = default);

    Task<CatalogueChangeResult> CreateAsync(string shopUuid, SupplierDraft draft, CancellationToken cancellationToken = default);

    /// <summary>
    /// The uuid picks the supplier to change, and the draft carries all of its new fields.
    /// </summary>
    Task<CatalogueChangeResult> UpdateAsync(string shopUuid, string uuid, SupplierDraft draft,
        CancellationToken cancellationToken = default);

    Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default);
}
