using System.Globalization;
using Ixvinix.Application.Purchasing;
using Ixvinix.Application.Records;

namespace Ixvinix.Windows.ViewModels;

/// <summary>A purchase, shaped for one row of the Purchases screen.</summary>
public sealed record PurchaseRow(PurchaseEntry Purchase)
{
    /// <summary>
    /// The item count is grouped for the current culture, so 1234 lines reads as "1,234" in
    /// English.
    /// </summary>
    public string ItemsText => Purchase.ItemCount.ToString("N0", CultureInfo.CurrentCulture);

    public string UnitsText => Format.Quantity(Purchase.ItemQuantity);

    public string PaidText => Format.Money(Purchase.PaidAmount);

    /// <summary>What the supplier is still owed — a dash when the bill is settled, so a settled bill reads as quiet.</summary>
    public string OwedText => Owes ? Format.Money(Purchase.AmountOwed) : "—";

    /// <summary>How the amount already paid, was paid — a dash for a bill paid later.</summary>
    public string MethodText => Purchase.PaymentMethod ?? "—";

    /// <summary>Fully paid, part-paid, unpaid, or cancelled — readable without colour: a word, not just a tint.</summary>
    public string StatusText => Purchase switch
    {
        { IsCancelled: true } => Localization.Strings.T("Cancelled"),
        { AmountOwed: > 0m, PaidAmount: <= 0m } => Localization.Strings.T("Unpaid"),
        { AmountOwed: > 0m } => Localization.Strings.T("Part paid"),
        _ => Localization.Strings.T("Paid"),
    };

    /// <summary>The purchase's name and supplier, so the table names the bill and who it is from.</summary>
    public string Reference => Purchase.PurchaseName;

    public string SupplierName => Purchase.SupplierName;

    public string When => Format.DayAndTime(Purchase.At);

    public string TotalText => Format.Money(Purchase.TotalAmount);

    /// <summary>How much this purchase bought.</summary>
    public string SizeText => $"{(Purchase.ItemCount == 1 ? "1 line" : $"{Purchase.ItemCount.ToString(CultureInfo.InvariantCulture)} lines")}"
                              + $" · {Format.Quantity(Purchase.ItemQuantity)} units";

    /// <summary>Whether there is still money owed to the supplier.</summary>
    public bool Owes => !Purchase.IsCancelled && Purchase.AmountOwed > 0m;

    public bool IsPending => Purchase.IsPending;

    /// <summary>
    /// Cancelled purchases are never editable. Otherwise the edit window depends on the purchase
    /// time, the current time and the user's access, with the named permission passed in.
    /// </summary>
    public bool IsEditable => !Purchase.IsCancelled && EditWindow.CanEdit(Purchase.At, DateTimeOffset.Now, Access.Current, "EDIT_PURCHASE_AFTER_DAY_PASSED");

    /// <summary>How the purchase was settled.</summary>
    public string PaymentText
    {
        get
        {
            // Cancellation is checked first, so a cancelled bill never reads as paid or owed,
            // whatever its amounts.
            if (Purchase.IsCancelled)
            {
                return "Cancelled";
            }

            var method = Purchase.PaymentMethod;

            // Zero or negative owed counts as settled, and the method is appended only when one is
            // recorded.
            if (Purchase.AmountOwed <= 0m)
            {
                return $"Paid{(method is null ? string.Empty : $" · {method}")}";
            }

            // With something owed, nothing paid means unpaid and any payment means part paid,
            // matching StatusText.
            return Purchase.PaidAmount <= 0m
                ? $"Unpaid · {Format.Money(Purchase.AmountOwed)} owed"
                : Localization.Strings.T("Part paid · {0} owed", Format.Money(Purchase.AmountOwed));
        }
    }
}
