using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Records;
using Ixvinix.Application.Reports;
using Ixvinix.Application.Returns;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The cashier's screen for recording returns and refunds: a searchable history of what was returned and
/// why, and a form to take a new return — catalogue lines, a refund that defaults to the sum of the lines
/// but can be typed in, a note of why, and how the money goes back. Lines are added at today's price.
/// </summary>
public sealed partial class ReturnsViewModel : ObservableObject, IDisposable
{
    /// <summary>The reason entry that lets the cashier type their own.</summary>
    public const string OtherReason = "Something else…";

    private const int PageSize = 50;

    private static readonly TimeSpan SearchDebounce = TimeSpan.FromMilliseconds(120);

    /// <summary>The first page of catalogue products shown before the cashier types.</summary>
    private const int BrowseLimit = 60;

    private readonly IReturns _returns;
    private readonly ReturnHandler _handler;
    private readonly ICustomers _customers;
    private readonly IProductSearch _search;
    private readonly ISaleLookups _lookups;
    private readonly ReloadGate _reloads = new();

    /// <summary>The one live catalogue search; superseded ones are cancelled.</summary>
    private CancellationTokenSource? _pending;

    private readonly IReturnViews? _views;

    /// <summary>
    /// The bill for a row of the history, as the returns report stored it, and how the sale had been
    /// paid — for the detail the cashier reviews before the money goes back. Null when views
    /// aren't available (tests), or without a shop or a row.
    /// </summary>
    public Task<ReturnView?> ViewAsync(ReturnRow row) =>
        _views is { } views && ShopUuid is { Length: > 0 } shop && row is not null
            ? views.SaleReturnAsync(shop, row.Return.Uuid)
            : Task.FromResult<ReturnView?>(null);

    /// <summary>
    /// Builds the view model.
    /// </summary>
    /// <param name="returns">The return history.</param>
    /// <param name="handler">The write path for a new return.</param>
    /// <param name="customers">The local customer directory, for the record's customer.</param>
    /// <param name="search">The local catalogue, for taking a line.</param>
    /// <param name="lookups">The payment methods, for how the refund is paid.</param>
    /// <param name="views">A returned sale's bill and how it had been paid, for checking it before reversing it; null in tests.</param>
    public ReturnsViewModel(
        IReturns returns,
        ReturnHandler handler,
        ICustomers customers,
        IProductSearch search,
        ISaleLookups lookups,
        IReturnViews? views = null)
    {
        _views = views;
        _returns = returns;
        _handler = handler;
        _customers = customers;
        _search = search;
        _lookups = lookups;

        // Adding or removing lines refreshes HasLines and the total; edits inside a line arrive
        // through OnLineChanged.
        Lines.CollectionChanged += (_, _) =>
        {
            OnPropertyChanged(nameof(HasLines));
            RecalculateTotal();
        };
    }

    /// <summary>The shop being worked in.</summary>
    public string? ShopUuid { get; set; }

    /// <summary>The signed-in user, attributed on anything written locally.</summary>
    public int UserId { get; set; }

    /// <summary>Raised after a return is recorded or cancelled, so the sales history can re-aggregate.</summary>
    public event EventHandler? Changed;

    /// <summary>The return rows for the current filter, oldest-loaded page first.</summary>
    public ObservableCollection<ReturnRow> Rows { get; } = new();

    /// <summary>The form's lines.</summary>
    public ObservableCollection<ReturnLineEditor> Lines { get; } = new();

    /// <summary>Customers to attach to the return; the walk-in is the default.</summary>
    public ObservableCollection<CustomerRecord> Customers { get; } = new();

    /// <summary>The methods the refund can be paid by.</summary>
    public ObservableCollection<string> PaymentMethods { get; } = new();

    /// <summary>The products matching the search box.</summary>
    public ObservableCollection<ProductSummary> SearchResults { get; } = new();

    /// <summary>The reason choices: the known ones, then the self-typed option.</summary>
    public IReadOnlyList<string> Reasons { get; } = [.. ReturnReasons.Known, OtherReason];

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsListShown))]
    private bool _isFormOpen;

    /// <summary>Whether the history is showing — the form occupies the page otherwise.</summary>
    public bool IsListShown => !IsFormOpen;

    /// <summary>Whether the form has any lines yet.</summary>
    public bool HasLines => Lines.Count > 0;

    [ObservableProperty]
    private string _searchTerm = string.Empty;

    /// <summary>The customer this return is against; the walk-in by default.</summary>
    [ObservableProperty]
    private CustomerRecord? _selectedCustomer;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsOtherReason))]
    private string? _selectedReason;

    [ObservableProperty]
    private string _otherReasonText = string.Empty;

    [ObservableProperty]
    private string? _selectedPaymentMethod;

    /// <summary>What the lines add up to as currently entered.</summary>
    [ObservableProperty]
    private decimal _linesTotal;

    /// <summary>The refund, as typed; blank means the sum of the lines.</summary>
    [ObservableProperty]
    private string _refundText = string.Empty;

    /// <summary>A save failure, shown inline on the form.</summary>
    [ObservableProperty]
    private string? _formError;

    /// <summary>True while the form is being saved.</summary>
    [ObservableProperty]
    private bool _isBusy;

    [ObservableProperty]
    private string? _statusMessage;

    [ObservableProperty]
    private string _countText = string.Empty;

    [ObservableProperty]
    private bool _hasMore;

    /// <summary>Whether the cashier chose to type their own reason.</summary>
    public bool IsOtherReason => SelectedReason == OtherReason;

    // The filter above the list.

    /// <summary>What the cashier typed into the returns search; blank shows them all.</summary>
    [ObservableProperty]
    private string _listSearch = string.Empty;

    /// <summary>The period the cashier chose, by its stored name; "This month" by default.</summary>
    [ObservableProperty]
    private string _listPeriod = "This month";

    /// <summary>The status filter; "All" shows credited and cancelled alike.</summary>
    [ObservableProperty]
    private string _listStatus = "All";

    /// <summary>The order of the list; "Newest first" by default.</summary>
    [ObservableProperty]
    private string _listSort = "Newest first";

    /// <summary>"Refunded · This month" — what the period's total is, spelled out.</summary>
    [ObservableProperty]
    private string _summaryLabel = string.Empty;

    /// <summary>The refunds in the chosen period, at the top of the screen.</summary>
    [ObservableProperty]
    private string _summaryTotal = "—";

    /// <summary>How the period compares to the one before it.</summary>
    [ObservableProperty]
    private string _summaryChange = string.Empty;

    private ReturnFilter Filter(DateTimeOffset? from, DateTimeOffset? to) =>
        ReturnsFilters.Build(from, to, ListSearch, ListStatus, ListSort);

    /// <summary>Loads the first page of returns, then the form's lookups.</summary>
    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => _reloads.RunAsync(async () =>
    {
        // Nothing loads until a shop is set; the list keeps whatever it showed before.
        if (string.IsNullOrEmpty(ShopUuid))
        {
            return;
        }

        var period = ReturnsFilters.PeriodOf(ListPeriod);
        var (from, to) = ReportPeriods.Resolve(period, DateTimeOffset.Now);

        // The first page always starts at offset 0 and replaces the rows already shown.
        var page = await _returns.PageAsync(ShopUuid, 0, PageSize, Filter(from, to), cancellationToken)
            .ConfigureAwait(true);
        Rows.Clear();
        foreach (var entry in page.Entries)
        {
            Rows.Add(new ReturnRow(entry));
        }

        // More pages remain while fewer rows are shown than the filter's total count.
        HasMore = Rows.Count < page.TotalCount;
        CountText = page.TotalCount == 1
            ? "1 return"
            : page.TotalCount.ToString(CultureInfo.InvariantCulture) + " returns";
        // Shown only for an empty result; any other load clears a previous message.
        StatusMessage = page.TotalCount == 0 ? Strings.T("No returns match.") : null;

        SummaryLabel = Strings.T("Refunded · {0}", Strings.T(ListPeriod));
        SummaryTotal = Format.Currency(page.TotalRefund);
        SummaryChange = string.Empty;
        // Some periods have no previous one; the change line then stays blank.
        if (ReportPeriods.Previous(period, DateTimeOffset.Now) is (var previousFrom, var previousTo))
        {
            // Only the previous period's refund total is needed, so a page of one row is enough to
            // read it.
            var previous = await _returns.PageAsync(ShopUuid, 0, 1, Filter(previousFrom, previousTo), cancellationToken)
                .ConfigureAwait(true);
            SummaryChange = DashboardViewModel.Change(
                page.TotalRefund, previous.TotalRefund, Strings.T(ReportPeriods.PreviousName(period)));
        }

        // The customers and payment methods are loaded after the history, so the form's pickers
        // are refreshed on every reload.
        await LoadFormLookupsAsync(ShopUuid, cancellationToken).ConfigureAwait(true);
    });

    /// <summary>Loads the page after the last one shown.</summary>
    [RelayCommand]
    public async Task LoadMoreAsync()
    {
        if (string.IsNullOrEmpty(ShopUuid) || !HasMore)
        {
            return;
        }

        var (from, to) = ReportPeriods.Resolve(ReturnsFilters.PeriodOf(ListPeriod), DateTimeOffset.Now);
        // The offset is the number of rows already shown: after two full pages it asks from row
        // 100. The period is resolved again from now, so it can roll over between pages.
        var page = await _returns.PageAsync(
                ShopUuid, Rows.Count, PageSize, Filter(from, to), CancellationToken.None)
            .ConfigureAwait(true);
        foreach (var entry in page.Entries)
        {
            Rows.Add(new ReturnRow(entry));
        }

        // An empty page also stops paging, even when the rows shown are still fewer than the total
        // it reports, so a shrinking history can't keep offering "more" forever.
        HasMore = page.Entries.Count > 0 && Rows.Count < page.TotalCount;
    }

    /// <summary>Opens a blank return, against the walk-in, paid by cash where there's such a method.</summary>
    [RelayCommand]
    public async Task BeginReturnAsync()
    {
        ClearLines();
        SearchTerm = string.Empty;
        RefundText = string.Empty;
        OtherReasonText = string.Empty;
        SelectedReason = null;
        FormError = null;
        // Falls back to the first customer when there's no walk-in, and to none when the list is
        // empty.
        SelectedCustomer = Customers.FirstOrDefault(customer => customer.IsWalkIn) ?? Customers.FirstOrDefault();
        // Any method whose name contains "cash" in any case is picked, so "Cash" and "Petty cash"
        // both qualify; otherwise the first method.
        SelectedPaymentMethod =
            PaymentMethods.FirstOrDefault(method => method.Contains("cash", StringComparison.OrdinalIgnoreCase))
            ?? PaymentMethods.FirstOrDefault();
        IsFormOpen = true;
        // Runs after the reset so the total reads zero even when no line change fired.
        RecalculateTotal();

        // Browsing isn't tied to a token here, so closing the form doesn't stop it.
        await LoadBrowseAsync(CancellationToken.None).ConfigureAwait(true);
    }

    /// <summary>Closes the form without saving.</summary>
    [RelayCommand]
    public void CancelForm()
    {
        IsFormOpen = false;
        ClearLines();
    }

    /// <summary>
    /// Adds a product to the form at its retail price, or one more of it when it's already there.
    /// </summary>
    public void AddLine(ProductSummary product)
    {
        if (product is null)
        {
            return;
        }

        // Products are matched by uuid, so taking the same product again raises its quantity
        // instead of adding a second line.
        var existing = Lines.FirstOrDefault(line => line.Product.Uuid == product.Uuid);
        if (existing is not null)
        {
            existing.AddOne();
            return;
        }

        // The unit refund starts at today's retail price as editable text; the cashier can change
        // it per line.
        var line = new ReturnLineEditor { Product = product, UnitRefundText = PurchaseLineEditor.Text(product.RetailPrice) };
        // Each line is watched so quantity or price edits update the total; RemoveLine and
        // ClearLines unhook it again.
        line.PropertyChanged += OnLineChanged;
        Lines.Add(line);

        // Clearing the search brings the catalogue back to its browsing view, ready for the next product.
        if (!string.IsNullOrEmpty(SearchTerm))
        {
            SearchTerm = string.Empty;
        }
    }

    /// <summary>Takes a line off the form.</summary>
    [RelayCommand]
    public void RemoveLine(ReturnLineEditor line)
    {
        if (line is null)
        {
            return;
        }

        // Unhooked before removal so a removed line no longer drives the total.
        line.PropertyChanged -= OnLineChanged;
        Lines.Remove(line);
    }

    /// <summary>Records the return as typed: the lines to credit, the money to refund, and why.</summary>
    [RelayCommand]
    public async Task SaveReturnAsync()
    {
        FormError = null;
        if (string.IsNullOrEmpty(ShopUuid))
        {
            FormError = "No shop is selected.";
            return;
        }

        // "Something else…" is a prompt, not a reason: the cashier's own words are the reason.
        var reason = SelectedReason == OtherReason ? OtherReasonText : SelectedReason;

        IsBusy = true;
        try
        {
            var customer = SelectedCustomer;
            var request = new ReturnRequest
            {
                ShopUuid = ShopUuid,
                UserId = UserId,
                CustomerUuid = customer is { IsWalkIn: false } ? customer.Uuid : null,
                Lines =
                [
                    .. Lines.Select(line => new ReturnLine
                    {
                        ProductUuid = line.Product.Uuid,
                        ProductName = line.Product.Name,
                        Quantity = line.Quantity,
                        UnitRefund = line.UnitRefund,
                        DecimalAllowed = line.Product.DecimalAllowed,
                    })
                ],

                // A refund untouched by the cashier is omitted, so the store defaults it to the lines'.
                TotalRefund = RefundText.Trim().Length == 0 ? null : PurchaseLineEditor.Parse(RefundText),
                PaymentMethodName = SelectedPaymentMethod ?? string.Empty,
                Reason = reason,
            };

            var result = await _handler.HandleAsync(request, CancellationToken.None).ConfigureAwait(true);
            if (!result.Succeeded)
            {
                FormError = result.Error;
                return;
            }

            IsFormOpen = false;
            ClearLines();
            // The reload runs before the message is set, because LoadAsync sets or clears
            // StatusMessage and would otherwise overwrite it.
            await LoadAsync(CancellationToken.None).ConfigureAwait(true);
            StatusMessage = Strings.T("Return recorded. {0} refunded.", Format.Money(result.TotalRefund));
            Changed?.Invoke(this, EventArgs.Empty);
        }
        finally
        {
            // The busy flag is cleared on every exit, including a failed save or an exception.
            IsBusy = false;
        }
    }

    /// <summary>
    /// Cancels a return from the history: the stock that came back in goes out again, the refund is
    /// reversed, and the sales beside it go back to what they grossed. Fenced by the edit window for
    /// returns whose day has passed.
    /// </summary>
    /// <returns>True when cancelled; false when the edit window or the database refused it.</returns>
    public async Task<bool> CancelReturnAsync(ReturnRow row, string reason)
    {
        ArgumentNullException.ThrowIfNull(row);
        // The edit window is checked before anything else, so a closed window reports why even
        // when no shop is set.
        if (!row.CanCancel)
        {
            StatusMessage = EditWindow.ClosedMessage(
                row.Return.At, DateTimeOffset.Now, Access.Current, "EDIT_RETURN_AFTER_DAY_PASSED");
            return false;
        }

        if (string.IsNullOrEmpty(ShopUuid))
        {
            return false;
        }

        var result = await _returns.CancelAsync(ShopUuid, row.Return.Uuid, reason)
            .ConfigureAwait(true);
        if (!result.Succeeded)
        {
            StatusMessage = result.Error;
            return false;
        }

        // Reloaded first for the same reason: the status line written by LoadAsync would replace
        // this message.
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        StatusMessage = "Return cancelled.";
        Changed?.Invoke(this, EventArgs.Empty);
        return true;
    }

    /// <summary>
    /// Searches the catalogue: browses the first products when the box is empty, searches as it's
    /// typed otherwise, and adds a line on an exact hit.
    /// </summary>
    public async Task SearchAsync()
    {
        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop))
        {
            return;
        }

        // The new source is stored, and its token taken, before the old one is awaited, so a
        // search started meanwhile cancels this one rather than the stale one, and this one never
        // runs on the newer search's token.
        var previous = _pending;
        _pending = new CancellationTokenSource();
        var token = _pending.Token;
        if (previous is not null)
        {
            await previous.CancelAsync().ConfigureAwait(true);
            previous.Dispose();
        }

        try
        {
            // Waits 120 ms first, so each keystroke cancels the one before and only the last pause
            // reaches the catalogue.
            await Task.Delay(SearchDebounce, token).ConfigureAwait(true);

            // Whitespace counts as empty and brings back the browsing list.
            if (string.IsNullOrWhiteSpace(SearchTerm))
            {
                await LoadBrowseAsync(token).ConfigureAwait(true);
                return;
            }

            // At most 30 matches are shown for a typed term.
            var result = await _search.SearchAsync(shop, SearchTerm, 30, token).ConfigureAwait(true);
            if (result.Kind == ProductMatchKind.ExactBarcode)
            {
                // An exact hit becomes a line straight away; AddLine then clears the term, which
                // starts a new search that shows the browsing list.
                AddLine(result.Matches[0]);
                return;
            }

            SearchResults.Clear();
            foreach (var product in result.Matches)
            {
                SearchResults.Add(product);
            }
        }
        catch (OperationCanceledException)
        {
            // A newer keystroke took over; it will populate the list.
        }
    }

    /// <summary>Stops any search still in flight.</summary>
    public void Dispose()
    {
        // Cancelled before disposal so a search still waiting on the delay ends with a
        // cancellation.
        _pending?.Cancel();
        _pending?.Dispose();
        _pending = null;
        // Unhooks the line handlers so the lines no longer call back into this view model.
        ClearLines();
    }

    /// <summary>The first catalogue products, to take a line at a glance before any typing.</summary>
    private async Task LoadBrowseAsync(CancellationToken cancellationToken)
    {
        // Browsing never overwrites results for a term the cashier has typed.
        if (string.IsNullOrEmpty(ShopUuid) || !string.IsNullOrWhiteSpace(SearchTerm))
        {
            return;
        }

        var products = await _search.ListAsync(ShopUuid, 0, BrowseLimit, cancellationToken: cancellationToken)
            .ConfigureAwait(true);
        SearchResults.Clear();
        foreach (var product in products)
        {
            SearchResults.Add(product);
        }
    }

    private async Task LoadFormLookupsAsync(string shop, CancellationToken cancellationToken)
    {
        var customers = await _customers.ListAsync(shop, cancellationToken).ConfigureAwait(true);
        Customers.Clear();
        foreach (var customer in customers)
        {
            Customers.Add(customer);
        }

        var methods = await _lookups.PaymentMethodsAsync(shop, cancellationToken).ConfigureAwait(true);
        PaymentMethods.Clear();
        foreach (var method in methods)
        {
            PaymentMethods.Add(method.Name);
        }

        // Without this the payment picker would be empty and the refund couldn't name how it was
        // paid.
        if (PaymentMethods.Count == 0)
        {
            // A shop's methods arrive by sync; on a fresh machine they can still be empty.
            PaymentMethods.Add("Cash");
        }
    }

    private void ClearLines()
    {
        foreach (var line in Lines)
        {
            line.PropertyChanged -= OnLineChanged;
        }

        Lines.Clear();
    }

    private void OnLineChanged(object? sender, PropertyChangedEventArgs e) => RecalculateTotal();

    /// <summary>
    /// The total sums each line's refund; with no lines it is zero.
    /// </summary>
    private void RecalculateTotal() => LinesTotal = Lines.Sum(line => line.Refund);

    partial void OnSearchTermChanged(string value) => _ = SearchAsync();

    /// <summary>
    /// Every filter change reloads from the first page; each reload runs through the reload gate.
    /// </summary>
    partial void OnListSearchChanged(string value) => _ = LoadAsync(CancellationToken.None);
    partial void OnListPeriodChanged(string value) => _ = LoadAsync(CancellationToken.None);
    partial void OnListStatusChanged(string value) => _ = LoadAsync(CancellationToken.None);
    partial void OnListSortChanged(string value) => _ = LoadAsync(CancellationToken.None);
}
