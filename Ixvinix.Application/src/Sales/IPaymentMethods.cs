/*
 * Declares the shop-scoped list of payment methods and their upkeep, with each write answered by
 * the catalogue's CatalogueChangeResult.
 */
using Ixvinix.Application.Catalog;

namespace Ixvinix.Application.Sales;

/// <summary>Payment methods maintained on the Sales → Payment methods tab.</summary>
public interface IPaymentMethods
{
    Task<IReadOnlyList<PaymentMethodRecord>> ListAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// A method is only a name and an active flag, and update takes both again in full.
    /// </summary>
    Task<CatalogueChangeResult> CreateAsync(string shopUuid, string name, bool isActive,
        CancellationToken cancellationToken = default);

    Task<CatalogueChangeResult> UpdateAsync(string shopUuid, string uuid, string name, bool isActive,
        CancellationToken cancellationToken = default);

    Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default);
}
