/*
 * Checks the shop-prefixed document numbers that SaleNumber, PurchaseNumber and ReturnNumber build
 * from a shop name and a time: the prefix rules, the fallback prefix for a blank name, and the
 * local-time stamp.
 */
using Ixvinix.Domain.Sales;

namespace Ixvinix.Tests.Domain;

public class DocumentNumberTests
{
    // 14:05:09 on 3 March 2025 on this machine's clock, whatever its zone.
    private static readonly DateTimeOffset At = new(
        new DateTime(2025, 3, 3, 14, 5, 9),
        TimeZoneInfo.Local.GetUtcOffset(new DateTime(2025, 3, 3, 14, 5, 9)));

    [Fact]
    public void Sale_number_keeps_inner_spaces_of_the_shop_prefix()
    {
        // The name is trimmed, upper-cased and cut to three characters, so "  a b shop " gives "A
        // B" with its inner space kept; an all-space name falls back to SHP.
        Assert.Equal("A B-SALE-20250303140509", SaleNumber.For("  a b shop ", At));
        Assert.Equal("SHP-SALE-20250303140509", SaleNumber.For("   ", At));
    }

    [Fact]
    public void Purchase_number_drops_every_space_from_the_prefix()
    {
        // Spaces are dropped before the three characters are taken, so "a b c" becomes "ABC", and
        // a null name gets PUR.
        Assert.Equal("BLU-PURCHASE-20250303140509", PurchaseNumber.For("Blue Bay", At));
        Assert.Equal("ABC-PURCHASE-20250303140509", PurchaseNumber.For("a b c", At));
        Assert.Equal("PUR-PURCHASE-20250303140509", PurchaseNumber.For(null!, At));
    }

    [Fact]
    public void Return_numbers_name_what_was_returned()
    {
        Assert.Equal("MYS-SALE-RETURN-20250303140509", ReturnNumber.ForSale("my shop", At));
        Assert.Equal("MYS-PURCHASE-RETURN-20250303140509", ReturnNumber.ForPurchase("my shop", At));
        Assert.Equal("RET-SALE-RETURN-20250303140509", ReturnNumber.ForSale("", At));
    }

    [Fact]
    public void Numbers_are_written_in_local_time()
    {
        // The same wall-clock reading three hours east of here is 11:05:09 on this machine.
        var east = new DateTimeOffset(2025, 3, 3, 14, 5, 9, At.Offset + TimeSpan.FromHours(3));

        Assert.Equal("BLU-PURCHASE-20250303110509", PurchaseNumber.For("Blue", east));
    }
}
