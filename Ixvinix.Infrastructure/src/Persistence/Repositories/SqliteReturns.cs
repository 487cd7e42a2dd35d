/*
 * Lists, records and cancels sale returns in the local SQLite database, queuing each change as a
 * pending sync entry. PageAsync runs a tally query and a page query that share one WHERE clause
 * and one parameter set, so the totals describe the whole filtered set while the entries cover
 * only the requested slice. RecordAsync writes the return row, its item rows and a queued entry
 * for each inside one transaction. CancelAsync marks an existing return cancelled the same way. A
 * missing customer, a missing or already cancelled return, and SQLite errors during recording come
 * back as failed results.
 */
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Purchasing;
using Ixvinix.Application.Returns;
using Ixvinix.Domain.Sales;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>Sale returns, local first.</summary>
public sealed class SqliteReturns : IReturns
{
    /// <summary>
    /// Entity names written into the queued sync entries for the header and for each item.
    /// </summary>
    private const string Entity = "SaleReturns";
    private const string ItemEntity = "SaleReturnItems";

    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IClock _clock;

    public SqliteReturns(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    /// <inheritdoc />
    public Task<ReturnPage> PageAsync(string shopUuid, int offset, int limit, CancellationToken cancellationToken = default)
        => PageAsync(shopUuid, offset, limit, ReturnFilter.None, cancellationToken);

    /// <inheritdoc />
    public Task<ReturnPage> PageAsync(string shopUuid, int offset, int limit, ReturnFilter filter,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(filter);
        using var connection = _connectionFactory.Open();

        // Binds the filter onto a command. A null bound becomes DBNull, so its 'IS NULL' test
        // switches that side of the range off. The search term is wrapped as '%term%' for a
        // substring LIKE.
        void Narrow(SqliteCommand command)
        {
            command.Parameters.AddWithValue("$shop", shopUuid);
            command.Parameters.AddWithValue("$from", filter.From is { } from ? LocalWrite.Iso(from) : DBNull.Value);
            command.Parameters.AddWithValue("$to", filter.To is { } to ? LocalWrite.Iso(to) : DBNull.Value);
            // Only 'all' and 'cancelled' are tested in SQL, so any other status value selects
            // returns that are not cancelled.
            command.Parameters.AddWithValue("$status", filter.Status.ToString().ToLowerInvariant());
            var term = LocalWrite.Blank(filter.SearchTerm);
            command.Parameters.AddWithValue("$term", term == null ? DBNull.Value : "%" + term + "%");
        }

        int total;
        decimal refunded;
        using (var tally = connection.CreateCommand())
        {
            // From is inclusive and To is exclusive, with both compared through datetime().
            // Cancelled returns count toward COUNT but add 0 to the refund sum.
            tally.CommandText = """
                SELECT COUNT(*), COALESCE(SUM(CASE WHEN r.return_status = 'cancelled' THEN 0 ELSE r.total_refund END), 0)
                FROM sale_returns r
                LEFT JOIN customers c ON c.uuid = r.customer_uuid
                WHERE r.shop_uuid = $shop AND r.is_deleted = 0
                  AND ($from IS NULL OR datetime(r.created_at) >= datetime($from))
                  AND ($to IS NULL OR datetime(r.created_at) < datetime($to))
                  AND ($status = 'all' OR ($status = 'cancelled') = (r.return_status = 'cancelled'))
                  AND ($term IS NULL OR c.name LIKE $term OR r.reason LIKE $term OR r.payment_method LIKE $term);
                """;
            Narrow(tally);
            using var reader = tally.ExecuteReader();
            // An aggregate with no GROUP BY yields exactly one row, so Read is not checked.
            // COALESCE keeps the sum at 0 when nothing matches.
            reader.Read();
            total = reader.GetInt32(0);
            refunded = (decimal)reader.GetDouble(1);
        }

        // Each order has a second key for ties. Unlisted sort values fall back to newest first.
        var order = filter.Sort switch
        {
            HistorySort.Oldest => "datetime(r.created_at) ASC, r.rowid ASC",
            HistorySort.Highest => "r.total_refund DESC, datetime(r.created_at) DESC",
            HistorySort.Lowest => "r.total_refund ASC, datetime(r.created_at) DESC",
            _ => "datetime(r.created_at) DESC, r.rowid DESC",
        };

        var command = connection.CreateCommand();
        try
        {
            // Only the fixed WHERE text and a sort string from the switch are spliced into the
            // SQL; filter values, limit and offset are parameters. The subqueries give each
            // return's live item count and summed quantity, both 0 when it has no items.
            command.CommandText = $"""
                SELECT r.uuid, r.created_at, c.name, r.total_refund, r.payment_method, r.reason,
                       r.return_status, r.cancel_reason, r.sync_status,
                       (SELECT COUNT(*) FROM sale_return_items i WHERE i.return_uuid = r.uuid AND i.is_deleted = 0),
                       (SELECT COALESCE(SUM(i.quantity), 0) FROM sale_return_items i WHERE i.return_uuid = r.uuid AND i.is_deleted = 0)
                FROM sale_returns r
                LEFT JOIN customers c ON c.uuid = r.customer_uuid
                {"WHERE r.shop_uuid = $shop AND r.is_deleted = 0\n  AND ($from IS NULL OR datetime(r.created_at) >= datetime($from))\n  AND ($to IS NULL OR datetime(r.created_at) < datetime($to))\n  AND ($status = 'all' OR ($status = 'cancelled') = (r.return_status = 'cancelled'))\n  AND ($term IS NULL OR c.name LIKE $term OR r.reason LIKE $term OR r.payment_method LIKE $term)"}
                ORDER BY {order}
                LIMIT $limit OFFSET $offset;
                """;
            Narrow(command);
            command.Parameters.AddWithValue("$limit", limit);
            command.Parameters.AddWithValue("$offset", offset);
            using var reader = command.ExecuteReader();
            var entries = new List<ReturnEntry>();
            while (reader.Read())
            {
                entries.Add(new ReturnEntry
                {
                    Uuid = reader.GetString(0),
                    At = DateTimeOffset.Parse(reader.GetString(1), System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal),
                    CustomerName = reader.IsDBNull(2) ? null : reader.GetString(2),
                    TotalRefund = (decimal)reader.GetDouble(3),
                    PaymentMethod = reader.GetString(4),
                    Reason = reader.IsDBNull(5) ? null : reader.GetString(5),
                    Status = reader.GetString(6),
                    CancelReason = reader.IsDBNull(7) ? null : reader.GetString(7),
                    IsPending = reader.GetString(8) != "synced",
                    ItemCount = reader.GetInt32(9),
                    ItemQuantity = (decimal)reader.GetDouble(10),
                });
            }
            // total and refunded come from the tally, so a short last page still reports the full
            // filtered figures.
            return Task.FromResult(new ReturnPage(entries, total, refunded));
        }
        finally
        {
            command.Dispose();
        }
    }

    /// <inheritdoc />
    public Task<ReturnResult> RecordAsync(ReturnRequest request, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(request);

        // One clock reading dates every row and entry and feeds the return number, so they all
        // match.
        var now = _clock.Now;
        var iso = LocalWrite.Iso(now);
        var uuid = Guid.NewGuid().ToString();
        // A supplied total overrides the sum of line refunds. Either value is rounded to two
        // places with midpoints away from zero, so 12.345 becomes 12.35.
        var refund = Math.Round(request.TotalRefund ?? request.Lines.Sum(line => line.Refund),
                                2, MidpointRounding.AwayFromZero);
        var reason = LocalWrite.Blank(request.Reason);
        var method = request.PaymentMethodName.Trim();

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        try
        {
            // A customer uuid that is given but not live in this shop rejects the return before
            // anything is written. A null or empty uuid skips the check.
            if (request.CustomerUuid is { Length: > 0 } customer
                && LocalWrite.Scalar(connection, transaction,
                       "SELECT 1 FROM customers WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;",
                       ("$uuid", customer), ("$shop", request.ShopUuid)) == null)
            {
                transaction.Rollback();
                return Task.FromResult(ReturnResult.Failed("That customer is no longer here."));
            }

            // The refund is stored as a double, while the queued entry keeps the decimal.
            LocalWrite.Execute(connection, transaction,
                """
                INSERT INTO sale_returns (uuid, return_name, customer_uuid, total_refund, payment_method, reason, return_status,
                                          shop_uuid, created_at, updated_at, sync_status, is_deleted)
                VALUES ($uuid, $name, $customer, $refund, $method, $reason, 'completed', $shop, $at, $at, 'pending', 0);
                """,
                ("$uuid", uuid),
                ("$name", ReturnNumber.ForSale(LocalWrite.ShopName(connection, transaction, request.ShopUuid), now)),
                ("$customer", LocalWrite.Blank(request.CustomerUuid)),
                ("$refund", (double)refund),
                ("$method", method),
                ("$reason", reason),
                ("$shop", request.ShopUuid),
                ("$at", iso));

            var entry = LocalWrite.Record(Entity, uuid, request.ShopUuid,
                createdAt: iso, updatedAt: iso, deleted: false);
            // returnName is taken from LocalWrite.TransactionName for the new uuid, after the
            // insert, rather than from the value bound above.
            entry["returnName"] = LocalWrite.TransactionName(connection, transaction, uuid);
            entry["customerUuid"] = LocalWrite.Blank(request.CustomerUuid);
            entry["totalRefund"] = refund;
            entry["paymentMethod"] = method;
            entry["reason"] = reason;
            entry["returnStatus"] = "completed";
            LocalWrite.Enqueue(connection, transaction, Entity, request.ShopUuid, entry);

            // Each line becomes an item row plus its own queued entry. Only product and quantity
            // are stored per item, not the line's refund.
            foreach (var line in request.Lines)
            {
                var itemUuid = Guid.NewGuid().ToString();
                // Quantities keep three places, so 1.2345 becomes 1.235.
                var quantity = Math.Round(line.Quantity, 3, MidpointRounding.AwayFromZero);
                LocalWrite.Execute(connection, transaction,
                    """
                    INSERT INTO sale_return_items (uuid, return_uuid, product_uuid, quantity, shop_uuid,
                                                   created_at, updated_at, sync_status, is_deleted)
                    VALUES ($uuid, $return, $product, $qty, $shop, $at, $at, 'pending', 0);
                    """,
                    ("$uuid", itemUuid),
                    ("$return", uuid),
                    ("$product", line.ProductUuid),
                    ("$qty", (double)quantity),
                    ("$shop", request.ShopUuid),
                    ("$at", iso));

                var itemEntry = LocalWrite.Record(ItemEntity, itemUuid, request.ShopUuid,
                    createdAt: iso, updatedAt: iso, deleted: false);
                itemEntry["returnUuid"] = uuid;
                itemEntry["productUuid"] = line.ProductUuid;
                itemEntry["quantity"] = quantity;
                LocalWrite.Enqueue(connection, transaction, ItemEntity, request.ShopUuid, itemEntry);
            }

            // Commit makes the return, its items and every queued entry visible together. A
            // SqliteException at any step rolls all of them back.
            transaction.Commit();
            return Task.FromResult(new ReturnResult(true, uuid, null, refund));
        }
        catch (SqliteException failure)
        {
            transaction.Rollback();
            return Task.FromResult(ReturnResult.Failed(
                "The return could not be saved and nothing was recorded: " + failure.Message));
        }
    }

    /// <inheritdoc />
    public Task<ReturnResult> CancelAsync(string shopUuid, string uuid, string? cancelReason,
        CancellationToken cancellationToken = default)
    {
        // A blank reason becomes null and is allowed. A reason over 500 characters is refused
        // before any connection opens.
        var reason = LocalWrite.Blank(cancelReason);
        if (reason is not null && reason.Length > 500)
        {
            return Task.FromResult(ReturnResult.Failed(
                "Keep the reason under 500 characters."));
        }

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        string? createdAt = null;
        string? current = null;
        using (var lookup = connection.CreateCommand())
        {
            // Microsoft.Data.Sqlite requires commands on a connection with an open transaction to
            // be enlisted in it.
            lookup.Transaction = transaction;
            lookup.CommandText =
                """
                SELECT created_at, return_status FROM sale_returns WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;
                """;
            lookup.Parameters.AddWithValue("$uuid", uuid);
            lookup.Parameters.AddWithValue("$shop", shopUuid);
            using var reader = lookup.ExecuteReader();
            if (reader.Read())
            {
                createdAt = reader.GetString(0);
                current = reader.GetString(1);
            }
        }

        // For unknown, soft-deleted or other-shop returns, the transaction is disposed
        // uncommitted, so nothing changes.
        if (createdAt is null)
        {
            return Task.FromResult(ReturnResult.Failed("That return is no longer here."));
        }
        // A second cancel is refused rather than overwriting the first reason and time.
        if (current == "cancelled")
        {
            return Task.FromResult(ReturnResult.Failed("That return is already cancelled."));
        }

        var iso = LocalWrite.Iso(_clock.Now);
        // The row returns to 'pending' so the cancel is synced; its items are left untouched.
        LocalWrite.Execute(connection, transaction,
            """
            UPDATE sale_returns SET return_status = 'cancelled', cancel_reason = $reason,
                                    updated_at = $at, sync_status = 'pending'
            WHERE uuid = $uuid AND shop_uuid = $shop;
            """,
            ("$reason", reason),
            ("$at", iso),
            ("$uuid", uuid),
            ("$shop", shopUuid));

        // The entry keeps the original created_at, uses the new time as its update time, and adds
        // only the changed status and reason.
        var entry = LocalWrite.Record(Entity, uuid, shopUuid, createdAt, iso, deleted: false);
        entry["returnStatus"] = "cancelled";
        entry["cancelReason"] = reason;
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, entry);
        transaction.Commit();

        // A cancel reports a refund of 0.
        return Task.FromResult(new ReturnResult(true, uuid, null, 0m));
    }
}
