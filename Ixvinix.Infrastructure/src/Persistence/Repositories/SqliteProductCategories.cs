/*
 * Keeps a shop's product categories in the local SQLite database and pairs every write with a sync
 * outbox document. Reads list live categories by name and count live products per category, plus
 * one pseudo-category for products that no live category claims. Create, update and delete each
 * run in one transaction. Validation runs first, inside that transaction, then the row write, then
 * the outbox entry, then the commit. Any early failure returns a message without committing, so
 * nothing is written. Deletes are soft, and may first move the category's products to a successor
 * category.
 */
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;
using Ixvinix.Contracts.Generated;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Maintains product categories on the shop's own machine. The upload worker
/// carries the documents it leaves in the sync outbox up to the account's
/// other devices.
/// </summary>
public sealed class SqliteProductCategories : IProductCategories
{
    /// <summary>
    /// Used as the outbox entity name and as the key for looking up the shop-scope field name in
    /// SyncRegistry.
    /// </summary>
    private const string Entity = "ProductCategories";
    /// <summary>
    /// Validate rejects lengths above these limits: a 255-character name passes and a 256-character
    /// name fails.
    /// </summary>
    private const int MaxNameLength = 255;
    private const int MaxDescriptionLength = 1000;
    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IClock _clock;

    public SqliteProductCategories(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    /// <summary>
    /// Only live rows are listed, and a null description stays null.
    /// </summary>
    public Task<IReadOnlyList<ProductCategory>> ListAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        command.CommandText =
            "SELECT uuid, name, description FROM product_categories\n" +
            "WHERE shop_uuid = $shop AND is_deleted = 0\n" +
            "ORDER BY name;";
        command.Parameters.AddWithValue("$shop", shopUuid);
        using var reader = command.ExecuteReader();
        var categories = new List<ProductCategory>();
        while (reader.Read())
        {
            categories.Add(new ProductCategory
            {
                Uuid = reader.GetString(0),
                Name = reader.GetString(1),
                Description = reader.IsDBNull(2) ? null : reader.GetString(2),
            });
        }
        return Task.FromResult<IReadOnlyList<ProductCategory>>(categories);
    }

    public Task<IReadOnlyList<CategoryTally>> TalliesAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // The product conditions sit in the ON clause rather than WHERE, so a category with no
        // live products still appears with COUNT(p.uuid) = 0 instead of dropping out.
        command.CommandText =
            "SELECT c.uuid, c.name, COUNT(p.uuid)\n" +
            "FROM product_categories c\n" +
            "LEFT JOIN products p\n" +
            "       ON p.category_uuid = c.uuid\n" +
            "      AND p.shop_uuid = c.shop_uuid\n" +
            "      AND p.is_deleted = 0\n" +
            "WHERE c.shop_uuid = $shop AND c.is_deleted = 0\n" +
            "GROUP BY c.uuid, c.name\n" +
            "ORDER BY COUNT(p.uuid) DESC, c.name;";
        command.Parameters.AddWithValue("$shop", shopUuid);
        var tallies = new List<CategoryTally>();
        // The reader is closed in its own block before the second count runs on the same
        // connection.
        using (var reader = command.ExecuteReader())
        {
            while (reader.Read())
                tallies.Add(new CategoryTally(reader.GetString(0), reader.GetString(1), reader.GetInt32(2)));
        }

        // Live products whose category is missing or belongs to a category that
        // has been removed; no category row claims them, so they get a tally of
        // their own.
        using var unfiledCommand = connection.CreateCommand();
        // A product whose category was soft-deleted also counts here, because the NOT EXISTS looks
        // only for a live category row with that uuid.
        unfiledCommand.CommandText =
            "SELECT COUNT(*) FROM products p\n" +
            "WHERE p.shop_uuid = $shop AND p.is_deleted = 0\n" +
            "  AND (p.category_uuid IS NULL OR p.category_uuid = ''\n" +
            "       OR NOT EXISTS (SELECT 1 FROM product_categories c\n" +
            "                      WHERE c.uuid = p.category_uuid AND c.is_deleted = 0));";
        unfiledCommand.Parameters.AddWithValue("$shop", shopUuid);
        var unfiled = Convert.ToInt32(unfiledCommand.ExecuteScalar(), CultureInfo.InvariantCulture);
        // The pseudo-tally is added only when there are such products. It goes last, after the
        // sorted rows, and its uuid is not a real category row.
        if (unfiled > 0)
            tallies.Add(new CategoryTally("(uncategorised)", "Uncategorised", unfiled));

        return Task.FromResult<IReadOnlyList<CategoryTally>>(tallies);
    }

    // Both timestamps are supplied here, as every other entity's local write does.
    public Task<CatalogueChangeResult> CreateAsync(string shopUuid, string name, string? description, CancellationToken cancellationToken = default)
    {
        // A null name becomes empty, which Validate then rejects.
        name = (name ?? string.Empty).Trim();
        description = Blank(description);
        using var connection = _connectionFactory.Open();
        // On an early return the transaction is disposed without a commit, and nothing has been
        // written by then.
        using var transaction = connection.BeginTransaction();

        var problem = Validate(connection, transaction, shopUuid, name, description, ignoreUuid: null);
        if (problem is not null)
            return Task.FromResult(CatalogueChangeResult.Failed(problem));

        // The uuid is generated on this device, so the row and its outbox document can be written
        // before any server sees them.
        var uuid = Guid.NewGuid().ToString();
        var now = Iso(_clock.Now);
        Execute(connection, transaction,
            "INSERT INTO product_categories (uuid, name, description, shop_uuid,\n" +
            "                                created_at, updated_at, sync_status, is_deleted)\n" +
            "VALUES ($uuid, $name, $description, $shop, $at, $at, 'pending', 0);",
            ("$uuid", uuid), ("$name", name), ("$description", (object?)description ?? DBNull.Value),
            ("$shop", shopUuid), ("$at", now));

        // The outbox entry shares the insert's transaction, so the row and its upload document
        // commit together or not at all.
        Enqueue(connection, transaction, shopUuid, Record(uuid, shopUuid, now, now, name, description));
        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    // An update must replace every editable column explicitly: leaving one out
    // would keep whatever value it already held locally, diverging silently
    // from the server. Both description and name are always written here.
    public Task<CatalogueChangeResult> UpdateAsync(string shopUuid, string uuid, string name, string? description, CancellationToken cancellationToken = default)
    {
        name = (name ?? string.Empty).Trim();
        description = Blank(description);
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        // Only a live row belonging to this shop may be edited — a soft-deleted
        // row must not be quietly resurrected through this path.
        var createdAt = CreatedAt(connection, transaction, shopUuid, uuid);
        if (createdAt is null)
            return Task.FromResult(CatalogueChangeResult.Failed("That category is no longer here."));

        // Passing the category's own uuid lets it keep its name or change only the case, for
        // example "tea" to "Tea", without clashing with itself.
        var problem = Validate(connection, transaction, shopUuid, name, description, ignoreUuid: uuid);
        if (problem is not null)
            return Task.FromResult(CatalogueChangeResult.Failed(problem));

        var now = Iso(_clock.Now);
        Execute(connection, transaction,
            "UPDATE product_categories\n" +
            "SET name = $name, description = $description, updated_at = $at, sync_status = 'pending'\n" +
            "WHERE uuid = $uuid AND shop_uuid = $shop;",
            ("$name", name), ("$description", (object?)description ?? DBNull.Value),
            ("$at", now), ("$uuid", uuid), ("$shop", shopUuid));

        // The stored createdAt is reused, so the uploaded document keeps the original creation
        // time while updatedAt moves forward.
        Enqueue(connection, transaction, shopUuid, Record(uuid, shopUuid, createdAt, now, name, description));
        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    /// <summary>
    /// Without a successor, products keep their category_uuid pointing at the deleted row, and
    /// TalliesAsync then counts them as Uncategorised.
    /// </summary>
    public Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default)
        => DeleteAsync(shopUuid, uuid, null, cancellationToken);

    public Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, string? successorUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        var createdAt = CreatedAt(connection, transaction, shopUuid, uuid);
        if (createdAt is null)
            return Task.FromResult(CatalogueChangeResult.Failed("That category is no longer here."));

        var now = Iso(_clock.Now);
        // The products move in the delete's own transaction, so none is left filed under a category
        // that is gone.
        if (successorUuid is not null)
        {
            // The successor must be a live category of the same shop. Otherwise the method returns
            // before anything is moved or deleted.
            if (CreatedAt(connection, transaction, shopUuid, successorUuid) is null)
                return Task.FromResult(CatalogueChangeResult.Failed("The category to move the products to is not here."));
            // The column name and its document field name are handed over, so the moved products
            // can be written locally and recorded for upload.
            LocalWrite.MoveProducts(connection, transaction, shopUuid, "category_uuid", "categoryUuid", uuid, successorUuid, now);
        }
        Execute(connection, transaction,
            "UPDATE product_categories\n" +
            "SET is_deleted = 1, updated_at = $at, sync_status = 'pending'\n" +
            "WHERE uuid = $uuid AND shop_uuid = $shop;",
            ("$at", now), ("$uuid", uuid), ("$shop", shopUuid));

        // Deletion is soft, and the outboxed document carries isDeleted = true.
        var record = new JsonObject
        {
            ["uuid"] = uuid,
            ["isDeleted"] = true,
            ["createdAt"] = createdAt,
            ["updatedAt"] = now,
            [SyncRegistry.Get(Entity).ScopeDeviceKey] = shopUuid,
        };
        // The delete document carries only identity, timestamps, the shop scope and the deleted
        // flag, with no name or description.
        Enqueue(connection, transaction, shopUuid, record);
        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    /// <summary>
    /// Returns the first problem found as a user-facing message, or null when the input passes. The
    /// length checks run before the database lookup. The name check ignores case and trims stored
    /// names: a stored "  Drinks" clashes with a new "drinks". SQLite's lower() folds only ASCII
    /// letters, so accented names differing only in case are not treated as the same name.
    /// </summary>
    private static string? Validate(SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string name, string? description, string? ignoreUuid)
    {
        if (name.Length == 0)
            return "Give the category a name.";
        if (name.Length > MaxNameLength)
            return $"Keep the name under {MaxNameLength} characters.";
        if (description is not null && description.Length > MaxDescriptionLength)
            return $"Keep the description under {MaxDescriptionLength} characters.";

        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText =
            "SELECT 1 FROM product_categories\n" +
            "WHERE shop_uuid = $shop AND is_deleted = 0\n" +
            "  AND lower(trim(name)) = lower($name)\n" +
            "  AND ($ignore IS NULL OR uuid <> $ignore)\n" +
            "LIMIT 1;";
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$name", name);
        // On create this binds NULL, so "$ignore IS NULL" is true and every live row is compared.
        command.Parameters.AddWithValue("$ignore", (object?)ignoreUuid ?? DBNull.Value);
        return command.ExecuteScalar() is not null
            ? $"\"{name}\" already exists in this shop."
            : null;
    }

    /// <summary>
    /// Doubles as an existence check. It returns null when the uuid is missing, soft-deleted or
    /// belongs to another shop.
    /// </summary>
    private static string? CreatedAt(SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string uuid)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText =
            "SELECT created_at FROM product_categories\n" +
            "WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;";
        command.Parameters.AddWithValue("$uuid", uuid);
        command.Parameters.AddWithValue("$shop", shopUuid);
        return command.ExecuteScalar() as string;
    }

    /// <summary>
    /// The document the upload worker pushes to the cloud: every column the
    /// contract requires present, nullable columns carried as explicit nulls.
    /// </summary>
    private static JsonObject Record(string uuid, string shopUuid, string createdAt, string updatedAt, string name, string? description)
        => new()
        {
            ["uuid"] = uuid,
            ["isDeleted"] = false,
            ["createdAt"] = createdAt,
            ["updatedAt"] = updatedAt,
            [SyncRegistry.Get(Entity).ScopeDeviceKey] = shopUuid,
            ["name"] = name,
            ["description"] = description,
        };

    /// <summary>
    /// The outbox is keyed by the document's own uuid field, and the document is stored as
    /// serialised JSON.
    /// </summary>
    private static void Enqueue(SqliteConnection connection, SqliteTransaction transaction, string shopUuid, JsonObject record)
        => SqliteOutbox.Enqueue(connection, transaction, Entity, (string)record["uuid"]!, record.ToJsonString(JsonSerializerOptions.Default), shopUuid);

    /// <summary>
    /// Binds every name/value pair as given and attaches the caller's transaction, so the write
    /// joins that transaction's commit or rollback.
    /// </summary>
    private static void Execute(SqliteConnection connection, SqliteTransaction transaction, string sql, params (string Name, object Value)[] parameters)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = sql;
        foreach (var (name, value) in parameters)
            command.Parameters.AddWithValue(name, value);
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Whitespace-only input becomes null and other input is trimmed, for example " Hot drinks "
    /// becomes "Hot drinks".
    /// </summary>
    private static string? Blank(string? value)
        => string.IsNullOrWhiteSpace(value) ? null : value.Trim();

    /// <summary>
    /// Converts to UTC and keeps whole seconds only, so two writes in the same second share the
    /// same stamp.
    /// </summary>
    private static string Iso(DateTimeOffset value)
        => value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
}
