using System.Globalization;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using Ixvinix.Application.Auth;
using Ixvinix.Application.Dashboard;
using Ixvinix.Application.Reports;
using Ixvinix.Application.Shifts;

using System.Collections.ObjectModel;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// Serial, not concurrent: the snapshot, the till and its pot all touch one connection, and SQLite
/// rejects a second live reader.
/// </summary>
public sealed partial class DashboardViewModel(IDashboardQueries queries, IShiftRepository shifts) : ObservableObject
{
    /// <summary>
    /// Backing fields for hand-written properties start at "—" so the cards show a placeholder
    /// until the first successful LoadAsync replaces them.
    /// </summary>
    private string netProfit = "—";
    private string netProfitChange = string.Empty;
    private string periodLabel = "Today";
    private string cashInHand = "—";

    [ObservableProperty]
    public partial bool IsBusy { get; set; }

    [ObservableProperty]
    public partial DashboardPeriod Period { get; set; }

    public ObservableCollection<MetricTile> Metrics { get; } = [];
    public ObservableCollection<TopProduct> TopProducts { get; } = [];
    public ObservableCollection<StockAlert> LowStock { get; } = [];
    public ObservableCollection<PaymentBreakdown> Payments { get; } = [];
    public ObservableCollection<QuickAction> Actions { get; } = [];

    public int UserId { get; set; }
    private SessionState session = SessionState.SignedOut;

    public SessionState Session
    {
        get => session;
        // The visibility flags below are computed from Session rather than stored, so the setter
        // raises their change notifications itself; a new flag that reads Session needs a line
        // added here.
        set
        {
            session = value;
            OnPropertyChanged(nameof(ShowCreateAccount));
            OnPropertyChanged(nameof(ShowUpgrade));
            OnPropertyChanged(nameof(SeesProfit));
            OnPropertyChanged(nameof(ShowCashCard));
            OnPropertyChanged(nameof(ShowStartShiftCard));
        }
    }

    /// <summary>
    /// Both shift cards also depend on ShiftOpen, whose attributes re-raise these two names, so at
    /// most one of them is true at a time.
    /// </summary>
    public bool ShowCashCard => Session.Can("VIEW_SHIFTS") && ShiftOpen;
    public bool ShowStartShiftCard => Session.Can("VIEW_SHIFTS") && !ShiftOpen;

    /// <summary>What a cashier sold is not the business's profit — they never see the bottom line.</summary>
    public bool SeesProfit => Session.Can("VIEW_REPORTS");
    public bool ShowCreateAccount => Session.IsLocal;
    /// <summary>
    /// A signed-in session with no plan counts as not free, so the upgrade prompt stays hidden.
    /// </summary>
    public bool ShowUpgrade => Session.IsSignedIn && (Session.Plan?.IsFree ?? false);

    public string PeriodLabel
    {
        get => periodLabel;
        set => SetProperty(ref periodLabel, value);
    }

    /// <summary>
    /// Daily and any unrecognised period both fall to "yesterday", matching the Daily default
    /// chosen in SetPeriodAsync.
    /// </summary>
    public string PreviousLabel => Period switch
    {
        DashboardPeriod.Weekly => "last week",
        DashboardPeriod.Monthly => "last month",
        _ => "yesterday",
    };

    /// <summary>The headline answers a question the user actually asks: did I make money, and roughly how much.</summary>
    public string NetProfit
    {
        get => netProfit;
        set => SetProperty(ref netProfit, value);
    }

    public string NetProfitChange
    {
        get => netProfitChange;
        set => SetProperty(ref netProfitChange, value);
    }

    /// <summary>Profit as a share of what was sold — the number that says how good a period was.</summary>
    [ObservableProperty]
    public partial string NetMargin { get; set; } = string.Empty;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(ShowCashCard)), NotifyPropertyChangedFor(nameof(ShowStartShiftCard))]
    public partial bool ShiftOpen { get; set; }

    /// <summary>Cash in the open till — opening float plus takings. "—" while no shift is open.</summary>
    public string CashInHand
    {
        get => cashInHand;
        set => SetProperty(ref cashInHand, value);
    }

    [ObservableProperty]
    public partial bool ShowDebts { get; set; } = true;

    [ObservableProperty]
    public partial string Receivables { get; set; } = "—";

    [ObservableProperty]
    public partial string ReceivablesDetail { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string Payables { get; set; } = "—";

    [ObservableProperty]
    public partial string PayablesDetail { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string? EmptyMessage { get; set; }

    public string? ShopUuid { get; set; }

    [RelayCommand]
    public async Task LoadAsync(CancellationToken cancellationToken = default)
    {
        // Without a shop nothing is queried and IsBusy is never set, so the previous figures stay
        // on screen.
        if (ShopUuid is not { Length: > 0 } shop)
        {
            return;
        }

        // The finally block clears IsBusy even when a query throws; the exception still propagates
        // to the caller.
        IsBusy = true;
        try
        {
            // ConfigureAwait(true) resumes on the captured context, so the property and collection
            // updates below run where the bindings expect them.
            var snapshot = await queries.LoadAsync(shop, Period, cancellationToken).ConfigureAwait(true);
            PeriodLabel = Period switch
            {
                DashboardPeriod.Weekly => "This week",
                DashboardPeriod.Monthly => "This month",
                _ => "Today",
            };

            var current = snapshot.Current;
            var previous = snapshot.Previous;
            var against = PreviousLabel;

            NetProfit = Format.Headline(current.NetProfit);
            NetProfitChange = Change(current.NetProfit, previous.NetProfit, against);
            NetMargin = current.NetMargin is { } margin ? Localization.Strings.T("{0} net margin", Percent(margin)) : string.Empty;

            // This also sets ShiftOpen, which QuickActions.For reads further down, so it must
            // finish before the actions are rebuilt.
            CashInHand = await LoadCashInHandAsync(shop, cancellationToken).ConfigureAwait(true);

            // The list holds six tiles for users who see profit and three for everyone else,
            // always in the order Revenue, optional profit tiles, Expenses, Sales.
            Metrics.Clear();
            Metrics.Add(Tile("Revenue", current.NetRevenue, previous.NetRevenue, against));
            if (SeesProfit)
            {
            Metrics.Add(Tile("Cost of goods", current.CostOfGoods, previous.CostOfGoods, against));
            Metrics.Add(Tile("Gross profit", current.GrossProfit, previous.GrossProfit, against));
            Metrics.Add(MarginTile(current.GrossMargin, previous.GrossMargin, against));
            }
            Metrics.Add(Tile("Expenses", current.Expenses, previous.Expenses, against));
            // Orders go through the same Change text. For example, 12 against 10 gives "↑ 20.0% vs
            // yesterday", and a previous count of zero marks the tile as having nothing to
            // compare.
            Metrics.Add(new MetricTile("Sales", current.Orders.ToString(CultureInfo.InvariantCulture), Change(current.Orders, previous.Orders, against),
                current.Orders >= previous.Orders, previous.Orders > 0));

            Replace(TopProducts, snapshot.TopProducts);
            Replace(LowStock, snapshot.LowStock);
            Replace(Payments, snapshot.Payments);

            var debts = snapshot.Debts;
            // Only the visibility depends on the business type; the debt figures are still filled
            // in below.
            ShowDebts = !ReportCatalog.IsWakala(snapshot.BusinessType);
            Receivables = Format.Headline(debts.CustomerReceivables);
            ReceivablesDetail = debts.CustomersOwing switch
            {
                0 => "No customer owes you",
                1 => "1 customer owes you",
                var n => Localization.Strings.T("{0} customers owe you",
                    n.ToString(CultureInfo.InvariantCulture)),
            };
            Payables = Format.Headline(debts.SupplierPayables);
            PayablesDetail = debts.SuppliersOwed switch
            {
                0 => "You owe no supplier",
                1 => "You owe 1 supplier",
                var n => "You owe " + n.ToString(CultureInfo.InvariantCulture) + " suppliers",
            };

            // Rebuilt on every load because the available actions depend on the session, the
            // business type and whether a shift is open.
            Replace(Actions, QuickActions.For(Session, snapshot.BusinessType, ShiftOpen));

            // a quiet period is worth saying out loud, not just blank tiles
            EmptyMessage = snapshot.Current.Orders == 0
                ? Localization.Strings.T("No completed sales {0}. Figures appear once selling starts.", PeriodLabel.ToLowerInvariant())
                : null;
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    public async Task SetPeriodAsync(string? period)
    {
        // Null or unknown strings select Daily. Period is assigned before loading so the labels
        // and the query agree.
        Period = period switch
        {
            "Weekly" => DashboardPeriod.Weekly,
            "Monthly" => DashboardPeriod.Monthly,
            _ => DashboardPeriod.Daily,
        };
        await LoadAsync(CancellationToken.None);
    }

    private async Task<string> LoadCashInHandAsync(string shopUuid, CancellationToken cancellationToken)
    {
        // The lookup is per user as well as per shop, so another user's open till shows the
        // start-shift card here.
        var shift = await shifts.GetOpenShiftAsync(shopUuid, UserId, cancellationToken).ConfigureAwait(true);
        // Set before the null check so a shift closed since the last load flips the cards back.
        ShiftOpen = shift is not null;
        if (shift is null)
        {
            return "—";
        }

        var movement = await shifts.GetMovementAsync(shift, cancellationToken).ConfigureAwait(true);
        return Format.Headline(movement.ExpectedCash);
    }

    /// <summary>
    /// Direction is up when the values are equal, and the comparison only counts when the previous
    /// value is non-zero. For example, 150 against 120 gives "↑ 25.0% vs yesterday".
    /// </summary>
    private static MetricTile Tile(string label, decimal current, decimal previous, string against) =>
        new(label, Format.Headline(current), Change(current, previous, against), current >= previous, previous != 0);

    private static MetricTile MarginTile(decimal? current, decimal? previous, string against)
    {
        // A share, not a currency — "↑ 3.0 pts" where Change would say "↑ 300.0%" against a
        // base that is itself a percentage, which reads as nonsense at a glance.
        if (current is not { } margin)
        {
            return new MetricTile("Gross margin", "—", string.Empty, true, false);
        }

        // A current margin with no earlier one still shows its value, just without a comparison.
        if (previous is not { } before)
        {
            return new MetricTile("Gross margin", Percent(margin), Localization.Strings.T("Nothing to compare with {0}", against), true, false);
        }

        // Margins are fractions, so 0.25 against 0.22 becomes 3.0 points, shown as "↑ 3.0 pts vs
        // last week".
        var points = (margin - before) * 100m;
        return new MetricTile(
            "Gross margin",
            Percent(margin),
            string.Create(CultureInfo.InvariantCulture, $"{(points >= 0 ? "↑" : "↓")} {Math.Abs(points):0.0} pts vs {against}"),
            points >= 0,
            true);
    }

    /// <summary>
    /// Takes a fraction and formats with the invariant culture: 0.253 becomes "25.3%" on any
    /// machine.
    /// </summary>
    private static string Percent(decimal share) => (share * 100m).ToString("0.0", CultureInfo.InvariantCulture) + "%";

    internal static string Change(decimal current, decimal previous, string against)
    {
        if (previous == 0)
        {
            // Zero against zero is a fact too — quiet last week, quiet this week. Saying
            // nothing reads as broken.
            return current == 0 ? Localization.Strings.T("Same as {0}", against) : Localization.Strings.T("Nothing to compare with {0}", against);
        }

        // Dividing by the absolute previous value keeps the arrow truthful for negative bases. For
        // example, −100 rising to −50 gives +50, so "↑ 50.0%".
        var percent = (current - previous) / Math.Abs(previous) * 100m;
        return string.Create(CultureInfo.InvariantCulture, $"{(percent >= 0 ? "↑" : "↓")} {Math.Abs(percent):0.0}% vs {against}");
    }

    private static void Replace<T>(ObservableCollection<T> target, IReadOnlyList<T> source)
    {
        // The items are cleared and re-added rather than replacing the collection, so bindings
        // keep the same instance; each Add raises its own change notification.
        target.Clear();
        foreach (var item in source)
        {
            target.Add(item);
        }
    }
}
