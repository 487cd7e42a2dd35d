/*
 * Wraps unpaid sales and debt payments so list views can bind to display strings, each built
 * through the shared Format helpers.
 */
using Ixvinix.Application.Debts;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>One unpaid sale on a customer's record.</summary>
public sealed record UnpaidSaleRow(UnpaidSale Sale)
{
    public string Name => Sale.Name;
    public string When => Format.DayAndTime(Sale.At);
    public string Due => Format.Money(Sale.Due);
    public string Detail => Format.Money(Sale.Total) + " total · " + Format.Money(Sale.Paid) + " paid";
}

/// <summary>One payment toward a customer's debt.</summary>
public sealed record DebtPaymentRow(DebtPayment Payment)
{
    public string Amount => Format.Money(Payment.Amount);
    /// <summary>
    /// A null payment method reads as "Unknown method" instead of leaving an empty gap between the
    /// separators.
    /// </summary>
    public string Detail => $"{Format.DayAndTime(Payment.PaidAt)} · {Payment.Method ?? "Unknown method"} · {Payment.SaleName}";
}
