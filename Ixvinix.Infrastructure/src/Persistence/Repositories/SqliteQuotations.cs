/*
 * Stores a shop's quotations in local SQLite tables and queues every header and line write for
 * sync through LocalWrite.Enqueue, inside the same transaction as the row change. Reads return the
 * live headers with line counts, or one quote's lines joined to current product data. Saving
 * either inserts a new header or updates an open one, then retires the existing lines and inserts
 * the draft's lines afresh. Status changes and expiry go through Update, while edits and deletion
 * go through RetireLines. SetStatusAsync and DeleteAsync first check the header with Current,
 * which scopes by shop and hides deleted rows.
 */
using System.Globalization;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Quotations;
using Ixvinix.Application.Sales;
using Ixvinix.Application.Sync;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Quotation history. "Quotations" headers and "QuotationItems" lines ride the push in parent-first
/// order so a line's reference to its quotation always resolves. A quote carries no sale and no
/// stock movement, which is how the shop tells the two apart.
/// </summary>
public sealed class SqliteQuotations : IQuotations
{
    /// <summary>
    /// These are the sync entity names passed to LocalWrite.Record and Enqueue: Entity for header
    /// records and ItemEntity for line records.
    /// </summary>
    private const string Entity = "Quotations";
    private const string ItemEntity = "QuotationItems";

    private readonly ISqliteConnectionFactory _connectionFactory;
    /// <summary>
    /// This is the source of every timestamp written here and of new reference numbers. Each write
    /// reads it afresh.
    /// </summary>
    private readonly IClock _clock;

    public SqliteQuotations(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    /// <summary>
    /// Returns the shop's live quotations, newest first. A null reference, status or amount comes
    /// back as 'Quote', 'draft' or 0. The work runs synchronously and the result is handed back as
    /// a completed task.
    /// </summary>
    public Task<IReadOnlyList<QuoteEntry>> ListAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // datetime() orders by parsed time rather than raw text, and rowid DESC breaks ties
        // between equal timestamps with the later insert first. The subquery counts only undeleted
        // lines, so lines retired by earlier edits do not raise LineCount.
        command.CommandText = """
            SELECT q.uuid, COALESCE(q.reference, 'Quote'), q.created_at, q.customer_uuid, c.name,
                   COALESCE(q.total_amount, 0), COALESCE(q.discount_amount, 0), COALESCE(q.quote_status, 'draft'),
                   q.valid_until, q.note, q.sync_status,
                   (SELECT COUNT(*) FROM quotation_items i WHERE i.quote_uuid = q.uuid AND i.is_deleted = 0)
            FROM quotations q
            LEFT JOIN customers c ON c.uuid = q.customer_uuid
            WHERE q.shop_uuid = $shop AND q.is_deleted = 0
            ORDER BY datetime(q.created_at) DESC, q.rowid DESC;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);

        using var reader = command.ExecuteReader();
        var entries = new List<QuoteEntry>();
        while (reader.Read())
        {
            // Money rounds the stored doubles to cents. CustomerName is null when the quote has no
            // customer or the customer row is missing, because of the LEFT JOIN.
            entries.Add(new QuoteEntry
            {
                Uuid = reader.GetString(0),
                Reference = reader.GetString(1),
                At = Parse(reader.GetString(2)),
                CustomerUuid = reader.IsDBNull(3) ? null : reader.GetString(3),
                CustomerName = reader.IsDBNull(4) ? null : reader.GetString(4),
                Total = Money(reader.GetDouble(5)),
                Discount = Money(reader.GetDouble(6)),
                Status = reader.GetString(7),
                ValidUntil = reader.IsDBNull(8) ? null : SqliteExpenses.ToDate(reader.GetString(8)),
                Note = reader.IsDBNull(9) ? null : reader.GetString(9),
                IsPending = reader.GetString(10) != "synced",
                LineCount = reader.GetInt32(11),
            });
        }
        return Task.FromResult<IReadOnlyList<QuoteEntry>>(entries);
    }

    /// <summary>
    /// Loads one quote's live lines in insertion order, alongside the product's current name, unit,
    /// retail price and stock.
    /// </summary>
    public Task<IReadOnlyList<QuoteLine>> LinesAsync(
        string shopUuid, string quoteUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // A line whose product_uuid is set but whose product row is gone still loads here, with
        // the name 'Product no longer here' and zero retail price and stock. decimal_allowed falls
        // back to 0 when the unit row is missing.
        command.CommandText = """
            SELECT i.product_uuid, COALESCE(p.name, 'Product no longer here'), COALESCE(i.quantity, 0), COALESCE(i.unit_price, 0),
                   COALESCE(u.decimal_allowed, 0), u.symbol, COALESCE(p.retail_price, 0), COALESCE(p.stock, 0)
            FROM quotation_items i
            LEFT JOIN products p ON p.uuid = i.product_uuid
            LEFT JOIN product_units u ON u.uuid = p.unit_uuid
            WHERE i.quote_uuid = $quote AND i.is_deleted = 0
            ORDER BY i.rowid;
            """;
        command.Parameters.AddWithValue("$quote", quoteUuid);

        using var reader = command.ExecuteReader();
        var lines = new List<QuoteLine>();
        while (reader.Read())
        {
            // A line whose product was later removed cannot be reloaded into the builder.
            if (reader.IsDBNull(0))
            {
                continue;
            }

            // Quantity and Stock are cast straight from double without rounding, while both prices
            // go through Money.
            lines.Add(new QuoteLine
            {
                ProductUuid = reader.GetString(0),
                ProductName = reader.GetString(1),
                Quantity = (decimal)reader.GetDouble(2),
                UnitPrice = Money(reader.GetDouble(3)),
                DecimalAllowed = reader.GetInt64(4) != 0,
                UnitSymbol = reader.IsDBNull(5) ? null : reader.GetString(5),
                RetailPrice = Money(reader.GetDouble(6)),
                Stock = (decimal)reader.GetDouble(7),
            });
        }
        return Task.FromResult<IReadOnlyList<QuoteLine>>(lines);
    }

    /// <summary>
    /// Validates the draft, then writes the header and a full new set of lines in one transaction.
    /// A SqliteException rolls everything back and comes back as a failed result instead of a
    /// throw. The total comes from QuoteRules.Total over the draft's lines and discount.
    /// </summary>
    public Task<QuoteResult> SaveAsync(QuoteDraft draft, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(draft);

        // A validation failure returns before a connection is opened, so nothing is written or
        // queued.
        var error = QuoteRules.Validate(draft);
        if (error is not null)
        {
            return Task.FromResult(QuoteResult.Failed(error));
        }

        // One timestamp serves the whole save. The header's updated_at and every new line's
        // created_at and updated_at are therefore equal.
        var now = LocalWrite.Iso(_clock.Now);
        var total = QuoteRules.Total(draft.Lines, draft.Discount);
        var validUntil = draft.ValidUntil?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        var note = LocalWrite.Blank(draft.Note);
        var customerUuid = LocalWrite.Blank(draft.CustomerUuid);

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        try
        {
            string quoteUuid;
            string createdAt;
            string reference;
            string status;

            // Editing an existing quote keeps its number, and only while it is still open. An
            // answered quote is set in stone, so the header is read first and the change refused here.
            if (draft.Uuid is { Length: > 0 } existing)
            {
                using (var read = connection.CreateCommand())
                {
                    read.Transaction = transaction;
                    read.CommandText = """
                        SELECT created_at, reference, quote_status FROM quotations WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;
                        """;
                    read.Parameters.AddWithValue("$uuid", existing);
                    read.Parameters.AddWithValue("$shop", draft.ShopUuid);
                    using var reader = read.ExecuteReader();
                    // No row means the id is unknown, belongs to another shop, or is soft-deleted.
                    // The edit is refused rather than turned into a new quote.
                    if (!reader.Read())
                    {
                        transaction.Rollback();
                        return Task.FromResult(QuoteResult.Failed("That quotation is no longer here."));
                    }
                    createdAt = reader.GetString(0);
                    // A stored header with no reference or status gets one filled in for the
                    // queued payload: a fresh number from NewReference, or 'draft'.
                    reference = reader.IsDBNull(1) ? NewReference() : reader.GetString(1);
                    status = reader.IsDBNull(2) ? "draft" : reader.GetString(2);
                }

                // QuoteStatuses.IsOpen decides which statuses still allow edits. Nothing has been
                // written yet, and the rollback ends the transaction before returning.
                if (!QuoteStatuses.IsOpen(status))
                {
                    transaction.Rollback();
                    return Task.FromResult(QuoteResult.Failed("An answered quotation cannot be changed."));
                }

                quoteUuid = existing;
                // Status, reference and created_at are left untouched. Only the editable fields
                // change, and the row is marked pending.
                LocalWrite.Execute(connection, transaction, """
                    UPDATE quotations SET customer_uuid = $customer, total_amount = $total, discount_amount = $discount,
                                      note = $note, valid_until = $until, updated_at = $at, sync_status = 'pending'
                    WHERE uuid = $uuid;
                    """,
                    ("$customer", customerUuid), ("$total", (double)total), ("$discount", (double)draft.Discount),
                    ("$note", note), ("$until", validUntil), ("$at", now), ("$uuid", quoteUuid));

                // Every existing line is soft-deleted and queued as a tombstone, and the loop
                // below inserts the draft's lines under new ids, so an edit replaces the lines
                // wholesale. This runs before the header record is queued, so on an edit the line
                // tombstones sit ahead of the header in the queue.
                RetireLines(connection, transaction, draft.ShopUuid, quoteUuid, now);
            }
            else
            {
                // A new quote starts as 'draft' with a fresh id and reference and no sale
                // attached.
                quoteUuid = Guid.NewGuid().ToString();
                createdAt = now;
                reference = NewReference();
                status = "draft";

                // Parent row first. The child rows below refer to it, and the rowid order is what the
                // push sends in, so the shop never sees a child arrive before its owner.
                LocalWrite.Execute(connection, transaction, """
                    INSERT INTO quotations (uuid, customer_uuid, reference, total_amount, discount_amount, note, quote_status,
                                    valid_until, sale_uuid, shop_uuid, created_at, updated_at, sync_status, is_deleted)
                    VALUES ($uuid, $customer, $reference, $total, $discount, $note, 'draft', $until, NULL, $shop, $at, $at, 'pending', 0);
                    """,
                    ("$uuid", quoteUuid), ("$customer", customerUuid), ("$reference", reference), ("$total", (double)total),
                    ("$discount", (double)draft.Discount), ("$note", note), ("$until", validUntil),
                    ("$shop", draft.ShopUuid), ("$at", now));
            }

            // createdAt is the original header time on an edit and now on an insert. The false
            // passed to Record marks a live row, as opposed to the true passed for tombstones in
            // DeleteAsync and RetireLines.
            var payload = LocalWrite.Record(Entity, quoteUuid, draft.ShopUuid, createdAt, now, false);
            payload["customerUuid"] = customerUuid;
            payload["reference"] = reference;
            // The total and discount go into the payload as decimals, while the row stores them as
            // doubles.
            payload["totalAmount"] = total;
            payload["discountAmount"] = draft.Discount;
            payload["note"] = note;
            payload["quoteStatus"] = status;
            payload["validUntil"] = validUntil;
            LocalWrite.Enqueue(connection, transaction, Entity, draft.ShopUuid, payload);

            foreach (var line in draft.Lines)
            {
                // Every save gives each line a new id, even a line left unchanged by an edit.
                var lineUuid = Guid.NewGuid().ToString();
                // Quantity is rounded to three places, midpoint away from zero, and the rounded
                // value goes into both the row and the payload: 2.0005 becomes 2.001.
                var quantity = decimal.Round(line.Quantity, 3, MidpointRounding.AwayFromZero);

                LocalWrite.Execute(connection, transaction, """
                    INSERT INTO quotation_items (uuid, quote_uuid, product_uuid, quantity, unit_price, shop_uuid,
                                             created_at, updated_at, sync_status, is_deleted)
                    VALUES ($uuid, $quote, $product, $qty, $price, $shop, $at, $at, 'pending', 0);
                    """,
                    ("$uuid", lineUuid), ("$quote", quoteUuid), ("$product", line.ProductUuid), ("$qty", (double)quantity),
                    ("$price", (double)line.UnitPrice), ("$shop", draft.ShopUuid), ("$at", now));

                // Each line record is queued right after its own insert, and after the header
                // record, so parent comes before child in the queue.
                var itemPayload = LocalWrite.Record(ItemEntity, lineUuid, draft.ShopUuid, now, now, false);
                itemPayload["quoteUuid"] = quoteUuid;
                itemPayload["productUuid"] = line.ProductUuid;
                itemPayload["quantity"] = quantity;
                itemPayload["unitPrice"] = line.UnitPrice;
                LocalWrite.Enqueue(connection, transaction, ItemEntity, draft.ShopUuid, itemPayload);
            }

            transaction.Commit();
            return Task.FromResult(new QuoteResult(true, quoteUuid, null));
        }
        catch (SqliteException exception)
        {
            // Only SqliteException is caught here. Any other exception propagates, and disposing
            // the uncommitted transaction discards its writes.
            transaction.Rollback();
            return Task.FromResult(QuoteResult.Failed("The quotation could not be saved: " + exception.Message));
        }
    }

    /// <summary>
    /// Changes an open quote's status to the value given and queues the change. Missing, deleted or
    /// already answered quotes are refused. On those early returns the transaction is never
    /// committed and is discarded when disposed. The status string is passed to Update as it
    /// stands.
    /// </summary>
    public Task<QuoteResult> SetStatusAsync(
        string shopUuid, string quoteUuid, string status, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        var current = Current(connection, transaction, shopUuid, quoteUuid);
        if (current is null)
        {
            return Task.FromResult(QuoteResult.Failed("That quotation is no longer here."));
        }

        if (!QuoteStatuses.IsOpen(current.Value.Status))
        {
            return Task.FromResult(QuoteResult.Failed("This quotation has already been answered."));
        }

        Update(connection, transaction, shopUuid, quoteUuid, current.Value.CreatedAt, status);
        transaction.Commit();
        return Task.FromResult(new QuoteResult(true, quoteUuid, null));
    }

    /// <summary>
    /// Soft-deletes a quote and its lines, queuing a tombstone for each. Only the status 'accepted'
    /// blocks deletion, so a draft, sent, expired or any other quote can be deleted.
    /// </summary>
    public Task<QuoteResult> DeleteAsync(string shopUuid, string quoteUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        var current = Current(connection, transaction, shopUuid, quoteUuid);
        if (current is null)
        {
            return Task.FromResult(QuoteResult.Failed("That quotation is no longer here."));
        }

        // An accepted quotation stays as a record of what was agreed.
        if (current.Value.Status == "accepted")
        {
            return Task.FromResult(QuoteResult.Failed("An accepted quotation cannot be deleted."));
        }

        var now = LocalWrite.Iso(_clock.Now);

        LocalWrite.Execute(connection, transaction, """
            UPDATE quotations SET is_deleted = 1, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;
            """, ("$at", now), ("$uuid", quoteUuid));
        // The header tombstone is queued before the line tombstones that RetireLines adds below.
        // Record receives the stored created_at.
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid,
            LocalWrite.Record(Entity, quoteUuid, shopUuid, current.Value.CreatedAt, now, true));

        RetireLines(connection, transaction, shopUuid, quoteUuid, now);
        transaction.Commit();
        return Task.FromResult(new QuoteResult(true, quoteUuid, null));
    }

    /// <summary>
    /// Marks every live draft or sent quote whose valid_until is before today as 'expired', and
    /// returns how many changed. A null status counts as draft. A quote valid until today stays
    /// open and lapses from the next day.
    /// </summary>
    public Task<int> ExpireLapsedAsync(string shopUuid, DateOnly today, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        var lapsed = new List<(string Uuid, string CreatedAt)>();
        using (var read = connection.CreateCommand())
        {
            read.Transaction = transaction;
            // The query only narrows the rows to candidates. The date test against today happens
            // in C# on each row read.
            read.CommandText = """
                SELECT uuid, created_at, valid_until FROM quotations
                WHERE shop_uuid = $shop AND is_deleted = 0 AND valid_until IS NOT NULL
                  AND COALESCE(quote_status, 'draft') IN ('draft', 'sent');
                """;
            read.Parameters.AddWithValue("$shop", shopUuid);
            using var reader = read.ExecuteReader();
            while (reader.Read())
            {
                if (SqliteExpenses.ToDate(reader.GetString(2)) < today)
                {
                    lapsed.Add((reader.GetString(0), reader.GetString(1)));
                }
            }
        }

        // The updates start only after the reader is disposed. They share one transaction, so
        // either every lapsed quote expires or none does.
        foreach (var (uuid, createdAt) in lapsed)
        {
            Update(connection, transaction, shopUuid, uuid, createdAt, "expired");
        }

        transaction.Commit();
        return Task.FromResult(lapsed.Count);
    }

    /// <summary>
    /// Sets the status, marks the row pending and queues a header record with quoteStatus added to
    /// Record's base fields. Callers pass the stored created_at so the record keeps the original
    /// creation time. The clock is read on every call, so the records in one expiry batch can carry
    /// slightly different times.
    /// </summary>
    private void Update(
        SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string uuid, string createdAt, string status)
    {
        var now = LocalWrite.Iso(_clock.Now);
        LocalWrite.Execute(connection, transaction, """
            UPDATE quotations SET quote_status = $status, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;
            """, ("$status", status), ("$at", now), ("$uuid", uuid));

        var payload = LocalWrite.Record(Entity, uuid, shopUuid, createdAt, now, false);
        payload["quoteStatus"] = status;
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, payload);
    }

    /// <summary>
    /// Collects the live lines first, then soft-deletes each one and queues a tombstone carrying
    /// the line's own created_at and the caller's timestamp. A quote with no live lines leaves
    /// nothing to do.
    /// </summary>
    private static void RetireLines(
        SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string quoteUuid, string at)
    {
        var lines = new List<(string Uuid, string CreatedAt)>();
        using (var read = connection.CreateCommand())
        {
            read.Transaction = transaction;
            read.CommandText = "SELECT uuid, created_at FROM quotation_items WHERE quote_uuid = $quote AND is_deleted = 0;";
            read.Parameters.AddWithValue("$quote", quoteUuid);
            using var reader = read.ExecuteReader();
            while (reader.Read())
            {
                lines.Add((reader.GetString(0), reader.GetString(1)));
            }
        }

        foreach (var (uuid, createdAt) in lines)
        {
            LocalWrite.Execute(connection, transaction, """
                UPDATE quotation_items SET is_deleted = 1, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;
                """, ("$at", at), ("$uuid", uuid));
            LocalWrite.Enqueue(connection, transaction, ItemEntity, shopUuid,
                LocalWrite.Record(ItemEntity, uuid, shopUuid, createdAt, at, true));
        }
    }

    /// <summary>
    /// Returns created_at and the status, with a null stored status read as 'draft', for a live
    /// quote in the given shop. It returns null when the quote is missing, deleted or held by
    /// another shop.
    /// </summary>
    private static (string CreatedAt, string Status)? Current(
        SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string uuid)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = """
            SELECT created_at, COALESCE(quote_status, 'draft') FROM quotations WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;
            """;
        command.Parameters.AddWithValue("$uuid", uuid);
        command.Parameters.AddWithValue("$shop", shopUuid);

        using var reader = command.ExecuteReader();
        return reader.Read() ? (reader.GetString(0), reader.GetString(1)) : null;
    }

    /// <summary>A readable quotation number stamped from the local clock.</summary>
    private string NewReference() => "QUO-" + _clock.Now.ToLocalTime().ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture);

    /// <summary>
    /// Rounds to cents, midpoint away from zero: 3.14159 becomes 3.14.
    /// </summary>
    private static decimal Money(double value) => decimal.Round((decimal)value, 2, MidpointRounding.AwayFromZero);

    /// <summary>
    /// A stored timestamp that carries no offset is read as UTC.
    /// </summary>
    private static DateTimeOffset Parse(string value) => DateTimeOffset.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
}
