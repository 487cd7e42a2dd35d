/*
 * Keeps a shop's stock counts in its SQLite database and, in the same transaction as each local
 * write, queues a sync record for the count and for each line it touches. A count starts as a
 * draft and can then be applied (status "completed") or cancelled. Saving over an existing draft
 * retires all of its lines and inserts the new set. Applying posts a ledger movement for each line
 * whose variance passes a small threshold and whose product is tracked. Each method that changes
 * an existing count first reads it through Current, which matches on shop, uuid and the deleted
 * flag.
 */
using System.Globalization;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.StockCounts;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Stock counts on the shop's own database. Every saved count is a syncable row
/// that is queued for sync together with its lines.
/// </summary>
public sealed class SqliteStockCounts : IStockCounts
{
    /// <summary>
    /// Entity names passed to LocalWrite.Record and Enqueue. The count and its lines are queued
    /// under separate names, so each line travels as its own record.
    /// </summary>
    private const string Entity = "StockCounts";
    private const string ItemEntity = "StockCountItems";

    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IClock _clock;

    public SqliteStockCounts(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    public Task<IReadOnlyList<CountEntry>> ListAsync(
        string shopUuid, CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        // Every aggregate counts only lines that are not deleted, and treats null quantities and
        // costs as 0. The differ count uses the same 0.0005 threshold as Noise. The variance value
        // sums (counted - expected) * unit_cost, so expected 10, counted 8 at cost 2.5 gives -5.
        // Newest counts come first, and rowid breaks ties between equal created_at values.
        command.CommandText = """
SELECT c.uuid, COALESCE(c.reference, 'Count'), c.created_at, c.counted_at, COALESCE(c.count_status, 'draft'),
       c.note, c.sync_status,
       (SELECT COUNT(*) FROM stock_count_items i WHERE i.count_uuid = c.uuid AND i.is_deleted = 0),
       (SELECT COUNT(*) FROM stock_count_items i WHERE i.count_uuid = c.uuid AND i.is_deleted = 0
          AND ABS(COALESCE(i.counted_quantity, 0) - COALESCE(i.expected_quantity, 0)) >= 0.0005),
       (SELECT COALESCE(SUM((COALESCE(i.counted_quantity, 0) - COALESCE(i.expected_quantity, 0)) * COALESCE(i.unit_cost, 0)), 0)
          FROM stock_count_items i WHERE i.count_uuid = c.uuid AND i.is_deleted = 0)
FROM stock_counts c
WHERE c.shop_uuid = $shop AND c.is_deleted = 0
ORDER BY datetime(c.created_at) DESC, c.rowid DESC;
""";
        command.Parameters.AddWithValue("$shop", shopUuid);
        using SqliteDataReader reader = command.ExecuteReader();
        List<CountEntry> entries = new();
        while (reader.Read())
        {
            // IsPending is true for any sync_status other than "synced". VarianceValue is rounded
            // to two places away from zero, so -5.125 becomes -5.13.
            entries.Add(new CountEntry
            {
                Uuid = reader.GetString(0),
                Reference = reader.GetString(1),
                At = Parse(reader.GetString(2)),
                CountedAt = reader.IsDBNull(3) ? null : Parse(reader.GetString(3)),
                Status = reader.GetString(4),
                Note = reader.IsDBNull(5) ? null : reader.GetString(5),
                IsPending = reader.GetString(6) != "synced",
                LineCount = reader.GetInt32(7),
                DifferCount = reader.GetInt32(8),
                VarianceValue = Math.Round((decimal)reader.GetDouble(9), 2, MidpointRounding.AwayFromZero),
            });
        }
        return Task.FromResult<IReadOnlyList<CountEntry>>(entries);
    }

    public Task<IReadOnlyList<CountLine>> LinesAsync(
        string shopUuid, string countUuid, CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = _connectionFactory.Open();
        // Reads outside any transaction. Lines come back in insertion order.
        return Task.FromResult<IReadOnlyList<CountLine>>(Lines(connection, transaction: null, countUuid));
    }

    public Task<CountResult> SaveAsync(CountDraft draft, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(draft);
        // A validation failure returns before any connection is opened, so nothing is written or
        // queued.
        string? problem = CountRules.Validate(draft);
        if (problem is not null)
        {
            return Task.FromResult(CountResult.Failed(problem));
        }

        // One stamp is used for the count and for every line, tombstone and envelope in this save,
        // so all of them share one updated_at.
        string stamp = LocalWrite.Iso(_clock.Now);
        string? note = LocalWrite.Blank(draft.Note);

        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();
        try
        {
            string uuid;
            string createdAt;
            string reference;

            // A non-empty Uuid resumes an existing draft. A null or empty Uuid creates a new
            // count.
            if (!string.IsNullOrEmpty(draft.Uuid))
            {
                (string CreatedAt, string Status, string Reference)? current =
                    Current(connection, transaction, draft.ShopUuid, draft.Uuid);
                if (current is null)
                {
                    transaction.Rollback();
                    return Task.FromResult(CountResult.Failed("That count is no longer here."));
                }

                // Only drafts can be overwritten. The stored creation time and reference are kept,
                // so the queued envelope repeats the original values rather than new ones.
                if (current.Value.Status != "draft")
                {
                    transaction.Rollback();
                    return Task.FromResult(
                        CountResult.Failed("Only a draft count can be changed."));
                }

                uuid = draft.Uuid!;
                createdAt = current.Value.CreatedAt;
                reference = current.Value.Reference;

                // Save is the "resume my count" path, and a counter never writes
                // one line at a time, so the last write is won. Older lines are
                // deleted locally and tombstoned beside the new ones, so a follower
                // removes them and two writers cannot leave the same count holding
                // lines that were never counted together.
                LocalWrite.Execute(connection, transaction, """
UPDATE stock_counts SET note = $note, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;
""", ("$note", note), ("$at", stamp), ("$uuid", uuid));

                RetireLines(connection, transaction, draft.ShopUuid, uuid, stamp);
            }
            else
            {
                // The reference uses the clock's local time down to the second, in invariant
                // digits, for example "COUNT-yyyyMMdd-140509". created_at instead takes the ISO
                // stamp.
                uuid = Guid.NewGuid().ToString();
                createdAt = stamp;
                reference = "COUNT-" + _clock.Now.ToLocalTime().ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture);

                LocalWrite.Execute(connection, transaction, """
INSERT INTO stock_counts (uuid, reference, note, count_status, counted_at, shop_uuid, created_at, updated_at, sync_status, is_deleted)
VALUES ($uuid, $reference, $note, 'draft', NULL, $shop, $at, $at, 'pending', 0);
""", ("$uuid", uuid), ("$reference", reference), ("$note", note),
                    ("$shop", draft.ShopUuid), ("$at", stamp));
            }

            // The envelope carries the full draft state: reference, note and the "draft" status.
            // It is queued inside the transaction, so a failed save leaves neither the row nor the
            // queue entry behind.
            JsonObject envelope = LocalWrite.Record(Entity, uuid, draft.ShopUuid, createdAt, stamp, deleted: false);
            envelope["reference"] = reference;
            envelope["note"] = note;
            envelope["countStatus"] = "draft";
            LocalWrite.Enqueue(connection, transaction, Entity, draft.ShopUuid, envelope);

            // Each line gets a fresh uuid, even when saving over an existing draft, because the
            // old lines have just been retired rather than updated.
            foreach (CountLine line in draft.Lines)
            {
                // The unit cost is a snapshot of the product's buying price at save time. When the
                // lookup returns null the cost is 0, so the line adds nothing to the variance
                // value.
                object? buyingPrice = LocalWrite.Scalar(connection, transaction, """
SELECT buying_price FROM products WHERE uuid = $uuid;
""", ("$uuid", line.ProductUuid));
                decimal cost = buyingPrice is not null
                    ? Convert.ToDecimal(buyingPrice, CultureInfo.InvariantCulture)
                    : 0m;
                string lineUuid = Guid.NewGuid().ToString();
                // Quantities are rounded to three places away from zero, so 2.0005 becomes 2.001.
                // SQLite stores them as doubles, while the envelope carries the decimal values.
                decimal expected = Math.Round(line.Expected, 3, MidpointRounding.AwayFromZero);
                decimal counted = Math.Round(line.Counted, 3, MidpointRounding.AwayFromZero);
                string? reason = LocalWrite.Blank(line.Reason);

                LocalWrite.Execute(connection, transaction, """
INSERT INTO stock_count_items (uuid, count_uuid, product_uuid, expected_quantity, counted_quantity, reason, unit_cost,
                               shop_uuid, created_at, updated_at, sync_status, is_deleted)
VALUES ($uuid, $count, $product, $expected, $counted, $reason, $cost, $shop, $at, $at, 'pending', 0);
""", ("$uuid", lineUuid), ("$count", uuid), ("$product", line.ProductUuid),
                    ("$expected", (double)expected), ("$counted", (double)counted), ("$reason", reason),
                    ("$cost", (double)cost), ("$shop", draft.ShopUuid), ("$at", stamp));

                // A line is created and updated at the same stamp, because every save writes
                // brand-new lines.
                JsonObject item = LocalWrite.Record(ItemEntity, lineUuid, draft.ShopUuid, stamp, stamp, deleted: false);
                item["countUuid"] = uuid;
                item["productUuid"] = line.ProductUuid;
                item["expectedQuantity"] = expected;
                item["countedQuantity"] = counted;
                item["reason"] = reason;
                item["unitCost"] = cost;
                LocalWrite.Enqueue(connection, transaction, ItemEntity, draft.ShopUuid, item);
            }

            // The commit happens only after every line and envelope is written. A successful save
            // reports the count's uuid and zero movements.
            transaction.Commit();
            return Task.FromResult(new CountResult(true, uuid, null, 0));
        }
        catch (SqliteException ex)
        {
            // Rolling back discards the count row, the retired-line tombstones, the new lines and
            // their queue entries together. Only SqliteException is caught here.
            transaction.Rollback();
            return Task.FromResult(CountResult.Failed("The count could not be saved: " + ex.Message));
        }
    }

    public Task<CountResult> ApplyAsync(
        string shopUuid, string countUuid, CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();

        (string CreatedAt, string Status, string Reference)? current =
            Current(connection, transaction, shopUuid, countUuid);
        // These early returns never commit. Disposing the uncommitted transaction rolls it back,
        // and nothing has been written yet anyway.
        if (current is null)
        {
            return Task.FromResult(CountResult.Failed("That count is no longer here."));
        }

        if (current.Value.Status != "draft")
        {
            return Task.FromResult(
                CountResult.Failed("This count has already been applied or cancelled."));
        }

        // Lines are read inside the transaction. A draft with no lines cannot be applied, and it
        // stays a draft.
        List<CountLine> lines = Lines(connection, transaction, countUuid);
        if (lines.Count == 0)
        {
            return Task.FromResult(CountResult.Failed("Count at least one product."));
        }

        string stamp = LocalWrite.Iso(_clock.Now);
        int movements = 0;

        foreach (CountLine line in lines)
        {
            // A line whose variance magnitude is below 0.0005 posts nothing. For example, a
            // variance of 0.0004 is skipped and one of 0.001 moves stock.
            if (Math.Abs(line.Variance) < Noise)
            {
                continue;
            }

            // Untracked products are skipped without failing. The count still completes.
            if (!StockRules.IsTracked(connection, transaction, line.ProductUuid, shopUuid))
            {
                continue;
            }

            // Each movement references the count's uuid under the "stockCount" kind. The returned
            // movement total counts only the moves that report success.
            if (StockLedger.Move(connection, transaction, shopUuid, countUuid, line.ProductUuid,
                line.Variance, "stockCount", stamp))
            {
                movements++;
            }
        }

        // The count is marked completed, with counted_at set, even when no line produced a
        // movement.
        LocalWrite.Execute(connection, transaction, """
UPDATE stock_counts SET count_status = 'completed', counted_at = $at, updated_at = $at, sync_status = 'pending'
WHERE uuid = $uuid;
""", ("$at", stamp), ("$uuid", countUuid));

        // This envelope adds only the new status and countedAt to the record fields. It does not
        // resend the reference or the note.
        JsonObject envelope = LocalWrite.Record(Entity, countUuid, shopUuid, current.Value.CreatedAt, stamp, deleted: false);
        envelope["countStatus"] = "completed";
        envelope["countedAt"] = stamp;
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, envelope);

        transaction.Commit();
        return Task.FromResult(new CountResult(true, countUuid, null, movements));
    }

    public Task<CountResult> CancelAsync(
        string shopUuid, string countUuid, CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();

        (string CreatedAt, string Status, string Reference)? current =
            Current(connection, transaction, shopUuid, countUuid);
        if (current is null)
        {
            return Task.FromResult(CountResult.Failed("That count is no longer here."));
        }

        if (current.Value.Status != "draft")
        {
            return Task.FromResult(
                CountResult.Failed("Only a draft count can be cancelled."));
        }

        string stamp = LocalWrite.Iso(_clock.Now);

        // Cancelling changes only the status. The lines stay, and counted_at stays null.
        LocalWrite.Execute(connection, transaction, """
UPDATE stock_counts SET count_status = 'cancelled', updated_at = $at, sync_status = 'pending'
WHERE uuid = $uuid;
""", ("$at", stamp), ("$uuid", countUuid));

        JsonObject envelope = LocalWrite.Record(Entity, countUuid, shopUuid, current.Value.CreatedAt, stamp, deleted: false);
        envelope["countStatus"] = "cancelled";
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, envelope);

        transaction.Commit();
        return Task.FromResult(new CountResult(true, countUuid, null, 0));
    }

    public Task<CountResult> DeleteAsync(
        string shopUuid, string countUuid, CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();

        (string CreatedAt, string Status, string Reference)? current =
            Current(connection, transaction, shopUuid, countUuid);
        if (current is null)
        {
            return Task.FromResult(CountResult.Failed("That count is no longer here."));
        }

        // Drafts and cancelled counts can be deleted. Completed counts are refused.
        if (current.Value.Status == "completed")
        {
            return Task.FromResult(CountResult.Failed(
                "An applied count is the record of what was on the shelf, so it is kept."));
        }

        string stamp = LocalWrite.Iso(_clock.Now);

        // A soft delete: the row stays with is_deleted = 1, so ListAsync and Current stop
        // returning it.
        LocalWrite.Execute(connection, transaction, """
UPDATE stock_counts SET is_deleted = 1, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;
""", ("$at", stamp), ("$uuid", countUuid));

        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid,
            LocalWrite.Record(Entity, countUuid, shopUuid, current.Value.CreatedAt, stamp, deleted: true));

        // The lines are tombstoned in the same transaction as the count, so the queue holds the
        // count's delete and each line's delete together.
        RetireLines(connection, transaction, shopUuid, countUuid, stamp);

        transaction.Commit();
        return Task.FromResult(new CountResult(true, countUuid, null, 0));
    }

    // --- helpers ----------------------------------------------------------

    private const decimal Noise = 0.0005m;

    /// <summary>
    /// Left joins keep lines whose product or unit row is missing. A missing product shows a
    /// placeholder name, and a missing unit gives DecimalAllowed false and a null symbol. Lines
    /// with no product uuid are left out.
    /// </summary>
    private static List<CountLine> Lines(
        SqliteConnection connection, SqliteTransaction? transaction, string countUuid)
    {
        using SqliteCommand command = connection.CreateCommand();
        // The transaction may be null, as in LinesAsync. When one is open on the connection, it is
        // attached to the command.
        command.Transaction = transaction;
        command.CommandText = """
SELECT i.product_uuid, COALESCE(p.name, 'Product no longer here'), COALESCE(i.expected_quantity, 0),
       COALESCE(i.counted_quantity, 0), i.reason, COALESCE(u.decimal_allowed, 0), u.symbol, COALESCE(i.unit_cost, 0)
FROM stock_count_items i
LEFT JOIN products p ON p.uuid = i.product_uuid
LEFT JOIN product_units u ON u.uuid = p.unit_uuid
WHERE i.count_uuid = $count AND i.is_deleted = 0 AND i.product_uuid IS NOT NULL
ORDER BY i.rowid;
""";
        command.Parameters.AddWithValue("$count", countUuid);
        using SqliteDataReader reader = command.ExecuteReader();
        List<CountLine> lines = new();
        while (reader.Read())
        {
            // Quantities and cost are read as doubles and cast to decimal, so they carry whatever
            // precision the stored double has.
            lines.Add(new CountLine
            {
                ProductUuid = reader.GetString(0),
                ProductName = reader.GetString(1),
                Expected = (decimal)reader.GetDouble(2),
                Counted = (decimal)reader.GetDouble(3),
                Reason = reader.IsDBNull(4) ? null : reader.GetString(4),
                DecimalAllowed = reader.GetInt64(5) != 0,
                UnitSymbol = reader.IsDBNull(6) ? null : reader.GetString(6),
                UnitCost = (decimal)reader.GetDouble(7),
            });
        }
        return lines;
    }

    /// <summary>
    /// Tombstone the current lines of a count, locally and in the sync queue, so the
    /// server removes them together with the count.
    /// </summary>
    private static void RetireLines(
        SqliteConnection connection, SqliteTransaction transaction,
        string shopUuid, string countUuid, string stamp)
    {
        // All line uuids and creation times are collected first. The reader is then closed before
        // any update runs against the same table.
        List<(string Uuid, string CreatedAt)> current = [];
        using (SqliteCommand lines = connection.CreateCommand())
        {
            lines.Transaction = transaction;
            lines.CommandText = """
SELECT uuid, created_at FROM stock_count_items WHERE count_uuid = $count AND is_deleted = 0;
""";
            lines.Parameters.AddWithValue("$count", countUuid);
            using SqliteDataReader reader = lines.ExecuteReader();
            while (reader.Read())
            {
                current.Add((reader.GetString(0), reader.GetString(1)));
            }
        }

        // Each retired line gets its own tombstone envelope, carrying its original created_at. A
        // count with no live lines queues nothing here.
        foreach ((string itemUuid, string itemCreated) in current)
        {
            LocalWrite.Execute(connection, transaction, """
UPDATE stock_count_items SET is_deleted = 1, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;
""", ("$at", stamp), ("$uuid", itemUuid));
            LocalWrite.Enqueue(connection, transaction, ItemEntity, shopUuid,
                LocalWrite.Record(ItemEntity, itemUuid, shopUuid, itemCreated, stamp, deleted: true));
        }
    }

    /// <summary>
    /// Returns null when no row matches this uuid in this shop, or when the row is deleted. A null
    /// status reads as "draft" and a null reference as "Count".
    /// </summary>
    private static (string CreatedAt, string Status, string Reference)? Current(
        SqliteConnection connection, SqliteTransaction? transaction, string shopUuid, string uuid)
    {
        using SqliteCommand command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = """
SELECT created_at, COALESCE(count_status, 'draft'), COALESCE(reference, 'Count')
FROM stock_counts WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;
""";
        command.Parameters.AddWithValue("$uuid", uuid);
        command.Parameters.AddWithValue("$shop", shopUuid);
        using SqliteDataReader reader = command.ExecuteReader();
        return reader.Read() ? (reader.GetString(0), reader.GetString(1), reader.GetString(2)) : null;
    }

    /// <summary>
    /// A timestamp without an offset is read as UTC, while one that has an offset keeps it.
    /// </summary>
    private static DateTimeOffset Parse(string value)
        => DateTimeOffset.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
}
