/*
 * Declares the shop-scoped list of taxes and their upkeep, with each write answered by the
 * catalogue's CatalogueChangeResult.
 */
using Ixvinix.Application.Catalog;

namespace Ixvinix.Application.Sales;

/// <summary>Taxes maintained on the Sales → Taxes tab.</summary>
public interface ITaxes
{
    /// <summary>Every tax row, deletion-flagged ones included.</summary>
    Task<IReadOnlyList<TaxRecord>> ListAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// A tax is a name, a decimal rate and an active flag, and update takes all three again
    /// alongside the uuid.
    /// </summary>
    Task<CatalogueChangeResult> CreateAsync(string shopUuid, string name, decimal rate, bool isActive,
        CancellationToken cancellationToken = default);

    Task<CatalogueChangeResult> UpdateAsync(string shopUuid, string uuid, string name, decimal rate, bool isActive,
        CancellationToken cancellationToken = default);

    Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default);
}
