using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixvinix.Domain.Pricing;

public sealed record CartTotals
{
    public required decimal Subtotal { get; init; }
    public required decimal DiscountAmount { get; init; }
    public required decimal TaxAmount { get; init; }
    public required decimal GrandTotal { get; init; }

    /// <summary>Total number of units across all lines — the POS "items count" display.</summary>
    public required decimal ItemCount { get; init; }
}

public enum DiscountType { Percent, Fixed, None }

/// <summary>
/// Pure cart arithmetic. The discount is clamped and then subtracted before tax; a percent discount
/// is clamped to 0–100 and a fixed-amount discount is clamped to the subtotal.
/// </summary>
public static class CartCalculator
{
    public static CartTotals Calculate(
        IEnumerable<CartLine> lines,
        decimal discountValue = 0m, DiscountType discountType = DiscountType.Percent, decimal taxPercent = 0m)
    {
        ArgumentNullException.ThrowIfNull(lines);

        // A collection passed in is summed twice without copying; any other sequence is
        // materialised once so it is enumerated only once.
        var list = lines as IReadOnlyCollection<CartLine> ?? [.. lines];
        var subtotal = list.Sum(line => line.Total);
        var discount = DiscountFor(subtotal, discountValue, discountType);
        // Tax is charged on the discounted amount: subtotal 200, 10% off, 15% tax gives discount
        // 20 and tax 27.
        var tax = (subtotal - discount) * (taxPercent / 100m);

        return new CartTotals
        {
            Subtotal = subtotal,
            DiscountAmount = discount,
            TaxAmount = tax,
            GrandTotal = subtotal - discount + tax,
            ItemCount = list.Sum(line => line.Quantity)
        };
    }

    private static decimal DiscountFor(decimal subtotal, decimal value, DiscountType type)
    {
        // None takes nothing off, whatever value is passed with it.
        if (type == DiscountType.None)
            return 0m;

        if (type == DiscountType.Fixed)
            // A fixed discount can never exceed the cart — clamp to [0, subtotal].
            return Math.Clamp(value, 0m, subtotal < 0m ? 0m : subtotal);

        // A percent outside 0–100 is clamped, so 150 acts as 100 and the discount equals the whole
        // subtotal.
        var percent = Math.Clamp(value, 0m, 100m);
        return subtotal * (percent / 100m);
    }
}

public enum PriceType { Retail, Wholesale, Buying, Fixed }

/// <summary>
/// One calculated POS cart line — the unit price chosen by <see cref="PriceType"/>
/// (Retail/Wholesale/Buying/Fixed), then multiplied by quantity.
///
/// <para><see cref="RetailPrice"/> is the raw retail price. A <c>Fixed</c> price type carries its
/// own price through <see cref="FixedPrice"/>, which gives the line a constant
/// <see cref="Total"/> regardless of quantity.</para>
/// </summary>
public sealed record CartLine
{
    public required decimal RetailPrice { get; init; }
    public decimal? WholesalePrice { get; init; }
    public decimal BuyingPrice { get; init; }
    public decimal Quantity { get; init; } = 1m;
    public decimal? FixedPrice { get; init; }
    public PriceType PriceType { get; init; } = PriceType.Retail;

    public decimal UnitPrice => PriceType switch
    {
        // A missing wholesale or fixed price falls back to the retail price.
        PriceType.Retail => RetailPrice,
        PriceType.Wholesale => WholesalePrice ?? RetailPrice,
        PriceType.Buying => BuyingPrice,
        PriceType.Fixed => FixedPrice ?? RetailPrice,
        _ => RetailPrice
    };

    /// <summary>
    /// The line's true total. A <c>Fixed</c> line with a fixed price has a CONSTANT total (the whole
    /// line costs the fixed price, regardless of quantity); every other line is its unit price times
    /// quantity.
    /// </summary>
    public decimal Total => PriceType == PriceType.Fixed && FixedPrice is not null
        ? FixedPrice.Value
        : UnitPrice * Quantity;

    /// <summary>
    /// The per-unit price — used for receipt line display. For a Fixed line this is the fixed
    /// whole-line price spread over its quantity (constant line total).
    /// </summary>
    public decimal EffectiveUnitPrice => PriceType == PriceType.Fixed && FixedPrice is not null && Quantity > 0m
        ? FixedPrice.Value / Quantity
        : UnitPrice;
}
