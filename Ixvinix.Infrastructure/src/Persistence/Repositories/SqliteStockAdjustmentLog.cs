using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Catalog;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Reads <c>stock_adjustments</c> — the one record of every change to stock —
/// for the Stock log screen, which is for browsing and analysis rather than for
/// editing.
///
/// Both the page of entries and the totals come from this same narrowed set, so
/// the counters always describe exactly what the list shows rather than the
/// whole table.
/// </summary>
public sealed class SqliteStockAdjustmentLog : IStockAdjustmentLog
{
    /// <summary>
    /// One filter clause, taken for both the page query and the totals query so
    /// the counters can never describe more than the list shows.
    /// </summary>
    private const string Where = """
        FROM stock_adjustments a
        LEFT JOIN products p ON p.uuid = a.product_uuid
        LEFT JOIN product_units u ON u.uuid = p.unit_uuid AND u.is_deleted = 0
        WHERE a.shop_uuid = $shop AND a.is_deleted = 0
          AND ($from IS NULL OR datetime(a.created_at) >= datetime($from))
          AND ($to IS NULL OR datetime(a.created_at) < datetime($to))
          AND ($type IS NULL OR a.adjustment_type = $type)
          AND ($direction = 0
               OR ($direction = 1 AND a.next_quantity > a.previous_quantity)
               OR ($direction = 2 AND a.next_quantity < a.previous_quantity))
          AND ($term IS NULL OR p.name LIKE $term OR a.transaction_name LIKE $term)
          AND ($product IS NULL OR a.product_uuid = $product)
        """;

    private readonly ISqliteConnectionFactory _connectionFactory;

    public SqliteStockAdjustmentLog(ISqliteConnectionFactory connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }

    public Task<StockAdjustmentLog> LoadAsync(
        StockAdjustmentFilter filter,
        int limit,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(filter);

        using var connection = _connectionFactory.Open();

        // The totals describe the whole filtered set, not the page, or the
        // counters would change every time the list paged.
        int count, productCount;
        decimal increase, decrease;
        // Increases and decreases are summed as separate positive magnitudes rather than netted,
        // so a rise of 10 to 12 adds 2 to increase and a fall of 10 to 7 adds 3 to decrease. Rows
        // where the quantity did not change add to neither.
        using (var totals = Command(connection, filter,
            "SELECT COUNT(*), COUNT(DISTINCT a.product_uuid),\n"
            + "       COALESCE(SUM(CASE WHEN a.next_quantity > a.previous_quantity THEN a.next_quantity - a.previous_quantity ELSE 0 END), 0),\n"
            + "       COALESCE(SUM(CASE WHEN a.next_quantity < a.previous_quantity THEN a.previous_quantity - a.next_quantity ELSE 0 END), 0)\n"
            + Where + ";"))
        using (var reader = totals.ExecuteReader())
        {
            // An aggregate with no GROUP BY always returns exactly one row, even when nothing
            // matches, so Read is not checked. The COALESCE calls make the sums 0 instead of NULL
            // on an empty set.
            reader.Read();
            count = reader.GetInt32(0);
            productCount = reader.GetInt32(1);
            increase = (decimal)reader.GetDouble(2);
            decrease = (decimal)reader.GetDouble(3);
        }

        var reasons = new List<StockReasonTotal>();
        // A NULL or empty type is grouped under 'unknown', so every row lands in some bucket. Each
        // bucket's sum is the signed net change. Ties in count are ordered by name, so the list
        // keeps a stable order between loads.
        using (var command = Command(connection, filter,
            "SELECT COALESCE(NULLIF(a.adjustment_type, ''), 'unknown'), COUNT(*), COALESCE(SUM(a.next_quantity - a.previous_quantity), 0)\n"
            + Where + """

            GROUP BY 1
            ORDER BY COUNT(*) DESC, 1;
            """))
        using (var reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                reasons.Add(new StockReasonTotal(
                    reader.GetString(0),
                    reader.GetInt32(1),
                    (decimal)reader.GetDouble(2)));
            }
        }

        var entries = new List<StockAdjustmentEntry>();
        // datetime() makes the sort and the date bounds compare by time rather than by raw text.
        // rowid breaks ties between rows that share a timestamp. Only the newest $limit rows are
        // read; there is no offset.
        using (var command = Command(connection, filter,
            "SELECT a.uuid, a.product_uuid, p.name, u.symbol, a.previous_quantity, a.next_quantity,\n"
            + "       COALESCE(a.adjustment_type, ''), a.created_at, a.sync_status, a.transaction_name\n"
            + Where + """

            ORDER BY datetime(a.created_at) DESC, a.rowid DESC
            LIMIT $limit;
            """))
        {
            command.Parameters.AddWithValue("$limit", limit);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                entries.Add(new StockAdjustmentEntry
                {
                    Uuid = reader.GetString(0),
                    ProductUuid = reader.IsDBNull(1) ? null : reader.GetString(1),
                    ProductName = reader.IsDBNull(2) ? "Product no longer here" : reader.GetString(2),
                    UnitSymbol = reader.IsDBNull(3) ? null : reader.GetString(3),
                    PreviousQuantity = (decimal)reader.GetDouble(4),
                    NextQuantity = (decimal)reader.GetDouble(5),
                    AdjustmentType = reader.GetString(6),
                    At = DateTimeOffset.Parse(reader.GetString(7), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal),
                    IsPending = reader.GetString(8) != "synced",
                    TransactionName = reader.IsDBNull(9) ? null : reader.GetString(9)
                });
            }
        }

        // The ledger only does something useful while it is narrowed to one
        // product, so that product's figure rides along rather than being a
        // second call the screen has to make just to print a heading.
        decimal? productStock = null;
        string? productUnit = null;
        var product = LocalWrite.Blank(filter.ProductUuid);
        // The product's figure is read only when a product filter is set. It is scoped to the
        // shop, so another shop's product leaves both values null.
        if (product is not null)
        {
            using var command = connection.CreateCommand();
            command.CommandText = """
                SELECT p.stock, u.symbol FROM products p
                LEFT JOIN product_units u ON u.uuid = p.unit_uuid AND u.is_deleted = 0
                WHERE p.uuid = $product AND p.shop_uuid = $shop;
                """;
            command.Parameters.AddWithValue("$product", product);
            command.Parameters.AddWithValue("$shop", filter.ShopUuid);
            using var reader = command.ExecuteReader();
            if (reader.Read())
            {
                productStock = (decimal)reader.GetDouble(0);
                productUnit = reader.IsDBNull(1) ? null : reader.GetString(1);
            }
        }

        // All the work finishes synchronously before this returns; the Task only wraps the result.
        return Task.FromResult(new StockAdjustmentLog(entries, count, productCount, increase, decrease, reasons)
        {
            ProductStock = productStock,
            ProductUnit = productUnit
        });
    }

    /// <summary>
    /// The distinct change types for the filter panel.
    /// </summary>
    /// <param name="shopUuid">The shop.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>The reasons, alphabetical.</returns>
    public Task<IReadOnlyList<string>> TypesAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        command.CommandText = """
            SELECT DISTINCT adjustment_type FROM stock_adjustments
            WHERE shop_uuid = $shop AND is_deleted = 0 AND adjustment_type IS NOT NULL AND adjustment_type <> ''
            ORDER BY adjustment_type;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        using var reader = command.ExecuteReader();

        var types = new List<string>();
        while (reader.Read())
        {
            types.Add(reader.GetString(0));
        }

        return Task.FromResult<IReadOnlyList<string>>(types);
    }

    /// <summary>
    /// One command, the same filter bound the same way, for the totals and the
    /// list so the two can never disagree about what was asked for.
    /// </summary>
    private static SqliteCommand Command(SqliteConnection connection, StockAdjustmentFilter filter, string sql)
    {
        // The caller owns the returned command and must dispose it.
        var command = connection.CreateCommand();
        command.CommandText = sql;

        command.Parameters.AddWithValue("$shop", filter.ShopUuid);
        // From is inclusive and To is exclusive, so consecutive ranges do not count a row twice.
        command.Parameters.AddWithValue("$from", (object?)(filter.From is { } from ? LocalWrite.Iso(from) : null) ?? DBNull.Value);
        command.Parameters.AddWithValue("$to", (object?)(filter.To is { } to ? LocalWrite.Iso(to) : null) ?? DBNull.Value);
        command.Parameters.AddWithValue("$type", (object?)LocalWrite.Blank(filter.Type) ?? DBNull.Value);
        // The cast must match the 0, 1 and 2 the shared clause tests. Directions 1 and 2 both
        // leave out rows where the quantity is unchanged.
        command.Parameters.AddWithValue("$direction", (int)filter.Direction);
        command.Parameters.AddWithValue("$product", (object?)LocalWrite.Blank(filter.ProductUuid) ?? DBNull.Value);

        var term = LocalWrite.Blank(filter.SearchTerm);
        // The term is wrapped in % for a substring match. Any % or _ typed by the user still acts
        // as a wildcard.
        command.Parameters.AddWithValue("$term", (object?)(term is null ? null : "%" + term + "%") ?? DBNull.Value);

        return command;
    }
}
