/*
 * Assembles the dashboard's SalesReport for a shop on a single connection. It holds the income
 * statement, the amounts taken by payment method, category sales, the top products, dead stock and
 * the current inventory valuation. LoadAsync fills a missing window the same way RunAsync does,
 * and each section except Valuation runs its own query bounded by the same from and to. Command is
 * the helper shared across the partial class; it binds $shop and both bounds as UTC text, which
 * datetime() in the queries compares with stored timestamps.
 */
using System.Globalization;
using System.Text;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Dashboard;
using Ixvinix.Application.Reports;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Builds the dashboard's <see cref="SalesReport"/> — the whole picture over the chosen
/// period from one connection, so the numbers agree with each other.
///
/// The statement comes from <see cref="SqliteDashboardQueries.IncomeStatement"/>, and this
/// reuses it so the headline and the statement can never disagree.
/// </summary>
public sealed partial class SqliteReports : IReports
{
    /// <summary>Products shown — the long tail is not a screenful of rows.</summary>
    private const int ProductLimit = 25;

    /// <summary>Stock worth listing before the rest is left out.</summary>
    private const int DeadStockLimit = 50;

    /// <summary>
    /// Supplies a fresh connection for each public call, and each call disposes it when done.
    /// </summary>
    private readonly ISqliteConnectionFactory _connectionFactory;

    public SqliteReports(ISqliteConnectionFactory connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }

    public Task<SalesReport> LoadAsync(string shopUuid, DateTimeOffset? rangeStart, DateTimeOffset? rangeEnd,
        CancellationToken cancellationToken = default)
    {
        // Same defaults as RunAsync: no start reaches back to Beginning, and no end means one day
        // past now.
        var from = rangeStart ?? Beginning;
        var to = rangeEnd ?? DateTimeOffset.Now.AddDays(1);

        using var connection = _connectionFactory.Open();

        // Every section runs in turn on the open connection before the task is returned, so the
        // whole report is computed synchronously.
        return Task.FromResult(new SalesReport
        {
            Statement = SqliteDashboardQueries.IncomeStatement(connection, shopUuid, from, to),
            Payments = Payments(connection, shopUuid, from, to),
            Categories = Categories(connection, shopUuid, from, to),
            Products = Products(connection, shopUuid, from, to),
            DeadStock = DeadStock(connection, shopUuid, from, to),
            Valuation = Valuation(connection, shopUuid)
        });
    }

    // ---------------------------------------------------------------- payments

    /// <summary>
    /// What was actually paid over the period, by method — not what each sale says it was
    /// paid with. A split sale counts once per payment line, and debt still outstanding
    /// counts not at all.
    /// </summary>
    internal static List<PaymentBreakdown> Payments(
        SqliteConnection connection, string shop, DateTimeOffset from, DateTimeOffset to)
    {
        // The first branch counts each live payment line under its payment method's name, falling
        // back to the sale's method and then 'Unspecified'. The second covers completed sales with
        // no live payment lines, using amount_paid under the sale's method, so no sale is counted
        // by both branches. Both branches select by the sale's created_at, not by when a payment
        // was taken.
        using var command = Command(connection, """
            SELECT method, SUM(taken) AS taken FROM (
                SELECT COALESCE(NULLIF(m.name, ''), NULLIF(s.payment_method, ''), 'Unspecified') AS method,
                       sp.amount AS taken
                FROM sale_payments sp
                JOIN sales s ON s.uuid = sp.sale_uuid
                LEFT JOIN payment_methods m ON m.uuid = sp.payment_method_uuid
                WHERE datetime(s.created_at) >= datetime($from)
                  AND datetime(s.created_at) <  datetime($to)
                  AND s.shop_uuid = $shop AND s.is_deleted = 0 AND s.sale_status = 'completed'
                  AND sp.is_deleted = 0
                UNION ALL
                SELECT COALESCE(NULLIF(s.payment_method, ''), 'Unspecified'), s.amount_paid
                FROM sales s
                WHERE datetime(s.created_at) >= datetime($from)
                  AND datetime(s.created_at) <  datetime($to)
                  AND s.shop_uuid = $shop AND s.is_deleted = 0 AND s.sale_status = 'completed'
                  AND s.amount_paid > 0
                  AND NOT EXISTS (SELECT 1 FROM sale_payments x WHERE x.sale_uuid = s.uuid AND x.is_deleted = 0)
            )
            GROUP BY method
            ORDER BY taken DESC;
            """, shop, from, to);

        using var reader = command.ExecuteReader();
        var rows = new List<PaymentBreakdown>();
        while (reader.Read())
        {
            // The summed amount is read as a double and converted to decimal for the breakdown.
            rows.Add(new PaymentBreakdown(reader.GetString(0), (decimal)reader.GetDouble(1)));
        }

        return rows;
    }

    // ---------------------------------------------------------------- categories

    private static List<CategorySales> Categories(SqliteConnection connection, string shop, DateTimeOffset from, DateTimeOffset to)
    {
        // Only completed sales count, dated by the sale. A deleted category, like a missing
        // product or category, puts the line under 'Uncategorised'.
        using var command = Command(connection, """
            SELECT COALESCE(c.name, 'Uncategorised') AS category,
                   SUM(si.quantity), SUM(si.quantity * si.price) AS revenue
            FROM sale_items si
            JOIN sales s ON s.uuid = si.sale_uuid
            LEFT JOIN products p ON p.uuid = si.product_uuid
            LEFT JOIN product_categories c ON c.uuid = p.category_uuid AND c.is_deleted = 0
            WHERE datetime(s.created_at) >= datetime($from)
              AND datetime(s.created_at) <  datetime($to)
              AND s.shop_uuid = $shop AND s.is_deleted = 0 AND s.sale_status = 'completed'
              AND si.is_deleted = 0
            GROUP BY COALESCE(c.name, 'Uncategorised')
            ORDER BY revenue DESC;
            """, shop, from, to);

        using var reader = command.ExecuteReader();
        var rows = new List<CategorySales>();
        while (reader.Read())
        {
            rows.Add(new CategorySales(reader.GetString(0), (decimal)reader.GetDouble(1), (decimal)reader.GetDouble(2)));
        }

        return rows;
    }

    // ---------------------------------------------------------------- products

    private static List<ProductPerformance> Products(SqliteConnection connection, string shop, DateTimeOffset from, DateTimeOffset to)
    {
        // Groups the lines of completed sales by product uuid. Cost uses the price stored on the
        // line, else the product's current buying price, else 0. Lines whose product is gone get
        // the label 'Product no longer here', and the unit symbol is NULL when no live unit
        // matches.
        using var command = Command(connection, """
            SELECT si.product_uuid, COALESCE(p.name, 'Product no longer here'), u.symbol,
                   SUM(si.quantity),
                   SUM(si.quantity * si.price) AS revenue,
                   SUM(si.quantity * COALESCE(si.cost_price, p.buying_price, 0))
            FROM sale_items si
            JOIN sales s ON s.uuid = si.sale_uuid
            LEFT JOIN products p ON p.uuid = si.product_uuid
            LEFT JOIN product_units u ON u.uuid = p.unit_uuid AND u.is_deleted = 0
            WHERE datetime(s.created_at) >= datetime($from)
              AND datetime(s.created_at) <  datetime($to)
              AND s.shop_uuid = $shop AND s.is_deleted = 0 AND s.sale_status = 'completed'
              AND si.is_deleted = 0
            GROUP BY si.product_uuid
            ORDER BY revenue DESC
            LIMIT $limit;
            """, shop, from, to);
        // $limit is bound here because Command binds only the shop and the range; it caps the list
        // at ProductLimit, the top earners by revenue.
        command.Parameters.AddWithValue("$limit", ProductLimit);

        using var reader = command.ExecuteReader();
        var rows = new List<ProductPerformance>();
        while (reader.Read())
        {
            // A NULL product uuid becomes an empty string, and such lines share one grouped row.
            rows.Add(new ProductPerformance(
                reader.IsDBNull(0) ? string.Empty : reader.GetString(0),
                reader.GetString(1),
                reader.IsDBNull(2) ? null : reader.GetString(2),
                (decimal)reader.GetDouble(3),
                (decimal)reader.GetDouble(4),
                (decimal)reader.GetDouble(5)));
        }

        return rows;
    }

    // ---------------------------------------------------------------- stock

    /// <summary>
    /// Stock that did not move at all over the period. Services do not count — "did not
    /// sell" means nothing for something that is made fresh each time.
    /// </summary>
    private static List<DeadStockItem> DeadStock(SqliteConnection connection, string shop, DateTimeOffset from, DateTimeOffset to)
    {
        // Selects tracked products with positive stock and no line on any completed sale created
        // in the window. tied is stock at buying price, with a missing price counted as 0. The
        // list is capped at DeadStockLimit, largest value first.
        using var command = Command(connection, """
            SELECT p.uuid, p.name, u.symbol, p.stock, p.stock * COALESCE(p.buying_price, 0) AS tied
            FROM products p
            LEFT JOIN product_units u ON u.uuid = p.unit_uuid AND u.is_deleted = 0
            WHERE p.shop_uuid = $shop AND p.is_deleted = 0 AND p.stock > 0 AND COALESCE(p.tracks_stock, 1) = 1
              AND NOT EXISTS (
                  SELECT 1 FROM sale_items si
                  JOIN sales s ON s.uuid = si.sale_uuid
                  WHERE si.product_uuid = p.uuid AND si.is_deleted = 0
                    AND s.is_deleted = 0 AND s.sale_status = 'completed'
                    AND datetime(s.created_at) >= datetime($from)
                    AND datetime(s.created_at) <  datetime($to))
            ORDER BY tied DESC, p.name
            LIMIT $limit;
            """, shop, from, to);
        command.Parameters.AddWithValue("$limit", DeadStockLimit);

        using var reader = command.ExecuteReader();
        var rows = new List<DeadStockItem>();
        while (reader.Read())
        {
            rows.Add(new DeadStockItem(
                reader.GetString(0),
                reader.GetString(1),
                reader.IsDBNull(2) ? null : reader.GetString(2),
                (decimal)reader.GetDouble(3),
                (decimal)reader.GetDouble(4)));
        }

        return rows;
    }

    /// <summary>
    /// Counts tracked products with positive stock and values them at both cost and retail, with no
    /// date range: it is the stock on hand now.
    /// </summary>
    private static InventoryValuation Valuation(SqliteConnection connection, string shop)
    {
        using var command = connection.CreateCommand();
        command.CommandText = """
            SELECT COUNT(*), COALESCE(SUM(stock * buying_price), 0), COALESCE(SUM(stock * retail_price), 0)
            FROM products
            WHERE shop_uuid = $shop AND is_deleted = 0 AND stock > 0 AND COALESCE(tracks_stock, 1) = 1;
            """;
        command.Parameters.AddWithValue("$shop", shop);

        using var reader = command.ExecuteReader();
        // An aggregate query with no GROUP BY always yields exactly one row, so one Read is
        // enough, and COALESCE keeps the sums non-null for a shop with no stock.
        reader.Read();
        return new InventoryValuation(reader.GetInt32(0), (decimal)reader.GetDouble(1), (decimal)reader.GetDouble(2));
    }

    // ---------------------------------------------------------------- helpers

    private static SqliteCommand Command(SqliteConnection connection, string sql, string shop, DateTimeOffset from, DateTimeOffset to)
    {
        // The caller owns the command and disposes it. Bounds are converted to UTC and written in
        // ISO form so SQLite's datetime() can parse them; a start at 00:00 +03:00 becomes
        // 21:00:00Z on the previous day.
        var command = connection.CreateCommand();
        command.CommandText = sql;
        command.Parameters.AddWithValue("$shop", shop);
        command.Parameters.AddWithValue("$from", from.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
        command.Parameters.AddWithValue("$to", to.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
        return command;
    }
}
