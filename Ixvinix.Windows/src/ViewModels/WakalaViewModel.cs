using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Wakala;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The till's Wakala screen: who is on the shift, what every wallet holds now, every move made, and
/// the reconciliation that opens the next shift. All arithmetic is done once in the Application
/// layer, which this binds and never repeats.
/// </summary>
public sealed partial class WakalaViewModel : ObservableObject
{
    private readonly IWakala _wakala;

    public WakalaViewModel(IWakala wakala) => _wakala = wakala;

    public string? ShopUuid { get; set; }

    /// <summary>Signed-in staff, pre-filled into the shift-opening form.</summary>
    public string? StaffName { get; set; }

    /// <summary>Fixed category lists. Closed on purpose — totals stay comparable.</summary>
    public static IReadOnlyList<string> ExpenseCategories => WakalaDefaults.ExpenseCategories;

    public static IReadOnlyList<string> IncomeCategories => WakalaDefaults.IncomeCategories;

    /// <summary>
    /// Wallets this shop has not opened yet, offered as one-click chips. An owner starts a new float
    /// wallet on demand rather than discovering there is no e-wallet to add the money from.
    /// </summary>
    public IReadOnlyList<string> SuggestedWallets => WakalaDefaults.Wallets
        .Where(name => Wallets.All(wallet => !string.Equals(wallet.Name, name, StringComparison.OrdinalIgnoreCase)))
        .ToList();

    /// <summary>Every wallet that is in use, for a movement that paid one in or paid one out.</summary>
    public IReadOnlyList<string> ActiveWalletNames =>
        Wallets.Where(wallet => wallet.Active).Select(wallet => wallet.Name).ToList();

    public ObservableCollection<WakalaWalletRow> Wallets { get; } = [];
    public ObservableCollection<WakalaOpeningRow> Openings { get; } = [];
    public ObservableCollection<WakalaBalanceRow> Balances { get; } = [];
    public ObservableCollection<WakalaMovementRow> Movements { get; } = [];
    public ObservableCollection<WakalaShiftRow> History { get; } = [];

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasNoShift))]
    [NotifyPropertyChangedFor(nameof(IsOpen))]
    [NotifyPropertyChangedFor(nameof(IsCounted))]
    [NotifyPropertyChangedFor(nameof(ShiftTitle))]
    [NotifyPropertyChangedFor(nameof(TotalsText))]
    [NotifyPropertyChangedFor(nameof(ShiftStartedLine))]
    [NotifyPropertyChangedFor(nameof(ShiftStatusText))]
    [NotifyPropertyChangedFor(nameof(TotalNow))]
    public partial WakalaShift? Current { get; set; }

    public bool HasNoShift => Current is null;

    public bool IsOpen => Current is { IsActive: true };

    public bool IsCounted => Current is { IsClosed: true };

    public string ShiftTitle => Current is { } shift
        ? Localization.Strings.T("{0} · {1} · since {2}", shift.EmployeeName, shift.ShiftLabel, Format.DayAndTime(shift.StartedAt))
        : string.Empty;

    /// <summary>
    /// This is read fresh each time. Before 12:00 it is morning, before 17:00 afternoon, and
    /// evening after that.
    /// </summary>
    public static string Greeting => Localization.Strings.T(DateTime.Now.Hour switch
    {
        < 12 => "Good morning",
        < 17 => "Good afternoon",
        _ => "Good evening",
    });

    public static string Today => DateTime.Now.ToString("dddd d MMMM yyyy", CultureInfo.CurrentCulture);

    public string ShiftStartedLine => Current is { } shift
        ? Localization.Strings.T(
            "Started {0} · by {1}",
            shift.StartedAt.ToLocalTime().ToString("HH:mm", CultureInfo.InvariantCulture),
            shift.EmployeeName)
        : string.Empty;

    /// <summary>
    /// Any shift that is not active, including a counted one that has not been reconciled yet,
    /// reads as waiting.
    /// </summary>
    public string ShiftStatusText =>
        Localization.Strings.T(Current is { IsActive: true } ? "Active" : "Waiting to be reconciled");

    /// <summary>
    /// With no shift open, the total shows as zero money.
    /// </summary>
    public string TotalNow => Format.Money(Current?.TotalClosing ?? 0m);

    public string TotalsText => Current is { } shift
        ? Localization.Strings.T(
            "Opened with {0} · in {1} · out {2} · net {3}",
            Format.Money(shift.TotalOpening),
            Format.Money(shift.TotalIncome),
            Format.Money(shift.TotalExpenses),
            Format.Money(shift.NetMovement))
        : string.Empty;

    [ObservableProperty] public partial string EmployeeName { get; set; } = string.Empty;
    [ObservableProperty] public partial string ShiftLabel { get; set; } = "Shift";
    [ObservableProperty] public partial string NewWalletName { get; set; } = string.Empty;
    [ObservableProperty] public partial string? StatusMessage { get; set; }
    [ObservableProperty] public partial string? ErrorMessage { get; set; }

    // ---- Reports -------------------------------------------------------------------------------

    public IReadOnlyList<string> Periods { get; } = ["Today", "This week", "This month", "All time"];

    /// <summary>Reloading on change makes the picker take effect the moment it is chosen.</summary>
    [ObservableProperty]
    public partial string SelectedPeriod { get; set; } = "This week";

    [ObservableProperty] public partial string HistoryTotals { get; set; } = string.Empty;
    [ObservableProperty] public partial string ReportNet { get; set; } = string.Empty;
    [ObservableProperty] public partial string ReportShifts { get; set; } = "0";
    [ObservableProperty] public partial string ReportOperators { get; set; } = "0";
    [ObservableProperty] public partial string ReportIn { get; set; } = string.Empty;
    [ObservableProperty] public partial string ReportOut { get; set; } = string.Empty;

    public ObservableCollection<WakalaReportLine> WalletMoves { get; } = [];
    public ObservableCollection<WakalaReportLine> IncomeByCategory { get; } = [];
    public ObservableCollection<WakalaReportLine> SpendingByCategory { get; } = [];

    /// <summary>
    /// Fire-and-forget, so the period picker does not wait for the reload. An exception thrown by
    /// this reload goes unobserved here.
    /// </summary>
    partial void OnSelectedPeriodChanged(string value) => _ = LoadHistoryAsync();

    // ---- Derived display -----------------------------------------------------------------------

    /// <summary>True when the user may use Wakala here — gates the nav item and enables launch.</summary>
    public Task<bool> IsWakalaBusinessAsync() =>
        ShopUuid is { Length: > 0 } shop ? _wakala.IsWakalaAsync(shop) : Task.FromResult(false);

    /// <summary>The setting that draws Wakala, read by the menu editor. Null with no shop open.</summary>
    public Task<string?> ShopTypeAsync() =>
        ShopUuid is { Length: > 0 } shop ? _wakala.ShopTypeAsync(shop) : Task.FromResult<string?>(null);

    /// <summary>Writes the shop-type setting. The menu editor owns the sign-in gate, not this.</summary>
    public Task SetShopTypeAsync(string type) =>
        ShopUuid is { Length: > 0 } shop ? _wakala.SetShopTypeAsync(shop, type) : Task.CompletedTask;

    [RelayCommand]
    public async Task LoadAsync()
    {
        // With no shop set, nothing is reloaded and the collections keep whatever they held
        // before.
        if (ShopUuid is not { Length: > 0 } shop) return;

        // First run opens with a CASH float so the very first shift has something to count.
        await _wakala.SeedCashAsync(shop);

        await LoadWalletsAsync();

        // Setting Current raises change notifications for every display property derived from it.
        Current = await _wakala.CurrentAsync(shop);
        Show(Current);

        // No shift is open: the opening below is preloaded from the last one reconciled, so the
        // operator confirms the float rather than recounting it.
        if (Current is null)
        {
            // A wallet missing from the last closing gets a null opening, so its field starts
            // empty rather than at 0 and has to be entered.
            var opening = await _wakala.LastClosingAsync(shop);
            Openings.Clear();
            // Only active wallets are offered, so a hidden wallet does not open with a float.
            foreach (var wallet in Wallets.Where(row => row.Active).Select(row => row.Wallet))
            {
                Openings.Add(new WakalaOpeningRow(
                    wallet,
                    opening.TryGetValue(wallet.Uuid, out var amount) ? (decimal?)amount : null));
            }

            // The staff name is filled in only while the field is empty, so a name the operator
            // typed survives a reload.
            if (EmployeeName.Length == 0)
            {
                EmployeeName = StaffName ?? string.Empty;
            }
        }
    }

    private async Task LoadWalletsAsync()
    {
        Wallets.Clear();
        foreach (var wallet in await _wakala.WalletsAsync(ShopUuid))
        {
            Wallets.Add(new WakalaWalletRow(wallet));
        }

        // The chips depend on what is now open, so they are recomputed after every reload.
        OnPropertyChanged(nameof(SuggestedWallets));
        OnPropertyChanged(nameof(ActiveWalletNames));
    }

    private void Show(WakalaShift? shift)
    {
        Balances.Clear();
        Movements.Clear();
        // Clearing happens before the null check, so with no shift the balance and movement lists
        // end up empty.
        if (shift is null) return;

        // Every wallet gets a row; a counting box holds the tally between entry and the close.
        foreach (var balance in shift.Balances)
        {
            Balances.Add(new WakalaBalanceRow(shift, balance));
        }

        foreach (var movement in shift.Movements)
        {
            // A movement row is editable only while its shift is still active.
            Movements.Add(new WakalaMovementRow(movement, shift.IsActive));
        }
    }

    [RelayCommand]
    public async Task StartAsync()
    {
        ErrorMessage = null;
        // NaN stands for an opening left blank. Zero is accepted as an empty wallet.
        if (Openings.Any(row => double.IsNaN(row.Amount)))
        {
            ErrorMessage = Localization.Strings.T("Enter what each wallet holds now — 0 if it is empty.");
            return;
        }

        // The map is keyed by wallet UUID. Openings is built from the wallet list, one row per
        // wallet.
        var amounts = Openings.ToDictionary(row => row.Wallet.Uuid, row => (decimal)row.Amount);
        // ShopUuid is assumed to be set here. A reload after success rebuilds the screen from the
        // stored shift.
        var result = await _wakala.StartAsync(ShopUuid!, EmployeeName, ShiftLabel, amounts);
        if (!result.Succeeded)
        {
            ErrorMessage = result.Error;
            return;
        }

        StatusMessage = Localization.Strings.T("Shift started.");
        await LoadAsync();
    }

    /// <summary>Records a movement. Returns the error to show, or null when it was recorded.</summary>
    public async Task<string?> RecordAsync(string direction, double amount, string category, string wallet, string? description)
    {
        if (Current is not { } shift)
        {
            return "There is no open shift.";
        }

        // Only a blank amount is caught here. Whether the amount is above zero is left to the
        // Application layer, whose error is passed back as it is.
        if (double.IsNaN(amount))
        {
            return "Enter an amount above zero.";
        }

        var result = await _wakala.RecordAsync(
            ShopUuid!, shift.Uuid, direction, (decimal)amount, category ?? string.Empty, wallet ?? string.Empty, description);

        if (!result.Succeeded)
        {
            return result.Error;
        }

        await LoadAsync();
        return null;
    }

    /// <summary>Redirects a movement to another wallet or category, in place, with no new row.</summary>
    public async Task<string?> UpdateAsync(WakalaMovementRow row, double amount, string category, string wallet, string? description)
    {
        ArgumentNullException.ThrowIfNull(row);
        if (double.IsNaN(amount))
        {
            return "Enter an amount above zero.";
        }

        var result = await _wakala.UpdateMovementAsync(
            ShopUuid!, row.Movement.Uuid, (decimal)amount, category ?? string.Empty, wallet ?? string.Empty, description);

        if (!result.Succeeded)
        {
            return result.Error;
        }

        await LoadAsync();
        return null;
    }

    public async Task DeleteAsync(WakalaMovementRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        var result = await _wakala.DeleteMovementAsync(ShopUuid!, row.Movement.Uuid);
        // A null Error is read as success. In both cases the screen reloads so it shows the stored
        // state.
        StatusMessage = result.Error ?? Localization.Strings.T("Movement removed.");
        await LoadAsync();
    }

    /// <summary>
    /// Closes the shift with what the operator counted in each wallet, the per-box tally tucked
    /// away inside each wallet.
    /// </summary>
    public async Task<string?> CloseAsync()
    {
        if (Current is not { } shift)
        {
            return "There is no open shift.";
        }

        // A shift reconciles wallet by wallet, so every wallet needs a count.
        if (Balances.Any(row => double.IsNaN(row.CountAmount) || row.CountAmount < 0))
        {
            return "Enter what was counted in each wallet.";
        }

        // Counts are keyed by the balance's wallet UUID, one per row in Balances.
        var counts = Balances.ToDictionary(row => row.Balance.WalletUuid, row => (decimal)row.CountAmount);
        var result = await _wakala.CloseAsync(ShopUuid!, shift.Uuid, counts);
        if (!result.Succeeded)
        {
            return result.Error;
        }

        StatusMessage = Localization.Strings.T("Shift closed. Review the difference, then complete the reconciliation.");
        await LoadAsync();
        return null;
    }

    /// <summary>Complete reconciliation — the only action that opens the day's next shift.</summary>
    [RelayCommand]
    public async Task ReconcileAsync()
    {
        if (Current is not { } shift)
        {
            return;
        }

        var result = await _wakala.ReconcileAsync(ShopUuid!, shift.Uuid);
        StatusMessage = result.Error ?? Localization.Strings.T("Reconciled. The next shift opens with what was counted.");
        await LoadAsync();
    }

    /// <summary>
    /// Opens a wallet the shop's float feeds. <paramref name="name"/> is optional: null falls back to
    /// the typed field.
    /// </summary>
    public async Task AddWalletAsync(string? name)
    {
        ErrorMessage = null;
        // An explicit name, such as a clicked chip, takes priority over the text field. The field
        // is cleared only after the wallet has been added.
        var result = await _wakala.AddWalletAsync(ShopUuid!, name ?? NewWalletName);
        if (!result.Succeeded)
        {
            ErrorMessage = result.Error;
            return;
        }

        NewWalletName = string.Empty;
        await LoadAsync();
    }

    /// <summary>Hides a wallet or brings it back.</summary>
    public async Task SetActiveAsync(WakalaWalletRow row, bool active)
    {
        ArgumentNullException.ThrowIfNull(row);
        await _wakala.SetWalletActiveAsync(ShopUuid!, row.Wallet.Uuid, active);
        await LoadAsync();
    }

    /// <summary>Builds the report for the chosen period: the net, and movements per wallet and per category.</summary>
    [RelayCommand]
    public async Task LoadHistoryAsync()
    {
        if (ShopUuid is not { Length: > 0 } shop)
        {
            return;
        }

        var now = DateTimeOffset.Now;
        // SelectedPeriod is matched against the exact strings in Periods. Any value not listed
        // there falls through to "All time", which starts at DateTimeOffset.MinValue and so keeps
        // every shift.
        var from = SelectedPeriod switch
        {
            "Today" => new DateTimeOffset(now.Date, now.Offset),
            "This week" => new DateTimeOffset(now.Date.AddDays(-(((int)now.DayOfWeek + 6) % 7)), now.Offset),
            "This month" => new DateTimeOffset(new DateTime(now.Year, now.Month, 1), now.Offset),
            _ => DateTimeOffset.MinValue,
        };

        var shifts = (await _wakala.HistoryAsync(shop))
            .Where(shift => shift.StartedAt >= from)
            .ToList();

        History.Clear();
        foreach (var shift in shifts)
        {
            History.Add(new WakalaShiftRow(shift));
        }

        // The net is what the wallets hold at close minus what they opened with, summed over all
        // shifts. A shift that opened at 100,000 and closed at 85,000 adds −15,000.
        var net = shifts.Sum(shift => shift.TotalClosing - shift.TotalOpening);
        // A true minus sign is put in front of the absolute value, so Format.Money is only ever
        // given a number of zero or more.
        ReportNet = (net < 0 ? "−" : "+") + Format.Money(Math.Abs(net));
        ReportShifts = shifts.Count.ToString(System.Globalization.CultureInfo.CurrentCulture);
        // Operators are counted by distinct name, ignoring case, so "Asha" and "asha" count as
        // one.
        ReportOperators = shifts
            .Select(shift => shift.EmployeeName)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .Count()
            .ToString(System.Globalization.CultureInfo.CurrentCulture);
        ReportIn = Format.Money(shifts.Sum(shift => shift.TotalIncome));
        ReportOut = Format.Money(shifts.Sum(shift => shift.TotalExpenses));

        // Every wallet is named, zero or not — three silent rows read as broken rather than quiet.
        Fill(WalletMoves, shifts.SelectMany(shift => shift.Balances
            .Select(balance => (balance.WalletName, Expected: shift.Expected(balance) - balance.Opening))),
            signed: true);
        Fill(IncomeByCategory, shifts.SelectMany(shift => shift.Movements)
            .Where(movement => movement.Direction == "income")
            .Select(movement => (movement.Category, movement.Amount)), signed: false);
        // Anything that is not "income" counts as spending. A direction with any other value lands
        // in this list.
        Fill(SpendingByCategory, shifts.SelectMany(shift => shift.Movements)
            .Where(movement => movement.Direction != "income")
            .Select(movement => (movement.Category, movement.Amount)), signed: false);

        // These repeat the report figures above in one line. The net here uses the same signed
        // format as ReportNet.
        HistoryTotals = Localization.Strings.T(
            "{0} shifts · {1} operators · in {2} · out {3} · wallets moved {4}",
            shifts.Count,
            shifts.Select(shift => shift.EmployeeName).Distinct(StringComparer.OrdinalIgnoreCase).Count(),
            Format.Money(shifts.Sum(shift => shift.TotalIncome)),
            Format.Money(shifts.Sum(shift => shift.TotalExpenses)),
            (net < 0 ? "−" : "+") + Format.Money(Math.Abs(net)));
    }

    private static void Fill(
        ObservableCollection<WakalaReportLine> lines,
        IEnumerable<(string Name, decimal Amount)> amounts,
        bool signed)
    {
        lines.Clear();
        // Names are grouped without regard to case, so "Cash" and "CASH" make one line, keyed by
        // whichever spelling comes first. Lines are ordered by size whatever their sign, so −500
        // lists above +300.
        foreach (var group in amounts
            .GroupBy(item => item.Name, StringComparer.OrdinalIgnoreCase)
            .OrderByDescending(group => Math.Abs(group.Sum(item => item.Amount))))
        {
            var total = group.Sum(item => item.Amount);
            // For a signed list, zero shows as "+". An unsigned list shows the plain total.
            var text = signed
                ? (total < 0 ? "−" : "+") + Format.Money(Math.Abs(total))
                : Format.Money(total);
            // The flag marks only negative totals in a signed list, so the view can mark outflows.
            lines.Add(new WakalaReportLine(group.Key, text, signed && total < 0));
        }
    }
}
