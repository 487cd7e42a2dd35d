/*
 * Checks LoyaltyPolicy's rules for redeeming and earning points, including that walk-in customers,
 * matched without regard to case, take no part.
 */
using Ixvinix.Domain.Loyalty;

namespace Ixvinix.Tests.Domain;

public class LoyaltyPolicyTests
{
    [Fact]
    public void Walk_in_customers_take_no_part()
    {
        Assert.False(LoyaltyPolicy.ParticipatesInLoyalty("WALK-IN Customer"));
        Assert.Equal(0, LoyaltyPolicy.MaxRedeemable(500m, 100, "Walk-in"));
        Assert.Equal(0, LoyaltyPolicy.PointsEarned(500m, "walk-in customer"));
    }

    [Fact]
    public void Redeeming_is_capped_by_balance_and_by_the_sale()
    {
        // Redeemable points are capped at the whole part of the sale (12.70 gives 12) and at the
        // balance (30); a negative balance gives 0.
        Assert.Equal(12, LoyaltyPolicy.MaxRedeemable(12.70m, 50, "Asha"));
        Assert.Equal(30, LoyaltyPolicy.MaxRedeemable(100m, 30, "Asha"));
        Assert.Equal(0, LoyaltyPolicy.MaxRedeemable(100m, -4, "Asha"));
        Assert.Equal(0, LoyaltyPolicy.EffectiveRedeem(-3, 12));
        Assert.Equal(12, LoyaltyPolicy.EffectiveRedeem(40, 12));
    }

    [Fact]
    public void Payable_total_never_goes_below_zero()
    {
        Assert.Equal(25m, LoyaltyPolicy.PayableTotal(30m, 5));
        Assert.Equal(0m, LoyaltyPolicy.PayableTotal(10m, 15));
    }

    [Fact]
    public void Points_earned_are_five_percent_rounded_half_away_from_zero()
    {
        // 5% of 30 is 1.5, which rounds away from zero to 2; 5% of 9 is 0.45, which rounds to 0.
        Assert.Equal(2, LoyaltyPolicy.PointsEarned(30m, "Asha"));
        Assert.Equal(0, LoyaltyPolicy.PointsEarned(9m, "Asha"));
    }
}
