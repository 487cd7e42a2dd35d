using System.Globalization;

using Ixvinix.Application.PurchaseReturns;
using Ixvinix.Application.Records;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// One recorded return in the list, already in display order with the
/// values the row marks up.
/// </summary>
public sealed record PurchaseReturnRow(PurchaseReturnEntry Return)
{
    /// <summary>
    /// Same day-and-time format as When, but without the purchase suffix, so the date column stays
    /// short.
    /// </summary>
    public string DateText => Format.DayAndTime(Return.At);

    /// <summary>
    /// An em dash stands in when the return is tied to no purchase, so the column is never blank.
    /// </summary>
    public string AgainstText =>
        Return.PurchaseName ?? "—";

    /// <summary>
    /// N0 groups digits in the current culture, so 1234 lines show as "1,234" in en-US, while
    /// Detail prints the count with invariant digits and no grouping.
    /// </summary>
    public string ItemsText =>
        Return.ItemCount.ToString("N0", CultureInfo.CurrentCulture);

    /// <summary>
    /// Shown as stored, with no translation, unlike StatusText.
    /// </summary>
    public string MethodText => Return.PaymentMethod;

    /// <summary>
    /// Only this status goes through Strings.T; ReasonText's "Cancelled" is a fixed English
    /// literal.
    /// </summary>
    public string StatusText =>
        Return.IsCancelled ? Strings.T("Cancelled") : Strings.T("Completed");

    /// <summary>
    /// Who the stock went back to.
    /// </summary>
    public string Who => Return.SupplierName ?? "No supplier";

    /// <summary>
    /// When the goods went back, and against which purchase.
    /// </summary>
    public string When =>
        Format.DayAndTime(Return.At) +
        (Return.PurchaseName is { } against
            ? " · against " + against
            : string.Empty);

    /// <summary>The refund, on its own so the row can style it as the figure.</summary>
    public string Refund => Format.Money(Return.TotalRefund);

    /// <summary>The lines, units taken back, and how they were refunded.</summary>
    public string Detail =>
        $"{(Return.ItemCount == 1 ? "1 line" : Return.ItemCount.ToString(CultureInfo.InvariantCulture) + " lines")}" +
        $" · {Format.Quantity(Return.ItemQuantity)} units" +
        $" · {Return.PaymentMethod}";

    /// <summary>
    /// Why the goods came back — the written reason, or for a return made
    /// void the reason the return was cancelled.
    /// </summary>
    public string ReasonText =>
        Return.IsCancelled
            ? "Cancelled" + (Return.CancelReason is { } why ? " — " + why : string.Empty)
            : Return.Reason ?? "No reason given";

    /// <summary>
    /// Exposed directly so bindings can mark a voided row without reaching into Return.
    /// </summary>
    public bool IsCancelled => Return.IsCancelled;

    /// <summary>
    /// May the operator correct this return? The edit window and the
    /// operator's access decide.
    /// </summary>
    public bool CanEdit =>
        EditWindow.CanEdit(
            Return.At,
            DateTimeOffset.Now,
            Access.Current,
            "EDIT_PURCHASE_AFTER_DAY_PASSED");

    /// <summary>A cancelled return is already ended; the rest change once.</summary>
    public bool CanCancel => !Return.IsCancelled && CanEdit;

    /// <summary>
    /// Taken from the entry as is, with no link to IsCancelled or CanEdit.
    /// </summary>
    public bool IsPending => Return.IsPending;
}
