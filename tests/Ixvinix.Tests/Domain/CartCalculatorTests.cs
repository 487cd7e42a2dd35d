/*
 * Checks the totals CartCalculator.Calculate derives from cart lines, a discount value, its type
 * and a tax rate, and the Total each CartLine takes from its price type.
 */
using Ixvinix.Domain.Pricing;

namespace Ixvinix.Tests.Domain;

public class CartCalculatorTests
{
    private static CartLine Retail(decimal price, decimal quantity = 1m) => new() { RetailPrice = price, Quantity = quantity };

    [Fact]
    public void Percent_discount_comes_off_before_tax()
    {
        // Subtotal 50×2 + 100 = 200; 10% off is 20; tax at 15% of the remaining 180 is 27; grand
        // total 180 + 27 = 207; item count sums quantities 2 + 1 = 3.
        var totals = CartCalculator.Calculate([Retail(50m, 2m), Retail(100m)], 10m, DiscountType.Percent, 15m);

        Assert.Equal(200m, totals.Subtotal);
        Assert.Equal(20m, totals.DiscountAmount);
        Assert.Equal(27m, totals.TaxAmount);
        Assert.Equal(207m, totals.GrandTotal);
        Assert.Equal(3m, totals.ItemCount);
    }

    [Fact]
    public void Discounts_are_clamped_to_the_cart()
    {
        Assert.Equal(200m, CartCalculator.Calculate([Retail(200m)], 500m, DiscountType.Fixed).DiscountAmount);
        Assert.Equal(0m, CartCalculator.Calculate([Retail(200m)], -5m, DiscountType.Fixed).DiscountAmount);
        // 150% of 200 would be 300, so a percent discount is clamped to the subtotal just as a
        // fixed 500 is.
        Assert.Equal(200m, CartCalculator.Calculate([Retail(200m)], 150m, DiscountType.Percent).DiscountAmount);
    }

    [Fact]
    public void No_discount_type_takes_nothing_off_whatever_the_value()
    {
        var totals = CartCalculator.Calculate([Retail(80m)], 25m, DiscountType.None, 10m);

        Assert.Equal(0m, totals.DiscountAmount);
        // 88 is 80 plus 10% tax, with the 25 ignored.
        Assert.Equal(88m, totals.GrandTotal);
    }

    [Fact]
    public void Line_price_follows_its_price_type()
    {
        var wholesale = new CartLine { RetailPrice = 10m, WholesalePrice = 8m, Quantity = 3m, PriceType = PriceType.Wholesale };
        var noWholesale = wholesale with { WholesalePrice = null };
        var buying = new CartLine { RetailPrice = 10m, BuyingPrice = 6m, Quantity = 2m, PriceType = PriceType.Buying };

        Assert.Equal(24m, wholesale.Total);
        // Without a wholesale price the wholesale line falls back to retail: 10 × 3 = 30.
        Assert.Equal(30m, noWholesale.Total);
        Assert.Equal(12m, buying.Total);
    }

    [Fact]
    public void Fixed_line_costs_its_fixed_price_whatever_the_quantity()
    {
        var line = new CartLine { RetailPrice = 10m, FixedPrice = 25m, Quantity = 4m, PriceType = PriceType.Fixed };

        Assert.Equal(25m, line.Total);
        // The fixed 25 spread over 4 units gives 6.25 each; with no fixed price the line reverts
        // to retail, 10 × 4 = 40.
        Assert.Equal(6.25m, line.EffectiveUnitPrice);
        Assert.Equal(40m, (line with { FixedPrice = null }).Total);
    }
}
