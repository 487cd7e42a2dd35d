using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The catalogue: search plus the first page of the filtered set, with the
/// stock statistics and category tallies beside it. A keystroke must not
/// re-read the whole catalogue, and a write the store refuses is an error
/// on the status line.
/// </summary>
public sealed partial class CatalogueViewModel
    : ObservableObject, IDisposable
{
    private readonly IProductSearch _search;
    private readonly IProductCategories _categories;
    private readonly IProductWriter _writer;

    // Cancelled by the next keystroke.
    private CancellationTokenSource? _pending;

    private static readonly TimeSpan SearchDebounce = TimeSpan.FromMilliseconds(120);
    // A load lists at most this many rows, and a search returns at most this.
    private const int PageSize = 100;

    /// <summary>
    /// Loads are serialised, so the count, the rows and the statistics come
    /// from one pass.
    /// </summary>
    private readonly ReloadGate _reloads = new();

    public CatalogueViewModel(
        IProductSearch search,
        IProductCategories categories,
        IProductWriter writer)
    {
        _search = search;
        _categories = categories;
        _writer = writer;
    }

    public string? ShopUuid { get; set; }

    /// <summary>The categories to offer.</summary>
    public ObservableCollection<CategoryChoice> Categories { get; } = [];

    [ObservableProperty]
    public partial string SearchTerm { get; set; } = string.Empty;

    partial void OnSearchTermChanged(string value) => _ = SearchAsync();

    [ObservableProperty]
    public partial bool IsBusy { get; set; }

    [ObservableProperty]
    public partial int TotalCount { get; set; }

    [ObservableProperty]
    public partial ProductSummary? ScannedProduct { get; set; }

    [ObservableProperty]
    public partial string? StatusMessage { get; set; }

    [ObservableProperty]
    public partial string InventoryValue { get; set; } = "—";

    [ObservableProperty]
    public partial int InStockCount { get; set; }

    [ObservableProperty]
    public partial int LowStockCount { get; set; }

    [ObservableProperty]
    public partial int OutOfStockCount { get; set; }

    // From the statistics, unlike TotalCount, which counts the filtered set.
    [ObservableProperty]
    public partial int TotalProductCount { get; set; }

    [ObservableProperty]
    public partial StockStatus SelectedStockFilter { get; set; } = StockStatus.All;

    [ObservableProperty]
    public partial string? SelectedCategoryUuid { get; set; }

    /// <summary>
    /// What is narrowed, packaged as the query takes it.
    /// </summary>
    public ProductFilter Filter => new()
    {
        StockStatus = SelectedStockFilter,
        CategoryUuid = SelectedCategoryUuid,
    };

    /// <summary>The rows on screen.</summary>
    public ObservableCollection<ProductSummary> Products { get; } = [];

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) =>
        _reloads.RunAsync(() => LoadOnceAsync(cancellationToken));

    private async Task LoadOnceAsync(CancellationToken cancellationToken)
    {
        if (ShopUuid is null)
        {
            return;
        }

        IsBusy = true;
        try
        {
            // Captured once so the count and the listed rows use the same filter even if a
            // selection changes while the reads are awaited.
            ProductFilter filter = Filter;
            var count = await _search.CountAsync(ShopUuid, filter, cancellationToken).ConfigureAwait(true);
            TotalCount = count;

            var products = await _search.ListAsync(ShopUuid, 0, PageSize, filter, cancellationToken)
                .ConfigureAwait(true);
            Replace(products);

            // The statistics take no filter: they describe the whole shop whatever is narrowed.
            var stats = await _search.GetStatsAsync(ShopUuid, cancellationToken).ConfigureAwait(true);
            InventoryValue = Format.Currency(stats.InventoryValue);
            TotalProductCount = stats.TotalProducts;
            InStockCount = stats.InStock;
            LowStockCount = stats.LowStock;
            OutOfStockCount = stats.OutOfStock;

            var tallies = await _categories.TalliesAsync(ShopUuid, cancellationToken).ConfigureAwait(true);
            ReplaceCategories(tallies);

            // The message is chosen on the filtered count, so an empty result under filters is
            // told apart from an empty catalogue.
            StatusMessage = TotalCount == 0
                ? filter.IsNarrowed
                    ? "Nothing matches those filters."
                    : "No products yet. They arrive with the first sync."
                : null;
        }
        finally
        {
            IsBusy = false;
        }
    }

    private void ReplaceCategories(IReadOnlyList<CategoryTally> tallies)
    {
        Categories.Clear();
        foreach (var tally in tallies)
        {
            // IsSelected is set from SelectedCategoryUuid at rebuild time only; a later toggle
            // shows once the next load rebuilds the list.
            Categories.Add(new CategoryChoice { Tally = tally, IsSelected = tally.Uuid == SelectedCategoryUuid });
        }
    }

    [RelayCommand]
    public async Task ToggleStockFilterAsync(string? status)
    {
        var chosen = status switch
        {
            nameof(StockStatus.InStock) => StockStatus.InStock,
            nameof(StockStatus.LowStock) => StockStatus.LowStock,
            nameof(StockStatus.OutOfStock) => StockStatus.OutOfStock,
            _ => StockStatus.All,
        };

        // Choosing the active status again, or anything unrecognised (null included, which maps to
        // All), turns the filter off; any other status replaces the current one. With InStock
        // active, "InStock" gives All and "LowStock" gives LowStock.
        SelectedStockFilter = chosen == StockStatus.All || SelectedStockFilter == chosen
            ? StockStatus.All
            : chosen;

        // With a term typed, clearing SearchTerm starts SearchAsync, which reloads after the
        // debounce; loading here as well would read twice.
        if (string.IsNullOrEmpty(SearchTerm))
        {
            await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        }
        else
        {
            SearchTerm = string.Empty;
        }
    }

    /// <summary>
    /// One at a time: a second card takes the first away.
    /// </summary>
    [RelayCommand]
    public async Task ToggleCategoryAsync(string? categoryUuid)
    {
        // Passing the selected uuid again deselects it, so the cards act as toggles.
        SelectedCategoryUuid = SelectedCategoryUuid == categoryUuid ? null : categoryUuid;

        if (string.IsNullOrEmpty(SearchTerm))
        {
            await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        }
        else
        {
            SearchTerm = string.Empty;
        }
    }

    /// <summary>
    /// Clears the stock and category filters; a typed search is cleared too,
    /// which reloads the list.
    /// </summary>
    [RelayCommand]
    public async Task ClearFiltersAsync()
    {
        SelectedStockFilter = StockStatus.All;
        SelectedCategoryUuid = null;

        if (string.IsNullOrEmpty(SearchTerm))
        {
            await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        }
        else
        {
            SearchTerm = string.Empty;
        }
    }

    /// <summary>
    /// Returns whether the row was removed. Errors land on the status line.
    /// </summary>
    public async Task<bool> DeleteAsync(ProductSummary product, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(product);

        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop))
        {
            return false;
        }

        var result = await _writer.DeleteAsync(product.Uuid, shop, cancellationToken)
            .ConfigureAwait(true);
        if (!result.Succeeded)
        {
            StatusMessage = result.Error;
            return false;
        }

        // Kept for the undo.
        DeletedProduct = product;

        // Reloading can clear the row from a page that would otherwise still show it;
        // DeletedProduct is set first so the undo is available even if the reload fails.
        await LoadAsync(cancellationToken).ConfigureAwait(true);
        return true;
    }

    /// <summary>The product the last delete removed, for the undo.</summary>
    [ObservableProperty]
    public partial ProductSummary? DeletedProduct { get; set; }

    /// <summary>
    /// Puts back the last deleted product. Returns whether it was restored.
    /// </summary>
    public async Task<bool> UndoDeleteAsync(CancellationToken cancellationToken)
    {
        var shop = ShopUuid;
        // Nothing to undo when no delete has been recorded or no shop is set.
        if (string.IsNullOrEmpty(shop) || DeletedProduct is not { } deleted)
        {
            return false;
        }

        var restored = await _writer.RestoreAsync(deleted.Uuid, shop, cancellationToken)
            .ConfigureAwait(true);
        // Cleared whether or not the restore succeeded, so a failed undo is not offered again.
        DeletedProduct = null;

        if (!restored.Succeeded)
        {
            StatusMessage = restored.Error;
            return false;
        }

        await LoadAsync(cancellationToken).ConfigureAwait(true);
        return true;
    }

    public async Task SearchAsync()
    {
        if (ShopUuid is null)
        {
            return;
        }

        // Before anything else: a keystroke superseded within the debounce
        // never starts a read.
        var previous = _pending;
        // The new source is installed before the old one is cancelled, so any search resuming
        // after this point already sees a different _pending and its token is cancelled;
        // cancelling first would leave a window where the old token still looks current.
        _pending = new CancellationTokenSource();
        var token = _pending.Token;
        if (previous is not null)
        {
            await previous.CancelAsync().ConfigureAwait(true);
            previous.Dispose();
        }

        try
        {
            // A cancelled delay throws OperationCanceledException, caught below, so a term typed
            // over within 120 ms never reaches the store.
            await Task.Delay(SearchDebounce, token).ConfigureAwait(true);

            if (string.IsNullOrWhiteSpace(SearchTerm))
            {
                // An empty or whitespace term falls back to the ordinary filtered load, under the
                // same token, so a later keystroke still cancels it.
                await LoadAsync(token).ConfigureAwait(true);
                return;
            }

            // A search covers the whole catalogue, not a filter nobody can see.
            SelectedStockFilter = StockStatus.All;
            SelectedCategoryUuid = null;

            var result = await _search.SearchAsync(ShopUuid, SearchTerm, PageSize, token)
                .ConfigureAwait(true);

            Replace(result.Matches);
            // Only a barcode match selects a product; with any other kind ScannedProduct is cleared,
            // so a stale selection never outlives the search that made it.
            ScannedProduct = result.Kind == ProductMatchKind.ExactBarcode ? result.Matches[0] : null;
            // Not IsBusy on a keystroke: the list is the status, and a spinner
            // over it on every character reads as loading, not as filtering.
            StatusMessage = result.Matches.Count == 0
                    ? Strings.T("Nothing matches “{0}”.", SearchTerm)
                    : null;
        }
        catch (OperationCanceledException)
        {
            // Superseded by a later keystroke, which owns the screen now. Nothing
            // to report: this is not an error anyone can fix.
        }
    }

    /// <summary>
    /// The buying price of one product; see IProductSearch.FindBuyingPriceAsync.
    /// Null when no shop is set.
    /// </summary>
    public async Task<decimal?> FindBuyingPriceAsync(string uuid, CancellationToken cancellationToken = default)
    {
        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop))
        {
            return null;
        }

        return await _search.FindBuyingPriceAsync(shop, uuid, cancellationToken).ConfigureAwait(true);
    }

    /// <summary>The description of one product, whole.</summary>
    public async Task<string?> FindDescriptionAsync(string uuid, CancellationToken cancellationToken = default)
    {
        var shop = ShopUuid;
        return string.IsNullOrEmpty(shop)
            ? null
            : await _search.FindDescriptionAsync(shop, uuid, cancellationToken).ConfigureAwait(true);
    }

    public void Dispose()
    {
        // Stops a pending search; nothing awaits it.
        _pending?.Cancel();
        // Cancel is not awaited here; any search still running ends through its cancelled token.
        _pending?.Dispose();
        _pending = null;
    }

    private void Replace(IReadOnlyList<ProductSummary> products)
    {
        Products.Clear();
        foreach (var product in products)
        {
            Products.Add(product);
        }
    }
}

/// <summary>One category, as the catalogue lists it.</summary>
public sealed record CategoryRow(string Uuid, string Name, string Description, int ProductCount)
{
    /// <summary>
    /// One is the only singular case; zero reads "0 products".
    /// </summary>
    public string CountText => ProductCount == 1
        ? "1 product"
        : ProductCount.ToString(CultureInfo.InvariantCulture) + " products";

    /// <summary>Whether the row has anything to say under its heading.</summary>
    public bool HasDescription => !string.IsNullOrWhiteSpace(Description);

    public string DescriptionText => HasDescription ? Description! : "—";

    /// <summary>
    /// Unlike CountText this uses the current culture and group separators, so 1234 may read
    /// "1,234".
    /// </summary>
    public string ProductsText => ProductCount.ToString("N0", CultureInfo.CurrentCulture);
}
