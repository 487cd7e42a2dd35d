using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Purchasing;
using Ixvinix.Application.Reports;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.Localization;
using static Ixvinix.Windows.Localization.Strings;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// Records what was bought from suppliers and keeps the history – adding stock with its selling
/// prices, and what each purchase cost and what is still owed.
/// </summary>
public sealed partial class PurchasesViewModel : ObservableObject, IDisposable
{
    private const int PageSize = 50;
    private const int BrowseLimit = 60;

    private readonly IPurchases _purchases;
    private readonly RecordPurchaseHandler _handler;
    private readonly ISuppliers _suppliers;
    private readonly IProductSearch _search;
    private readonly ISaleLookups _lookups;
    private readonly ReloadGate _reloads = new();

    public PurchasesViewModel(
        IPurchases purchases,
        RecordPurchaseHandler handler,
        ISuppliers suppliers,
        IProductSearch search,
        ISaleLookups lookups)
    {
        _purchases = purchases;
        _handler = handler;
        _suppliers = suppliers;
        _search = search;
        _lookups = lookups;
        // Adding or removing a line changes both whether lines exist and the totals.
        Lines.CollectionChanged += (_, _) =>
        {
            OnPropertyChanged(nameof(HasLines));
            RecalculateTotals();
        };
    }

    /// <summary>The selected shop's UUID.</summary>
    public string? ShopUuid { get; set; }

    /// <summary>The selected shop's name.</summary>
    public string? ShopName { get; set; }

    /// <summary>The cashier doing the recording.</summary>
    public int UserId { get; set; }

    /// <summary>What the page currently shows.</summary>
    public ObservableCollection<PurchaseRow> Rows { get; } = [];

    /// <summary>What is being bought, in the form being filled.</summary>
    public ObservableCollection<PurchaseLineEditor> Lines { get; } = [];

    /// <summary>The suppliers this purchase can be recorded against.</summary>
    public ObservableCollection<SupplierRecord> Suppliers { get; } = [];

    /// <summary>How the purchase can be paid.</summary>
    public ObservableCollection<PaymentMethodOption> PaymentMethods { get; } = [];

    /// <summary>Taxes this purchase can include.</summary>
    public ObservableCollection<SellTaxChoice> Taxes { get; } = [];

    /// <summary>Products as the cashier types a name or a code.</summary>
    public ObservableCollection<ProductSummary> SearchResults { get; } = [];

    /// <summary>The windows of time the list can be cut down to.</summary>
    public static IReadOnlyList<string> Periods { get; } =
        ["Today", "Yesterday", "This week", "Last week", "This month", "Last month", "All time"];

    /// <summary>How far a purchase was paid.</summary>
    public static IReadOnlyList<string> PaidChoices { get; } =
        ["All", "Paid", "Partly paid", "Unpaid"];

    /// <summary>The list's own ordering choices.</summary>
    public static IReadOnlyList<string> SortChoices { get; } =
        ["Newest first", "Oldest first", "Highest amount", "Lowest amount"];

    /// <summary>The choice that lets every payment method through.</summary>
    public const string AllMethods = "All methods";

    /// <summary>The payment methods the list can be cut down to.</summary>
    public ObservableCollection<string> MethodChoices { get; } = [AllMethods];

    /// <summary>Which window of time the list and its summary cover.</summary>
    [ObservableProperty]
    private string listPeriod = "This month";

    /// <summary>How far the paying went.</summary>
    [ObservableProperty]
    private string listPaid = "All";

    /// <summary>Which payment method the list is cut down to.</summary>
    [ObservableProperty]
    private string listMethod = AllMethods;

    /// <summary>In what order the list comes.</summary>
    [ObservableProperty]
    private string listSort = "Newest first";

    /// <summary>Part of the supplier it came from, the products in it or how it was paid.</summary>
    [ObservableProperty]
    private string listSearch = string.Empty;

    /// <summary>"Bought · This week", or whatever window is being asked about.</summary>
    [ObservableProperty]
    private string summaryLabel = string.Empty;

    /// <summary>What was bought in the chosen window.</summary>
    [ObservableProperty]
    private string summaryTotal = "—";

    /// <summary>How the total compares with the window before, or empty when there is nothing to compare.</summary>
    [ObservableProperty]
    private string summaryChange = string.Empty;

    /// <summary>How much of that purchase amount the shop still owes its suppliers.</summary>
    [ObservableProperty]
    private string summaryOwed = string.Empty;

    /// <summary>"Average …" for the same purchases.</summary>
    [ObservableProperty]
    private string summaryAverage = string.Empty;

    [ObservableProperty]
    private string statusMessage = string.Empty;

    [ObservableProperty]
    private string countText = string.Empty;

    [ObservableProperty]
    private bool hasMore;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsListShown))]
    private bool isFormOpen;

    public bool IsListShown => !IsFormOpen;

    /// <summary>Set while an existing purchase is being corrected; null while recording a new one.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsEditing), nameof(IsRecording), nameof(SaveText))]
    private string? editingUuid;

    public bool IsEditing => EditingUuid != null;

    public bool IsRecording => EditingUuid == null;

    public string SaveText => IsEditing ? "Save changes" : "Record delivery";

    [ObservableProperty]
    private string formTitle = "Record a delivery";

    /// <summary>
    /// The tax the purchase being corrected recorded – used as the tax while editing, so the totals keep it.
    /// </summary>
    [ObservableProperty]
    private decimal recordedTax;

    public bool HasLines => Lines.Count > 0;

    [ObservableProperty]
    private string searchTerm = string.Empty;

    [ObservableProperty]
    private SupplierRecord? selectedSupplier;

    [ObservableProperty]
    private PaymentMethodOption? selectedPaymentMethod;

    /// <summary>What was paid upfront, as typed – blank counts as all of it, so nothing is left owed.</summary>
    [ObservableProperty]
    private string paidText = string.Empty;

    [ObservableProperty]
    private decimal subtotal;

    [ObservableProperty]
    private decimal taxAmount;

    [ObservableProperty]
    private decimal totalAmount;

    [ObservableProperty]
    private decimal amountOwed;

    /// <summary>The note above the save button about what is still owed.</summary>
    [ObservableProperty]
    private string? owedNotice;

    [ObservableProperty]
    private string? formError;

    [ObservableProperty]
    private bool isBusy;

    // Searching waits a moment so typing a name isn't a search per letter.
    private CancellationTokenSource? _pending;
    private static readonly TimeSpan SearchDebounce = TimeSpan.FromMilliseconds(120);

    /// <summary>
    /// Any label not listed here means all time.
    /// </summary>
    private static SalePeriod PeriodOf(string label) => label switch
    {
        "Today" => SalePeriod.Today,
        "Yesterday" => SalePeriod.Yesterday,
        "This week" => SalePeriod.ThisWeek,
        "Last week" => SalePeriod.LastWeek,
        "This month" => SalePeriod.ThisMonth,
        "Last month" => SalePeriod.LastMonth,
        _ => SalePeriod.All,
    };

    private PurchaseFilter Filter(string shop, DateTimeOffset? from, DateTimeOffset? to) => new()
    {
        ShopUuid = shop,
        From = from,
        To = to,
        SearchTerm = ListSearch,
        PaymentMethod = ListMethod == AllMethods ? null : ListMethod,
        Paid = ListPaid switch
        {
            "Paid" => PurchasePaid.Paid,
            "Partly paid" => PurchasePaid.Partial,
            "Unpaid" => PurchasePaid.Unpaid,
            _ => PurchasePaid.All,
        },
        Sort = ListSort switch
        {
            "Oldest first" => HistorySort.Oldest,
            "Highest amount" => HistorySort.Highest,
            "Lowest amount" => HistorySort.Lowest,
            _ => HistorySort.Newest,
        },
    };

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => _reloads.RunAsync(async () =>
    {
        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop))
        {
            return;
        }

        var (from, to) = ReportPeriods.Resolve(PeriodOf(ListPeriod), DateTimeOffset.Now, null, null);
        var page = await _purchases.PageAsync(Filter(shop, from, to), 0, PageSize, cancellationToken).ConfigureAwait(true);

        // The window's own takings, then the window just before it – so the card says whether the
        // shop is buying more this month than last, rather than just how much.
        SummaryLabel = T("Bought · {0}", T(ListPeriod));
        SummaryTotal = Format.Currency(page.TotalAmount);
        SummaryOwed = page.TotalOwed > 0
            ? T("{0} still owed to suppliers", Format.Money(page.TotalOwed))
            : T("Nothing owed to suppliers");
        // The average is the total divided by the count, e.g. 1,500 over 4 purchases is 375. With
        // no purchases it is left empty rather than dividing by zero.
        SummaryAverage = page.TotalCount > 0 ? T("Average {0}", Format.Money(page.TotalAmount / page.TotalCount)) : string.Empty;
        SummaryChange = string.Empty;
        // When Previous gives no earlier window, the change line stays empty.
        if (ReportPeriods.Previous(PeriodOf(ListPeriod), DateTimeOffset.Now, null, null) is (var fromPrevious, var toPrevious))
        {
            // Only the earlier window's total is needed, so a single row is asked for.
            var earlier = await _purchases.PageAsync(Filter(shop, fromPrevious, toPrevious), 0, 1, cancellationToken).ConfigureAwait(true);
            SummaryChange = DashboardViewModel.Change(page.TotalAmount, earlier.TotalAmount, T(ReportPeriods.PreviousName(PeriodOf(ListPeriod))));
        }

        // Method choices only grow and never lose entries. "All methods" stays first, and a method
        // already chosen stays in the list.
        foreach (var method in (await _purchases.PaymentMethodsAsync(shop, cancellationToken).ConfigureAwait(true))
            .Where(method => !MethodChoices.Contains(method)))
        {
            MethodChoices.Add(method);
        }

        Rows.Clear();
        foreach (var entry in page.Entries)
        {
            Rows.Add(new PurchaseRow(entry));
        }

        // More can be loaded while fewer rows are shown than the filter matches.
        HasMore = Rows.Count < page.TotalCount;
        CountText = page.TotalCount == 1 ? "1 purchase" : $"{page.TotalCount.ToString(CultureInfo.InvariantCulture)} purchases";
        StatusMessage = page.TotalCount == 0
            ? "No purchases match. Change the filters, or record one when stock arrives."
            : null;

        // Suppliers, payment methods and taxes are refreshed on every load, after the list.
        await LoadFormLookupsAsync(shop, cancellationToken).ConfigureAwait(true);
    });

    [RelayCommand]
    public async Task LoadMoreAsync()
    {
        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop) || !HasMore)
        {
            return;
        }

        // LoadMore repeats the first load's filter against the shop that was loaded.
        var (from, to) = ReportPeriods.Resolve(PeriodOf(ListPeriod), DateTimeOffset.Now, null, null);
        // Rows.Count is the offset, so each further page starts where the shown rows end.
        var page = await _purchases.PageAsync(Filter(shop, from, to), Rows.Count, PageSize, CancellationToken.None).ConfigureAwait(true);
        foreach (var entry in page.Entries)
        {
            Rows.Add(new PurchaseRow(entry));
        }

        // An empty page stops further loading even when the reported total is still higher.
        HasMore = page.Entries.Count > 0 && Rows.Count < page.TotalCount;
    }

    [RelayCommand]
    public async Task BeginPurchaseAsync()
    {
        ResetForm();
        EditingUuid = null;
        FormTitle = "Record a delivery";
        // A new delivery starts against the walk-in supplier, or the first supplier when there is
        // none.
        SelectedSupplier = Suppliers.FirstOrDefault(supplier => supplier.IsWalkIn) ?? Suppliers.FirstOrDefault();
        IsFormOpen = true;
        RecalculateTotals();
        await LoadBrowseAsync(CancellationToken.None).ConfigureAwait(true);
    }

    /// <summary>
    /// Corrects a recorded purchase. A cancelled purchase, or one past its edit window, is not
    /// opened; the status says why instead.
    /// </summary>
    public async Task BeginEditAsync(PurchaseRow row)
    {
        if (row is null || string.IsNullOrEmpty(ShopUuid))
        {
            return;
        }

        if (!row.IsEditable)
        {
            StatusMessage = row.Purchase.IsCancelled
                ? "A cancelled purchase can't be edited."
                : Application.Records.EditWindow.ClosedMessage(row.Purchase.At, DateTimeOffset.Now, Access.Current, "EDIT_PURCHASE_AFTER_DAY_PASSED");
            return;
        }

        var purchase = await _purchases.FindForEditAsync(ShopUuid, row.Purchase.Uuid, CancellationToken.None).ConfigureAwait(true);
        if (purchase is null)
        {
            StatusMessage = "That purchase is no longer here.";
            await LoadAsync(CancellationToken.None).ConfigureAwait(true);
            return;
        }

        ResetForm();
        EditingUuid = purchase.Purchase.Uuid;
        FormTitle = T("Edit {0}", purchase.Purchase.PurchaseName);
        // RecordedTax and EditingUuid are set before any line is added. Each Lines change
        // recalculates the totals, and IsEditing has to already pick the recorded tax by then.
        RecordedTax = purchase.Purchase.TaxAmount;
        SelectedSupplier = Suppliers.FirstOrDefault(supplier => supplier.Uuid == purchase.Purchase.SupplierUuid)
            ?? Suppliers.FirstOrDefault(supplier => supplier.IsWalkIn) ?? Suppliers.FirstOrDefault();
        // If the recorded method isn't offered any more, the current choice stays.
        SelectedPaymentMethod = PaymentMethods.FirstOrDefault(method => method.Name == purchase.Purchase.PaymentMethod) ?? SelectedPaymentMethod;

        foreach (var line in purchase.Lines)
        {
            var editor = new PurchaseLineEditor
            {
                Product = line.Product,
                QuantityText = PurchaseLineEditor.Text(line.Quantity),
                UnitCostText = PurchaseLineEditor.Text(line.UnitCost),
            };
            // The handler is hooked before the line joins Lines. Typing in an existing line then
            // updates the totals, while adding or removing a line is caught by the
            // Lines.CollectionChanged handler.
            editor.PropertyChanged += OnLineChanged;
            Lines.Add(editor);
        }

        // The paid amount is set after the lines, so the owed figure is worked out against the
        // full total.
        PaidText = PurchaseLineEditor.Text(purchase.Purchase.PaidAmount);
        IsFormOpen = true;
        RecalculateTotals();
        await LoadBrowseAsync(CancellationToken.None).ConfigureAwait(true);
    }

    [RelayCommand]
    public void CancelPurchase()
    {
        IsFormOpen = false;
        EditingUuid = null;
        ResetForm();
    }

    /// <summary>Adds a product to what is being bought, or bumps it where it's already there.</summary>
    public async Task AddLineAsync(ProductSummary product)
    {
        if (product is null)
        {
            return;
        }

        // A product that is already on the list gets its quantity bumped rather than a second
        // line.
        var existing = Lines.FirstOrDefault(line => line.Product.Uuid == product.Uuid);
        if (existing is not null)
        {
            existing.AddOne();
            return;
        }

        var line = new PurchaseLineEditor { Product = product, UnitCostText = string.Empty };
        line.PropertyChanged += OnLineChanged;
        Lines.Add(line);
        if (!string.IsNullOrEmpty(SearchTerm))
        {
            SearchTerm = string.Empty;
        }

        var shop = ShopUuid;
        if (!string.IsNullOrEmpty(shop))
        {
            // The last buying price arrives after the line is already shown. PrefillCost only
            // fills a still-empty cost, so anything typed while it loads is kept.
            PrefillCost(line, await _search.FindBuyingPriceAsync(shop, product.Uuid, CancellationToken.None).ConfigureAwait(true));
        }
    }

    /// <summary>
    /// Starts a line at what that product last cost to buy. Only when there is such a cost, and only
    /// when the line is empty: something typed by hand is never overwritten.
    /// </summary>
    public static void PrefillCost(PurchaseLineEditor line, decimal? cost)
    {
        ArgumentNullException.ThrowIfNull(line);
        if (cost is > 0 && line.UnitCostText.Length == 0)
        {
            line.UnitCostText = PurchaseLineEditor.Text(cost.Value);
        }
    }

    [RelayCommand]
    public void RemoveLine(PurchaseLineEditor? line)
    {
        if (line is null)
        {
            return;
        }

        // The line is unhooked before removal, so it no longer drives the totals.
        line.PropertyChanged -= OnLineChanged;
        Lines.Remove(line);
    }

    [RelayCommand]
    public static void IncrementLine(PurchaseLineEditor? line) => line?.AddOne();

    [RelayCommand]
    public static void DecrementLine(PurchaseLineEditor? line) => line?.RemoveOne();

    [RelayCommand]
    public async Task SavePurchaseAsync()
    {
        FormError = null;
        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop))
        {
            FormError = "No shop is selected.";
            return;
        }

        if (Lines.Count == 0)
        {
            FormError = "Add what was bought first.";
            return;
        }

        // A line with no cost, or one that can't be read, blocks the save.
        if (Lines.Any(line => line.UnitCost <= 0))
        {
            FormError = "Give every line what one unit cost.";
            return;
        }

        IsBusy = true;
        try
        {
            var lines = Lines.Select(line => new PurchaseLine
            {
                ProductUuid = line.Product.Uuid,
                ProductName = line.Product.Name,
                Quantity = line.Quantity,
                UnitCost = line.UnitCost,
                RetailPrice = PurchaseLineEditor.Parse(line.RetailPriceText) is > 0 and var retail ? retail : null,
                WholesalePrice = PurchaseLineEditor.Parse(line.WholesalePriceText) is > 0 and var wholesale ? wholesale : null,
                DecimalAllowed = line.Product.DecimalAllowed,
            }).ToList();

            var supplier = SelectedSupplier;
            // The walk-in supplier is sent as no supplier at all.
            string? supplierUuid = supplier is { IsWalkIn: false } ? supplier.Uuid : null;
            // A blank paid field goes out as null. The form treats blank as everything paid.
            decimal? paid = PaidText.Trim().Length > 0 ? PurchaseLineEditor.Parse(PaidText) : null;

            // The mode is captured before the form is reset, because the reset clears EditingUuid
            // and the status message still needs to know it.
            var editing = IsEditing;
            var result = EditingUuid is not null
                ? await _handler.UpdateAsync(new PurchaseUpdate
                {
                    ShopUuid = shop,
                    PurchaseUuid = EditingUuid,
                    SupplierUuid = supplierUuid,
                    Lines = lines,
                    PaidAmount = paid,
                    PaymentMethodName = SelectedPaymentMethod?.Name,
                }, CancellationToken.None).ConfigureAwait(true)
                : await _handler.HandleAsync(new PurchaseRequest
                {
                    ShopUuid = shop,
                    ShopName = ShopName,
                    UserId = UserId,
                    SupplierUuid = supplierUuid,
                    Lines = lines,
                    Taxes = [.. Taxes.Where(tax => tax.IsSelected).Select(tax => new PurchaseTaxRow(tax.Option.Uuid, tax.Option.Name, tax.Option.RatePercent, Math.Round(Subtotal * (tax.Option.RatePercent / 100m), 2, MidpointRounding.AwayFromZero)))],
                    PaidAmount = paid,
                    PaymentMethodName = SelectedPaymentMethod?.Name,
                }, CancellationToken.None).ConfigureAwait(true);

            if (!result.Succeeded)
            {
                FormError = result.Error;
                return;
            }

            // The supplier's name is read before reloading, because LoadAsync puts the selection
            // back to the walk-in supplier.
            var supplierName = SupplierName();
            IsFormOpen = false;
            // Back to a fresh recording, so a save never leaves the next one quietly being an edit of this.
            EditingUuid = null;
            ResetForm();
            // The list is reloaded before the status is set, so the new purchase shows up in it.
            await LoadAsync(CancellationToken.None).ConfigureAwait(true);
            var verb = editing ? "updated" : "recorded";
            StatusMessage = result.AmountOwed > 0
                ? T("{0} {1}. {2} owed to {3}.", result.PurchaseName, verb, Format.Money(result.AmountOwed), supplierName)
                : T("{0} {1} and paid in full.", result.PurchaseName, verb);
            Changed?.Invoke(this, EventArgs.Empty);
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>Types into the product search work through this.</summary>
    public async Task SearchAsync()
    {
        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop))
        {
            return;
        }

        // The new source is installed, and its token taken, before the old one is cancelled. A
        // call that overlaps this one then sees the newest source, and this one keeps its own token.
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
            // A newer keystroke cancels this wait. The superseded search then ends in the catch
            // below without touching the results.
            await Task.Delay(SearchDebounce, token).ConfigureAwait(true);
            if (string.IsNullOrWhiteSpace(SearchTerm))
            {
                await LoadBrowseAsync(token).ConfigureAwait(true);
                return;
            }

            var result = await _search.SearchAsync(shop, SearchTerm, 30, token).ConfigureAwait(true);
            // A scanned or typed exact code adds that product straight away instead of listing
            // matches.
            if (result.Kind == ProductMatchKind.ExactBarcode)
            {
                await AddLineAsync(result.Matches[0]).ConfigureAwait(true);
                SearchTerm = string.Empty;
                return;
            }

            SearchResults.Clear();
            foreach (var match in result.Matches)
            {
                SearchResults.Add(match);
            }
        }
        catch (OperationCanceledException) { }
    }

    public event EventHandler? Changed;

    public void Dispose()
    {
        // A search still waiting is cancelled, and the lines are unhooked.
        _pending?.Cancel();
        _pending?.Dispose();
        _pending = null;
        ClearLines();
    }

    private async Task LoadBrowseAsync(CancellationToken cancellationToken)
    {
        var shop = ShopUuid;
        // The browse list only fills in when nothing is being searched for, so it never replaces
        // search results.
        if (string.IsNullOrEmpty(shop) || !string.IsNullOrWhiteSpace(SearchTerm))
        {
            return;
        }

        var products = await _search.ListAsync(shop, 0, BrowseLimit, null, cancellationToken).ConfigureAwait(true);
        SearchResults.Clear();
        foreach (var product in products)
        {
            SearchResults.Add(product);
        }
    }

    private async Task LoadFormLookupsAsync(string shop, CancellationToken cancellationToken)
    {
        var suppliers = await _suppliers.ListAsync(shop, cancellationToken).ConfigureAwait(true);
        Suppliers.Clear();
        foreach (var supplier in suppliers)
        {
            Suppliers.Add(supplier);
        }

        // Every load puts the supplier back to the walk-in one, or the first supplier when there
        // is no walk-in.
        SelectedSupplier = Suppliers.FirstOrDefault(supplier => supplier.IsWalkIn) ?? Suppliers.FirstOrDefault();

        var methods = await _lookups.PaymentMethodsAsync(shop, cancellationToken).ConfigureAwait(true);
        PaymentMethods.Clear();
        foreach (var method in methods)
        {
            PaymentMethods.Add(method);
        }

        // A payment method already chosen is kept across loads.
        SelectedPaymentMethod ??= PaymentMethods.FirstOrDefault();

        // Old tax choices are unhooked before being dropped, so they stop recalculating the
        // totals.
        foreach (var tax in Taxes)
        {
            tax.PropertyChanged -= OnTaxChanged;
        }

        Taxes.Clear();
        foreach (var tax in await _lookups.ActiveTaxesAsync(shop, cancellationToken).ConfigureAwait(true))
        {
            var choice = new SellTaxChoice { Option = tax };
            choice.PropertyChanged += OnTaxChanged;
            Taxes.Add(choice);
        }
    }

    private string SupplierName() => SelectedSupplier?.Name ?? "Walk-in Supplier";

    private void ResetForm()
    {
        ClearLines();
        SearchTerm = string.Empty;
        PaidText = string.Empty;
        FormError = null;
        RecordedTax = 0;
        foreach (var tax in Taxes)
        {
            tax.IsSelected = false;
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

    private void OnLineChanged(object? sender, PropertyChangedEventArgs e) => RecalculateTotals();

    private void OnTaxChanged(object? sender, PropertyChangedEventArgs e) => RecalculateTotals();

    /// <summary>
    /// Subtotal is the sum of line costs. Tax is the sum of the selected rates applied once to that
    /// subtotal. For example, 200.00 with 5% and 10% selected gives 30.00. While editing, the tax
    /// the purchase already recorded is used instead, because an update sends no taxes.
    /// </summary>
    private void RecalculateTotals()
    {
        Subtotal = Lines.Sum(line => line.LineCost);

        TaxAmount = IsEditing
            ? RecordedTax
            : Math.Round(Subtotal * (Taxes.Where(tax => tax.IsSelected).Sum(tax => tax.Option.RatePercent) / 100m), 2, MidpointRounding.AwayFromZero);

        TotalAmount = Subtotal + TaxAmount;

        // A blank paid field counts as paid in full. Paying more than the total never makes the
        // amount owed negative: a total of 120 with 150 paid leaves 0 owed.
        decimal paid = PaidText.Trim().Length == 0 ? TotalAmount : PurchaseLineEditor.Parse(PaidText);
        AmountOwed = TotalAmount - paid > 0 ? TotalAmount - paid : 0;

        OwedNotice = AmountOwed > 0 && Lines.Count > 0
            ? T("{0} will be owed to {1}.", Format.Money(AmountOwed), SupplierName())
            : null;
    }

    /// <summary>
    /// The search runs in the background; its own cancellation handles rapid typing.
    /// </summary>
    partial void OnSearchTermChanged(string value) => _ = SearchAsync();

    partial void OnSelectedSupplierChanged(SupplierRecord? value) => RecalculateTotals();

    partial void OnPaidTextChanged(string value) => RecalculateTotals();

    /// <summary>
    /// Every filter change reloads the first page and the summary.
    /// </summary>
    partial void OnListPeriodChanged(string value) => _ = LoadAsync(CancellationToken.None);

    partial void OnListPaidChanged(string value) => _ = LoadAsync(CancellationToken.None);

    partial void OnListMethodChanged(string value) => _ = LoadAsync(CancellationToken.None);

    partial void OnListSortChanged(string value) => _ = LoadAsync(CancellationToken.None);

    partial void OnListSearchChanged(string value) => _ = LoadAsync(CancellationToken.None);
}
