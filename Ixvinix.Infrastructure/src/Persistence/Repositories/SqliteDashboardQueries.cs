using System.Globalization;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Dashboard;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Local SQLite implementation of <see cref="IDashboardQueries"/>.
/// <para>
/// The owner-facing dashboard route is OFFLINE ("the shop is a single
/// terminal; this machine is its only SQLite"), so its KPIs and top-products
/// aggregates are NOT fetched from the server. The server has no aggregation
/// endpoint at all.
/// </para>
/// <para>
/// HONESTY — One deliberate, documented scope divergence from
/// reports_screen.dart, applied ONLY to Gross Profit / Net Profit (whose cost
/// basis genuinely diverges between the two products):
/// reports_screen.dart's offline P&amp;L falls back to
/// <c>COALESCE(si.cost_price, 0)</c> and treats a sale_item with no recorded
/// cost as zero COGS. Here the product's buying price is used as the fallback
/// instead. A sale line
/// recorded with a null cost_price is COSTED AT THE PRODUCT'S BUYING PRICE, not
/// zero, so gross profit — and therefore net profit — can come out higher here
/// than in reports_screen.dart's P&amp;L for a shop with such lines.
///
/// Gross Sales, Discounts, Tax, Refunds, Net Revenue, Expenses and Orders are
/// NOT affected: both products compute those identically, and both also
/// require is_deleted = 0 AND sale_status = 'completed' (and is_deleted = 0 for
/// returns and expenses) on every aggregate. Any per-line revenue or quantity
/// figure in this class (TopProducts) applies the same sale-line rules.
/// </para>
/// </summary>
public sealed class SqliteDashboardQueries : IDashboardQueries
{
    private readonly ISqliteConnectionFactory _connectionFactory;

    public SqliteDashboardQueries(ISqliteConnectionFactory connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }

    public Task<DashboardSnapshot> LoadAsync(
        string shopUuid,
        DashboardPeriod period,
        CancellationToken cancellationToken = default)
    {
        // The bounds are computed from local time, so "today" and "this month" follow the till's
        // own calendar day rather than UTC.
        var (from, to) = Range(period, DateTimeOffset.Now);
        var (previousFrom, previousTo) = PreviousRange(from, to);

        // All of the queries run on this one connection, which is disposed when the method
        // returns. Everything is synchronous, so the Task is already complete by the time it is
        // handed back.
        using var connection = _connectionFactory.Open();

        // Totals and Payments share the period window with its
        // inclusive-start/exclusive-end boundary. Top Products keeps a FIXED
        // "last 30 days" look-back that is never driven by the period picker;
        // only its upper bound follows the selected period.
        var last30 = DateTimeOffset.Now.AddDays(-30);

        return Task.FromResult(new DashboardSnapshot
        {
            Current = IncomeStatement(connection, shopUuid, from, to),
            Previous = IncomeStatement(connection, shopUuid, previousFrom, previousTo),
            TopProducts = TopProducts(connection, shopUuid, last30, to),
            LowStock = LowStock(connection, shopUuid),
            Payments = SqliteReports.Payments(connection, shopUuid, from, to),
            Debts = Debts(connection, shopUuid, to),
            BusinessType = SqliteReports.BusinessType(connection, shopUuid),
        });
    }

    // ------------------------------------------------------------ debts
    /// <summary>
    /// This Month (To-date) customer + supplier debt totals.
    /// Deliberately NOT scoped to the selected period. The "This Month" label
    /// means "this month as far as the running balance has got", and nothing
    /// in either debt-ledger UI lets the user pick a different window.
    /// Scoping by payment flow-date instead would make the figure depend on
    /// which period the owner is looking at, contradicting that label.
    /// </summary>
    internal static DebtsOwed Debts(
        SqliteConnection connection,
        string shopUuid,
        DateTimeOffset now)
    {
        // The same cumulative balance SqliteReports.DebtRows computes, summed
        // over every entity rather than filtered to one, so the dashboard
        // total is exactly the sum of what Reports would list. Realistic
        // scale per shop is tens of entities, so summing them all locally is
        // negligible.
        var range = new SqliteReports.Range(
            shopUuid, new DateTimeOffset(2000, 1, 1, 0, 0, 0, TimeSpan.Zero), now, now.Offset);

        // Only positive balances are counted, so an entity in credit neither reduces the total nor
        // counts toward the number of debtors. An empty ledger gives a total of zero and a count
        // of zero.
        var customerOwed = SqliteReports.CustomerDebtRows(connection, range)
            .Select(row => (decimal)row["outstanding"])
            .Where(owed => owed > 0)
            .ToList();
        var supplierOwed = SqliteReports.SupplierDebtRows(connection, range)
            .Select(row => (decimal)row["outstanding"])
            .Where(owed => owed > 0)
            .ToList();

        return new DebtsOwed(
            CustomerReceivables: customerOwed.Sum(),
            CustomersOwing: customerOwed.Count,
            SupplierPayables: supplierOwed.Sum(),
            SuppliersOwed: supplierOwed.Count);
    }

    // ------------------------------------------------------------ periods
    internal static (DateTimeOffset From, DateTimeOffset To) Range(
        DashboardPeriod period, DateTimeOffset now)
    {
        var today = new DateTimeOffset(now.Date, now.Offset);
        return period switch
        {
            DashboardPeriod.Daily => (today, today.AddDays(1)),
            DashboardPeriod.Weekly => WeekOf(today),
            DashboardPeriod.Monthly => new DateTimeOffset(now.Year, now.Month, 1, 0, 0, 0, now.Offset)
                is var start ? (start, start.AddMonths(1)) : default, // unreachable: .Month is 1..12, no invalid date
            _ => (today, today.AddDays(1)),
        };
    }

    private static (DateTimeOffset From, DateTimeOffset To) WeekOf(DateTimeOffset startOfDay)
    {
        // ISO week, Monday-first — matching DateTime.weekday in Dart.
        var daysFromMonday = ((int)startOfDay.DayOfWeek + 6) % 7;
        var monday = startOfDay.AddDays(-daysFromMonday);
        return (monday, monday.AddDays(7));
    }

    /// <summary>
    /// The window immediately before the selected one, for trend arrows.
    /// Month is calendar-exact (the dashboard title's own definition);
    /// everything shorter is a plain same-length slide backwards.
    /// </summary>
    private static (DateTimeOffset From, DateTimeOffset To) PreviousRange(
        DateTimeOffset from, DateTimeOffset to)
    {
        // Only ThisMonth yields a span of 28 days or more, so that case steps back one calendar
        // month. For example, March 1 to April 1 gives February 1 to March 1, not a 31-day slide.
        // Today and ThisWeek slide back by their own length.
        var span = to - from;
        return span.TotalDays >= 28
            ? (from.AddMonths(-1), from)
            : (from - span, from);
    }

    // ------------------------------------------------------------ statement
    /// <summary>
    /// The sales / costs / returns roll-up behind one column of the income
    /// statement — the same logic reports_screen.dart runs when its POST
    /// /reports/pl/local call fails. The period is explicit on both ends
    /// because the dashboard compares two of them; reports_screen only ever
    /// needs the single current day.
    /// </summary>
    internal static IncomeStatement IncomeStatement(
        SqliteConnection connection,
        string shopUuid,
        DateTimeOffset from,
        DateTimeOffset to)
    {
        // created_at is wrapped in datetime() on both sides so that stored text in differing ISO
        // layouts compares as instants and not as strings.
        var totals = QueryRow(
            connection,
            """
            SELECT
                COALESCE(SUM(total_amount), 0)    AS gross_sales,
                COALESCE(SUM(tax_amount), 0)      AS tax,
                COALESCE(SUM(discount_amount), 0) AS discounts,
                COUNT(uuid)                       AS orders
            FROM sales
            WHERE datetime(created_at) >= datetime($from)
              AND datetime(created_at) <  datetime($to)
              AND shop_uuid = $shop AND is_deleted = 0 AND sale_status = 'completed';
            """,
            shopUuid, from, to);

        // A line with a null cost_price takes the product's buying price. The LEFT JOIN keeps
        // lines whose product row is gone, and those fall back to zero cost instead of being
        // dropped from COGS.
        var cogs = QueryScalar(
            connection,
            """
            SELECT COALESCE(SUM(si.quantity * COALESCE(si.cost_price, p.buying_price, 0)), 0)
            FROM sale_items si
            JOIN sales s         ON s.uuid = si.sale_uuid
            LEFT JOIN products p ON p.uuid = si.product_uuid
            WHERE datetime(s.created_at) >= datetime($from)
              AND datetime(s.created_at) <  datetime($to)
              AND s.shop_uuid = $shop AND s.is_deleted = 0 AND s.sale_status = 'completed'
              AND si.is_deleted = 0;
            """,
            shopUuid, from, to);

        // Refunds are dated by the return's own creation time, not by the original sale. A return
        // filed this period therefore reduces this period even when the sale was made earlier.
        var refunds = QueryScalar(
            connection,
            """
            SELECT COALESCE(SUM(total_refund), 0)
            FROM sale_returns
            WHERE datetime(created_at) >= datetime($from)
              AND datetime(created_at) <  datetime($to)
              AND shop_uuid = $shop AND is_deleted = 0 AND return_status = 'completed';
            """,
            shopUuid, from, to);

        // Expenses are filtered on expense_date, not created_at, so a backdated entry lands in the
        // period it belongs to.
        var expenses = QueryScalar(
            connection,
            """
            SELECT COALESCE(SUM(amount), 0)
            FROM expenses
            WHERE datetime(expense_date) >= datetime($from)
              AND datetime(expense_date) <  datetime($to)
              AND shop_uuid = $shop AND is_deleted = 0;
            """,
            shopUuid, from, to);

        var grossSales = Decimal(totals["gross_sales"]);
        var tax = Decimal(totals["tax"]);
        // Refunds are subtracted but discounts are not, because total_amount already has discounts
        // removed; tax is excluded so that revenue is what the shop keeps. For example, sales
        // 1,000, tax 150 and refunds 50 give a net revenue of 800.
        var netRevenue = grossSales - tax - refunds;
        var grossProfit = netRevenue - cogs;

        return new IncomeStatement
        {
            GrossSales = grossSales,
            Discounts = Decimal(totals["discounts"]),
            Tax = tax,
            Refunds = refunds,
            NetRevenue = netRevenue,
            CostOfGoods = cogs,
            GrossProfit = grossProfit,
            Expenses = expenses,
            NetProfit = grossProfit - expenses,
            Orders = Convert.ToInt32(totals["orders"], CultureInfo.InvariantCulture),
        };
    }

    // ------------------------------------------------------------ items
    private static List<TopProduct> TopProducts(
        SqliteConnection connection,
        string shopUuid,
        DateTimeOffset from,
        DateTimeOffset to)
    {
        // Mirrors db.getTopItems(startDate), bounded above by the selected
        // period's upper bound as well (this repo's own invoice-aggregation
        // convention is a plain >= on both ends; this dashboard's period
        // window is half-open to match its KPI queries and Income Statement).
        // The last-30-days lower bound stays fixed.
        using var command = Command(
            connection,
            """
            SELECT p.uuid, p.name,
                   SUM(si.quantity)             AS sold,
                   SUM(si.quantity * si.price)  AS revenue
            FROM sale_items si
            JOIN sales s    ON s.uuid = si.sale_uuid
            JOIN products p ON p.uuid = si.product_uuid
            WHERE datetime(s.created_at) >= datetime($from)
              AND datetime(s.created_at) <  datetime($to)
              AND s.shop_uuid = $shop AND s.is_deleted = 0 AND s.sale_status = 'completed'
              AND si.is_deleted = 0
            GROUP BY p.uuid, p.name
            ORDER BY sold DESC
            LIMIT 3;
            """,
            shopUuid, from, to);

        using var reader = command.ExecuteReader();
        var result = new List<TopProduct>();
        while (reader.Read())
        {
            // Revenue uses si.price and not the sale header, so it ignores tax and sale-level
            // discounts.
            result.Add(new TopProduct(
                Uuid: reader.GetString(0),
                Name: reader.GetString(1),
                QuantitySold: reader.GetDecimal(2),
                Revenue: reader.GetDecimal(3)));
        }

        return result;
    }

    private static List<StockAlert> LowStock(SqliteConnection connection, string shopUuid)
    {
        using var command = connection.CreateCommand();
        command.CommandText =
            "SELECT p.uuid, p.name, p.stock\n" +
            "FROM products p\n" +
            "WHERE p.shop_uuid = $shop AND p.is_deleted = 0 AND " +
            "" + StockRules.Reorder("p") + "\n" +
            "ORDER BY p.stock ASC\n" +
            "LIMIT 3;";
        command.Parameters.AddWithValue("$shop", shopUuid);

        using var reader = command.ExecuteReader();
        var result = new List<StockAlert>();
        while (reader.Read())
        {
            result.Add(new StockAlert(
                Uuid: reader.GetString(0),
                Name: reader.GetString(1),
                Remaining: reader.GetInt32(2)));
        }

        return result;
    }

    // ------------------------------------------------------------ helpers
    private static SqliteCommand Command(
        SqliteConnection connection, string sql,
        string shopUuid, DateTimeOffset from, DateTimeOffset to)
    {
        var command = connection.CreateCommand();
        command.CommandText = sql;
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$from", Iso(from));
        command.Parameters.AddWithValue("$to", Iso(to));
        return command;
    }

    /// <summary>
    /// The bounds are converted to UTC so that datetime() compares them on the same clock as the
    /// stored timestamps. Without the conversion a local offset would shift the window by the
    /// zone's hours. Precision is whole seconds, which is enough because the upper bound is
    /// exclusive.
    /// </summary>
    private static string Iso(DateTimeOffset value) =>
        value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

    private static decimal QueryScalar(
        SqliteConnection connection, string sql,
        string shopUuid, DateTimeOffset from, DateTimeOffset to)
    {
        using var command = Command(connection, sql, shopUuid, from, to);
        return Decimal(command.ExecuteScalar());
    }

    private static Dictionary<string, object?> QueryRow(
        SqliteConnection connection, string sql,
        string shopUuid, DateTimeOffset from, DateTimeOffset to)
    {
        using var command = Command(connection, sql, shopUuid, from, to);
        using var reader = command.ExecuteReader();
        var result = new Dictionary<string, object?>(StringComparer.Ordinal);
        // With no row read, the dictionary stays empty and indexing it would throw. The aggregate
        // query always returns exactly one row, which keeps this branch from being reached.
        if (reader.Read())
        {
            // Never DBNull on these reads: every SUM() is COALESCEd and
            // COUNT() cannot be null.
            for (var i = 0; i < reader.FieldCount; i++)
            {
                result[reader.GetName(i)] = reader.IsDBNull(i) ? null : reader.GetValue(i);
            }
        }

        return result;
    }

    /// <summary>
    /// SQLite returns integer sums as long and real sums as double, so each storage class is mapped
    /// to decimal here. Null becomes zero, which matches the COALESCE defaults in the queries.
    /// </summary>
    private static decimal Decimal(object? value) => value switch
    {
        null or DBNull => 0m,
        decimal d => d,
        double d => (decimal)d,
        long l => l,
        int i => i,
        _ => Convert.ToDecimal(value, CultureInfo.InvariantCulture),
    };
}
