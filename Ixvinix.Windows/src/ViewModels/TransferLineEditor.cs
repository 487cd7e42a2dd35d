using CommunityToolkit.Mvvm.ComponentModel;
using Ixvinix.Application.Catalog;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// One draft transfer line — a product and how many moved, with a stepper
/// for the quantity.
/// </summary>
public sealed partial class TransferLineEditor : ObservableObject
{
    /// <summary>The Segoe Fluent Icons glyph on the button that takes a line off the transfer.</summary>
    public const string RemoveLineGlyph = "\uE74D";

    public required ProductSummary Product { get; init; }

    public string Name => Product.Name;

    public string StockText => Format.Stock(Product.Stock, Product.UnitSymbol, Product.TracksStock);

    [ObservableProperty]
    public partial string QuantityText { get; set; } = "1";

    /// <summary>
    /// Parsing lives in the purchase line editor so both editors accept the same text.
    /// </summary>
    public decimal Quantity => PurchaseLineEditor.Parse(QuantityText);

    public void AddOne() => QuantityText = PurchaseLineEditor.Text(Quantity + 1m);

    public void RemoveOne()
    {
        // The stepper never goes below one; typing a smaller amount by hand is still possible.
        if (Quantity > 1m)
            QuantityText = PurchaseLineEditor.Text(Quantity - 1m);
    }
}
