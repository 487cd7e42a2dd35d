using System;

namespace Ixvinix.Domain.Loyalty;

/// <summary>
/// Pure customer-loyalty arithmetic for the redeem/earn rules. 1 point is worth
/// <see cref="PointValue"/> (1.0) toward a sale, and a named customer earns <see cref="EarnRate"/>
/// (5%) of the payable total back in points.
/// </summary>
public static class LoyaltyPolicy
{
    // Value of one loyalty point when redeemed against a sale.
    public const decimal PointValue = 1.0m;

    // Points a named customer earns on the payable total (5% → 1 point per 20 spent).
    public const decimal EarnRate = 0.05m;

    /// <summary>
    /// Walk-in is an internal-only system customer (name contains "walk-in", case-insensitive).
    /// Walk-in and a missing customer never take part in loyalty.
    /// </summary>
    public static bool ParticipatesInLoyalty(string customerName) =>
        customerName is not null && !customerName.Contains("walk-in", StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// The most points a sale may redeem: capped by the customer's balance and by the value of
    /// the sale (you can't redeem more than the total is worth). Walk-in never redeems at all.
    /// </summary>
    public static int MaxRedeemable(decimal grandTotal, int customerPoints, string customerName)
    {
        if (!ParticipatesInLoyalty(customerName))
            return 0;

        if (grandTotal <= 0m)
            return 0;

        // Floors the sale's value in points; 12.70 allows at most 12 points.
        var totalCap = (int)Math.Floor(grandTotal / PointValue);
        // A negative balance counts as zero points.
        return Math.Min(customerPoints < 0 ? 0 : customerPoints, totalCap);
    }

    /// <summary>
    /// Clamp a requested redeem amount into the valid range: non-negative and ≤ the allowed maximum.
    /// </summary>
    public static int EffectiveRedeem(int requestedPoints, int maxRedeemable)
    {
        // A negative request redeems nothing; a larger request is cut to the maximum.
        return requestedPoints < 0 ? 0 : Math.Min(requestedPoints, maxRedeemable);
    }

    /// <summary>Value of the redeemed points (1 point = 1.0).</summary>
    public static decimal RedeemValue(int points) => points * PointValue;

    /// <summary>The total actually charged after the redeem value is taken off, floored at zero.</summary>
    public static decimal PayableTotal(decimal grandTotal, int redeemedPoints)
    {
        // Redeeming more than the total floors the payable amount at zero instead of going
        // negative.
        var value = grandTotal - RedeemValue(redeemedPoints);
        return value < 0m ? 0m : value;
    }

    /// <summary>
    /// Points earned on a completed sale: a named customer earns <see cref="EarnRate"/> of the
    /// payable total back, rounded to the nearest point (away from zero on a .5). Walk-in earns 0.
    /// </summary>
    public static int PointsEarned(decimal payableTotal, string customerName)
    {
        if (!ParticipatesInLoyalty(customerName) || payableTotal <= 0m)
            return 0;

        // 5% of 30 is 1.5, which rounds to 2; 5% of 9.99 is about 0.5, rounding to 1.
        var earned = Math.Round(payableTotal * EarnRate, MidpointRounding.AwayFromZero);
        // A payable total under 10 yields 0.5 or less only at the edge; anything that rounds to
        // zero earns nothing.
        return earned <= 0m ? 0 : (int)earned;
    }
}
