using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Transfers;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// Stock transfers between shops: the history list of transfers involving the
/// current shop, and the form that sends stock to one of the user's other shops.
/// </summary>
public sealed partial class TransfersViewModel : ObservableObject
{
    private const int HistoryLimit = 200;
    private const int BrowseLimit = 60;

    private readonly IStockTransferHistory _history;
    private readonly TransferHandler _handler;
    private readonly IProductSearch _search;
    private readonly IClock _clock;
    private readonly ReloadGate _reloads = new();
    private string? _shopName;

    public TransfersViewModel(IStockTransferHistory history, TransferHandler handler, IProductSearch search, IClock clock)
    {
        _clock = clock;
        _history = history;
        _handler = handler;
        _search = search;
        // HasLines is computed, so it is raised by hand whenever the line collection changes.
        Lines.CollectionChanged += (_, _) => OnPropertyChanged(nameof(HasLines));
    }

    /// <summary>The shop the transfers panel reads history for (the current shop).</summary>
    public string? ShopUuid { get; set; }

    /// <summary>Pushes fresh catalog/stock from the server.</summary>
    public Func<Task>? SyncAsync { get; set; }

    /// <summary>The transfers involving the current shop, newest first.</summary>
    public ObservableCollection<TransferRow> Rows { get; } = new();

    /// <summary>The user's other shops, usable as a transfer destination.</summary>
    public ObservableCollection<SessionShop> Destinations { get; } = new();

    /// <summary>The product-picker results.</summary>
    public ObservableCollection<ProductSummary> SearchResults { get; } = new();

    /// <summary>The transfer form in progress.</summary>
    public ObservableCollection<TransferLineEditor> Lines { get; } = new();

    [ObservableProperty]
    public partial string? StatusMessage { get; set; }

    /// <summary>Whether the new-transfer form is shown instead of the transfer list.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsListShown))]
    public partial bool IsFormOpen { get; set; }

    /// <summary>The inverse of <see cref="IsFormOpen"/>.</summary>
    public bool IsListShown => !IsFormOpen;

    /// <summary>True when the form has at least one line to send.</summary>
    public bool HasLines => Lines.Count > 0;

    /// <summary>The shop the stock is sent to.</summary>
    [ObservableProperty]
    public partial SessionShop? SelectedDestination { get; set; }

    /// <summary>
    /// <see cref="SelectedDestination"/> as its place in <see cref="Destinations"/>, -1 for none:
    /// what the new-transfer dialog's shop list chooses.
    /// </summary>
    public int ShopIndex
    {
        get => SelectedDestination is { } shop ? Destinations.IndexOf(shop) : -1;
        set => SelectedDestination = value >= 0 && value < Destinations.Count ? Destinations[value] : null;
    }

    /// <summary>The product-picker search text.</summary>
    [ObservableProperty]
    public partial string SearchTerm { get; set; } = string.Empty;

    /// <summary>The free-text note attached to the transfer.</summary>
    [ObservableProperty]
    public partial string Note { get; set; } = string.Empty;

    /// <summary>A validation message for the form, shown in place of the fields.</summary>
    [ObservableProperty]
    public partial string? FormError { get; set; }

    /// <summary>True while a transfer is being sent.</summary>
    [ObservableProperty]
    public partial bool IsBusy { get; set; }

    /// <summary>
    /// Tells the page which shops can receive stock (the writable shops other than the current shop).
    /// </summary>
    public void SetShops(IEnumerable<SessionShop> shops)
    {
        ArgumentNullException.ThrowIfNull(shops);

        Destinations.Clear();
        // The current shop's own name, which a transfer's ticket prints as where the stock left.
        _shopName = shops.FirstOrDefault(shop => shop.Uuid == ShopUuid)?.Name;
        // The current shop is excluded by comparing with ShopUuid, so ShopUuid must be set before
        // this is called.
        foreach (var shop in shops.Where(shop => shop.IsWritable && shop.Uuid != ShopUuid))
        {
            Destinations.Add(shop);
        }
    }

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => _reloads.RunAsync(async () =>
    {
        var shopUuid = ShopUuid;
        // Without a current shop there is nothing to list, and the existing rows are left as they
        // are.
        if (string.IsNullOrEmpty(shopUuid))
        {
            return;
        }

        var history = await _history.ListAsync(shopUuid, HistoryLimit, cancellationToken).ConfigureAwait(true);
        Rows.Clear();
        foreach (var entry in history)
        {
            Rows.Add(new TransferRow(entry));
        }

        // ??= keeps a status already set, such as the "Sent ..." message from SendAsync, from
        // being replaced by the empty-history text.
        StatusMessage ??= history.Count == 0 ? "No transfers yet." : null;
    });

    [RelayCommand]
    public async Task BeginTransferAsync()
    {
        Lines.Clear();
        SearchTerm = string.Empty;
        Note = string.Empty;
        // The form still opens with no destinations so this message can explain why nothing can be
        // sent.
        FormError = Destinations.Count == 0
            ? "There is no other shop to send stock to. Transfers need a second shop you can manage."
            : null;
        // With exactly one destination it is preselected; with several the user must choose.
        SelectedDestination = Destinations.Count == 1 ? Destinations[0] : null;
        StatusMessage = null;
        IsFormOpen = true;
        await RefreshResultsAsync().ConfigureAwait(true);
    }

    [RelayCommand]
    public void CancelForm()
    {
        IsFormOpen = false;
        Lines.Clear();
    }

    /// <summary>Adds a product to the form (tapping a result), bumping it if already on the form.</summary>
    public void AddLine(ProductSummary? product)
    {
        if (product is null)
        {
            return;
        }

        // Only stock-tracked products can move; services are rejected with a message rather than
        // added.
        if (!product.TracksStock)
        {
            FormError = Strings.T("{0} is a service: it has no stock to transfer.", product.Name);
            return;
        }

        // Lines are unique per product UUID; picking the same product again raises its quantity
        // instead of adding a row.
        var existing = Lines.FirstOrDefault(line => line.Product.Uuid == product.Uuid);
        if (existing is not null)
        {
            existing.AddOne();
            return;
        }

        Lines.Add(new TransferLineEditor { Product = product });
    }

    [RelayCommand]
    public void RemoveLine(TransferLineEditor? line)
    {
        if (line is not null)
        {
            Lines.Remove(line);
        }
    }

    [RelayCommand]
    public Task SendAsync() => CreateAsync();

    /// <summary>
    /// Sends the form's transfer. A transfer that was made comes back with its
    /// <see cref="TransferResult.Record"/>, under a reference minted as it is made, for its ticket;
    /// one refused or not sent comes back without one.
    /// </summary>
    public async Task<TransferResult> CreateAsync()
    {
        FormError = null;

        var shopUuid = ShopUuid;
        if (string.IsNullOrEmpty(shopUuid))
        {
            FormError = "No shop is selected.";
            return TransferResult.Failed(FormError);
        }

        var request = new TransferRequest
        {
            FromShopUuid = shopUuid,
            ToShopUuid = SelectedDestination?.Uuid,
            Note = Note,
            Lines = Lines.Select(line => new TransferLine
            {
                ProductUuid = line.Product.Uuid,
                ProductName = line.Product.Name,
                Quantity = line.Quantity,
                StockOnHand = line.Product.Stock,
                DecimalAllowed = line.Product.DecimalAllowed,
            }).ToList(),
        };

        // Validation runs before IsBusy is set, so a rejected form never shows the busy state or
        // triggers a sync.
        var problem = TransferHandler.Validate(request);
        if (problem is not null)
        {
            FormError = problem;
            return TransferResult.Failed(problem);
        }

        IsBusy = true;
        try
        {
            // Stock is refreshed before sending so the handler works against current quantities,
            // and again after a successful send so this shop's stock reflects what left.
            if (SyncAsync is not null)
            {
                await SyncAsync().ConfigureAwait(true);
            }

            // CancellationToken.None keeps the send from being cut off partway once it has
            // started.
            var result = await _handler.HandleAsync(request, CancellationToken.None).ConfigureAwait(true);
            if (!result.Succeeded)
            {
                FormError = result.Error;
                return result;
            }

            var at = _clock.Now;
            var record = new TransferRecord(
                "TRF-" + at.ToLocalTime().ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture),
                _shopName ?? string.Empty, SelectedDestination?.Name ?? string.Empty, request.Lines, at, request.Note);

            IsFormOpen = false;
            Lines.Clear();
            if (SyncAsync is not null)
            {
                await SyncAsync().ConfigureAwait(true);
            }

            // SelectedDestination is still set here, because only the form and lines are reset on
            // success.
            StatusMessage =
                $"Sent {(result.Count == 1 ? "1 product" : $"{result.Count} products")} to {SelectedDestination?.Name}.";
            await LoadAsync(CancellationToken.None).ConfigureAwait(true);
            return result with { Record = record };
        }
        finally
        {
            IsBusy = false;
        }
    }

    private async Task RefreshResultsAsync()
    {
        var shopUuid = ShopUuid;
        if (string.IsNullOrEmpty(shopUuid))
        {
            return;
        }

        var term = SearchTerm;
        IReadOnlyList<ProductSummary> products;
        if (string.IsNullOrWhiteSpace(term))
        {
            // An empty or whitespace term browses the first BrowseLimit products instead of
            // searching.
            products = await _search.ListAsync(shopUuid, 0, BrowseLimit).ConfigureAwait(true);
        }
        else
        {
            var result = await _search.SearchAsync(shopUuid, term, 30, CancellationToken.None).ConfigureAwait(true);
            // The search term may have changed while the search ran; a newer call owns the
            // results, so a stale reply is dropped rather than overwriting them.
            if (term != SearchTerm)
            {
                return;
            }

            // An exact barcode scan adds the product straight to the form and clears the box,
            // which fires another refresh that lists the browse results.
            if (result.Kind == ProductMatchKind.ExactBarcode)
            {
                AddLine(result.Matches[0]);
                SearchTerm = string.Empty;
                return;
            }

            products = result.Matches;
        }

        SearchResults.Clear();
        // Results are filtered to stock-tracked products so services never appear in the picker,
        // even though AddLine also guards against them.
        foreach (var product in products.Where(product => product.TracksStock))
        {
            SearchResults.Add(product);
        }
    }

    /// <summary>
    /// Fire-and-forget: each keystroke starts a refresh, and the stale-term check above discards
    /// replies that arrive out of order.
    /// </summary>
    partial void OnSearchTermChanged(string value) => _ = RefreshResultsAsync();
}
