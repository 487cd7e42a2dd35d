/*
 * Tracks one shop's table downloads. The constructor builds one row per entity in
 * SyncRegistry.PushOrder. Started marks the matching row as fetching, and Finished hands a
 * PullSummary to that row. Entities without a row are ignored.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Ixvinix.Contracts.Generated;
using Ixvinix.Sync.Engine;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// One owned shop on the sync status page: its name and its full, fixed
/// list of downloadable tables.
/// </summary>
public sealed partial class SyncShopGroup : ObservableObject
{
    public SyncShopGroup(string shopUuid, string name)
    {
        ShopUuid = shopUuid;
        Name = name;

        // Rows follow PushOrder and none are added later, so the page order and the total count
        // are fixed here.
        foreach (var entity in SyncRegistry.PushOrder)
            Tables.Add(new SyncTableRow(entity));

        Refresh();
    }

    public string ShopUuid { get; }

    public string Name { get; }

    public ObservableCollection<SyncTableRow> Tables { get; } = [];

    [ObservableProperty]
    public partial string Summary { get; set; } = string.Empty;

    public void Started(string entity)
    {
        var row = Tables.FirstOrDefault(row => row.Entity == entity);
        if (row is not null)
        {
            row.State = SyncTableState.Fetching;
            row.Detail = Strings.T("Fetching…");
        }
    }

    public void Finished(PullSummary summary)
    {
        ArgumentNullException.ThrowIfNull(summary);

        if (Tables.FirstOrDefault(row => row.Entity == summary.Entity) is { } row)
            row.Finish(summary);

        // Only the constructor and Finished recompute; Started need not, because a fetching row
        // counts in none of the totals.
        Refresh();
    }

    private void Refresh()
    {
        // With 10 rows, of which 4 fetched, 2 up to date and 1 failed, this reads "6 of 10 tables
        // · 4 fetched · 2 up to date · 1 failed".
        var done = Tables.Count(row => row.IsDone);
        var fetched = Tables.Count(row => row.State == SyncTableState.Fetched);
        var upToDate = Tables.Count(row => row.State == SyncTableState.UpToDate);
        var failed = Tables.Count(row => row.IsFailed);

        Summary = Strings.T(
            "{0} of {1} tables · {2} fetched · {3} up to date · {4} failed",
            done, Tables.Count, fetched, upToDate, failed);
    }
}
