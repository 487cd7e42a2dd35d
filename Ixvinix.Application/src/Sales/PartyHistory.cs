namespace Ixvinix.Application.Sales;

/// <summary>
/// One document in a party's record: a sale, a purchase, or their returns.
/// </summary>
public sealed record PartyDocument(
    string Uuid,
    string Number,
    DateTimeOffset At,
    decimal Total,
    decimal Outstanding,
    string Status,
    string PaymentMethod)
{
    /// <summary>
    /// Any status beginning with "cancel" in any letter case counts as cancelled, so "Cancelled"
    /// and "CANCEL_PENDING" both match.
    /// </summary>
    public bool IsCancelled => Status.StartsWith("cancel", StringComparison.OrdinalIgnoreCase);
}

/// <summary>
/// Everything the drill-in drawer needs for one party: the documents they
/// transacted and the returns they made.
/// </summary>
public sealed record PartyHistory(
    IReadOnlyList<PartyDocument> Documents,
    IReadOnlyList<PartyDocument> Returns)
{
    /// <summary>
    /// Shared instance with both lists empty, so callers can read Documents and Returns without
    /// null checks.
    /// </summary>
    public static PartyHistory Empty { get; } =
        new(Array.Empty<PartyDocument>(), Array.Empty<PartyDocument>());
}
