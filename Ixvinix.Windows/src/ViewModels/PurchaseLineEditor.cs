using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using Ixvinix.Application.Catalog;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// One catalogued product on a purchase being drafted — how many were received, what each cost,
/// and optionally the retail and wholesale price to apply when the purchase is saved. The price
/// fields are blank until the shopkeeper fills them.
/// </summary>
public sealed partial class PurchaseLineEditor : ObservableObject
{
    public required ProductSummary Product { get; init; }

    public string Name => Product.Name;

    public string StockText => Format.Stock(Product.Stock, Product.UnitSymbol, Product.TracksStock);

    /// <summary>The product's current price, shown so the purchase form can offer a new one beside it.</summary>
    public string SellsAtText => Localization.Strings.T("Sells at {0}", Format.Money(Product.RetailPrice));

    /// <summary>
    /// Quantity and unit cost both feed the line cost, so either edit refreshes its text.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(LineCostText))]
    private string quantityText = "1";

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(LineCostText))]
    private string unitCostText = string.Empty;

    [ObservableProperty]
    private string retailPriceText = string.Empty;

    public string WholesaleAtText => Product.WholesalePrice is decimal price
        ? Localization.Strings.T("Wholesale {0}", Format.Money(price))
        : "No wholesale price";

    [ObservableProperty]
    private string wholesalePriceText = string.Empty;

    public decimal Quantity => Parse(QuantityText);

    public decimal UnitCost => Parse(UnitCostText);

    /// <summary>What this line costs: quantity × unit cost.</summary>
    public decimal LineCost => Quantity * UnitCost;

    public string LineCostText => Format.Money(LineCost);

    public void AddOne() => QuantityText = Text(Quantity + 1m);

    public void RemoveOne()
    {
        // The stepper stops at 1, so it never takes a quantity to zero. A typed 0 or a fraction
        // below 1 is left unchanged.
        if (Quantity > 1m)
        {
            QuantityText = Text(Quantity - 1m);
        }
    }

    /// <summary>
    /// Keeps up to three decimals, and the invariant culture lets Parse read the result back. For
    /// example, 2.5 becomes "2.5".
    /// </summary>
    internal static string Text(decimal value) => value.ToString("0.###", CultureInfo.InvariantCulture);

    /// <summary>
    /// Commas are stripped as thousands separators and the text is read invariantly, so "1,250.5"
    /// gives 1250.5. Blank, unreadable or negative text becomes 0, which keeps LineCost at zero or
    /// above.
    /// </summary>
    internal static decimal Parse(string? text) =>
        decimal.TryParse((text ?? string.Empty).Replace(",", string.Empty, StringComparison.Ordinal).Trim(),
            NumberStyles.Number, CultureInfo.InvariantCulture, out var value) && value >= 0m ? value : 0m;
}
