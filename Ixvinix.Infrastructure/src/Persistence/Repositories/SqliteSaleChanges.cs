/*
 * Applies changes to a sale already recorded in the local SQLite store: cancelling, deleting,
 * moving its date and replacing its contents. It also reads when a shop was created. Each change
 * opens a connection and a transaction, loads the live sale through Read, adjusts stock through
 * StockLedger for tracked products, and updates the sales row with sync_status 'pending'. It then
 * queues a JSON record through LocalWrite.Enqueue and commits only as the last step. A failure
 * found after the transaction starts returns without committing, so disposing the transaction
 * discards any writes. Deleting and replacing also soft-delete the sale's child rows through
 * RemoveChildren.
 */
using System.Globalization;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Sales;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// All work runs synchronously on the calling thread; the returned tasks are already completed.
/// </summary>
public sealed class SqliteSaleChanges : ISaleChanges
{
    /// <summary>
    /// Serves as both the record type and the queue name for sale rows, so the two always match.
    /// </summary>
    private const string Sales = "Sales";
    private readonly ISqliteConnectionFactory _connectionFactory;
    /// <summary>
    /// Every stored timestamp comes from here; MoveDateAsync reads Now again to cap the new date.
    /// </summary>
    private readonly IClock _clock;

    public SqliteSaleChanges(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    /// <summary>
    /// Checks run in this order: reason length and fee sign before any database work, then whether
    /// the sale exists, whether it is completed, and whether the fee fits within the total.
    /// </summary>
    public Task<SaleChangeResult> CancelAsync(
        string shopUuid,
        string saleUuid,
        bool resalable,
        string reason,
        decimal fee,
        CancellationToken cancellationToken = default)
    {
        // The note may come back null, so the length rule only applies when there is a note.
        string? note = LocalWrite.Blank(reason);
        if (note is not null && note.Length > 500)
        {
            return Done(SaleChangeResult.Failed("Keep the reason under 500 characters."));
        }

        // A fee of zero is allowed.
        if (fee < 0)
        {
            return Done(SaleChangeResult.Failed("The fee cannot be below zero."));
        }

        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();
        SaleRow? sale = Read(connection, transaction, shopUuid, saleUuid);
        if (sale is null)
        {
            return Done(SaleChangeResult.Failed("That sale is no longer here."));
        }

        if (sale.Status != "completed")
        {
            return Done(SaleChangeResult.Failed("That sale is already cancelled."));
        }

        // The fee is compared before rounding, so a fee of 10.004 on a 10.00 sale is rejected even
        // though it would round to 10.00.
        if (fee > sale.Total)
        {
            return Done(SaleChangeResult.Failed("The fee cannot be more than the sale."));
        }

        // This one timestamp is shared by the stock moves, the row update and the queued record,
        // so they all agree.
        string at = LocalWrite.Iso(_clock.Now);
        // A sale with either cancelled status can no longer be cancelled, edited, or have its
        // goods returned on delete.
        string next = resalable ? "cancelled_resalable" : "cancelled_unresalable";

        // Goods are back on the shelf only when the till said they were usable.
        if (resalable)
        {
            // Each live line moves separately, so a product on two lines produces two moves.
            // Products that are not tracked are skipped. A positive quantity here puts goods back,
            // the same sign ReplaceAsync uses when a sale shrinks.
            foreach ((string product, decimal quantity) in Lines(connection, transaction, saleUuid)
                         .Where(line => StockRules.IsTracked(
                             connection, transaction, line.product, shopUuid)))
            {
                StockLedger.Move(
                    connection, transaction, shopUuid, saleUuid, product,
                    quantity, "saleDeletion", at);
            }
        }

        // AwayFromZero turns 2.345 into 2.35, where the default to-even rounding would give 2.34.
        decimal roundedFee = Math.Round(fee, 2, MidpointRounding.AwayFromZero);

        // The row stores the fee as a double, while the queued record keeps the rounded decimal.
        LocalWrite.Execute(connection, transaction, """
            UPDATE sales SET sale_status = $status, cancel_reason = $reason, cancel_fee = $fee,
                 updated_at = $at, sync_status = 'pending'
            WHERE uuid = $uuid AND shop_uuid = $shop;
            """,
            ("$status", next),
            ("$reason", note),
            ("$fee", (double)roundedFee),
            ("$at", at),
            ("$uuid", saleUuid),
            ("$shop", shopUuid));

        JsonObject record = LocalWrite.Record(Sales, saleUuid, shopUuid, sale.CreatedAt, at);
        record["saleStatus"] = next;
        record["cancelReason"] = note;
        record["cancelFee"] = roundedFee;
        // Queuing inside the same transaction means the row change and its sync entry commit
        // together or not at all.
        LocalWrite.Enqueue(connection, transaction, Sales, shopUuid, record);

        transaction.Commit();
        return Done(SaleChangeResult.Ok());
    }

    /// <summary>
    /// Works on any sale that is not already deleted, whether completed or cancelled.
    /// </summary>
    public Task<SaleChangeResult> DeleteAsync(
        string shopUuid,
        string saleUuid,
        CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();
        SaleRow? sale = Read(connection, transaction, shopUuid, saleUuid);
        if (sale is null)
        {
            return Done(SaleChangeResult.Failed("That sale is no longer here."));
        }

        string at = LocalWrite.Iso(_clock.Now);

        // Undoing a sale puts its goods back — but only a sale that actually
        // took them off the shelf.
        if (sale.Status == "completed")
        {
            // Goods are not returned for a cancelled sale: cancelling already put them back if
            // they were resalable, and they stay off the shelf otherwise.
            foreach ((string product, decimal quantity) in Lines(connection, transaction, saleUuid)
                         .Where(line => StockRules.IsTracked(
                             connection, transaction, line.product, shopUuid)))
            {
                StockLedger.Move(
                    connection, transaction, shopUuid, saleUuid, product,
                    quantity, "saleDeletion", at);
            }
        }

        // This runs after the stock moves because Lines only reads items that are not deleted.
        // Running it first would leave no goods to return.
        RemoveChildren(connection, transaction, shopUuid, saleUuid, at);

        LocalWrite.Execute(connection, transaction, """
            UPDATE sales SET is_deleted = 1, updated_at = $at, sync_status = 'pending'
            WHERE uuid = $uuid AND shop_uuid = $shop;
            """,
            ("$at", at),
            ("$uuid", saleUuid),
            ("$shop", shopUuid));

        // The tombstone keeps the sale's original created stamp.
        LocalWrite.Enqueue(
            connection, transaction, Sales, shopUuid,
            LocalWrite.Record(Sales, saleUuid, shopUuid, sale.CreatedAt, at, deleted: true));

        transaction.Commit();
        return Done(SaleChangeResult.Ok());
    }

    /// <summary>
    /// Moves the sale to another day but keeps its local time of day. A sale made at 14:30 and
    /// moved to an earlier day stays at 14:30 on that day.
    /// </summary>
    public Task<SaleChangeResult> MoveDateAsync(
        string shopUuid,
        string saleUuid,
        DateOnly day,
        CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();
        SaleRow? sale = Read(connection, transaction, shopUuid, saleUuid);
        if (sale is null)
        {
            return Done(SaleChangeResult.Failed("That sale is no longer here."));
        }

        // A stored stamp without an offset is read as UTC, then converted to the machine's local
        // zone before its time of day is taken.
        DateTimeOffset stamp = DateTimeOffset
            .Parse(sale.CreatedAt, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal)
            .ToLocalTime();
        DateTime local = day.ToDateTime(TimeOnly.FromTimeSpan(stamp.TimeOfDay), DateTimeKind.Local);
        // The offset comes from the machine's local zone for the target day, so a day across a
        // daylight-saving change gets that day's offset.
        DateTimeOffset moved = new(local);

        // No receipt is stamped for the future.
        if (moved > _clock.Now)
        {
            // Moving a sale to today with a time of day still ahead gives it the current moment
            // instead.
            moved = _clock.Now;
        }

        string created = LocalWrite.Iso(moved);
        // If the formatted stamps match, nothing is written and the transaction is dropped without
        // committing.
        if (created == LocalWrite.Iso(stamp))
        {
            return Done(SaleChangeResult.Ok());
        }

        string at = LocalWrite.Iso(_clock.Now);
        LocalWrite.Execute(connection, transaction, """
            UPDATE sales SET created_at = $created, updated_at = $at, sync_status = 'pending'
            WHERE uuid = $uuid AND shop_uuid = $shop;
            """,
            ("$created", created),
            ("$at", at),
            ("$uuid", saleUuid),
            ("$shop", shopUuid));

        // The record carries the new created stamp, so the receiving side learns of the move.
        LocalWrite.Enqueue(
            connection, transaction, Sales, shopUuid,
            LocalWrite.Record(Sales, saleUuid, shopUuid, created, at));

        transaction.Commit();
        return Done(SaleChangeResult.Ok());
    }

    /// <summary>
    /// This is the only change method that catches SqliteException and rolls back; the others let
    /// database errors escape.
    /// </summary>
    public Task<SaleChangeResult> ReplaceAsync(SaleToWrite sale, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(sale);

        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();

        try
        {
            SaleRow? existing = Read(connection, transaction, sale.ShopUuid, sale.Uuid);
            if (existing is null)
            {
                return Done(SaleChangeResult.Failed("That sale is no longer here."));
            }

            // Only completed sales can be edited. This is why the record below can set saleStatus
            // to completed outright.
            if (existing.Status != "completed")
            {
                return Done(SaleChangeResult.Failed("A cancelled sale cannot be edited."));
            }

            string at = LocalWrite.Iso(_clock.Now);

            // Only what actually changed moves, per product. Walking product by
            // product is what makes a quantity of "3" over 1 and 2 stand for
            // nothing.
            Dictionary<string, decimal> before = Lines(connection, transaction, sale.Uuid)
                .GroupBy(line => line.product)
                .ToDictionary(group => group.Key, group => group.Sum(line => line.quantity));

            // Quantities are summed per product on both sides. If a sale held 5 of A and now holds
            // 3, the change is +2 and two go back to stock. A product that only appears in the new
            // lines, with 4, gives −4 and four are taken.
            Dictionary<string, decimal> after = sale.Lines
                .GroupBy(line => line.ProductUuid)
                .ToDictionary(group => group.Key, group => group.Sum(line => line.Pricing.Quantity));

            // The union catches products that were removed completely as well as ones that were
            // newly added.
            foreach (string product in before.Keys.Union(after.Keys))
            {
                decimal change = before.GetValueOrDefault(product) - after.GetValueOrDefault(product);
                // A zero change or an untracked product writes nothing to the ledger.
                if (change == 0 || !StockRules.IsTracked(connection, transaction, product, sale.ShopUuid))
                {
                    continue;
                }

                StockLedger.Move(
                    connection, transaction, sale.ShopUuid, sale.Uuid, product,
                    change, "updateSale", at);
            }

            // All current children are tombstoned first. The writers below then store the edited
            // lines, payments and taxes. In the reverse order, RemoveChildren would also delete
            // the rows just written.
            RemoveChildren(connection, transaction, sale.ShopUuid, sale.Uuid, at);

            // The original day and number are kept: an edit does not move a
            // sale to a new page of the book, nor issue a new number.
            LocalWrite.Execute(connection, transaction, """
                UPDATE sales SET total_amount = $total, discount_amount = $discount, discount_type = $discountType,
                     amount_paid = $paid, amount_due = $due, payment_status = $status,
                     payment_method = $method, tax_amount = $tax, tax_uuid = $taxUuid, customer_uuid = $customer,
                     updated_at = $at, sync_status = 'pending'
                WHERE uuid = $uuid AND shop_uuid = $shop;
                """,
                ("$total", (double)sale.PayableTotal),
                ("$discount", (double)sale.Totals.DiscountAmount),
                ("$discountType", sale.DiscountType?.ToString().ToLowerInvariant()),
                ("$paid", (double)sale.AmountPaid),
                ("$due", (double)sale.AmountDue),
                ("$status", sale.PaymentStatus),
                ("$method", sale.PrimaryMethodName),
                ("$tax", (double)sale.Totals.TaxAmount),
                ("$taxUuid", SqliteSaleWriter.FirstTaxUuid(sale)),
                ("$customer", LocalWrite.Blank(sale.CustomerUuid)),
                ("$at", at),
                ("$uuid", sale.Uuid),
                ("$shop", sale.ShopUuid));

            // The name and created stamp come from the stored row, not from the edit.
            JsonObject record = LocalWrite.Record(Sales, sale.Uuid, sale.ShopUuid, existing.CreatedAt, at);
            record["saleName"] = existing.Name;
            record["totalAmount"] = sale.PayableTotal;
            record["discountAmount"] = sale.Totals.DiscountAmount;
            record["discountType"] = sale.DiscountType?.ToString().ToLowerInvariant();
            record["amountPaid"] = sale.AmountPaid;
            record["amountDue"] = sale.AmountDue;
            record["paymentStatus"] = sale.PaymentStatus;
            record["paymentMethod"] = sale.PrimaryMethodName;
            record["saleStatus"] = "completed";
            record["taxAmount"] = sale.Totals.TaxAmount;
            // Only the first tax's uuid is kept and sent; with no taxes it is null.
            record["taxUuid"] = SqliteSaleWriter.FirstTaxUuid(sale);
            record["customerUuid"] = LocalWrite.Blank(sale.CustomerUuid);
            LocalWrite.Enqueue(connection, transaction, Sales, sale.ShopUuid, record);

            SqliteSaleWriter.WriteItems(connection, transaction, sale, at);
            SqliteSaleWriter.WritePayments(connection, transaction, sale, at);
            SqliteSaleWriter.WriteTaxes(connection, transaction, sale, at);

            transaction.Commit();
            return Done(SaleChangeResult.Ok());
        }
        catch (SqliteException failure)
        {
            // The explicit rollback undoes the stock moves, tombstones and queue entries already
            // written in this attempt.
            transaction.Rollback();
            return Done(SaleChangeResult.Failed(
                "The sale could not be saved and nothing was changed: " + failure.Message));
        }
    }

    /// <summary>
    /// Returns null when the shop row is missing, when the value is not text, or when it cannot be
    /// parsed. Text without an offset is read as UTC.
    /// </summary>
    public Task<DateTimeOffset?> ShopCreatedAsync(
        string shopUuid,
        CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        command.CommandText = "SELECT created_at FROM shops WHERE uuid = $shop;";
        command.Parameters.AddWithValue("$shop", shopUuid);
        // A non-text or NULL value becomes null here, not an exception.
        string? text = command.ExecuteScalar() as string;
        return Task.FromResult(text is not null
            && DateTimeOffset.TryParse(
                text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out DateTimeOffset stamp)
                ? (DateTimeOffset?)stamp
                : null);
    }

    private static Task<SaleChangeResult> Done(SaleChangeResult result) =>
        Task.FromResult(result);

    /// <summary>The sale as it stands, or null when it is gone.</summary>
    private static SaleRow? Read(
        SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string saleUuid)
    {
        using SqliteCommand command = connection.CreateCommand();
        // Microsoft.Data.Sqlite requires a command to join the connection's open transaction,
        // otherwise it throws.
        command.Transaction = transaction;
        // Filtering on is_deleted makes a soft-deleted sale read as gone, which callers report as
        // no longer here.
        command.CommandText = """
            SELECT sale_name, sale_status, created_at, total_amount FROM sales
            WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;
            """;
        command.Parameters.AddWithValue("$uuid", saleUuid);
        command.Parameters.AddWithValue("$shop", shopUuid);
        using SqliteDataReader reader = command.ExecuteReader();
        // The total is read as a double and converted to decimal for comparing with the fee.
        return reader.Read()
            ? new(reader.GetString(0), reader.GetString(1), reader.GetString(2), (decimal)reader.GetDouble(3))
            : null;
    }

    /// <summary>The lines a sale holds now, as product and quantity.</summary>
    private static List<(string product, decimal quantity)> Lines(
        SqliteConnection connection, SqliteTransaction transaction, string saleUuid)
    {
        using SqliteCommand command = connection.CreateCommand();
        command.Transaction = transaction;
        // Lines without a product are left out, so they never affect stock.
        command.CommandText = """
            SELECT product_uuid, quantity FROM sale_items
            WHERE sale_uuid = $sale AND is_deleted = 0 AND product_uuid IS NOT NULL;
            """;
        command.Parameters.AddWithValue("$sale", saleUuid);
        using SqliteDataReader reader = command.ExecuteReader();
        // Duplicate products stay as separate entries; callers decide whether to group them.
        List<(string product, decimal quantity)> lines = [];
        while (reader.Read())
        {
            lines.Add((reader.GetString(0), (decimal)reader.GetDouble(1)));
        }

        return lines;
    }

    /// <summary>
    /// Marks the lines, payments and taxes of a sale deleted and queues a
    /// tombstone for each — a child that is not queued is never told the
    /// parent went.
    /// </summary>
    private static void RemoveChildren(
        SqliteConnection connection, SqliteTransaction transaction,
        string shopUuid, string saleUuid, string at)
    {
        (string table, string type)[] families =
        [
            ("sale_items", "SaleItems"),
            ("sale_payments", "SalePayments"),
            ("sale_taxes", "SaleTaxes"),
        ];

        // Items, payments and taxes are each handled the same way: list the live rows, then
        // tombstone each one.
        foreach ((string table, string type) in families)
        {
            // Every child is read into memory before any update, so the reader is closed before
            // writes run on the same connection.
            List<(string uuid, string createdAt)> children = [];
            using (SqliteCommand list = connection.CreateCommand())
            {
                list.Transaction = transaction;
                // The table name is joined into the SQL text, but it only ever comes from the
                // fixed list above.
                list.CommandText = "SELECT uuid, created_at FROM " + table
                    + " WHERE sale_uuid = $sale AND is_deleted = 0;";
                list.Parameters.AddWithValue("$sale", saleUuid);
                using SqliteDataReader reader = list.ExecuteReader();
                while (reader.Read())
                {
                    children.Add((reader.GetString(0), reader.GetString(1)));
                }
            }

            foreach ((string uuid, string createdAt) in children)
            {
                // Each child is updated by its own uuid, so only rows listed for this sale are
                // touched.
                LocalWrite.Execute(connection, transaction,
                    "UPDATE " + table + " SET is_deleted = 1, updated_at = $at, sync_status = 'pending'" +
                    " WHERE uuid = $uuid;",
                    ("$at", at), ("$uuid", uuid));

                JsonObject record = LocalWrite.Record(type, uuid, shopUuid, createdAt, at, deleted: true);
                // The tombstone names its parent sale, so the receiving side can tie the deletion
                // to the sale.
                record["saleUuid"] = saleUuid;
                LocalWrite.Enqueue(connection, transaction, type, shopUuid, record);
            }
        }
    }

    /// <summary>A sale as it stands now, ready to stamp an edited one with.</summary>
    private sealed record SaleRow(string Name, string Status, string CreatedAt, decimal Total);
}
