using System.Globalization;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>One plan card: the figures belonging to that product.</summary>
public sealed record PlanRow(Ixvinix.Application.Account.PlanOffer Plan, bool IsCurrent)
{
    public string Name => Plan.Name;

    public string Price => Plan.IsFree
        ? Strings.T("Free")
        : Strings.T(Plan.Interval == "year" ? "{0} {1} a year" : "{0} {1} a month", Plan.Payable.ToString("N0", CultureInfo.InvariantCulture), Plan.Currency);

    /// <summary>The strikethrough and the reason together - empty when there is no offer.</summary>
    public string Offer => Plan.DiscountedPrice is > 0 and var now && now < Plan.Price
        ? string.Join(" · ", new[]
        {
            Strings.T("Was {0}", Plan.Price.ToString("N0", CultureInfo.InvariantCulture)),
            Plan.OfferLabel,
        }.Where(part => part is { Length: > 0 }))
        : string.Empty;

    public bool HasOffer => Offer.Length > 0;

    public string Limits => Strings.T(
        "{0} shops · {1} users · {2} products", Plan.MaxShops, Plan.MaxUsers, Plan.MaxProducts);

    /// <summary>A paid plan may be chosen when it is not the one already in place.</summary>
    public bool CanChoose => !Plan.IsFree && !IsCurrent;
}
