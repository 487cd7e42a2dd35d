/*
 * Checks LabelSheet: the code printed for a product, the SVG of its bars, and the HTML sheet of
 * labels with its copies, optional name and price, and grid.
 */
using Ixvinix.Application.Catalog;

namespace Ixvinix.Tests.Application;

public class LabelSheetTests
{
    private static ProductSummary Product(string uuid, string? barcode = null) =>
        new() { Uuid = uuid, Name = "Tea & Milk", Barcode = barcode, RetailPrice = 12500.4m };

    [Fact]
    public void A_label_carries_the_products_own_barcode_trimmed()
    {
        Assert.Equal("6291041500213", LabelSheet.CodeFor(Product("u-1", " 6291041500213 ")));
    }

    [Fact]
    public void Without_a_barcode_the_code_comes_from_the_uuid_hex_digits()
    {
        // 3 f a 8 5 f 6 4 5 7 1 7 → f and a count as 15 and 10, taken mod 10.
        Assert.Equal("350855645717", LabelSheet.CodeFor(Product("3fa85f64-5717-4562-b3fc-2c963f66afa6", "  ")));
        // With no barcode, "ab" maps a to 0 and b to 1, and the result is padded with zeros to
        // twelve digits.
        Assert.Equal("010000000000", LabelSheet.CodeFor(Product("ab")));
    }

    [Fact]
    public void The_bars_sit_inside_a_ten_module_quiet_zone()
    {
        var svg = LabelSheet.Svg("123456");

        // Code128 draws "123456" in 68 modules, and ten quiet modules on each side make 88; the
        // first bar is the start character's width-2 bar at x = 10.
        Assert.Contains("viewBox=\"0 0 88 40\"", svg);
        Assert.Contains("<rect x=\"10\" y=\"0\" width=\"2\" height=\"40\"/>", svg);
        // The stop ends on a width-2 bar at modules 66 to 68, so it sits at 10 + 66 = 76 and the
        // SVG closes right after it.
        Assert.Contains("<rect x=\"76\" y=\"0\" width=\"2\" height=\"40\"/></svg>", svg);
    }

    [Fact]
    public void The_sheet_holds_one_label_per_copy_with_the_chosen_parts()
    {
        // The second job asks for 0 copies, so it yields no label and its barcode 222 never
        // appears.
        var html = LabelSheet.Build(
            [new LabelJob(Product("ab", "111"), 3), new LabelJob(Product("cd", "222"), 0)],
            LabelSize.Small, showName: true, showPrice: true);
        var bare = LabelSheet.Build([new LabelJob(Product("ab", "111"), 2)], LabelSize.Small, showName: false, showPrice: false);

        Assert.Equal(3, Count(html, "<div class=\"label\">"));
        Assert.Equal(3, Count(html, "<div class=\"name\">Tea &amp; Milk</div>"));
        // 12500.4 is shown whole and grouped as TZS 12,500, and the & in the name is escaped as
        // &amp;.
        Assert.Equal(3, Count(html, "<div class=\"price\">TZS 12,500</div>"));
        Assert.DoesNotContain(">222<", html);
        Assert.Equal(2, Count(bare, "<div class=\"label\">"));
        Assert.DoesNotContain("class=\"name\"", bare);
        Assert.DoesNotContain("class=\"price\"", bare);
    }

    [Fact]
    public void The_grid_fits_the_label_size_on_a4()
    {
        var html = LabelSheet.Build([], LabelSize.Medium, showName: false, showPrice: false);

        Assert.Equal((3, 8), (LabelSize.Medium.Columns, LabelSize.Medium.Rows));
        Assert.Contains("grid-template-columns: repeat(3, 50mm); grid-auto-rows: 30mm;", html);
    }

    /// <summary>
    /// Splitting on the part gives one more piece than it has occurrences, e.g. "a|b|c" on "|"
    /// gives 3 pieces for 2 occurrences.
    /// </summary>
    private static int Count(string text, string part) => text.Split(part).Length - 1;
}
