/*
 * Drives the reports screen: a gallery of tiles and, once a tile is open, the summary figures for
 * the chosen period plus, for a catalogue report, its table. OpenTile decides which panel shows
 * through the Show flags. OpenAsync, SetPeriodAsync and a new non-null SelectedReport all end in
 * LoadAsync, which runs through a ReloadGate so that overlapping requests become one extra pass.
 * Each load resolves the period to a range, fetches and spells the sales report, refreshes the
 * catalogue, rebuilding the tiles and groups only when its keys changed, and then runs the
 * selected report's table. Every collection is refilled in place through Replace.
 */
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Reports;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The till's reports: a gallery of tiles, the period they cover, and the figures of the one that is open.
///
/// The service takes the range, aggregates its own books and returns the numbers; this only says which
/// range and spells the results.
/// </summary>
public sealed partial class ReportsViewModel : ObservableObject
{
    private readonly IReports _reports;
    /// <summary>
    /// Shared by every path that reloads, so a reload requested mid-load, including one
    /// OnSelectedReportChanged starts when LoadChoicesAsync restores a selection, becomes one
    /// further pass instead of a second concurrent load.
    /// </summary>
    private readonly ReloadGate _reloads = new();

    public ReportsViewModel(IReports reports)
    {
        _reports = reports;
    }

    /// <summary>
    /// With no shop set, LoadAsync returns without touching any figures.
    /// </summary>
    public string? ShopUuid { get; set; }

    /// <summary>Which period. Setting it through SetPeriod reloads the figures.</summary>
    [ObservableProperty]
    public partial SalePeriod Period { get; set; } = SalePeriod.Today;

    /// <summary>The first and last day of a custom range; used only when the period is Custom.</summary>
    [ObservableProperty]
    public partial DateTimeOffset? CustomFrom { get; set; }

    [ObservableProperty]
    public partial DateTimeOffset? CustomTo { get; set; }

    /// <summary>"Wed 3 Jun 2026" · "3 Jun 2026 – 6 Jun 2026". Empty until the first load.</summary>
    [ObservableProperty]
    public partial string RangeText { get; set; } = string.Empty;

    /// <summary>One sentence, when there is one. The report still opens.</summary>
    [ObservableProperty]
    public partial string? StatusMessage { get; set; }

    /// <summary>The headline figures of the summary.</summary>
    [ObservableProperty]
    public partial string NetProfit { get; set; } = "—";

    [ObservableProperty]
    public partial string NetRevenue { get; set; } = "—";

    [ObservableProperty]
    public partial string OrdersText { get; set; } = "—";

    [ObservableProperty]
    public partial string AverageSale { get; set; } = "—";

    [ObservableProperty]
    public partial string ValuationAtCost { get; set; } = "—";

    [ObservableProperty]
    public partial string ValuationAtRetail { get; set; } = "—";

    [ObservableProperty]
    public partial string ValuationDetail { get; set; } = string.Empty;

    public ObservableCollection<StatementLine> Statement { get; } = new();

    public ObservableCollection<ShareRow> Payments { get; } = new();

    public ObservableCollection<ShareRow> Categories { get; } = new();

    public ObservableCollection<ProductReportRow> Products { get; } = new();

    public ObservableCollection<DeadStockRow> DeadStock { get; } = new();

    /// <summary>The gallery: the till's own reports first, then what the plan opened beyond them.</summary>
    public ObservableCollection<ReportTile> Tiles { get; } = new(ReportTile.OnTill);

    /// <summary>
    /// Built from the same OnTill tiles as Tiles; LoadChoicesAsync regroups it from Tiles after
    /// each catalogue change, so the two stay in step.
    /// </summary>
    public ObservableCollection<ReportGroup> Groups { get; } = new(ReportGroup.Of(ReportTile.OnTill));

    /// <summary>What is open: null is the gallery, a tile is a report.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsGallery), nameof(IsOpen), nameof(OpenTitle), nameof(ShowSummary), nameof(ShowPayments), nameof(ShowCategories), nameof(ShowProducts), nameof(ShowDeadStock), nameof(ShowValuation), nameof(ShowEngineReport))]
    public partial ReportTile? OpenTile { get; set; }

    public bool IsGallery => OpenTile is null;

    public bool IsOpen => OpenTile != null;

    public string OpenTitle => OpenTile?.Title ?? "Reports";

    /// <summary>
    /// Each flag matches one till tile by its fixed key, so at most one of these six is true at a
    /// time; a catalogue tile, which carries a definition, is shown through ShowEngineReport.
    /// </summary>
    public bool ShowSummary => OpenTile?.Key == "till.summary";

    public bool ShowPayments => OpenTile?.Key == "till.payments";

    public bool ShowCategories => OpenTile?.Key == "till.categories";

    public bool ShowProducts => OpenTile?.Key == "till.products";

    public bool ShowDeadStock => OpenTile?.Key == "till.dead_stock";

    public bool ShowValuation => OpenTile?.Key == "till.valuation";

    public bool ShowEngineReport => OpenTile?.Definition != null;

    [RelayCommand]
    public async Task OpenAsync(ReportTile tile)
    {
        OpenTile = tile;
        // The flag stops OnSelectedReportChanged from starting its own load while the selection is
        // set here, so opening a tile loads once, through the call below.
        _opening = true;
        var definition = tile.Definition;
        // A till tile has no definition and clears the selection; a catalogue tile selects the
        // choice with the same key, or none if the catalogue does not list it.
        SelectedReport = definition is null ? null : ReportChoices.FirstOrDefault(choice => choice.Definition.Key == definition.Key);
        _opening = false;
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
    }

    [RelayCommand]
    public void Back()
    {
        OpenTile = null;
        StatusMessage = null;
        // Clearing to null starts no reload, because OnSelectedReportChanged only acts on a
        // non-null value.
        SelectedReport = null;
    }

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => _reloads.RunAsync(async () =>
    {
        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop))
        {
            return;
        }

        // The custom end is moved to midnight after its chosen day, so the range stops just before
        // that moment and the last day counts in full; Show takes the day off again when spelling
        // the range.
        var (from, to) = ReportPeriods.Resolve(Period, DateTimeOffset.Now, CustomFrom, CustomTo?.Date.AddDays(1));
        // Only a custom range is checked here: a missing bound, or an end not after the start,
        // stops the load with a message and leaves the previous figures on screen.
        if (Period == SalePeriod.CustomRange && (from is null || to is null || to <= from))
        {
            StatusMessage = "Choose a start and an end date, the end on or after the start.";
            return;
        }

        // The summary comes first and the catalogue second, so a selection whose report left the
        // catalogue is cleared before the table would run, and no table is fetched for it.
        var report = await _reports.LoadAsync(shop, from, to, cancellationToken).ConfigureAwait(true);
        Show(report, from, to);
        await LoadChoicesAsync(shop, cancellationToken).ConfigureAwait(true);
        if (SelectedReport is { } chosen)
        {
            // The table uses the same range as the summary, so both panels describe one period.
            var table = await _reports.RunAsync(shop, chosen.Definition.Key, from, to, cancellationToken).ConfigureAwait(true);
            Show(table);
        }
    });

    // ---- The catalogue ---------------------------------------------------------
    //
    // The reports the plan allows beyond the till's own, offered on the menu and
    // in the gallery. Their figures arrive with the table the service runs.

    /// <summary>The catalogue the service offered for this shop and plan.</summary>
    public ObservableCollection<ReportChoice> ReportChoices { get; } = new();

    [ObservableProperty]
    public partial ReportChoice? SelectedReport { get; set; }

    [ObservableProperty]
    public partial string ReportTitle { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string? ReportMessage { get; set; }

    /// <summary>The session's plan; it decides which reports are offered.</summary>
    public SessionPlan? Plan { get; set; }

    /// <summary>"More reports come with a higher plan" — one line, only on the lower plans.</summary>
    [ObservableProperty]
    public partial string? ReportPlanNote { get; set; }

    public ObservableCollection<ReportFigureView> ReportFigures { get; } = new();

    public ObservableCollection<string> ReportHeaders { get; } = new();

    public ObservableCollection<ReportCells> ReportRows { get; } = new();

    private bool _opening;

    /// <summary>Reload what may be offered, and the gallery with it when the catalogue changed.</summary>
    private async Task LoadChoicesAsync(string shop, CancellationToken cancellationToken)
    {
        // The plan note is set before the early return below, so it follows the plan even when the
        // catalogue is unchanged.
        var catalogue = await _reports.AvailableAsync(shop, Plan, cancellationToken).ConfigureAwait(true);
        ReportPlanNote = Plan is not null && ReportCatalog.Rank(Plan) < 2
            ? catalogue.Count == 0 ? "Your plan has only the till's own reports. Upgrade in the web portal to unlock the rest." : "More reports come with a higher plan."
            : null;
        // Compared by key and in order: the same keys in the same order leave the choices, tiles,
        // groups and selection untouched.
        if (catalogue.Select(report => report.Key).SequenceEqual(ReportChoices.Select(choice => choice.Definition.Key)))
        {
            return;
        }

        // The key is taken before the choices are replaced, because the new choices are fresh
        // objects and only the key can find the matching one again; a key no longer offered leaves
        // the selection null.
        var keep = SelectedReport?.Definition.Key;
        Replace(ReportChoices, catalogue.Select(report => new ReportChoice(report)));
        // The gallery, too: the till's own reports, then one tile per report in the catalogue.
        Replace(Tiles, ReportTile.OnTill.Concat(catalogue.Select(report => new ReportTile(report.Key, report.Label, ReportCatalog.CategoryLabel(report.Category), ReportTile.DescriptionOf(report.Key), report))));
        // Groups must be rebuilt after Tiles, since they are derived from the tiles just placed
        // there.
        Replace(Groups, ReportGroup.Of(Tiles));
        // Keep the chosen report across a reload.
        SelectedReport = ReportChoices.FirstOrDefault(choice => choice.Definition.Key == keep);
    }

    private void Show(ReportTable table)
    {
        ReportTitle = $"{ReportCatalog.CategoryLabel(table.Definition.Category)} · {table.Definition.Label}";
        Replace(ReportFigures, table.Summary.Select(figure => new ReportFigureView(figure.Label, Cell(figure.Value, figure.Kind))));
        Replace(ReportHeaders, table.Columns.Select(column => column.Label));
        // Each row is laid out in column order; a column the row has no value for yields null and
        // so a dash.
        Replace(ReportRows, table.Rows.Select(row => new ReportCells(table.Columns.Select(column => Cell(row.GetValueOrDefault(column.Key), column.Kind)).ToList())));
        ReportMessage = table.Rows.Count == 0 ? "Nothing to report in this period." : null;
    }

    /// <summary>One cell, spelled the way the till's own tables spell it.</summary>
    public static string Cell(object? value, ReportValueKind kind) => value switch
    {
        null => "—",
        decimal money when kind == ReportValueKind.Money => Format.Money(money),
        decimal number when kind == ReportValueKind.Percent => number.ToString("0.0", System.Globalization.CultureInfo.InvariantCulture) + "%",
        decimal number => Format.Quantity(number),
        int whole => whole.ToString("N0", System.Globalization.CultureInfo.InvariantCulture),
        _ => System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) ?? "—",
    };

    [RelayCommand]
    public async Task SetPeriodAsync(string period)
    {
        // A string that does not parse as a period falls back to Today instead of failing; the
        // load follows even when the period is unchanged.
        Period = Enum.TryParse<SalePeriod>(period, out var parsed) ? parsed : SalePeriod.Today;
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
    }

    private void Show(SalesReport report, DateTimeOffset? from, DateTimeOffset? to)
    {
        var statement = report.Statement;
        // A range of a day or less is spelled as its one day; a longer range shows the day before
        // its end, so a range ending at midnight after its fourth day shows that fourth day last.
        // With no bounds, the text says the report covers everything.
        RangeText = from is { } lo && to is { } hi
            ? hi - lo <= TimeSpan.FromDays(1)
                ? lo.ToString("ddd d MMM yyyy", System.Globalization.CultureInfo.InvariantCulture)
                : $"{lo:d MMM yyyy} – {hi.AddDays(-1):d MMM yyyy}"
            : "Everything recorded on this till";

        NetProfit = Format.Headline(statement.NetProfit);
        NetRevenue = Format.Headline(statement.NetRevenue);
        OrdersText = statement.Orders == 1 ? "1 sale" : statement.Orders.ToString(System.Globalization.CultureInfo.InvariantCulture) + " sales";
        // Guarded against dividing by zero orders; for example, 250 in gross sales over 4 orders
        // gives 62.5 before Format.Headline spells it.
        AverageSale = statement.Orders > 0 ? Format.Headline(statement.GrossSales / statement.Orders) : "—";

        // Lines run from gross sales down to net profit, each total placed after the lines that
        // feed it; amounts that are taken away are spelled with a leading minus.
        Replace(Statement,
        [
            new StatementLine("Gross sales", Format.Money(statement.GrossSales)),
            new StatementLine("Discounts given", Format.Money(statement.Discounts)),
            new StatementLine("Tax collected", "− " + Format.Money(statement.Tax), Note: "Not the shop's money, so not revenue."),
            new StatementLine("Refunds", "− " + Format.Money(statement.Refunds), Note: "From returns synced to this till."),
            new StatementLine("Net revenue", Format.Money(statement.NetRevenue), IsTotal: true),
            new StatementLine("Cost of goods sold", "− " + Format.Money(statement.CostOfGoods), Note: "At the cost each line was sold at."),
            new StatementLine("Gross profit", Format.Money(statement.GrossProfit), IsTotal: true),
            new StatementLine("Expenses", "− " + Format.Money(statement.Expenses), Note: "From expenses synced to this till."),
            new StatementLine("Net profit", Format.Money(statement.NetProfit), IsTotal: true),
        ]);

        // Each share is taken against the sum of the rows listed, so the shares refer to this
        // list's own total.
        var paymentsTotal = report.Payments.Sum(payment => payment.Amount);
        Replace(Payments, report.Payments.Select(payment => new ShareRow(payment.Method, Format.Money(payment.Amount), Share(payment.Amount, paymentsTotal))));

        var taken = report.Categories.Sum(category => category.Revenue);
        Replace(Categories, report.Categories.Select(category => new ShareRow(category.Name, Format.Money(category.Revenue), Share(category.Revenue, taken), Format.Quantity(category.Quantity) + " units")));

        Replace(Products, report.Products.Select(product => new ProductReportRow(product)));
        Replace(DeadStock, report.DeadStock.Select(item => new DeadStockRow(item)));

        ValuationAtCost = Format.Headline(report.Valuation.AtCost);
        ValuationAtRetail = Format.Headline(report.Valuation.AtRetail);
        ValuationDetail = report.Valuation.ProductsInStock.ToString(System.Globalization.CultureInfo.InvariantCulture) + " products in stock · " + Strings.T("{0} margin on the shelf", Format.Money(report.Valuation.PotentialProfit));

        // The no-sales message shows only while a till tile is open; on the gallery or a catalogue
        // report it is cleared.
        StatusMessage = statement.Orders == 0 && OpenTile is { Definition: null } ? "No completed sales in this period." : null;
    }

    /// <summary>
    /// For example, 30 of 120 gives "25%"; a whole of zero or below gives a dash instead of
    /// dividing.
    /// </summary>
    private static string Share(decimal part, decimal whole) => whole > 0
        ? (part / whole).ToString("0%", System.Globalization.CultureInfo.InvariantCulture)
        : "—";

    /// <summary>
    /// Refills the existing collection instead of assigning a new one, since the collection
    /// properties have no setters and views bind to these instances; each Clear and Add raises its
    /// own change notification.
    /// </summary>
    private static void Replace<T>(ObservableCollection<T> target, IEnumerable<T> items)
    {
        target.Clear();
        foreach (var item in items)
        {
            target.Add(item);
        }
    }

    /// <summary>
    /// Starts the load without awaiting it; because the load runs through the gate, a choice made
    /// while another load runs becomes that load's follow-up pass.
    /// </summary>
    partial void OnSelectedReportChanged(ReportChoice? value)
    {
        // Choosing a report reloads — except while OpenAsync sets it, which loads by itself.
        if (value is not null && !_opening)
        {
            _ = LoadAsync(CancellationToken.None);
        }
    }
}
