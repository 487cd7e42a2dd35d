/*
 * Saves a finished sale to the local SQLite database and queues the written rows for sync.
 * WriteAsync opens one connection and one transaction, then runs the writer steps in a fixed
 * order: sale header, line items, payments, taxes, loyalty points, stock. Sale, item, payment, tax
 * and stock-adjustment rows each also get a camelCase JSON record, which goes into the outbox
 * through the same transaction. That way the local rows and their sync entries commit or roll back
 * together. Amounts and quantities are stored in SQLite as doubles but stay decimal in the JSON
 * records, and every row shares one timestamp string.
 */
using System.Globalization;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Records a finished sale -- the <c>sales</c> row, one <c>sale_items</c>
/// row per line, one <c>sale_payments</c> row per tender and one
/// <c>sale_taxes</c> row per posted tax -- together with the inventory the
/// sale consumed. Everything happens on one connection inside one
/// transaction, so a failure at any point records nothing at all rather than
/// leaving a sale with no payment or items without their stock drawn down.
/// </summary>
public sealed class SqliteSaleWriter : ISaleWriter
{
    /// <summary>
    /// Source of connections; each WriteAsync call opens and disposes its own connection.
    /// </summary>
    private readonly ISqliteConnectionFactory _connectionFactory;

    public SqliteSaleWriter(ISqliteConnectionFactory connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }

    public Task<SaleWriteResult> WriteAsync(SaleToWrite sale, CancellationToken cancellationToken = default)
    {
        // The null check runs before any connection is opened, so a null sale touches nothing.
        ArgumentNullException.ThrowIfNull(sale);

        // The timestamp is formatted once, so every row and record of this sale carries an
        // identical created, updated and paid time.
        var at = Iso(sale.At);
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        try
        {
            // The sale header goes first, and every later row carries its uuid. Stock runs last,
            // after every sale row has been inserted.
            WriteSale(connection, transaction, sale, at);
            WriteItems(connection, transaction, sale, at);
            WritePayments(connection, transaction, sale, at);
            WriteTaxes(connection, transaction, sale, at);
            WriteLoyalty(connection, transaction, sale, at);
            WriteStockMovements(connection, transaction, sale, at);
            transaction.Commit();
            // All work runs synchronously; the result is wrapped in an already completed task.
            return Task.FromResult(SaleWriteResult.Ok());
        }
        catch (SqliteException exception)
        {
            // Rolling back also discards the outbox entries queued so far. Only SqliteException is
            // turned into a failed result; any other exception type propagates to the caller.
            transaction.Rollback();
            return Task.FromResult(SaleWriteResult.Failed(
                "The sale could not be saved and nothing was recorded: "
                    + exception.Message));
        }
    }

    /// <summary>
    /// Inserts the single sales row. Sale status, cancel fee, sync status and deletion flag are
    /// fixed literals, and total_amount is the payable total, not a pre-discount figure.
    /// </summary>
    private static void WriteSale(
        SqliteConnection connection,
        SqliteTransaction? transaction,
        SaleToWrite sale,
        string at)
    {
        Execute(
            connection,
            transaction,
            """
            INSERT INTO sales (uuid, sale_name, total_amount, discount_amount, discount_type,
                               amount_paid, amount_due, payment_status, payment_method,
                               sale_status, cancel_fee, tax_amount, tax_uuid, customer_uuid, shop_uuid,
                               created_at, updated_at, sync_status, is_deleted)
            VALUES ($uuid, $name, $total, $discount, $discountType, $paid, $due, $status,
                    $method, 'completed', 0, $tax, $taxUuid, $customer, $shop, $at, $at, 'pending', 0);
            """,
            ("$uuid", sale.Uuid), ("$name", sale.SaleNumber),
            ("$total", (double)sale.PayableTotal),
            ("$discount", (double)sale.Totals.DiscountAmount),
            ("$discountType", Null(sale.DiscountType?.ToString().ToLowerInvariant())),
            ("$paid", (double)sale.AmountPaid), ("$due", (double)sale.AmountDue),
            ("$status", sale.PaymentStatus), ("$method", sale.PrimaryMethodName),
            ("$tax", (double)sale.Totals.TaxAmount), ("$taxUuid", Null(FirstTaxUuid(sale))),
            ("$customer", Null(sale.CustomerUuid)),
            ("$shop", sale.ShopUuid), ("$at", at));

        // The outbox record repeats the inserted column values under camelCase keys, but keeps
        // decimals instead of the doubles sent to SQLite.
        var record = Record(sale.Uuid, sale.ShopUuid, at);
        record["saleName"] = sale.SaleNumber;
        record["totalAmount"] = sale.PayableTotal;
        record["discountAmount"] = sale.Totals.DiscountAmount;
        record["discountType"] = sale.DiscountType?.ToString().ToLowerInvariant();
        record["amountPaid"] = sale.AmountPaid;
        record["amountDue"] = sale.AmountDue;
        record["paymentStatus"] = sale.PaymentStatus;
        record["paymentMethod"] = sale.PrimaryMethodName;
        record["saleStatus"] = "completed";
        record["cancelFee"] = 0;
        record["taxAmount"] = sale.Totals.TaxAmount;
        // The sale row and record carry only the first posted tax's uuid, or null when the sale
        // has no taxes. All of them are still written to sale_taxes.
        record["taxUuid"] = FirstTaxUuid(sale);
        record["customerUuid"] = sale.CustomerUuid;
        Enqueue(connection, transaction, "Sales", sale.Uuid, record, sale.ShopUuid);
    }

    /// <summary>
    /// Writes one sale_items row per sale line. Each gets a freshly generated uuid, so calling this
    /// twice for the same sale creates duplicate items.
    /// </summary>
    internal static void WriteItems(
        SqliteConnection connection,
        SqliteTransaction? transaction,
        SaleToWrite sale,
        string at)
    {
        foreach (var line in sale.Lines)
        {
            var uuid = Guid.NewGuid().ToString();
            Execute(connection, transaction,
                """
                INSERT INTO sale_items (uuid, sale_uuid, product_uuid, quantity, price,
                                        pricing_type, shop_uuid, created_at, updated_at,
                                        sync_status, is_deleted)
                VALUES ($uuid, $sale, $product, $qty, $price, $pricing, $shop, $at, $at,
                        'pending', 0);
                """,
                ("$uuid", uuid), ("$sale", sale.Uuid), ("$product", line.ProductUuid),
                ("$qty", (double)line.Pricing.Quantity),
                ("$price", (double)line.Pricing.EffectiveUnitPrice),
                ("$pricing", line.Pricing.PriceType.ToString().ToLowerInvariant()),
                ("$shop", sale.ShopUuid), ("$at", at));
            // The record reuses the item's generated uuid, so the outbox entry and the local row
            // share one identity.
            var record = Record(uuid, sale.ShopUuid, at);
            record["saleUuid"] = sale.Uuid;
            record["productUuid"] = line.ProductUuid;
            record["quantity"] = line.Pricing.Quantity;
            record["price"] = line.Pricing.EffectiveUnitPrice;
            record["pricingType"] = line.Pricing.PriceType.ToString().ToLowerInvariant();
            Enqueue(connection, transaction, "SaleItems", uuid, record, sale.ShopUuid);
        }
    }

    /// <summary>
    /// One sale_payments row per tender, each with a new uuid. paid_at is the sale time, not the
    /// moment this code runs.
    /// </summary>
    internal static void WritePayments(
        SqliteConnection connection,
        SqliteTransaction? transaction,
        SaleToWrite sale,
        string at)
    {
        foreach (var tender in sale.Tenders)
        {
            var uuid = Guid.NewGuid().ToString();
            Execute(connection, transaction,
                """
                INSERT INTO sale_payments (uuid, sale_uuid, payment_method_uuid, amount, paid_at,
                                           shop_uuid, created_at, updated_at, sync_status, is_deleted)
                VALUES ($uuid, $sale, $method, $amount, $at, $shop, $at, $at, 'pending', 0);
                """,
                ("$uuid", uuid), ("$sale", sale.Uuid), ("$method", tender.MethodUuid),
                ("$amount", (double)tender.Amount), ("$shop", sale.ShopUuid), ("$at", at));
            var record = Record(uuid, sale.ShopUuid, at);
            record["saleUuid"] = sale.Uuid;
            record["paymentMethodUuid"] = tender.MethodUuid;
            record["amount"] = tender.Amount;
            record["paidAt"] = at;
            Enqueue(connection, transaction, "SalePayments", uuid, record, sale.ShopUuid);
        }
    }

    /// <summary>
    /// One sale_taxes row per posted tax, storing the rate as given in RatePercent alongside the
    /// computed amount.
    /// </summary>
    internal static void WriteTaxes(
        SqliteConnection connection,
        SqliteTransaction? transaction,
        SaleToWrite sale,
        string at)
    {
        foreach (var tax in sale.Taxes)
        {
            var uuid = Guid.NewGuid().ToString();
            Execute(connection, transaction,
                """
                INSERT INTO sale_taxes (uuid, sale_uuid, tax_uuid, name, rate, amount,
                                        shop_uuid, created_at, updated_at, sync_status, is_deleted)
                VALUES ($uuid, $sale, $tax, $name, $rate, $amount, $shop, $at, $at, 'pending', 0);
                """,
                ("$uuid", uuid), ("$sale", sale.Uuid), ("$tax", tax.TaxUuid),
                ("$name", tax.Name), ("$rate", (double)tax.RatePercent),
                ("$amount", (double)tax.Amount), ("$shop", sale.ShopUuid), ("$at", at));
            var record = Record(uuid, sale.ShopUuid, at);
            record["saleUuid"] = sale.Uuid;
            record["taxUuid"] = tax.TaxUuid;
            record["name"] = tax.Name;
            record["rate"] = tax.RatePercent;
            record["amount"] = tax.Amount;
            Enqueue(connection, transaction, "SaleTaxes", uuid, record, sale.ShopUuid);
        }
    }

    /// <summary>
    /// Moves loyalty points for the sale's customer through LoyaltyLedger on the same connection
    /// and transaction.
    /// </summary>
    private static void WriteLoyalty(
        SqliteConnection connection,
        SqliteTransaction? transaction,
        SaleToWrite sale,
        string at)
    {
        // Without a customer uuid no points move, even if RedeemedPoints or EarnedPoints are set.
        if (string.IsNullOrEmpty(sale.CustomerUuid))
        {
            return;
        }
        if (sale.RedeemedPoints > 0)
        {
            // Redemption is posted as a negative move before earning. Zero or negative point
            // counts are skipped by the > 0 checks.
            LoyaltyLedger.Move(
                connection,
                transaction,
                sale.ShopUuid,
                sale.CustomerUuid,
                -sale.RedeemedPoints,
                "redeem",
                "Redeemed on sale " + sale.SaleNumber,
                sale.Uuid,
                at);
        }
        if (sale.EarnedPoints > 0)
        {
            LoyaltyLedger.Move(
                connection,
                transaction,
                sale.ShopUuid,
                sale.CustomerUuid,
                sale.EarnedPoints,
                "earn",
                "Earned on sale " + sale.SaleNumber,
                sale.Uuid,
                at);
        }
    }

    /// <summary>
    /// Draws down stock for each line of a tracked product. The steps are: a movement row, a read
    /// of the current stock, the decrement, an outbox stock entry and an adjustment record.
    /// </summary>
    private static void WriteStockMovements(
        SqliteConnection connection,
        SqliteTransaction? transaction,
        SaleToWrite sale,
        string at)
    {
        foreach (var line in sale.Lines)
        {
            var quantity = line.Pricing.Quantity;
            // A zero quantity would record a movement with no effect, so it is skipped. Negative
            // quantities are not skipped and would add stock back.
            if (quantity == 0)
            {
                continue;
            }
            // Untracked products get no movement, no stock change and no adjustment.
            if (!StockRules.IsTracked(connection, transaction, line.ProductUuid, sale.ShopUuid))
            {
                continue;
            }
            // The delta is the negated quantity. For example, selling 3 units records a delta of
            // -3.
            Execute(connection, transaction,
                """
                INSERT INTO stock_movements (uuid, product_uuid, shop_uuid, delta, reason,
                                             reference_uuid, created_at)
                VALUES ($uuid, $product, $shop, $delta, 'sale', $sale, $at);
                """,
                ("$uuid", Guid.NewGuid().ToString()), ("$product", line.ProductUuid),
                ("$shop", sale.ShopUuid), ("$delta", (double)-quantity),
                ("$sale", sale.Uuid), ("$at", at));

            // Stock must be read before the UPDATE below; reading afterwards would record the
            // post-sale value as the previous quantity.
            var before = LocalWrite.Scalar(
                connection,
                transaction,
                "SELECT stock FROM products WHERE uuid = $product AND shop_uuid = $shop;",
                ("$product", line.ProductUuid), ("$shop", sale.ShopUuid));
            // The decrement happens in SQL against the stored value, not from the value read
            // above.
            Execute(connection, transaction,
                "UPDATE products SET stock = stock - $qty\nWHERE uuid = $product AND shop_uuid = $shop;",
                ("$qty", (double)quantity), ("$product", line.ProductUuid), ("$shop", sale.ShopUuid));
            SqliteOutbox.EnqueueStockMovement(
                connection, transaction, line.ProductUuid, sale.ShopUuid, -quantity);
            // before is null when no products row matched, or its stock is NULL. The adjustment
            // record is then skipped, though the movement and update above still ran.
            if (before is not null)
            {
                WriteAdjustment(
                    connection, transaction, sale, line.ProductUuid,
                    Convert.ToDecimal(before, CultureInfo.InvariantCulture), quantity, at);
            }
        }
    }

    /// <summary>
    /// Records a 'createSale' stock adjustment. next_quantity is before minus quantity, so stock 10
    /// and a sale of 3 give previous 10 and next 7.
    /// </summary>
    private static void WriteAdjustment(
        SqliteConnection connection,
        SqliteTransaction? transaction,
        SaleToWrite sale,
        string productUuid,
        decimal before,
        decimal quantity,
        string at)
    {
        var uuid = Guid.NewGuid().ToString();
        var after = before - quantity;
        Execute(connection, transaction,
            """
            INSERT INTO stock_adjustments (uuid, product_uuid, shop_uuid, previous_quantity, next_quantity,
                                           adjustment_type, transaction_name, created_at, updated_at, sync_status, is_deleted)
            VALUES ($uuid, $product, $shop, $previous, $next, 'createSale', $name, $at, $at, 'pending', 0);
            """,
            ("$uuid", uuid),
            ("$product", productUuid),
            ("$shop", sale.ShopUuid),
            ("$previous", (double)before),
            ("$next", (double)after),
            ("$name", sale.SaleNumber),
            ("$at", at));
        // This record is built by LocalWrite rather than the local Record helper, and is queued
        // under the StockAdjustments entity.
        var record = LocalWrite.Record("StockAdjustments", uuid, sale.ShopUuid, at, at);
        record["productUuid"] = productUuid;
        record["previousQuantity"] = before;
        record["nextQuantity"] = after;
        record["adjustmentType"] = "createSale";
        record["transactionName"] = sale.SaleNumber;
        LocalWrite.Enqueue(connection, transaction, "StockAdjustments", sale.ShopUuid, record);
    }

    /// <summary>
    /// Fields every outbox record here shares: identity, shop, a false deletion flag, and created
    /// and updated both set to the sale time.
    /// </summary>
    private static JsonObject Record(string uuid, string shopUuid, string at) => new()
    {
        ["uuid"] = uuid,
        ["isDeleted"] = false,
        ["createdAt"] = at,
        ["updatedAt"] = at,
        ["shopUuid"] = shopUuid,
    };

    /// <summary>
    /// Serializes the record to a JSON string and hands it to the outbox with the entity name and
    /// uuid.
    /// </summary>
    private static void Enqueue(
        SqliteConnection connection,
        SqliteTransaction? transaction,
        string entity,
        string uuid,
        JsonObject record,
        string shopUuid) => SqliteOutbox.Enqueue(
            connection, transaction, entity, uuid, record.ToJsonString(), shopUuid);

    /// <summary>
    /// Runs one non-query statement, binding each (name, value) pair by its $-prefixed name.
    /// </summary>
    private static void Execute(
        SqliteConnection connection,
        SqliteTransaction? transaction,
        string sql,
        params (string Name, object? Value)[] parameters)
    {
        using var command = connection.CreateCommand();
        // The command is attached to the caller's transaction, so its write belongs to the same
        // commit or rollback.
        command.Transaction = transaction;
        command.CommandText = sql;
        foreach (var (name, value) in parameters)
        {
            command.Parameters.AddWithValue(name, value);
        }
        command.ExecuteNonQuery();
    }

    /// <summary>The uuid of the sale's first posted tax, or null when it has none.</summary>
    internal static string? FirstTaxUuid(SaleToWrite sale) => sale.Taxes.Count > 0 ? sale.Taxes[0].TaxUuid : null;

    /// <summary>
    /// Turns a null string into DBNull.Value, so the bound column receives SQL NULL.
    /// </summary>
    private static object Null(string? value) => (object?)value ?? DBNull.Value;

    /// <summary>
    /// Converts to UTC and formats to whole seconds with a literal Z, so fractional seconds are
    /// dropped and all stored times share one offset.
    /// </summary>
    private static string Iso(DateTimeOffset value) => value
        .ToUniversalTime()
        .ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
}
