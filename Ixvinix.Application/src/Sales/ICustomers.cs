/*
 * Declares the shop-scoped customer list and its upkeep. Create and update share one CustomerDraft
 * shape, and each write answers with the catalogue's CatalogueChangeResult.
 */
using Ixvinix.Application.Catalog;

namespace Ixvinix.Application.Sales;

/// <summary>Sale parties read and maintained independently of Suppliers. Deletes are soft flags.</summary>
public interface ICustomers
{
    Task<IReadOnlyList<CustomerRecord>> ListAsync(string shopUuid, CancellationToken cancellationToken = default);

    Task<CatalogueChangeResult> CreateAsync(string shopUuid, CustomerDraft draft, CancellationToken cancellationToken = default);

    /// <summary>
    /// The uuid selects the existing customer, and the draft supplies its replacement fields.
    /// </summary>
    Task<CatalogueChangeResult> UpdateAsync(string shopUuid, string uuid, CustomerDraft draft,
        CancellationToken cancellationToken = default);

    Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default);
}
