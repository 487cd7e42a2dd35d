using System.Globalization;
using Ixvinix.Application.Sales;

namespace Ixvinix.Windows.ViewModels;

/// <summary>A customer, formatted for display.</summary>
public sealed record CustomerRow(CustomerRecord Customer)
{
    /// <summary>The customer's name.</summary>
    public string Name => Customer.Name;

    /// <summary>When this customer record was added and last changed.</summary>
    public string DatesText => Format.AddedUpdated(Customer.CreatedAt, Customer.UpdatedAt);

    /// <summary>Their phone number, or "—" when none was kept.</summary>
    public string PhoneText => string.IsNullOrWhiteSpace(Customer.Phone) ? "—" : Customer.Phone!;

    /// <summary>Their email address, or "—" when none was kept.</summary>
    public string EmailText => string.IsNullOrWhiteSpace(Customer.Email) ? "—" : Customer.Email!;

    /// <summary>How many sales this customer has.</summary>
    public string SalesText => Customer.SaleCount.ToString("N0", CultureInfo.CurrentCulture);

    /// <summary>Lifetime value across every sale, currency formatted.</summary>
    public string SpentText => Format.Money(Customer.TotalSpent);

    /// <summary>Unpaid sales credited to this customer, or "—" when nothing is
    /// outstanding. Kept distinct from <see cref="SpentText"/> so a customer who
    /// has paid their bills does not read as still owing.</summary>
    public string OwesText => Customer.AmountOwed > 0m ? Format.Money(Customer.AmountOwed) : "—";

    /// <summary>Loyalty points held, or "—" for the till's walk-in customer.</summary>
    public string PointsText => Customer.IsWalkIn
        ? "—"
        : Customer.LoyaltyPoints.ToString("N0", CultureInfo.CurrentCulture);

    /// <summary>The date the customer record was added, "—" when the POS never
    /// recorded one.</summary>
    public string AddedText => Customer.CreatedAt is { } created ? Format.Date(created) : "—";

    /// <summary>The date the customer record was last changed, "—" when the POS
    /// never recorded one. See <see cref="AddedText"/>.</summary>
    public string UpdatedText => Customer.UpdatedAt is { } updated ? Format.Date(updated) : "—";

    /// <summary>The second line under the name: phone, activity, and whatever is
    /// true of their money. Only worth showing lines someone cares about -- a cash
    /// customer is not "owing nothing, spent £0" in so many words.</summary>
    public string Detail
    {
        get
        {
            var parts = new List<string>();
            // Unlike PhoneText, a whitespace-only phone is still added here, since only a zero
            // length is skipped.
            if (Customer.Phone is { Length: > 0 } phone) parts.Add(phone);
            // The sale count is always shown, even at zero, while the money parts below appear
            // only when positive.
            parts.Add(Customer.SaleCount == 1 ? "1 sale" : Customer.SaleCount.ToString(CultureInfo.InvariantCulture) + " sales");
            // A customer with no spend and nothing owed gets neither part, rather than "£0 spent"
            // or "owes £0".
            if (Customer.TotalSpent > 0m) parts.Add($"{Format.Money(Customer.TotalSpent)} spent");
            if (Customer.AmountOwed > 0m) parts.Add($"owes {Format.Money(Customer.AmountOwed)}");
            // Walk-in customers carry no loyalty line, matching PointsText showing "—" for them.
            if (!Customer.IsWalkIn) parts.Add(Customer.LoyaltyPoints == 1
                ? "1 point" : Customer.LoyaltyPoints.ToString(CultureInfo.InvariantCulture) + " points");
            return string.Join(" · ", parts);
        }
    }

    /// <summary>True when this customer still owes money on sales already taken.</summary>
    public bool Owes => Customer.AmountOwed > 0m;

    /// <summary>True for anyone but the till's standing walk-in customer.</summary>
    public bool IsEditable => !Customer.IsWalkIn;
}
