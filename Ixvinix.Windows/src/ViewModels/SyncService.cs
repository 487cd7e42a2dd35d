namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The names of the plan's feature switches that the synced subscription carries, for the window's
/// <see cref="Access.Reads"/>.
/// </summary>
public static class SyncService
{
    /// <summary>On for a plan whose stock is kept to small amounts, which are moved one unit at a time.</summary>
    public const string StockLimited = "stock_limited";
}
