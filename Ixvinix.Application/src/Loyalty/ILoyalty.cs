namespace Ixvinix.Application.Loyalty;

/// <summary>Loyalty members and the points they have been awarded, spent or adjusted.</summary>
public interface ILoyalty
{
    /// <summary>Every customer, with the running balance the ledger works out for them.</summary>
    /// <remarks>Not paged: they are shown in full, as the other customer pages are too.</remarks>
    Task<IReadOnlyList<LoyaltyMember>> MembersAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>One customer's entries, newest first.</summary>
    /// <remarks>
    /// The ledger is keyed by the customer alone — sales carry no shop — so this is per
    /// customer rather than per shop.
    /// </remarks>
    Task<IReadOnlyList<LoyaltyEntry>> HistoryAsync(string customerUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Posts one entry and recomputes the cached balance. A redemption is given as a
    /// positive number of points — it is stored negated — and one that would take the
    /// balance below zero is refused.
    /// </summary>
    Task<LoyaltyResult> ChangeAsync(string shopUuid, string customerUuid, int points, string type, string note,
        CancellationToken cancellationToken = default);
}
