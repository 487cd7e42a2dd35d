using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Purchasing;
using Ixvinix.Application.Records;
using Ixvinix.Application.Returns;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The History filter labels and how each one maps onto a filter. The period
/// and sort lists are the purchase history page's, so the two never drift apart.
/// </summary>
public static class ReturnsFilters
{
    public static IReadOnlyList<string> Periods => PurchasesViewModel.Periods;

    public static IReadOnlyList<string> SortChoices => PurchasesViewModel.SortChoices;

    /// <summary>
    /// Any label not listed, including an unknown one, falls back to all time, so a renamed label
    /// widens the list rather than failing.
    /// </summary>
    public static Ixvinix.Application.Sales.SalePeriod PeriodOf(string label) => label switch
    {
        "Today" => Ixvinix.Application.Sales.SalePeriod.Today,
        "Yesterday" => Ixvinix.Application.Sales.SalePeriod.Yesterday,
        "This week" => Ixvinix.Application.Sales.SalePeriod.ThisWeek,
        "Last week" => Ixvinix.Application.Sales.SalePeriod.LastWeek,
        "This month" => Ixvinix.Application.Sales.SalePeriod.ThisMonth,
        "Last month" => Ixvinix.Application.Sales.SalePeriod.LastMonth,
        _ => Ixvinix.Application.Sales.SalePeriod.All,
    };

    /// <summary>
    /// Unknown labels sort newest first, matching the default branch in Apply.
    /// </summary>
    public static HistorySort SortOf(string label) => label switch
    {
        "Oldest first" => HistorySort.Oldest,
        "Highest amount" => HistorySort.Highest,
        "Lowest amount" => HistorySort.Lowest,
        _ => HistorySort.Newest,
    };

    public static IReadOnlyList<string> StatusChoices { get; } = ["All", "Completed", "Cancelled"];

    /// <summary>
    /// Only the exact labels narrow the list; anything else shows every status.
    /// </summary>
    public static ReturnStatusFilter StatusOf(string label) => label switch
    {
        "Completed" => ReturnStatusFilter.Completed,
        "Cancelled" => ReturnStatusFilter.Cancelled,
        _ => ReturnStatusFilter.All,
    };

    public static ReturnFilter Build(
        DateTimeOffset? from,
        DateTimeOffset? to,
        string? search,
        string status,
        string sort) =>
        new()
        {
            From = from,
            To = to,
            SearchTerm = string.IsNullOrWhiteSpace(search) ? null : search.Trim(),
            Status = StatusOf(status),
            Sort = SortOf(sort),
        };

    /// <summary>
    /// The filter, applied the same way for returns and for purchases — one
    /// rule rather than two that drift apart.
    /// </summary>
    public static IEnumerable<T> Apply<T>(
        IEnumerable<T> items,
        ReturnFilter filter,
        Func<T, DateTimeOffset> at,
        Func<T, decimal> amount,
        Func<T, bool> cancelled,
        Func<T, IEnumerable<string>> words)
    {
        ArgumentNullException.ThrowIfNull(filter);

        // A null term keeps every item; Build turns a blank search into null and trims the rest.
        var term = filter.SearchTerm;
        // From is inclusive and To exclusive, so adjacent periods share no instant; a missing
        // bound leaves that side open.
        var kept = items.Where(item =>
            (filter.From is not { } from || at(item) >= from)
            && (filter.To is not { } to || at(item) < to)
            && filter.Status switch
            {
                ReturnStatusFilter.Completed => !cancelled(item),
                ReturnStatusFilter.Cancelled => cancelled(item),
                _ => true,
            }
            && (term is null
                || words(item).Any(word => word?.Contains(term, StringComparison.CurrentCultureIgnoreCase) == true)));

        // Amount sorts break ties newest first, so equal refunds still show recent ones on top.
        return filter.Sort switch
        {
            HistorySort.Oldest => kept.OrderBy(at),
            HistorySort.Highest => kept.OrderByDescending(amount).ThenByDescending(at),
            HistorySort.Lowest => kept.OrderBy(amount).ThenByDescending(at),
            _ => kept.OrderByDescending(at),
        };
    }
}

/// <summary>
/// One row of the returns history.
/// </summary>
public sealed record ReturnRow(ReturnEntry Return)
{
    public string ItemsText => Return.ItemCount.ToString("N0", CultureInfo.CurrentCulture);

    /// <summary>How many units went back in all.</summary>
    public string UnitsText => Format.Quantity(Return.ItemQuantity);

    public string MethodText => Return.PaymentMethod;

    public string StatusText => Return.IsCancelled ? Strings.T("Cancelled") : Strings.T("Completed");

    /// <summary>
    /// A return with no customer name shows as a walk-in sale.
    /// </summary>
    public string Who => Return.CustomerName ?? "Walk-in Customer";

    public string When => Format.DayAndTime(Return.At);

    public string Refund => Format.Money(Return.TotalRefund);

    /// <summary>
    /// The line count uses the invariant culture while ItemsText uses the current one, so the same
    /// number can read differently in the two places.
    /// </summary>
    public string Detail
        => (Return.ItemCount == 1 ? "1 line" : $"{Return.ItemCount.ToString(CultureInfo.InvariantCulture)} lines")
           + $" · {Format.Quantity(Return.ItemQuantity)} units"
           + $" · {Return.PaymentMethod}";

    /// <summary>The reason this stock came back — or, for a cancelled one, why
    /// it came off again.</summary>
    public string ReasonText => Return.IsCancelled
        ? "Cancelled" + (Return.CancelReason is null ? string.Empty : $" — {Return.CancelReason}")
        : Return.Reason ?? "No reason given";

    public bool IsCancelled => Return.IsCancelled;

    /// <summary>
    /// A cancelled return can never be cancelled again; otherwise the edit window decides, which
    /// can allow older returns only with the EDIT_RETURN_AFTER_DAY_PASSED permission.
    /// </summary>
    public bool CanCancel => !Return.IsCancelled && EditWindow.CanEdit(Return.At, DateTimeOffset.Now, Access.Current, "EDIT_RETURN_AFTER_DAY_PASSED");

    public bool IsPending => Return.IsPending;
}

/// <summary>One row of the editor on the Returns page: a product, how many
/// are coming back, and the price it is coming back at.</summary>
public sealed partial class ReturnLineEditor : ObservableObject
{
    public required ProductSummary Product { get; init; }

    public string Name => Product.Name;

    /// <summary>"Bought at" has no honest equivalent here: what was paid for
    /// the refused stock lives with the batch, not the sale it went out on.
    /// So this column is what the product sells at today — the closest figure
    /// the device has, said for what it is, and overridable per line.</summary>
    public string SellsAtText => Strings.T("Sells at {0}", Format.Money(Product.RetailPrice));

    /// <summary>The default is one of each.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(RefundText))]
    public partial string QuantityText { get; set; } = "1";

    [ObservableProperty, NotifyPropertyChangedFor(nameof(RefundText))]
    public partial string UnitRefundText { get; set; } = string.Empty;

    public decimal Quantity => PurchaseLineEditor.Parse(QuantityText);

    public decimal UnitRefund => PurchaseLineEditor.Parse(UnitRefundText);

    /// <summary>
    /// Both parts come from the typed text, so an entry that does not parse yields whatever Parse
    /// returns rather than an error; for example 3 at 2.50 refunds 7.50.
    /// </summary>
    public decimal Refund => Quantity * UnitRefund;

    public string RefundText => Format.Money(Refund);

    /// <summary>
    /// Adding goes through the text so the refund total is re-announced through QuantityText.
    /// </summary>
    public void AddOne() => QuantityText = PurchaseLineEditor.Text(Quantity + 1);

    public void RemoveOne()
    {
        // Quantity never drops below one here; reaching zero takes typing it.
        if (Quantity > 1)
        {
            QuantityText = PurchaseLineEditor.Text(Quantity - 1);
        }
    }
}
