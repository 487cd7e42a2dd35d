using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;
using Ixvinix.Application.Sync;
using Ixvinix.Hardware.Printing;
using Ixvinix.Infrastructure.Persistence;
using Ixvinix.Sync.Engine;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>State of the shell shown on the home screen — the cashier, the branch and the
/// heartbeat the cashier watches all shift: how many sales wait to be sent and how the last sync
/// went.</summary>
public sealed partial class ShellViewModel : ObservableObject
{
    private readonly IShopDirectory _shops;
    private readonly ISessionService _session;
    private readonly PullPipeline _pull;
    private readonly PushPipeline _push;
    private readonly IOutbox _outbox;
    private readonly ISeedReconciler _seeds;
    private readonly ISyncHistory _history;
    private readonly IBackups _backups;
    private readonly ISqliteConnectionFactory _connections;
    private readonly IReceiptHeader _header;
    private bool _automatic;

    public ShellViewModel(IShopDirectory shops, ISessionService session, PullPipeline pull, PushPipeline push, IOutbox outbox,
        ISeedReconciler seeds, ISyncHistory history, IBackups backups, ISqliteConnectionFactory connections,
        ReceiptDevices printer, IReceiptHeader header)
    {
        Printer = printer;
        _header = header;
        _backups = backups;
        _connections = connections;
        _history = history;
        _seeds = seeds;
        _shops = shops;
        _session = session;
        _pull = pull;
        _push = push;
        _outbox = outbox;
    }

    /// <summary>Raised after each run so an open screen can reload the list.</summary>
    public event EventHandler? HistoryChanged;

    /// <summary>Raised after a sync finishes so an open screen can reload what the pull brought
    /// in.</summary>
    public event EventHandler? SyncCompleted;

    /// <summary>Raised after a run that ended failed, so the failure is said out loud and not only
    /// counted.</summary>
    public event EventHandler? SyncFailed;

    /// <summary>Raised when the shell moves to another outlet or back, so an open screen can point
    /// itself at the new one.</summary>
    public event EventHandler? ShopChanged;

    public SessionState Session { get; private set; } = SessionState.SignedOut;

    /// <summary>The till's receipt printer, for the documents the shell prints besides receipts.</summary>
    public ReceiptDevices Printer { get; }

    /// <summary>
    /// The shop's own receipt footer where the plan allows custom branding; null for the fixed one.
    /// The header is read from the till's own database, so its task is already complete.
    /// </summary>
    public string? BrandingFooter => Session.Plan?.Allows("custom_receipt_branding") == true && ShopUuid is { } shop
        ? _header.ForShopAsync(shop).GetAwaiter().GetResult()?.Footer
        : null;

    [ObservableProperty] public partial string ShopName { get; set; } = "No shop selected";
    [ObservableProperty] public partial string? ShopUuid { get; set; }
    [ObservableProperty] public partial string CashierName { get; set; } = "Not signed in";
    [ObservableProperty] public partial SyncState SyncState { get; set; }
    [ObservableProperty] public partial int PendingCount { get; set; }
    [ObservableProperty] public partial string HardwareStatus { get; set; } = "Printer: not configured · Scanner: keyboard wedge · Drawer: not configured";
    [ObservableProperty] public partial string? LastSyncMessage { get; set; }
    [ObservableProperty] public partial bool IsSessionLost { get; set; }
    /// <summary>What the shell last said about a backup or restore it was asked to make.</summary>
    [ObservableProperty] public partial string? StatusMessage { get; set; }
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(SyncLabel))]
    public partial int? SyncPercent { get; set; }

    [ObservableProperty] public partial string? SyncStep { get; set; }

    /// <summary>What the sync indicator reads: a percentage bar while work runs, a plain status
    /// at rest — never a bare "pending count" that could be mistaken for money.</summary>
    public string SyncLabel => SyncState switch
    {
        Ixvinix.Windows.ViewModels.SyncState.Synced => "Synced",
        Ixvinix.Windows.ViewModels.SyncState.Syncing => SyncPercent is { } p
            ? Strings.T("Syncing {0}%", p)
            : "Syncing…",
        Ixvinix.Windows.ViewModels.SyncState.Pending => Strings.T("Pending {0}", PendingCount),
        Ixvinix.Windows.ViewModels.SyncState.Failed => Strings.T("Failed {0}", PendingCount),
        _ => "Offline",
    };

    /// <summary>Outlets the account reaches, for the shop selector and the account-level
    /// screens.</summary>
    public ObservableCollection<SessionShop> AvailableShops { get; } = [];

    /// <summary>What a sync has pulled per outlet, rebuilt at the start of each run — one entry per
    /// outlet the account reaches.</summary>
    public ObservableCollection<SyncShopGroup> SyncShops { get; } = [];

    /// <summary>Fills the shop selector from the shops stored on this till and picks the first
    /// one.</summary>
    public async Task LoadShopsAsync(CancellationToken cancellationToken = default)
    {
        var shops = await _shops.ListAsync(cancellationToken).ConfigureAwait(true);
        // When the till has no shops, the existing selector entries are left as they are.
        if (shops.Count == 0)
        {
            ShopName = "No shop yet";
            ShopUuid = null;
            return;
        }
        AvailableShops.Clear();
        foreach (var shop in shops) AvailableShops.Add(new SessionShop(shop.Uuid, shop.Name, true));
        ShopUuid = shops[0].Uuid;
        ShopName = shops[0].Name;
    }

    /// <summary>At start: takes over the session this till kept from its last run, and the shops
    /// stored here when that session lists none.</summary>
    public async Task InitializeAsync()
    {
        Adopt(await _session.RestoreAsync().ConfigureAwait(true));
        if (ShopUuid is null) await LoadShopsAsync().ConfigureAwait(true);
    }

    /// <summary>Lets go of the shop on screen once it has been deleted: it leaves the selector and
    /// the first shop left takes its place.</summary>
    public async Task LetGoOfBootedAsync()
    {
        var gone = ShopUuid;
        ShopUuid = null;
        if (gone is not null) ReflectShop(gone, null);
        await SwitchShopAsync(AvailableShops.FirstOrDefault()).ConfigureAwait(true);
    }

    /// <summary>Whether this till holds a business that a restore from a file would replace: one
    /// signed in, or one kept only here.</summary>
    public bool CanSwitchBusiness => Session.IsSignedIn || Session.IsLocal;

    /// <summary>Saves a backup of this till to <paramref name="path"/> before a restore replaces
    /// it, and checks that the file is there; <see cref="StatusMessage"/> says how it went.</summary>
    public async Task<bool> VerifyBackupBeforeAccountChangeAsync(string path)
    {
        var result = await _backups.BackupAsync(path).ConfigureAwait(true);
        var saved = result.Succeeded && File.Exists(path);
        StatusMessage = saved ? Strings.T("Backup saved to {0}.", path) : result.Error ?? Strings.T("The backup could not be saved there.");
        return saved;
    }

    /// <summary>Fetches everything the server has for the account's shops again: a backup of
    /// this till is saved first, beside the database, then each shop's pull position is forgotten
    /// and a sync sends what waits and pulls the whole feed.</summary>
    public async Task RestoreFromServerAsync()
    {
        var folder = Path.Combine(Path.GetDirectoryName(_connections.DatabasePath) ?? Path.GetTempPath(), "backups");
        Directory.CreateDirectory(folder);
        var backup = await _backups.BackupAsync(Path.Combine(folder,
            $"before-server-restore-{DateTime.Now.ToString("yyyyMMdd-HHmmss", System.Globalization.CultureInfo.InvariantCulture)}.db")).ConfigureAwait(true);
        if (!backup.Succeeded)
        {
            LastSyncMessage = backup.Error;
            return;
        }
        foreach (var shop in AvailableShops) await _backups.ForgetPullPositionAsync(shop.Uuid).ConfigureAwait(true);
        await SyncAsync().ConfigureAwait(true);
    }

    /// <summary>Adds the shops stored on this till that belong to a company the account already
    /// reaches but that the session did not list.</summary>
    public async Task IncludeLocalShopsAsync(CancellationToken cancellationToken = default)
    {
        // Local shops are added only on top of a session list. Each extra shop must share a
        // company with a shop the session already listed, so an empty selector gains nothing.
        if (!Session.IsSignedIn || AvailableShops.Count == 0) return;
        var local = await _shops.ListAsync(cancellationToken).ConfigureAwait(true);
        var listed = AvailableShops.Select(shop => shop.Uuid).ToHashSet(StringComparer.Ordinal);
        var companies = local
            .Where(shop => listed.Contains(shop.Uuid) && shop.CompanyUuid is not null)
            .Select(shop => shop.CompanyUuid!)
            .ToHashSet(StringComparer.Ordinal);
        var extras = local.Where(shop => !listed.Contains(shop.Uuid) && shop.CompanyUuid is { } company && companies.Contains(company));
        foreach (var extra in extras) AvailableShops.Add(new SessionShop(extra.Uuid, extra.Name, true));
    }

    /// <summary>Brings the selector in line with a shop that was renamed, added or removed; a null
    /// name removes it unless it is the shop on screen.</summary>
    public void ReflectShop(string uuid, string? name)
    {
        var index = AvailableShops.ToList().FindIndex(shop => shop.Uuid == uuid);
        if (name is null)
        {
            // The shop on screen is never removed, so the heading and the selector stay
            // consistent.
            if (index >= 0 && uuid != ShopUuid) AvailableShops.RemoveAt(index);
            return;
        }
        if (index >= 0) AvailableShops[index] = AvailableShops[index] with { Name = name };
        else AvailableShops.Add(new SessionShop(uuid, name, true));
        if (uuid == ShopUuid) ShopName = name;
    }

    /// <summary>Takes over the session at sign-in: the cashier's name, the outlets it reaches and
    /// the first writable outlet as the one on screen.</summary>
    public void Adopt(SessionState session)
    {
        Session = session;
        // HasPending depends on Session.CanSync, which is not an observable property, so it is
        // raised by hand whenever the session changes.
        OnPropertyChanged(nameof(HasPending));
        CashierName = session.IsSignedIn ? session.UserName ?? session.Email ?? "Signed in" : session.IsLocal ? "Owner · no account yet" : "Not signed in";
        if (!session.IsSignedIn)
        {
            ShopUuid = null;
            AvailableShops.Clear();
            return;
        }
        // A signed-in session with no shops keeps whatever selector and shop were there before.
        if (session.Shops.Count == 0) return;
        AvailableShops.Clear();
        foreach (var shop in session.Shops) AvailableShops.Add(shop);
        // A writable outlet is preferred; when every outlet is view-only, the first one is used.
        var chosen = session.Shops.FirstOrDefault(s => s.IsWritable) ?? session.Shops[0];
        ShopUuid = chosen.Uuid;
        ShopName = chosen.Name;
        // The view-only notice is put in front of the current hardware text. Each switch to a
        // view-only outlet adds another prefix, because the earlier text is never removed.
        HardwareStatus = chosen.IsWritable ? HardwareStatus : Strings.T("{0} is view-only under the current plan · {1}", chosen.Name, HardwareStatus);
    }

    [RelayCommand]
    public async Task SwitchShopAsync(SessionShop? shop)
    {
        // Choosing the shop already on screen does nothing, so no refresh runs and no ShopChanged
        // event is raised.
        if (shop is null || shop.Uuid == ShopUuid) return;
        ShopUuid = shop.Uuid;
        ShopName = shop.Name;
        HardwareStatus = shop.IsWritable ? HardwareStatus : Strings.T("{0} is view-only under the current plan · {1}", shop.Name, HardwareStatus);
        LastSyncMessage = null;
        await RefreshPendingAsync().ConfigureAwait(true);
        // The screen that was carrying the cashier along must say the same thing the heading does;
        // otherwise the queue shows what was sold here while the heading claims the other branch.
        ShopChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Runs a sync that the history records as automatic rather than asked for.</summary>
    public async Task SyncAutomaticallyAsync()
    {
        // This flag stays set only while the awaited run is in progress, so the history entry that
        // run writes is the one marked automatic.
        _automatic = true;
        try
        {
            await SyncAsync().ConfigureAwait(true);
        }
        finally
        {
            _automatic = false;
        }
    }

    [RelayCommand]
    public async Task SyncAsync()
    {
        var shopUuid = ShopUuid;
        // A second tap while a run is in progress is ignored. SyncState is the only guard against
        // overlapping runs.
        if (string.IsNullOrEmpty(shopUuid) || SyncState == SyncState.Syncing) return;
        if (!Session.CanSync)
        {
            // Tills that cannot sync never reach the server. The state shows local work as
            // Pending, or Offline when nothing waits, and no history entry is written because this
            // return comes before the try block.
            SyncState = PendingCount > 0 ? SyncState.Pending : SyncState.Offline;
            // Say where the work is being kept.
            LastSyncMessage = Session.IsSignedIn
                ? "On the Free plan your data stays on this computer. Upgrade to back it up online."
                : "Your business is only on this computer. Create an account to back it up online.";
            return;
        }
        // The on-screen shop id is captured here. A switch of outlet mid-run does not change which
        // outlet leads the order or gets the pending recount.
        var previous = SyncState;
        SyncState = SyncState.Syncing;
        SyncPercent = 0;
        SyncStep = Strings.T("Sending changes");
        var started = DateTimeOffset.Now;
        var outcome = SyncOutcome.Failed;
        var problems = new List<string>();
        // Every outlet the account reaches is synced, the one on screen first.
        var shops = AvailableShops
            .Select(shop => (shop.Uuid, shop.Name))
            .Where(shop => shop.Uuid != shopUuid)
            .Prepend((Uuid: shopUuid, Name: ShopName))
            .ToList();
        var shopIndex = 0;
        // One panel group per outlet, in the order they are synced.
        SyncShops.Clear();
        foreach (var (uuid, name) in shops) SyncShops.Add(new SyncShopGroup(uuid, name));
        var progress = new Progress<SyncProgress>(step =>
        {
            // Progress posts to the captured UI context, so a report can arrive after the finally
            // block has cleared the gauge. Without this check a late report would bring back a
            // stale percentage.
            if (SyncState != SyncState.Syncing) return; // a run that has stopped must not move the gauge
            // Proportional to how far through the pulled entities the run has got.
            var within = 10 + 90 * step.Done / Math.Max(1, step.Total);
            // Example with three outlets: the second outlet (shopIndex 1) halfway through its pull
            // gives within = 10 + 90·5/10 = 55, so the gauge reads (100 + 55) / 3 = 51%. Each
            // outlet owns an equal slice of the bar.
            SyncPercent = (shopIndex * 100 + within) / shops.Count;
            SyncStep = step.Entity is { } name
                ? Strings.T("Fetching {0} ({1} of {2})", name, step.Done + 1, step.Total) + (shops.Count > 1 ? " · " + shops[shopIndex].Name : string.Empty)
                : null;
        });
        try
        {
            // Defaults seeded on this till are reconciled against what the server already holds,
            // after a full pull of the outlet on screen.
            if (await _seeds.HasSeedsAsync().ConfigureAwait(true))
            {
                await _pull.PullAllAsync(shopUuid!, CancellationToken.None).ConfigureAwait(true);
                await _seeds.ReconcileSeedsAsync(shopUuid!).ConfigureAwait(true);
            }

            // The push totals across all outlets start from zero and add up one outlet at a time.
            var push = new PushSummaryResult(0, 0, 0, []);
            var summaries = new List<PullSummary>();
            for (shopIndex = 0; shopIndex < shops.Count; shopIndex++)
            {
                var shop = shops[shopIndex].Uuid;
                SyncPercent = shopIndex * 100 / shops.Count;
                var pushed = await _push.PushAllAsync(shop, CancellationToken.None).ConfigureAwait(true);
                push = new PushSummaryResult(push.Accepted + pushed.Accepted, push.Conflicted + pushed.Conflicted,
                    push.Failed + pushed.Failed, [.. push.Entities, .. pushed.Entities]);
                // Each outlet reports into its own group in the panel.
                var group = SyncShops.ElementAtOrDefault(shopIndex);
                // Each outlet gets its own observer so its entity steps land in its own panel
                // group while they still feed the shared gauge.
                var observer = new Progress<SyncProgress>(step =>
                {
                    ((IProgress<SyncProgress>)progress).Report(step);
                    if (step.Entity is { } entity) group?.Started(entity);
                });
                var perOutlet = new Progress<PullSummary>(summary => group?.Finished(summary));
                var pulled = await _pull.PullAllAsync(shop, observer, perOutlet, CancellationToken.None).ConfigureAwait(true);
                // Only failed entries from other outlets are renamed with the outlet's name, so
                // the failure message can tell outlets apart. Successful entries keep their plain
                // entity name.
                summaries.AddRange(shop == shopUuid ? pulled
                    : pulled.Select(summary => summary.Error is null ? summary : summary with { Entity = $"{summary.Entity} ({shops[shopIndex].Name})" }));
            }
            // This puts shopIndex back in range after the loop has run it up to shops.Count. A
            // progress report queued late still reads shopIndex, and indexing shops[shopIndex]
            // there would otherwise throw.
            shopIndex = shops.Count - 1;
            var written = summaries.Sum(s => s.Written);
            // A resource that could not be pulled counts as a failure and is named in the message.
            var failedEntities = summaries.Where(s => s.Error is not null).ToList();
            // The pending count is taken for the outlet on screen only, even though every outlet
            // was pushed.
            PendingCount = await _outbox.PendingCountAsync(shopUuid!, CancellationToken.None).ConfigureAwait(true);
            SyncState = failedEntities.Count > 0 ? SyncState.Failed : PendingCount > 0 ? SyncState.Pending : SyncState.Synced;
            // A failed entity or a refused push ends as Partly, not Failed, and a clean run as
            // Done. Failed is kept for exceptions, which are handled below.
            outcome = failedEntities.Count > 0 || push.Failed > 0 ? SyncOutcome.Partly : SyncOutcome.Done;
            problems.AddRange(failedEntities.Select(s => s.Entity + ": " + s.Error));
            if (push.Failed > 0) problems.Add(Strings.T("{0} changes were refused by the server and wait to be sent again.", push.Failed));
            var pulledText = failedEntities.Count is 0
                ? Strings.T("Pulled {0} records across {1} entities.", written, summaries.Count)
                : $"Pulled {written} records · {failedEntities.Count} "
                    + $"{(failedEntities.Count == 1 ? "entity" : "entities")} could not pull "
                    + $"({string.Join(", ", failedEntities.Select(s => s.Entity))}) — will retry next sync.";
            LastSyncMessage = push.Accepted + push.Conflicted + push.Failed == 0
                ? pulledText
                : $"Sent {push.Accepted}, {push.Conflicted} resolved by the server, "
                    + Strings.T("{0} still queued · {1}", push.Failed, pulledText);
            SyncCompleted?.Invoke(this, EventArgs.Empty);
        }
        catch (Exception exception) when (exception is HttpRequestException or TaskCanceledException)
        {
            // Network errors and cancellations are treated as a lost connection. They are logged
            // as Offline, not as a failure.
            SyncState = SyncState.Offline;
            LastSyncMessage = "Offline — the till keeps working; sync will resume when the connection returns.";
            outcome = SyncOutcome.Offline;
            problems.Add(Strings.T("No internet, or the server could not be reached."));
        }
        catch (Exception exception)
        {
            SyncState = previous == SyncState.Syncing ? SyncState.Failed : SyncState.Failed;
            LastSyncMessage = exception.Message;
            problems.Add(exception.Message);
        }
        finally
        {
            // Gone on every path, including the offline one.
            SyncPercent = null;
            SyncStep = null;
            // A history entry is written after every run that got past the guards, whether it
            // succeeded, ended offline or threw. The duration is rounded to tenths of a second.
            await _history.AddAsync(new SyncRun(started, _automatic, outcome, LastSyncMessage ?? string.Empty, problems,
                Math.Round((DateTimeOffset.Now - started).TotalSeconds, 1))).ConfigureAwait(true);
            HistoryChanged?.Invoke(this, EventArgs.Empty);
            if (SyncState == SyncState.Failed) SyncFailed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Recounts what is waiting locally — called after a sale is enqueued.</summary>
    public async Task RefreshPendingAsync()
    {
        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop)) return;
        PendingCount = await _outbox.PendingCountAsync(shop!, CancellationToken.None).ConfigureAwait(true);
        // Failed is left alone here, so a failed run stays visible until the next sync, even after
        // the queue drains.
        if (PendingCount > 0 && SyncState is SyncState.Offline or SyncState.Synced) SyncState = SyncState.Pending;
        else if (PendingCount == 0 && SyncState == SyncState.Pending) SyncState = SyncState.Synced;
    }

    /// <summary>Only a till that can sync is told about what waits to be sent.</summary>
    public bool HasPending => PendingCount > 0 && Session.CanSync;
    public string PendingSummary => PendingCount == 1
        ? Strings.T("1 change on this till has not been sent yet.")
        : Strings.T("{0} changes on this till have not been sent yet.", PendingCount.ToString("N0", System.Globalization.CultureInfo.CurrentCulture));

    /// <summary>
    /// SyncLabel is computed from other values, so its change is raised whenever any of its inputs
    /// change.
    /// </summary>
    partial void OnSyncStateChanged(SyncState value) => OnPropertyChanged(nameof(SyncLabel));

    partial void OnPendingCountChanged(int value)
    {
        OnPropertyChanged(nameof(SyncLabel));
        OnPropertyChanged(nameof(HasPending));
        OnPropertyChanged(nameof(PendingSummary));
    }
}
