/*
 * Loads one sale or purchase return for display as a header plus its item lines, limited to one
 * shop. Each public method passes its own pair of SQL statements to Read. Read opens one
 * connection and runs the header query. Only when a row matches does it run the line query on the
 * same connection and attach the lines. Command binds both statements with the same $uuid and
 * $shop values, and Text turns null or whitespace-only columns into null. All the work runs
 * synchronously before a completed task is returned.
 */
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Returns;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// The detail read. Note the product names are <c>LEFT</c>-joined and
/// fall back gracefully: an item whose product has since been removed
/// still reads, with the name shown as unavailable rather than invented.
/// </summary>
public sealed class SqliteReturnViews : IReturnViews
{
    private readonly ISqliteConnectionFactory _connectionFactory;

    public SqliteReturnViews(ISqliteConnectionFactory connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }

    /// <inheritdoc />
    public Task<ReturnView?> SaleReturnAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default)
        => Task.FromResult(Read(shopUuid, uuid,
            """
            SELECT r.return_name, r.created_at, c.name, c.phone, NULL, r.total_refund, r.payment_method, r.reason,
                   r.return_status, r.cancel_reason, r.sync_status
            FROM sale_returns r
            LEFT JOIN customers c ON c.uuid = r.customer_uuid
            WHERE r.uuid = $uuid AND r.shop_uuid = $shop AND r.is_deleted = 0;
            """,
            """
            SELECT COALESCE(p.name, 'Product no longer here'), i.quantity, u.symbol, COALESCE(p.retail_price, 0)
            FROM sale_return_items i
            LEFT JOIN products p ON p.uuid = i.product_uuid
            LEFT JOIN product_units u ON u.uuid = p.unit_uuid AND u.is_deleted = 0
            WHERE i.return_uuid = $uuid AND i.is_deleted = 0
            ORDER BY i.rowid;
            """));

    /// <inheritdoc />
    public Task<ReturnView?> PurchaseReturnAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default)
        => Task.FromResult(Read(shopUuid, uuid,
            """
            SELECT r.return_name, r.created_at, s.name, s.phone, p.purchase_name, COALESCE(r.total_refund, 0),
                   COALESCE(r.payment_method, 'Cash'), r.reason, COALESCE(r.return_status, 'completed'), r.cancel_reason, r.sync_status
            FROM purchase_returns r
            LEFT JOIN suppliers s ON s.uuid = r.supplier_uuid
            LEFT JOIN purchases p ON p.uuid = r.purchase_uuid
            WHERE r.uuid = $uuid AND r.shop_uuid = $shop AND r.is_deleted = 0;
            """,
            """
            SELECT COALESCE(p.name, 'Product no longer here'), COALESCE(i.quantity, 0), u.symbol, COALESCE(i.unit_cost, 0)
            FROM purchase_return_items i
            LEFT JOIN products p ON p.uuid = i.product_uuid
            LEFT JOIN product_units u ON u.uuid = p.unit_uuid AND u.is_deleted = 0
            WHERE i.return_uuid = $uuid AND i.is_deleted = 0
            ORDER BY i.rowid;
            """));

    /// <summary>
    /// The SQL texts must return columns in the order read below: header columns 0 to 10, then line
    /// columns 0 to 3. Sale returns select NULL as column 4, so Against stays null, and they price
    /// lines at the product's current retail price. Purchase returns use the purchase name and the
    /// item's stored unit cost.
    /// </summary>
    private ReturnView? Read(string shopUuid, string uuid, string headSql, string linesSql)
    {
        using var connection = _connectionFactory.Open();

        ReturnView view;
        using (var command = Command(connection, headSql, shopUuid, uuid))
        using (var reader = command.ExecuteReader())
        {
            // No row means the uuid is unknown, belongs to another shop or is soft-deleted, so the
            // line query is skipped.
            if (!reader.Read())
            {
                return null;
            }
            // The timestamp is parsed with the invariant culture and converted to a zero offset.
            // Any sync_status other than 'synced' marks the return as pending.
            view = new ReturnView
            {
                Uuid = uuid,
                Number = Text(reader, 0),
                At = DateTimeOffset.Parse(reader.GetString(1), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal),
                PartyName = Text(reader, 2),
                PartyPhone = Text(reader, 3),
                Against = Text(reader, 4),
                TotalRefund = (decimal)reader.GetDouble(5),
                PaymentMethod = reader.GetString(6),
                Reason = Text(reader, 7),
                Status = reader.GetString(8),
                CancelReason = Text(reader, 9),
                IsPending = reader.GetString(10) != "synced",
                Lines = [],
            };
        }

        var lines = new List<ReturnViewLine>();
        using (var command = Command(connection, linesSql, shopUuid, uuid))
        using (var reader = command.ExecuteReader())
        {
            // Rows arrive in item rowid order.
            while (reader.Read())
            {
                lines.Add(new ReturnViewLine(
                    Name: reader.GetString(0),
                    Quantity: (decimal)reader.GetDouble(1),
                    UnitSymbol: Text(reader, 2),
                    UnitPrice: (decimal)reader.GetDouble(3)));
            }
        }

        // The with-expression builds a copy that holds the collected lines in place of the empty
        // list.
        return view with { Lines = lines };
    }

    /// <summary>
    /// Trims the value and treats SQL NULL and blank text alike: '  x ' gives 'x', and '   ' gives
    /// null.
    /// </summary>
    private static string? Text(SqliteDataReader reader, int ordinal)
        => reader.IsDBNull(ordinal) ? null : reader.GetString(ordinal).Trim() is { Length: > 0 } s ? s : null;

    /// <summary>
    /// Binds both $uuid and $shop on every command, including line queries that filter only on
    /// $uuid. The caller disposes the command.
    /// </summary>
    private static SqliteCommand Command(SqliteConnection connection, string sql, string shopUuid, string uuid)
    {
        var command = connection.CreateCommand();
        command.CommandText = sql;
        command.Parameters.AddWithValue("$uuid", uuid);
        command.Parameters.AddWithValue("$shop", shopUuid);
        return command;
    }
}
