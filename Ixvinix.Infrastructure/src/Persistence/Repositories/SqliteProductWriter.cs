/*
 * Saves, soft-deletes and restores products in a SQLite store, and queues each change as a JSON
 * sync document in an outbox inside the same transaction. SaveAsync validates the draft, reads the
 * current stock to tell a create from an edit, and upserts the row through Write. It then builds
 * the document through Payload and, when stock moved, writes ledger rows through RecordStockChange
 * before committing. Payload and Omit decide field by field what a document carries, so an edit
 * leaves out stock, portions and stock settings that the save did not set. DeleteAsync and
 * RestoreAsync share SetDeletedAsync, and the public methods do their work synchronously and
 * return completed tasks.
 */
using System.Globalization;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Catalog;
using Ixvinix.Contracts.Generated;
using Ixvinix.Contracts.Sync;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

// Products change stock as well as details, so the product row, its sync
// document and any stock ledger entry are written in one transaction.
public sealed class SqliteProductWriter(ISqliteConnectionFactory connectionFactory) : IProductWriter
{
    /// <summary>
    /// Sync entity name, used to look up payload keys in SyncRegistry and passed to the outbox as
    /// the entity of each product document.
    /// </summary>
    private const string Entity = "Products";
    /// <summary>
    /// Adjustment types written on a ledger entry: createProduct when the save inserted the row,
    /// updateProduct when it edited an existing one.
    /// </summary>
    private const string CreateProduct = "createProduct";
    private const string UpdateProduct = "updateProduct";

    public Task<ProductSaveResult> SaveAsync(ProductDraft draft, string shopUuid,
        CancellationToken cancellationToken = default)
    {
        // Only a null draft throws; a blank name or a negative price returns a failed result
        // before any connection is opened.
        ArgumentNullException.ThrowIfNull(draft);
        if (string.IsNullOrWhiteSpace(draft.Name))
            return Task.FromResult(ProductSaveResult.Failed("A product needs a name."));
        if (draft.RetailPrice < 0 || draft.BuyingPrice < 0)
            return Task.FromResult(ProductSaveResult.Failed("Prices cannot be negative."));
        // A draft without a Uuid gets a fresh GUID; a draft with one still counts as new if no row
        // carries that uuid yet.
        string uuid = draft.Uuid ?? Guid.NewGuid().ToString();
        // One timestamp for the whole save, so the row, its document and any ledger entries share
        // the same created and updated time.
        string now = Now();
        using SqliteConnection connection = connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();
        try
        {
            // The stored stock, read inside the transaction, is both the create-or-edit test and
            // the baseline for the movement; no row means a create with a baseline of 0.
            decimal? previousStock = CurrentStock(connection, transaction, uuid);
            bool isNew = previousStock == null;
            decimal previous = previousStock ?? 0m;
            // Stock a cashier leaves untouched is out: a save from the screen
            // that loaded the product carries its stock back unchanged, and
            // replaying it would overwrite a sale another till made meanwhile.
            bool stockChanged = draft.Stock is { } enteredStock && enteredStock != previous;

            Write(connection, transaction, draft, uuid, shopUuid, now, stockChanged);
            // Movement is the signed difference: stock 10 saved as 7 gives -3; a new product
            // entered with 5 gives 5 against the 0 baseline.
            decimal movement = stockChanged ? draft.Stock!.Value - previous : 0m;
            string payload = Payload(draft, uuid, shopUuid, now, isNew, stockChanged, movement,
                connection, transaction);
            // The product document is queued before any stock adjustment document, and both sit in
            // the transaction, so neither stays in the outbox unless the commit succeeds.
            SqliteOutbox.Enqueue(connection, transaction, Entity, uuid, payload, shopUuid);

            // A new product entered with stock 0, or with no stock, writes no ledger entry,
            // because 0 equals the baseline.
            if (stockChanged)
                RecordStockChange(connection, transaction, uuid, shopUuid, previous,
                    draft.Stock!.Value,
                    isNew ? CreateProduct : UpdateProduct, now);

            transaction.Commit();
            return Task.FromResult(ProductSaveResult.Ok(uuid));
        }
        catch (SqliteException exception) when (exception.SqliteErrorCode == 19)
        {
            // Code 19 is SQLite's constraint-violation result. The message names the barcode when
            // the draft has one and stays generic otherwise. Any other exception propagates, and
            // the transaction is disposed without a commit.
            transaction.Rollback();
            string message = string.IsNullOrWhiteSpace(draft.Barcode)
                ? "That product could not be saved; it conflicts with an existing one."
                : $"Barcode '{draft.Barcode}' is already used by another product in this shop.";
            return Task.FromResult(ProductSaveResult.Failed(message));
        }
    }

    /// <summary>
    /// Delete and restore only set is_deleted, updated_at and sync_status, so a restored product
    /// keeps its stock and details.
    /// </summary>
    public Task<ProductSaveResult> DeleteAsync(string uuid, string shopUuid,
        CancellationToken cancellationToken = default) =>
        SetDeletedAsync(uuid, shopUuid, true);

    public Task<ProductSaveResult> RestoreAsync(string uuid, string shopUuid,
        CancellationToken cancellationToken = default) =>
        SetDeletedAsync(uuid, shopUuid, false);

    /// <summary>
    /// The update is scoped by shop, so a uuid belonging to another shop matches nothing and fails
    /// as if the product were missing.
    /// </summary>
    private Task<ProductSaveResult> SetDeletedAsync(string uuid, string shopUuid, bool isDeleted)
    {
        string now = Now();
        using SqliteConnection connection = connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();
        using (SqliteCommand update = connection.CreateCommand())
        {
            update.Transaction = transaction;
            update.CommandText =
                """
                UPDATE products
                SET is_deleted = $deleted, updated_at = $now, sync_status = 'pending'
                WHERE uuid = $uuid AND shop_uuid = $shop;
                """;
            update.Parameters.AddWithValue("$deleted", isDeleted ? 1 : 0);
            update.Parameters.AddWithValue("$now", now);
            update.Parameters.AddWithValue("$uuid", uuid);
            update.Parameters.AddWithValue("$shop", shopUuid);
            // Zero affected rows means no such product in this shop; rolling back ends the
            // transaction, and nothing is queued.
            if (update.ExecuteNonQuery() == 0)
            {
                transaction.Rollback();
                return Task.FromResult(ProductSaveResult.Failed("That product is no longer here."));
            }
        }

        // The document carries only identity, the flag and timestamps, with no details or stock.
        // createdAt is read back from the row and falls back to now.
        var payload = new JsonObject
        {
            ["uuid"] = uuid,
            ["isDeleted"] = isDeleted,
            ["createdAt"] = CreatedAt(connection, transaction, uuid, now),
            ["updatedAt"] = now,
            [SyncRegistry.Get(Entity).ScopeDeviceKey] = shopUuid,
        };
        SqliteOutbox.Enqueue(connection, transaction, Entity, uuid, payload.ToJsonString(), shopUuid);
        transaction.Commit();
        return Task.FromResult(ProductSaveResult.Ok(uuid));
    }

    /// <summary>
    /// Null when no row has this uuid or its stock is NULL. Stock is written as a double and
    /// converted back to decimal with the invariant culture.
    /// </summary>
    private static decimal? CurrentStock(SqliteConnection connection, SqliteTransaction transaction,
        string uuid)
    {
        using SqliteCommand query = connection.CreateCommand();
        query.Transaction = transaction;
        query.CommandText = "SELECT stock FROM products WHERE uuid = $uuid;";
        query.Parameters.AddWithValue("$uuid", uuid);
        object? value = query.ExecuteScalar();
        return value is null or DBNull ? null : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
    }

    private static void Write(SqliteConnection connection, SqliteTransaction transaction,
        ProductDraft draft, string uuid, string shopUuid, string now, bool setStock)
    {
        using SqliteCommand insert = connection.CreateCommand();
        insert.Transaction = transaction;
        // On conflict, stock, portions and stock settings are updated only when this save set
        // them. An empty string drops the clause, so those columns keep their stored values, while
        // an insert still fills every column from the parameters.
        string stockLine = setStock ? "stock = excluded.stock," : "";
        string portionsLine = draft.SetPortions ? "portions = excluded.portions," : "";
        string stockSettingsLine = draft.SetStockSettings
            ? "tracks_stock = excluded.tracks_stock, reorder_level = excluded.reorder_level, " +
              "reorder_quantity = excluded.reorder_quantity,"
            : "";
        // Upsert on uuid: a first save inserts the row as pending and not deleted, and a later
        // save rewrites the listed columns and marks it pending again. shop_uuid, created_at and
        // is_deleted are not in the update list, so an edit never moves, re-dates or undeletes a
        // product.
        insert.CommandText =
            $"""
            INSERT INTO products (uuid, name, buying_price, retail_price, wholesale_price,
                                  stock, barcode, description, category_uuid, unit_uuid,
                                  expiry_date, portions, tracks_stock, reorder_level, reorder_quantity, shop_uuid,
                                  created_at, updated_at, sync_status, is_deleted)
            VALUES ($uuid, $name, $buying, $retail, $wholesale, $stock, $barcode,
                    $description, $category, $unit, $expiry, $portions, $tracks, $level, $reorderQty, $shop, $now, $now, 'pending', 0)
            ON CONFLICT (uuid) DO UPDATE SET
                name = excluded.name,
                buying_price = excluded.buying_price,
                retail_price = excluded.retail_price,
                wholesale_price = excluded.wholesale_price,
                {stockLine}
                {portionsLine}
                {stockSettingsLine}
                barcode = excluded.barcode,
                description = excluded.description,
                category_uuid = excluded.category_uuid,
                unit_uuid = excluded.unit_uuid,
                expiry_date = excluded.expiry_date,
                updated_at = excluded.updated_at,
                sync_status = 'pending';
            """;
        insert.Parameters.AddWithValue("$uuid", uuid);
        insert.Parameters.AddWithValue("$name", draft.Name.Trim());
        // Decimals are bound as doubles, so prices and quantities are stored with double precision
        // rather than as exact decimals.
        insert.Parameters.AddWithValue("$buying", (double)draft.BuyingPrice);
        insert.Parameters.AddWithValue("$retail", (double)draft.RetailPrice);
        insert.Parameters.AddWithValue("$wholesale", Nullable(draft.WholesalePrice is decimal w ? (double)w : null));
        // Stock is bound even when setStock is false; the conflict branch ignores it then, but an
        // insert stores draft.Stock or 0.
        insert.Parameters.AddWithValue("$stock", (double)(draft.Stock ?? 0));
        // Blank turns empty or whitespace-only text into NULL rather than an empty string.
        insert.Parameters.AddWithValue("$barcode", Nullable(Blank(draft.Barcode)));
        insert.Parameters.AddWithValue("$description", Nullable(Blank(draft.Description)));
        insert.Parameters.AddWithValue("$category", Nullable(Blank(draft.CategoryUuid)));
        insert.Parameters.AddWithValue("$unit", Nullable(Blank(draft.UnitUuid)));
        insert.Parameters.AddWithValue("$expiry", Nullable(Date(draft.ExpiryDate)));
        // Portions are stored as the JSON they travel as. NULL unless this
        // save was entered with portions in mind, so a stock-only edit
        // leaves them out.
        insert.Parameters.AddWithValue("$portions",
            Nullable(draft.SetPortions ? Blank(draft.Portions) : null));
        // tracks_stock is stored as 0 or 1; on an edit, it and the two reorder values take effect
        // only when SetStockSettings is true.
        insert.Parameters.AddWithValue("$tracks", draft.TracksStock ? 1 : 0);
        insert.Parameters.AddWithValue("$level", Nullable((double?)draft.ReorderLevel));
        insert.Parameters.AddWithValue("$reorderQty", Nullable((double?)draft.ReorderQuantity));
        insert.Parameters.AddWithValue("$shop", shopUuid);
        insert.Parameters.AddWithValue("$now", now);

        insert.ExecuteNonQuery();
    }

    // Only a stock change enters the ledger.
    private static void RecordStockChange(SqliteConnection connection, SqliteTransaction transaction,
        string productUuid, string shopUuid, decimal previous, decimal next, string adjustmentType,
        string now)
    {
        // The adjustment uuid comes first because the movement row points back to it through
        // reference_uuid and the queued document uses it as its identity.
        string adjustmentUuid = Guid.NewGuid().ToString();
        using (SqliteCommand adjust = connection.CreateCommand())
        {
            adjust.Transaction = transaction;
            adjust.CommandText =
                """
                INSERT INTO stock_adjustments (uuid, product_uuid, shop_uuid, previous_quantity,
                                               next_quantity, adjustment_type, created_at,
                                               updated_at, sync_status, is_deleted)
                VALUES ($uuid, $product, $shop, $previous, $next, $type, $now, $now, 'pending', 0);
                """;
            adjust.Parameters.AddWithValue("$uuid", adjustmentUuid);
            adjust.Parameters.AddWithValue("$product", productUuid);
            adjust.Parameters.AddWithValue("$shop", shopUuid);
            adjust.Parameters.AddWithValue("$previous", (double)previous);
            adjust.Parameters.AddWithValue("$next", (double)next);
            adjust.Parameters.AddWithValue("$type", adjustmentType);
            adjust.Parameters.AddWithValue("$now", now);
            adjust.ExecuteNonQuery();
        }

        // The movement holds the signed delta, next minus previous, so 10 to 7 stores -3, with the
        // adjustment type as its reason. Unlike the adjustment, it is not queued for sync here.
        using (SqliteCommand movement = connection.CreateCommand())
        {
            movement.Transaction = transaction;
            movement.CommandText =
                """
                INSERT INTO stock_movements (uuid, product_uuid, shop_uuid, delta, reason,
                                             reference_uuid, created_at)
                VALUES ($uuid, $product, $shop, $delta, $reason, $reference, $now);
                """;
            movement.Parameters.AddWithValue("$uuid", Guid.NewGuid().ToString());
            movement.Parameters.AddWithValue("$product", productUuid);
            movement.Parameters.AddWithValue("$shop", shopUuid);
            movement.Parameters.AddWithValue("$delta", (double)(next - previous));
            movement.Parameters.AddWithValue("$reason", adjustmentType);
            movement.Parameters.AddWithValue("$reference", adjustmentUuid);
            movement.Parameters.AddWithValue("$now", now);
            movement.ExecuteNonQuery();
        }

        // The adjustment document takes its scope key from the StockAdjustments registry entry
        // rather than Products, and carries absolute previous and next quantities rather than a
        // delta.
        var ledger = new JsonObject
        {
            ["uuid"] = adjustmentUuid,
            ["isDeleted"] = false,
            ["createdAt"] = now,
            ["updatedAt"] = now,
            [SyncRegistry.Get("StockAdjustments").ScopeDeviceKey] = shopUuid,
            ["productUuid"] = productUuid,
            ["previousQuantity"] = previous,
            ["nextQuantity"] = next,
            ["adjustmentType"] = adjustmentType,
        };
        SqliteOutbox.Enqueue(connection, transaction, "StockAdjustments", adjustmentUuid,
            ledger.ToJsonString(), shopUuid);
    }

    // Only the fields this save actually carried travel. A create sends all of
    // them; an edit omits stock unless it changed, the image column never
    // travels, and a save that never set portions, or stock settings, omits
    // those columns.
    private static string Payload(ProductDraft draft, string uuid, string shopUuid, string now,
        bool isNew, bool stockChanged, decimal stockMovement, SqliteConnection connection,
        SqliteTransaction transaction)
    {
        var entity = SyncRegistry.Get(Entity);
        // For an edit, createdAt comes from the stored row, so the document keeps the original
        // creation time.
        var payload = new JsonObject
        {
            ["uuid"] = uuid,
            ["isDeleted"] = false,
            ["createdAt"] = isNew ? now : CreatedAt(connection, transaction, uuid, now),
            ["updatedAt"] = now,
            [entity.ScopeDeviceKey] = shopUuid,
        };
        // The registry's device keys drive which fields go out. A key Omit rejects, including any
        // key it does not list, is skipped, and a kept key the switch does not know gets JSON
        // null.
        foreach (string deviceKey in entity.DeviceToColumn.Keys)
        {
            if (Omit(deviceKey, isNew, stockChanged, draft.SetPortions, draft.SetStockSettings))
                continue;
            // Decimals and bools convert implicitly to JsonNode. Blank text, missing dates and
            // absent numbers become explicit JSON null, so a cleared field travels as null rather
            // than being left out. Portions text is parsed so it travels nested, not as a string.
            // Text that is not valid JSON makes JsonNode.Parse throw, which is not caught and
            // leaves the save uncommitted.
            payload[deviceKey] = deviceKey switch
            {
                "name" => draft.Name.Trim(),
                "buyingPrice" => draft.BuyingPrice,
                "retailPrice" => draft.RetailPrice,
                "wholesalePrice" => draft.WholesalePrice is { } wholesale ? wholesale : (JsonNode?)null,
                "stock" => draft.Stock ?? 0,
                "barcode" => Blank(draft.Barcode) is { } barcode ? barcode : (JsonNode?)null,
                "description" => Blank(draft.Description) is { } description ? description : (JsonNode?)null,
                "categoryUuid" => Blank(draft.CategoryUuid) is { } category ? category : (JsonNode?)null,
                "unitUuid" => Blank(draft.UnitUuid) is { } unit ? unit : (JsonNode?)null,
                "expiryDate" => Date(draft.ExpiryDate) is { } expiry ? expiry : (JsonNode?)null,
                "portions" => Blank(draft.Portions) is { } portions ? JsonNode.Parse(portions) : null,
                "tracksStock" => draft.TracksStock,
                "reorderLevel" => draft.ReorderLevel is { } level ? level : (JsonNode?)null,
                "reorderQuantity" => draft.ReorderQuantity is { } quantity ? quantity : (JsonNode?)null,
                _ => null,
            };
        }
        // stockDelta accompanies the new absolute stock only on edits; for 10 saved as 7 it is -3.
        // A create carries no delta.
        if (stockChanged && !isNew)
            payload["stockDelta"] = stockMovement;
        return payload.ToJsonString();
    }

    /// <summary>
    /// Returns true for a key to leave out. For stock, an edit omits it unless it changed, and a
    /// create sends it every time.
    /// </summary>
    private static bool Omit(string deviceKey, bool isNew, bool stockChanged, bool setPortions,
        bool setStockSettings) =>
        deviceKey switch
        {
            "stock" => !isNew && !stockChanged,
            "image" => true,
            // Portions are a remote enrichment: only a save that entered them
            // carries the field, so a stock-only edit cannot wipe a wholesale
            // configuration a colleague made on another till.
            "portions" => !setPortions,
            // The same rule for the stock settings: a save that did not set
            // them leaves the switch and the two levels out of the payload.
            "tracksStock" or "reorderLevel" or "reorderQuantity" => !setStockSettings,
            "name" or "buyingPrice" or "retailPrice" or "wholesalePrice" or "barcode"
                or "description" or "categoryUuid" or "unitUuid" or "expiryDate" => false,
            _ => true,
        };

    /// <summary>
    /// Reads the stored creation time within the transaction; a missing row or a non-text value
    /// yields the fallback.
    /// </summary>
    private static string CreatedAt(SqliteConnection connection, SqliteTransaction transaction,
        string uuid, string fallback)
    {
        using SqliteCommand query = connection.CreateCommand();
        query.Transaction = transaction;
        query.CommandText = "SELECT created_at FROM products WHERE uuid = $uuid;";
        query.Parameters.AddWithValue("$uuid", uuid);
        return query.ExecuteScalar() as string ?? fallback;
    }

    /// <summary>
    /// Kept text is trimmed, so ' A12 ' is stored and sent as 'A12'.
    /// </summary>
    private static string? Blank(string? value) =>
        string.IsNullOrWhiteSpace(value) ? null : value.Trim();

    /// <summary>
    /// Dates are written as yyyy-MM-dd text with no time part, in both the row and the document.
    /// </summary>
    private static string? Date(DateOnly? value) =>
        value?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);

    /// <summary>
    /// ADO.NET parameters need DBNull.Value, not a C# null, to bind SQL NULL.
    /// </summary>
    private static object Nullable(object? value) => value ?? DBNull.Value;

    /// <summary>
    /// UTC truncated to whole seconds with a literal Z suffix; this fixed-width text sorts in time
    /// order.
    /// </summary>
    private static string Now() =>
        DateTimeOffset.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
}
