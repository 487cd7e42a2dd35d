/*
 * Answers a shop's sale-history queries from the local SQLite database: a filtered, sorted page of
 * sales with totals, one sale's full detail, and the payment-method names seen on its sales.
 * BuildFilter turns a SaleHistoryFilter into one WHERE clause plus named parameters. GetPageAsync
 * binds that same pair to both its summary query and its page query, so the two agree. ReadEntry
 * maps the column layout of Projection, and Money and Timestamp normalize stored values. Each call
 * opens its own connection, runs its queries synchronously and returns a completed task.
 */
using System.Globalization;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Sales;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>Local-first store-wide sale history query support.</summary>
public sealed class SqliteSaleHistory : ISaleHistory
{
    /// <summary>
    /// Column list read by ReadEntry at ordinals 0–18, so reordering or inserting a column here
    /// must be matched there and in the detail query. The two correlated subqueries count a sale's
    /// non-deleted lines and sum their quantities, giving 0 for a sale with no lines.
    /// </summary>
    private const string Projection = """
        s.uuid, s.sale_name, s.created_at, s.total_amount, s.discount_amount,
        s.discount_type, s.tax_amount, s.amount_paid, s.amount_due,
        s.payment_status, s.payment_method, s.sale_status, s.cancel_reason,
        s.cancel_fee, s.customer_uuid, c.name, c.phone,
        (SELECT COUNT(*) FROM sale_items si
          WHERE si.sale_uuid = s.uuid AND si.is_deleted = 0),
        (SELECT COALESCE(SUM(si.quantity), 0) FROM sale_items si
          WHERE si.sale_uuid = s.uuid AND si.is_deleted = 0)
        """;

    private readonly ISqliteConnectionFactory _connectionFactory;
    /// <summary>
    /// Supplies the current moment that relative periods such as Today or ThisWeek are measured
    /// from.
    /// </summary>
    private readonly IClock _clock;

    public SqliteSaleHistory(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    public Task<SaleHistoryPage> GetPageAsync(
        SaleHistoryFilter filter,
        CancellationToken cancellationToken = default)
    {
        // Built once so that the summary query and the page query filter identically.
        var (where, parameters) = BuildFilter(filter);

        using var connection = _connectionFactory.Open();

        int totalCount;
        decimal totalAmount;
        using (var summary = connection.CreateCommand())
        {
            // Counts and sums every matching sale, not just the requested page, so the totals
            // cover the whole filtered set. The same LEFT JOIN is needed here because the search
            // clause may reference c.name.
            summary.CommandText = $"""
                SELECT COUNT(*), COALESCE(SUM(s.total_amount), 0)
                FROM sales s
                LEFT JOIN customers c ON c.uuid = s.customer_uuid AND c.is_deleted = 0
                WHERE {where};
                """;
            Bind(summary, parameters);
            using var reader = summary.ExecuteReader();
            // An aggregate query normally yields one row; if none comes back, the empty page is
            // returned.
            if (!reader.Read())
            {
                return Task.FromResult(SaleHistoryPage.Empty);
            }

            totalCount = reader.GetInt32(0);
            totalAmount = Money(reader, 1);
        }

        using var command = connection.CreateCommand();
        // The page is a LIMIT/OFFSET window over the same filtered set that the summary counted.
        command.CommandText = $"""
            SELECT {Projection}
            FROM sales s
            LEFT JOIN customers c ON c.uuid = s.customer_uuid AND c.is_deleted = 0
            WHERE {where}
            ORDER BY {OrderBy(filter.SortBy)}
            LIMIT $limit OFFSET $offset;
            """;
        Bind(command, parameters);
        // These two names are bound only on the page command, because the summary query has no
        // paging placeholders.
        command.Parameters.AddWithValue("$limit", filter.Limit);
        command.Parameters.AddWithValue("$offset", filter.Offset);

        using var page = command.ExecuteReader();
        var items = new List<SaleHistoryEntry>();
        while (page.Read())
        {
            items.Add(ReadEntry(page));
        }

        return Task.FromResult(new SaleHistoryPage(items, totalCount, totalAmount));
    }

    public Task<SaleHistoryDetail?> GetDetailAsync(
        string shopUuid,
        string saleUuid,
        CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();

        SaleHistoryEntry? entry = null;
        string? taxUuid = null;
        using (var command = connection.CreateCommand())
        {
            command.CommandText = $"""
                SELECT s.uuid, s.sale_name, s.created_at, s.total_amount, s.discount_amount,
                s.discount_type, s.tax_amount, s.amount_paid, s.amount_due,
                s.payment_status, s.payment_method, s.sale_status, s.cancel_reason,
                s.cancel_fee, s.customer_uuid, c.name, c.phone,
                (SELECT COUNT(*) FROM sale_items si
                  WHERE si.sale_uuid = s.uuid AND si.is_deleted = 0),
                (SELECT COALESCE(SUM(si.quantity), 0) FROM sale_items si
                  WHERE si.sale_uuid = s.uuid AND si.is_deleted = 0), s.tax_uuid
                FROM sales s
                LEFT JOIN customers c ON c.uuid = s.customer_uuid AND c.is_deleted = 0
                WHERE s.uuid = $sale AND s.shop_uuid = $shop AND s.is_deleted = 0;
                """;
            command.Parameters.AddWithValue("$sale", saleUuid);
            command.Parameters.AddWithValue("$shop", shopUuid);
            using var reader = command.ExecuteReader();
            // The lookup is scoped by shop as well as by sale id, so a sale from another shop
            // resolves to null, just as a missing or soft-deleted one does.
            if (!reader.Read())
            {
                return Task.FromResult<SaleHistoryDetail?>(null);
            }

            entry = ReadEntry(reader);
            // Ordinal 19 is s.tax_uuid, appended after the 19 columns that ReadEntry consumes.
            taxUuid = reader.IsDBNull(19) ? null : reader.GetString(19);
        }

        // Not null here, because the block above returns early when no row was read.
        var saleEntry = entry!;
        // Items, payments and the tax label are loaded on the same open connection. The tax lookup
        // is skipped when the sale's tax amount is zero.
        var detail = new SaleHistoryDetail
        {
            Sale = saleEntry,
            Items = Items(connection, saleUuid),
            Payments = Payments(connection, saleUuid),
            TaxLabel = saleEntry.TaxAmount == 0m ? null : TaxLabel(connection, taxUuid),
        };

        return Task.FromResult<SaleHistoryDetail?>(detail);
    }

    public Task<IReadOnlyList<string>> GetPaymentMethodsAsync(
        string shopUuid,
        CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // Lists the distinct method names stored as text on the shop's non-deleted sales, skipping
        // empty strings, in alphabetical order.
        command.CommandText = """
            SELECT DISTINCT payment_method
            FROM sales
            WHERE shop_uuid = $shop AND is_deleted = 0 AND payment_method <> ''
            ORDER BY payment_method;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        using var reader = command.ExecuteReader();
        var methods = new List<string>();
        while (reader.Read())
        {
            methods.Add(reader.GetString(0));
        }

        return Task.FromResult<IReadOnlyList<string>>(methods);
    }

    private (string Where, Dictionary<string, object?> Parameters) BuildFilter(SaleHistoryFilter filter)
    {
        // Shop scoping and soft-delete exclusion are always present, so the joined WHERE clause is
        // never empty.
        var clauses = new List<string> { "s.shop_uuid = $shop", "s.is_deleted = 0" };
        var parameters = new Dictionary<string, object?>(StringComparer.Ordinal)
        {
            ["$shop"] = filter.ShopUuid,
        };

        var (from, to) = Range(filter, _clock.Now);
        if (from is DateTimeOffset start)
        {
            // Both sides go through datetime(), which converts them to one common form before
            // comparing, so the stored text layout does not decide the comparison.
            clauses.Add("datetime(s.created_at) >= datetime($from)");
            parameters["$from"] = Iso(start);
        }

        if (to is DateTimeOffset end)
        {
            // The upper bound is exclusive, matching Range's half-open periods: a sale at exactly
            // midnight belongs to the next day.
            clauses.Add("datetime(s.created_at) < datetime($to)");
            parameters["$to"] = Iso(end);
        }

        if (!string.IsNullOrWhiteSpace(filter.SearchTerm))
        {
            clauses.Add("(s.sale_name LIKE $term ESCAPE '\\' OR c.name LIKE $term ESCAPE '\\')");
            // Prefix match: the trimmed term is escaped and then % is appended, so 50% becomes
            // 50\%% and matches names starting with the literal 50%. The same parameter is tested
            // against both the sale name and the customer name.
            parameters["$term"] = EscapeLike(filter.SearchTerm.Trim()) + "%";
        }

        if (!string.IsNullOrWhiteSpace(filter.PaymentMethod))
        {
            clauses.Add("s.payment_method = $method");
            parameters["$method"] = filter.PaymentMethod;
        }

        // Completed matches exactly 'completed', and Cancelled matches every other status value;
        // any other filter value adds no clause.
        switch (filter.SaleStatus)
        {
            case SaleStatusFilter.Completed:
                clauses.Add("s.sale_status = 'completed'");
                break;
            case SaleStatusFilter.Cancelled:
                clauses.Add("s.sale_status <> 'completed'");
                break;
        }

        if (!string.IsNullOrWhiteSpace(filter.CustomerUuid))
        {
            clauses.Add("s.customer_uuid = $customer");
            parameters["$customer"] = filter.CustomerUuid;
        }

        return (string.Join(" AND ", clauses), parameters);
    }

    /// <summary>Resolves the half-open range for <paramref name="filter"/> (from inclusive, to exclusive).</summary>
    internal static (DateTimeOffset? From, DateTimeOffset? To) Range(
        SaleHistoryFilter filter,
        DateTimeOffset now)
    {
        // Midnight of the current day, kept in the clock's offset so that day, week and month
        // boundaries fall on local midnights before Iso converts them to UTC.
        var today = new DateTimeOffset(now.Date, now.Offset);
        // Days since Monday: DayOfWeek counts Sunday as 0, so adding 6 and taking mod 7 maps
        // Monday to 0 and Sunday to 6. On a Wednesday (3) this gives 2, and monday lands two days
        // back.
        var offset = ((int)today.DayOfWeek + 6) % 7;
        var monday = today.AddDays(-offset);
        // First day of the current month at midnight, in the same offset.
        var month = new DateTimeOffset(new DateTime(now.Year, now.Month, 1), now.Offset);

        // CustomRange passes the caller's bounds through unchanged, so either may be null and
        // leave that side open. An unlisted period returns no bounds, and BuildFilter then adds no
        // date clause.
        return filter.Period switch
        {
            SalePeriod.Today => (today, today.AddDays(1)),
            SalePeriod.Yesterday => (today.AddDays(-1), today),
            SalePeriod.ThisWeek => (monday, monday.AddDays(7)),
            SalePeriod.LastWeek => (monday.AddDays(-7), monday),
            SalePeriod.ThisMonth => (month, month.AddMonths(1)),
            SalePeriod.LastMonth => (month.AddMonths(-1), month),
            SalePeriod.CustomRange => (filter.From, filter.To),
            _ => (null, null),
        };
    }

    /// <summary>
    /// Every ordering ends with s.uuid so that rows with equal keys keep a fixed order across
    /// LIMIT/OFFSET pages. For CustomerName, c.name IS NULL is 0 for named customers and 1 for
    /// sales without one, which puts the latter last. Unlisted values fall back to newest first.
    /// </summary>
    private static string OrderBy(SaleSortBy sortBy) => sortBy switch
    {
        SaleSortBy.DateAsc => "datetime(s.created_at) ASC, s.uuid ASC",
        SaleSortBy.AmountDesc => "s.total_amount DESC, s.uuid ASC",
        SaleSortBy.AmountAsc => "s.total_amount ASC, s.uuid ASC",
        SaleSortBy.CustomerName => "c.name IS NULL, c.name ASC, s.uuid ASC",
        _ => "datetime(s.created_at) DESC, s.uuid ASC",
    };

    /// <summary>
    /// Loads a sale's non-deleted lines. The LEFT JOIN keeps lines whose product row is missing and
    /// labels them 'Deleted product', and quantity and price go through Money, so NULL reads as 0.
    /// </summary>
    private static List<SaleHistoryItem> Items(SqliteConnection connection, string saleUuid)
    {
        using var command = connection.CreateCommand();
        command.CommandText = """
            SELECT si.uuid, si.product_uuid, COALESCE(p.name, 'Deleted product'),
                   si.quantity, si.price, si.pricing_type
            FROM sale_items si
            LEFT JOIN products p ON p.uuid = si.product_uuid
            WHERE si.sale_uuid = $sale AND si.is_deleted = 0
            -- A sale's lines share one timestamp; rowid is the order they were written in.
            ORDER BY si.created_at, si.rowid;
            """;
        command.Parameters.AddWithValue("$sale", saleUuid);
        using var reader = command.ExecuteReader();
        var items = new List<SaleHistoryItem>();
        while (reader.Read())
        {
            items.Add(new SaleHistoryItem(
                reader.GetString(0),
                reader.IsDBNull(1) ? null : reader.GetString(1),
                reader.GetString(2),
                Money(reader, 3),
                Money(reader, 4),
                reader.IsDBNull(5) ? null : reader.GetString(5)));
        }

        return items;
    }

    /// <summary>
    /// Loads a sale's non-deleted payments, oldest first; a payment whose method row is missing
    /// gets the name 'Unspecified'.
    /// </summary>
    private static List<SaleHistoryPayment> Payments(SqliteConnection connection, string saleUuid)
    {
        using var command = connection.CreateCommand();
        command.CommandText = """
            SELECT sp.uuid, COALESCE(pm.name, 'Unspecified'), sp.amount, sp.paid_at
            FROM sale_payments sp
            LEFT JOIN payment_methods pm ON pm.uuid = sp.payment_method_uuid
            WHERE sp.sale_uuid = $sale AND sp.is_deleted = 0
            -- As with the lines, rowid keeps the tenders in the order they were written.
            ORDER BY sp.paid_at, sp.rowid;
            """;
        command.Parameters.AddWithValue("$sale", saleUuid);
        using var reader = command.ExecuteReader();
        var payments = new List<SaleHistoryPayment>();
        while (reader.Read())
        {
            payments.Add(new SaleHistoryPayment(
                reader.GetString(0),
                reader.GetString(1),
                Money(reader, 2),
                Timestamp(reader.GetString(3))));
        }

        return payments;
    }

    private static string? TaxLabel(SqliteConnection connection, string? taxUuid)
    {
        // A sale without a tax id yields no label, even when it has a tax amount.
        if (string.IsNullOrWhiteSpace(taxUuid))
        {
            return null;
        }

        using var command = connection.CreateCommand();
        command.CommandText = "SELECT name, rate FROM taxes WHERE uuid = $uuid;";
        command.Parameters.AddWithValue("$uuid", taxUuid);
        using var reader = command.ExecuteReader();
        if (!reader.Read())
        {
            return null;
        }

        var rate = Money(reader, 1);
        // The format "0.##" drops trailing zeros and always uses a period as the separator: a rate
        // of 7.5 prints as 7.5% and a rate of 10 as 10%.
        return $"{reader.GetString(0)} {rate.ToString("0.##", CultureInfo.InvariantCulture)}%";
    }

    /// <summary>
    /// Maps Projection ordinals 0–18 in order. Nullable text columns become null, money columns
    /// become 0 when NULL, and an unparseable created_at becomes DateTimeOffset.MinValue through
    /// Timestamp.
    /// </summary>
    private static SaleHistoryEntry ReadEntry(SqliteDataReader reader) => new()
    {
        Uuid = reader.GetString(0),
        SaleName = reader.GetString(1),
        CreatedAt = Timestamp(reader.GetString(2)),
        TotalAmount = Money(reader, 3),
        DiscountAmount = Money(reader, 4),
        DiscountType = reader.IsDBNull(5) ? null : reader.GetString(5),
        TaxAmount = Money(reader, 6),
        AmountPaid = Money(reader, 7),
        AmountDue = Money(reader, 8),
        PaymentStatus = reader.GetString(9),
        PaymentMethod = reader.GetString(10),
        SaleStatus = reader.GetString(11),
        CancelReason = reader.IsDBNull(12) ? null : reader.GetString(12),
        CancelFee = Money(reader, 13),
        CustomerUuid = reader.IsDBNull(14) ? null : reader.GetString(14),
        CustomerName = reader.IsDBNull(15) ? null : reader.GetString(15),
        CustomerPhone = reader.IsDBNull(16) ? null : reader.GetString(16),
        ItemCount = reader.GetInt32(17),
        ItemQuantity = Money(reader, 18),
    };

    /// <summary>
    /// Adds every collected name/value pair; each name must match a placeholder in the WHERE text
    /// built alongside it.
    /// </summary>
    private static void Bind(SqliteCommand command, Dictionary<string, object?> parameters)
    {
        foreach (var (name, value) in parameters)
        {
            command.Parameters.AddWithValue(name, value);
        }
    }

    /// <summary>
    /// Renders the instant in UTC with a Z suffix at whole-second precision; for example, 00:00 at
    /// +02:00 becomes 22:00:00Z on the previous day.
    /// </summary>
    private static string Iso(DateTimeOffset value) =>
        value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

    private static DateTimeOffset Timestamp(string stored)
    {
        // Text without an offset is taken as UTC, and the parsed result is then shifted to the
        // machine's local offset.
        if (!DateTimeOffset.TryParse(
                stored,
                CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal,
                out var moment))
        {
            // Unparseable text maps to MinValue instead of throwing, so one bad row does not fail
            // the whole read.
            return DateTimeOffset.MinValue;
        }

        return moment.ToLocalTime();
    }

    /// <summary>
    /// Values are read as double and then cast, so both stored integers and stored reals convert;
    /// NULL becomes 0.
    /// </summary>
    private static decimal Money(SqliteDataReader reader, int ordinal) =>
        reader.IsDBNull(ordinal) ? 0m : (decimal)reader.GetDouble(ordinal);

    /// <summary>
    /// Backslash is doubled first so that the escapes added for % and _ are not escaped again; for
    /// example, a_b becomes a\_b, which matches literally under ESCAPE '\'.
    /// </summary>
    private static string EscapeLike(string term) => term
        .Replace("\\", "\\\\", StringComparison.Ordinal)
        .Replace("%", "\\%", StringComparison.Ordinal)
        .Replace("_", "\\_", StringComparison.Ordinal);
}
