using System.Globalization;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// One row of the unit page: a unit and how many products still sell in it, so
/// the owner sees what deleting a unit would affect before doing it.
/// </summary>
public sealed record UnitRow(ProductUnit Unit, int ProductCount)
{
    public string Uuid => Unit.Uuid;

    public string Label => Unit.Name + " (" + Unit.Symbol + ")";

    /// <summary>
    /// Singular only for exactly one; zero reads "0 products".
    /// </summary>
    public string Detail =>
        Unit.Type + " · " + (Unit.DecimalAllowed ? "sold in parts" : "whole units")
        + " · " + (ProductCount == 1 ? "1 product" : ProductCount.ToString(CultureInfo.InvariantCulture) + " products");

    public bool IsActive => Unit.IsActive;

    public bool IsInUse => ProductCount > 0;

    public string NameText => Unit.Name;

    public string SymbolText => Unit.Symbol;

    /// <summary>
    /// Title-casing with the invariant culture gives the translation lookup one fixed key whatever
    /// the user's language, for example "weight" becomes "Weight".
    /// </summary>
    public string TypeText => Strings.T(CultureInfo.InvariantCulture.TextInfo.ToTitleCase(Unit.Type));

    public string PartsText => Unit.DecimalAllowed ? Strings.T("Yes") : Strings.T("No");

    /// <summary>
    /// Group separators follow the user's culture here, unlike the invariant count in Detail.
    /// </summary>
    public string ProductsText => ProductCount.ToString("N0", CultureInfo.CurrentCulture);

    public string StatusText => IsActive ? Strings.T("Active") : Strings.T("Off");

    public bool IsOff => !IsActive;
}
