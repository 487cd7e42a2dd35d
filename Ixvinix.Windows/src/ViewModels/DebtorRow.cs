/*
 * Turns one customer's debt summary into the text a debtors list row shows: phone, unpaid count,
 * dates, amount owed and a combined detail line.
 */
using System.Globalization;
using Ixvinix.Application.Debts;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>One row in the debtors list.</summary>
public sealed record DebtorRow(CustomerDebt Debt)
{
    public string PhoneText
    {
        get
        {
            // A blank or whitespace-only phone shows as a dash.
            if (!string.IsNullOrWhiteSpace(Debt.Phone)) return Debt.Phone!;
            return "—";
        }
    }
    public string UnpaidText => Debt.UnpaidCount.ToString("N0", CultureInfo.CurrentCulture);
    public string SinceText => Format.Date(Debt.OldestAt);
    public string Name => Debt.Name;
    public string Owed => Format.Money(Debt.Outstanding);
    public string Detail
    {
        get
        {
            var phone = Debt.Phone is { Length: > 0 } ? " · " + Debt.Phone : string.Empty;
            // A count of one uses a fixed singular. Any other count, zero included, goes through
            // Strings.T as an invariant-culture number, so 3 gives "3 unpaid sales".
            var plural = Debt.UnpaidCount == 1
                ? "1 unpaid sale"
                : Strings.T("{0} unpaid sales", Debt.UnpaidCount.ToString(CultureInfo.InvariantCulture));
            return plural + " · since " + Format.DayAndTime(Debt.OldestAt) + phone;
        }
    }
};
