/*
 * Feeds ProductImportFormat.Parse a header row followed by data rows and checks the plan it
 * returns: header matching, the error for missing columns or a bad row count, number parsing, and
 * each row's status, reason and spreadsheet line.
 */
using Ixvinix.Application.Catalog;

namespace Ixvinix.Tests.Application;

public class ProductImportFormatTests
{
    /// <summary>
    /// Spelled in mixed case, with spaces, a dash and an "(optional)" suffix, so every test also
    /// exercises header matching; the rows below must follow this column order.
    /// </summary>
    private static readonly string[] Header =
        ["Name", "CATEGORY", "Buying Price", "retail-price", "Wholesale Price (optional)", "stock", "Barcode (optional)"];

    private static ProductImportPlan Parse(params string[][] rows) =>
        ProductImportFormat.Parse([Header, .. rows]);

    [Fact]
    public void Headers_match_whatever_their_case_spaces_dashes_or_optional_mark()
    {
        var row = Assert.Single(Parse(["Juice", "Drinks", "2500", "3000", "2800", "24", "6291041500213"]).Rows);

        Assert.Equal(ImportRowStatus.Ready, row.Status);
        Assert.Equal(("Juice", "Drinks", 2500m, 3000m, 2800m, 24m, "6291041500213"),
            (row.Name, row.Category, row.BuyingPrice, row.RetailPrice, row.WholesalePrice, row.Stock, row.Barcode));
    }

    [Fact]
    public void Missing_required_columns_are_named()
    {
        var one = ProductImportFormat.Parse([["name", "category", "buying_price", "retail_price", "wholesale_price"]]);
        var two = ProductImportFormat.Parse([["name", "buying_price", "retail_price", "wholesale_price"]]);

        Assert.StartsWith("The file is missing this column: stock.", one.Error);
        Assert.StartsWith("The file is missing these columns: category, stock.", two.Error);
        Assert.Empty(two.Rows);
    }

    [Fact]
    public void Numbers_take_grouping_and_blank_cells_and_stock_keeps_three_decimals()
    {
        var row = Assert.Single(Parse(["Rice", "Food", "2,500.00", "2 800", "", "2.0005"]).Rows);

        Assert.Equal(2500m, row.BuyingPrice);
        Assert.Equal(2800m, row.RetailPrice);
        Assert.Null(row.WholesalePrice);
        // 2.0005 rounded to three decimals gives 2.001, so the midpoint goes away from zero rather
        // than to the even 2.000.
        Assert.Equal(2.001m, row.Stock);
        Assert.Null(row.Barcode);
    }

    [Fact]
    public void Bad_rows_are_skipped_with_their_reason_and_spreadsheet_line()
    {
        var plan = Parse(
            ["", "Food", "1", "2", "", "3"],
            ["", "", "", "", "", "", ""],
            ["Sugar", "Food", "1", "abc", "", "3"],
            ["Salt", "Food", "1", "2", "", "-3"],
            ["Oil", "Food", "1", "2", "", "3"]);

        Assert.Equal(
            [(2, "No name."), (4, "“abc” in retail_price is not a number."), (5, "stock cannot be negative."), (6, null)],
            plan.Rows.Select(row => (row.Line, row.Reason)));
        Assert.Equal(1, plan.ReadyCount);
        Assert.Equal(3, plan.SkippedCount);
    }

    [Fact]
    public void A_barcode_excel_shortened_is_reported_before_bad_prices()
    {
        // The barcode in scientific notation is reported even though the buying price "x" is also
        // bad, so the barcode check runs first.
        var row = Assert.Single(Parse(["Soap", "Home", "x", "2", "", "3", "6.29104E+12"]).Rows);

        Assert.Equal(ImportRowStatus.Skipped, row.Status);
        Assert.StartsWith("Barcode “6.29104E+12” was shortened by Excel.", row.Reason);
    }

    [Fact]
    public void A_file_without_product_rows_or_with_too_many_is_refused()
    {
        var blank = Parse(["", " ", "", "", "", ""]);
        // One row over MaxRows is refused outright, while exactly MaxRows rows (1000, going by the
        // message) all come back ready.
        var tooMany = Parse([.. Enumerable.Repeat<string[]>(["Tea", "Drinks", "1", "2", "", "3"], ProductImportFormat.MaxRows + 1)]);

        Assert.StartsWith("The file has no product rows.", blank.Error);
        Assert.StartsWith("Imports are limited to 1000 rows per file.", tooMany.Error);
        Assert.Equal(ProductImportFormat.MaxRows, Parse([.. Enumerable.Repeat<string[]>(["Tea", "Drinks", "1", "2", "", "3"], ProductImportFormat.MaxRows)]).ReadyCount);
    }
}
