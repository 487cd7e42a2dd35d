using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// The stock adjustment ledger: a paged read and the manual correction.
/// </summary>
/// <remarks>
/// The log is written by every code path that changes stock — sales,
/// purchases, voids — so this class only reads it back. The one thing it does
/// write is a manual recount, which records the difference so the ledger keeps
/// explaining where the stock went rather than just where it is.
/// </remarks>
public sealed class SqliteStockAdjustments : IStockAdjustments
{
    private const string Entity = "StockAdjustments";

    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IClock _clock;

    public SqliteStockAdjustments(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    /// <summary>
    /// Reads a page of the ledger, newest first.
    /// </summary>
    /// <param name="shopUuid">The shop.</param>
    /// <param name="offset">Rows to skip.</param>
    /// <param name="limit">Rows to return.</param>
    /// <param name="productUuid">Optional product filter.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>The page.</returns>
    public Task<StockAdjustmentPage> PageAsync(string shopUuid, int offset, int limit, string? productUuid = null, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();

        // The count uses the same shop, deletion and product conditions as the page query, so the
        // total matches what paging can reach.
        var total = Convert.ToInt32(LocalWrite.Scalar(connection, null, """
            SELECT COUNT(*) FROM stock_adjustments
            WHERE shop_uuid = $shop AND is_deleted = 0
              AND ($product IS NULL OR product_uuid = $product);
            """, ("$shop", shopUuid), ("$product", productUuid)), CultureInfo.InvariantCulture);

        using var command = connection.CreateCommand();
        command.CommandText = """
            SELECT a.uuid, a.product_uuid, p.name, u.symbol, a.previous_quantity, a.next_quantity,
                   a.adjustment_type, a.created_at, a.sync_status, a.transaction_name
            FROM stock_adjustments a
            LEFT JOIN products p ON p.uuid = a.product_uuid
            LEFT JOIN product_units u ON u.uuid = p.unit_uuid AND u.is_deleted = 0
            WHERE a.shop_uuid = $shop AND a.is_deleted = 0
              AND ($product IS NULL OR a.product_uuid = $product)
            -- rowid, not uuid, breaks the tie: created_at is stored to the
            -- second, so two changes moments apart share it, and a uuid
            -- tie-break would order them at random. rowid is the order they
            -- were written in, which is the order they happened in.
            ORDER BY a.created_at DESC, a.rowid DESC
            LIMIT $limit OFFSET $offset;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        // A null product means no filter. An empty string is bound as given and matches only rows
        // whose product_uuid is empty.
        command.Parameters.AddWithValue("$product", (object?)productUuid ?? DBNull.Value);
        command.Parameters.AddWithValue("$limit", limit);
        command.Parameters.AddWithValue("$offset", offset);

        using var reader = command.ExecuteReader();
        var entries = new List<StockAdjustmentEntry>();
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

        return Task.FromResult(new StockAdjustmentPage(entries, total));
    }

    /// <summary>
    /// Records a manual recount: replaces a product's on-hand quantity with
    /// what was physically counted, and logs the change against an accurate
    /// delta rather than a guessed one.
    /// </summary>
    /// <remarks>
    /// It is worth its own adjustment type: every other type in the log is the
    /// till keeping the numbers in step with what already happened, whereas
    /// this is data entry overriding a number the till could not work out
    /// itself.
    /// </remarks>
    /// <param name="shopUuid">The shop that owns both.</param>
    /// <param name="productUuid">Product being counted.</param>
    /// <param name="counted">What the operator counted, in the product's unit.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    /// <returns>The before/after quantities, or why it could not be done.</returns>
    public Task<StockRecountResult> RecountAsync(string shopUuid, string productUuid, decimal counted, CancellationToken cancellationToken = default)
    {
        // Rounded to three places, so what is counted is what is kept.
        counted = Math.Round(counted, 3, MidpointRounding.AwayFromZero);

        using var connection = _connectionFactory.Open();
        // Every write below commits together or not at all. The early returns dispose the
        // transaction without committing, and nothing has been written by then.
        using var transaction = connection.BeginTransaction();

        var current = Current(connection, transaction, shopUuid, productUuid);
        // This is null when the product is missing, soft-deleted or belongs to another shop. That
        // case is reported before the count itself is checked.
        if (current is not var (name, previous, unitSymbol, decimalAllowed))
        {
            return Task.FromResult(StockRecountResult.Failed("That product is no longer here."));
        }

        if (counted < 0)
        {
            return Task.FromResult(StockRecountResult.Failed("The counted amount cannot be negative."));
        }

        // For example, a count of 2.5 fails for a whole-unit product. A product with no unit row
        // reads as not allowing decimals, so it is held to whole units too.
        if (!decimalAllowed && counted != decimal.Truncate(counted))
        {
            return Task.FromResult(StockRecountResult.Failed(
                name + " is counted in whole units, so the count cannot be " + Text(counted) + "."));
        }

        // An unchanged count is refused, so the ledger never gets a row with a zero difference.
        if (counted == previous)
        {
            return Task.FromResult(StockRecountResult.Failed("Stock is already " + Quantity(counted, unitSymbol) + " — nothing to record."));
        }

        // One timestamp is shared by the adjustment, the movement and the outbox record, so they
        // line up when compared.
        var now = LocalWrite.Iso(_clock.Now);
        var adjustmentUuid = Guid.NewGuid().ToString();

        LocalWrite.Execute(connection, transaction, """
            INSERT INTO stock_adjustments (uuid, product_uuid, shop_uuid, previous_quantity, next_quantity,
                                           adjustment_type, created_at, updated_at, sync_status, is_deleted)
            VALUES ($uuid, $product, $shop, $previous, $next, $type, $at, $at, 'pending', 0);
            """,
            ("$uuid", adjustmentUuid),
            ("$product", productUuid),
            ("$shop", shopUuid),
            ("$previous", (double)previous),
            ("$next", (double)counted),
            ("$type", "stockCorrection"),
            ("$at", now));

        // The movement carries the signed difference and points back to the adjustment row. For
        // example, previous 12 and counted 9 give a delta of -3.
        LocalWrite.Execute(connection, transaction, """
            INSERT INTO stock_movements (uuid, product_uuid, shop_uuid, delta, reason, reference_uuid, created_at)
            VALUES ($uuid, $product, $shop, $delta, $reason, $reference, $at);
            """,
            ("$uuid", Guid.NewGuid().ToString()),
            ("$product", productUuid),
            ("$shop", shopUuid),
            ("$delta", (double)(counted - previous)),
            ("$reason", "stockCorrection"),
            ("$reference", adjustmentUuid),
            ("$at", now));

        // Stock is overwritten with the counted figure rather than incremented, so the result does
        // not depend on concurrent deltas.
        LocalWrite.Execute(connection, transaction, """
            UPDATE products SET stock = $stock WHERE uuid = $product AND shop_uuid = $shop;
            """,
            ("$stock", (double)counted),
            ("$product", productUuid),
            ("$shop", shopUuid));

        // The row goes with the change, or the device keeps the corrected
        // figure while the next pull quietly puts the old one back.
        SqliteOutbox.EnqueueStockMovement(connection, transaction, productUuid, shopUuid, counted - previous);

        // This is the sync copy of the adjustment row, carrying the same uuid, quantities and
        // type.
        var record = LocalWrite.Record(Entity, adjustmentUuid, shopUuid, now, now, false);
        record["productUuid"] = productUuid;
        record["previousQuantity"] = previous;
        record["nextQuantity"] = counted;
        record["adjustmentType"] = "stockCorrection";
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, record);

        // The commit comes only after both outbox entries are queued, so a sync never sees the
        // change without its records.
        transaction.Commit();

        return Task.FromResult(StockRecountResult.Ok(previous, counted));
    }

    /// <summary>
    /// A product's current stock. Read on the transaction's connection rather
    /// than the repository's, so the figure being corrected is the one the
    /// write will see.
    /// </summary>
    private static (string Name, decimal Stock, string? UnitSymbol, bool DecimalAllowed)? Current(
        SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string productUuid)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = """
            SELECT p.name, p.stock, u.symbol, u.decimal_allowed
            FROM products p
            LEFT JOIN product_units u ON u.uuid = p.unit_uuid AND u.is_deleted = 0
            WHERE p.uuid = $product AND p.shop_uuid = $shop AND p.is_deleted = 0;
            """;
        command.Parameters.AddWithValue("$product", productUuid);
        command.Parameters.AddWithValue("$shop", shopUuid);

        using var reader = command.ExecuteReader();
        if (!reader.Read())
        {
            return null;
        }

        return (
            reader.GetString(0),
            (decimal)reader.GetDouble(1),
            reader.IsDBNull(2) ? null : reader.GetString(2),
            !reader.IsDBNull(3) && reader.GetInt64(3) != 0);
    }

    private static string Text(decimal value)
    {
        // Up to three decimals with no trailing zeros, always with a dot: 2.500 reads as "2.5" and
        // 3.000 as "3".
        return value.ToString("0.###", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// How a quantity reads back — with its unit where it has one, because a
    /// bare number is ambiguous the moment a product is sold two ways.
    /// </summary>
    private static string Quantity(decimal value, string? unitSymbol)
    {
        return string.IsNullOrWhiteSpace(unitSymbol) ? Text(value) : Text(value) + " " + unitSymbol.Trim();
    }
}
