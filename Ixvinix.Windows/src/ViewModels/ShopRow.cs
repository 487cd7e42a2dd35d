using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Account;

namespace Ixvinix.Windows.ViewModels;

/// <summary>One shop as the Shops page shows it — and whether it's the signed-in one.</summary>
public sealed record ShopRow(ShopDetails Shop, bool IsCurrent)
{
    /// <summary>The shop's display name.</summary>
    public string Name => Shop.Name;

    /// <summary>
    /// Location, phone and currency joined into one summary line.
    /// </summary>
    public string Line => Format.ShopLine(Shop.Location, Shop.PhoneNumber, Shop.Currency);

    /// <summary>
    /// The shop's kind — "Pharmacy", "Grocery". A nullable catalogue value, so it
    /// reads blank (not "null") when the API omits it.
    /// </summary>
    public string TypeText => Shop.Type ?? string.Empty;

    /// <summary>Whether there is a kind to show in the kind cell.</summary>
    public bool HasType => !string.IsNullOrWhiteSpace(Shop.Type);

    /// <summary>The shop's location — an em dash when the API omits it.</summary>
    public string LocationText => string.IsNullOrWhiteSpace(Shop.Location) ? "—" : Shop.Location!;

    /// <summary>The shop's phone number — an em dash when the API omits it.</summary>
    public string PhoneText => string.IsNullOrWhiteSpace(Shop.PhoneNumber) ? "—" : Shop.PhoneNumber!;

    /// <summary>The shop's currency code — an em dash when the API omits it.</summary>
    public string CurrencyText => Shop.Currency ?? "—";

    /// <summary>The kind for the mobile view — an em dash when none is set.</summary>
    public string KindText => HasType ? Shop.Type! : "—";

    /// <summary>
    /// Read once when the row is built, so a change in rights shows only in rows made after it;
    /// CanDelete is read on each access.
    /// </summary>
    public bool CanEdit { get; } = Access.Current.Can("UPDATE_SHOPS");

    /// <summary>The current shop cannot be deleted (the API rejects it) — edit it instead.</summary>
    public bool CanDelete =>
        !IsCurrent && Access.Current.IsSignedIn && Access.Current.Can("DELETE_SHOPS");
}
