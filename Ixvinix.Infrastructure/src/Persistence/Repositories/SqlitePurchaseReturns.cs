/*
 * Records, edits, cancels and reads supplier returns in the local SQLite store. Each write opens
 * one transaction that holds the header row, its per-product item rows, a sync queue entry for
 * each row written, and the stock movements, so an SQLite failure rolls all of them back together.
 * Group first folds request lines into one entry per product. Refuse checks those entries against
 * what the linked purchase still has outstanding, and SupplierOf decides which supplier the return
 * is booked to. Editing compares the stored lines from Items with the new ones product by product,
 * so only changed lines are rewritten and only the differences move stock.
 */
using System.Globalization;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.PurchaseReturns;
using Ixvinix.Application.Returns;
using Ixvinix.Domain.Sales;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Goods sent back to a supplier, local first: the <c>purchase_returns</c> row and its
/// <c>purchase_return_items</c>, each queued for sync in the same transaction, with the goods
/// taken off the shelf through the <see cref="StockLedger"/> (and put back when a return is
/// cancelled).
/// </summary>
public sealed class SqlitePurchaseReturns : IPurchaseReturns
{
    /// <summary>
    /// Sync entity name for header records; item rows are queued under ItemEntity instead.
    /// </summary>
    private const string Entity = "PurchaseReturns";
    private const string ItemEntity = "PurchaseReturnItems";
    /// <summary>
    /// Longest cancel reason CancelAsync accepts, measured after LocalWrite.Blank has processed the
    /// text.
    /// </summary>
    private const int MaxReason = 500;

    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IClock _clock;

    public SqlitePurchaseReturns(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<PurchaseReturnEntry>> ListAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        // Read-only, so no transaction is opened; the work is synchronous and the task is already
        // completed when returned.
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // Lists only live returns of the shop, newest first; rowid breaks ties between equal times
        // so the order stays stable. Item count and quantity come from live item rows only.
        // Because the supplier and purchase joins are LEFT joins, a return whose supplier or
        // purchase row is gone still appears, with a null name. A missing refund, method or status
        // reads as 0, empty or 'completed'.
        command.CommandText = """
            SELECT r.uuid, r.created_at, s.name, p.purchase_name, COALESCE(r.total_refund, 0), COALESCE(r.payment_method, ''),
                   r.reason, COALESCE(r.return_status, 'completed'), r.cancel_reason, r.sync_status,
                   (SELECT COUNT(*) FROM purchase_return_items i WHERE i.return_uuid = r.uuid AND i.is_deleted = 0),
                   (SELECT COALESCE(SUM(i.quantity), 0) FROM purchase_return_items i WHERE i.return_uuid = r.uuid AND i.is_deleted = 0)
            FROM purchase_returns r
            LEFT JOIN suppliers s ON s.uuid = r.supplier_uuid
            LEFT JOIN purchases p ON p.uuid = r.purchase_uuid
            WHERE r.shop_uuid = $shop AND r.is_deleted = 0
            ORDER BY datetime(r.created_at) DESC, r.rowid DESC;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        using var reader = command.ExecuteReader();
        var entries = new List<PurchaseReturnEntry>();
        while (reader.Read())
        {
            // Stored times without an offset are read as UTC. Any sync status other than "synced"
            // counts as pending.
            entries.Add(new PurchaseReturnEntry
            {
                Uuid = reader.GetString(0),
                At = DateTimeOffset.Parse(reader.GetString(1), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal),
                SupplierName = reader.IsDBNull(2) ? null : reader.GetString(2),
                PurchaseName = reader.IsDBNull(3) ? null : reader.GetString(3),
                TotalRefund = (decimal)reader.GetDouble(4),
                PaymentMethod = reader.GetString(5),
                Reason = reader.IsDBNull(6) ? null : reader.GetString(6),
                Status = reader.GetString(7),
                CancelReason = reader.IsDBNull(8) ? null : reader.GetString(8),
                IsPending = reader.GetString(9) != "synced",
                ItemCount = reader.GetInt32(10),
                ItemQuantity = (decimal)reader.GetDouble(11),
            });
        }

        return Task.FromResult<IReadOnlyList<PurchaseReturnEntry>>(entries);
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<ReturnablePurchase>> PurchasesAsync(string shopUuid, string? supplierUuid,
        CancellationToken cancellationToken = default)
    {
        // Opens no transaction; PurchasesAsync only reads.
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // What went back is counted from live returns only: a cancelled return gave its room back.
        command.CommandText = """
            SELECT p.uuid, COALESCE(p.purchase_name, ''), p.created_at, COALESCE(p.total_amount, 0),
                   (SELECT COALESCE(SUM(r.total_refund), 0) FROM purchase_returns r
                     WHERE r.purchase_uuid = p.uuid AND r.is_deleted = 0 AND COALESCE(r.return_status, 'completed') <> 'cancelled')
            FROM purchases p
            WHERE p.shop_uuid = $shop AND p.is_deleted = 0 AND COALESCE(p.purchase_status, 'completed') = 'completed'
              AND ($supplier IS NULL OR p.supplier_uuid = $supplier)
              AND (SELECT COALESCE(SUM(i.quantity), 0) FROM purchase_items i WHERE i.purchase_uuid = p.uuid AND i.is_deleted = 0)
                > (SELECT COALESCE(SUM(ri.quantity), 0) FROM purchase_return_items ri
                     JOIN purchase_returns r ON r.uuid = ri.return_uuid
                    WHERE r.purchase_uuid = p.uuid AND ri.is_deleted = 0 AND r.is_deleted = 0
                      AND COALESCE(r.return_status, 'completed') <> 'cancelled')
            ORDER BY datetime(p.created_at) DESC, p.rowid DESC;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        // A supplier that Blank turns to null is bound as DBNull, so "$supplier IS NULL" holds and
        // purchases from every supplier are listed.
        command.Parameters.AddWithValue("$supplier", (object?)LocalWrite.Blank(supplierUuid) ?? DBNull.Value);
        using var reader = command.ExecuteReader();
        var purchases = new List<ReturnablePurchase>();
        while (reader.Read())
        {
            // The last value is the refund already given on the purchase's live returns; the one
            // before it is the purchase total.
            purchases.Add(new ReturnablePurchase(
                reader.GetString(0), reader.GetString(1),
                DateTimeOffset.Parse(reader.GetString(2), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal),
                (decimal)reader.GetDouble(3), (decimal)reader.GetDouble(4)));
        }

        return Task.FromResult<IReadOnlyList<ReturnablePurchase>>(purchases);
    }

    /// <inheritdoc />
    public Task<ReturnResult> RecordAsync(PurchaseReturnRequest request, CancellationToken cancellationToken = default)
    {
        // RecordAsync: a null request throws before a connection is opened; every other problem
        // comes back as a failed ReturnResult.
        ArgumentNullException.ThrowIfNull(request);

        // A single clock read supplies both the return number's time and the stored created_at and
        // updated_at.
        var now = _clock.Now;
        var at = LocalWrite.Iso(now);
        var uuid = Guid.NewGuid().ToString();
        // The refund comes from the raw request lines, not the grouped ones. A given TotalRefund
        // of 12 wins even if the lines sum to 12.40. Without one, 3 × 1.335 = 4.005 rounds away
        // from zero to 4.01.
        var refund = Refund(request);

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        try
        {
            // Refuse runs inside the transaction, so it reads the same data the insert builds on.
            // A refusal returns before anything is written, and the transaction is disposed
            // without being committed.
            if (Refuse(connection, transaction, request, null) is { } problem)
            {
                return Task.FromResult(ReturnResult.Failed(problem));
            }

            var supplier = SupplierOf(connection, transaction, request);
            // The return number is built from the shop's name, or an empty string when the shop
            // has none, together with the same now.
            var name = ReturnNumber.ForPurchase(LocalWrite.ShopName(connection, transaction, request.ShopUuid) ?? string.Empty, now);
            // A new return always starts as 'completed' and 'pending', with created_at equal to
            // updated_at.
            LocalWrite.Execute(connection, transaction, """
                INSERT INTO purchase_returns (uuid, return_name, supplier_uuid, purchase_uuid, total_refund, payment_method,
                                              reason, return_status, shop_uuid, created_at, updated_at, sync_status, is_deleted)
                VALUES ($uuid, $name, $supplier, $purchase, $refund, $method, $reason, 'completed', $shop, $at, $at, 'pending', 0);
                """,
                ("$uuid", uuid), ("$name", name), ("$supplier", supplier), ("$purchase", LocalWrite.Blank(request.PurchaseUuid)),
                ("$refund", (double)refund), ("$method", request.PaymentMethodName.Trim()), ("$reason", LocalWrite.Blank(request.Reason)),
                ("$shop", request.ShopUuid), ("$at", at));

            // The sync record repeats the inserted values under camelCase keys. It is enqueued in
            // the same transaction, so the row and its queue entry are committed together or not
            // at all.
            var record = LocalWrite.Record(Entity, uuid, request.ShopUuid, at, at);
            record["returnName"] = name;
            record["supplierUuid"] = supplier;
            record["purchaseUuid"] = LocalWrite.Blank(request.PurchaseUuid);
            record["totalRefund"] = refund;
            record["paymentMethod"] = request.PaymentMethodName.Trim();
            record["reason"] = LocalWrite.Blank(request.Reason);
            record["returnStatus"] = "completed";
            LocalWrite.Enqueue(connection, transaction, Entity, request.ShopUuid, record);

            // Grouping means a product entered twice becomes one item row and one stock move. For
            // example, 2 and 1.5 of a product become 3.5, at the cost of the last of those lines.
            foreach (var (product, (quantity, cost)) in Group(request.Lines))
            {
                WriteItem(connection, transaction, request.ShopUuid, uuid, Guid.NewGuid().ToString(), product, quantity, cost, at, at);
                // The goods leave the shelf with the return.
                Move(connection, transaction, request.ShopUuid, uuid, product, -quantity, AdjustmentTypes.CreatePurchaseReturn, at);
            }

            // On success the result carries the new uuid and the rounded refund.
            transaction.Commit();
            return Task.FromResult(new ReturnResult(true, uuid, null, refund));
        }
        catch (SqliteException failure)
        {
            // Only SqliteException is caught and rolled back here; any other exception leaves the
            // method.
            transaction.Rollback();
            return Task.FromResult(ReturnResult.Failed("The return could not be saved and nothing was recorded: " + failure.Message));
        }
    }

    /// <inheritdoc />
    public Task<ReturnResult> CancelAsync(string shopUuid, string uuid, string cancelReason,
        CancellationToken cancellationToken = default)
    {
        // All checks on the reason run before a connection is opened. A reason that Blank turns to
        // null is refused first, then one longer than MaxReason.
        var reason = LocalWrite.Blank(cancelReason);
        if (reason is null)
        {
            return Task.FromResult(ReturnResult.Failed("Say why the return is cancelled."));
        }

        if (reason.Length > MaxReason)
        {
            return Task.FromResult(ReturnResult.Failed($"Keep the reason under {MaxReason} characters."));
        }

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        // Header is read inside the transaction. A row that is absent, deleted or belongs to
        // another shop reads as gone.
        if (Header(connection, transaction, shopUuid, uuid) is not var (createdAt, status))
        {
            return Task.FromResult(ReturnResult.Failed("That return is no longer here."));
        }

        // Cancelling twice is refused, which keeps the goods from going back on the shelf a second
        // time.
        if (status == "cancelled")
        {
            return Task.FromResult(ReturnResult.Failed("That return is already cancelled."));
        }

        // All stock moves and the header update share this one timestamp.
        var at = LocalWrite.Iso(_clock.Now);
        // The goods the return took off the shelf go back on it.
        foreach (var (product, (quantity, _, _, _)) in Items(connection, transaction, uuid))
        {
            // The stored quantity goes back as a positive change. Untracked products are skipped
            // inside Move.
            Move(connection, transaction, shopUuid, uuid, product, quantity, AdjustmentTypes.CancelPurchaseReturn, at);
        }

        // Only the header changes. The item rows stay live and total_refund stays stored, which is
        // why cancelled returns must be filtered out by status wherever quantities or refunds are
        // summed.
        LocalWrite.Execute(connection, transaction, """
            UPDATE purchase_returns SET return_status = 'cancelled', cancel_reason = $reason, updated_at = $at, sync_status = 'pending'
            WHERE uuid = $uuid AND shop_uuid = $shop;
            """,
            ("$reason", reason), ("$at", at), ("$uuid", uuid), ("$shop", shopUuid));
        // The sync record keeps the return's original created_at and carries only the status and
        // reason beside what LocalWrite.Record supplies.
        var record = LocalWrite.Record(Entity, uuid, shopUuid, createdAt, at);
        record["returnStatus"] = "cancelled";
        record["cancelReason"] = reason;
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, record);
        transaction.Commit();

        // A cancellation reports a refund of 0, whatever the return refunded.
        return Task.FromResult(new ReturnResult(true, uuid, null, 0m));
    }

    /// <inheritdoc />
    public Task<PurchaseReturnDetail?> DetailAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default)
    {
        // DetailAsync: returns null when the return is absent, deleted or belongs to another shop.
        using var connection = _connectionFactory.Open();
        using var head = connection.CreateCommand();
        head.CommandText = """
            SELECT COALESCE(supplier_uuid, ''), COALESCE(purchase_uuid, ''), COALESCE(total_refund, 0), COALESCE(payment_method, ''),
                   reason, COALESCE(return_status, 'completed')
            FROM purchase_returns WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;
            """;
        head.Parameters.AddWithValue("$uuid", uuid);
        head.Parameters.AddWithValue("$shop", shopUuid);
        using var reader = head.ExecuteReader();
        if (!reader.Read())
        {
            return Task.FromResult<PurchaseReturnDetail?>(null);
        }

        // The lines command runs while the header reader is still open on the same connection; the
        // header values are read only after the lines are gathered.
        using var lines = connection.CreateCommand();
        // A deleted product still shows, under a fixed name, with a stock of 0. A deleted unit
        // gives an empty symbol and no decimals.
        lines.CommandText = """
            SELECT i.product_uuid, COALESCE(p.name, 'Product no longer here'), i.quantity, COALESCE(i.unit_cost, 0),
                   COALESCE(p.stock, 0), COALESCE(u.symbol, ''), COALESCE(u.decimal_allowed, 0)
            FROM purchase_return_items i
            LEFT JOIN products p ON p.uuid = i.product_uuid
            LEFT JOIN product_units u ON u.uuid = p.unit_uuid AND u.is_deleted = 0
            WHERE i.return_uuid = $uuid AND i.is_deleted = 0
            ORDER BY i.rowid;
            """;
        lines.Parameters.AddWithValue("$uuid", uuid);
        using var line = lines.ExecuteReader();
        var detailLines = new List<PurchaseReturnDetailLine>();
        while (line.Read())
        {
            // Each line carries the product's current stock, not its stock at the time of the
            // return, together with the unit symbol and whether decimals are allowed.
            detailLines.Add(new PurchaseReturnDetailLine(
                line.GetString(0), line.GetString(1), (decimal)line.GetDouble(2), (decimal)line.GetDouble(3),
                (decimal)line.GetDouble(4), line.GetString(5), line.GetInt64(6) != 0));
        }

        // A null refund, supplier, purchase or method reads as 0 or as an empty string, and the
        // status turns into a cancelled flag.
        return Task.FromResult<PurchaseReturnDetail?>(new PurchaseReturnDetail(
            uuid, reader.GetString(0), reader.GetString(1), (decimal)reader.GetDouble(2), reader.GetString(3),
            reader.IsDBNull(4) ? null : reader.GetString(4), reader.GetString(5) == "cancelled", detailLines));
    }

    /// <inheritdoc />
    public Task<ReturnResult> UpdateAsync(string uuid, PurchaseReturnRequest request,
        CancellationToken cancellationToken = default)
    {
        // UpdateAsync: the checks run in this order: the return exists, it is not cancelled, and
        // its lines fit the purchase. Each failure returns before anything is written.
        ArgumentNullException.ThrowIfNull(request);

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        try
        {
            if (Header(connection, transaction, request.ShopUuid, uuid) is not var (createdAt, status))
            {
                return Task.FromResult(ReturnResult.Failed("That return is no longer here."));
            }

            if (status == "cancelled")
            {
                return Task.FromResult(ReturnResult.Failed("A cancelled return can't be edited."));
            }

            // Passing this return's uuid leaves its own current lines out of the outstanding sum.
            // For example, with 10 bought, 4 on this return and 2 on another, up to 8 may now be
            // returned.
            if (Refuse(connection, transaction, request, uuid) is { } problem)
            {
                return Task.FromResult(ReturnResult.Failed(problem));
            }

            // The timestamp is taken only after the checks pass; the refund and supplier are then
            // worked out again, just as in RecordAsync.
            var at = LocalWrite.Iso(_clock.Now);
            var refund = Refund(request);
            var supplier = SupplierOf(connection, transaction, request);
            // return_name, created_at and return_status are left as they were.
            LocalWrite.Execute(connection, transaction, """
                UPDATE purchase_returns SET supplier_uuid = $supplier, purchase_uuid = $purchase, total_refund = $refund,
                       payment_method = $method, reason = $reason, updated_at = $at, sync_status = 'pending'
                WHERE uuid = $uuid AND shop_uuid = $shop;
                """,
                ("$supplier", supplier), ("$purchase", LocalWrite.Blank(request.PurchaseUuid)), ("$refund", (double)refund),
                ("$method", request.PaymentMethodName.Trim()), ("$reason", LocalWrite.Blank(request.Reason)),
                ("$at", at), ("$uuid", uuid), ("$shop", request.ShopUuid));
            var record = LocalWrite.Record(Entity, uuid, request.ShopUuid, createdAt, at);
            record["supplierUuid"] = supplier;
            record["purchaseUuid"] = LocalWrite.Blank(request.PurchaseUuid);
            record["totalRefund"] = refund;
            record["paymentMethod"] = request.PaymentMethodName.Trim();
            record["reason"] = LocalWrite.Blank(request.Reason);
            LocalWrite.Enqueue(connection, transaction, Entity, request.ShopUuid, record);

            // Lines are matched by product: a kept one is rewritten in place, a dropped one
            // tombstoned, a new one added; the shelf moves by what each product's return changed.
            var before = Items(connection, transaction, uuid);
            // Items gives the stored lines per product, and Group gives the new ones. Looping over
            // the union of both visits every product that was added, kept or dropped.
            var after = Group(request.Lines);
            foreach (var product in before.Keys.Union(after.Keys))
            {
                // A product missing from either dictionary yields a default entry: quantity 0,
                // cost 0 and null uuids. The branches below rely on those defaults.
                var was = before.GetValueOrDefault(product);
                var (quantity, cost) = after.GetValueOrDefault(product);
                // A null item uuid means there was no stored row for this product, so a new row is
                // added under a fresh uuid.
                if (was.ItemUuid is null)
                {
                    WriteItem(connection, transaction, request.ShopUuid, uuid, Guid.NewGuid().ToString(), product, quantity, cost, at, at);
                }
                else if (!after.ContainsKey(product))
                {
                    // The row is marked deleted rather than removed, and a deleted record is
                    // queued so that other copies drop it too.
                    LocalWrite.Execute(connection, transaction,
                        "UPDATE purchase_return_items SET is_deleted = 1, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;",
                        ("$at", at), ("$uuid", was.ItemUuid));
                    // The tombstone keeps the row's original created_at and names the return it
                    // belonged to.
                    var tombstone = LocalWrite.Record(ItemEntity, was.ItemUuid, request.ShopUuid, was.CreatedAt!, at, deleted: true);
                    tombstone["returnUuid"] = uuid;
                    LocalWrite.Enqueue(connection, transaction, ItemEntity, request.ShopUuid, tombstone);
                }
                else if (was.Quantity != quantity || was.UnitCost != cost)
                {
                    // A kept line is rewritten under its own uuid only when its quantity or cost
                    // changed. An unchanged line writes nothing, and its stock change below is 0.
                    WriteItem(connection, transaction, request.ShopUuid, uuid, was.ItemUuid, product, quantity, cost, was.CreatedAt!, at);
                }

                // Returning more takes more off the shelf; returning less puts the difference back.
                Move(connection, transaction, request.ShopUuid, uuid, product, was.Quantity - quantity, AdjustmentTypes.UpdatePurchaseReturn, at);
            }

            // The header, the lines, the stock moves and their queue entries are all committed
            // together.
            transaction.Commit();
            return Task.FromResult(new ReturnResult(true, uuid, null, refund));
        }
        catch (SqliteException failure)
        {
            transaction.Rollback();
            return Task.FromResult(ReturnResult.Failed("The return could not be saved and nothing was changed: " + failure.Message));
        }
    }

    /// <summary>A given total wins over the lines' sum; either way to 2 places, halves away from zero.</summary>
    private static decimal Refund(PurchaseReturnRequest request) => Math.Round(
        request.TotalRefund ?? request.Lines.Sum(line => line.Quantity * line.UnitCost), 2, MidpointRounding.AwayFromZero);

    /// <summary>The request's lines per product: quantities summed, the last cost kept.</summary>
    private static Dictionary<string, (decimal Quantity, decimal UnitCost)> Group(IEnumerable<PurchaseReturnLine> lines) =>
        lines.GroupBy(line => line.ProductUuid).ToDictionary(
            group => group.Key,
            group => (Math.Round(group.Sum(line => line.Quantity), 3, MidpointRounding.AwayFromZero), group.Last().UnitCost));

    /// <summary>
    /// Against a purchase, says which line would send back more than is still outstanding on it
    /// (bought, less what other live returns took), or <c>null</c> when every line fits.
    /// </summary>
    private static string? Refuse(
        SqliteConnection connection, SqliteTransaction transaction, PurchaseReturnRequest request, string? editingUuid)
    {
        // A return with no linked purchase has no limit to check.
        if (LocalWrite.Blank(request.PurchaseUuid) is not { } purchase)
        {
            return null;
        }

        // The linked purchase must be live, completed and belong to the same shop.
        if (LocalWrite.Scalar(connection, transaction,
                "SELECT 1 FROM purchases WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0 AND COALESCE(purchase_status, 'completed') = 'completed';",
                ("$uuid", purchase), ("$shop", request.ShopUuid)) is null)
        {
            return "That purchase is no longer here.";
        }

        // Quantities are checked per product after grouping, so two lines of the same product are
        // judged together.
        foreach (var (product, (quantity, _)) in Group(request.Lines))
        {
            // Outstanding means the bought quantity of the product on this purchase, less what
            // live, non-cancelled returns took. The return given in editingUuid is excluded from
            // that sum.
            var outstanding = Convert.ToDecimal(LocalWrite.Scalar(connection, transaction, """
                SELECT (SELECT COALESCE(SUM(quantity), 0) FROM purchase_items
                         WHERE purchase_uuid = $purchase AND product_uuid = $product AND is_deleted = 0)
                     - (SELECT COALESCE(SUM(ri.quantity), 0) FROM purchase_return_items ri
                          JOIN purchase_returns r ON r.uuid = ri.return_uuid
                         WHERE r.purchase_uuid = $purchase AND ri.product_uuid = $product AND ri.is_deleted = 0 AND r.is_deleted = 0
                           AND COALESCE(r.return_status, 'completed') <> 'cancelled' AND r.uuid IS NOT $editing);
                """,
                ("$purchase", purchase), ("$product", product), ("$editing", editingUuid)), CultureInfo.InvariantCulture);
            // The first line over its limit stops the check. The product name comes from the first
            // request line for that product. For example, an outstanding of 2.5 reads "Only 2.5 of
            // …", and 0 or less reads "Nothing of …".
            if (quantity > outstanding)
            {
                var name = request.Lines.First(line => line.ProductUuid == product).ProductName;
                return outstanding <= 0
                    ? $"Nothing of {name} is left to return on that purchase."
                    : $"Only {outstanding:0.###} of {name} can still go back on that purchase.";
            }
        }

        return null;
    }

    /// <summary>The supplier named, else the purchase's, else the shop's walk-in supplier.</summary>
    private static string? SupplierOf(SqliteConnection connection, SqliteTransaction transaction, PurchaseReturnRequest request) =>
        LocalWrite.Blank(request.SupplierUuid)
        ?? (LocalWrite.Blank(request.PurchaseUuid) is { } purchase
            ? LocalWrite.Scalar(connection, transaction, "SELECT supplier_uuid FROM purchases WHERE uuid = $uuid;", ("$uuid", purchase)) as string
            : null)
        ?? (SqlitePurchases.Supplier(connection, transaction, request.ShopUuid, null, out var walkIn) ? walkIn : null);

    /// <summary>
    /// Returns the created_at and the status, which defaults to 'completed', or null when the row
    /// is absent, deleted or belongs to another shop.
    /// </summary>
    private static (string CreatedAt, string Status)? Header(
        SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string uuid)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = """
            SELECT created_at, COALESCE(return_status, 'completed') FROM purchase_returns
            WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;
            """;
        command.Parameters.AddWithValue("$uuid", uuid);
        command.Parameters.AddWithValue("$shop", shopUuid);
        using var reader = command.ExecuteReader();
        return reader.Read() ? (reader.GetString(0), reader.GetString(1)) : null;
    }

    /// <summary>The return's live lines per product.</summary>
    private static Dictionary<string, (decimal Quantity, decimal UnitCost, string? ItemUuid, string? CreatedAt)> Items(
        SqliteConnection connection, SqliteTransaction transaction, string returnUuid)
    {
        // Returns live lines keyed by product, skipping rows without a product. Rows are read in
        // rowid order, so if two live rows share a product, the later one replaces the earlier in
        // the dictionary.
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = """
            SELECT product_uuid, quantity, COALESCE(unit_cost, 0), uuid, created_at FROM purchase_return_items
            WHERE return_uuid = $uuid AND is_deleted = 0 AND product_uuid IS NOT NULL
            ORDER BY rowid;
            """;
        command.Parameters.AddWithValue("$uuid", returnUuid);
        using var reader = command.ExecuteReader();
        var items = new Dictionary<string, (decimal, decimal, string?, string?)>();
        while (reader.Read())
        {
            // Both string values are always set for a stored line; UpdateAsync reads a null
            // ItemUuid as the mark of a product that has no stored row.
            items[reader.GetString(0)] = ((decimal)reader.GetDouble(1), (decimal)reader.GetDouble(2), reader.GetString(3), reader.GetString(4));
        }

        return items;
    }

    /// <summary>Inserts the line, or rewrites it when its uuid is already there, and queues it.</summary>
    private static void WriteItem(
        SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string returnUuid, string itemUuid,
        string product, decimal quantity, decimal cost, string createdAt, string at)
    {
        // On a uuid conflict only quantity, unit_cost, updated_at and sync_status change, so
        // created_at, the product and the return link stay as they were first written.
        LocalWrite.Execute(connection, transaction, """
            INSERT INTO purchase_return_items (uuid, return_uuid, product_uuid, quantity, unit_cost, shop_uuid,
                                               created_at, updated_at, sync_status, is_deleted)
            VALUES ($uuid, $return, $product, $qty, $cost, $shop, $created, $at, 'pending', 0)
            ON CONFLICT (uuid) DO UPDATE SET quantity = excluded.quantity, unit_cost = excluded.unit_cost,
                                             updated_at = excluded.updated_at, sync_status = 'pending';
            """,
            ("$uuid", itemUuid), ("$return", returnUuid), ("$product", product), ("$qty", (double)quantity),
            ("$cost", (double)cost), ("$shop", shopUuid), ("$created", createdAt), ("$at", at));
        // The queued record carries the full line whether it was just inserted or rewritten.
        var record = LocalWrite.Record(ItemEntity, itemUuid, shopUuid, createdAt, at);
        record["returnUuid"] = returnUuid;
        record["productUuid"] = product;
        record["quantity"] = quantity;
        record["unitCost"] = cost;
        LocalWrite.Enqueue(connection, transaction, ItemEntity, shopUuid, record);
    }

    /// <summary>Moves a tracked product's stock; untracked products and no change move nothing.</summary>
    private static void Move(
        SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string returnUuid,
        string product, decimal change, string adjustmentType, string at)
    {
        // A positive change puts goods on the shelf and a negative one takes them off. StockRules
        // decides whether the product is tracked in this shop.
        if (change != 0 && StockRules.IsTracked(connection, transaction, product, shopUuid))
        {
            StockLedger.Move(connection, transaction, shopUuid, returnUuid, product, change, adjustmentType, at);
        }
    }
}
