/*
 * Keeps a shop's product units in a local SQLite table and mirrors each write into the sync
 * outbox. Every public method opens its own connection. Create, update and delete each run in one
 * transaction that changes the product_units row and enqueues a JSON payload for the ProductUnits
 * entity, so the row and its outbox entry commit together or not at all. Rows are never removed:
 * deletion sets is_deleted, and lookups skip such rows, so a deleted unit's name and symbol can be
 * used again. Seeding defaults waits until sync_metadata records a pull, and deleting can first
 * move a unit's products to a successor.
 */
using System.Globalization;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;
using Ixvinix.Contracts.Generated;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// The local store behind the product-unit seam. A unit — <c>kg</c>,
/// <c>pc</c>, a crate — is a catalogue row of its own, owned by a shop
/// and replicated through the same outbox the rest of the catalogue
/// already rides on.
/// </summary>
/// <remarks>
/// <para>
/// Validating here keeps the guarantee in one place whatever reaches the
/// store: a name or a symbol belongs to <i>one</i> unit per shop. The
/// check is a query against the database, not any one client's memory.
/// </para>
/// </remarks>
public sealed class SqliteProductUnits : IProductUnits
{
    /// <summary>
    /// The sync entity name. The same value keys the SyncRegistry lookup, the outbox entries and
    /// the sync_metadata row that HasPulled reads.
    /// </summary>
    private const string Entity = "ProductUnits";
    /// <summary>
    /// Shared column list. Read takes these columns by position 0 to 5, so reordering them here
    /// means changing Read, and the first six columns of the UsageAsync query, to match.
    /// </summary>
    private const string Projection =
        "uuid, name, symbol, type, decimal_allowed, active";

    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IClock _clock;

    public SqliteProductUnits(
        ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    public Task<IReadOnlyList<ProductUnit>> ListAsync(
        string shopUuid, CancellationToken cancellationToken = default)
    {
        // Work runs synchronously on a connection opened per call, and the result is wrapped in a
        // completed task.
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // Only active, non-deleted units are listed, so a deactivated unit is absent here while
        // FindAsync and UsageAsync still return it.
        command.CommandText = $"""
            SELECT {Projection} FROM product_units
            WHERE shop_uuid = $shop AND is_deleted = 0 AND active = 1
            ORDER BY name;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        using var reader = command.ExecuteReader();
        var units = new List<ProductUnit>();
        while (reader.Read())
        {
            units.Add(Read(reader));
        }
        return Task.FromResult<IReadOnlyList<ProductUnit>>(units);
    }

    public Task<ProductUnit?> FindAsync(
        string shopUuid, string unitUuid, CancellationToken cancellationToken = default)
    {
        // A blank or whitespace uuid cannot match a row, so it returns null without touching the
        // database.
        if (string.IsNullOrWhiteSpace(unitUuid))
        {
            return Task.FromResult<ProductUnit?>(null);
        }

        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // There is no active filter, so an inactive unit is still found as long as it is not
        // deleted.
        command.CommandText = $"""
            SELECT {Projection} FROM product_units
            WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;
            """;
        command.Parameters.AddWithValue("$uuid", unitUuid);
        command.Parameters.AddWithValue("$shop", shopUuid);
        using var reader = command.ExecuteReader();
        return Task.FromResult(reader.Read() ? Read(reader) : null);
    }

    public Task<ProductUnit> CreateAsync(
        string shopUuid, string name, string symbol, string type,
        bool decimalAllowed, CancellationToken cancellationToken = default)
    {
        // Trimming before the lookups and the insert means " kg " and "kg" are stored and matched
        // as the same symbol.
        name = name.Trim();
        symbol = symbol.Trim();

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        // One row per symbol per shop. If the symbol is already saved,
        // hand back that row rather than raising a constraint error —
        // seeding the defaults twice must not be a fault.
        // The same holds for a name already saved under another symbol.
        var existing = FindBySymbol(connection, transaction, shopUuid, symbol)
            ?? FindByName(connection, transaction, shopUuid, name);
        if (existing is not null)
        {
            return Task.FromResult(existing);
        }

        // Guid.ToString() gives the hyphenated 36-character form, which becomes both the row key
        // and the outbox entity id.
        var uuid = Guid.NewGuid().ToString();
        var now = Iso(_clock.Now);

        using var command = connection.CreateCommand();
        // Every command that runs on a connection with an open transaction must be enlisted in it,
        // or Microsoft.Data.Sqlite rejects the command.
        command.Transaction = transaction;
        // A new row starts active and not deleted, with created_at and updated_at equal and
        // sync_status 'pending' until it is pushed.
        command.CommandText = """
            INSERT INTO product_units (uuid, name, symbol, type, decimal_allowed, active,
                                       shop_uuid, created_at, updated_at, sync_status, is_deleted)
            VALUES ($uuid, $name, $symbol, $type, $splits, 1, $shop, $at, $at, 'pending', 0);
            """;
        command.Parameters.AddWithValue("$uuid", uuid);
        command.Parameters.AddWithValue("$name", name);
        command.Parameters.AddWithValue("$symbol", symbol);
        command.Parameters.AddWithValue("$type", type);
        command.Parameters.AddWithValue("$splits", decimalAllowed ? 1 : 0);
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$at", now);
        command.ExecuteNonQuery();

        // The payload repeats the row's fields under camel-case keys. The shop uuid goes under
        // whatever scope key the sync registry names for this entity.
        var payload = new JsonObject
        {
            ["uuid"] = uuid,
            ["isDeleted"] = false,
            ["createdAt"] = now,
            ["updatedAt"] = now,
            [SyncRegistry.Get(Entity).ScopeDeviceKey] = shopUuid,
            ["name"] = name,
            ["symbol"] = symbol,
            ["type"] = type,
            ["decimalAllowed"] = decimalAllowed,
            ["active"] = true,
        };
        // The outbox entry is written inside the same transaction as the insert, so a failure
        // before Commit leaves neither of them.
        SqliteOutbox.Enqueue(connection, transaction, Entity, uuid, payload.ToJsonString(), shopUuid);
        transaction.Commit();

        return Task.FromResult(new ProductUnit
        {
            Uuid = uuid,
            Name = name,
            Symbol = symbol,
            Type = type,
            DecimalAllowed = decimalAllowed,
        });
    }

    /// <summary>
    /// Only adds the defaults once this client has pulled. On a fresh
    /// shop that has never synced we would otherwise seed a second copy
    /// of <c>kg</c> locally, and the first pull would collide with it.
    /// </summary>
    public async Task<int> SeedDefaultsAsync(
        string shopUuid, CancellationToken cancellationToken = default)
    {
        if (!HasPulled(shopUuid))
        {
            return 0;
        }

        // Reuses ListAsync, so only active units count as taken here.
        var existing = await ListAsync(shopUuid, cancellationToken).ConfigureAwait(false);
        // Stored symbols are trimmed and compared ignoring case. If "KG" is already saved, a
        // default whose symbol is "kg" is skipped.
        var taken = existing.Select(unit => unit.Symbol.Trim()).ToHashSet(StringComparer.OrdinalIgnoreCase);

        var added = 0;
        foreach (var seed in IProductUnits.Defaults)
        {
            if (taken.Contains(seed.Symbol))
            {
                continue;
            }
            await CreateAsync(shopUuid, seed.Name, seed.Symbol, seed.Type, seed.DecimalAllowed, cancellationToken)
                .ConfigureAwait(false);
            // Counts each CreateAsync call. CreateAsync may hand back a row that already exists
            // instead of inserting one.
            added++;
        }
        return added;
    }

    public Task<IReadOnlyList<UnitUsage>> UsageAsync(
        string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // The LEFT JOIN keeps units with no products. COUNT(p.uuid) ignores the NULLs the join
        // supplies, so such a unit reports 0 rather than 1. Inactive units are included.
        command.CommandText = """
            SELECT u.uuid, u.name, u.symbol, u.type, u.decimal_allowed, u.active, COUNT(p.uuid)
            FROM product_units u
            LEFT JOIN products p
                   ON p.unit_uuid = u.uuid
                  AND p.shop_uuid = u.shop_uuid
                  AND p.is_deleted = 0
            WHERE u.shop_uuid = $shop AND u.is_deleted = 0
            GROUP BY u.uuid, u.name, u.symbol, u.type, u.decimal_allowed, u.active
            ORDER BY u.name;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        using var reader = command.ExecuteReader();
        var usages = new List<UnitUsage>();
        while (reader.Read())
        {
            // Column 6 is the product count that follows the six projection columns Read consumes.
            usages.Add(new UnitUsage(Read(reader), reader.GetInt32(6)));
        }
        return Task.FromResult<IReadOnlyList<UnitUsage>>(usages);
    }

    public Task<CatalogueChangeResult> UpdateAsync(
        string shopUuid, string uuid, string name, string symbol, string type,
        bool decimalAllowed, bool active, CancellationToken cancellationToken = default)
    {
        // Null name or symbol become empty strings, which ValidateUnit then rejects with a message
        // instead of the call throwing.
        name = (name ?? string.Empty).Trim();
        symbol = (symbol ?? string.Empty).Trim();

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        // The lookup checks that the unit exists and is not deleted, and also supplies the
        // created_at the outbox payload must repeat.
        var createdAt = UnitCreatedAt(connection, transaction, shopUuid, uuid);
        if (createdAt is null)
        {
            // Returning before Commit leaves the transaction uncommitted, and disposing it rolls
            // back, so nothing has changed.
            return Task.FromResult(CatalogueChangeResult.Failed("That unit is no longer here."));
        }

        // Validation runs inside the transaction, so the clash check sees the same state the
        // update will write into.
        var problem = ValidateUnit(connection, transaction, shopUuid, uuid, name, symbol, type);
        if (problem is not null)
        {
            return Task.FromResult(CatalogueChangeResult.Failed(problem));
        }

        var now = Iso(_clock.Now);
        using (var update = connection.CreateCommand())
        {
            update.Transaction = transaction;
            update.CommandText = """
                UPDATE product_units
                SET name = $name, symbol = $symbol, type = $type, decimal_allowed = $splits,
                    active = $active, updated_at = $at, sync_status = 'pending'
                WHERE uuid = $uuid AND shop_uuid = $shop;
                """;
            update.Parameters.AddWithValue("$name", name);
            update.Parameters.AddWithValue("$symbol", symbol);
            update.Parameters.AddWithValue("$type", type);
            update.Parameters.AddWithValue("$splits", decimalAllowed ? 1 : 0);
            update.Parameters.AddWithValue("$active", active ? 1 : 0);
            update.Parameters.AddWithValue("$at", now);
            update.Parameters.AddWithValue("$uuid", uuid);
            update.Parameters.AddWithValue("$shop", shopUuid);
            update.ExecuteNonQuery();
        }

        // The payload carries the original createdAt with a fresh updatedAt, plus every editable
        // field including active.
        var payload = new JsonObject
        {
            ["uuid"] = uuid,
            ["isDeleted"] = false,
            ["createdAt"] = createdAt,
            ["updatedAt"] = now,
            [SyncRegistry.Get(Entity).ScopeDeviceKey] = shopUuid,
            ["name"] = name,
            ["symbol"] = symbol,
            ["type"] = type,
            ["decimalAllowed"] = decimalAllowed,
            ["active"] = active,
        };
        SqliteOutbox.Enqueue(connection, transaction, Entity, uuid, payload.ToJsonString(), shopUuid);
        transaction.Commit();

        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    /// <summary>
    /// With no successor, a unit still used by any product cannot be deleted.
    /// </summary>
    public Task<CatalogueChangeResult> DeleteAsync(
        string shopUuid, string uuid, CancellationToken cancellationToken = default)
        => DeleteAsync(shopUuid, uuid, null, cancellationToken);

    public Task<CatalogueChangeResult> DeleteAsync(
        string shopUuid, string uuid, string? successorUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        var createdAt = UnitCreatedAt(connection, transaction, shopUuid, uuid);
        if (createdAt is null)
        {
            return Task.FromResult(CatalogueChangeResult.Failed("That unit is no longer here."));
        }

        // The products move to the replacement first, in the same transaction, so the count below
        // finds the unit free and the products never point at a unit that is gone.
        if (successorUuid is not null)
        {
            // The successor must exist in the same shop and not be deleted before any product is
            // moved onto it.
            if (UnitCreatedAt(connection, transaction, shopUuid, successorUuid) is null)
            {
                return Task.FromResult(CatalogueChangeResult.Failed("The unit to replace it with is not here."));
            }
            // Passes the products column and its payload field name with the old and new unit
            // uuids, and runs inside the same transaction so a later failure rolls the move back
            // too.
            LocalWrite.MoveProducts(connection, transaction, shopUuid, "unit_uuid", "unitUuid", uuid, successorUuid, Iso(_clock.Now));
        }

        using (var count = connection.CreateCommand())
        {
            count.Transaction = transaction;
            // The correlated subquery counts live products of this shop that point at the unit,
            // after any move above.
            count.CommandText = """
                SELECT u.name, (SELECT COUNT(*) FROM products p
                WHERE p.unit_uuid = u.uuid AND p.shop_uuid = u.shop_uuid AND p.is_deleted = 0)
                FROM product_units u
                WHERE u.uuid = $uuid AND u.shop_uuid = $shop;
                """;
            count.Parameters.AddWithValue("$uuid", uuid);
            count.Parameters.AddWithValue("$shop", shopUuid);
            using var reader = count.ExecuteReader();
            if (reader.Read())
            {
                var used = reader.GetInt32(1);
                if (used > 0)
                {
                    // Builds the noun from the count: 1 gives "1 product", 3 gives "3 products".
                    return Task.FromResult(CatalogueChangeResult.Failed(
                        $"\"{reader.GetString(0)}\" is used by {used} product{(used == 1 ? "" : "s")}. " +
                        "Change those first."));
                }
            }
        }

        var now = Iso(_clock.Now);
        using (var delete = connection.CreateCommand())
        {
            delete.Transaction = transaction;
            // A soft delete keeps the row so the deletion can sync, and every lookup in this class
            // then skips it.
            delete.CommandText = """
                UPDATE product_units
                SET is_deleted = 1, updated_at = $at, sync_status = 'pending'
                WHERE uuid = $uuid AND shop_uuid = $shop;
                """;
            delete.Parameters.AddWithValue("$at", now);
            delete.Parameters.AddWithValue("$uuid", uuid);
            delete.Parameters.AddWithValue("$shop", shopUuid);
            delete.ExecuteNonQuery();
        }

        // A deletion payload carries only identity, the deleted flag, timestamps and shop scope,
        // not name or symbol.
        var payload = new JsonObject
        {
            ["uuid"] = uuid,
            ["isDeleted"] = true,
            ["createdAt"] = createdAt,
            ["updatedAt"] = now,
            [SyncRegistry.Get(Entity).ScopeDeviceKey] = shopUuid,
        };
        SqliteOutbox.Enqueue(connection, transaction, Entity, uuid, payload.ToJsonString(), shopUuid);
        transaction.Commit();

        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    /// <summary>
    /// Returns a user-facing message for the first rule broken, or null when the edit may go ahead.
    /// Checks run in order: name present and within 255 characters, symbol present and within 16,
    /// type listed in UnitTypes.All by exact, case-sensitive match, then clashes.
    /// </summary>
    private static string? ValidateUnit(
        SqliteConnection connection, SqliteTransaction transaction,
        string shopUuid, string uuid, string name, string symbol, string type)
    {
        if (name.Length == 0)
        {
            return "Give the unit a name.";
        }
        if (name.Length > 255)
        {
            return "Keep the name under 255 characters.";
        }
        if (symbol.Length == 0)
        {
            return "Give the unit a short symbol, like kg.";
        }
        if (symbol.Length > 16)
        {
            return "Keep the symbol to 16 characters or fewer.";
        }
        if (!UnitTypes.All.Contains(type, StringComparer.Ordinal))
        {
            return "Pick a kind of unit.";
        }

        // The unit's own uuid is excluded — renaming it to what it already
        // is is an edit, not a clash. Both columns are checked at once.
        using var check = connection.CreateCommand();
        check.Transaction = transaction;
        // Each scalar subquery yields 1 when a clash exists and NULL otherwise. The outer SELECT
        // has no FROM, so it always returns exactly one row and the single Read below always has
        // data.
        check.CommandText = """
            SELECT
                (SELECT 1 FROM product_units
                 WHERE shop_uuid = $shop AND is_deleted = 0 AND uuid <> $uuid
                   AND lower(trim(name)) = lower($name) LIMIT 1),
                (SELECT 1 FROM product_units
                 WHERE shop_uuid = $shop AND is_deleted = 0 AND uuid <> $uuid
                   AND lower(trim(symbol)) = lower($symbol) LIMIT 1);
            """;
        check.Parameters.AddWithValue("$shop", shopUuid);
        check.Parameters.AddWithValue("$uuid", uuid);
        check.Parameters.AddWithValue("$name", name);
        check.Parameters.AddWithValue("$symbol", symbol);
        using var reader = check.ExecuteReader();
        reader.Read();

        // A name clash is reported ahead of a symbol clash, so when both collide only the name
        // message is shown.
        if (!reader.IsDBNull(0))
        {
            return $"\"{name}\" already exists in this shop.";
        }
        return reader.IsDBNull(1)
            ? null
            : $"Another unit in this shop already uses the symbol \"{symbol}\".";
    }

    /// <summary>
    /// Returns created_at for a live unit in the shop. ExecuteScalar gives null for no row, and the
    /// as-cast turns a NULL column into null as well, so null means "not available" to the callers.
    /// </summary>
    private static string? UnitCreatedAt(
        SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string uuid)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = """
            SELECT created_at FROM product_units
            WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;
            """;
        command.Parameters.AddWithValue("$uuid", uuid);
        command.Parameters.AddWithValue("$shop", shopUuid);
        return command.ExecuteScalar() as string;
    }

    /// <summary>
    /// Uses its own connection outside any transaction. A missing sync_metadata row, a NULL value
    /// or an empty string all count as never pulled.
    /// </summary>
    private bool HasPulled(string shopUuid)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        command.CommandText = """
            SELECT last_pulled_at FROM sync_metadata
            WHERE sync_entity_name = $entity AND shop_uuid = $shop;
            """;
        command.Parameters.AddWithValue("$entity", Entity);
        command.Parameters.AddWithValue("$shop", shopUuid);
        var lastPulled = command.ExecuteScalar() as string;
        return !string.IsNullOrEmpty(lastPulled);
    }

    private static ProductUnit? FindBySymbol(
        SqliteConnection connection, SqliteTransaction transaction,
        string shopUuid, string symbol)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        // Both sides are trimmed and lowercased, so a stored " KG" matches an incoming "kg". LIMIT
        // 1 picks one row if several match.
        command.CommandText = $"""
            SELECT {Projection} FROM product_units
            WHERE shop_uuid = $shop AND is_deleted = 0
              AND lower(trim(symbol)) = lower(trim($symbol))
            LIMIT 1;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$symbol", symbol);
        using var reader = command.ExecuteReader();
        return reader.Read() ? Read(reader) : null;
    }

    private static ProductUnit? FindByName(
        SqliteConnection connection, SqliteTransaction transaction,
        string shopUuid, string name)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        // Same matching as FindBySymbol but on name. CreateAsync consults it only when no symbol
        // matched.
        command.CommandText = $"""
            SELECT {Projection} FROM product_units
            WHERE shop_uuid = $shop AND is_deleted = 0
              AND lower(trim(name)) = lower(trim($name))
            LIMIT 1;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$name", name);
        using var reader = command.ExecuteReader();
        return reader.Read() ? Read(reader) : null;
    }

    /// <summary>
    /// Converts to UTC and drops fractional seconds, so 14:30:15.7 at +02:00 is written as
    /// 12:30:15Z. T and Z are not format specifiers here and come out as literal characters.
    /// </summary>
    private static string Iso(DateTimeOffset value) =>
        value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

    /// <summary>
    /// Reads columns by position in Projection order. decimal_allowed and active are stored as 0 or
    /// 1, and any nonzero value reads as true.
    /// </summary>
    private static ProductUnit Read(SqliteDataReader reader) =>
        new()
        {
            Uuid = reader.GetString(0),
            Name = reader.GetString(1),
            Symbol = reader.GetString(2),
            Type = reader.GetString(3),
            DecimalAllowed = reader.GetInt64(4) != 0,
            IsActive = reader.GetInt64(5) != 0,
        };
}
