using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>An amount chosen for the sale, with the portion's own price when it came from a tile.</summary>
public sealed record MeasuredAmount(decimal Quantity, decimal? FixedPrice);

/// <summary>An amount the seller can answer with: a portion and the price it names.</summary>
public sealed record PortionTile(ProductPortion Portion, string Word, string AmountText, string PriceText);

/// <summary>What the seller can tap to request.</summary>
public sealed partial class PortionAmountViewModel : ObservableObject
{
    private readonly decimal _alreadyOnSale;

    private readonly ProductSummary _product;

    /// <summary>For changing an amount that is already on the sale, or is being added again. <paramref name="alreadyOnSale"/> is what the same product holds elsewhere on that sale.</summary>
    public PortionAmountViewModel(ProductSummary product, SellLine? line = null, decimal alreadyOnSale = 0m)
    {
        ArgumentNullException.ThrowIfNull(product);

        _product = product;
        // When editing a line, that line's own amount is the one being replaced, so nothing else
        // on the sale is counted against stock.
        _alreadyOnSale = line is null ? alreadyOnSale : 0m;

        IsEditing = line is not null;

        Tiles = [.. ProductPortions.ToOffer(product.Portions, product.RetailPrice, true).Select(portion => new PortionTile(
            portion,
            ProductPortions.Word(portion),
            Format.Quantity(portion.Quantity, product.UnitSymbol),
            Format.Money(portion.Price)))];

        // When editing a typed line, the box starts with its amount. A tile-priced line starts
        // empty. A new product with no tiles starts at "1".
        AmountText = line is { FixedPrice: null } ? Text(line.Quantity) : line is null && Tiles.Count == 0 ? "1" : string.Empty;
    }

    public string Title => _product.Name;

    /// <summary>The headline: price per unit and what is in stock.</summary>
    public string Caption => $"{Format.Money(_product.RetailPrice)} per {_product.UnitSymbol ?? "unit"} · {Format.Stock(_product.Stock, _product.UnitSymbol)}";

    public IReadOnlyList<PortionTile> Tiles { get; }

    public bool HasTiles => Tiles.Count > 0;

    /// <summary>Editing a line that is already on the sale.</summary>
    public bool IsEditing { get; }

    /// <summary>Button that adds it to the sale, or saves the change to a line that is already there.</summary>
    public string ConfirmLabel => IsEditing ? "Update sale" : "Add to sale";

    /// <summary>Header of the box the seller types in; it never reads "Or type an amount" when there are no tiles.</summary>
    public string AmountHeader => HasTiles
        ? "Or type an amount (" + (_product.UnitSymbol ?? "units") + ")"
        : "Amount (" + (_product.UnitSymbol ?? "units") + ")";

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(TotalText), nameof(CanConfirm), nameof(StockWarning))]
    public partial string AmountText { get; set; }

    /// <summary>What the typed amount costs at the unit price.</summary>
    public string TotalText => TypedAmount is { } amount ? Format.Money(amount * _product.RetailPrice) : "—";

    /// <summary>True when the typed number could be accepted, under an amount that is both possible and in stock.</summary>
    public bool CanConfirm => TypedAmount is { } amount && Fits(amount);

    /// <summary>Why the typed amount is refused, or null.</summary>
    public string? StockWarning => TypedAmount is { } amount && !Fits(amount) ? OnlyInStock : null;

    /// <summary>Why the last tap was refused.</summary>
    [ObservableProperty]
    public partial string? TileWarning { get; set; }

    /// <summary>
    /// A comma counts as the decimal point, so "1,5" reads as 1.5. Signs, thousands separators,
    /// zero and text give null. The value is rounded to three places, so 0.0004 becomes 0 and
    /// 1.2345 becomes 1.235.
    /// </summary>
    private decimal? TypedAmount =>
        decimal.TryParse(AmountText.Trim().Replace(',', '.'), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var amount) && amount > 0
            ? Math.Round(amount, 3, MidpointRounding.AwayFromZero)
            : null;

    /// <summary>Why a larger amount is refused.</summary>
    private string OnlyInStock => _alreadyOnSale > 0
        ? Strings.T("Only {0} in stock, and {1} is already on this sale.", Format.Quantity(_product.Stock, _product.UnitSymbol), Format.Quantity(_alreadyOnSale, _product.UnitSymbol))
        : Strings.T("Only {0} in stock.", Format.Quantity(_product.Stock, _product.UnitSymbol));

    public MeasuredAmount? Choose(PortionTile tile)
    {
        ArgumentNullException.ThrowIfNull(tile);

        // Tiles are checked against stock the same way typed amounts are, and a refused tap
        // reports through TileWarning instead of StockWarning.
        if (!Fits(tile.Portion.Quantity))
        {
            TileWarning = OnlyInStock;
            return null;
        }

        return new MeasuredAmount(tile.Portion.Quantity, tile.Portion.Price);
    }

    /// <summary>Typed amounts carry no fixed price, so they sell at the unit price.</summary>
    public MeasuredAmount? Confirm() => TypedAmount is { } amount && CanConfirm ? new MeasuredAmount(amount, null) : null;

    /// <summary>
    /// Products that do not track stock accept any amount. Otherwise, with 2 already on the sale
    /// and 5 in stock, at most 3 more fits.
    /// </summary>
    private bool Fits(decimal amount) => !_product.TracksStock || _alreadyOnSale + amount <= _product.Stock;

    /// <summary>
    /// This shows at most three decimals, with trailing zeros dropped, so 1.500 becomes "1.5" and 2
    /// becomes "2".
    /// </summary>
    private static string Text(decimal value) => value.ToString("0.###", CultureInfo.InvariantCulture);
}
