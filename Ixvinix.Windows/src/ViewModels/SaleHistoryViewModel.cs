using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Records;
using Ixvinix.Application.Reports;
using Ixvinix.Application.Sales;
using Ixvinix.Domain.Receipts;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// Every sale rung at a shop, searched, filtered, sorted and reprinted.
///
/// Reads through <see cref="ISaleHistory"/> for the shop set in <see cref="ShopUuid"/>, so a
/// tab keeps showing the shop it was opened for however long it stays open.
/// </summary>
public sealed partial class SaleHistoryViewModel : ObservableObject, IDisposable
{
    /// <summary>How long a typed letter waits before it searches again.</summary>
    private static readonly TimeSpan SearchDebounce = TimeSpan.FromMilliseconds(120);

    /// <summary>The payment-method filter's "no filter" entry, shown first in the combo box.</summary>
    public const string AllTenders = "All tenders";

    /// <summary>Rows fetched at a time. The list keeps asking for more as the clerk scrolls,
    /// so a shop with years of receipts never holds them all.</summary>
    private const int PageSize = 60;

    private readonly Ixvinix.Application.Sales.ISaleHistory _history;
    private readonly IReceiptPrinter? _printer;
    private readonly ISaleChanges? _changes;
    private readonly IClock _clock;
    private readonly IReceiptHeader? _header;

    public string? ShopUuid { get; set; }
    public string? ShopName { get; set; }

    private readonly ReloadGate _reloads = new();

    /// <summary>Everything matching what is on screen, fetched a screenful at a time.</summary>
    public ObservableCollection<SaleHistoryItem> ReceiptLines { get; } = [];
    public ObservableCollection<SaleHistoryPayment> ReceiptPayments { get; } = [];

    /// <summary>The payment methods this shop has used, for the filter box.</summary>
    public ObservableCollection<string> Tenders { get; } = [AllTenders];

    private CancellationTokenSource? _pending;
    private bool _rebuildingTenders;

    public SaleHistoryViewModel(
        Ixvinix.Application.Sales.ISaleHistory history,
        IReceiptPrinter? printer = null,
        ISaleChanges? changes = null,
        IClock? clock = null,
        IReceiptHeader? header = null)
    {
        _history = history;
        _printer = printer;
        _changes = changes;
        // Without a clock given, the system clock decides the edit windows.
        _clock = clock ?? new SystemClock();
        _header = header;
    }

    /// <summary>
    /// Print the highlighted sale again, rebuilt from the shop, cashier and payments stored
    /// then - not from today's prices - through the same printer a fresh receipt uses.
    /// </summary>
    public async Task<string?> ReprintAsync()
    {
        // `_shown` is read once, before any await. A selection changed during printing then cannot
        // mix two sales into one receipt.
        SaleHistoryDetail? detail = _shown;
        if (detail is null || _printer is null)
        {
            return Strings.T("Choose a sale first.");
        }

        SaleHistoryEntry sale = detail.Sale;
        Receipt receipt = await BuildReceiptAsync(detail).ConfigureAwait(true);

        HardwareResult result = await _printer.PrintAsync(receipt).ConfigureAwait(true);
        return result.Succeeded
            ? Strings.T("Receipt {0} sent to the printer.", sale.SaleName)
            : Strings.T("The receipt did not print: {0}", result.Error ?? string.Empty);
    }

    /// <summary>The receipt for a stored sale, with the shop's printed header where one is
    /// set. Built the same way for a print and a preview, so the picture and the page agree.</summary>
    private async Task<Receipt> BuildReceiptAsync(SaleHistoryDetail detail)
    {
        SaleHistoryEntry sale = detail.Sale;
        string shop = ShopUuid ?? string.Empty;
        // The shop's printed header is asked for only when both a shop and a header source are
        // set. Without it, the receipt carries `ShopName`, or a fixed name when that is unset too.
        ReceiptBranding? branding = shop.Length > 0 && _header is not null
            ? await _header.ForShopAsync(shop).ConfigureAwait(true)
            : null;
        SessionPlan? plan = Who.Plan;

        return new Receipt
        {
            Shop = branding?.Shop ?? new ReceiptShop { Name = ShopName ?? "Ixvinix" },
            SaleNumber = sale.SaleName,
            IssuedAt = sale.CreatedAt,
            CashierName = Who.UserName,
            CustomerName = sale.CustomerName,
            Lines = [.. detail.Items.Select(item => new ReceiptLine
            {
                Description = item.ProductName,
                Quantity = item.Quantity,
                UnitPrice = item.Price,
                LineTotal = item.LineTotal,
            })],
            Subtotal = sale.TotalAmount - sale.TaxAmount + sale.DiscountAmount,
            DiscountTotal = sale.DiscountAmount,
            Taxes = sale.TaxAmount > 0
                ? [new ReceiptTax { Label = detail.TaxLabel ?? "Tax", Amount = sale.TaxAmount }]
                : [],
            Total = sale.TotalAmount,
            Payments = [.. detail.Payments.Select(payment => new ReceiptPayment
            {
                Method = payment.MethodName,
                Amount = payment.Amount,
            })],
            AmountPaid = sale.AmountPaid,
            AmountDue = sale.AmountDue,
            FooterText = branding?.Footer,
            BrandingAllowed = plan?.Allows("custom_receipt_branding") == true,
            WhiteLabel = plan?.Allows("white_label_branding") == true,
            IsReprint = true,
        };
    }

    /// <summary>The session whose rights are checked; the signed-in one unless set.</summary>
    public SessionState? Session { get; set; }

    /// <summary>
    /// Rights are checked against the session set here, or else the signed-in one at the moment of
    /// asking.
    /// </summary>
    private SessionState Who => Session ?? Access.Current;

    /// <summary>
    /// What may still be done to the sale on screen, and why not if not.
    /// </summary>
    [ObservableProperty] public partial bool CanEdit { get; set; }
    [ObservableProperty] public partial bool CanCancel { get; set; }
    [ObservableProperty] public partial bool CanDelete { get; set; }
    [ObservableProperty] public partial bool CanMoveDate { get; set; }
    [ObservableProperty] public partial string LockedText { get; set; } = string.Empty;

    private SaleHistoryDetail? _shown;

    /// <summary>The sale now shown, or <c>null</c> with nothing chosen.</summary>
    public SaleHistoryDetail? Shown => _shown;

    private void UpdateActions()
    {
        if (_shown is not { } detail || _changes is null)
        {
            // Without a change service nothing can be done to any sale, whatever the session's
            // rights.
            CanEdit = CanCancel = CanDelete = CanMoveDate = false;
            LockedText = string.Empty;
            return;
        }

        SaleHistoryEntry sale = detail.Sale;
        DateTimeOffset now = _clock.Now;
        SessionState who = Who;
        // One edit-window answer serves both edit and cancel. An already cancelled sale can be
        // neither edited nor cancelled again.
        bool editable = EditWindow.CanEdit(sale.CreatedAt, now, who, "EDIT_SALE_AFTER_DAY_PASSED");
        CanEdit = editable && !sale.IsCancelled && who.Can("UPDATE_SALES");
        CanCancel = editable && !sale.IsCancelled && who.Can("UPDATE_SALES");
        // Deleting follows its own window and right, and does not look at whether the sale is
        // cancelled.
        CanDelete = EditWindow.CanDelete(sale.CreatedAt, now) && who.Can("DELETE_SALES");
        CanMoveDate = EditWindow.CanMoveDate(sale.CreatedAt, now, who, "EDIT_SALE_AFTER_DAY_PASSED");
        LockedText = Strings.T(EditWindow.ClosedMessage(sale.CreatedAt, now, who, "EDIT_SALE_AFTER_DAY_PASSED"));
    }

    /// <summary>
    /// Cancel the sale on screen - its stock goes back, or is lost - and record who, when and
    /// why. <c>null</c> means it worked; otherwise the reason to show.
    /// </summary>
    public async Task<string?> CancelSaleAsync(bool resalable, string reason, decimal fee)
    {
        // A shop is required because every change is addressed to a shop and a sale together.
        if (_shown is not { Sale: var sale } || _changes is null || (ShopUuid ?? string.Empty).Length == 0)
        {
            return Strings.T("Choose a sale first.");
        }

        // The rights are checked again at the moment of the change, not only when the sale
        // was shown.
        UpdateActions();
        if (!CanCancel)
        {
            return LockedText.Length > 0 ? LockedText : Strings.T("This sale cannot be cancelled.");
        }

        SaleChangeResult outcome = await _changes.CancelAsync(ShopUuid!, sale.Uuid, resalable, reason, fee).ConfigureAwait(true);
        if (!outcome.Succeeded)
        {
            return Strings.T(outcome.Error ?? "The sale could not be cancelled.");
        }

        // After a cancel the same sale is shown again with its new status and note, rather than
        // reloading the whole list.
        await ReloadShownAsync(ShopUuid!, sale).ConfigureAwait(true);
        StatusMessage = resalable
            ? Strings.T("Sale {0} cancelled and its goods put back in stock.", sale.SaleName)
            : Strings.T("Sale {0} cancelled.", sale.SaleName);
        return null;
    }

    /// <summary>Delete the sale on screen - but only one made today. <c>null</c> on success,
    /// otherwise the reason, which offers an alternative: cancel it, or record a return.</summary>
    public async Task<string?> DeleteSaleAsync()
    {
        if (_shown is not { Sale: var sale } || _changes is null || (ShopUuid ?? string.Empty).Length == 0)
        {
            return Strings.T("Choose a sale first.");
        }

        // Checked again at the moment of the change, as when cancelling.
        UpdateActions();
        if (!CanDelete)
        {
            return Strings.T("Only today's sales can be deleted. Cancel it, or record a return instead.");
        }

        SaleChangeResult outcome = await _changes.DeleteAsync(ShopUuid!, sale.Uuid).ConfigureAwait(true);
        if (!outcome.Succeeded)
        {
            return Strings.T(outcome.Error ?? "The sale could not be deleted.");
        }

        // A deleted sale is gone, so the whole list and its totals are reloaded. That reload also
        // clears the selection.
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        StatusMessage = Strings.T("Sale {0} deleted.", sale.SaleName);
        return null;
    }

    /// <summary>Move the sale on screen to another day - only one made today, by someone
    /// allowed to edit past days. <c>null</c> on success.</summary>
    public async Task<string?> MoveDateAsync(DateOnly day)
    {
        if (_shown is not { Sale: var sale } || _changes is null || (ShopUuid ?? string.Empty).Length == 0)
        {
            return Strings.T("Choose a sale first.");
        }

        // Checked again at the moment of the change, as when cancelling.
        UpdateActions();
        if (!CanMoveDate)
        {
            return Strings.T("Only a sale dated today can be moved, by someone allowed to edit past days.");
        }
        // The shop's creation date bounds the days a sale may move to. Any reason returned stops
        // the move before the store is asked.
        DateTimeOffset? created = await _changes.ShopCreatedAsync(ShopUuid!).ConfigureAwait(true);
        string? reason = EditWindow.DateProblem(day, _clock.Now, created);
        if (reason is not null)
        {
            return Strings.T(reason);
        }

        SaleChangeResult outcome = await _changes.MoveDateAsync(ShopUuid!, sale.Uuid, day).ConfigureAwait(true);
        if (!outcome.Succeeded)
        {
            return Strings.T(outcome.Error ?? "The date could not be changed.");
        }

        // A moved sale may fall outside the period on screen, so the list and totals are rebuilt.
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        StatusMessage = Strings.T("Sale {0} moved to {1}.", sale.SaleName, day.ToString("d MMM yyyy", CultureInfo.CurrentCulture));
        return null;
    }

    private async Task ReloadShownAsync(string shop, SaleHistoryEntry sale)
    {
        // If the sale cannot be read back, the screen keeps what it showed before the change.
        SaleHistoryDetail? refreshed = await _history.GetDetailAsync(shop, sale.Uuid, CancellationToken.None).ConfigureAwait(true);
        if (refreshed is not null)
        {
            Selected = refreshed.Sale;
            Show(refreshed);
        }
    }

    /// <summary>
    /// The sale on screen as a self-contained HTML page - the same the till prints, and the
    /// same imprinted header - for the Preview action: shown in a window, and if wanted
    /// saved as a PDF through that window's own print dialog. Built from the stored sale,
    /// cashier and payments, printed again, never today's prices. <c>null</c> with nothing
    /// chosen.
    /// </summary>
    public async Task<string?> ReceiptHtmlAsync()
    {
        if (Shown is not { } detail)
        {
            return null;
        }

        Receipt receipt = await BuildReceiptAsync(detail).ConfigureAwait(true);
        SaleHistoryEntry sale = detail.Sale;
        ReceiptShop shop = receipt.Shop;

        // Every value taken from stored data goes through `Html`, so markup in a name, address or
        // line cannot alter the page.
        string shopBox = string.Concat(shop.AddressLines.Select(line => $"<div class=m>{Html(line)}</div>"));
        string shopPhone = string.IsNullOrEmpty(shop.Phone) ? string.Empty : $"<div class=m>Tel: {Html(shop.Phone)}</div>";
        string shopEmail = string.IsNullOrEmpty(shop.Email) ? string.Empty : $"<div class=m>{Html(shop.Email)}</div>";
        string allShop = shopBox + shopPhone + shopEmail +
            (string.IsNullOrEmpty(shop.TaxNumber) ? string.Empty : $"<div class=m>{Html(Strings.T("Tax ID"))}: {Html(shop.TaxNumber)}</div>");

        string rows = string.Concat(receipt.Lines.Select(line =>
            $"<tr><td>{Html(line.Description)}</td><td class=n>{Html(Format.Quantity(line.Quantity, line.Unit))}</td>" +
            $"<td class=n>{Html(Money(line.UnitPrice))}</td><td class=n>{Html(Money(line.LineTotal))}</td></tr>"));

        string totals = Row(Strings.T("Subtotal"), Money(receipt.Subtotal)) +
            (receipt.DiscountTotal > 0 ? Row(Strings.T("Discount"), "- " + Money(receipt.DiscountTotal)) : string.Empty) +
            string.Concat(receipt.Taxes.Select(tax => Row(tax.Label, Money(tax.Amount)))) +
            Row(Strings.T("TOTAL"), Money(receipt.Total), "g") +
            Row(Strings.T("Paid"), Money(receipt.AmountPaid.GetValueOrDefault())) +
            (receipt.AmountDue > 0 ? Row(Strings.T("Balance due"), Money(receipt.AmountDue), "d") : string.Empty);

        // `Distinct` shows a method once when a sale was split over several payments of the same
        // kind. With no payments, a dash is shown instead.
        string payment = string.Join(" + ", receipt.Payments.Select(p => p.Method).Distinct());

        // A shop's own footer is used only when its plan allows custom branding. Otherwise the
        // fixed footer is used.
        string footer = receipt.BrandingAllowed && !string.IsNullOrEmpty(receipt.FooterText)
            ? receipt.FooterText!
            : "Asante kwa kununua nasi — Thank you for your business!";

        return $$"""
           <!doctype html><html><head><meta charset="utf-8"><title>{{Html(receipt.SaleNumber)}}</title>
           <style>
           body{font-family:DejaVu Sans,Segoe UI,Arial,sans-serif;max-width:320px;margin:20px auto;color:#111;font-size:11px}
           .h{text-align:center}.s{font-size:15px;font-weight:700}.m{color:#555}
           table{width:100%;border-collapse:collapse}td,th{padding:2px 0;vertical-align:top}
           th{text-align:left;font-size:10px;color:#555;border-bottom:1px solid #ccc}.n{text-align:right;white-space:nowrap}
           .meta td{padding:1px 0}.g td{font-weight:700;font-size:13px;border-top:1px solid #111;padding-top:4px}
           .d td{font-weight:700;color:#b00}hr{border:0;border-top:1px dashed #999;margin:8px 0}
           .f{text-align:center;color:#555;margin-top:10px;font-size:10px}.r{text-align:center;font-weight:700;margin:4px 0}
           @media print{body{margin:0 auto} }
           </style></head><body onload="window.print()">
           <div class=h><div class=s>{{Html(shop.Name)}}</div>{{allShop}}</div>
           <div class=r>*** {{Html(Strings.T("REPRINT"))}} ***</div>
           <hr>
           <table class=meta><tr>
           <td><b>{{Html(Strings.T("Receipt"))}}:</b> {{Html(receipt.SaleNumber)}}<br><b>{{Html(Strings.T("Date"))}}:</b> {{Html(receipt.IssuedAt.ToLocalTime().ToString("dd MMM yyyy HH:mm", CultureInfo.InvariantCulture))}}</td>
           <td class=n><b>{{Html(Strings.T("Customer"))}}:</b> {{Html(receipt.CustomerName ?? Strings.T("Walk-in Customer"))}}<br><b>{{Html(Strings.T("Payment"))}}:</b> {{Html(payment.Length > 0 ? payment : "—")}}</td>
           </tr></table>
           <hr>
           <table><thead><tr><th>{{Html(Strings.T("Item"))}}</th><th class=n>{{Html(Strings.T("Qty"))}}</th><th class=n>{{Html(Strings.T("Price"))}}</th><th class=n>{{Html(Strings.T("Subtotal"))}}</th></tr></thead>
           <tbody>{{rows}}</tbody></table>
           <hr>
           <table>{{totals}}</table>
           {{(sale.IsCancelled ? "<div class=r>" + Html(Strings.T("CANCELLED")) + "</div>" : string.Empty)}}
           {{(string.IsNullOrEmpty(receipt.CashierName) ? string.Empty : $"<table class=meta><tr><td class=m>{Html(Strings.T("Printed by"))}</td><td class=n>{Html(receipt.CashierName)}</td></tr></table>")}}
           <div class=f>{{Html(footer)}}{{(receipt.WhiteLabel ? string.Empty : "<br>Powered by IxviNix Pro · till-vendor.example")}}</div>
           </body></html>
           """;
    }

    /// <summary>
    /// `null` becomes an empty string, so a missing field prints as nothing rather than failing.
    /// </summary>
    internal static string Html(string? text) => System.Net.WebUtility.HtmlEncode(text ?? string.Empty);
    /// <summary>
    /// Amounts use invariant formatting with two decimals, so 1234.5 prints as "1,234.50" in every
    /// culture.
    /// </summary>
    internal static string Money(decimal amount) => amount.ToString("#,##0.00", CultureInfo.InvariantCulture);
    internal static string T(string text) => Strings.T(text);

    /// <summary>
    /// Without a class, the row has no attribute at all. "g" marks the grand total and "d" the
    /// balance due in the page's style.
    /// </summary>
    internal static string Row(string label, string value, string? css = null) =>
        $"<tr{(css is null ? string.Empty : " class=" + css)}><td class=m>{Html(label)}</td><td class=n>{Html(value)}</td></tr>";

    [ObservableProperty] public partial bool IsBusy { get; set; }
    [ObservableProperty] public partial IncrementalSaleHistory? Sales { get; set; }
    [ObservableProperty] public partial SalePeriod Period { get; set; } = SalePeriod.Today;
    [ObservableProperty] public partial SaleStatusFilter Status { get; set; }
    [ObservableProperty] public partial SaleSortBy SortBy { get; set; } = SaleSortBy.DateDesc;
    [ObservableProperty] public partial string SearchTerm { get; set; } = string.Empty;
    [ObservableProperty] public partial string SelectedTender { get; set; } = AllTenders;
    [ObservableProperty] public partial string? StatusMessage { get; set; }

    /// <summary>
    /// Sales and total for the filter on screen, and how that compares with the period
    /// before - so opening this page answers "how are the last two days going?" without
    /// anyone adding rows up.
    /// </summary>
    [ObservableProperty] public partial string TotalCountText { get; set; } = "—";
    [ObservableProperty] public partial string TotalAmountText { get; set; } = "—";
    [ObservableProperty] public partial string PeriodLabel { get; set; } = "Today";

    private decimal _lastTotal;
    [ObservableProperty] public partial string ChangeText { get; set; } = string.Empty;

    /// <summary>The average sale for the filter on screen.</summary>
    [ObservableProperty] public partial string AverageText { get; set; } = string.Empty;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasSelection))]
    public partial SaleHistoryEntry? Selected { get; set; }

    public bool HasSelection => Selected is not null;

    [ObservableProperty] public partial string ReceiptReference { get; set; } = string.Empty;
    [ObservableProperty] public partial string ReceiptIssuedAt { get; set; } = string.Empty;
    [ObservableProperty] public partial string ReceiptCustomer { get; set; } = "Walk-in customer";
    [ObservableProperty] public partial string ReceiptSubtotal { get; set; } = "—";
    [ObservableProperty] public partial string ReceiptDiscount { get; set; } = "—";
    [ObservableProperty] public partial string ReceiptTaxLabel { get; set; } = "Tax";
    [ObservableProperty] public partial string ReceiptTax { get; set; } = "—";
    [ObservableProperty] public partial string ReceiptTotal { get; set; } = "—";
    [ObservableProperty] public partial string ReceiptPaid { get; set; } = "—";
    [ObservableProperty] public partial string ReceiptDue { get; set; } = "—";
    [ObservableProperty] public partial bool HasDiscount { get; set; }
    [ObservableProperty] public partial bool HasTax { get; set; }
    [ObservableProperty] public partial bool HasBalance { get; set; }
    [ObservableProperty] public partial bool IsCancelled { get; set; }
    [ObservableProperty] public partial string CancelNote { get; set; } = string.Empty;

    private static string CancelledNote(SaleHistoryEntry sale)
    {
        // Only the exact status "cancelled_resalable" counts as stock returned. Any other
        // cancelled status reads as written off.
        string how = sale.SaleStatus == "cancelled_resalable" ? "stock returned to the shelf" : "stock written off";
        string reason = string.IsNullOrWhiteSpace(sale.CancelReason) ? "No reason recorded" : sale.CancelReason!;
        // The fee is mentioned only when one was kept, that is, above zero.
        return sale.CancelFee > 0
            ? Strings.T("{0} — {1}, {2} fee kept", reason, how, Format.Currency(sale.CancelFee))
            : reason + " — " + how;
    }

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => _reloads.RunAsync(() => LoadOnceAsync(cancellationToken));

    private async Task LoadOnceAsync(CancellationToken cancellationToken)
    {
        string shop = ShopUuid ?? string.Empty;
        if (shop.Length == 0)
        {
            return;
        }

        IsBusy = true;
        try
        {
            await LoadTendersAsync(shop, cancellationToken).ConfigureAwait(true);

            // The period's name, for the summary above the list.
            PeriodLabel = Label(Period);

            // The old selection goes before the new list arrives. A sale from the previous filter
            // then cannot stay open with its buttons live.
            ClearSelection();

            var sales = new IncrementalSaleHistory(
                (int offset, CancellationToken token) => _history.GetPageAsync(BuildFilter(shop, offset), token),
                OnFirstPage);

            // Prime the list so the count above is real before the clerk scrolls down
            // expecting more rows than the first screenful holds.
            await sales.LoadMoreItemsAsync(PageSize).AsTask(cancellationToken).ConfigureAwait(true);
            // `Sales` is assigned only after the first page has arrived, so the list on screen and
            // the totals above it always come from the same filter.
            Sales = sales;

            ChangeText = string.Empty;

            // The same filters over the period before this one, so the change arrives after
            // the list rather than holding it up.
            (DateTimeOffset from, DateTimeOffset to)? previous =
                ReportPeriods.Previous(Period, DateTimeOffset.Now, null, null);
            if (previous is not null)
            {
                // Only `TotalAmount` of the earlier period is read, so a single row is asked for.
                // The same search, tender and status apply over the exact earlier dates.
                SaleHistoryPage earlier = await _history
                    .GetPageAsync(BuildFilter(shop, 0) with { Period = SalePeriod.CustomRange, From = previous.Value.from, To = previous.Value.to, Limit = 1 }, cancellationToken)
                    .ConfigureAwait(true);

                // `_lastTotal` is written by `OnFirstPage` while the list is primed above. The
                // comparison must therefore come after that await, or it would compare against the
                // previous filter's total.
                ChangeText = DashboardViewModel.Change(_lastTotal, earlier.TotalAmount, Strings.T(ReportPeriods.PreviousName(Period)));
            }
        }
        catch (OperationCanceledException)
        {
            // A newer load - another keystroke, another filter - has taken over.
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Everything a page fetch counts from, with the offset as the only thing that differs
    /// between one screenful and the next.
    /// </summary>
    private SaleHistoryFilter BuildFilter(string shop, int offset) => new()
    {
        ShopUuid = shop,
        Period = Period,
        SearchTerm = string.IsNullOrWhiteSpace(SearchTerm) ? null : SearchTerm,
        PaymentMethod = SelectedTender is null || SelectedTender == AllTenders ? null : SelectedTender,
        SaleStatus = Status,
        SortBy = SortBy,
        Offset = offset,
        Limit = PageSize,
    };

    /// <summary>The totals for the whole filter, taken from the first page only rather than
    /// from every screenful.</summary>
    private void OnFirstPage(SaleHistoryPage page)
    {
        // The count uses invariant digits and singular only for exactly one sale.
        TotalCountText = page.TotalCount == 1 ? "1 sale" : $"{page.TotalCount.ToString(CultureInfo.InvariantCulture)} sales";
        TotalAmountText = Format.Currency(page.TotalAmount);
        _lastTotal = page.TotalAmount;
        // The average is skipped for an empty period so there is no division by zero. For example,
        // 1,050 over 4 sales gives 262.50.
        AverageText = page.TotalCount > 0 ? Strings.T("Average sale {0}", Format.Money(page.TotalAmount / page.TotalCount)) : string.Empty;
        // The message is cleared whenever there are sales, so an old "no sales" note never
        // lingers.
        StatusMessage = page.TotalCount == 0 ? "No sales " + PeriodLabel.ToLowerInvariant() + "." : null;
    }

    [RelayCommand]
    public async Task SetPeriodAsync(string period)
    {
        // A name that is not a known period loads all time rather than failing.
        Period = Enum.TryParse(period, out SalePeriod parsed) ? parsed : SalePeriod.All;
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
    }

    [RelayCommand]
    public async Task SetStatusAsync(string status)
    {
        // A name that is not a known status shows every status.
        Status = Enum.TryParse(status, out SaleStatusFilter parsed) ? parsed : SaleStatusFilter.All;
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
    }

    /// <summary>
    /// A click on a column header re-sorts: the same column flips between high-to-low and
    /// low-to-high, a different one starts high-to-low. Dates and amounts start there
    /// because "which were biggest" is the question on a shop's page more often than "which
    /// were smallest".
    /// </summary>
    [RelayCommand]
    public async Task ToggleSortAsync(string column)
    {
        // "Customer" always sorts A to Z. Any column other than Amount or Customer, including the
        // date, flips between newest and oldest.
        SortBy = column switch
        {
            "Amount" => SortBy == SaleSortBy.AmountDesc ? SaleSortBy.AmountAsc : SaleSortBy.AmountDesc,
            "Customer" => SaleSortBy.CustomerName,
            _ => SortBy == SaleSortBy.DateDesc ? SaleSortBy.DateAsc : SaleSortBy.DateDesc,
        };

        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
    }

    /// <summary>
    /// Re-reads the tender list so it covers every method stored against this shop's
    /// sales, while keeping whatever was chosen where it still exists.
    /// </summary>
    private async Task LoadTendersAsync(string shop, CancellationToken cancellationToken)
    {
        IReadOnlyList<string> methods = await _history.GetPaymentMethodsAsync(shop, cancellationToken).ConfigureAwait(true);

        // Every load asks which tenders exist, and usually the answer is the one already on
        // screen. Rebuilding the list then would reset the combo box it sits in - losing what
        // the clerk was in the middle of choosing.
        if (Tenders.Count == methods.Count + 1 && methods.All(Tenders.Contains))
        {
            return;
        }

        string? previous = SelectedTender;

        // Set before `Clear`, because clearing the list can itself push a change into
        // `SelectedTender` through the bound combo box.
        _rebuildingTenders = true;
        try
        {
            Tenders.Clear();
            Tenders.Add(AllTenders);
            foreach (string method in methods)
            {
                Tenders.Add(method);
            }

            // The earlier choice survives only if that method still exists. Otherwise the filter
            // falls back to no filter, rather than naming a tender the combo box no longer lists.
            SelectedTender = previous is not null && Tenders.Contains(previous) ? previous : AllTenders;
        }
        finally
        {
            _rebuildingTenders = false;
        }
    }

    private static string Label(SalePeriod period) => period switch
    {
        SalePeriod.Today => "Today",
        SalePeriod.Yesterday => "Yesterday",
        SalePeriod.ThisWeek => "This week",
        SalePeriod.LastWeek => "Last week",
        SalePeriod.ThisMonth => "This month",
        SalePeriod.LastMonth => "Last month",
        SalePeriod.CustomRange => "Selected dates",
        _ => "All time",
    };

    public async Task SelectAsync(SaleHistoryEntry entry, CancellationToken cancellationToken = default)
    {
        string shop = ShopUuid ?? string.Empty;
        if (shop.Length == 0)
        {
            return;
        }

        Selected = entry;

        SaleHistoryDetail? detail = await _history.GetDetailAsync(shop, entry.Uuid, cancellationToken).ConfigureAwait(true);
        if (detail is null)
        {
            // The sale was removed between the list and the click, so nothing of it is kept on
            // screen.
            ClearSelection();
            StatusMessage = "That sale is no longer here. Refresh to see the current list.";
            return;
        }

        Show(detail);
    }

    public void ClearSelection()
    {
        Selected = null;
        ReceiptLines.Clear();
        ReceiptPayments.Clear();
        IsCancelled = false;
        CancelNote = string.Empty;
        // Clearing `_shown` before `UpdateActions` is what turns every action off.
        _shown = null;

        // No sale means nothing can be done to one - and this is what stops a sale someone
        // cleared being acted on by a button that still looks live.
        UpdateActions();
    }

    private void Show(SaleHistoryDetail detail)
    {
        // `_shown` is set first, because `UpdateActions` at the end reads it to decide the
        // buttons.
        _shown = detail;
        SaleHistoryEntry sale = detail.Sale;
        ReceiptReference = sale.SaleName;
        ReceiptIssuedAt = sale.CreatedAt.ToString("ddd d MMM yyyy, HH:mm", CultureInfo.CurrentCulture);
        ReceiptCustomer = sale.CustomerName ?? "Walk-in customer";

        ReceiptSubtotal = Format.Currency(sale.TotalAmount - sale.TaxAmount + sale.DiscountAmount);
        ReceiptDiscount = Format.Currency(sale.DiscountAmount);
        ReceiptTaxLabel = detail.TaxLabel ?? "Tax";
        ReceiptTax = Format.Currency(sale.TaxAmount);
        ReceiptTotal = Format.Currency(sale.TotalAmount);
        ReceiptPaid = Format.Currency(sale.AmountPaid);
        ReceiptDue = Format.Currency(sale.AmountDue);

        HasDiscount = sale.DiscountAmount > 0;
        HasTax = sale.TaxAmount > 0;
        HasBalance = sale.AmountDue > 0;
        IsCancelled = sale.IsCancelled;
        CancelNote = sale.IsCancelled ? CancelledNote(sale) : string.Empty;

        Replace(ReceiptLines, detail.Items);
        Replace(ReceiptPayments, detail.Payments);

        UpdateActions();
    }

    private static void Replace<T>(ObservableCollection<T> target, IReadOnlyList<T> source)
    {
        target.Clear();
        foreach (T item in source)
        {
            target.Add(item);
        }
    }

    private async Task DebouncedReloadAsync()
    {
        // The new source is stored, and its token taken, before the old one is cancelled, so a
        // keystroke arriving while the cancel is awaited finds the newest source in `_pending` and
        // cancels that one instead, and this reload keeps its own token.
        CancellationTokenSource? previous = _pending;
        _pending = new CancellationTokenSource();
        CancellationToken token = _pending.Token;
        if (previous is not null)
        {
            await previous.CancelAsync().ConfigureAwait(true);
            // The old source is disposed only after its cancel has been awaited. A wait or load
            // still holding its token has by then been told to stop.
            previous.Dispose();
        }

        try
        {
            // The same token covers the wait and the load. A newer keystroke therefore stops a
            // search that is still waiting and also one already fetching.
            await Task.Delay(SearchDebounce, token).ConfigureAwait(true);
            await LoadAsync(token).ConfigureAwait(true);
        }
        catch (OperationCanceledException)
        {
            // A newer keystroke - the search it started will load in its place.
        }
    }

    partial void OnSearchTermChanged(string value) => _ = DebouncedReloadAsync();

    partial void OnSelectedTenderChanged(string value)
    {
        // Rebuilding the tender list sets `SelectedTender` from inside a load. Without this guard
        // that assignment would start a second load while the first is still running.
        if (_rebuildingTenders)
        {
            return;
        }

        _ = LoadAsync(CancellationToken.None);
    }

    public void Dispose()
    {
        // Cancelling stops a search still waiting out its pause, so it cannot load after the page
        // has gone.
        _pending?.Cancel();
        _pending?.Dispose();
        _pending = null;
    }
}
