using CommunityToolkit.Mvvm.ComponentModel;

using Ixvinix.Application.Catalog;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// One line taken back in the return capture — a row, not a panel. It
/// reuses <see cref="PurchaseLineEditor.Parse"/> and
/// <see cref="PurchaseLineEditor.Text"/> for its money (no second parser)
/// and says how much cash the line's goods take back (Refund).
/// </summary>
public sealed partial class PurchaseReturnLineEditor : ObservableObject
{
    /// <summary>The product, so the row can say whose line it is.</summary>
    public required ProductSummary Product { get; init; }

    /// <summary>The operator's name for it.</summary>
    public string Name => Product.Name;

    /// <summary>On hand now.</summary>
    public string StockText =>
        Format.Stock(Product.Stock, Product.UnitSymbol, Product.TracksStock);

    /// <summary>How many units come back.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(RefundText))]
    public partial string QuantityText { get; set; } = "1";

    /// <summary>The buying rate the units leave at, as typed.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(RefundText))]
    public partial string UnitCostText { get; set; } = string.Empty;

    /// <summary>How many units, as a number.</summary>
    public decimal Quantity => PurchaseLineEditor.Parse(QuantityText);

    /// <summary>The buying rate, as a number.</summary>
    public decimal UnitCost => PurchaseLineEditor.Parse(UnitCostText);

    /// <summary>How much cash this line's units bring back in.</summary>
    public decimal Refund => Quantity * UnitCost;

    /// <summary>The refund, formatted as money.</summary>
    public string RefundText => Format.Money(Refund);

    /// <summary>One more unit coming back.</summary>
    public void AddOne() =>
        QuantityText = PurchaseLineEditor.Text(Quantity + 1);

    /// <summary>One unit back off what's coming back, never below one.</summary>
    public void RemoveOne()
    {
        // The step is always one whole unit. At a quantity of one or below nothing changes, so the
        // button cannot take the line to zero. Editing the text remains the only way to enter a
        // smaller amount.
        if (Quantity > 1)
            QuantityText = PurchaseLineEditor.Text(Quantity - 1);
    }
}
