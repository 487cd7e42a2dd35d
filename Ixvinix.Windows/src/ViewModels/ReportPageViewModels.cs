using System.Collections.ObjectModel;
using Ixvinix.Application.Reports;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// A report the till can show itself: one from the catalogue the server also
/// knows (<see cref="Definition"/> is its fully enriched shape), or an on-device
/// one (<see cref="Definition"/> null, the key names which).
/// </summary>
public sealed record ReportTile(string Key, string Title, string Category, string Description, ReportDefinition? Definition = null)
{
    /// <summary>The on-device report keys, quoted once rather than at every comparison and tile.</summary>
    public const string Summary = "till.summary",
        Payments = "till.payments",
        Categories = "till.categories",
        Products = "till.products",
        DeadStock = "till.dead_stock",
        Valuation = "till.valuation";

    /// <summary>The reports only this till can build, because they need its own database.</summary>
    public static IReadOnlyList<ReportTile> OnTill { get; } =
    [
        new(Summary, "Profit and loss", "On this till", "Net profit, revenue, sales and the income statement."),
        new(Payments, "Money taken by method", "On this till", "Cash, mobile money and card, each with its share."),
        new(Categories, "Sales by category", "On this till", "What each category sold and its share of the takings."),
        new(Products, "Best sellers", "On this till", "What sold, what each made, and the margin."),
        new(DeadStock, "Dead stock", "On this till", "On the shelf but did not sell, with the money tied up."),
        new(Valuation, "Stock valuation", "On this till", "The shelf now, at cost and at selling price.")
    ];

    /// <summary>
    /// What a report is for, in the voice the catalogue writes in, so a tile sits
    /// beside the server's reports as if they came from one place.
    /// </summary>
    public static string DescriptionOf(string key) => key switch
    {
        "income_statement" => "Revenue, costs and expenses down to net profit.",
        "tax_summary" => "Tax collected on sales and paid on purchases.",
        "expense_summary" => "What was spent, by category.",

        "sales_summary" => "Takings, orders and the average sale.",
        "sales_by_shop" => "Each shop's takings side by side.",
        "sales_by_hour" => "Which hours are busiest.",
        "sales_by_payment" => "Cash, mobile money and card, each with its share.",
        "sales_detailed" => "Every sale, line by line.",
        "discount_promotion" => "Discounts given and the sales they were on.",
        "returns_detailed" => "Every return, with why and what was refunded.",

        "product_summary" => "Units sold and takings for each product.",
        "category_summary" => "What each category sold and its share.",
        "product_performance" => "Best and worst sellers over the period.",
        "product_profitability" => "Margin on each product, after its cost.",

        "customer_summary" => "Customers, what they spent and how often.",
        "customer_purchases" => "What each customer bought.",
        "customer_debt" => "Who owes the shop, and since when.",
        "loyalty_points" => "Points earned, used and still held.",
        "customer_growth" => "New customers over time.",
        "customer_frequency" => "How often customers come back.",
        "customer_segments" => "Customers grouped by how much and how often they buy.",

        "stock_levels" => "What is on the shelf now.",
        "low_stock_alerts" => "Products at or below their reorder level.",
        "expiry_report" => "Stock that expires soon.",
        "stock_transfer" => "Stock moved between shops.",
        "stock_adjustment" => "Every change to stock and why.",
        "dead_stock" => "On the shelf but did not sell.",
        "inventory_valuation" => "The shelf at cost and at selling price.",
        "shrinkage_analysis" => "Stock lost to damage, theft or counting.",

        "staff_sales_leaderboard" => "Who sold the most.",
        "sales_by_staff" => "Each staff member's takings.",
        "shift_summary" => "Each shift's float, takings and cash counted.",
        "staff_activity_log" => "What each staff member did, and when.",

        "supplier_purchases" => "What was bought from each supplier.",
        "supplier_debt" => "What the shop owes each supplier.",
        "purchase_returns" => "Goods sent back to suppliers.",
        "purchases_detailed" => "Every purchase, line by line.",

        _ => "Open to see this report."
    };
}

/// <summary>One category's tiles, under the category's name.</summary>
public sealed record ReportGroup(string Name, IReadOnlyList<ReportTile> Tiles)
{
    /// <summary>
    /// Tiles grouped under their category, each group keeping the order its tiles
    /// arrived in, and the group headings in the order their categories first appear.
    /// </summary>
    public static IEnumerable<ReportGroup> Of(IEnumerable<ReportTile> tiles) =>
        tiles.GroupBy(tile => tile.Category).Select(group =>
        {
            // Each group is copied into its own list so the tiles it holds are fixed at the moment
            // the group is built. Enumerating the same grouping again would regroup from the
            // source. An empty source yields no groups at all, never an empty heading.
            var inGroup = new List<ReportTile>();
            // AddRange keeps the order GroupBy hands the tiles over in. That is the order they
            // arrived in the source, so a group lists its tiles as the caller supplied them.
            // GroupBy reads the whole source before yielding the first group. A source that can
            // only be read once is still read only once, and an endless one never produces a
            // group.
            inGroup.AddRange(group);

            // The list goes out behind a read-only wrapper, so a view holding the group cannot
            // add, remove or reorder tiles. The grouping key is the category text exactly as
            // written. "On this till" and "On This Till" would therefore give two separate
            // headings. Every on-device tile shares one category, so the six of them sit under a
            // single heading. They come in the order OnTill lists them, starting with profit and
            // loss and ending with stock valuation.
            return new ReportGroup(group.Key, new ReadOnlyCollection<ReportTile>(inGroup));
        });
}

/// <summary>One label and its value on a report's panel, the value already formatted.</summary>
public sealed record ReportFigureView(string Label, string Value);

/// <summary>One report line's cells, lined up against the report's columns.</summary>
public sealed record ReportCells(IReadOnlyList<string> Cells);
