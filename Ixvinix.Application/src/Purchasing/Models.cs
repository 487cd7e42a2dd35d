namespace Ixvinix.Application.Purchasing;

/// <summary>The order the purchase history is listed in.</summary>
public enum HistorySort
{
    /// <summary>
    /// Highest and Lowest sort by amount, and Newest and Oldest sort by date.
    /// </summary>
    Newest,
    Oldest,
    Highest,
    Lowest,
}

/// <summary>How much of a purchase has been paid, for the history filter.</summary>
public enum PurchasePaid
{
    /// <summary>
    /// All applies no payment filter. Partial means paid in part but not fully.
    /// </summary>
    All,
    Paid,
    Partial,
    Unpaid,
}
