using CommunityToolkit.Mvvm.ComponentModel;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;
using Ixvinix.Domain.Pricing;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// One row per offered tax. Selection lives on the row, so toggling one raises change only for that
/// row.
/// </summary>
public sealed class SellTaxChoice : ObservableObject
{
    public required TaxOption Option { get; init; }

    private bool selected;
    public bool IsSelected { get => selected; set => SetProperty(ref selected, value); }
}

// Take-payment's split-tender rows. The method is a selection over a loaded list.

public sealed class SplitTenderLine : ObservableObject
{
    /// <summary>
    /// Set once per row. Method should be one of these entries for the ComboBox to show it as
    /// selected.
    /// </summary>
    public required IReadOnlyList<PaymentMethodOption> Methods { get; init; }

    private PaymentMethodOption? method;
    /// <summary>Bound two-way. Left null until chosen.</summary>
    public PaymentMethodOption? Method
    {
        get => method;
        set => SetProperty(ref method, value);
    }

    // Text, not decimal: the XAML converter owns parsing, and typing keeps the caret.
    private string amountText = string.Empty;
    /// <summary>
    /// Starts empty rather than "0", so an untouched row has no amount to parse.
    /// </summary>
    public string AmountText { get => amountText; set => SetProperty(ref amountText, value); }
}

/// <param name="Product">The selected product.</param>
/// <param name="Line">The cart line being edited.</param>
public sealed record AmountRequest(ProductSummary Product, SellLine Line);

/// <summary>
/// x:Bind-friendly member of the cart: one <see cref="ProductSummary"/> plus the dialog's
/// editable state, never a bare <see cref="ProductSummary"/> row. Quantity is the quantity
/// being edited and starts at one.
/// </summary>
public sealed partial class SellLine : ObservableObject
{
    /// <summary>
    /// Init-only: the product under a line never changes, so every pass-through below is stable and
    /// raises no change of its own.
    /// </summary>
    public required ProductSummary Product { get; init; }

    public string ProductUuid => Product.Uuid;
    public string Name => Product.Name;
    public decimal RetailPrice => Product.RetailPrice;
    public decimal? WholesalePrice => Product.WholesalePrice;
    public decimal AvailableStock => Product.Stock;
    public string UnitSymbol => Product.UnitSymbol;
    /// <summary>
    /// DecimalAllowed picks the unit: measured lines take a fraction such as 0.75 kg, countable
    /// ones whole units.
    /// </summary>
    public bool IsMeasured => Product.DecimalAllowed;
    public bool IsCountable => !Product.DecimalAllowed;

    /// <summary>
    /// Pricing is listed among the dependents so that bindings on the rated line refresh along with
    /// LineTotal whenever quantity changes.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(LineTotal), nameof(QuantityText), nameof(Pricing))]
    private decimal quantity = 1m;

    /// <summary>
    /// When set, this replaces the retail and wholesale prices and marks the line Negotiated.
    /// Clearing it to null returns the line to Retail.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(LineTotal), nameof(PriceCaption), nameof(Pricing))]
    private decimal? fixedPrice;

    /// <summary>
    /// Builds a new CartLine on every read. A read-only total therefore cannot drift from what
    /// Record will charge.
    /// </summary>
    public decimal LineTotal => Pricing.Total;

    public string QuantityText => Format.Quantity(Quantity, UnitSymbol);

    /// <summary>
    /// A preset price shows a caption in place of an amount. A measured line shows a per-unit rate,
    /// for example "2.50 per kg".
    /// </summary>
    public string PriceCaption =>
        FixedPrice is not null ? "Preset price"
        : IsMeasured ? $"{Format.Money(RetailPrice)} per {UnitSymbol}"
        : Format.Money(RetailPrice);

    /// <summary>
    /// The line exactly as the till will rate it at Record. Every screen that asks what a
    /// line will cost must ask this.
    /// </summary>
    public CartLine Pricing => new()
    {
        RetailPrice = RetailPrice, WholesalePrice = WholesalePrice,
        Quantity = Quantity, FixedPrice = FixedPrice,
        PriceType = FixedPrice is null ? PriceType.Retail : PriceType.Fixed,
    };
}
