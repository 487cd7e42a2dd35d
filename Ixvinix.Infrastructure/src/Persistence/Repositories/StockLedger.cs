using System.Globalization;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// The shared ledger behind every stock change.
///
/// Each change moves <c>products.stock</c>, records a <c>stock_adjustments</c> row
/// (queued for sync as a stock adjustment) and a <c>stock_movements</c> row
/// (queued through the outbox as a stock movement).
/// </summary>
internal static class StockLedger
{
    /// <summary>
    /// Moves stock by <paramref name="change"/> and logs it. Returns false when the
    /// product is missing or deleted.
    ///
    /// <paramref name="floorAtZero"/> clamps the new quantity at zero instead of
    /// letting it go negative.
    /// </summary>
    public static bool Move(
        SqliteConnection connection,
        SqliteTransaction transaction,
        string shopUuid,
        string referenceUuid,
        string productUuid,
        decimal change,
        string adjustmentType,
        string at,
        bool floorAtZero = false)
    {
        // The read, update and both inserts share one transaction, so the stock and its two log
        // rows commit or roll back together.
        var current = LocalWrite.Scalar(
            connection, transaction,
            "SELECT stock FROM products WHERE uuid = $product AND shop_uuid = $shop AND is_deleted = 0;",
            ("$product", productUuid), ("$shop", shopUuid));

        // A missing or soft-deleted product changes nothing and queues nothing; the caller decides
        // what false means.
        if (current is null)
        {
            return false;
        }

        var previous = Convert.ToDecimal(current, CultureInfo.InvariantCulture);
        var next = previous + change;
        // With the clamp, the recorded delta is next minus previous, not the requested change:
        // stock 3 with change -5 stores 0 and a delta of -3.
        if (floorAtZero && next < 0)
        {
            next = 0;
        }

        // Stock is stored as a double, so a decimal quantity may lose precision on the way into
        // SQLite.
        LocalWrite.Execute(
            connection, transaction,
            "UPDATE products SET stock = $stock, updated_at = $at WHERE uuid = $product AND shop_uuid = $shop;",
            ("$stock", (double)next),
            ("$at", at),
            ("$product", productUuid),
            ("$shop", shopUuid));

        var adjustmentUuid = Guid.NewGuid().ToString();
        // Resolved once so the adjustment row and its sync body carry the same name.
        var transactionName = LocalWrite.TransactionName(connection, transaction, referenceUuid);

        LocalWrite.Execute(
            connection, transaction,
            """
            INSERT INTO stock_adjustments (uuid, product_uuid, shop_uuid, previous_quantity, next_quantity,
                               adjustment_type, transaction_name, created_at, updated_at, sync_status, is_deleted)
            VALUES ($uuid, $product, $shop, $previous, $next, $type, $name, $at, $at, 'pending', 0);
            """,
            ("$uuid", adjustmentUuid),
            ("$product", productUuid),
            ("$shop", shopUuid),
            ("$previous", (double)previous),
            ("$next", (double)next),
            ("$type", adjustmentType),
            ("$name", transactionName),
            ("$at", at));

        // The movement row keeps the caller's reference, while the adjustment row only keeps a
        // name derived from it.
        LocalWrite.Execute(
            connection, transaction,
            "INSERT INTO stock_movements (uuid, product_uuid, shop_uuid, delta, reason, reference_uuid, created_at)\nVALUES ($uuid, $product, $shop, $delta, $reason, $reference, $at);",
            ("$uuid", Guid.NewGuid().ToString()),
            ("$product", productUuid),
            ("$shop", shopUuid),
            ("$delta", (double)(next - previous)),
            ("$reason", adjustmentType),
            ("$reference", referenceUuid),
            ("$at", at));

        // The synced body reuses the adjustment uuid, so the server record matches the local row.
        var body = LocalWrite.Record("StockAdjustments", adjustmentUuid, shopUuid, at, at, false);
        body["productUuid"] = productUuid;
        body["previousQuantity"] = previous;
        body["nextQuantity"] = next;
        body["adjustmentType"] = adjustmentType;
        body["transactionName"] = transactionName;
        LocalWrite.Enqueue(connection, transaction, "StockAdjustments", shopUuid, body);

        // Sends the effective delta after any clamp, matching the movement row.
        SqliteOutbox.EnqueueStockMovement(connection, transaction, productUuid, shopUuid, next - previous);
        return true;
    }
}

/// <summary>
/// The one place "does this count as low, out, or in" is decided: SQL fragments
/// over a products table alias, all comparing against the same threshold.
/// </summary>
internal static class StockRules
{
    /// <summary>The threshold used when a product records none of its own.</summary>
    public const decimal DefaultReorderLevel = 10m;

    /// <summary>
    /// The per-product threshold with the shop default already applied — the
    /// single SQL value the meanings below all compare against, so
    /// "low" and "reorder" only ever differ by the stock > 0 in <see cref="Low"/>.
    /// </summary>
    public static string Level(string alias) => $"COALESCE({alias}.reorder_level, {DefaultReorderLevel.ToString(CultureInfo.InvariantCulture)})";

    /// <summary>
    /// Whether the product tracks stock; a product with no value counts as
    /// tracked. An untracked product lands in none of out/low/reorder.
    /// </summary>
    public static string Tracked(string alias) => $"COALESCE({alias}.tracks_stock, 1) = 1";

    /// <summary>
    /// Zero or negative stock counts as out, so a floored or oversold product lands here.
    /// </summary>
    public static string Out(string alias) => $"({Tracked(alias)} AND {alias}.stock <= 0)";

    /// <summary>
    /// Low is above zero and at or under the threshold; with the default of 10, stock 10 is low and
    /// stock 11 is in.
    /// </summary>
    public static string Low(string alias) => $"({Tracked(alias)} AND {alias}.stock > 0 AND {alias}.stock <= {Level(alias)})";

    /// <summary>
    /// The exact complement of Out plus Low, so every product falls in exactly one of the three.
    /// </summary>
    public static string In(string alias) => $"(NOT {Tracked(alias)} OR {alias}.stock > {Level(alias)})";

    /// <summary>
    /// Reorder is Low plus Out: stock 0 needs reorder but is not low.
    /// </summary>
    public static string Reorder(string alias) => $"({Tracked(alias)} AND {alias}.stock <= {Level(alias)})";

    /// <summary>
    /// Reads the tracks_stock flag for one product; a missing row or value
    /// counts as tracked.
    /// </summary>
    public static bool IsTracked(SqliteConnection connection, SqliteTransaction? transaction, string productUuid, string shopUuid)
    {
        var value = LocalWrite.Scalar(
            connection, transaction,
            "SELECT COALESCE(tracks_stock, 1) FROM products WHERE uuid = $product AND shop_uuid = $shop;",
            ("$product", productUuid), ("$shop", shopUuid));

        // Anything but a nonzero integer, including no row, reads as tracked; only a stored 0
        // turns tracking off.
        return value is not long tracked || tracked != 0;
    }
}
