using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Reports;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>Backs the stock-adjustments list: every movement of a product's on-hand stock in one place.</summary>
public sealed partial class StockAdjustmentsViewModel(IStockAdjustmentLog log) : ObservableObject
{
    /// <summary>
    /// Caps the rows fetched per load; the summary counts still cover every match.
    /// </summary>
    private const int RowLimit = 500;
    public static IReadOnlyList<string> Directions { get; } = ["Added and removed", "Added", "Removed"];

    public static IReadOnlyList<string> Periods => PurchasesViewModel.Periods;
    private readonly IStockAdjustmentLog _log = log;
    private readonly ReloadGate _reloads = new();
    private bool _rebuildingReasons;

    public ObservableCollection<StockAdjustmentRow> Rows { get; } = [];
    public ObservableCollection<StockReasonRow> ByReason { get; } = [];

    /// <summary>What can feed the Reason filter: the entry types the shop has actually recorded, plus a "no filter" choice, so the box can never offer a type that matches nothing.</summary>
    public ObservableCollection<StockReasonChoice> Reasons { get; } = [new StockReasonChoice(null, "Every reason")];

    public string? ShopUuid { get; set; }

    [ObservableProperty] private string _listPeriod = "This month";
    [ObservableProperty] private string _listSearch = string.Empty;
    [ObservableProperty] private string _listDirection = "Added and removed";
    [ObservableProperty] private StockReasonChoice? _listReason;

    /// <summary>What the list is showing, and whose history that is: the one product a <em>Show</em> opened this screen on (under a title naming it), or every product when the salesman browses.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsFocused), nameof(IsBrowsing))]
    private StockAdjustmentRow? _focusedProduct;

    public bool IsFocused => FocusedProduct != null;
    public bool IsBrowsing => FocusedProduct == null;
    [ObservableProperty] private string _summaryLabel = string.Empty;
    [ObservableProperty] private string _movementsText = "—";
    [ObservableProperty] private string _productsText = "—";
    [ObservableProperty] private string _addedText = "—";
    [ObservableProperty] private string _removedText = "—";
    [ObservableProperty] private string? _statusMessage;
    [ObservableProperty] private string _holdsText = string.Empty;

    /// <summary>Opens this screen already showing <paramref name="row"/>'s product (the row's <em>Show</em>), instead of on a company-wide listing.</summary>
    public void ShowProduct(StockAdjustmentRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        // A row without a product has no history to focus on, so the screen stays as it is.
        if (row.Entry.ProductUuid == null)
        {
            return;
        }

        FocusedProduct = row;
        _ = LoadAsync(CancellationToken.None);
    }

    /// <summary>Lifts the focus, so the list shows every product's movements again and the salesman can narrow it back to one.</summary>
    [RelayCommand]
    private Task ShowEveryProductAsync() { FocusedProduct = null; return LoadAsync(CancellationToken.None); }

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default)
    {
        return _reloads.RunAsync(async () =>
        {
            // Without a shop there is nothing to query; the list and totals keep whatever they
            // last showed.
            if (ShopUuid is not { Length: > 0 } shop)
            {
                return;
            }

            // Reasons load first so ListReason, which feeds the filter below, is already valid for
            // this shop.
            await LoadReasonsAsync(shop, cancellationToken).ConfigureAwait(true);

            var (from, to) = ReportPeriods.Resolve(ReturnsFilters.PeriodOf(ListPeriod), DateTimeOffset.Now);
            var product = FocusedProduct;
            // A focused product shows its whole history: period, search, direction and reason are
            // ignored, so only the shop and product narrow the query.
            var filter = product?.Entry?.ProductUuid is { } productUuid
                ? new StockAdjustmentFilter { ShopUuid = shop, ProductUuid = productUuid }
                : new StockAdjustmentFilter
                {
                    ShopUuid = shop,
                    From = from,
                    To = to,
                    SearchTerm = string.IsNullOrWhiteSpace(ListSearch) ? null : ListSearch.Trim(),
                    Type = ListReason?.Type,
                    Direction = ListDirection switch
                    {
                        "Added" => StockDirection.Added,
                        "Removed" => StockDirection.Removed,
                        _ => StockDirection.All
                    }
                };
            var loaded = await _log.LoadAsync(filter, RowLimit, cancellationToken).ConfigureAwait(true);
            // FocusedProduct may have changed while the log was loading; a stale result would
            // overwrite the newer product's list, so it is dropped and the later load fills the
            // screen.
            if (product != FocusedProduct)
            {
                return;
            }

            Rows.Clear();
            foreach (var entry in loaded.Entries)
            {
                Rows.Add(new StockAdjustmentRow(entry));
            }

            ByReason.Clear();
            foreach (var total in loaded.ByReason)
            {
                ByReason.Add(new StockReasonRow(total));
            }

            SummaryLabel = product == null
                ? Strings.T("Stock movements · {0}", Strings.T(ListPeriod))
                : Strings.T("{0} · every movement, newest first", product.Product);
            // The holding is shown only when the backend returns one, which the focused-product
            // view relies on; otherwise the text is cleared.
            HoldsText = loaded.ProductStock is { } stock ? Strings.T("Holds {0} now", Format.Quantity(stock, loaded.ProductUnit)) : string.Empty;
            MovementsText = loaded.TotalCount.ToString("N0", System.Globalization.CultureInfo.CurrentCulture);
            ProductsText = loaded.ProductsTouched.ToString("N0", System.Globalization.CultureInfo.CurrentCulture);
            AddedText = $"+{Format.Quantity(loaded.UnitsAdded)}";
            RemovedText = $"-{Format.Quantity(loaded.UnitsRemoved)}";
            // TotalCount counts every match while Entries stops at RowLimit; e.g. 1,240 matches
            // give "Showing the newest 500 of 1,240".
            StatusMessage = loaded.TotalCount == 0
                ? Strings.T("No stock movements match.")
                : loaded.TotalCount > loaded.Entries.Count
                    ? Strings.T("Showing the newest {0} of {1}. Narrow the period or search to see the rest.", loaded.Entries.Count.ToString("N0", System.Globalization.CultureInfo.CurrentCulture), loaded.TotalCount.ToString("N0", System.Globalization.CultureInfo.CurrentCulture))
                    : null;
        });
    }

    /// <summary>Keeps the reason dropdown to the types this shop has actually used: the backend's own list (every type an entry currently records), under the "every reason" choice.</summary>
    private async Task LoadReasonsAsync(string shop, CancellationToken cancellationToken)
    {
        var types = await _log.TypesAsync(shop, cancellationToken).ConfigureAwait(true);
        // Skips the rebuild when the dropdown already holds exactly these types plus the "every
        // reason" choice, so the selection is not reset and no reload is triggered on every
        // refresh.
        if (Reasons.Count == types.Count + 1 && types.All(type => Reasons.Any(choice => choice.Type == type)))
        {
            return;
        }

        var keep = ListReason?.Type;
        // Clearing and refilling Reasons, then restoring ListReason, raises OnListReasonChanged;
        // this flag stops those changes from starting a second load inside the one running.
        _rebuildingReasons = true;
        try
        {
            Reasons.Clear();
            Reasons.Add(new StockReasonChoice(null, Strings.T("Every reason")));
            foreach (var type in types)
            {
                Reasons.Add(new StockReasonChoice(type, Strings.T(AdjustmentTypes.Name(type))));
            }

            // Keeps the chosen reason when it still exists after the rebuild; if the shop no
            // longer records that type, the filter falls back to "every reason" rather than
            // matching nothing.
            ListReason = Reasons.FirstOrDefault(choice => choice.Type == keep) ?? Reasons[0];
        }
        finally
        {
            _rebuildingReasons = false;
        }
    }

    /// <summary>
    /// Each filter change starts a fresh load without waiting; ReloadGate decides how overlapping
    /// loads are run.
    /// </summary>
    partial void OnListPeriodChanged(string value) => _ = LoadAsync(CancellationToken.None);

    partial void OnListSearchChanged(string value) => _ = LoadAsync(CancellationToken.None);

    partial void OnListDirectionChanged(string value) => _ = LoadAsync(CancellationToken.None);

    partial void OnListReasonChanged(StockReasonChoice? value)
    {
        if (!_rebuildingReasons)
        {
            _ = LoadAsync(CancellationToken.None);
        }
    }
}

/// <summary>One reason the list can be filtered to, with the wording for the reason that arrived: <see cref="Type"/> is <see langword="null"/> for the "every reason" choice.</summary>
public sealed record StockReasonChoice(string? Type, string Display)
{
    public override string ToString() => Display;
}
