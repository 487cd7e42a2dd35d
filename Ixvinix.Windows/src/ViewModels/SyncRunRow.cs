using System.Globalization;
using Ixvinix.Application.Sync;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// A row of the sync log, with what to say about it worked out. Seconds are shown to one place.
/// </summary>
public sealed record SyncRunRow(SyncRun Run)
{
    public string When => Format.DayAndTime(Run.At);

    public string Title => Strings.T(Run.Outcome switch
    {
        SyncOutcome.Done => "Synced",
        SyncOutcome.Partly => "Synced, with problems",
        SyncOutcome.Offline => "Offline",
        _ => "Sync failed",
    });

    public string Detail =>
        Strings.T(Run.Automatic ? "Automatic" : "Manual") + " · "
        + Run.Seconds.ToString("0.#", CultureInfo.CurrentCulture) + " s";

    public string Summary => Run.Summary;

    public string Problems => string.Join(Environment.NewLine, Run.Problems);

    public bool HasProblems => Run.Problems.Count > 0;

    public string Glyph => Run.Outcome switch
    {
        SyncOutcome.Done => "\uE73E",
        SyncOutcome.Offline => "\uF384",
        _ => "\uE7BA",
    };
}
