namespace Ixvinix.Application.StockCounts;

/// <summary>The statuses a stock count is stored with.</summary>
public static class CountStatuses
{
    /// <summary>
    /// These are the exact strings stored with a count, so changing one orphans the counts already
    /// saved under it.
    /// </summary>
    public const string Draft = "draft";
    public const string Completed = "completed";
    public const string Cancelled = "cancelled";
}
