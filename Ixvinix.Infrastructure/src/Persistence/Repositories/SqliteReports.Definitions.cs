/*
 * Turns a report key into a filled ReportTable. RunAsync looks the key up in ReportCatalog, builds
 * a Range from the requested window, opens one connection and passes it to a per-report builder.
 * Most builders declare their columns, hand SQL to Query and wrap the rows and summary figures
 * with Table. Query binds $shop, $from and $to as UTC text and $local as the shop's offset in
 * minutes, and it coerces each value by its column kind. Each SQL query here filters on the shop
 * and on is_deleted = 0, and most treat the window as half-open, with the start included and the
 * end excluded.
 */
using System.Globalization;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Reports;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Each report definition, run against the database.
///
/// A report declares only its columns and a range; this runs the query and coerces the
/// values, so the catalog never has to care about SQLite types and the screen never has
/// to care about columns it does not need.
/// </summary>
public sealed partial class SqliteReports
{
    /// <summary>
    /// Caps the detail reports (sales, returns, stock movements) — a million rows is not a
    /// report a cashier can read, and an unbounded query on a large shop is how a report
    /// freezes the app.
    /// </summary>
    private const int RowLimit = 1000;

    /// <summary>
    /// Lists the reports offered for a shop. The shop's business type is read on a short-lived
    /// connection and passed, with the optional plan, to ReportCatalog.For, which does the
    /// filtering; the work is synchronous and comes back as an already completed task.
    /// </summary>
    public Task<IReadOnlyList<ReportDefinition>> AvailableAsync(
        string shopUuid, SessionPlan? plan = null, CancellationToken cancellationToken = default)
    {
        // The connection is disposed when the method returns, after BusinessType has read its
        // single value.
        using var connection = _connectionFactory.Open();

        // BusinessType gives null when neither the shop's company nor any live company has a
        // value, and that null goes to ReportCatalog.For unchanged.
        return Task.FromResult(ReportCatalog.For(BusinessType(connection, shopUuid), plan));
    }

    /// <summary>
    /// Runs one report over an optional window and returns its table with the catalog's definition
    /// attached. An unknown key throws before any connection is opened. A key the catalog knows but
    /// the switch does not map yields an empty table that carries that definition.
    /// </summary>
    public Task<ReportTable> RunAsync(string shopUuid, string reportKey,
        DateTimeOffset? rangeStart, DateTimeOffset? rangeEnd, CancellationToken cancellationToken = default)
    {
        var definition = ReportCatalog.Find(reportKey)
            ?? throw new ArgumentException($"There is no report called '{reportKey}'.", nameof(reportKey));

        // Missing bounds widen the window: no start means Beginning, and no end means one day past
        // now, so rows stamped later today are still included. The offset for day and hour buckets
        // comes from the start, else the end, else the local clock; a start at 08:00 +03:00 makes
        // every date column count days in +03:00, even if the end carries another offset.
        var range = new Range(
            shopUuid,
            rangeStart ?? Beginning,
            rangeEnd ?? DateTimeOffset.Now.AddDays(1),
            (rangeStart ?? rangeEnd ?? DateTimeOffset.Now).Offset);

        // One connection serves the whole report, and it is opened only after the key has been
        // found.
        using var connection = _connectionFactory.Open();

        // Several keys share one builder, so sales_summary and sales_by_shop, for example, return
        // identical rows and differ only in the definition attached at the end.
        var table = reportKey switch
        {
            "income_statement" => IncomeStatementTable(connection, range),
            "tax_summary" => TaxSummary(connection, range),
            "expense_summary" => ExpenseSummary(connection, range),

            "sales_summary" or "sales_by_shop" => SalesSummary(connection, range),
            "sales_by_hour" => SalesByHour(connection, range),
            "sales_by_payment" => SalesByPayment(connection, range),
            "sales_detailed" => SalesDetailed(connection, range),
            "discount_promotion" => DiscountPromotion(connection, range),
            "returns_detailed" => ReturnsDetailed(connection, range),

            "product_summary" or "product_performance" or "product_profitability" => ProductSummary(connection, range),
            "category_summary" => CategorySummary(connection, range),

            "customer_summary" or "customer_growth" or "customer_purchases" or "customer_frequency" or "customer_segments"
                => CustomerSummary(connection, range),
            "customer_debt" => CustomerDebt(connection, range),
            "loyalty_points" => LoyaltyPoints(connection, range),

            "stock_levels" => StockLevels(connection, range),
            "low_stock_alerts" => LowStockAlerts(connection, range),
            "expiry_report" => ExpiryReport(connection, range),
            "stock_transfer" => StockTransfers(connection, range),
            "stock_adjustment" => StockAdjustments(connection, range),
            "dead_stock" => DeadStockTable(connection, range),
            "inventory_valuation" => InventoryValuationTable(connection, range),
            "shrinkage_analysis" => Shrinkage(connection, range),

            "shift_summary" => ShiftSummary(connection, range),

            "supplier_purchases" => SupplierPurchases(connection, range),
            "supplier_debt" => SupplierDebt(connection, range),
            "purchase_returns" => PurchaseReturns(connection, range),
            "purchases_detailed" => PurchasesDetailed(connection, range),

            _ => new ReportTable { Definition = definition }
        };

        // Each builder sets a Definition of its own; this non-destructive copy replaces it with
        // the definition found for the key, so callers see the requested report's metadata.
        return Task.FromResult(table with { Definition = definition });
    }

    // ---------------------------------------------------------------- finance

    private static ReportTable IncomeStatementTable(SqliteConnection connection, Range range)
    {
        // The statement comes from the dashboard query with the same shop and bounds, so this
        // table and the dashboard headline come from one calculation.
        var statement = SqliteDashboardQueries.IncomeStatement(connection, range.Shop, range.From, range.To);

        // Deductions are negated so each line shows the sign it has in the total; a tax of 15.00
        // appears as -15.00 under 'Less: Tax collected'. The last label switches to 'Net Loss'
        // when net profit is negative, and its amount keeps the negative sign.
        var rows = new List<IReadOnlyDictionary<string, object?>>
        {
            Line("Gross Sales", statement.GrossSales),
            Line("Less: Tax collected", -statement.Tax),
            Line("Less: Refunds", -statement.Refunds),
            Line("Net Revenue", statement.NetRevenue),
            Line("Less: Cost of Goods Sold", -statement.CostOfGoods),
            Line("Gross Profit", statement.GrossProfit),
            Line("Less: Operating Expenses", -statement.Expenses),
            Line(statement.NetProfit >= 0 ? "Net Profit" : "Net Loss", statement.NetProfit),
        };

        // Built directly rather than through Query, because the rows come from the statement and
        // not from SQL. Margins go through Percent, so a gross margin share of 0.2347 shows as
        // 23.5 and a missing margin shows as 0.
        return new ReportTable
        {
            Definition = Placeholder,
            Columns =
            [
                new ReportColumn("line", "Line", ReportValueKind.Text),
                new ReportColumn("amount", "Amount", ReportValueKind.Money),
            ],
            Rows = rows,
            Summary =
            [
                new ReportFigure("net_profit", "Net profit", Math.Round(statement.NetProfit, 2), ReportValueKind.Money),
                new ReportFigure("net_revenue", "Net revenue", Math.Round(statement.NetRevenue, 2), ReportValueKind.Money),
                new ReportFigure("gross_profit", "Gross profit", Math.Round(statement.GrossProfit, 2), ReportValueKind.Money),
                new ReportFigure("cogs", "Cost of goods sold", Math.Round(statement.CostOfGoods, 2), ReportValueKind.Money),
                new ReportFigure("expenses", "Expenses", Math.Round(statement.Expenses, 2), ReportValueKind.Money),
                new ReportFigure("gross_margin", "Gross margin", Percent(statement.GrossMargin), ReportValueKind.Percent),
                new ReportFigure("net_margin", "Net margin", Percent(statement.NetMargin), ReportValueKind.Percent),
                new ReportFigure("discounts_given", "Discounts given", Math.Round(statement.Discounts, 2), ReportValueKind.Money),
                new ReportFigure("orders", "Orders", statement.Orders, ReportValueKind.Count),
            ],
        };
    }

    private static ReportTable TaxSummary(SqliteConnection connection, Range range)
    {
        // Rate uses the Quantity kind, so Query returns it as a decimal rounded to three places,
        // while on_sales and on_purchases come back as int because their kind is Count.
        var columns = new[]
        {
            new ReportColumn("tax", "Tax", ReportValueKind.Text),
            new ReportColumn("rate", "Rate %", ReportValueKind.Quantity),
            new ReportColumn("on_sales", "On sales", ReportValueKind.Count),
            new ReportColumn("collected_on_sales", "Collected on sales", ReportValueKind.Money),
            new ReportColumn("on_purchases", "On purchases", ReportValueKind.Count),
            new ReportColumn("paid_on_purchases", "Paid on purchases", ReportValueKind.Money),
            new ReportColumn("net", "Net", ReportValueKind.Money),
        };

        // Sales and purchases are combined under the tax's name, not its uuid, so one tax
        // shows as one line.
        var rows = Query(connection, range, columns, """
            WITH s AS (
                SELECT name, AVG(rate) AS rate, COUNT(*) AS times, SUM(amount) AS amount
                FROM sale_taxes
                WHERE shop_uuid = $shop AND is_deleted = 0
                  AND datetime(created_at) >= datetime($from) AND datetime(created_at) < datetime($to)
                GROUP BY name),
            p AS (
                SELECT pt.name, AVG(pt.rate) AS rate, COUNT(*) AS times, SUM(pt.amount) AS amount
                FROM purchase_taxes pt
                JOIN purchases pu ON pu.uuid = pt.purchase_uuid
                WHERE pt.shop_uuid = $shop AND pt.is_deleted = 0 AND pu.is_deleted = 0
                  AND COALESCE(pu.purchase_status, '') <> 'cancelled'
                  AND datetime(pt.created_at) >= datetime($from) AND datetime(pt.created_at) < datetime($to)
                GROUP BY pt.name),
            names AS (SELECT name FROM s UNION SELECT name FROM p)
            SELECT n.name AS tax,
                   COALESCE(s.rate, p.rate, 0) AS rate,
                   COALESCE(s.times, 0) AS on_sales,
                   ROUND(COALESCE(s.amount, 0), 2) AS collected_on_sales,
                   COALESCE(p.times, 0) AS on_purchases,
                   ROUND(COALESCE(p.amount, 0), 2) AS paid_on_purchases,
                   ROUND(COALESCE(s.amount, 0), 2) - ROUND(COALESCE(p.amount, 0), 2) AS net
            FROM names n
            LEFT JOIN s ON s.name = n.name
            LEFT JOIN p ON p.name = n.name
            ORDER BY COALESCE(s.amount, 0) + COALESCE(p.amount, 0) DESC;
            """);

        // Collected minus paid is the figure an accountant reconciles the return against.
        var collected = Sum(rows, "collected_on_sales");
        // The names CTE is a UNION of both sides, so a tax seen only on purchases still gets a row
        // with zero sales figures. Rate prefers the sales average. Purchase taxes on cancelled
        // purchases are dropped, and a NULL status counts as not cancelled through the COALESCE.
        // Rows are ordered by the unrounded combined amount.
        var paid = Sum(rows, "paid_on_purchases");

        // Collected and paid are summed from the rounded columns, so net_tax agrees with the rows:
        // collected 120.00 and paid 45.50 give 74.50. The Taxes figure counts the distinct tax
        // names.
        return Table(columns, rows,
            new ReportFigure("taxes", "Taxes", rows.Count, ReportValueKind.Count),
            new ReportFigure("total_tax_collected", "Tax collected", collected, ReportValueKind.Money),
            new ReportFigure("total_tax_paid", "Tax paid", paid, ReportValueKind.Money),
            new ReportFigure("net_tax", "Net tax", collected - paid, ReportValueKind.Money));
    }

    /// <summary>
    /// Lists each expense in the window, one row per expense, oldest first.
    /// </summary>
    private static ReportTable ExpenseSummary(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("date", "Date", ReportValueKind.Text),
            new ReportColumn("name", "Expense", ReportValueKind.Text),
            new ReportColumn("category", "Category", ReportValueKind.Text),
            new ReportColumn("amount", "Amount", ReportValueKind.Money),
            new ReportColumn("notes", "Notes", ReportValueKind.Text),
        };

        // The date is the first ten characters of the stored expense_date, so it shows the stored
        // calendar date with no offset shift, unlike the strftime columns elsewhere. An expense
        // with no category, or whose category row is missing, shows as 'Uncategorized'.
        var rows = Query(connection, range, columns, """
            SELECT substr(e.expense_date, 1, 10) AS date, e.name,
                   COALESCE(c.name, 'Uncategorized') AS category, e.amount, e.notes
            FROM expenses e
            LEFT JOIN expense_categories c ON c.uuid = e.category_uuid
            WHERE e.shop_uuid = $shop AND e.is_deleted = 0
              AND datetime(e.expense_date) >= datetime($from) AND datetime(e.expense_date) < datetime($to)
            ORDER BY e.expense_date;
            """);

        // Expenses counts the rows, and Total sums the amount column, which Query has already
        // rounded to cents as Money.
        return Table(columns, rows,
            new ReportFigure("total_expenses", "Expenses", rows.Count, ReportValueKind.Count),
            new ReportFigure("total_amount", "Total", Sum(rows, "amount"), ReportValueKind.Money));
    }

    // ---------------------------------------------------------------- sales

    private static ReportTable SalesSummary(SqliteConnection connection, Range range)
    {
        // One row per shop-local calendar day that had at least one sale; days without sales are
        // absent rather than shown as zero.
        var columns = new[]
        {
            new ReportColumn("date", "Date", ReportValueKind.Text),
            new ReportColumn("order_count", "Orders", ReportValueKind.Count),
            new ReportColumn("revenue", "Revenue", ReportValueKind.Money),
        };

        // strftime with $local shifts the stored UTC time by the shop offset before taking the
        // date, so with +03:00 a sale stored at 22:30 UTC lands on the next day. The range filter
        // still compares UTC datetimes, and sales of every status are included.
        var rows = Query(connection, range, columns, """
            SELECT strftime('%Y-%m-%d', created_at, $local) AS date,
                   COUNT(*) AS order_count, COALESCE(SUM(total_amount), 0) AS revenue
            FROM sales
            WHERE shop_uuid = $shop AND is_deleted = 0
              AND datetime(created_at) >= datetime($from) AND datetime(created_at) < datetime($to)
            GROUP BY date
            ORDER BY date;
            """);

        // SumCount adds only int cells, which order_count always is here because its column kind
        // is Count.
        var orders = SumCount(rows, "order_count");
        var revenue = Sum(rows, "revenue");

        // Average order guards against division by zero on an empty range; 250.00 of revenue over
        // 8 orders gives 31.25.
        return Table(columns, rows,
            new ReportFigure("total_orders", "Orders", orders, ReportValueKind.Count),
            new ReportFigure("total_revenue", "Revenue", revenue, ReportValueKind.Money),
            new ReportFigure("avg_order", "Average order", orders > 0 ? Math.Round(revenue / orders, 2) : 0, ReportValueKind.Money));
    }

    /// <summary>
    /// Groups sales by local hour of day across every day in the window, so 09:00 sales from
    /// different days share one row.
    /// </summary>
    private static ReportTable SalesByHour(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("hour", "Hour", ReportValueKind.Text),
            new ReportColumn("orders", "Orders", ReportValueKind.Count),
            new ReportColumn("revenue", "Revenue", ReportValueKind.Money),
        };

        // Hours are two-digit text such as '09:00', so ordering by the text orders them by time of
        // day; only hours that had sales appear.
        var rows = Query(connection, range, columns, """
            SELECT strftime('%H:00', created_at, $local) AS hour,
                   COUNT(*) AS orders, COALESCE(SUM(total_amount), 0) AS revenue
            FROM sales
            WHERE shop_uuid = $shop AND is_deleted = 0
              AND datetime(created_at) >= datetime($from) AND datetime(created_at) < datetime($to)
            GROUP BY hour
            ORDER BY hour;
            """);

        // The busiest hour is chosen by revenue, not by order count. OrderByDescending is stable,
        // so on a tie the earlier hour wins, and an empty report shows '—'. The cast holds because
        // COALESCE keeps revenue non-null and Query returns Money as decimal.
        var busiest = rows.OrderByDescending(row => (decimal)row["revenue"]!).FirstOrDefault()?["hour"] ?? "—";

        return Table(columns, rows,
            new ReportFigure("busiest_hour", "Busiest hour", busiest, ReportValueKind.Text));
    }

    private static ReportTable SalesByPayment(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("payment_method", "Payment method", ReportValueKind.Text),
            new ReportColumn("orders", "Orders", ReportValueKind.Count),
            new ReportColumn("revenue", "Revenue", ReportValueKind.Money),
        };

        // Blank and NULL payment methods show as '—'. Revenue is the sale's total_amount under the
        // single method recorded on the sale, so a split payment counts wholly under that method,
        // unlike Payments, which reads payment lines.
        var rows = Query(connection, range, columns, """
            SELECT COALESCE(NULLIF(payment_method, ''), '—') AS payment_method,
                   COUNT(*) AS orders, SUM(total_amount) AS revenue
            FROM sales
            WHERE shop_uuid = $shop AND is_deleted = 0
              AND datetime(created_at) >= datetime($from) AND datetime(created_at) < datetime($to)
            GROUP BY payment_method
            ORDER BY revenue DESC;
            """);

        // Methods counts the rows, and Revenue adds the rounded per-method amounts.
        return Table(columns, rows,
            new ReportFigure("methods", "Methods", rows.Count, ReportValueKind.Count),
            new ReportFigure("total_revenue", "Revenue", Sum(rows, "revenue"), ReportValueKind.Money));
    }

    private static ReportTable SalesDetailed(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("sale", "Sale", ReportValueKind.Text),
            new ReportColumn("customer", "Customer", ReportValueKind.Text),
            new ReportColumn("payment", "Payment", ReportValueKind.Text),
            new ReportColumn("status", "Status", ReportValueKind.Text),
            new ReportColumn("total", "Total", ReportValueKind.Money),
            new ReportColumn("date", "Date", ReportValueKind.Text),
        };

        // Lists sales newest first, capped at RowLimit. Sales with no customer, or whose customer
        // row is missing, show as 'Walk-in', and a NULL status shows as 'completed'; every status
        // is listed.
        var rows = Query(connection, range, columns,
            $"""
             SELECT s.sale_name AS sale, COALESCE(c.name, 'Walk-in') AS customer, s.payment_method AS payment,
                    COALESCE(s.sale_status, 'completed') AS status, s.total_amount AS total,
                    strftime('%Y-%m-%d %H:%M', s.created_at, $local) AS date
             FROM sales s
             LEFT JOIN customers c ON c.uuid = s.customer_uuid
             WHERE s.shop_uuid = $shop AND s.is_deleted = 0
               AND datetime(s.created_at) >= datetime($from) AND datetime(s.created_at) < datetime($to)
             ORDER BY datetime(s.created_at) DESC
             LIMIT {RowLimit};
             """);

        // Both figures cover only the rows returned, so on a window with more than RowLimit sales
        // they describe the newest 1000.
        return Table(columns, rows,
            new ReportFigure("total_sales", "Sales", rows.Count, ReportValueKind.Count),
            new ReportFigure("total_revenue", "Revenue", Sum(rows, "total"), ReportValueKind.Money));
    }

    private static ReportTable DiscountPromotion(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("discount_type", "Discount type", ReportValueKind.Text),
            new ReportColumn("discounted_sales", "Discounted sales", ReportValueKind.Count),
            new ReportColumn("total_discount", "Total discount", ReportValueKind.Money),
            new ReportColumn("net_revenue", "Net revenue", ReportValueKind.Money),
        };

        // Only completed sales with a positive discount_amount are read. The inner query folds
        // blank and NULL types into 'unspecified' before grouping, and the outer one capitalises
        // the first letter, so a type stored as 'percentage' shows as 'Percentage'. Net revenue is
        // the total_amount of the discounted sales.
        var rows = Query(connection, range, columns, """
            SELECT upper(substr(type, 1, 1)) || substr(type, 2) AS discount_type,
                   COUNT(*) AS discounted_sales, SUM(discount_amount) AS total_discount, SUM(total_amount) AS net_revenue
            FROM (SELECT COALESCE(NULLIF(discount_type, ''), 'unspecified') AS type, discount_amount, total_amount
                  FROM sales
                  WHERE shop_uuid = $shop AND is_deleted = 0 AND sale_status = 'completed' AND discount_amount > 0
                    AND datetime(created_at) >= datetime($from) AND datetime(created_at) < datetime($to))
            GROUP BY type
            ORDER BY total_discount DESC;
            """);

        // Discounted sales uses SumCount because that column has the Count kind and comes back as
        // int.
        return Table(columns, rows,
            new ReportFigure("discounted_sales", "Discounted sales", SumCount(rows, "discounted_sales"), ReportValueKind.Count),
            new ReportFigure("total_discount", "Total discount", Sum(rows, "total_discount"), ReportValueKind.Money));
    }

    private static ReportTable ReturnsDetailed(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("customer", "Customer", ReportValueKind.Text),
            new ReportColumn("refund", "Refund", ReportValueKind.Money),
            new ReportColumn("payment", "Payment", ReportValueKind.Text),
            new ReportColumn("reason", "Reason", ReportValueKind.Text),
            new ReportColumn("date", "Date", ReportValueKind.Text),
        };

        // Lists returns newest first, capped at RowLimit. The refund is the return's total_refund;
        // an unknown customer shows as 'Walk-in' and a NULL reason as '—'.
        var rows = Query(connection, range, columns,
            $"""
             SELECT COALESCE(c.name, 'Walk-in') AS customer, r.total_refund AS refund, r.payment_method AS payment,
                    COALESCE(r.reason, '—') AS reason, strftime('%Y-%m-%d %H:%M', r.created_at, $local) AS date
             FROM sale_returns r
             LEFT JOIN customers c ON c.uuid = r.customer_uuid
             WHERE r.shop_uuid = $shop AND r.is_deleted = 0
               AND datetime(r.created_at) >= datetime($from) AND datetime(r.created_at) < datetime($to)
             ORDER BY datetime(r.created_at) DESC
             LIMIT {RowLimit};
             """);

        // As with the detailed sales report, both figures cover only the rows returned.
        return Table(columns, rows,
            new ReportFigure("returns", "Returns", rows.Count, ReportValueKind.Count),
            new ReportFigure("total_refunded", "Refunded", Sum(rows, "refund"), ReportValueKind.Money));
    }

    // ---------------------------------------------------------------- products

    private static ReportTable ProductSummary(SqliteConnection connection, Range range)
    {
        // Stock, buying price and retail price are the product's current values; only units sold
        // and revenue depend on the window.
        var columns = new[]
        {
            new ReportColumn("product_name", "Product", ReportValueKind.Text),
            new ReportColumn("category", "Category", ReportValueKind.Text),
            new ReportColumn("current_stock", "Stock", ReportValueKind.Quantity),
            new ReportColumn("buying_price", "Buying price", ReportValueKind.Money),
            new ReportColumn("retail_price", "Retail price", ReportValueKind.Money),
            new ReportColumn("units_sold", "Units sold", ReportValueKind.Quantity),
            new ReportColumn("revenue", "Revenue", ReportValueKind.Money),
        };

        // The LEFT JOIN keeps every live product of the shop, including those with no sale lines
        // in the window, which get 0 units and 0 revenue. Revenue is quantity times the line
        // price, summed per product from sale_items of any sale status. Best sellers come first,
        // with ties broken by name.
        var rows = Query(connection, range, columns, """
            SELECT p.name AS product_name, COALESCE(c.name, 'N/A') AS category, p.stock AS current_stock,
                   p.buying_price, p.retail_price,
                   COALESCE(sold.quantity, 0) AS units_sold, COALESCE(sold.revenue, 0) AS revenue
            FROM products p
            LEFT JOIN product_categories c ON c.uuid = p.category_uuid
            LEFT JOIN (
                SELECT product_uuid, SUM(quantity) AS quantity, SUM(quantity * price) AS revenue
                FROM sale_items
                WHERE shop_uuid = $shop AND is_deleted = 0
                  AND datetime(created_at) >= datetime($from) AND datetime(created_at) < datetime($to)
                GROUP BY product_uuid) sold ON sold.product_uuid = p.uuid
            WHERE p.shop_uuid = $shop AND p.is_deleted = 0
            ORDER BY units_sold DESC, p.name;
            """);

        // Units in stock sums current_stock, which Query returns as a decimal because its kind is
        // Quantity.
        return Table(columns, rows,
            new ReportFigure("total_products", "Products", rows.Count, ReportValueKind.Count),
            new ReportFigure("total_stock", "Units in stock", Sum(rows, "current_stock"), ReportValueKind.Quantity),
            new ReportFigure("total_revenue", "Revenue", Sum(rows, "revenue"), ReportValueKind.Money));
    }

    private static ReportTable CategorySummary(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("category", "Category", ReportValueKind.Text),
            new ReportColumn("items_sold", "Items sold", ReportValueKind.Quantity),
            new ReportColumn("revenue", "Revenue", ReportValueKind.Money),
        };

        // Grouped by category name; sale lines whose product or category cannot be found fall into
        // 'Uncategorised'. Revenue is COALESCEd to 0, while items_sold is a plain SUM.
        var rows = Query(connection, range, columns, """
            SELECT COALESCE(c.name, 'Uncategorised') AS category,
                   SUM(si.quantity) AS items_sold, COALESCE(SUM(si.quantity * si.price), 0) AS revenue
            FROM sale_items si
            LEFT JOIN products p ON p.uuid = si.product_uuid
            LEFT JOIN product_categories c ON c.uuid = p.category_uuid
            WHERE si.shop_uuid = $shop AND si.is_deleted = 0
              AND datetime(si.created_at) >= datetime($from) AND datetime(si.created_at) < datetime($to)
            GROUP BY COALESCE(c.name, 'Uncategorised')
            ORDER BY revenue DESC;
            """);

        // Only the number of categories is summarised; the per-category totals stay in the rows.
        return Table(columns, rows, new ReportFigure("categories", "Categories", rows.Count, ReportValueKind.Count));
    }

    // ---------------------------------------------------------------- customers

    private static ReportTable CustomerSummary(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("customer", "Customer", ReportValueKind.Text),
            new ReportColumn("visits", "Visits", ReportValueKind.Count),
            new ReportColumn("total_spent", "Total spent", ReportValueKind.Money),
            new ReportColumn("last_visit", "Last visit", ReportValueKind.Text),
        };

        // Grouped by the customer's name, so every sale without a matching customer row falls into
        // one 'Walk-in Customer' row, and visits counts sales. last_visit takes the latest UTC
        // datetime and shifts it by $local before formatting the date.
        var rows = Query(connection, range, columns, """
            SELECT COALESCE(c.name, 'Walk-in Customer') AS customer, COUNT(*) AS visits,
                   COALESCE(SUM(s.total_amount), 0) AS total_spent,
                   strftime('%Y-%m-%d', MAX(datetime(s.created_at)), $local) AS last_visit
            FROM sales s
            LEFT JOIN customers c ON c.uuid = s.customer_uuid
            WHERE s.shop_uuid = $shop AND s.is_deleted = 0
              AND datetime(s.created_at) >= datetime($from) AND datetime(s.created_at) < datetime($to)
            GROUP BY COALESCE(c.name, 'Walk-in Customer')
            ORDER BY total_spent DESC;
            """);

        // The Customers figure is the number of name groups, and it includes the walk-in row when
        // that row is present.
        return Table(columns, rows, new ReportFigure("customers", "Customers", rows.Count, ReportValueKind.Count));
    }

    /// <summary>
    /// Shared by CustomerDebtRows and CustomerDebt, so the row keys and the columns that render
    /// them stay the same. The Money kinds here are what make the decimal casts in CustomerDebtRows
    /// hold.
    /// </summary>
    private static readonly ReportColumn[] CustomerDebtColumns =
    [
        new ReportColumn("customer", "Customer", ReportValueKind.Text),
        new ReportColumn("phone", "Phone", ReportValueKind.Text),
        new ReportColumn("new_credit", "New credit", ReportValueKind.Money),
        new ReportColumn("credit_sales", "Credit sales", ReportValueKind.Count),
        new ReportColumn("paid", "Paid", ReportValueKind.Money),
        new ReportColumn("outstanding", "Outstanding", ReportValueKind.Money),
    ];

    /// <summary>
    /// New credit given, collections, and what is still owed — by customer.
    /// </summary>
    internal static List<Dictionary<string, object?>> CustomerDebtRows(SqliteConnection connection, Range range)
    {
        // One row per customer over all of their completed sales, with no date filter in the outer
        // WHERE. new_credit and credit_sales use CASE to count only sales created in the window.
        // Outstanding sums amount_due over every completed sale. Paid comes from sale_payments
        // whose paid_at falls in the window. A customer owing 80.00 from an old sale and 20.00
        // from a sale this period shows new credit 20.00 and outstanding 100.00.
        var rows = Query(connection, range, CustomerDebtColumns,
            """
            SELECT c.name AS customer, COALESCE(c.phone, '') AS phone,
                   COALESCE(SUM(CASE WHEN datetime(s.created_at) >= datetime($from) AND datetime(s.created_at) < datetime($to)
                                     THEN s.amount_due ELSE 0 END), 0) AS new_credit,
                   COALESCE(SUM(CASE WHEN datetime(s.created_at) >= datetime($from) AND datetime(s.created_at) < datetime($to)
                                      AND s.amount_due > 0 THEN 1 ELSE 0 END), 0) AS credit_sales,
                   COALESCE(paid.amount, 0) AS paid,
                   COALESCE(SUM(s.amount_due), 0) AS outstanding
            FROM sales s
            JOIN customers c ON c.uuid = s.customer_uuid
            LEFT JOIN (
                SELECT x.customer_uuid, SUM(sp.amount) AS amount
                FROM sale_payments sp
                JOIN sales x ON x.uuid = sp.sale_uuid
                WHERE x.shop_uuid = $shop AND sp.is_deleted = 0 AND x.is_deleted = 0
                  AND datetime(sp.paid_at) >= datetime($from) AND datetime(sp.paid_at) < datetime($to)
                GROUP BY x.customer_uuid) paid ON paid.customer_uuid = s.customer_uuid
            WHERE s.shop_uuid = $shop AND s.sale_status = 'completed' AND s.is_deleted = 0
              AND s.customer_uuid IS NOT NULL
            GROUP BY s.customer_uuid
            ORDER BY outstanding DESC, c.name;
            """);

        // Customers with nothing owed and nothing paid this period are not part of this
        // report — listing everyone ever served is not a "debt" report.
        rows.RemoveAll(row => (decimal)row["outstanding"]! <= 0 && (decimal)row["paid"]! <= 0);
        // The rows come back as mutable dictionaries already shaped by Query, not yet wrapped in a
        // table.
        return rows;
    }

    private static ReportTable CustomerDebt(SqliteConnection connection, Range range)
    {
        // Uses CustomerDebtRows, so customers with neither debt nor payments are left out here as
        // well.
        var rows = CustomerDebtRows(connection, range);
        return Table(CustomerDebtColumns, rows,
            new ReportFigure("customers", "Customers", rows.Count, ReportValueKind.Count),
            new ReportFigure("new_credit", "New credit", Sum(rows, "new_credit"), ReportValueKind.Money),
            new ReportFigure("collected", "Collected", Sum(rows, "paid"), ReportValueKind.Money),
            new ReportFigure("total_outstanding", "Total outstanding", Sum(rows, "outstanding"), ReportValueKind.Money));
    }

    private static ReportTable LoyaltyPoints(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("customer", "Customer", ReportValueKind.Text),
            new ReportColumn("earned", "Earned", ReportValueKind.Count),
            new ReportColumn("redeemed", "Redeemed", ReportValueKind.Count),
            new ReportColumn("balance", "Balance", ReportValueKind.Count),
        };

        // Grouped by customer uuid. Earned sums the positive point movements and redeemed is the
        // absolute sum of the negative ones, so +100, -40 and +20 give 120 earned and 40 redeemed.
        // Balance is the customer's stored loyalty_points, a current value rather than one at the
        // end of the window; MAX only reads it inside the aggregate.
        var rows = Query(connection, range, columns, """
            SELECT COALESCE(MAX(c.name), 'Unknown') AS customer,
                   SUM(CASE WHEN t.points > 0 THEN t.points ELSE 0 END) AS earned,
                   ABS(SUM(CASE WHEN t.points < 0 THEN t.points ELSE 0 END)) AS redeemed,
                   COALESCE(MAX(c.loyalty_points), 0) AS balance
            FROM loyalty_transactions t
            LEFT JOIN customers c ON c.uuid = t.customer_uuid
            WHERE t.shop_uuid = $shop AND t.is_deleted = 0
              AND datetime(t.created_at) >= datetime($from) AND datetime(t.created_at) < datetime($to)
            GROUP BY t.customer_uuid
            ORDER BY balance DESC;
            """);

        // The point columns have the Count kind, so Query returns them as int and SumCount can add
        // them.
        return Table(columns, rows,
            new ReportFigure("customers", "Customers", rows.Count, ReportValueKind.Count),
            new ReportFigure("points_earned", "Points earned", SumCount(rows, "earned"), ReportValueKind.Count),
            new ReportFigure("points_redeemed", "Points redeemed", SumCount(rows, "redeemed"), ReportValueKind.Count));
    }

    // ---------------------------------------------------------------- stock

    private static ReportTable StockLevels(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("product_name", "Product", ReportValueKind.Text),
            new ReportColumn("category", "Category", ReportValueKind.Text),
            new ReportColumn("stock", "Stock", ReportValueKind.Quantity),
            new ReportColumn("buying_price", "Buying price", ReportValueKind.Money),
            new ReportColumn("retail_price", "Retail price", ReportValueKind.Money),
            new ReportColumn("stock_value", "Stock value", ReportValueKind.Money),
            new ReportColumn("status", "Status", ReportValueKind.Text),
        };

        // StockRules supplies SQL fragments for the alias p: a low-stock level and a test that
        // keeps only tracked products. Status tests for out of stock first, so a product at 0 with
        // a level of 5 shows 'Out of stock', not 'Low stock'. Stock value is current stock at
        // buying price, rounded in SQL.
        var rows = Query(connection, range, columns,
            $"""
             SELECT p.name AS product_name, COALESCE(c.name, 'N/A') AS category, p.stock,
                    p.buying_price, p.retail_price, ROUND(p.stock * p.buying_price, 2) AS stock_value,
                    CASE WHEN p.stock <= 0 THEN 'Out of stock'
                         WHEN p.stock <= {StockRules.Level("p")} THEN 'Low stock'
                         ELSE 'In stock' END AS status
             FROM products p
             LEFT JOIN product_categories c ON c.uuid = p.category_uuid
             WHERE p.shop_uuid = $shop AND p.is_deleted = 0 AND {StockRules.Tracked("p")}
             ORDER BY p.stock, p.name;
             """);

        // The last two figures compare status text exactly, so the labels in the CASE above and
        // here must stay identical.
        return Table(columns, rows,
            new ReportFigure("total_products", "Products", rows.Count, ReportValueKind.Count),
            new ReportFigure("total_stock_units", "Units in stock", Sum(rows, "stock"), ReportValueKind.Quantity),
            new ReportFigure("total_stock_value", "Stock value", Sum(rows, "stock_value"), ReportValueKind.Money),
            new ReportFigure("out_of_stock", "Out of stock", rows.Count(row => (string)row["status"]! == "Out of stock"), ReportValueKind.Count),
            new ReportFigure("low_stock", "Low stock", rows.Count(row => (string)row["status"]! == "Low stock"), ReportValueKind.Count));
    }

    private static ReportTable LowStockAlerts(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("product", "Product", ReportValueKind.Text),
            new ReportColumn("stock", "Stock", ReportValueKind.Quantity),
            new ReportColumn("reorder_level", "Reorder level", ReportValueKind.Quantity),
            new ReportColumn("suggested_order", "Suggested order", ReportValueKind.Quantity),
            new ReportColumn("status", "Status", ReportValueKind.Text),
        };

        // The StockRules.Reorder fragment decides which products appear. A stored reorder_quantity
        // wins; otherwise the suggestion is the shortfall to the level, never below zero, so a
        // level of 10 with stock 3 suggests 7. SQLite's two-argument MAX is the scalar maximum.
        var rows = Query(connection, range, columns,
            $"""
             SELECT p.name AS product, p.stock, {StockRules.Level("p")} AS reorder_level,
                    COALESCE(p.reorder_quantity, MAX(0, {StockRules.Level("p")} - p.stock)) AS suggested_order,
                    CASE WHEN p.stock <= 0 THEN 'Out of stock' ELSE 'Low' END AS status
             FROM products p
             WHERE p.shop_uuid = $shop AND p.is_deleted = 0 AND {StockRules.Reorder("p")}
             ORDER BY p.stock, p.name;
             """);

        // Out of stock counts rows whose status text is 'Out of stock', matching the CASE above.
        return Table(columns, rows,
            new ReportFigure("alerts", "Alerts", rows.Count, ReportValueKind.Count),
            new ReportFigure("out_of_stock", "Out of stock", rows.Count(row => (string)row["status"]! == "Out of stock"), ReportValueKind.Count));
    }

    private static ReportTable ExpiryReport(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("product", "Product", ReportValueKind.Text),
            new ReportColumn("stock", "Stock", ReportValueKind.Quantity),
            new ReportColumn("expiry_date", "Expires", ReportValueKind.Text),
            new ReportColumn("days_left", "Days left", ReportValueKind.Count),
            new ReportColumn("status", "Status", ReportValueKind.Text),
            new ReportColumn("stock_value", "Stock value", ReportValueKind.Money),
        };

        // "Days left" counts from today, and day boundaries are where the staff are —
        // so "today" in the shop's clock decides which row is "Expired" and which is
        // "Expiring soon".
        var today = DateTimeOffset.Now.ToOffset(range.Local).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

        // Only tracked products with stock on hand and an expiry date are read. The date is cut to
        // its first ten characters, and days_left is the whole-day gap from today. A product
        // expiring in 12 days, or today at 0, is 'Expiring soon'; one that expired yesterday is at
        // -1 and 'Expired'. The 30-day boundary is inclusive. today is a formatted date joined
        // into the SQL text.
        var rows = Query(connection, range, columns,
            "SELECT product, stock, expiry_date, days_left,\n" +
            "       CASE WHEN days_left < 0 THEN 'Expired' WHEN days_left <= 30 THEN 'Expiring soon' ELSE 'OK' END AS status,\n" +
            "       stock_value\n" +
            "FROM (SELECT p.name AS product, p.stock, substr(p.expiry_date, 1, 10) AS expiry_date,\n" +
            "             CAST(julianday(substr(p.expiry_date, 1, 10)) - julianday('" + today + "') AS INTEGER) AS days_left,\n" +
            "             ROUND(p.stock * p.buying_price, 2) AS stock_value\n" +
            "      FROM products p\n" +
            "      WHERE p.shop_uuid = $shop AND p.is_deleted = 0 AND COALESCE(p.tracks_stock, 1) = 1 AND p.expiry_date IS NOT NULL AND p.stock > 0)\n" +
            "ORDER BY expiry_date;");

        // The value at risk counts only stock already expired or expiring soon.
        var atRisk = rows.Where(row => row["status"] as string is "Expired" or "Expiring soon").ToList();

        // Tracked counts every listed product, while Value at risk sums stock_value only over the
        // atRisk subset.
        return Table(columns, rows,
            new ReportFigure("tracked", "Tracked", rows.Count, ReportValueKind.Count),
            new ReportFigure("expired", "Expired", rows.Count(row => (string)row["status"]! == "Expired"), ReportValueKind.Count),
            new ReportFigure("expiring_soon", "Expiring soon", rows.Count(row => (string)row["status"]! == "Expiring soon"), ReportValueKind.Count),
            new ReportFigure("value_at_risk", "Value at risk", Sum(atRisk, "stock_value"), ReportValueKind.Money));
    }

    private static ReportTable StockTransfers(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("product", "Product", ReportValueKind.Text),
            new ReportColumn("from", "From", ReportValueKind.Text),
            new ReportColumn("to", "To", ReportValueKind.Text),
            new ReportColumn("direction", "Direction", ReportValueKind.Text),
            new ReportColumn("quantity", "Quantity", ReportValueKind.Quantity),
            new ReportColumn("date", "Date", ReportValueKind.Text),
        };

        // Transfers in both directions are listed: a row where this shop sent the stock shows
        // 'Out', and one where it received the stock shows 'In'. from and to are quoted because
        // they are SQL keywords. Rows are dated by transferred_at, newest first, capped at
        // RowLimit.
        var rows = Query(connection, range, columns,
            $"""
             SELECT COALESCE(p.name, 'Unknown') AS product, COALESCE(fs.name, '—') AS "from", COALESCE(ts.name, '—') AS "to",
                    CASE WHEN t.shop_uuid = $shop THEN 'Out' ELSE 'In' END AS direction, t.quantity,
                    strftime('%Y-%m-%d %H:%M', t.transferred_at, $local) AS date
             FROM stock_transfers t
             LEFT JOIN products p ON p.uuid = t.product_uuid
             LEFT JOIN shops fs ON fs.uuid = t.shop_uuid
             LEFT JOIN shops ts ON ts.uuid = t.to_shop_uuid
             WHERE (t.shop_uuid = $shop OR t.to_shop_uuid = $shop) AND t.is_deleted = 0
               AND datetime(t.transferred_at) >= datetime($from) AND datetime(t.transferred_at) < datetime($to)
             ORDER BY datetime(t.transferred_at) DESC
             LIMIT {RowLimit};
             """);

        // Units moved adds the quantities of both directions together, so 5 units out and 3 in
        // give 8.
        return Table(columns, rows,
            new ReportFigure("transfers", "Transfers", rows.Count, ReportValueKind.Count),
            new ReportFigure("units_moved", "Units moved", Sum(rows, "quantity"), ReportValueKind.Quantity));
    }

    private static ReportTable StockAdjustments(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("product", "Product", ReportValueKind.Text),
            new ReportColumn("type", "Type", ReportValueKind.Text),
            new ReportColumn("transaction", "Transaction", ReportValueKind.Text),
            new ReportColumn("before", "Before", ReportValueKind.Quantity),
            new ReportColumn("after", "After", ReportValueKind.Quantity),
            new ReportColumn("date", "Date", ReportValueKind.Text),
        };

        // transaction is quoted because it is an SQL keyword. before and after are the quantities
        // recorded around the movement; rows are newest first and capped at RowLimit.
        var rows = Query(connection, range, columns,
            $"""
             SELECT COALESCE(p.name, 'Unknown') AS product, COALESCE(NULLIF(a.adjustment_type, ''), '—') AS type,
                    COALESCE(a.transaction_name, '—') AS "transaction",
                    a.previous_quantity AS before, a.next_quantity AS after,
                    strftime('%Y-%m-%d %H:%M', a.created_at, $local) AS date
             FROM stock_adjustments a
             LEFT JOIN products p ON p.uuid = a.product_uuid
             WHERE a.shop_uuid = $shop AND a.is_deleted = 0
               AND datetime(a.created_at) >= datetime($from) AND datetime(a.created_at) < datetime($to)
             ORDER BY datetime(a.created_at) DESC
             LIMIT {RowLimit};
             """);

        // Reasons are stored as their raw code — a report shows what a person would read.
        foreach (var row in rows)
        {
            // Query returns mutable dictionaries, so the stored code is replaced in place by what
            // AdjustmentTypes.Name gives for it. The SQL has already turned blank or NULL codes
            // into '—'.
            row["type"] = AdjustmentTypes.Name(row["type"] as string ?? string.Empty);
        }

        // Products touched counts distinct product names. Added and removed split each row's Delta
        // by sign, so a movement from 12 to 9 adds 3 to Units removed and nothing to Units added.
        return Table(columns, rows,
            new ReportFigure("adjustments", "Movements recorded", rows.Count, ReportValueKind.Count),
            new ReportFigure("products", "Products touched", rows.Select(row => row["product"]).Distinct().Count(), ReportValueKind.Count),
            new ReportFigure("added", "Units added", rows.Sum(row => Math.Max(0, Delta(row))), ReportValueKind.Quantity),
            new ReportFigure("removed", "Units removed", rows.Sum(row => Math.Max(0, -Delta(row))), ReportValueKind.Quantity));
    }

    /// <summary>
    /// Stock that did not move over the period, read from the same sale lines as
    /// <see cref="ProductSummary"/>'s units sold. Services do not count: they have no stock.
    /// </summary>
    private static ReportTable DeadStockTable(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("product", "Product", ReportValueKind.Text),
            new ReportColumn("stock", "Stock", ReportValueKind.Quantity),
            new ReportColumn("stock_value", "Stock value", ReportValueKind.Money),
        };

        // NOT IN is paired with product_uuid IS NOT NULL because a single NULL in the subquery
        // would make NOT IN return no rows at all. Sale lines of any status within the window
        // count as movement. Only tracked products with positive stock are candidates, listed by
        // the value tied up.
        var rows = Query(connection, range, columns, """
            SELECT p.name AS product, p.stock, ROUND(p.stock * p.buying_price, 2) AS stock_value
            FROM products p
            WHERE p.shop_uuid = $shop AND p.is_deleted = 0 AND p.stock > 0 AND COALESCE(p.tracks_stock, 1) = 1
              AND p.uuid NOT IN (
                  SELECT product_uuid FROM sale_items
                  WHERE shop_uuid = $shop AND is_deleted = 0 AND product_uuid IS NOT NULL
                    AND datetime(created_at) >= datetime($from) AND datetime(created_at) < datetime($to))
            ORDER BY stock_value DESC, p.name;
            """);

        return Table(columns, rows,
            new ReportFigure("products_without_sales", "Products without sales", rows.Count, ReportValueKind.Count));
    }

    private static ReportTable InventoryValuationTable(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("product", "Product", ReportValueKind.Text),
            new ReportColumn("stock", "Stock", ReportValueKind.Quantity),
            new ReportColumn("buying_price", "Buying price", ReportValueKind.Money),
            new ReportColumn("stock_value", "Stock value", ReportValueKind.Money),
        };

        // Every live tracked product is listed whatever the window, including zero or negative
        // stock, valued at current stock times buying price.
        var rows = Query(connection, range, columns, """
            SELECT name AS product, stock, buying_price, ROUND(stock * buying_price, 2) AS stock_value
            FROM products
            WHERE shop_uuid = $shop AND is_deleted = 0 AND COALESCE(tracks_stock, 1) = 1
            ORDER BY name;
            """);

        // The total adds the per-row values as already rounded in SQL, and Sum rounds the result
        // again.
        return Table(columns, rows, new ReportFigure("total_value", "Total value", Sum(rows, "stock_value"), ReportValueKind.Money));
    }

    /// <summary>
    /// What the completed stock counts found. Every line of a completed count is read, so
    /// the report reconciles to the sheet lines; the summary adds the money at the cost
    /// recorded on each line.
    /// </summary>
    private static ReportTable Shrinkage(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("product", "Product", ReportValueKind.Text),
            new ReportColumn("reason", "Reason", ReportValueKind.Text),
            new ReportColumn("expected", "Expected", ReportValueKind.Quantity),
            new ReportColumn("counted", "Counted", ReportValueKind.Quantity),
            new ReportColumn("variance", "Variance", ReportValueKind.Quantity),
            new ReportColumn("value", "Value", ReportValueKind.Money),
            new ReportColumn("sheet", "Count sheet", ReportValueKind.Text),
            new ReportColumn("date", "Date", ReportValueKind.Text),
        };

        // The JOIN keeps only lines of live, completed counts, and each line is dated by its own
        // created_at. Missing quantities and costs become 0. Variance is counted minus expected,
        // and value is the variance at the line's unit cost: expected 10 and counted 7 at 2.50
        // give a variance of -3 and a value of -7.50.
        var rows = Query(connection, range, columns, """
            SELECT COALESCE(p.name, 'Unknown') AS product, COALESCE(i.reason, 'unexplained') AS reason,
                   COALESCE(i.expected_quantity, 0) AS expected, COALESCE(i.counted_quantity, 0) AS counted,
                   COALESCE(i.counted_quantity, 0) - COALESCE(i.expected_quantity, 0) AS variance,
                   (COALESCE(i.counted_quantity, 0) - COALESCE(i.expected_quantity, 0)) * COALESCE(i.unit_cost, 0) AS value,
                   COALESCE(sc.reference, '—') AS sheet,
                   strftime('%Y-%m-%d', i.created_at, $local) AS date
            FROM stock_count_items i
            JOIN stock_counts sc ON sc.uuid = i.count_uuid AND sc.is_deleted = 0 AND sc.count_status = 'completed'
            LEFT JOIN products p ON p.uuid = i.product_uuid
            WHERE i.shop_uuid = $shop AND i.is_deleted = 0
              AND datetime(i.created_at) >= datetime($from) AND datetime(i.created_at) < datetime($to);
            """);

        // A count records every line, right or wrong. Rows that differ (beyond rounding)
        // are the findings; the matching lines are only counted in the summary.
        var findings = rows.Where(row => Math.Abs((decimal)row["variance"]!) > 0.0001m).ToList();
        // Negative variances are losses. The 0.0001 tolerance above keeps a matching line from
        // being reported as shrinkage or surplus.
        var shrinkage = findings.Where(row => (decimal)row["variance"]! < 0).ToList();
        // Positive variances are surplus and are kept apart, so they do not offset the losses.
        var surplus = findings.Where(row => (decimal)row["variance"]! > 0).ToList();

        // Losses are grouped by reason, valued as positive amounts and listed largest first. Each
        // reason becomes its own summary figure, keyed by the reason text and labelled 'Missing:
        // ...'.
        var byReason = shrinkage
            .GroupBy(row => (string)row["reason"]!)
            .Select(group => (Reason: group.Key, Value: group.Sum(row => Math.Abs((decimal)row["value"]!))))
            .OrderByDescending(entry => entry.Value)
            .Select(entry => new ReportFigure(entry.Reason, $"Missing: {entry.Reason}", Math.Round(entry.Value, 2), ReportValueKind.Money))
            .ToList();

        // Built directly because the summary ends with a varying number of reason figures. Rows
        // keep only findings, ordered by value ascending so the largest losses come first, and are
        // cut to 500. Every summary figure is computed over all lines.
        return new ReportTable
        {
            Definition = Placeholder,
            Columns = columns,
            Rows = [.. findings
                .OrderBy(row => (decimal)row["value"]!)
                .Take(500)],
            Summary =
            [
                new ReportFigure("lines_counted", "Lines counted", rows.Count, ReportValueKind.Count),
                new ReportFigure("lines_with_variance", "Lines with a variance", findings.Count, ReportValueKind.Count),
                new ReportFigure("shrinkage_value", "Shrinkage", Math.Round(shrinkage.Sum(row => Math.Abs((decimal)row["value"]!)), 2), ReportValueKind.Money),
                new ReportFigure("surplus_value", "Surplus", Math.Round(surplus.Sum(row => (decimal)row["value"]!), 2), ReportValueKind.Money),
                .. byReason,
            ],
        };
    }

    // ---------------------------------------------------------------- shifts

    private static ReportTable ShiftSummary(SqliteConnection connection, Range range)
    {
        // Each shift's sales, revenue and voids come from correlated subqueries over the shop's
        // sales between opened_at and closed_at, or the current time while the shift is open, with
        // both ends inclusive. They match on time and shop only, not on the staff member. Voids
        // are sales in any status other than completed.
        var columns = new[]
        {
            new ReportColumn("staff", "Staff", ReportValueKind.Text),
            new ReportColumn("opened", "Opened", ReportValueKind.Text),
            new ReportColumn("closed", "Closed", ReportValueKind.Text),
            new ReportColumn("sales", "Sales", ReportValueKind.Count),
            new ReportColumn("revenue", "Revenue", ReportValueKind.Money),
            new ReportColumn("voids", "Voids", ReportValueKind.Count),
            new ReportColumn("opening_float", "Opening float", ReportValueKind.Money),
            new ReportColumn("closing_cash", "Closing cash", ReportValueKind.Money),
        };

        // A shift is in the range if it overlaps it, not merely started in it.
        var rows = Query(connection, range, columns,
            $"""
             SELECT COALESCE(NULLIF(sh.staff_name, ''), 'Unknown') AS staff,
                    strftime('%Y-%m-%d %H:%M', sh.opened_at, $local) AS opened,
                    COALESCE(strftime('%Y-%m-%d %H:%M', sh.closed_at, $local), 'Open') AS closed,
                    (SELECT COUNT(*) FROM sales s WHERE s.shop_uuid = sh.shop_uuid AND s.is_deleted = 0
                       AND s.sale_status = 'completed'
                       AND datetime(s.created_at) BETWEEN datetime(sh.opened_at) AND datetime(COALESCE(sh.closed_at, 'now'))) AS sales,
                    (SELECT COALESCE(SUM(s.total_amount), 0) FROM sales s WHERE s.shop_uuid = sh.shop_uuid AND s.is_deleted = 0
                       AND s.sale_status = 'completed'
                       AND datetime(s.created_at) BETWEEN datetime(sh.opened_at) AND datetime(COALESCE(sh.closed_at, 'now'))) AS revenue,
                    (SELECT COUNT(*) FROM sales s WHERE s.shop_uuid = sh.shop_uuid AND s.is_deleted = 0
                       AND s.sale_status <> 'completed'
                       AND datetime(s.created_at) BETWEEN datetime(sh.opened_at) AND datetime(COALESCE(sh.closed_at, 'now'))) AS voids,
                    sh.opening_float, sh.closing_cash
             FROM shifts sh
             WHERE sh.shop_uuid = $shop AND sh.is_deleted = 0
               AND datetime(sh.opened_at) < datetime($to)
               AND (sh.closed_at IS NULL OR datetime(sh.closed_at) >= datetime($from))
             ORDER BY datetime(sh.opened_at) DESC
             LIMIT {RowLimit};
             """);

        // Because of the overlap test, a shift opened before the window and closed inside it is
        // included, and Revenue adds that shift's full revenue, including sales outside the
        // window.
        return Table(columns, rows,
            new ReportFigure("shifts", "Shifts", rows.Count, ReportValueKind.Count),
            new ReportFigure("total_revenue", "Revenue", Sum(rows, "revenue"), ReportValueKind.Money));
    }

    // ---------------------------------------------------------------- purchases

    private static ReportTable SupplierPurchases(SqliteConnection connection, Range range)
    {
        // Grouped by supplier_uuid, so all purchases with no supplier form a single NULL group,
        // and MAX reads the supplier name inside the aggregate. Owed is the difference of the two
        // rounded sums, so 100.004 purchased and 60.001 paid give 40.00.
        var columns = new[]
        {
            new ReportColumn("supplier", "Supplier", ReportValueKind.Text),
            new ReportColumn("purchases", "Purchases", ReportValueKind.Count),
            new ReportColumn("total_purchased", "Purchased", ReportValueKind.Money),
            new ReportColumn("total_paid", "Paid", ReportValueKind.Money),
            new ReportColumn("balance_owed", "Owed", ReportValueKind.Money),
        };

        // Purchases without a supplier all fall into one "Walk-in Supplier" row.
        var rows = Query(connection, range, columns, """
            SELECT CASE WHEN pu.supplier_uuid IS NULL THEN 'Walk-in Supplier' ELSE COALESCE(MAX(su.name), 'Unknown') END AS supplier,
                   COUNT(*) AS purchases,
                   ROUND(SUM(pu.total_amount), 2) AS total_purchased,
                   ROUND(SUM(pu.paid_amount), 2) AS total_paid,
                   ROUND(SUM(pu.total_amount), 2) - ROUND(SUM(pu.paid_amount), 2) AS balance_owed
            FROM purchases pu
            LEFT JOIN suppliers su ON su.uuid = pu.supplier_uuid
            WHERE pu.shop_uuid = $shop AND pu.is_deleted = 0 AND pu.purchase_status = 'completed'
              AND datetime(pu.created_at) >= datetime($from) AND datetime(pu.created_at) < datetime($to)
            GROUP BY pu.supplier_uuid
            ORDER BY total_purchased DESC;
            """);

        // Owed sums balance_owed across suppliers, and a supplier paid more than purchased
        // contributes a negative amount.
        return Table(columns, rows,
            new ReportFigure("suppliers", "Suppliers", rows.Count, ReportValueKind.Count),
            new ReportFigure("total_purchased", "Purchased", Sum(rows, "total_purchased"), ReportValueKind.Money),
            new ReportFigure("total_owed", "Owed", Sum(rows, "balance_owed"), ReportValueKind.Money));
    }

    /// <summary>
    /// Shared by SupplierDebtRows and SupplierDebt; the row keys built by hand in SupplierDebtRows
    /// must match these column keys.
    /// </summary>
    private static readonly ReportColumn[] SupplierDebtColumns =
    [
        new ReportColumn("supplier", "Supplier", ReportValueKind.Text),
        new ReportColumn("new_credit", "New credit", ReportValueKind.Money),
        new ReportColumn("credit_purchases", "Credit purchases", ReportValueKind.Count),
        new ReportColumn("paid", "Paid", ReportValueKind.Money),
        new ReportColumn("outstanding", "Outstanding", ReportValueKind.Money),
    ];

    /// <summary>
    /// New credit purchased, what has been paid, and what is still owed — by supplier.
    /// </summary>
    internal static List<Dictionary<string, object?>> SupplierDebtRows(SqliteConnection connection, Range range)
    {
        // Unlike the other builders, this reads raw rows and aggregates in C#. The last two
        // expressions are SQL comparisons that yield 1 or 0: whether the purchase was created in
        // the window, and whether it was last updated in it. There is no date filter in WHERE, so
        // every completed purchase with a supplier is read.
        using var command = Command(connection,
            """
            SELECT pu.supplier_uuid, COALESCE(su.name, 'Unknown'), pu.total_amount, pu.paid_amount,
                   datetime(pu.created_at) >= datetime($from) AND datetime(pu.created_at) < datetime($to),
                   datetime(pu.updated_at) >= datetime($from) AND datetime(pu.updated_at) < datetime($to)
            FROM purchases pu
            LEFT JOIN suppliers su ON su.uuid = pu.supplier_uuid
            WHERE pu.shop_uuid = $shop AND pu.is_deleted = 0 AND pu.purchase_status = 'completed'
              AND pu.supplier_uuid IS NOT NULL;
            """, range.Shop, range.From, range.To);

        using var reader = command.ExecuteReader();
        // Keyed by supplier uuid with ordinal comparison. The tuple is a value type, so each
        // change below is made on a copy that is written back at the end of the loop.
        var grouped = new Dictionary<string, (string Name, decimal Credit, int Purchases, decimal Paid, decimal Outstanding)>(StringComparer.Ordinal);
        // Keeps the order in which suppliers were first seen, so the final sort by outstanding
        // leaves ties in that order.
        var order = new List<string>();

        while (reader.Read())
        {
            // Walk-in suppliers are not one account, so they are left out of the statement.
            if (reader.GetString(1).Contains("walk-in", StringComparison.OrdinalIgnoreCase)) continue;

            // supplier_uuid is never NULL here because the query filters it out.
            var key = reader.GetString(0);
            if (!grouped.TryGetValue(key, out var entry))
            {
                // A supplier seen for the first time starts at zero totals and is added to the
                // order once.
                entry = (reader.GetString(1), 0, 0, 0, 0);
                order.Add(key);
            }

            // The amounts are read as doubles and converted, so any float residue carries into
            // balance.
            var total = (decimal)reader.GetDouble(2);
            var paid = (decimal)reader.GetDouble(3);
            var balance = total - paid;

            // A rounding residue — an exact cash purchase whose paid_amount is
            // total_amount minus a float epsilon — is NOT debt and must not be counted
            // as new credit either, or these two columns tell two different stories.
            if (balance > 0.001m)
            {
                // Outstanding counts every unpaid balance, whenever the purchase was made; a total
                // of 100 with 60 paid adds 40.
                entry.Outstanding += balance;

                // Only purchases created in the window add to new credit and to the count of
                // credit purchases.
                if (reader.GetBoolean(4))
                {
                    entry.Credit += balance;
                    entry.Purchases++;
                }
            }

            // Payments count in the period the purchase was last updated in.
            if (paid > 0.001m && reader.GetBoolean(5))
            {
                // When updated_at falls in the window, the purchase's whole paid_amount is added,
                // not a single payment.
                entry.Paid += paid;
            }

            // Writes the modified copy back; without this the totals would stay at zero.
            grouped[key] = entry;
        }

        // Amounts are rounded to cents. Suppliers with nothing owed and nothing paid after
        // rounding are dropped, and the rest are ordered by outstanding, largest first.
        return [.. order
            .Select(key => grouped[key])
            .Select(entry => new Dictionary<string, object?>
            {
                ["supplier"] = entry.Name,
                ["new_credit"] = Math.Round(entry.Credit, 2),
                ["credit_purchases"] = entry.Purchases,
                ["paid"] = Math.Round(entry.Paid, 2),
                ["outstanding"] = Math.Round(entry.Outstanding, 2),
            })
            .Where(row => (decimal)row["outstanding"]! > 0 || (decimal)row["paid"]! > 0)
            .OrderByDescending(row => (decimal)row["outstanding"]!)];
    }

    private static ReportTable SupplierDebt(SqliteConnection connection, Range range)
    {
        // Uses SupplierDebtRows, so walk-in suppliers and rounding residues are left out here too.
        var rows = SupplierDebtRows(connection, range);
        return Table(SupplierDebtColumns, rows,
            new ReportFigure("suppliers", "Suppliers", rows.Count, ReportValueKind.Count),
            new ReportFigure("new_credit", "New credit", Sum(rows, "new_credit"), ReportValueKind.Money),
            new ReportFigure("paid", "Paid", Sum(rows, "paid"), ReportValueKind.Money),
            new ReportFigure("total_outstanding", "Total outstanding", Sum(rows, "outstanding"), ReportValueKind.Money));
    }

    private static ReportTable PurchaseReturns(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("date", "Date", ReportValueKind.Text),
            new ReportColumn("supplier", "Supplier", ReportValueKind.Text),
            new ReportColumn("purchase", "Purchase", ReportValueKind.Text),
            new ReportColumn("items", "Items", ReportValueKind.Count),
            new ReportColumn("quantity", "Quantity", ReportValueKind.Quantity),
            new ReportColumn("refund", "Refund", ReportValueKind.Money),
            new ReportColumn("payment", "Payment", ReportValueKind.Text),
            new ReportColumn("status", "Status", ReportValueKind.Text),
            new ReportColumn("reason", "Reason", ReportValueKind.Text),
        };

        // Lists returns newest first, capped at RowLimit; items and quantity are correlated
        // subqueries over the return's live lines. supplier_uuid is not a declared column, so
        // Query keeps it by its raw type, as text, and it feeds the Suppliers figure.
        var rows = Query(connection, range, columns,
            $"""
             SELECT strftime('%Y-%m-%d %H:%M', r.created_at, $local) AS date,
                    COALESCE(su.name, 'Walk-in Supplier') AS supplier, COALESCE(pu.purchase_name, '—') AS purchase,
                    (SELECT COUNT(*) FROM purchase_return_items i WHERE i.return_uuid = r.uuid AND i.is_deleted = 0) AS items,
                    (SELECT COALESCE(SUM(i.quantity), 0) FROM purchase_return_items i WHERE i.return_uuid = r.uuid AND i.is_deleted = 0) AS quantity,
                    COALESCE(r.total_refund, 0) AS refund, r.payment_method AS payment, r.return_status AS status,
                    COALESCE(r.reason, '—') AS reason, r.supplier_uuid AS supplier_uuid
             FROM purchase_returns r
             LEFT JOIN suppliers su ON su.uuid = r.supplier_uuid
             LEFT JOIN purchases pu ON pu.uuid = r.purchase_uuid
             WHERE r.shop_uuid = $shop AND r.is_deleted = 0
               AND datetime(r.created_at) >= datetime($from) AND datetime(r.created_at) < datetime($to)
             ORDER BY datetime(r.created_at) DESC
             LIMIT {RowLimit};
             """);

        // The money and quantity figures read only completed returns, while every status is still
        // listed in the rows.
        var completed = rows.Where(row => (string)row["status"]! == "completed").ToList();

        // Suppliers counts the distinct supplier uuids among completed returns; OfType<string>
        // drops returns that have no supplier.
        return Table(columns, rows,
            new ReportFigure("returns", "Returns", rows.Count, ReportValueKind.Count),
            new ReportFigure("cancelled", "Cancelled", rows.Count(row => (string)row["status"]! == "cancelled"), ReportValueKind.Count),
            new ReportFigure("total_refunded", "Refunded", Sum(completed, "refund"), ReportValueKind.Money),
            new ReportFigure("quantity_returned", "Quantity returned", Sum(completed, "quantity"), ReportValueKind.Quantity),
            new ReportFigure("suppliers", "Suppliers", completed.Select(row => row["supplier_uuid"]).OfType<string>().Distinct().Count(), ReportValueKind.Count));
    }

    private static ReportTable PurchasesDetailed(SqliteConnection connection, Range range)
    {
        var columns = new[]
        {
            new ReportColumn("date", "Date", ReportValueKind.Text),
            new ReportColumn("product_name", "Product", ReportValueKind.Text),
            new ReportColumn("quantity", "Quantity", ReportValueKind.Quantity),
            new ReportColumn("unit_cost", "Unit cost", ReportValueKind.Money),
            new ReportColumn("total_cost", "Total cost", ReportValueKind.Money),
        };

        // One row per live purchase line, dated by the purchase's local date. Rows are ordered by
        // purchase time, then uuid, so the lines of one purchase stay together. Purchases of every
        // status are included, and the rows are not capped.
        var rows = Query(connection, range, columns, """
            SELECT strftime('%Y-%m-%d', pu.created_at, $local) AS date, COALESCE(p.name, 'Unknown') AS product_name,
                   i.quantity, i.unit_cost, ROUND(i.quantity * i.unit_cost, 2) AS total_cost
            FROM purchases pu
            JOIN purchase_items i ON i.purchase_uuid = pu.uuid AND i.is_deleted = 0
            LEFT JOIN products p ON p.uuid = i.product_uuid
            WHERE pu.shop_uuid = $shop AND pu.is_deleted = 0
              AND datetime(pu.created_at) >= datetime($from) AND datetime(pu.created_at) < datetime($to)
            ORDER BY datetime(pu.created_at), pu.uuid;
            """);

        var count = Count(connection, range,
            "SELECT COUNT(*) FROM purchases\nWHERE shop_uuid = $shop AND is_deleted = 0\n  AND datetime(created_at) >= datetime($from) AND datetime(created_at) < datetime($to);");

        return Table(columns, rows,
            new ReportFigure("total_purchases", "Purchases", count, ReportValueKind.Count),
            new ReportFigure("total_items", "Lines", rows.Count, ReportValueKind.Count),
            new ReportFigure("total_cost", "Total cost", Sum(rows, "total_cost"), ReportValueKind.Money));
    }
}
