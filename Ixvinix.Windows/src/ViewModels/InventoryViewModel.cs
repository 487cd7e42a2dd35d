/*
 * Backs the inventory screen: it loads a filtered page of products with shop-wide stock figures,
 * runs a debounced text search over the same list, records physical recounts through a dialog, and
 * pages through the stock-change journal. Each load goes through a reload gate and ends by
 * refreshing the journal, so a product load also resets the journal to its first page. A search
 * and the funnel filter share the product list and share TotalCount and CountText. The last search
 * to run decides what is shown. Nothing loads until ShopUuid is set, because every loading method
 * returns early while it is null or empty.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;

namespace Ixvinix.Windows.ViewModels;

/// <summary>Where the stock stands — the screen that decides what to sell again and what to count.</summary>
public sealed partial class InventoryViewModel : ObservableObject, IDisposable
{
    /// <summary>
    /// Rows fetched for the stock list and for each search. More rows than this are counted in
    /// TotalCount but are never fetched.
    /// </summary>
    private const int StockPageSize = 100;
    private const int HistoryPageSize = 50;
    /// <summary>
    /// Time the search waits after a keystroke before it queries. Any newer keystroke within this
    /// time cancels the wait.
    /// </summary>
    private static readonly TimeSpan SearchDebounce = TimeSpan.FromMilliseconds(120);

    private readonly IProductSearch _search;
    private readonly IStockAdjustments _adjustments;
    private readonly ReloadGate _reloads = new();
    /// <summary>
    /// Token source of the newest search attempt. SearchAsync replaces and disposes it, and Dispose
    /// cancels it.
    /// </summary>
    private CancellationTokenSource? _pending;

    public InventoryViewModel(IProductSearch search, IStockAdjustments adjustments)
    {
        _search = search;
        _adjustments = adjustments;
    }

    public string? ShopUuid { get; set; }
    public event EventHandler? Changed;

    public ObservableCollection<ProductSummary> Products { get; } = [];
    public ObservableCollection<AdjustmentRow> Adjustments { get; } = [];

    [ObservableProperty]
    private string searchTerm = string.Empty;

    [ObservableProperty]
    private int totalCount;

    [ObservableProperty]
    private string countText = string.Empty;

    [ObservableProperty]
    private StockStatus selectedStockFilter;

    [ObservableProperty]
    private string inventoryValue = "—";

    [ObservableProperty]
    private int inStockCount;

    [ObservableProperty]
    private int lowStockCount;

    [ObservableProperty]
    private int outOfStockCount;

    [ObservableProperty]
    private int totalProductCount;

    [ObservableProperty]
    private string? statusMessage;

    /// <summary>The filter the stock list is loaded with.</summary>
    public ProductFilter Filter => new() { StockStatus = SelectedStockFilter };

    /// <summary>Reloads the summary cards and the current page.</summary>
    /// <param name="cancellationToken">Stops a superseded reload.</param>
    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) =>
        _reloads.RunAsync(() => LoadOnceAsync(cancellationToken));

    private async Task LoadOnceAsync(CancellationToken cancellationToken)
    {
        // The shop is read once, so a change to ShopUuid part-way through the load does not mix
        // results from two shops.
        string? shop = ShopUuid;
        if (string.IsNullOrEmpty(shop))
        {
            return;
        }

        ProductFilter filter = Filter;
        // The count and the page use the same filter, but the stats are shop-wide and ignore it,
        // so the cards stay the same while the funnel changes.
        this.TotalCount = await _search.CountAsync(shop, filter, cancellationToken).ConfigureAwait(true);
        IReadOnlyList<ProductSummary> page = await _search.ListAsync(shop, 0, StockPageSize, filter, cancellationToken).ConfigureAwait(true);
        this.Replace(page);
        ProductStats stats = await _search.GetStatsAsync(shop, cancellationToken).ConfigureAwait(true);
        this.InventoryValue = Format.Currency(stats.InventoryValue);
        this.TotalProductCount = stats.TotalProducts;
        this.InStockCount = stats.InStock;
        this.LowStockCount = stats.LowStock;
        this.OutOfStockCount = stats.OutOfStock;

        // For example, a total of 1 reads "1 product" and a total of 3 reads "3 products".
        this.CountText = TotalCount == 1 ? "1 product" : TotalCount.ToString(CultureInfo.InvariantCulture) + " products";
        this.StatusMessage = TotalCount == 0
            ? (filter.IsNarrowed ? "Nothing matches that filter." : "No products yet. They arrive with the first sync.")
            : null;

        // The journal reload shares this token, so a superseded reload also stops its journal
        // fetch.
        await this.LoadHistoryAsync(cancellationToken).ConfigureAwait(true);
    }

    /// <summary>The funnel narrows the list to one stock state. A second tap on it puts it back, and a search
    /// in the field is cleared.</summary>
    [RelayCommand]
    public async Task ToggleStockFilterAsync(string? status)
    {
        // Any value not listed, including null, maps to All. A tap on the plain "all" control
        // therefore clears the funnel.
        StockStatus chosen = status switch
        {
            nameof(StockStatus.InStock) => StockStatus.InStock,
            nameof(StockStatus.LowStock) => StockStatus.LowStock,
            nameof(StockStatus.OutOfStock) => StockStatus.OutOfStock,
            _ => StockStatus.All,
        };

        // A second tap on the same state switches the filter off. For example, LowStock then
        // LowStock gives All, but LowStock then OutOfStock gives OutOfStock.
        this.SelectedStockFilter = chosen == StockStatus.All || SelectedStockFilter == chosen
            ? StockStatus.All
            : chosen;

        // Clearing the term fires OnSearchTermChanged, and that search reloads the list once the
        // text is empty. An explicit load here would run the load a second time.
        if (!string.IsNullOrEmpty(SearchTerm))
        {
            this.SearchTerm = string.Empty;
        }
        else
        {
            await this.LoadAsync().ConfigureAwait(true);
        }
    }

    /// <summary>Searches as the text changes, dropping the attempt a newer keystroke has replaced.</summary>
    partial void OnSearchTermChanged(string value) => _ = this.SearchAsync();

    /// <summary>Runs the search, or restores the stock list when the field is cleared.</summary>
    public async Task SearchAsync()
    {
        string? shop = ShopUuid;
        if (string.IsNullOrEmpty(shop))
        {
            return;
        }

        // Each keystroke replaces the token, and takes its own, before awaiting the old one's
        // cancellation, so a search that resumes later keeps its own cancelled token and only the
        // newest attempt survives the debounce.
        CancellationTokenSource? previous = _pending;
        // The new source is stored before the first await, so a keystroke that arrives during this
        // call's cancellation step cancels this attempt rather than an older one.
        _pending = new CancellationTokenSource();
        CancellationToken token = _pending.Token;
        if (previous is not null)
        {
            await previous.CancelAsync().ConfigureAwait(true);
            previous.Dispose();
        }

        try
        {
            await Task.Delay(SearchDebounce, token).ConfigureAwait(true);

            // An empty or blank field leaves search mode. It reloads the filtered stock list with
            // the debounce token, so a later keystroke can still stop it.
            if (string.IsNullOrWhiteSpace(SearchTerm))
            {
                await this.LoadAsync(token).ConfigureAwait(true);
                return;
            }

            // A search covers everything; the funnel's narrowing belongs to the stock list alone.
            this.SelectedStockFilter = StockStatus.All;
            ProductSearchResult result = await _search.SearchAsync(shop, SearchTerm, StockPageSize, token).ConfigureAwait(true);
            this.Replace(result.Matches);
            // This figure counts the matches actually returned, not a server-side total, so it can
            // be no larger than the list that was fetched.
            this.TotalCount = result.Matches.Count;
            this.CountText = TotalCount == 1 ? "1 product" : TotalCount.ToString(CultureInfo.InvariantCulture) + " products";
            this.StatusMessage = result.Matches.Count == 0 ? Localization.Strings.T("Nothing matches “{0}”.", SearchTerm) : null;
        }
        catch (OperationCanceledException)
        {
            // A newer keystroke replaced this attempt.
        }
    }

    /// <summary>Counting is recorded, not assumed: the figure stock says is only where the count starts.</summary>
    [ObservableProperty] private bool isRecountOpen;
    /// <summary>
    /// Backing state for the recount dialog. IsRecountOpen shows the dialog and RecountError holds
    /// the message shown inside it.
    /// </summary>
    [ObservableProperty] private string? recountTitle;
    [ObservableProperty] private string? recountCurrent;
    [ObservableProperty] private string? recountHint;
    [ObservableProperty] private string countedText = string.Empty;
    [ObservableProperty] private string? recountError;

    /// <summary>
    /// The product being counted. It is set only while the dialog is open, and SaveRecountAsync
    /// needs it to know what to record.
    /// </summary>
    public ProductSummary? Recounting { get; private set; }

    /// <summary>Gives the dialog something to open over.</summary>
    public void BeginRecount(ProductSummary product)
    {
        if (product is null)
        {
            return;
        }

        this.Recounting = product;
        this.RecountTitle = Localization.Strings.T("Recount {0}", product.Name);
        this.RecountCurrent = Localization.Strings.T("The figure says {0}.", Format.Quantity(product.Stock, product.UnitSymbol));
        this.RecountHint = product.DecimalAllowed ? "In " + (product.UnitName ?? "units").ToLowerInvariant() + ". Half of one is 0.5." : "Whole units only.";
        // The field starts at the current figure, so a count that agrees with it can be saved
        // without typing.
        this.CountedText = Format.Quantity(product.Stock);
        this.RecountError = null;
        this.IsRecountOpen = true;
    }

    [RelayCommand]
    public void CancelRecount()
    {
        this.IsRecountOpen = false;
        this.RecountError = null;
        this.Recounting = null;
    }

    /// <summary>Records what the count found and queues it for the server.</summary>
    [RelayCommand]
    public async Task SaveRecountAsync()
    {
        string? shop = ShopUuid;
        if (string.IsNullOrEmpty(shop) || Recounting is not { } product)
        {
            return;
        }

        // Commas are stripped and the text is read with the invariant culture. For example,
        // "1,250.5" parses as 1250.5. Only the decimal point is taken as the separator.
        if (!decimal.TryParse(CountedText.Replace(",", string.Empty, StringComparison.Ordinal).Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal counted))
        {
            this.RecountError = product.DecimalAllowed ? "The count must be a number." : "The count must be a whole number.";
            return;
        }

        StockRecountResult result = await _adjustments.RecountAsync(shop, product.Uuid, counted).ConfigureAwait(true);
        if (!result.Succeeded)
        {
            // On failure the dialog stays open with the server's message, so the user can correct
            // the figure and save again.
            this.RecountError = result.Error;
            return;
        }

        this.IsRecountOpen = false;
        this.RecountError = null;
        this.Recounting = null;
        // The status line is set after the reload, because the reload clears StatusMessage
        // whenever the list is not empty.
        await this.LoadAsync().ConfigureAwait(true);
        this.StatusMessage = Localization.Strings.T("{0}: {1} recorded and queued for the server.", product.Name, result.Movement);
        // Changed is raised only after a recount has been recorded and the screen reloaded.
        this.Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>What the journal below is showing, or <see langword="null"/> for the whole shop.</summary>
    public ProductSummary? HistoryOf { get; private set; }
    /// <summary>
    /// This is computed rather than stored, so ShowHistoryForAsync has to announce its change by
    /// hand.
    /// </summary>
    public bool IsHistoryNarrowed => HistoryOf is not null;
    [ObservableProperty] private string historyTitle = "Recent stock changes";
    [ObservableProperty] private string? historyStatus;
    [ObservableProperty] private bool hasMoreHistory;

    /// <summary>Narrows the journal to one product, as when asking why a count looks wrong.</summary>
    public async Task ShowHistoryForAsync(ProductSummary? product)
    {
        // A null product widens the journal back to the whole shop.
        this.HistoryOf = product;
        this.OnPropertyChanged(nameof(IsHistoryNarrowed));
        await this.LoadHistoryAsync().ConfigureAwait(true);
    }

    [RelayCommand]
    public Task ShowAllHistoryAsync() => this.ShowHistoryForAsync(null);

    [RelayCommand]
    public async Task LoadMoreHistoryAsync()
    {
        string? shop = ShopUuid;
        if (string.IsNullOrEmpty(shop) || !HasMoreHistory)
        {
            return;
        }

        // The number of rows already loaded is the offset. For example, with 50 rows loaded and a
        // total of 120, this call fetches rows 50 to 99.
        StockAdjustmentPage page = await _adjustments.PageAsync(shop, Adjustments.Count, HistoryPageSize, HistoryOf?.Uuid).ConfigureAwait(true);
        foreach (StockAdjustmentEntry entry in page.Entries)
        {
            Adjustments.Add(new AdjustmentRow(entry));
        }

        // An empty page stops paging even if the reported total is higher, so a stale total cannot
        // keep the button enabled forever.
        HasMoreHistory = page.Entries.Count > 0 && Adjustments.Count < page.TotalCount;
    }

    private async Task LoadHistoryAsync(CancellationToken cancellationToken = default)
    {
        string? shop = ShopUuid;
        if (string.IsNullOrEmpty(shop))
        {
            return;
        }

        // The journal always restarts at offset 0 and replaces its rows. Paging then continues
        // from this fresh first page.
        StockAdjustmentPage page = await _adjustments.PageAsync(shop, 0, HistoryPageSize, HistoryOf?.Uuid, cancellationToken).ConfigureAwait(true);
        Adjustments.Clear();
        foreach (StockAdjustmentEntry entry in page.Entries)
        {
            Adjustments.Add(new AdjustmentRow(entry));
        }

        HasMoreHistory = Adjustments.Count < page.TotalCount;
        ProductSummary? narrowed = HistoryOf;
        this.HistoryTitle = narrowed is not null
            ? Localization.Strings.T("Stock changes for {0}", narrowed.Name)
            : "Recent stock changes";
        // The wording depends on whether the journal is narrowed to one product.
        this.HistoryStatus = page.TotalCount == 0
            ? (HistoryOf is null ? "No stock changes recorded yet." : "No stock changes recorded for this product.")
            : null;
    }

    public void Dispose()
    {
        // This cancels the newest search so that it does not write to the screen after disposal.
        // Reloads that are running through the gate are left alone.
        this._pending?.Cancel();
        this._pending?.Dispose();
        this._pending = null;
    }

    private void Replace(IReadOnlyList<ProductSummary> products)
    {
        // The list is refilled in place rather than replaced, so any binding held on Products
        // stays attached to the same collection.
        Products.Clear();
        foreach (ProductSummary product in products)
        {
            Products.Add(product);
        }
    }
}
