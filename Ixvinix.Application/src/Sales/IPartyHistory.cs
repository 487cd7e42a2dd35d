namespace Ixvinix.Application.Sales;

/// <summary>One customer's or supplier's past business with this shop, read straight off the local database.</summary>
public interface IPartyHistory
{
    /// <summary>
    /// isWalkIn marks the walk-in customer, whose history is read differently from a named
    /// customer's.
    /// </summary>
    Task<PartyHistory> CustomerAsync(
        string shopUuid, string customerUuid, bool isWalkIn, CancellationToken cancellationToken = default);

    /// <summary>
    /// A supplier's purchases with this shop, read straight off the local database.
    /// </summary>
    Task<PartyHistory> SupplierAsync(
        string shopUuid, string supplierUuid, CancellationToken cancellationToken = default);
}
