/*
 * Shows one entity's progress. Finish turns a PullSummary into a final State and Detail text, and
 * Mark and the Is flags are derived from State.
 */
using System.Text.RegularExpressions;
using CommunityToolkit.Mvvm.ComponentModel;
using Ixvinix.Sync.Engine;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// One downloaded table on the sync status page.
/// </summary>
public sealed partial class SyncTableRow : ObservableObject
{
    public SyncTableRow(string entity)
    {
        Entity = entity;
        Name = Strings.T(Label(entity));
    }

    public string Entity { get; }

    public string Name { get; }

    /// <summary>
    /// Each derived property must be listed here, or its bindings will not refresh when State
    /// changes.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Mark), nameof(IsDone), nameof(IsFetching), nameof(IsFailed), nameof(IsWaiting))]
    public partial SyncTableState State { get; set; }

    [ObservableProperty]
    public partial string Detail { get; set; } = string.Empty;

    public bool IsDone => State is SyncTableState.Fetched or SyncTableState.UpToDate;

    public bool IsFetching => State == SyncTableState.Fetching;

    public bool IsFailed => State == SyncTableState.Failed;

    public bool IsWaiting => State == SyncTableState.Waiting;

    /// <summary>
    /// Waiting, and any state not named, shows the open circle.
    /// </summary>
    public string Mark => State switch
    {
        SyncTableState.Fetched or SyncTableState.UpToDate => "✓",
        SyncTableState.Failed => "✗",
        SyncTableState.Fetching => "…",
        _ => "○",
    };

    public void Finish(PullSummary summary)
    {
        ArgumentNullException.ThrowIfNull(summary);

        // An error outranks UpToDate and Written, so a summary carrying one always fails the row.
        if (summary.Error is { } error)
        {
            State = SyncTableState.Failed;
            Detail = error;
        }
        else if (summary.UpToDate)
        {
            State = SyncTableState.UpToDate;
            Detail = Strings.T("Up to date");
        }
        else
        {
            State = SyncTableState.Fetched;
            // Written uses N0 in the current culture; in en-US, 12345 shows as "12,345 received".
            Detail = summary.Written == 0
                ? Strings.T("Nothing new")
                : Strings.T("{0} received", summary.Written.ToString("N0", System.Globalization.CultureInfo.CurrentCulture));
        }
    }

    /// <summary>ProductUnit → "Product unit".</summary>
    private static string Label(string entity)
    {
        // "ProductUnit" becomes "Product Unit", then "product unit", and finally "Product unit".
        // The entity must be non-empty because words[0] is read.
        var words = Regex.Replace(entity, "([a-z])([A-Z])", "$1 $2").ToLowerInvariant();
        return char.ToUpperInvariant(words[0]) + words[1..];
    }
}
