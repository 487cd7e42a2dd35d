using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.PurchaseReturns;
using Ixvinix.Application.Purchasing;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;
using Ixvinix.Application.Reports;
using Ixvinix.Windows.Localization;
using Ixvinix.Application.Returns;
using Ixvinix.Application.Records;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The goods this shop has sent back, and the screen for recording another.
/// </summary>
public sealed partial class PurchaseReturnsViewModel : ObservableObject, IDisposable
{
    private const int BrowseLimit = 60;

    private readonly IPurchaseReturns _returns;
    private readonly PurchaseReturnHandler _handler;
    private readonly ISuppliers _suppliers;
    private readonly IProductSearch _search;
    private readonly ISaleLookups _lookups;
    private readonly IReturnViews? _views;

    private readonly List<ReturnablePurchase> _purchases = [];

    /// <summary>Shown in the purchases list when the goods are not about one particular purchase.</summary>
    public const string NoPurchase = "Not tied to a purchase";

    private string? _editingUuid;
    private bool _filling;

    private readonly ReloadGate _reloads = new();

    public PurchaseReturnsViewModel(IPurchaseReturns returns, PurchaseReturnHandler handler, ISuppliers suppliers,
        IProductSearch search, ISaleLookups lookups, IReturnViews? views = null)
    {
        _views = views;
        _returns = returns;
        _handler = handler;
        _suppliers = suppliers;
        _search = search;
        _lookups = lookups;

        // Adding, removing or clearing lines updates both the line flag and the total; edits
        // inside a line reach the total through each editor's own handler.
        Lines.CollectionChanged += (_, _) =>
        {
            OnPropertyChanged(nameof(HasLines));
            RecalculateTotal();
        };
    }

    /// <summary>
    /// The document behind a returned card. The card supplies the summary — no second round trip to learn what
    /// a single row already knows; this supplies the lines, fetched when the operator actually asks.
    /// </summary>
    public Task<ReturnView?> ViewAsync(PurchaseReturnRow row) =>
        _views is not null && ShopUuid is { Length: > 0 } shop && row is not null
            ? _views.PurchaseReturnAsync(shop, row.Return.Uuid, CancellationToken.None)
            : Task.FromResult<ReturnView?>(null);

    public ObservableCollection<PurchaseReturnRow> Rows { get; } = [];
    public ObservableCollection<PurchaseReturnLineEditor> Lines { get; } = [];
    public ObservableCollection<SupplierRecord> Suppliers { get; } = [];
    public ObservableCollection<string> Purchases { get; } = [];
    public ObservableCollection<string> PaymentMethods { get; } = [];
    public ObservableCollection<ProductSummary> SearchResults { get; } = [];

    /// <summary>What the operator found worth sending back. Chosen from a list rather than typed, so the same
    /// reason is recognised whoever writes it.</summary>
    public IReadOnlyList<string> Reasons { get; } = ["Damaged", "Expired", "Wrong item", "Over-delivered", "Something else…"];

    public string? ShopUuid { get; set; }
    public int UserId { get; set; }

    /// <summary>Raised when a return is recorded, corrected or cancelled, because the shelf has moved.</summary>
    public event EventHandler? Changed;

    [ObservableProperty] public partial string? StatusMessage { get; set; }
    [ObservableProperty] public partial string CountText { get; set; } = string.Empty;
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsListShown))] public partial bool IsFormOpen { get; set; }

    /// <summary>The flow records a new return, not a return being corrected — told apart so they read differently.</summary>
    [ObservableProperty] public partial string FormTitle { get; set; } = "Send goods back to a supplier";

    /// <summary>The flow records a new return, not a return being corrected — told apart so they read differently.</summary>
    [ObservableProperty] public partial string SaveText { get; set; } = "Record return";

    /// <summary>Which list the list-page buttons show: this one, when the screen is browsing rather than taking a return.</summary>
    public bool IsListShown => !IsFormOpen;
    public bool HasLines => Lines.Count > 0;

    [ObservableProperty] public partial string? SearchTerm { get; set; }
    [ObservableProperty] public partial SupplierRecord? SelectedSupplier { get; set; }
    [ObservableProperty, NotifyPropertyChangedFor(nameof(PurchaseHint))] public partial string? SelectedPurchase { get; set; }
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsOtherReason))] public partial string? SelectedReason { get; set; }

    /// <summary>Whether the operator chose to write the reason themselves.</summary>
    public bool IsOtherReason => SelectedReason == "Something else…";

    [ObservableProperty] public partial string OtherReasonText { get; set; } = string.Empty;
    [ObservableProperty] public partial string? SelectedPaymentMethod { get; set; }
    [ObservableProperty] public partial decimal LinesTotal { get; set; }
    [ObservableProperty] public partial string RefundText { get; set; } = string.Empty;
    [ObservableProperty] public partial string? FormError { get; set; }
    [ObservableProperty] public partial bool IsBusy { get; set; }

    /// <summary>The purchase the return is about, if the operator said which.</summary>
    private ReturnablePurchase? ChosenPurchase => _purchases.FirstOrDefault(purchase => Label(purchase) == SelectedPurchase);

    /// <summary>How much of the chosen purchase can still come back, so the operator sees the ceiling while picking.</summary>
    public string? PurchaseHint => ChosenPurchase is { } purchase ? Strings.T("Up to {0} can still be refunded on this purchase.", Format.Money(purchase.Room)) : null;

    [ObservableProperty] public partial string ListSearch { get; set; } = string.Empty;
    [ObservableProperty] public partial string ListPeriod { get; set; } = "This month";
    [ObservableProperty] public partial string ListStatus { get; set; } = "All";
    [ObservableProperty] public partial string ListSort { get; set; } = "Newest first";

    [ObservableProperty] public partial string SummaryLabel { get; set; } = string.Empty;
    [ObservableProperty] public partial string SummaryTotal { get; set; } = "—";
    [ObservableProperty] public partial string SummaryChange { get; set; } = string.Empty;

    /// <summary>The returns that fit the page's current search, status and period.</summary>
    private IEnumerable<PurchaseReturnEntry> Filtered(IEnumerable<PurchaseReturnEntry> entries,
        DateTimeOffset? from, DateTimeOffset? to) =>
        ReturnsFilters.Apply(entries, ReturnsFilters.Build(from, to, ListSearch, ListStatus, ListSort),
            entry => entry.At, entry => entry.TotalRefund, entry => entry.IsCancelled,
            entry => [entry.SupplierName, entry.PurchaseName, entry.Reason, entry.PaymentMethod]);

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) =>
        _reloads.RunAsync(async () =>
        {
        if (ShopUuid is not { Length: > 0 } shop)
        {
            return;
        }

        var entries = await _returns.ListAsync(shop, cancellationToken).ConfigureAwait(true);
        var period = ReturnsFilters.PeriodOf(ListPeriod);
        // Both ends of the period are resolved from the current time on every load, so an open
        // page moves into the next period on its next reload.
        var (from, to) = ReportPeriods.Resolve(period, DateTimeOffset.Now, null, null);

        var visible = Filtered(entries, from, to).ToList();

        Rows.Clear();
        foreach (var entry in visible)
        {
            Rows.Add(new PurchaseReturnRow(entry));
        }

        CountText = visible.Count == 1 ? "1 return" : visible.Count.ToString(CultureInfo.InvariantCulture) + " returns";
        // Refreshing the page must not erase a message the operator is still reading — a failed cancel's
        // refusal, above all, which names the wrong reason if it is wiped when the reload begins.
        StatusMessage = StatusMessage ?? (visible.Count == 0
            ? entries.Count == 0 ? "No goods sent back yet." : Strings.T("No returns match.")
            : null);

        var totalRefunded = Amount(visible);
        SummaryLabel = Strings.T("Refunded by suppliers · {0}", Strings.T(ListPeriod));
        SummaryTotal = Format.Currency(totalRefunded);

        // The change is measured against the same filters applied to the period before; periods
        // with no previous one show no change.
        SummaryChange = ReportPeriods.Previous(period, DateTimeOffset.Now, null, null) is { } previous
            ? DashboardViewModel.Change(totalRefunded, Amount(Filtered(entries, previous.Item1, previous.Item2)),
                Strings.T(ReportPeriods.PreviousName(period)))
            : string.Empty;

        var suppliers = await _suppliers.ListAsync(shop, cancellationToken).ConfigureAwait(true);
        Suppliers.Clear();
        foreach (var supplier in suppliers)
        {
            Suppliers.Add(supplier);
        }

        var methods = await _lookups.PaymentMethodsAsync(shop, cancellationToken).ConfigureAwait(true);
        PaymentMethods.Clear();
        foreach (var method in methods)
        {
            PaymentMethods.Add(method.Name);
        }

        // Cash is always offered when the shop lists no payment methods, so a return can still be
        // saved with a method.
        if (PaymentMethods.Count == 0)
        {
            PaymentMethods.Add("Cash");
        }
        });

    /// <summary>
    /// Opens an existing return so a mistake in it — the wrong lines, the wrong supplier, an over-keyed refund —
    /// can be corrected, as long as the row says it still may be (<see cref="EditWindow"/>).
    /// </summary>
    public async Task EditReturnAsync(PurchaseReturnRow row)
    {
        ArgumentNullException.ThrowIfNull(row);

        if (!row.CanEdit)
        {
            StatusMessage = EditWindow.ClosedMessage(row.Return.At, DateTimeOffset.Now, Access.Current, "EDIT_PURCHASE_AFTER_DAY_PASSED");
            return;
        }

        if (ShopUuid is not { Length: > 0 } shop)
        {
            return;
        }

        var detail = await _returns.DetailAsync(shop, row.Return.Uuid, CancellationToken.None).ConfigureAwait(true);

        if (detail is null)
        {
            // Gone since the page was read — say so, and re-read rather than open a blank editor.
            StatusMessage = "That return is no longer here.";
            await LoadAsync(CancellationToken.None).ConfigureAwait(true);
            return;
        }

        // The form is reset first, which clears the editing uuid, so the uuid and titles must be
        // set after this call, not before.
        await BeginReturnAsync().ConfigureAwait(true);

        _editingUuid = detail.Uuid;
        FormTitle = "Correct a return to a supplier";
        SaveText = "Save changes";

        // Each line's change handler is attached before it joins the list, so the total follows
        // later edits as well as the add.
        foreach (var line in detail.Lines)
        {
            var editor = new PurchaseReturnLineEditor
            {
                Product = new ProductSummary
                {
                    Uuid = line.ProductUuid,
                    Name = line.Name,
                    Stock = line.Stock,
                    UnitSymbol = line.UnitSymbol,
                    DecimalAllowed = line.DecimalAllowed,
                },
                QuantityText = PurchaseLineEditor.Text(line.Quantity),
                UnitCostText = PurchaseLineEditor.Text(line.UnitCost),
            };
            editor.PropertyChanged += OnLineChanged;
            Lines.Add(editor);
        }

        // The guard keeps the supplier's change from reloading the purchases on its own while the fields are
        // still being filled.
        _filling = true;
        try
        {
            SelectedSupplier = Suppliers.FirstOrDefault(supplier => supplier.Uuid == detail.SupplierUuid);
            await LoadPurchasesAsync(SelectedSupplier).ConfigureAwait(true);
        }
        finally
        {
            _filling = false;
        }

        // A purchase no longer in the list leaves the return tied to no purchase.
        var purchase = _purchases.FirstOrDefault(purchase => purchase.Uuid == detail.PurchaseUuid);
        SelectedPurchase = purchase is not null ? Label(purchase) : NoPurchase;

        // The refund goes back in as it was recorded: a figure written by hand keeps it, one left to follow the
        // lines is left empty again so it keeps following them.
        RefundText = Math.Abs(detail.TotalRefund - LinesTotal) > 0.005m ? PurchaseLineEditor.Text(detail.TotalRefund) : string.Empty;

        if (PaymentMethods.Contains(detail.PaymentMethod))
        {
            SelectedPaymentMethod = detail.PaymentMethod;
        }

        // A reason someone wrote free is kept as the free text it is.
        if (detail.Reason is { Length: > 0 } reason)
        {
            SelectedReason = Reasons.Contains(reason) ? reason : "Something else…";
            OtherReasonText = Reasons.Contains(reason) ? string.Empty : reason;
        }
    }

    /// <summary>Opens an empty form for a new return.</summary>
    [RelayCommand]
    public async Task BeginReturnAsync()
    {
        _editingUuid = null;
        FormTitle = "Send goods back to a supplier";
        SaveText = "Record return";

        ClearLines();
        SearchTerm = string.Empty;
        RefundText = string.Empty;
        OtherReasonText = string.Empty;
        SelectedReason = null;
        FormError = null;
        StatusMessage = null;
        SelectedSupplier = null;
        // The first method whose name contains "cash" in any case is preferred, otherwise the
        // first method; with none loaded the choice stays empty.
        SelectedPaymentMethod = PaymentMethods.FirstOrDefault(method => method.Contains("cash", StringComparison.OrdinalIgnoreCase)) ?? PaymentMethods.FirstOrDefault();
        IsFormOpen = true;

        await RefreshResultsAsync().ConfigureAwait(true);
    }

    [RelayCommand]
    public void CancelForm()
    {
        IsFormOpen = false;
        ClearLines();
    }

    /// <summary>A product already on the return gains a unit — and nothing else about its line, above all not its
    /// buying price, which the operator may have set by hand.</summary>
    public async Task AddLineAsync(ProductSummary? product)
    {
        if (product is null || ShopUuid is not { Length: > 0 } shop)
        {
            return;
        }

        // Lines are matched by product uuid, so the same product never takes two lines.
        var existing = Lines.FirstOrDefault(line => line.Product.Uuid == product.Uuid);

        if (existing is not null)
        {
            existing.AddOne();
            return;
        }

        var cost = await _search.FindBuyingPriceAsync(shop, product.Uuid, CancellationToken.None).ConfigureAwait(true);

        var editor = new PurchaseReturnLineEditor
        {
            Product = product,
            UnitCostText = cost is > 0m ? PurchaseLineEditor.Text(cost.Value) : string.Empty,
        };

        editor.PropertyChanged += OnLineChanged;
        Lines.Add(editor);
    }

    [RelayCommand]
    public void RemoveLine(PurchaseReturnLineEditor? line)
    {
        if (line is null)
        {
            return;
        }

        // The change handler is detached before the line leaves, so a removed editor no longer
        // moves the total.
        line.PropertyChanged -= OnLineChanged;
        Lines.Remove(line);
    }

    [RelayCommand]
    public async Task SaveReturnAsync()
    {
        FormError = null;

        if (ShopUuid is not { Length: > 0 } shop)
        {
            return;
        }

        IsBusy = true;

        try
        {
            // The editing uuid tells the handler whether to record a new return or correct that
            // one; null means new.
            var result = await _handler.HandleAsync(new PurchaseReturnRequest
            {
                ShopUuid = shop,
                UserId = UserId,
                SupplierUuid = SelectedSupplier?.Uuid,
                PurchaseUuid = ChosenPurchase?.Uuid,
                Lines = Lines.Select(line => new PurchaseReturnLine
                {
                    ProductUuid = line.Product.Uuid,
                    ProductName = line.Product.Name,
                    Quantity = line.Quantity,
                    UnitCost = line.UnitCost,
                    DecimalAllowed = line.Product.DecimalAllowed,
                }).ToList(),
                // Blank means the lines speak for themselves.
                TotalRefund = RefundText.Trim().Length == 0 ? null : PurchaseLineEditor.Parse(RefundText),
                PaymentMethodName = SelectedPaymentMethod ?? string.Empty,
                Reason = SelectedReason == "Something else…" ? OtherReasonText : SelectedReason,
            }, _editingUuid, CancellationToken.None).ConfigureAwait(true);

            // On failure the form stays open with its lines and the editing uuid, so the operator
            // can fix and save again.
            if (!result.Succeeded)
            {
                FormError = result.Error;
                return;
            }

            IsFormOpen = false;
            ClearLines();

            // The list is reloaded before the message is set, so the success message is not
            // replaced by the empty-list hint the reload may write.
            await LoadAsync(CancellationToken.None).ConfigureAwait(true);
            StatusMessage = _editingUuid is null
                ? Strings.T("Return recorded. {0} to come back from the supplier, and the goods are off the shelf.", Format.Money(result.TotalRefund))
                : Strings.T("Return corrected. {0} to come back from the supplier, and the shelf moved by the difference.", Format.Money(result.TotalRefund));
            // The editing uuid is still read by the message above to choose between the recorded
            // and corrected wording, so it is cleared only afterwards.
            _editingUuid = null;
            Changed?.Invoke(this, EventArgs.Empty);
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Takes a return back. The row says whether it still can be.
    /// </summary>
    public async Task CancelReturnAsync(PurchaseReturnRow row, string? reason)
    {
        ArgumentNullException.ThrowIfNull(row);

        if (!row.CanCancel)
        {
            StatusMessage = EditWindow.ClosedMessage(row.Return.At, DateTimeOffset.Now, Access.Current, "EDIT_PURCHASE_AFTER_DAY_PASSED");
            return;
        }

        if (ShopUuid is not { Length: > 0 } shop)
        {
            return;
        }

        var result = await _returns.CancelAsync(shop, row.Return.Uuid, reason, CancellationToken.None).ConfigureAwait(true);

        // The page is re-read whether or not the cancel went through, and the outcome is written
        // after the reload so a refusal stays on screen.
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        StatusMessage = result.Succeeded ? "Return cancelled. The goods are back on the shelf." : result.Error;

        if (result.Succeeded)
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public void Dispose() => ClearLines();

    /// <summary>
    /// The purchases from the chosen supplier a return may be about, after the choice of none.
    /// </summary>
    private async Task LoadPurchasesAsync(SupplierRecord? supplier)
    {
        // The no-purchase choice is always first and selected, so changing supplier drops any
        // purchase chosen for the old one.
        _purchases.Clear();
        Purchases.Clear();
        Purchases.Add(NoPurchase);
        SelectedPurchase = NoPurchase;

        // With no supplier the list holds only the no-purchase choice.
        if (supplier is null || ShopUuid is not { Length: > 0 } shop)
        {
            return;
        }

        var purchases = await _returns.PurchasesAsync(shop, supplier.Uuid, CancellationToken.None).ConfigureAwait(true);

        foreach (var purchase in purchases)
        {
            _purchases.Add(purchase);
            Purchases.Add(Label(purchase));
        }
    }

    private static string Label(ReturnablePurchase purchase) =>
        $"{purchase.Name} · {Format.DayAndTime(purchase.At)} · {Format.Money(purchase.Total)}";

    /// <summary>
    /// The goods an operator can send back: the matches for whatever they are typing, or the range when
    /// nothing is typed.
    /// </summary>
    private async Task RefreshResultsAsync()
    {
        // Nothing is fetched while the form is closed, so typing into a hidden search box costs no
        // round trip.
        if (ShopUuid is not { Length: > 0 } shop || !IsFormOpen)
        {
            return;
        }

        var term = SearchTerm;

        if (string.IsNullOrWhiteSpace(term))
        {
            var range = await _search.ListAsync(shop, 0, BrowseLimit, null, CancellationToken.None).ConfigureAwait(true);
            SearchResults.Clear();

            foreach (var product in range)
            {
                SearchResults.Add(product);
            }

            return;
        }

        var result = await _search.SearchAsync(shop, term, 30, CancellationToken.None).ConfigureAwait(true);

        // The search term may have changed while the search ran; a stale answer is dropped so it
        // cannot overwrite the results of the newer term or add a product the operator has already
        // typed past.
        if (term != SearchTerm)
        {
            return;
        }

        // A scanned barcode adds its product straight away.
        if (result.Kind == ProductMatchKind.ExactBarcode)
        {
            await AddLineAsync(result.Matches[0]).ConfigureAwait(true);
            SearchTerm = string.Empty;
            return;
        }

        SearchResults.Clear();

        foreach (var product in result.Matches)
        {
            SearchResults.Add(product);
        }
    }

    /// <summary>
    /// Handlers are detached before clearing, since the collection's clear does not tell the
    /// editors they are gone.
    /// </summary>
    private void ClearLines()
    {
        foreach (var line in Lines)
        {
            line.PropertyChanged -= OnLineChanged;
        }

        Lines.Clear();
    }

    private void OnLineChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) => RecalculateTotal();

    private void RecalculateTotal() => LinesTotal = Lines.Sum(line => line.Refund);

    /// <summary>
    /// Cancelled returns count for nothing in the refunded total, whatever refund they carried.
    /// </summary>
    internal static decimal Amount(IEnumerable<PurchaseReturnEntry> returns) => returns.Where(entry => !entry.IsCancelled).Sum(entry => entry.TotalRefund);

    partial void OnSearchTermChanged(string? value) => RefreshResultsAsync();
    /// <summary>
    /// Skipped while an existing return is being filled in, where the load is awaited by the caller
    /// instead.
    /// </summary>
    partial void OnSelectedSupplierChanged(SupplierRecord? value) { if (!_filling) { LoadPurchasesAsync(value); } }
    partial void OnListSearchChanged(string value) => LoadAsync(CancellationToken.None);
    partial void OnListPeriodChanged(string value) => LoadAsync(CancellationToken.None);
    partial void OnListStatusChanged(string value) => LoadAsync(CancellationToken.None);
    partial void OnListSortChanged(string value) => LoadAsync(CancellationToken.None);
}
