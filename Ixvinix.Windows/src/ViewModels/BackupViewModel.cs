using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Sync;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

public sealed record PendingRow(PendingEntity Pending)
{
    /// <summary>What is waiting, in words an owner will recognise.</summary>
    public string Name => Pending.Entity;

    /// <summary>
    /// "N0" with the invariant culture always groups with commas, e.g. 12345 shows as "12,345".
    /// </summary>
    public string Count => Pending.Count.ToString("N0", CultureInfo.InvariantCulture);

    /// <summary>Why these rows have not moved on. Retrying rows are worth saying so outright.</summary>
    public string Detail => Pending.Retrying == 0
        ? "Waiting for the next sync"
        : Strings.T("{0} refused or failed so far", Pending.Retrying.ToString(CultureInfo.InvariantCulture))
          + (Pending.LastError is null ? string.Empty : " — " + Pending.LastError);

    public bool IsRetrying => Pending.Retrying > 0;
}

/// <summary>How a restore from a backup file ended, as the Backup screen words it. The backups
/// service answers with success or a reason, so a restore ends Succeeded or Failed.</summary>
public enum BackupResult
{
    Succeeded,
    Failed,
    Blocked,
    Unsupported,
}

public sealed partial class BackupViewModel : ObservableObject
{
    public BackupViewModel(IBackups backups, IDeviceSettings settings, ISyncHistory history,
        ISupportCopy support)
    {
        _backups = backups;
        _settings = settings;
        _history = history;
        _support = support;
    }

    public const string IntervalKey = "sync.interval_minutes";

    /// <summary>What is waiting to be sent, by kind.</summary>
    public ObservableCollection<PendingRow> Pending { get; } = new();

    /// <summary>Choices are offered in minutes, not free text; each matches the entry of Minutes at the same place.</summary>
    public static IReadOnlyList<string> Intervals { get; } = new[]
    {
        "Only when I press Sync", "Every 5 minutes", "Every 10 minutes", "Every 15 minutes",
        "Every 30 minutes", "Every hour", "Every 2 hours",
    };

    private static readonly int[] Minutes = [0, 5, 10, 15, 30, 60, 120];

    private readonly IBackups _backups;
    private readonly IDeviceSettings _settings;
    private readonly ISyncHistory _history;
    private readonly ISupportCopy _support;
    private readonly ReloadGate _reloads = new();

    /// <summary>The sync runs, or only those that did not succeed when ProblemsOnly is set.</summary>
    public ObservableCollection<SyncRunRow> History { get; } = new();

    [ObservableProperty] private bool _problemsOnly;

    [ObservableProperty] private string _pendingText = string.Empty;
    [ObservableProperty] private string _lastPulledText = "Never";
    [ObservableProperty] private string _lastPushedText = "Never";
    [ObservableProperty] private string? _selectedInterval;
    [ObservableProperty] private string? _statusMessage;
    [ObservableProperty] private bool _isBusy;

    /// <summary>The company's identifiers, sent along with a copy to support. Set by the page's caller.</summary>
    public string? CompanyUuid { get; set; }

    public string? CompanyName { get; set; }

    /// <summary>The copy of the data the last restore replaced.</summary>
    public string? PreRestoreFile { get; private set; }

    /// <summary>Why the last restore changed nothing.</summary>
    public string? RestoreDetail { get; private set; }

    /// <summary>What this screen says about the till's sync, in one block: sent along with a copy
    /// to support.</summary>
    public string Summary => string.Join(Environment.NewLine, PendingText,
        Strings.T("Last pulled: {0}", LastPulledText), Strings.T("Last pushed: {0}", LastPushedText));

    private bool _loadingInterval;

    /// <summary>Raised with the new interval, in minutes, when the owner picks one.</summary>
    public event EventHandler<int>? IntervalChanged;

    public async Task LoadHistoryAsync()
    {
        var runs = await _history.ListAsync().ConfigureAwait(true);
        History.Clear();
        // With ProblemsOnly set, Partial, Offline and any failed run are kept; only Succeeded runs
        // are dropped.
        foreach (var run in runs.Where(run => !ProblemsOnly || run.Outcome != SyncOutcome.Done))
        {
            History.Add(new SyncRunRow(run));
        }
    }

    /// <summary>
    /// Fire-and-forget reload; overlapping toggles can finish out of order and both clear and fill
    /// History.
    /// </summary>
    partial void OnProblemsOnlyChanged(bool value) => _ = LoadHistoryAsync();

    [RelayCommand]
    public async Task ClearHistoryAsync()
    {
        await _history.ClearAsync().ConfigureAwait(true);
        History.Clear();
    }

    /// <summary>
    /// Sends a copy to support with the owner's note. Returns the error if there was one, otherwise a line
    /// saying it was sent.
    /// </summary>
    public async Task<string?> SendToSupportAsync(string? note)
    {
        // IsBusy is reset in finally so a thrown send does not leave the page stuck busy.
        IsBusy = true;
        try
        {
            var result = await _support.SendAsync(note, CompanyUuid, CompanyName).ConfigureAwait(true);
            // An error from support wins over any reference and is returned as the message.
            return result.Error
                   ?? (result.Reference is { Length: >= 8 } reference
                       ? Strings.T("Sent to support. Reference {0}.", reference[..8])
                       : Strings.T("Sent to support."));
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>The shop being viewed. Arrives as a value from the page's caller.</summary>
    public string? ShopUuid { get; set; }

    public async Task<int> SavedMinutesAsync(CancellationToken cancellationToken = default)
    {
        var raw = await _settings.GetAsync(IntervalKey, cancellationToken).ConfigureAwait(true);
        // A missing or unparsable setting reads as 15 minutes; any parsed number is returned even
        // if no choice offers it.
        return int.TryParse(raw, CultureInfo.InvariantCulture, out var minutes) ? minutes : 15;
    }

    /// <summary>
    /// The interval and the sync log are always loaded; what is waiting and when the till last pulled and
    /// pushed only when ShopUuid is known. A reload never starts a sync.
    /// </summary>
    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => _reloads.RunAsync(async () =>
    {
        var existing = await SavedMinutesAsync(cancellationToken).ConfigureAwait(true);
        var match = Array.IndexOf(Minutes, existing);
        // Suppresses OnSelectedIntervalChanged while the saved value is shown, so loading never
        // writes the setting back or raises IntervalChanged.
        _loadingInterval = true;
        // A saved value not in Minutes, such as 7, falls back to the 15-minute choice rather than
        // leaving the picker empty.
        SelectedInterval = Intervals[match < 0 ? Array.IndexOf(Minutes, 15) : match];
        _loadingInterval = false;

        await LoadHistoryAsync().ConfigureAwait(true);

        // Read once so the shop cannot change between the pending and times queries.
        var shopUuid = ShopUuid;
        // Without a shop, Pending, PendingText and the last pulled and pushed times keep their
        // earlier values.
        if (string.IsNullOrEmpty(shopUuid))
            return;

        var pending = await _backups.PendingAsync(shopUuid, cancellationToken).ConfigureAwait(true);
        Pending.Clear();
        foreach (var entity in pending)
        {
            Pending.Add(new PendingRow(entity));
        }

        // A total of 1 reads "1 change is waiting to be sent."; 1234 reads "1,234 changes are
        // waiting to be sent."
        var total = pending.Sum(entity => entity.Count);
        PendingText = total == 0
            ? "Everything on this till has reached the server."
            : total.ToString("N0", CultureInfo.InvariantCulture) + " "
              + (total == 1 ? "change is" : "changes are") + " waiting to be sent.";

        var times = await _backups.TimesAsync(shopUuid, cancellationToken).ConfigureAwait(true);
        LastPulledText = times.LastPulled is { } pulled ? Format.DayAndTime(pulled) : "Never";
        // A missing push time reads "Not recorded" where a missing pull reads "Never".
        LastPushedText = times.LastPushed is { } pushed ? Format.DayAndTime(pushed) : "Not recorded";
    });

    /// <summary>Clears this shop's pull position.</summary>
    public async Task ForgetPullPositionAsync()
    {
        var shopUuid = ShopUuid;
        // Does nothing when no shop is set.
        if (!string.IsNullOrEmpty(shopUuid))
        {
            await _backups.ForgetPullPositionAsync(shopUuid).ConfigureAwait(true);
        }
    }

    partial void OnSelectedIntervalChanged(string? value)
    {
        if (_loadingInterval || value is null)
            return;

        var minutes = Minutes[Math.Max(0, Intervals.ToList().IndexOf(value))];
        // The write is not awaited, so IntervalChanged is raised before the setting is stored and
        // a failed write goes unnoticed here.
        _ = _settings.SetAsync(IntervalKey, minutes.ToString(CultureInfo.InvariantCulture));
        IntervalChanged?.Invoke(this, minutes);
    }

    public async Task BackupAsync(string destination)
    {
        IsBusy = true;
        try
        {
            var result = await _backups.BackupAsync(destination).ConfigureAwait(true);
            StatusMessage = result.Succeeded
                ? Strings.T("Backup saved to {0}.", destination)
                : result.Error;
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>Saves a backup to the file the owner chose; a refusal is thrown with its reason, for
    /// the caller to show.</summary>
    public async Task SaveBackupToAsync(string path)
    {
        var result = await _backups.BackupAsync(path).ConfigureAwait(true);
        if (!result.Succeeded) throw new IOException(result.Error);
    }

    /// <summary>Restores from the backup file at <paramref name="path"/>, as <see cref="RestoreAsync"/>.</summary>
    public async Task<BackupResult> RestoreFromAsync(string path) =>
        await RestoreAsync(path).ConfigureAwait(true) ? BackupResult.Succeeded : BackupResult.Failed;

    /// <summary>Returns whether the restore went through.</summary>
    public async Task<bool> RestoreAsync(string source)
    {
        IsBusy = true;
        try
        {
            var result = await _backups.RestoreAsync(source).ConfigureAwait(true);
            PreRestoreFile = result.SafetyCopy;
            RestoreDetail = result.Error;
            StatusMessage = result.Succeeded
                ? Strings.T("Restored from {0}. The data as it was before is kept at {1}.", Path.GetFileName(source), result.SafetyCopy)
                : result.Error;

            // Reloads after both success and failure, so the page shows whatever data is in place
            // afterwards.
            await LoadAsync(CancellationToken.None).ConfigureAwait(true);

            return result.Succeeded;
        }
        finally
        {
            IsBusy = false;
        }
    }
}
