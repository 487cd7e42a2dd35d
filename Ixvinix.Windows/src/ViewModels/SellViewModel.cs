using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;
using Ixvinix.Domain.Loyalty;
using Ixvinix.Domain.Pricing;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>Builds and completes a sale.</summary>
public sealed partial class SellViewModel : ObservableObject, IDisposable
{
    /// <summary>How long to wait after a keystroke before searching.</summary>
    private static readonly TimeSpan SearchDebounce = TimeSpan.FromMilliseconds(120);
    private const int SearchLimit = 8;
    // A whole shop catalogue is unsearchable next to the bill, so the sale
    // screen shows a page of it and the All Products screen the rest.
    private const int BrowseLimit = 60;
    private const int CustomerSuggestionLimit = 8;


    private readonly IProductSearch _search;
    private readonly ISaleLookups _lookups;
    private readonly CompleteSaleHandler _handler;
    private readonly ICustomers? _customers;
    private List<CustomerRecord> _customerList = new();
    private CancellationTokenSource? _pendingSearch;
    private bool _reloadingCustomers;
    private bool _paidTyped;
    private bool _fillingPaid;

    public SellViewModel(IProductSearch search, ISaleLookups lookups, CompleteSaleHandler handler, ICustomers? customers = null)
    {
        _search = search;
        _lookups = lookups;
        _handler = handler;
        _customers = customers;
        // Any part added or removed changes what the split covers.
        SplitLines.CollectionChanged += (_, _) => RecalculateTotals();
    }

    /// <summary>The shop's customers, with Walk-in Customer first.</summary>
    public ObservableCollection<CustomerRecord> Customers { get; } = new();

    /// <summary>Customers matching what the cashier has typed — shown under the customer field
    /// so they can pick one rather than clearing a field first.</summary>
    public ObservableCollection<CustomerRecord> CustomerSuggestions { get; } = new();

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CustomerText), nameof(IsNamedCustomer), nameof(CanRedeem))]
    public partial CustomerRecord? SelectedCustomer { get; set; }

    [ObservableProperty]
    public partial string CustomerQuery { get; set; } = string.Empty;

    /// <summary>True once a customer who isn't the walk-in one is chosen.</summary>
    public bool IsNamedCustomer => SelectedCustomer is { IsWalkIn: false };

    /// <summary>What the checkout card says about the buyer.</summary>
    public string CustomerText
    {
        get
        {
            var customer = SelectedCustomer;
            if (customer is null || customer.IsWalkIn) return "Walk-in Customer";

            // Points are written in invariant culture, with no grouping.
            var parts = new List<string> { customer.Name, $"{customer.LoyaltyPoints.ToString(System.Globalization.CultureInfo.InvariantCulture)} points" };
            if (customer.AmountOwed > 0) parts.Add("owes " + Format.Money(customer.AmountOwed));
            return string.Join(" · ", parts);
        }
    }

    /// <summary>True when the chosen customer has points to redeem.</summary>
    public bool CanRedeem => SelectedCustomer is { IsWalkIn: false, LoyaltyPoints: > 0 };

    /// <summary>What the cashier types into the dialog about points.</summary>
    [ObservableProperty] public partial string RedeemText { get; set; } = string.Empty;

    /// <summary>The points the sale actually uses — at most what the bill allows.</summary>
    [ObservableProperty] public partial int RedeemedPoints { get; set; }

    /// <summary>What those points come to off the bill.</summary>
    [ObservableProperty] public partial decimal RedeemValue { get; set; }

    /// <summary>How many points the customer could use on this sale.</summary>
    [ObservableProperty] public partial string? RedeemHint { get; set; }

    /// <summary>What the customer pays once redeemed points come off.</summary>
    [ObservableProperty] public partial decimal PayableTotal { get; set; }

    /// <summary>True while the sale is being tendered across more than one method.</summary>
    [ObservableProperty]
    public partial bool IsSplit { get; set; }

    /// <summary>What the split parts still leave to cover.</summary>
    [ObservableProperty]
    public partial decimal SplitRemaining { get; set; }

    /// <summary>Change to hand back.</summary>
    [ObservableProperty]
    public partial decimal ChangeDue { get; set; }

    /// <summary>What is left unpaid after the tender.</summary>
    [ObservableProperty] public partial decimal AmountDue { get; set; }

    /// <summary>The parts of a split tender.</summary>
    public ObservableCollection<SplitTenderLine> SplitLines { get; } = new();

    /// <summary>What the split still leaves to cover, in words.</summary>
    [ObservableProperty] public partial string SplitRemainingText { get; set; } = string.Empty;
    /// <summary>Tells the cashier when the unpaid rest becomes the customer's debt.</summary>
    [ObservableProperty] public partial string? DebtNotice { get; set; }

    /// <summary>Picks a customer from the suggestions.</summary>
    public void ChooseCustomer(CustomerRecord? customer)
    {
        if (customer is null) return;
        SelectedCustomer = customer;
        // The query is cleared, which also empties the suggestions; Clear is still called so none
        // are left showing.
        CustomerQuery = string.Empty;
        CustomerSuggestions.Clear();
        // Points asked for belonged to the last customer and are cleared.
        RedeemText = string.Empty;
    }

    /// <summary>Goes back to the walk-in customer.</summary>
    [RelayCommand]
    public void UseWalkIn()
    {
        SelectedCustomer = WalkIn();
        CustomerQuery = string.Empty;
        CustomerSuggestions.Clear();
        RedeemText = string.Empty;
    }

    /// <summary>Splits the tender into two parts, the first holding the whole amount.</summary>
    [RelayCommand]
    public void StartSplit()
    {
        ClearSplitLines();
        // The first part takes the whole amount, so the split starts balanced and the cashier
        // moves money into the second part.
        AddSplitLine(SelectedPaymentMethod ?? PaymentMethods.FirstOrDefault(), PayableTotal);
        // The second part uses a different method; with only one method it gets null, and Tenders
        // rejects that.
        AddSplitLine(PaymentMethods.FirstOrDefault(method => method != SelectedPaymentMethod), 0m);
        IsSplit = true;
    }

    /// <summary>Adds a part on a method not yet used.</summary>
    [RelayCommand]
    public void AddSplitPart() =>
        AddSplitLine(PaymentMethods.FirstOrDefault(method => SplitLines.All(line => line.Method != method)), 0m);

    /// <summary>Removes a part, keeping at least two.</summary>
    [RelayCommand]
    public void RemoveSplitPart(SplitTenderLine? line)
    {
        // Fewer than two parts is no longer a split, so the last two cannot be removed here.
        if (line is null || SplitLines.Count <= 2) return;
        // Unhooked before removal so the removed line cannot still trigger recalculation; the
        // collection change recalculates anyway.
        line.PropertyChanged -= OnSplitLineChanged;
        SplitLines.Remove(line);
    }

    /// <summary>Returns to a single tender.</summary>
    [RelayCommand]
    public void EndSplit()
    {
        ClearSplitLines();
        IsSplit = false;
    }

    private void AddSplitLine(PaymentMethodOption? method, decimal amount)
    {
        var line = new SplitTenderLine
        {
            Methods = PaymentMethods, Method = method,
            AmountText = amount > 0 ? amount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : string.Empty,
        };
        line.PropertyChanged += OnSplitLineChanged;
        SplitLines.Add(line);
    }

    private void ClearSplitLines()
    {
        // Handlers are unhooked before clearing; Clear does not report the old items, so they
        // would keep the view model alive and still trigger recalculation.
        foreach (var line in SplitLines) line.PropertyChanged -= OnSplitLineChanged;
        SplitLines.Clear();
    }

    private void OnSplitLineChanged(object? sender, PropertyChangedEventArgs e) => RecalculateTotals();

    private CustomerRecord? WalkIn() => _customerList.FirstOrDefault(customer => customer.IsWalkIn);

    private async Task LoadCustomersAsync(string shop, CancellationToken cancellationToken)
    {
        if (_customers is null) return;

        var customers = await _customers.ListAsync(shop, cancellationToken).ConfigureAwait(true);
        // Walk-in sorts first, then the rest by name ignoring case.
        _customerList = customers
            .OrderBy(customer => customer.IsWalkIn ? 0 : 1)
            .ThenBy(customer => customer.Name, StringComparer.CurrentCultureIgnoreCase)
            .ToList();

        var current = SelectedCustomer;
        var keep = current is null
            ? WalkIn()
            : _customerList.FirstOrDefault(customer => customer.Uuid == current.Uuid) ?? WalkIn();

        // Clearing Customers can make a bound selector push a null SelectedCustomer; the flag
        // stops OnSelectedCustomerChanged from treating that as the cashier leaving the field.
        _reloadingCustomers = true;
        Customers.Clear();
        foreach (var customer in _customerList) Customers.Add(customer);
        _reloadingCustomers = false;
        // The customer chosen before the reload is picked again by Uuid, since the reloaded
        // records are new objects; if they are gone, walk-in is used.
        SelectedCustomer = keep;
    }

    /// <summary>A product sold by amount needs the cashier to say how much.</summary>
    public event EventHandler<AmountRequest>? AmountRequested;

    /// <summary>The sale being built. Public so the screen can list it.</summary>
    public ObservableCollection<SellLine> Cart { get; } = new();

    /// <summary>Products the scanner or search has matched.</summary>
    public ObservableCollection<ProductSummary> SearchResults { get; } = new();
    /// <summary>What the cashier has typed to find a product.</summary>
    [ObservableProperty]
    public partial string SearchTerm { get; set; } = string.Empty;

    /// <summary>The tenders the cashier can record against.</summary>
    public ObservableCollection<PaymentMethodOption> PaymentMethods { get; } = new();

    /// <summary>The option chosen for what the customer handed over.</summary>
    [ObservableProperty] public partial PaymentMethodOption? SelectedPaymentMethod { get; set; }

    /// <summary>The discount field's text, read as the current discount type.</summary>
    [ObservableProperty] public partial string DiscountText { get; set; } = string.Empty;

    /// <summary>Whether the discount is a percentage or a fixed amount.</summary>
    [ObservableProperty] public partial DiscountType DiscountType { get; set; }

    /// <summary>Taxes offered for this sale.</summary>
    public ObservableCollection<SellTaxChoice> Taxes { get; } = new();
    /// <summary>The amount handed over, as typed.</summary>
    [ObservableProperty] public partial string TenderedText { get; set; } = string.Empty;

    /// <summary>Why the last action could not be done.</summary>
    [ObservableProperty] public partial string? ErrorMessage { get; set; }

    /// <summary>An outcome worth telling the cashier about, e.g. a failed print.</summary>
    [ObservableProperty] public partial string? StatusMessage { get; set; }

    /// <summary>True while the sale is being completed.</summary>
    [ObservableProperty] public partial bool IsBusy { get; set; }

    /// <summary>The bill before tax.</summary>
    [ObservableProperty] public partial decimal Subtotal { get; set; }

    /// <summary>The part of the bill taken off by the discount.</summary>
    [ObservableProperty] public partial decimal DiscountAmount { get; set; }

    /// <summary>Tax across the rates selected.</summary>
    [ObservableProperty] public partial decimal TaxAmount { get; set; }

    /// <summary>The bill after discount and tax.</summary>
    [ObservableProperty] public partial decimal GrandTotal { get; set; }

    /// <summary>The current shop's UUID — the API identifies tenants by it.</summary>
    public string? ShopUuid { get; set; }

    /// <summary>The current shop's name, for the receipt.</summary>
    public string? ShopName { get; set; }

    /// <summary>The current cashier — the API resolves one by name.</summary>
    public string? CashierName { get; set; }

    /// <summary>Numeric User key of that cashier, for the audit trail.</summary>
    public int UserId { get; set; }

    /// <summary>Loads the payment methods and taxes a sale is entered against.</summary>
    public async Task LoadLookupsAsync(CancellationToken cancellationToken = default)
    {
        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop)) return;

        var methods = await _lookups.PaymentMethodsAsync(shop, cancellationToken).ConfigureAwait(true);
        PaymentMethods.Clear();
        foreach (var method in methods) PaymentMethods.Add(method);
        // Cash is chosen by name, ignoring case, when the shop has it; otherwise the first method,
        // or null if none.
        SelectedPaymentMethod = PaymentMethods.FirstOrDefault(m => string.Equals(m.Name, "Cash", StringComparison.OrdinalIgnoreCase)) ?? PaymentMethods.FirstOrDefault();

        // Old choices are unhooked before clearing, or a second load would leave them
        // recalculating totals.
        foreach (var tax in Taxes) tax.PropertyChanged -= OnTaxChoiceChanged;
        Taxes.Clear();
        foreach (var tax in await _lookups.ActiveTaxesAsync(shop, cancellationToken).ConfigureAwait(true))
        {
            var choice = new SellTaxChoice { Option = tax };
            choice.PropertyChanged += OnTaxChoiceChanged;
            Taxes.Add(choice);
        }

        // Customers load before the first recalculation so the debt and redeem figures see the
        // kept customer.
        await LoadCustomersAsync(shop, cancellationToken).ConfigureAwait(true);
        RecalculateTotals();
        await LoadBrowseAsync(cancellationToken).ConfigureAwait(true);
    }

    /// <summary>
    /// Puts the first page of the shop's products on the screen before the
    /// cashier searches.
    /// </summary>
    public async Task LoadBrowseAsync(CancellationToken cancellationToken = default)
    {
        var shop = ShopUuid;
        // Browsing never replaces results while a search term is typed, so a late browse load
        // cannot wipe out a search.
        if (string.IsNullOrEmpty(shop) || !string.IsNullOrWhiteSpace(SearchTerm)) return;

        var page = await _search.ListAsync(shop, 0, BrowseLimit, cancellationToken: cancellationToken)
            .ConfigureAwait(true);
        SearchResults.Clear();
        foreach (var product in page) SearchResults.Add(product);
    }

    /// <summary>Searches, waiting out a gap in typing so a fast scanner's burst lands once.</summary>
    public async Task SearchAsync()
    {
        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop)) return;

        // Each call replaces the pending token and takes its own before awaiting the cancel, so a
        // search that overlaps this one cannot pick up a newer token.
        var previous = _pendingSearch;
        var current = new CancellationTokenSource();
        _pendingSearch = current;
        var token = current.Token;
        if (previous is not null)
        {
            await previous.CancelAsync().ConfigureAwait(true);
            previous.Dispose();
        }

        try
        {
            // Cancelled by a later keystroke, this throws OperationCanceledException, so only the
            // last of a fast burst goes on to search.
            await Task.Delay(SearchDebounce, token).ConfigureAwait(true);
            // Clearing the search term goes back to the browse page instead of searching for
            // nothing.
            if (string.IsNullOrWhiteSpace(SearchTerm))
            {
                await LoadBrowseAsync(token).ConfigureAwait(true);
                return;
            }

            var result = await _search.SearchAsync(shop, SearchTerm, SearchLimit, token).ConfigureAwait(true);

            if (result.Kind == ProductMatchKind.ExactBarcode)
            {
                // Scanned — one match goes straight into the cart.
                AddOrIncrement(result.Matches[0]);
                SearchTerm = string.Empty;
                SearchResults.Clear();
            }
            else
            {
                SearchResults.Clear();
                foreach (var product in result.Matches) SearchResults.Add(product);
            }
        }
        catch (OperationCanceledException)
        {
            // A newer keystroke superseded this search. Expected.
        }
    }

    /// <summary>Adds the product, or bumps its quantity if it is already in the cart.</summary>
    public void AddOrIncrement(ProductSummary product)
    {
        ArgumentNullException.ThrowIfNull(product);

        // A product bought by weight has no sensible "add one more" — it is
        // measured once, at the till. Ask instead, and let the amount lead.
        if (product.DecimalAllowed)
        {
            // Measured products never add on their own. The listener asks for an amount and then
            // calls AddMeasured; a null line means a new amount, not an edit.
            AmountRequested?.Invoke(this, new AmountRequest(product, null));
            return;
        }

        // Lines are matched by product Uuid, so one product holds at most one line.
        var existing = Cart.FirstOrDefault(line => line.ProductUuid == product.Uuid);
        if (existing is not null)
        {
            existing.Quantity++;
            return;
        }

        AddLine(product, 1, null);
    }

    /// <summary>
    /// Puts a product in at an amount the cashier measured, or tops up a line
    /// for it already there. A <paramref name="fixedPrice"/> travels with the
    /// line — the fish, not the kilo.
    /// </summary>
    public void AddMeasured(ProductSummary product, decimal quantity, decimal? fixedPrice)
    {
        ArgumentNullException.ThrowIfNull(product);
        // Amounts are kept to three places, e.g. 0.1235 becomes 0.124; anything that rounds to
        // zero or below is ignored.
        quantity = decimal.Round(quantity, 3, MidpointRounding.AwayFromZero);
        if (quantity <= 0) return;

        var existing = Cart.FirstOrDefault(line => line.ProductUuid == product.Uuid);
        if (existing is null)
        {
            AddLine(product, quantity, fixedPrice);
            return;
        }

        // The same fish twice is one price for both, not each
        // weighed separately against the buyer.
        if (existing.FixedPrice is not null || fixedPrice is not null)
        {
            // The combined price is what the line already comes to plus the new amount's price.
            // For example, a line worth 12.00 topped up with 0.5 kg at 8.00 a kilo and no price of
            // its own becomes a fixed 16.00 for both.
            existing.FixedPrice = existing.LineTotal + (fixedPrice ?? quantity * product.RetailPrice);
        }
        // The quantity goes up after the price is set, so LineTotal above is still the line's
        // value before this top-up.
        existing.Quantity += quantity;
    }

    /// <summary>Re-states an amount already on the sale.</summary>
    public static void SetMeasuredAmount(SellLine line, decimal quantity, decimal? fixedPrice)
    {
        ArgumentNullException.ThrowIfNull(line);
        // Same rounding and rule as AddMeasured; a zero or negative amount leaves the line as it
        // was.
        quantity = decimal.Round(quantity, 3, MidpointRounding.AwayFromZero);
        if (quantity <= 0) return;

        line.FixedPrice = fixedPrice;
        line.Quantity = quantity;
    }

    /// <summary>Asks to re-state a line's amount.</summary>
    [RelayCommand]
    public void EditAmount(SellLine? line)
    {
        if (line is not null && line.IsMeasured) AmountRequested?.Invoke(this, new AmountRequest(line.Product, line));
    }

    /// <summary>Adds one more of a line.</summary>
    [RelayCommand]
    public static void Increment(SellLine? line)
    {
        if (line is null) return;
        // A fixed price covers only the amount it was set for, so it is dropped once the count
        // changes and the line goes back to unit pricing.
        line.FixedPrice = null;
        line.Quantity++;
    }

    /// <summary>Takes one off a line, removing it at zero.</summary>
    [RelayCommand]
    public void Decrement(SellLine? line)
    {
        if (line is null) return;
        // At one or less the line goes rather than dropping to zero; a measured line under one
        // unit is removed entirely.
        if (line.Quantity <= 1)
        {
            RemoveLine(line);
        }
        else
        {
            // Same as Increment: a changed count drops the fixed price.
            line.FixedPrice = null;
            line.Quantity--;
        }
    }

    /// <summary>Removes a line.</summary>
    [RelayCommand]
    public void RemoveLine(SellLine? line)
    {
        if (line is null) return;
        line.PropertyChanged -= OnLineChanged;
        Cart.Remove(line);
        RecalculateTotals();
    }

    /// <summary>Abandons the sale as it stands.</summary>
    [RelayCommand]
    public void ClearSale()
    {
        EditingSaleUuid = null;
        EditingSaleName = null;
        ResetCart();
        ErrorMessage = null;
        StatusMessage = null;
    }

    // ------------------------------------------------------------------
    // Editing one already made

    /// <summary>The sale being edited, or null while a new sale is being built.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsEditing), nameof(CompleteLabel), nameof(EditingText))]
    public partial string? EditingSaleUuid { get; set; }

    /// <inheritdoc cref="EditingSaleUuid" />
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(EditingText))]
    public partial string? EditingSaleName { get; set; }

    /// <summary>True while an existing sale is open to be changed and saved back.</summary>
    public bool IsEditing => EditingSaleUuid != null;

    /// <summary>What the Complete button says.</summary>
    public string CompleteLabel => IsEditing ? "Save changes" : "Complete sale";

    /// <summary>The banner's wording while editing.</summary>
    public string EditingText => Strings.T("Editing sale {0}. Save to replace it, or Clear to leave it as it was.", EditingSaleName ?? string.Empty);

    /// <summary>A sale has been edited and saved, so history should refresh.</summary>
    public event EventHandler? SaleEdited;

    /// <summary>Puts a recorded sale's lines back on the screen so the cashier can change them.</summary>
    public void BeginEdit(SaleHistoryDetail detail)
    {
        ArgumentNullException.ThrowIfNull(detail);
        ResetCart();
        ErrorMessage = null;
        StatusMessage = null;

        var sale = detail.Sale;
        EditingSaleUuid = sale.Uuid;
        EditingSaleName = sale.SaleName;

        // The line's Uuid is the product it was sold as, or empty for one that no longer exists.
        foreach (var item in detail.Items.Where(item => !string.IsNullOrEmpty(item.ProductUuid)))
        {
            var product = new ProductSummary
            {
                Uuid = item.ProductUuid, Name = item.ProductName, RetailPrice = item.Price,
                Stock = item.Quantity, DecimalAllowed = item.Quantity != decimal.Truncate(item.Quantity),
            };
            AddLine(product, item.Quantity, null);
        }

        SelectedCustomer = _customerList.FirstOrDefault(customer => customer.Uuid == sale.CustomerUuid) ?? WalkIn();

        if (sale.DiscountAmount > 0)
        {
            // The recorded discount is only known as an amount, so it comes back as a fixed amount
            // whatever type it had.
            DiscountType = DiscountType.Fixed;
            DiscountText = sale.DiscountAmount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
        }

        if (sale.TaxAmount > 0 && detail.TaxLabel is { Length: > 0 } label)
        {
            // The recorded sale names its taxes only in its label, so the
            // shop's taxes are matched against that.
            foreach (var tax in Taxes) tax.IsSelected = label.Contains(tax.Option.Name, StringComparison.OrdinalIgnoreCase);
        }

        if (detail.Payments.Count > 1)
        {
            // The split parts are rebuilt directly; StartSplit is not used, since it would set the
            // whole payable on one part.
            ClearSplitLines();
            IsSplit = true;
            // Every tender the sale took, as they were taken — so the editor opens on a split
            // sale's real amounts.
            foreach (var payment in detail.Payments)
                AddSplitLine(PaymentMethods.FirstOrDefault(method => method.Name == payment.MethodName), payment.Amount);
        }
        else
        {
            // A single payment's method name is tried first, then the sale's own method; with no
            // match the current method stays.
            SelectedPaymentMethod = PaymentMethods.FirstOrDefault(method => method.Name == ((detail.Payments.Count > 0 ? detail.Payments[0].MethodName : null) ?? sale.PaymentMethod)) ?? SelectedPaymentMethod;
            // The recorded amount paid is set as though typed, so it stays fixed when totals
            // change rather than jumping to the new total.
            _paidTyped = true;
            TenderedText = sale.AmountPaid.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
        }

        RecalculateTotals();
    }

    /// <summary>Completes the sale as a new one, or saves the changes when one is being edited.</summary>
    [RelayCommand]
    public async Task CompleteSaleAsync()
    {
        ErrorMessage = null;

        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop))
        {
            ErrorMessage = "No shop is selected.";
            return;
        }

        if (Cart.Count == 0)
        {
            ErrorMessage = "Add something to the sale first.";
            return;
        }

        var tenders = Tenders();
        if (tenders is null) return;
        // Taken before the sale goes through, since ResetCart afterwards sets the customer back to
        // walk-in and zeroes AmountDue.
        var debtShown = IsNamedCustomer ? AmountDue : 0m;
        // Also taken before the reset, for the status message about debt.
        var customerName = SelectedCustomer?.Name ?? "Walk-in Customer";
        IsBusy = true;
        try
        {
        var request = new CompleteSaleRequest
        {
            ShopUuid = shop, ShopName = ShopName ?? "Ixvinix",
            CashierName = CashierName, UserId = UserId,
            Lines = Cart.Select(line => new SaleLineRequest
            {
                ProductUuid = line.ProductUuid, Description = line.Name,
                Pricing = line.Pricing, Unit = line.IsMeasured ? line.UnitSymbol : null,
            }).ToList(),
            // The plan decides whether the receipt may carry the shop's own branding.
            BrandingAllowed = Access.Current.Plan?.Allows("custom_receipt_branding") ?? false,
            WhiteLabel = Access.Current.Plan?.Allows("white_label_branding") ?? false,
            Tenders = tenders,
            CustomerUuid = SelectedCustomer?.Uuid,
            CustomerName = customerName,
            // What the buyer had going in, so the sale can be told the true new
            // balance against points already on their account.
            CustomerPoints = SelectedCustomer?.LoyaltyPoints ?? 0,
            RedeemPoints = RedeemedPoints,
            DiscountValue = ParseAmount(DiscountText),
            DiscountType = DiscountType,
            Taxes = Taxes.Where(t => t.IsSelected)
                .Select(t => new SaleTaxRequest(t.Option.Uuid, t.Option.Name, t.Option.RatePercent))
                .ToList(),
        };

        if (EditingSaleUuid is { } sold)
        {
            // CancellationToken.None: once sent, a save is never abandoned partway by the screen.
            var edited = await _handler.UpdateAsync(sold, request, CancellationToken.None).ConfigureAwait(true);
            if (!edited.Succeeded) { ErrorMessage = edited.Error; return; }

            StatusMessage = Strings.T("Sale {0} updated.", EditingSaleName ?? string.Empty);
            EditingSaleUuid = null;
            EditingSaleName = null;
            ResetCart();
            // Customers are reloaded so their points and debt show the balances after the sale.
            await LoadCustomersAsync(shop, CancellationToken.None).ConfigureAwait(true);
            SaleEdited?.Invoke(this, EventArgs.Empty);
            return;
        }

        var result = await _handler.HandleAsync(request, CancellationToken.None).ConfigureAwait(true);

        if (!result.Succeeded)
        {
            ErrorMessage = result.Error;
            return;
        }

        var changeDue = result.Receipt?.ChangeDue ?? 0m;
        var change = debtShown > 0
            ? Strings.T("{0} recorded as debt for {1}.", Format.Money(debtShown), customerName)
            : Strings.T("Change due: {0}.", Format.Money(changeDue));
        StatusMessage = result.PrintError is null
            ? Strings.T("Sale {0} complete. {1}", result.SaleNumber, change)
            : Strings.T("Sale {0} complete — receipt did not print ({1}). {2}", result.SaleNumber, result.PrintError, change);
        ResetCart();
        await LoadCustomersAsync(shop, CancellationToken.None).ConfigureAwait(true);
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>Words for the confirmation step.</summary>
    public string ConfirmationSummary()
    {
        var lines = new List<string>
        {
            Strings.T("Customer: {0}", SelectedCustomer?.Name ?? "Walk-in Customer"),
            Strings.T("Items: {0}", Cart.Count.ToString(System.Globalization.CultureInfo.CurrentCulture)),
            Strings.T("To pay: {0}", Format.Money(PayableTotal)),
        };

        if (IsSplit)
        {
            lines.AddRange(SplitLines.Select(line => $"{line.Method?.Name ?? "—"}: {Format.Money(ParseAmount(line.AmountText))}"));
        }
        else
        {
            lines.Add(Strings.T("Paid: {0} ({1})", Format.Money(ParseAmount(TenderedText)), SelectedPaymentMethod?.Name ?? "—"));
        }

        if (ChangeDue > 0)
        {
            lines.Add(Strings.T("Change: {0}", Format.Money(ChangeDue)));
        }

        return string.Join(Environment.NewLine, lines);
    }

    public void Dispose()
    {
        _pendingSearch?.Cancel();
        _pendingSearch?.Dispose();
        _pendingSearch = null;
        foreach (var line in Cart) line.PropertyChanged -= OnLineChanged;
        foreach (var tax in Taxes) tax.PropertyChanged -= OnTaxChoiceChanged;
    }

    // The tenders the handler takes: one per split part, or the single one.
    private List<TenderRequest>? Tenders()
    {
        if (IsSplit)
        {
            if (SplitLines.Count < 2)
            {
                ErrorMessage = "Split across at least two payment methods.";
                return null;
            }

            if (SplitLines.Any(line => line.Method is null))
            {
                ErrorMessage = "Choose a payment method for each part.";
                return null;
            }
            if (SplitLines.Any(line => ParseAmount(line.AmountText) <= 0))
            {
                ErrorMessage = "Give each part an amount.";
                return null;
            }

            var total = SplitLines.Sum(line => ParseAmount(line.AmountText));
            // The parts must match the amount to pay to within a cent; 9.995 against 10.00 passes,
            // 9.99 does not.
            if (Math.Abs(total - PayableTotal) >= 0.01m)
            {
                ErrorMessage = Strings.T("The parts add up to {0}, but {1} is to pay.", Format.Money(total), Format.Money(PayableTotal));
                return null;
            }

            return SplitLines.Select(line => new TenderRequest
            {
                MethodUuid = line.Method!.Uuid, MethodName = line.Method.Name,
                Amount = ParseAmount(line.AmountText),
            }).ToList();
        }

        var method = SelectedPaymentMethod;
        if (method is null)
        {
            ErrorMessage = "Choose a payment method.";
            return null;
        }

        var tendered = ParseAmount(TenderedText);

        // A customer leaves the rest unpaid on purpose, as debt against their
        // account; a walk-in has nobody to owe it.
        if (tendered < PayableTotal && !IsNamedCustomer)
        {
            ErrorMessage = "A walk-in customer pays in full. Choose a customer to record the rest as debt.";
            return null;
        }

        return
        [
            new TenderRequest
            {
                MethodUuid = method.Uuid, MethodName = method.Name,
                Amount = tendered,
            },
        ];
    }

    private void AddLine(ProductSummary product, decimal quantity, decimal? fixedPrice)
    {
        var line = new SellLine { Product = product, Quantity = quantity, FixedPrice = fixedPrice };
        line.PropertyChanged += OnLineChanged;
        Cart.Add(line);
        RecalculateTotals();
    }

    private void ResetCart()
    {
        foreach (var line in Cart) line.PropertyChanged -= OnLineChanged;
        Cart.Clear();
        SearchTerm = string.Empty;
        SearchResults.Clear();
        DiscountText = string.Empty;
        // Clearing the paid field here must not count as the cashier typing, or the next sale's
        // paid figure would stop tracking its total.
        _fillingPaid = true;
        TenderedText = string.Empty;
        _fillingPaid = false;
        // Reset after the clear, so the paid figure follows the total again from the first line of
        // the next sale.
        _paidTyped = false;
        RedeemText = string.Empty;
        EndSplit();
        UseWalkIn();
        foreach (var tax in Taxes) tax.IsSelected = false;
        RecalculateTotals();
        // Back to the opening page of the shop's catalogue.
        _ = LoadBrowseAsync();
    }

    private void OnLineChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(SellLine.Quantity) or nameof(SellLine.FixedPrice))
        {
            RecalculateTotals();
        }
    }

    private void OnTaxChoiceChanged(object? sender, PropertyChangedEventArgs e) => RecalculateTotals();

    /// <summary>
    /// Whole-sale discount, then tax, then points, then the tender/change.
    /// Discount is a percentage or a fixed amount.
    /// </summary>
    private void RecalculateTotals()
    {
        // The chosen rates add up to one rate over the discounted goods.
        var taxRate = Taxes.Where(t => t.IsSelected).Sum(t => t.Option.RatePercent);
        var totals = CartCalculator.Calculate(
            Cart.Select(line => line.Pricing),
            ParseAmount(DiscountText), DiscountType, taxRate);

        Subtotal = totals.Subtotal;
        DiscountAmount = totals.DiscountAmount;
        TaxAmount = totals.TaxAmount;
        GrandTotal = totals.GrandTotal;

        var name = SelectedCustomer?.Name;
        // What may be redeemed is capped by the bill after discount and tax, and by the points
        // held.
        var allowed = LoyaltyPolicy.MaxRedeemable(totals.GrandTotal, SelectedCustomer?.LoyaltyPoints ?? 0, name);
        // Text that does not parse as a plain whole number (no sign, spaces or separators) counts
        // as zero points asked for.
        RedeemedPoints = LoyaltyPolicy.EffectiveRedeem(
            int.TryParse(RedeemText.Trim(), System.Globalization.NumberStyles.None,
                System.Globalization.CultureInfo.InvariantCulture, out var asked) ? asked : 0, allowed);
        RedeemValue = LoyaltyPolicy.RedeemValue(RedeemedPoints);
        PayableTotal = LoyaltyPolicy.PayableTotal(totals.GrandTotal, RedeemedPoints);
        RedeemHint = CanRedeem
            ? Localization.Strings.T("{0} points held · up to {1} usable on this sale", SelectedCustomer!.LoyaltyPoints.ToString(System.Globalization.CultureInfo.InvariantCulture), allowed.ToString(System.Globalization.CultureInfo.InvariantCulture))
            : null;

        // Keep the tendered amount tracking the total while the cashier has
        // not typed their own figure.
        if (!_paidTyped && !IsSplit)
        {
            _fillingPaid = true;
            // Writing TenderedText raises OnTenderedTextChanged; with _fillingPaid set it is not
            // taken as the cashier typing, so the figure keeps following the total. A zero total
            // leaves the field empty rather than showing "0".
            TenderedText = PayableTotal != 0 ? PayableTotal.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : string.Empty;
            _fillingPaid = false;
        }

        // A split counts every part; otherwise only the single tendered figure.
        var paid = IsSplit ? SplitLines.Sum(line => ParseAmount(line.AmountText)) : ParseAmount(TenderedText);

        SplitRemaining = IsSplit ? PayableTotal - paid : 0;
        SplitRemainingText = SplitRemaining > 0
            ? Localization.Strings.T("{0} still to cover.", Format.Money(SplitRemaining))
            : SplitRemaining == 0
                ? "The parts cover the total."
                : Localization.Strings.T("{0} more than the total.", Format.Money(-SplitRemaining));

        // Change is only given on a single tender; a split has to match the total, which Tenders
        // checks.
        ChangeDue = !IsSplit && paid > PayableTotal ? paid - PayableTotal : 0;

        // What is left unpaid becomes the named customer's debt.
        AmountDue = paid < PayableTotal ? PayableTotal - paid : 0;
        // No notice during a split: Tenders makes the parts match the total, so a split sale never
        // leaves debt.
        DebtNotice = Cart.Count > 0 && IsNamedCustomer && AmountDue > 0 && !IsSplit
            ? Localization.Strings.T("{0} will be recorded as debt for {1}.", Format.Money(AmountDue), SelectedCustomer!.Name)
            : null;
    }

    /// <summary>
    /// Commas are dropped as group separators, so "1,250.5" reads as 1250.5. Text that cannot be
    /// parsed, and negative numbers, count as zero.
    /// </summary>
    private static decimal ParseAmount(string? text) =>
        !string.IsNullOrWhiteSpace(text)
        && decimal.TryParse(text.Replace(",", string.Empty, StringComparison.Ordinal).Trim(), System.Globalization.NumberStyles.Number,
            System.Globalization.CultureInfo.InvariantCulture, out var parsed)
        && parsed >= 0
            ? parsed
            : 0m;

    partial void OnSelectedCustomerChanged(CustomerRecord? value)
    {
        // A null from the cashier goes back to walk-in. The reassignment runs this handler again
        // with walk-in, which then recalculates, so returning early here avoids a second pass.
        // With no walk-in on the list, null is kept.
        if (value is null && !_reloadingCustomers)
        {
            var walkIn = WalkIn();
            if (walkIn is not null)
            {
                SelectedCustomer = walkIn;
                return;
            }
        }

        RecalculateTotals();
    }

    partial void OnCustomerQueryChanged(string value)
    {
        CustomerSuggestions.Clear();
        var term = value.Trim();
        if (term.Length == 0) return;

        foreach (var customer in _customerList
                     .Where(customer => customer.Name.Contains(term, StringComparison.OrdinalIgnoreCase)
                                        || (customer.Phone?.Contains(term, StringComparison.OrdinalIgnoreCase) ?? false))
                     .Take(CustomerSuggestionLimit))
        {
            CustomerSuggestions.Add(customer);
        }
    }

    partial void OnRedeemTextChanged(string value) => RecalculateTotals();

    partial void OnIsSplitChanged(bool value) => RecalculateTotals();

    partial void OnSearchTermChanged(string value) => _ = SearchAsync();

    partial void OnDiscountTextChanged(string value) => RecalculateTotals();

    partial void OnDiscountTypeChanged(DiscountType value) => RecalculateTotals();

    partial void OnTenderedTextChanged(string value)
    {
        // Only a change the cashier made stops the paid figure tracking the total; fills done by
        // this class set _fillingPaid around the write.
        if (!_fillingPaid) _paidTyped = true;
        RecalculateTotals();
    }
}
