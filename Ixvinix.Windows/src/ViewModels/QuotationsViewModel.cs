/*
 * Keeps three lists in step with the quotation, customer and product services: the saved
 * quotations, the customer roster, and the lines of the draft being edited. Loading first expires
 * lapsed quotations, then reloads the rows and the customers. Opening the form resets the draft,
 * fills it from a chosen quotation or from defaults, then shows product results; typing in the
 * search box re-runs the search, and an exact barcode match adds a line at once. Draft lines must
 * be attached through Add and detached through RemoveLine or ClearLines, so that each edit
 * recomputes the goods total. Saving, status changes, deletion and ring-up each reload the list
 * afterwards.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Quotations;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The quotations screen: the shop's saved quotations, and drafting new ones.
///
/// Nothing here changes stock — a quotation is plain data until it is sold,
/// which is
/// why <b>Ring up</b> loads it into <see cref="SellViewModel"/> rather than selling it.
/// </summary>
public sealed partial class QuotationsViewModel : ObservableObject, IDisposable
{
    /// <summary>
    /// Number of products shown when the search box is blank; a typed search asks for 30 instead.
    /// </summary>
    private const int BrowseLimit = 60;

    private readonly IQuotations _quotations;
    private readonly ICustomers _customers;
    private readonly IProductSearch _search;
    private readonly IClock _clock;
    /// <summary>
    /// Every list reload runs through this gate, via LoadAsync.
    /// </summary>
    private readonly ReloadGate _reloads = new();

    /// <summary>Every quotation the shop has.</summary>
    public ObservableCollection<QuoteRow> Rows { get; } = new();

    /// <summary>The draft's lines.</summary>
    public ObservableCollection<QuoteLineEditor> Lines { get; } = new();

    /// <summary>The customers a draft can be for.</summary>
    public ObservableCollection<CustomerRecord> Customers { get; } = new();

    /// <summary>Products matching the draft's search, or the first of them.</summary>
    public ObservableCollection<ProductSummary> SearchResults { get; } = new();

    public QuotationsViewModel(IQuotations quotations, ICustomers customers, IProductSearch search, IClock clock)
    {
        _quotations = quotations;
        _customers = customers;
        _search = search;
        _clock = clock;

        // Adding, removing or clearing lines refreshes HasLines and the goods total; edits inside
        // a line are caught separately by OnLineChanged.
        Lines.CollectionChanged += (_, _) =>
        {
            OnPropertyChanged(nameof(HasLines));
            RecalculateTotal();
        };
    }

    /// <summary>The signed-in shop's UUID.</summary>
    public string? ShopUuid { get; set; }

    /// <summary>
    /// Raised when a quotation is rung up — the view hands the lines and the discount to
    /// <see cref="SellViewModel"/> and switches to New Sale.
    /// </summary>
    public event EventHandler<(IReadOnlyList<QuoteLine> Lines, string? CustomerUuid, decimal Discount)>? RingUpRequested;

    [ObservableProperty] private string? statusMessage;
    [ObservableProperty] private string countText = string.Empty;

    [NotifyPropertyChangedFor(nameof(IsListShown))]
    [ObservableProperty]
    private bool isFormOpen;

    public bool IsListShown
    {
        get
        {
            return !IsFormOpen;
        }
    }
    public bool HasLines
    {
        get
        {
            return Lines.Count > 0;
        }
    }

    [ObservableProperty] private string formTitle = "New quotation";
    [ObservableProperty] private string searchTerm = string.Empty;
    [ObservableProperty] private CustomerRecord? selectedCustomer;

    [NotifyPropertyChangedFor(nameof(TotalText))]
    [ObservableProperty]
    private string discountText = string.Empty;

    [ObservableProperty] private DateTimeOffset? validUntil;

    [ObservableProperty] private string note = string.Empty;

    [NotifyPropertyChangedFor(nameof(TotalText))]
    [ObservableProperty]
    private decimal goodsTotal;

    public string TotalText
    {
        get
        {
            // Goods total minus the parsed discount, floored at zero: goods 100 with discount
            // "120" shows 0, not -20.
            return Format.Money(Math.Max(0m, GoodsTotal - PurchaseLineEditor.Parse(DiscountText)));
        }
    }

    [ObservableProperty] private string? formError;
    [ObservableProperty] private bool isBusy;

    /// <summary>The quotation being edited, or <c>null</c> for a new one.</summary>
    private string? EditingUuid { get; set; }

    /// <summary>Expire lapsed quotations, then load the list and the customer roster.</summary>
    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) =>
        _reloads.RunAsync(async () =>
        {
            // With no signed-in shop nothing loads, and the lists keep their current contents.
            if (ShopUuid is not { Length: > 0 } shop)
            {
                return;
            }

            // Expiry runs before listing so the rows already carry the new statuses; the cut-off
            // is the clock's local calendar day.
            var expired = await _quotations.ExpireLapsedAsync(
                shop, DateOnly.FromDateTime(_clock.Now.LocalDateTime), cancellationToken).ConfigureAwait(true);
            var quotations = await _quotations.ListAsync(shop, cancellationToken).ConfigureAwait(true);

            Rows.Clear();
            foreach (var quotation in quotations)
            {
                Rows.Add(new QuoteRow(quotation));
            }

            CountText = quotations.Count == 1 ? "1 quotation" : string.Create(CultureInfo.InvariantCulture, $"{quotations.Count} quotations");
            // The expiry message wins over the empty-list message; when neither applies,
            // StatusMessage keeps its previous value.
            if (expired > 0)
            {
                StatusMessage = expired == 1
                    ? "1 quotation passed its date and was marked expired."
                    : Ixvinix.Windows.Localization.Strings.T("{0} quotations passed their date and were marked expired.", expired);
            }
            else if (quotations.Count == 0)
            {
                StatusMessage = "No quotations yet.";
            }

            // The roster reloads only after both quotation calls have finished.
            var customers = await _customers.ListAsync(shop, cancellationToken).ConfigureAwait(true);
            Customers.Clear();
            foreach (var customer in customers)
            {
                Customers.Add(customer);
            }
        });

    /// <summary>Start a new quotation.</summary>
    [RelayCommand]
    public Task BeginQuoteAsync() => OpenFormAsync(null);

    /// <summary>Reopen a quotation for editing.</summary>
    public async Task EditAsync(QuoteRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        await OpenFormAsync(row).ConfigureAwait(true);
    }

    [RelayCommand]
    public void CancelForm()
    {
        // Only the lines are discarded here; the other form fields keep their values until
        // OpenFormAsync resets them.
        IsFormOpen = false;
        ClearLines();
    }

    /// <summary>Add a product to the draft — quantity 1, at its retail price.</summary>
    public void AddLine(ProductSummary product)
    {
        if (product is null)
        {
            return;
        }

        // A product already in the draft is matched by UUID and bumped by one, rather than added
        // as a second line.
        var existing = Lines.FirstOrDefault(line => line.Product.Uuid == product.Uuid);
        if (existing is not null)
        {
            existing.AddOne();
            return;
        }

        // Goes through Add so that edits to the new line update the total.
        Add(new QuoteLineEditor
        {
            Product = product,
            UnitPriceText = PurchaseLineEditor.Text(product.RetailPrice),
        });
    }

    [RelayCommand]
    public void RemoveLine(QuoteLineEditor? line)
    {
        if (line is null)
        {
            return;
        }

        // Detach first, so the removed editor no longer recomputes the total.
        line.PropertyChanged -= OnLineChanged;
        Lines.Remove(line);
    }

    [RelayCommand]
    public async Task SaveAsync()
    {
        FormError = null;
        if (ShopUuid is not { Length: > 0 } shop)
        {
            return;
        }

        IsBusy = true;
        try
        {
            // A walk-in customer is saved as no customer, and only the date part of ValidUntil is
            // kept.
            var draft = new QuoteDraft
            {
                ShopUuid = shop,
                Uuid = EditingUuid,
                CustomerUuid = SelectedCustomer is { IsWalkIn: false } customer ? customer.Uuid : null,
                Lines = Lines.Select(line => line.ToLine()).ToList(),
                Discount = PurchaseLineEditor.Parse(DiscountText),
                ValidUntil = ValidUntil is { } until ? DateOnly.FromDateTime(until.Date) : null,
                Note = Note,
            };

            var result = await _quotations.SaveAsync(draft).ConfigureAwait(true);
            // On failure the form stays open with its lines intact, so the user can correct it and
            // save again.
            if (!result.Succeeded)
            {
                FormError = result.Error;
                return;
            }

            // EditingUuid was set when the form opened, so null here means the quotation was
            // created rather than updated.
            var isNew = EditingUuid is null;
            IsFormOpen = false;
            ClearLines();
            // The reload may set its own status message; the line after it overwrites that message
            // with the save result.
            await LoadAsync(CancellationToken.None).ConfigureAwait(true);
            StatusMessage = isNew ? "Quotation saved." : "Quotation written.";
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>Move a quotation within its lifecycle.</summary>
    public Task SetStatusAsync(QuoteRow row, string status) =>
        Act(row, shop => _quotations.SetStatusAsync(shop, row.Quote.Uuid, status), Ixvinix.Windows.Localization.Strings.T("Marked {0}.", QuoteStatuses.Label(status).ToLowerInvariant()));

    /// <summary>Delete a quotation.</summary>
    public Task DeleteAsync(QuoteRow row) =>
        Act(row, shop => _quotations.DeleteAsync(shop, row.Quote.Uuid), "Quotation deleted.");

    /// <summary>
    /// Load a quotation into <see cref="SellViewModel"/> to sell it, and accept
    /// it — a customer walking in to buy is that quote being taken.
    /// </summary>
    public async Task RingUpAsync(QuoteRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        if (ShopUuid is not { Length: > 0 } shop)
        {
            return;
        }

        // Lines are fetched before the status changes, so a quotation with no lines is neither
        // accepted nor handed to the sale.
        var lines = await _quotations.LinesAsync(shop, row.Quote.Uuid).ConfigureAwait(true);
        if (lines.Count == 0)
        {
            StatusMessage = "This quotation has no products left to sell.";
            return;
        }

        // The quotation is accepted before the event is raised; if that step fails, nothing is
        // sent to the sale.
        var result = await _quotations.SetStatusAsync(shop, row.Quote.Uuid, "accepted").ConfigureAwait(true);
        if (!result.Succeeded)
        {
            StatusMessage = result.Error;
            return;
        }

        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        StatusMessage = Ixvinix.Windows.Localization.Strings.T("{0} accepted and loaded into New Sale.", row.Reference);
        // Carries the lines fetched above, together with the customer and discount from the row as
        // it was passed in, not from the reloaded list.
        RingUpRequested?.Invoke(this, (lines, row.Quote.CustomerUuid, row.Quote.Discount));
    }

    public void Dispose()
    {
        // Disposal only detaches the line handlers and empties the draft.
        ClearLines();
    }

    private async Task Act(QuoteRow row, Func<string, Task<QuoteResult>> action, string done)
    {
        ArgumentNullException.ThrowIfNull(row);
        if (ShopUuid is not { Length: > 0 } shop)
        {
            return;
        }

        // The list reloads whether or not the action succeeded; on success the message is prefixed
        // with the quotation's reference, otherwise the service's error is shown.
        var result = await action(shop).ConfigureAwait(true);
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        StatusMessage = result.Succeeded ? $"{row.Reference}: {done}" : result.Error;
    }

    private async Task OpenFormAsync(QuoteRow? row)
    {
        // Reset first, so lines and errors from a previous draft never carry over into this one.
        ClearLines();
        FormError = null;
        SearchTerm = string.Empty;
        StatusMessage = null;

        EditingUuid = row?.Quote.Uuid;
        FormTitle = row is null ? "New quotation" : Ixvinix.Windows.Localization.Strings.T("Edit {0}", row.Reference);
        // A zero or negative discount leaves the box empty.
        DiscountText = row is { Quote.Discount: > 0 } ? PurchaseLineEditor.Text(row.Quote.Discount) : string.Empty;
        Note = row?.Quote.Note ?? string.Empty;
        // A new quotation defaults to 14 days from today's local date, while an edited quotation
        // that had no date stays without one.
        ValidUntil = row is null
            ? _clock.Now.LocalDateTime.Date.AddDays(14)
            : row.Quote.ValidUntil is { } until
                ? new DateTimeOffset(until.ToDateTime(TimeOnly.MinValue))
                : (DateTimeOffset?)null;

        // Falls back from the quotation's customer to the walk-in customer, then to the first
        // customer, and to null when the roster is empty; for a new quote the first lookup
        // compares against a null customer UUID.
        SelectedCustomer = Customers.FirstOrDefault(customer => customer.Uuid == row?.Quote.CustomerUuid)
            ?? Customers.FirstOrDefault(customer => customer.IsWalkIn)
            ?? Customers.FirstOrDefault();

        // The saved lines are loaded only when a shop is signed in; otherwise an edited quote
        // opens with no lines.
        if (row is not null && ShopUuid is { Length: > 0 } shop)
        {
            foreach (var line in await _quotations.LinesAsync(shop, row.Quote.Uuid).ConfigureAwait(true))
            {
                Add(new QuoteLineEditor
                {
                    Product = ToProduct(line),
                    QuantityText = PurchaseLineEditor.Text(line.Quantity),
                    UnitPriceText = PurchaseLineEditor.Text(line.UnitPrice),
                });
            }
        }

        // The form must be open before refreshing, because RefreshResultsAsync does nothing while
        // the form is closed.
        IsFormOpen = true;
        await RefreshResultsAsync().ConfigureAwait(true);
    }

    /// <summary>A product as the catalogue names it, rebuilt from a quote line.</summary>
    public static ProductSummary ToProduct(QuoteLine line)
    {
        ArgumentNullException.ThrowIfNull(line);

        return new ProductSummary
        {
            Uuid = line.ProductUuid,
            Name = line.ProductName,
            RetailPrice = line.RetailPrice,
            Stock = line.Stock,
            DecimalAllowed = line.DecimalAllowed,
            UnitSymbol = line.UnitSymbol,
        };
    }

    /// <summary>
    /// Every draft line must be attached here, or its edits will not update GoodsTotal.
    /// </summary>
    private void Add(QuoteLineEditor line)
    {
        line.PropertyChanged += OnLineChanged;
        Lines.Add(line);
    }

    private void ClearLines()
    {
        foreach (var line in Lines)
        {
            line.PropertyChanged -= OnLineChanged;
        }

        Lines.Clear();
    }

    private void OnLineChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) => RecalculateTotal();

    private void RecalculateTotal()
    {
        // The goods total is the sum of each line's LineTotal, with no discount applied.
        GoodsTotal = Lines.Sum(line => line.LineTotal);
    }

    private async Task RefreshResultsAsync()
    {
        // Searches run only while the form is open and a shop is signed in.
        if (ShopUuid is not { Length: > 0 } shop || !IsFormOpen)
        {
            return;
        }

        var text = SearchTerm;
        IReadOnlyList<ProductSummary> matches;
        if (string.IsNullOrWhiteSpace(text))
        {
            matches = await _search.ListAsync(shop, offset: 0, limit: BrowseLimit).ConfigureAwait(true);
        }
        else
        {
            var result = await _search.SearchAsync(shop, text, 30).ConfigureAwait(true);
            // If the term changed during the await, these results are stale and are dropped; the
            // change that caused it has already started its own refresh.
            if (text != SearchTerm)
            {
                return;
            }

            // An exact barcode match goes straight into the draft, and clearing the box triggers a
            // fresh browse listing.
            if (result.Kind == ProductMatchKind.ExactBarcode)
            {
                AddLine(result.Matches[0]);
                SearchTerm = string.Empty;
                return;
            }

            matches = result.Matches;
        }

        SearchResults.Clear();
        foreach (var match in matches)
        {
            SearchResults.Add(match);
        }
    }

    /// <summary>
    /// The refresh is started without being awaited, so overlapping searches can run; the stale
    /// check above discards the older ones.
    /// </summary>
    partial void OnSearchTermChanged(string value) => _ = RefreshResultsAsync();
}
