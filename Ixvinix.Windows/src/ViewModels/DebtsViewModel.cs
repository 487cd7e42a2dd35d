using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;
using Ixvinix.Application.Debts;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

public sealed partial class DebtsViewModel : ObservableObject
{
    private readonly IDebts _debts;
    private readonly ISaleLookups _lookups;
    private readonly SettleHandler _handler;
    private readonly ReloadGate _reloads = new();

    public const string Currency = "TZS";

    /// <summary>Raised after a payment settles.</summary>
    public event EventHandler? Changed;

    public ObservableCollection<DebtorRow> Debtors { get; } = [];
    public ObservableCollection<UnpaidSaleRow> UnpaidSales { get; } = [];
    public ObservableCollection<DebtPaymentRow> Payments { get; } = [];
    public ObservableCollection<PaymentMethodOption> PaymentMethods { get; } = [];

    [ObservableProperty] private string totalText = string.Empty;
    public const string CustomersView = "Customers owe the shop";
    public const string SuppliersView = "The shop owes suppliers";
    public IReadOnlyList<string> Views { get; } = [CustomersView, SuppliersView];

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsSupplierView), nameof(IsCustomerView), nameof(PaymentTitle), nameof(LinesTitle), nameof(PaymentButton))]
    private string selectedView = CustomersView;

    partial void OnSelectedViewChanged(string value)
    {
        // Clearing the selection also runs OnSelectedDebtorChanged with null, which empties the
        // amount before the new list arrives.
        StatusMessage = null;
        // The two lists hold different names by type, so the old customer's account
        // must not sit on screen while the new view loads — it could be paid against.
        SelectedDebtor = null;
        UnpaidSales.Clear();
        Payments.Clear();
        // Fire-and-forget: errors from this load are not observed here. The view's flag is already
        // switched, so the load reads the register for the new view.
        _ = LoadAsync(CancellationToken.None);
    }

    public bool IsSupplierView => SelectedView == SuppliersView;
    public bool IsCustomerView => !IsSupplierView;
    public string PaymentTitle => IsSupplierView ? "Pay the supplier" : "Take a payment";
    public string PaymentButton => IsSupplierView ? "Record payment" : "Take payment";
    public string LinesTitle => IsSupplierView ? "Unpaid purchases" : "Unpaid sales";

    [ObservableProperty] private string? statusMessage;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasSelection), nameof(NoSelection))]
    private DebtorRow? selectedDebtor;

    partial void OnSelectedDebtorChanged(DebtorRow? value)
    {
        PaymentError = null;
        // What is owed is what arrives — opening a customer fills the whole amount.
        // It stays editable, so a part payment is still just a shorter number.
        AmountText = value is null ? string.Empty : PurchaseLineEditor.Text(value.Debt.Outstanding);
        // Prefers any method whose name contains "cash" in any case, else the first method; stays
        // null when the shop has none.
        SelectedPaymentMethod =
            PaymentMethods.FirstOrDefault(m => m.Name.Contains("cash", StringComparison.OrdinalIgnoreCase))
            ?? PaymentMethods.FirstOrDefault();
        _ = LoadDetailAsync(value);
    }

    public bool HasSelection => SelectedDebtor is not null;
    public bool NoSelection => SelectedDebtor is null;

    [ObservableProperty] private string amountText = string.Empty;
    [ObservableProperty] private PaymentMethodOption? selectedPaymentMethod;
    [ObservableProperty] private string? paymentError;
    [ObservableProperty] private bool isBusy;

    public DebtsViewModel(IDebts debts, SettleHandler handler, ISaleLookups lookups)
    {
        _debts = debts;
        _handler = handler;
        _lookups = lookups;
    }

    public string? ShopUuid { get; set; }
    public int UserId { get; set; }
    public string? ShopName { get; set; }

    /// <summary>The period chips. A statement is never "since the dawn of time" by
    /// default — you do not remind somebody about 2019.</summary>
    public static IReadOnlyList<string> StatementPeriods { get; } =
        ["This month", "Last month", "Last 3 months", "This year", "All time"];

    /// <summary>
    /// One customer's account, windowed and ready to print or send. A customer takes an <b>account</b>
    /// because they owe; a supplier just gets paid, so this only applies to the people who owe the shop.
    /// </summary>
    public async Task<CustomerStatement> StatementAsync(string? period)
    {
        var shop = ShopUuid;
        var debtor = SelectedDebtor;
        // Only a customer with an account gets a statement; callers receive null here despite the
        // non-nullable return type and must check for it.
        if (string.IsNullOrEmpty(shop) || debtor is null || IsSupplierView)
            return null!;

        var now = DateTimeOffset.Now;
        // Midnight on the first of the current month, in the local offset; every period window is
        // measured from this instant.
        var month = new DateTimeOffset(now.Year, now.Month, 1, 0, 0, 0, now.Offset);
        // Unknown or null periods fall back to this month. "Last month" ends one tick before this
        // month began, so a sale at exactly midnight on the first lands in this month only. "Last
        // 3 months" starts two months back because the current month counts as one of the three.
        var (from, to) = period switch
        {
            "Last month" => (month.AddMonths(-1), month.AddTicks(-1)),
            "Last 3 months" => (month.AddMonths(-2), now),
            "This year" => (new DateTimeOffset(now.Year, 1, 1, 0, 0, 0, now.Offset), now),
            "All time" => (DateTimeOffset.MinValue, now),
            _ => (month, now),
        };

        var sales = await _debts.CustomerSalesAsync(shop, debtor.Debt.CustomerUuid).ConfigureAwait(true);
        var payments = await _debts.PaymentsAsync(shop, debtor.Debt.CustomerUuid).ConfigureAwait(true);

        var statement = CustomerStatements.Build(debtor.Name, sales, payments, from, to, now);

        // "All time" began nowhere. A statement must be able to say when its own account began.
        if (period == "All time" && statement.Rows.Count > 0)
            statement = statement with { From = statement.Rows[0].At };

        return statement;
    }

    /// <summary>The reminder message for one statement, in the shop's words.</summary>
    public string Reminder(CustomerStatement statement) =>
        CustomerStatements.Reminder(statement, ShopName ?? Strings.T("our shop"), Currency, Strings.T);

    /// <summary>The emailed and printed statement.</summary>
    public string StatementHtml(CustomerStatement statement) =>
        CustomerStatements.Html(statement, ShopName ?? "Ixvinix", Currency, Strings.T);

    public string? Phone => SelectedDebtor?.Debt.Phone;

    [RelayCommand]
    public async Task LoadAsync(CancellationToken cancellationToken = default)
    {
        // The open customer keeps their place across a reload, so a Refresh does not close their account.
        await _reloads.RunAsync(async () =>
        {
            var shop = ShopUuid;
            if (string.IsNullOrEmpty(shop)) return;

            // Captured before Debtors is cleared, because clearing the collection can make a bound
            // list drop the selection.
            var keep = SelectedDebtor?.Debt.CustomerUuid;

            var debts = IsSupplierView
                ? await _debts.SupplierDebtsAsync(shop, cancellationToken).ConfigureAwait(true)
                : await _debts.ListAsync(shop, cancellationToken).ConfigureAwait(true);
            Debtors.Clear();
            foreach (var debt in debts) Debtors.Add(new DebtorRow(debt));
            // Sum over the fresh list, so the total and the row count always describe the same
            // snapshot.
            var total = debts.Sum(debt => debt.Outstanding);
            // Invariant culture keeps the count free of locale digit grouping inside the sentence.
            var countText = debts.Count.ToString(System.Globalization.CultureInfo.InvariantCulture);
            TotalText = IsSupplierView
                ? debts.Count == 0 ? "Nothing is owed to suppliers." : Format.Currency(total) + " owed to " + (debts.Count == 1 ? "1 supplier" : countText + " suppliers")
                : debts.Count == 0 ? "Nobody owes anything." : Format.Currency(total) + " owed by " + (debts.Count == 1 ? "1 customer" : countText + " customers");
            var methods = await _lookups.PaymentMethodsAsync(shop, cancellationToken).ConfigureAwait(true);
            PaymentMethods.Clear();
            foreach (var method in methods) PaymentMethods.Add(method);

            // The same customer, when they still owe something. Otherwise the first row —
            // opening the list must never cost a selection, or the child view opens to an
            // empty page with no way back to anyone.
            SelectedDebtor = Debtors.FirstOrDefault(row => row.Debt.CustomerUuid == keep) ?? Debtors.FirstOrDefault();
            // Setting SelectedDebtor to the same null raises no change event, so the detail lists
            // are cleared by hand here.
            if (SelectedDebtor is null) { UnpaidSales.Clear(); Payments.Clear(); }
        });
    }

    /// <summary>
    /// Opens one customer's account: the customers' list loads with that customer selected, when
    /// they owe something.
    /// </summary>
    public async Task OpenCustomerFor(string customerUuid)
    {
        // A customer's account is only on the customers' side.
        SelectedView = CustomersView;
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        if (Debtors.FirstOrDefault(row => row.Debt.CustomerUuid == customerUuid) is { } debtor) SelectedDebtor = debtor;
    }

    private async Task LoadDetailAsync(DebtorRow? debtor)
    {
        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop) || debtor is null) return;

        // IDs alone can't tell a partial from a settled one — only the unpaid sales say what's still
        // owed. So the detail reads the same register as the balance, never the payment log.
        var supplier = IsSupplierView;
        var sales = supplier
            ? await _debts.UnpaidPurchasesAsync(shop, debtor.Debt.CustomerUuid).ConfigureAwait(true)
            : await _debts.UnpaidSalesAsync(shop, debtor.Debt.CustomerUuid).ConfigureAwait(true);
        // Suppliers have no payment log read here, so their payment list always shows empty.
        var payments = supplier ? Array.Empty<DebtPayment>() : await _debts.PaymentsAsync(shop, debtor.Debt.CustomerUuid).ConfigureAwait(true);

        // The user may have clicked another customer while this was reading — keep the newest answer.
        if (SelectedDebtor != debtor) return;

        UnpaidSales.Clear();
        foreach (var sale in sales) UnpaidSales.Add(new UnpaidSaleRow(sale));
        Payments.Clear();
        foreach (var payment in payments) Payments.Add(new DebtPaymentRow(payment));
    }

    [RelayCommand]
    public async Task TakePaymentAsync()
    {
        PaymentError = null;
        var shop = ShopUuid;
        var debtor = SelectedDebtor;
        if (string.IsNullOrEmpty(shop) || debtor is null) return;

        IsBusy = true;
        try
        {
            // Parsed inside the try so that IsBusy is reset even if parsing throws.
            var amount = PurchaseLineEditor.Parse(AmountText);
            var result = IsSupplierView
                ? await _handler.HandleSupplierAsync(new SupplierSettleRequest
                {
                    ShopUuid = shop,
                    SupplierUuid = debtor.Debt.CustomerUuid,
                    Amount = amount,
                    PaymentMethodName = SelectedPaymentMethod?.Name,
                }, CancellationToken.None).ConfigureAwait(true)
                : await _handler.HandleAsync(new SettleRequest
                {
                    ShopUuid = shop,
                    UserId = UserId,
                    CustomerUuid = debtor.Debt.CustomerUuid,
                    Amount = amount,
                    PaymentMethodUuid = SelectedPaymentMethod?.Uuid,
                }, CancellationToken.None).ConfigureAwait(true);

            if (!result.Succeeded)
            {
                PaymentError = result.Error;
                return;
            }

            // Reloads before the message so the balance and list already reflect the payment; the
            // reload keeps this customer selected while they still owe.
            await LoadAsync(CancellationToken.None).ConfigureAwait(true);
            var direction = IsSupplierView ? "paid to" : "taken from";
            // Zero or an overpayment both read as settled.
            StatusMessage = result.StillOwed <= 0
                ? Strings.T("{0} {1} {2}. Nothing more is owed.", Format.Money(result.Applied), direction, debtor.Name)
                : Strings.T("{0} {1} {2}. {3} still owed.", Format.Money(result.Applied), direction, debtor.Name, Format.Money(result.StillOwed));
            // Raised only after a successful settle and reload, never on a refused payment.
            Changed?.Invoke(this, EventArgs.Empty);
        }
        finally
        {
            IsBusy = false;
        }
    }
}
