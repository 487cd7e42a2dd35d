/*
 * Keeps purchases from suppliers in the local SQLite store and pages through them. Recording or
 * editing a purchase writes, in a single transaction, the header, item rows, tax rows, stock
 * movements and the products' new prices, and queues each written row for sync. Editing marks
 * every old item row deleted, writes the new lines fresh, and moves stock only by each product's
 * net difference. PageAsync binds one shared filter (Where) to a tally query and to a page query,
 * so the counts and totals match the rows being paged. Supplier is also called by the returns
 * repository to resolve the walk-in supplier.
 */
using System.Globalization;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Purchasing;
using Ixvinix.Domain.Sales;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Purchases, local first: the <c>purchases</c> row, one <c>purchase_items</c> row per line and one
/// <c>purchase_taxes</c> row per tax, the stock the goods bring in through the
/// <see cref="StockLedger"/>, and the costs the delivery sets — all in one transaction, each row
/// queued for sync beside it. What a supplier is owed is the unpaid part of its completed purchases.
/// </summary>
public sealed class SqlitePurchases : IPurchases
{
    /// <summary>
    /// Sync entity names for purchase headers, item rows and tax rows respectively.
    /// </summary>
    private const string Entity = "Purchases";
    private const string ItemEntity = "PurchaseItems";
    private const string TaxEntity = "PurchaseTaxes";

    /// <summary>Below this, what is left of a bill is rounding, not a debt (as in SqliteDebts).</summary>
    private const double Residue = 0.001;

    /// <summary>The filters every page query shares; the text is fixed, every value a parameter.</summary>
    private const string Where = """
        WHERE pu.shop_uuid = $shop AND pu.is_deleted = 0
          AND ($from IS NULL OR datetime(pu.created_at) >= datetime($from))
          AND ($to IS NULL OR datetime(pu.created_at) < datetime($to))
          AND ($term IS NULL OR pu.purchase_name LIKE $term OR s.name LIKE $term OR pu.payment_method LIKE $term)
          AND ($method IS NULL OR pu.payment_method = $method)
          AND ($paid = 'all' OR (pu.purchase_status = 'completed' AND CASE $paid
                WHEN 'paid' THEN pu.total_amount - pu.paid_amount <= $residue
                WHEN 'unpaid' THEN pu.total_amount - pu.paid_amount > $residue AND pu.paid_amount <= 0
                ELSE pu.total_amount - pu.paid_amount > $residue AND pu.paid_amount > 0 END))
        """;

    /// <summary>
    /// Every public method opens its own connection from the factory; the clock is read only by the
    /// writing methods.
    /// </summary>
    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IClock _clock;

    public SqlitePurchases(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    /// <inheritdoc />
    public Task<PurchasePage> PageAsync(string shopUuid, int offset, int limit, CancellationToken cancellationToken = default)
        => PageAsync(new PurchaseFilter { ShopUuid = shopUuid }, offset, limit, cancellationToken);

    /// <inheritdoc />
    public Task<PurchasePage> PageAsync(
        PurchaseFilter filter, int offset, int limit, CancellationToken cancellationToken = default)
    {
        // PageAsync: the count and the sums come from a tally query over the whole filtered set,
        // and only the entries are limited to one page.
        ArgumentNullException.ThrowIfNull(filter);
        using var connection = _connectionFactory.Open();

        // Narrow binds every parameter Where refers to, so the tally and the page query filter
        // identically. An absent date, term or method is bound as DBNull, which makes its "IS
        // NULL" branch pass.
        void Narrow(SqliteCommand command)
        {
            command.Parameters.AddWithValue("$shop", filter.ShopUuid);
            command.Parameters.AddWithValue("$from", filter.From is { } from ? LocalWrite.Iso(from) : DBNull.Value);
            command.Parameters.AddWithValue("$to", filter.To is { } to ? LocalWrite.Iso(to) : DBNull.Value);
            // The term is wrapped in % on both sides, so it matches anywhere in the purchase name,
            // supplier name or payment method.
            command.Parameters.AddWithValue("$term", LocalWrite.Blank(filter.SearchTerm) is { } term ? "%" + term + "%" : DBNull.Value);
            command.Parameters.AddWithValue("$method", (object?)LocalWrite.Blank(filter.PaymentMethod) ?? DBNull.Value);
            // The lowercased name of Paid is compared with 'all', 'paid' and 'unpaid'; any other
            // name falls to the part-paid branch. Except for 'all', only completed purchases pass.
            command.Parameters.AddWithValue("$paid", filter.Paid.ToString().ToLowerInvariant());
            command.Parameters.AddWithValue("$residue", Residue);
        }

        int count;
        decimal total, owed;
        // Owed uses MAX(0, …), so an overpaid purchase adds nothing rather than lowering the
        // total. For example, 100 billed and 120 paid adds 0.
        using (var tally = connection.CreateCommand())
        {
            // Cancelled purchases are counted as rows but add nothing to what was bought or owed.
            tally.CommandText = $"""
                SELECT COUNT(*),
                       COALESCE(SUM(CASE WHEN pu.purchase_status = 'cancelled' THEN 0 ELSE pu.total_amount END), 0),
                       COALESCE(SUM(CASE WHEN pu.purchase_status = 'cancelled' THEN 0
                                         ELSE MAX(0, pu.total_amount - pu.paid_amount) END), 0)
                FROM purchases pu
                LEFT JOIN suppliers s ON s.uuid = pu.supplier_uuid
                {Where};
                """;
            Narrow(tally);
            using var reader = tally.ExecuteReader();
            // An aggregate without GROUP BY always yields exactly one row, even when nothing
            // matches, so the tally can be read without a check.
            reader.Read();
            count = reader.GetInt32(0);
            total = Money(reader.GetDouble(1));
            owed = Money(reader.GetDouble(2));
        }

        // Each order ends on a second key, so equal values keep one order from page to page.
        var order = filter.Sort switch
        {
            HistorySort.Oldest => "datetime(pu.created_at) ASC, pu.rowid ASC",
            HistorySort.Highest => "pu.total_amount DESC, datetime(pu.created_at) DESC",
            HistorySort.Lowest => "pu.total_amount ASC, datetime(pu.created_at) DESC",
            _ => "datetime(pu.created_at) DESC, pu.rowid DESC",
        };

        // The order text is one of the fixed strings chosen above; the page size and start are
        // bound as parameters.
        using var command = connection.CreateCommand();
        command.CommandText = $"""
            {Select}
            {Where}
            ORDER BY {order}
            LIMIT $limit OFFSET $offset;
            """;
        Narrow(command);
        command.Parameters.AddWithValue("$limit", limit);
        command.Parameters.AddWithValue("$offset", offset);
        // The count, total and owed describe every filtered purchase, not only the rows on this
        // page.
        return Task.FromResult(new PurchasePage(ReadEntries(command), count, total, owed));
    }

    /// <inheritdoc />
    public Task<IReadOnlyList<string>> PaymentMethodsAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        // PaymentMethodsAsync: lists each distinct non-blank method once, the most recently used
        // first, so past choices can be offered again.
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        command.CommandText = """
            SELECT payment_method FROM purchases
            WHERE shop_uuid = $shop AND is_deleted = 0 AND trim(COALESCE(payment_method, '')) <> ''
            GROUP BY payment_method
            ORDER BY MAX(datetime(created_at)) DESC;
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

    /// <inheritdoc />
    public Task<IReadOnlyList<PurchaseLine>> LinesAsync(
        string shopUuid, string purchaseUuid, CancellationToken cancellationToken = default)
    {
        // Reads without a transaction and drops the item uuids that Lines pairs with each line.
        using var connection = _connectionFactory.Open();
        return Task.FromResult<IReadOnlyList<PurchaseLine>>(
            Lines(connection, null, shopUuid, purchaseUuid).Select(line => line.Line).ToList());
    }

    /// <inheritdoc />
    public Task<PurchaseResult> RecordAsync(PurchaseRequest request, CancellationToken cancellationToken = default)
    {
        // RecordAsync: a null request throws before anything else runs; other problems come back
        // as a failed PurchaseResult.
        ArgumentNullException.ThrowIfNull(request);

        var now = _clock.Now;
        var at = LocalWrite.Iso(now);
        var uuid = Guid.NewGuid().ToString();
        // Tax and line costs are rounded separately and then added. For example, line costs of
        // 10.005 round to 10.01, and with a tax of 1.50 the total is 11.51.
        var tax = Math.Round(request.Taxes.Sum(row => row.Amount), 2, MidpointRounding.AwayFromZero);
        var total = Math.Round(request.Lines.Sum(line => line.LineCost), 2, MidpointRounding.AwayFromZero) + tax;
        // A blank paid field means the bill was paid in full on delivery.
        var paid = Math.Round(request.PaidAmount ?? total, 2, MidpointRounding.AwayFromZero);
        // The method says how the paid part was paid, so a bill paid later has none.
        var method = paid > 0m ? LocalWrite.Blank(request.PaymentMethodName) : null;

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        try
        {
            // A named supplier that is gone fails the purchase. With none named, Supplier falls
            // back to the shop's walk-in supplier, or null when the shop has none.
            if (!Supplier(connection, transaction, request.ShopUuid, request.SupplierUuid, out var supplier))
            {
                return Task.FromResult(PurchaseResult.Failed("That supplier is no longer here."));
            }

            // The purchase number uses the shop name from the request, or else the one stored for
            // the shop.
            var name = PurchaseNumber.For(
                LocalWrite.Blank(request.ShopName) ?? LocalWrite.ShopName(connection, transaction, request.ShopUuid) ?? string.Empty, now);
            // Only the first tax row's tax_uuid goes on the header; tax_amount holds the sum of
            // all of them, and every row also gets its own purchase_taxes entry below.
            LocalWrite.Execute(connection, transaction, """
                INSERT INTO purchases (uuid, purchase_name, supplier_uuid, total_amount, paid_amount, payment_method,
                                       tax_uuid, tax_amount, purchase_status, cancel_fee, shop_uuid,
                                       created_at, updated_at, sync_status, is_deleted)
                VALUES ($uuid, $name, $supplier, $total, $paid, $method, $tax_uuid, $tax, 'completed', 0, $shop,
                        $at, $at, 'pending', 0);
                """,
                ("$uuid", uuid), ("$name", name), ("$supplier", supplier), ("$total", (double)total),
                ("$paid", (double)paid), ("$method", method), ("$tax_uuid", request.Taxes.FirstOrDefault()?.TaxUuid),
                ("$tax", (double)tax), ("$shop", request.ShopUuid), ("$at", at));

            // The header's sync record matches the inserted columns, including a cancel fee of 0,
            // and is queued in the same transaction.
            var record = LocalWrite.Record(Entity, uuid, request.ShopUuid, at, at);
            record["purchaseName"] = name;
            record["supplierUuid"] = supplier;
            record["totalAmount"] = total;
            record["paidAmount"] = paid;
            record["paymentMethod"] = method;
            record["taxUuid"] = request.Taxes.FirstOrDefault()?.TaxUuid;
            record["taxAmount"] = tax;
            record["purchaseStatus"] = "completed";
            record["cancelFee"] = 0m;
            LocalWrite.Enqueue(connection, transaction, Entity, request.ShopUuid, record);

            // Each line becomes its own item row, even when two lines name the same product.
            WriteItems(connection, transaction, request.ShopUuid, uuid, request.Lines, at);
            // Each tax row gets a fresh uuid and keeps its name, rate and amount exactly as given
            // in the request.
            foreach (var row in request.Taxes)
            {
                var taxUuid = Guid.NewGuid().ToString();
                LocalWrite.Execute(connection, transaction, """
                    INSERT INTO purchase_taxes (uuid, purchase_uuid, tax_uuid, name, rate, amount, shop_uuid,
                                                created_at, updated_at, sync_status, is_deleted)
                    VALUES ($uuid, $purchase, $tax, $name, $rate, $amount, $shop, $at, $at, 'pending', 0);
                    """,
                    ("$uuid", taxUuid), ("$purchase", uuid), ("$tax", row.TaxUuid), ("$name", row.Name),
                    ("$rate", (double)row.RatePercent), ("$amount", (double)row.Amount), ("$shop", request.ShopUuid), ("$at", at));
                var taxRecord = LocalWrite.Record(TaxEntity, taxUuid, request.ShopUuid, at, at);
                taxRecord["purchaseUuid"] = uuid;
                taxRecord["taxUuid"] = row.TaxUuid;
                taxRecord["name"] = row.Name;
                taxRecord["rate"] = row.RatePercent;
                taxRecord["amount"] = row.Amount;
                LocalWrite.Enqueue(connection, transaction, TaxEntity, request.ShopUuid, taxRecord);
            }

            // Everything delivered goes on the shelf, and the delivery's costs become the products'.
            MoveStock(connection, transaction, request.ShopUuid, uuid, [], request.Lines, AdjustmentTypes.CreatePurchase, at);
            // The prices are set after the stock moves. A line whose product is missing or deleted
            // changes no prices.
            SetCosts(connection, transaction, request.ShopUuid, request.Lines, at);

            transaction.Commit();
            // The amount owed never drops below 0, even when more was paid than billed.
            return Task.FromResult(new PurchaseResult
            {
                Succeeded = true, Uuid = uuid, PurchaseName = name, TotalAmount = total, AmountOwed = Math.Max(0m, total - paid),
            });
        }
        catch (SqliteException failure)
        {
            // Only SqliteException is caught and rolled back; other exceptions leave the method.
            transaction.Rollback();
            return Task.FromResult(PurchaseResult.Failed("The purchase could not be saved and nothing was recorded: " + failure.Message));
        }
    }

    /// <inheritdoc />
    public Task<PurchaseForEdit?> FindForEditAsync(
        string shopUuid, string purchaseUuid, CancellationToken cancellationToken = default)
    {
        // FindForEditAsync: returns null unless the query finds exactly one live purchase of this
        // shop.
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        command.CommandText = $"""
            {Select}
            WHERE pu.uuid = $uuid AND pu.shop_uuid = $shop AND pu.is_deleted = 0;
            """;
        command.Parameters.AddWithValue("$uuid", purchaseUuid);
        command.Parameters.AddWithValue("$shop", shopUuid);
        if (ReadEntries(command) is not [var entry])
        {
            return Task.FromResult<PurchaseForEdit?>(null);
        }

        var lines = new List<(ProductSummary Product, decimal Quantity, decimal UnitCost)>();
        // Each line's product is looked up again with the product search projection, so the edit
        // form shows current product data.
        foreach (var (line, _) in Lines(connection, null, shopUuid, purchaseUuid))
        {
            using var product = connection.CreateCommand();
            product.CommandText = $"SELECT {SqliteProductSearch.Projection} {SqliteProductSearch.FromProducts} WHERE p.uuid = $uuid AND p.shop_uuid = $shop;";
            product.Parameters.AddWithValue("$uuid", line.ProductUuid);
            product.Parameters.AddWithValue("$shop", shopUuid);
            using var reader = product.ExecuteReader();
            // A product deleted since the delivery still shows, under the name the line keeps.
            var summary = reader.Read()
                ? SqliteProductSearch.Read(reader)
                : new ProductSummary { Uuid = line.ProductUuid, Name = line.ProductName, DecimalAllowed = line.DecimalAllowed };
            // The line's own quantity and unit cost are kept, whatever the product's current
            // prices are.
            lines.Add((summary, line.Quantity, line.UnitCost));
        }

        return Task.FromResult<PurchaseForEdit?>(new PurchaseForEdit(entry, lines));
    }

    /// <inheritdoc />
    public Task<PurchaseResult> UpdateAsync(PurchaseUpdate update, CancellationToken cancellationToken = default)
    {
        // UpdateAsync: every read and write runs inside one transaction, so the values read here
        // stay the ones the update is built on.
        ArgumentNullException.ThrowIfNull(update);

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        try
        {
            string name, createdAt, status;
            decimal tax;
            using (var command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = """
                    SELECT purchase_name, created_at, purchase_status, COALESCE(tax_amount, 0) FROM purchases
                    WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;
                    """;
                // The stored name, created_at and tax are read so the rewritten header and its
                // sync record keep them.
                command.Parameters.AddWithValue("$uuid", update.PurchaseUuid);
                command.Parameters.AddWithValue("$shop", update.ShopUuid);
                using var reader = command.ExecuteReader();
                if (!reader.Read())
                {
                    return Task.FromResult(PurchaseResult.Failed("That purchase is no longer here."));
                }

                (name, createdAt, status, tax) = (reader.GetString(0), reader.GetString(1), reader.GetString(2), Money(reader.GetDouble(3)));
            }

            // A cancelled purchase is refused before the supplier check and before any write.
            if (status == "cancelled")
            {
                return Task.FromResult(PurchaseResult.Failed("A cancelled purchase can't be edited."));
            }

            // A named supplier that is gone fails the update, exactly as in RecordAsync.
            if (!Supplier(connection, transaction, update.ShopUuid, update.SupplierUuid, out var supplier))
            {
                return Task.FromResult(PurchaseResult.Failed("That supplier is no longer here."));
            }

            var at = LocalWrite.Iso(_clock.Now);
            // The taxes recorded with the purchase stay as they were; only the goods are revised.
            var total = Math.Round(update.Lines.Sum(line => line.LineCost), 2, MidpointRounding.AwayFromZero) + tax;
            // A blank paid amount again means paid in full, and a purchase with nothing paid
            // records no payment method.
            var paid = Math.Round(update.PaidAmount ?? total, 2, MidpointRounding.AwayFromZero);
            var method = paid > 0m ? LocalWrite.Blank(update.PaymentMethodName) : null;

            // Only the difference moves: 5 bought before and 3 now takes 2 back off the shelf.
            var before = Lines(connection, transaction, update.ShopUuid, update.PurchaseUuid);
            MoveStock(connection, transaction, update.ShopUuid, update.PurchaseUuid,
                before.Select(line => line.Line).ToList(), update.Lines, AdjustmentTypes.UpdatePurchase, at);

            // Every old item row is marked deleted and queued as deleted. The tombstone's record
            // uses the edit time for both of its times.
            foreach (var (_, itemUuid) in before)
            {
                LocalWrite.Execute(connection, transaction,
                    "UPDATE purchase_items SET is_deleted = 1, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;",
                    ("$at", at), ("$uuid", itemUuid));
                var tombstone = LocalWrite.Record(ItemEntity, itemUuid, update.ShopUuid, at, at, deleted: true);
                tombstone["purchaseUuid"] = update.PurchaseUuid;
                LocalWrite.Enqueue(connection, transaction, ItemEntity, update.ShopUuid, tombstone);
            }

            // The new lines are written under fresh uuids, so an edit never rewrites an item row
            // in place.
            WriteItems(connection, transaction, update.ShopUuid, update.PurchaseUuid, update.Lines, at);
            // Prices follow the edited lines, just as they follow a new delivery.
            SetCosts(connection, transaction, update.ShopUuid, update.Lines, at);

            // purchase_name, tax_uuid, tax_amount and created_at are not touched; the status sent
            // to sync is 'completed', since cancelled purchases were refused above.
            LocalWrite.Execute(connection, transaction, """
                UPDATE purchases SET supplier_uuid = $supplier, total_amount = $total, paid_amount = $paid,
                                     payment_method = $method, updated_at = $at, sync_status = 'pending'
                WHERE uuid = $uuid AND shop_uuid = $shop;
                """,
                ("$supplier", supplier), ("$total", (double)total), ("$paid", (double)paid), ("$method", method),
                ("$at", at), ("$uuid", update.PurchaseUuid), ("$shop", update.ShopUuid));
            var record = LocalWrite.Record(Entity, update.PurchaseUuid, update.ShopUuid, createdAt, at);
            record["purchaseName"] = name;
            record["supplierUuid"] = supplier;
            record["totalAmount"] = total;
            record["paidAmount"] = paid;
            record["paymentMethod"] = method;
            record["purchaseStatus"] = "completed";
            LocalWrite.Enqueue(connection, transaction, Entity, update.ShopUuid, record);

            // The total returned is the recomputed lines plus the tax that was stored.
            transaction.Commit();
            return Task.FromResult(new PurchaseResult
            {
                Succeeded = true, Uuid = update.PurchaseUuid, PurchaseName = name, TotalAmount = total,
                AmountOwed = Math.Max(0m, total - paid),
            });
        }
        catch (SqliteException failure)
        {
            // An SQLite failure undoes the stock moves, tombstones and new rows together.
            transaction.Rollback();
            return Task.FromResult(PurchaseResult.Failed("The purchase could not be saved and nothing was changed: " + failure.Message));
        }
    }

    /// <summary>The columns <see cref="ReadEntries"/> reads, over purchases <c>pu</c> and suppliers <c>s</c>.</summary>
    private const string Select = """
        SELECT pu.uuid, pu.purchase_name, pu.created_at, pu.supplier_uuid, COALESCE(s.name, 'Walk-in Supplier'),
               pu.total_amount, pu.paid_amount, COALESCE(pu.tax_amount, 0), pu.payment_method, pu.purchase_status, pu.sync_status,
               (SELECT COUNT(*) FROM purchase_items i WHERE i.purchase_uuid = pu.uuid AND i.is_deleted = 0),
               (SELECT COALESCE(SUM(i.quantity), 0) FROM purchase_items i WHERE i.purchase_uuid = pu.uuid AND i.is_deleted = 0)
        FROM purchases pu
        LEFT JOIN suppliers s ON s.uuid = pu.supplier_uuid
        """;

    /// <summary>
    /// Column positions follow the Select constant. A purchase without a supplier row shows as
    /// "Walk-in Supplier", and money values are rounded to 2 places.
    /// </summary>
    private static List<PurchaseEntry> ReadEntries(SqliteCommand command)
    {
        using var reader = command.ExecuteReader();
        var entries = new List<PurchaseEntry>();
        while (reader.Read())
        {
            // Owed is derived here, clamped at 0, rather than read from a stored column.
            var total = Money(reader.GetDouble(5));
            var paid = Money(reader.GetDouble(6));
            entries.Add(new PurchaseEntry
            {
                Uuid = reader.GetString(0),
                PurchaseName = reader.GetString(1),
                At = DateTimeOffset.Parse(reader.GetString(2), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal),
                SupplierUuid = reader.IsDBNull(3) ? null : reader.GetString(3),
                SupplierName = reader.GetString(4),
                TotalAmount = total,
                PaidAmount = paid,
                AmountOwed = Math.Max(0m, total - paid),
                TaxAmount = Money(reader.GetDouble(7)),
                PaymentMethod = reader.IsDBNull(8) ? null : reader.GetString(8),
                IsCancelled = reader.GetString(9) == "cancelled",
                IsPending = reader.GetString(10) != "synced",
                ItemCount = reader.GetInt32(11),
                ItemQuantity = (decimal)reader.GetDouble(12),
            });
        }

        return entries;
    }

    /// <summary>The live lines of a purchase, each with its row's uuid.</summary>
    private static List<(PurchaseLine Line, string ItemUuid)> Lines(
        SqliteConnection connection, SqliteTransaction? transaction, string shopUuid, string purchaseUuid)
    {
        // A null transaction allows read-only callers to use this outside any transaction.
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        // Rows are filtered by shop as well as by purchase and returned in insertion order. A
        // deleted product shows under a fixed name, and a missing unit reads as no decimals.
        command.CommandText = """
            SELECT i.uuid, i.product_uuid, COALESCE(p.name, 'Product no longer here'), i.quantity, i.unit_cost,
                   COALESCE(u.decimal_allowed, 0)
            FROM purchase_items i
            LEFT JOIN products p ON p.uuid = i.product_uuid
            LEFT JOIN product_units u ON u.uuid = p.unit_uuid
            WHERE i.purchase_uuid = $purchase AND i.shop_uuid = $shop AND i.is_deleted = 0
            ORDER BY i.rowid;
            """;
        command.Parameters.AddWithValue("$purchase", purchaseUuid);
        command.Parameters.AddWithValue("$shop", shopUuid);
        using var reader = command.ExecuteReader();
        var lines = new List<(PurchaseLine, string)>();
        while (reader.Read())
        {
            lines.Add((new PurchaseLine
            {
                ProductUuid = reader.GetString(1),
                ProductName = reader.GetString(2),
                Quantity = (decimal)reader.GetDouble(3),
                UnitCost = (decimal)reader.GetDouble(4),
                DecimalAllowed = reader.GetInt64(5) != 0,
            }, reader.GetString(0)));
        }

        return lines;
    }

    /// <summary>
    /// The lines are written as given: one row with a fresh uuid for each line, each queued for
    /// sync.
    /// </summary>
    private static void WriteItems(
        SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string purchaseUuid,
        IEnumerable<PurchaseLine> lines, string at)
    {
        foreach (var line in lines)
        {
            var uuid = Guid.NewGuid().ToString();
            LocalWrite.Execute(connection, transaction, """
                INSERT INTO purchase_items (uuid, purchase_uuid, product_uuid, quantity, unit_cost, shop_uuid,
                                            created_at, updated_at, sync_status, is_deleted)
                VALUES ($uuid, $purchase, $product, $qty, $cost, $shop, $at, $at, 'pending', 0);
                """,
                ("$uuid", uuid), ("$purchase", purchaseUuid), ("$product", line.ProductUuid),
                ("$qty", (double)line.Quantity), ("$cost", (double)line.UnitCost), ("$shop", shopUuid), ("$at", at));
            var record = LocalWrite.Record(ItemEntity, uuid, shopUuid, at, at);
            record["purchaseUuid"] = purchaseUuid;
            record["productUuid"] = line.ProductUuid;
            record["quantity"] = line.Quantity;
            record["unitCost"] = line.UnitCost;
            LocalWrite.Enqueue(connection, transaction, ItemEntity, shopUuid, record);
        }
    }

    /// <summary>
    /// Moves each tracked product by what it gained between the two sets of lines: new minus old,
    /// summed per product, so a purchase brings its goods in and an edit moves only the difference.
    /// </summary>
    private static void MoveStock(
        SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string purchaseUuid,
        IReadOnlyList<PurchaseLine> before, IReadOnlyList<PurchaseLine> after, string adjustmentType, string at)
    {
        // Quantities are summed per product on both sides. For example, 5 of A before and 3 of A
        // plus 2 of B now gives A −2 and B +2; a product in neither set never appears.
        var was = before.GroupBy(line => line.ProductUuid).ToDictionary(group => group.Key, group => group.Sum(line => line.Quantity));
        var now = after.GroupBy(line => line.ProductUuid).ToDictionary(group => group.Key, group => group.Sum(line => line.Quantity));
        foreach (var product in was.Keys.Union(now.Keys))
        {
            // A product absent from one side counts as 0 there, so a dropped product's whole
            // quantity goes back off the shelf.
            var change = now.GetValueOrDefault(product) - was.GetValueOrDefault(product);
            if (change != 0 && StockRules.IsTracked(connection, transaction, product, shopUuid))
            {
                StockLedger.Move(connection, transaction, shopUuid, purchaseUuid, product, change, adjustmentType, at);
            }
        }
    }

    /// <summary>
    /// The delivery's unit cost becomes the product's buying price, and the prices the line names
    /// (none means leave it) its retail and wholesale prices; the product is queued with them.
    /// </summary>
    private static void SetCosts(
        SqliteConnection connection, SqliteTransaction transaction, string shopUuid, IEnumerable<PurchaseLine> lines, string at)
    {
        // Lines are applied in order, so when two lines name the same product, the last one's
        // prices stay.
        foreach (var line in lines)
        {
            // A product that is missing, deleted or in another shop is skipped. Its created_at is
            // needed for the sync record.
            if (LocalWrite.Scalar(connection, transaction,
                    "SELECT created_at FROM products WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;",
                    ("$uuid", line.ProductUuid), ("$shop", shopUuid)) is not string createdAt)
            {
                continue;
            }

            // The buying price is always replaced. A null retail or wholesale price binds as NULL,
            // and COALESCE then keeps the current value.
            LocalWrite.Execute(connection, transaction, """
                UPDATE products SET buying_price = $cost, retail_price = COALESCE($retail, retail_price),
                                    wholesale_price = COALESCE($wholesale, wholesale_price),
                                    updated_at = $at, sync_status = 'pending'
                WHERE uuid = $uuid AND shop_uuid = $shop;
                """,
                ("$cost", (double)line.UnitCost), ("$retail", (double?)line.RetailPrice), ("$wholesale", (double?)line.WholesalePrice),
                ("$at", at), ("$uuid", line.ProductUuid), ("$shop", shopUuid));
            // The sync record carries retail and wholesale prices only when the line named them,
            // matching what the update changed.
            var record = LocalWrite.Record("Products", line.ProductUuid, shopUuid, createdAt, at);
            record["buyingPrice"] = line.UnitCost;
            if (line.RetailPrice is { } retail) record["retailPrice"] = retail;
            if (line.WholesalePrice is { } wholesale) record["wholesalePrice"] = wholesale;
            LocalWrite.Enqueue(connection, transaction, "Products", shopUuid, record);
        }
    }

    /// <summary>
    /// The supplier a purchase is recorded against: the one named, or the shop's walk-in supplier
    /// when none is (null if the shop has none). False when the named one is gone.
    /// </summary>
    internal static bool Supplier(
        SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string? supplierUuid, out string? supplier)
    {
        // A named supplier must be live and in this shop. With none named, the walk-in supplier is
        // matched by a trimmed, case-insensitive name, and the earliest such row wins.
        supplier = LocalWrite.Blank(supplierUuid) is { } named
            ? LocalWrite.Scalar(connection, transaction,
                "SELECT uuid FROM suppliers WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;",
                ("$uuid", named), ("$shop", shopUuid)) as string
            : LocalWrite.Scalar(connection, transaction,
                "SELECT uuid FROM suppliers WHERE shop_uuid = $shop AND is_deleted = 0 AND lower(trim(name)) = lower($walkIn) ORDER BY rowid LIMIT 1;",
                ("$shop", shopUuid), ("$walkIn", SupplierRules.WalkInName)) as string;
        // This is false only when a supplier was named and not found. With none named, it is true
        // even if the shop has no walk-in supplier, in which case the out value is null.
        return supplier is not null || LocalWrite.Blank(supplierUuid) is null;
    }

    /// <summary>
    /// Converts to decimal first and then rounds to 2 places, halves away from zero; for example,
    /// 0.125 becomes 0.13.
    /// </summary>
    private static decimal Money(double value) => Math.Round((decimal)value, 2, MidpointRounding.AwayFromZero);
}
