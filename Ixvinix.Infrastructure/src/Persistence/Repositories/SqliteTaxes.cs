/*
 * Stores taxes in SQLite, with each row belonging to one shop, and every query and update filtered
 * by shop_uuid. Create and update share Save, which trims the name, rounds the rate, validates
 * both, writes the row and queues a change record in one transaction. Delete soft-deletes a live
 * tax without checking whether it is in use. On update and delete, created_at is read back from
 * the row so the queued record keeps the original value.
 */
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>SQLite-backed taxes, shop-scoped. Deleting a tax only marks the row as deleted.</summary>
public sealed class SqliteTaxes : ITaxes
{
    private const string Entity = "Taxes";
    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IClock _clock;

    public SqliteTaxes(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    public Task<IReadOnlyList<TaxRecord>> ListAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        command.CommandText =
            """
            SELECT uuid, name, rate, is_active FROM taxes
            WHERE shop_uuid = $shop AND is_deleted = 0
            ORDER BY is_active DESC, name COLLATE NOCASE;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);

        using var reader = command.ExecuteReader();
        var taxes = new List<TaxRecord>();
        while (reader.Read())
        {
            // Rate comes back as a double from the column and is cast to decimal. Any non-zero
            // is_active reads as active.
            taxes.Add(new TaxRecord(reader.GetString(0), reader.GetString(1), (decimal)reader.GetDouble(2), reader.GetInt64(3) != 0));
        }

        return Task.FromResult<IReadOnlyList<TaxRecord>>(taxes);
    }

    public Task<CatalogueChangeResult> CreateAsync(string shopUuid, string name, decimal rate, bool isActive, CancellationToken cancellationToken = default)
        => Save(shopUuid, null, name, rate, isActive);

    public Task<CatalogueChangeResult> UpdateAsync(string shopUuid, string uuid, string name, decimal rate, bool isActive, CancellationToken cancellationToken = default)
        => Save(shopUuid, uuid, name, rate, isActive);

    private Task<CatalogueChangeResult> Save(string shopUuid, string? uuid, string name, decimal rate, bool isActive)
    {
        name = (name ?? string.Empty).Trim();
        // Rounding runs before the range check, to two places with halves away from zero. For
        // example, 7.125 becomes 7.13, and 100.004 becomes 100.00, which then passes.
        rate = Math.Round(rate, 2, MidpointRounding.AwayFromZero);

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        string? createdAt = null;
        if (uuid is not null)
        {
            // The type pattern fails both when no row matches and when the value is not a string.
            // A missing, deleted or other-shop tax ends here, and the uncommitted transaction
            // rolls back on dispose.
            if (LocalWrite.Scalar(connection, transaction,
                    "SELECT created_at FROM taxes WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;",
                    ("$uuid", uuid), ("$shop", shopUuid)) is not string found)
            {
                return Task.FromResult(CatalogueChangeResult.Failed("That tax is no longer here."));
            }

            createdAt = found;
        }

        // The first failing check wins, in this order: empty name, over 255 characters, rate
        // outside 0 to 100 inclusive, then a case-insensitive clash with another live tax in this
        // shop. On update, $ignore excludes the tax itself from that clash check.
        var problem = name.Length switch
        {
            0 => "Give the tax a name.",
            > 255 => "Keep the name under 255 characters.",
            _ when rate is < 0m or > 100m => "The rate is a percentage from 0 to 100.",
            _ when LocalWrite.Scalar(connection, transaction,
                    "SELECT 1 FROM taxes\nWHERE shop_uuid = $shop AND is_deleted = 0 AND lower(trim(name)) = lower($name)\n  AND ($ignore IS NULL OR uuid <> $ignore) LIMIT 1;",
                    ("$shop", shopUuid), ("$name", name), ("$ignore", (object?)uuid)) is not null
                => $"\"{name}\" already exists in this shop.",
            _ => null,
        };

        if (problem is not null)
        {
            return Task.FromResult(CatalogueChangeResult.Failed(problem));
        }

        var at = LocalWrite.Iso(_clock.Now);
        var taxUuid = uuid ?? Guid.NewGuid().ToString();

        // Rate is bound as a double. The update also filters by shop, so a uuid from another shop
        // matches no row.
        LocalWrite.Execute(connection, transaction,
            uuid is null
                ? "INSERT INTO taxes (uuid, name, rate, is_active, shop_uuid, created_at, updated_at, sync_status, is_deleted)\nVALUES ($uuid, $name, $rate, $active, $shop, $at, $at, 'pending', 0);"
                : "UPDATE taxes SET name = $name, rate = $rate, is_active = $active, updated_at = $at, sync_status = 'pending'\nWHERE uuid = $uuid AND shop_uuid = $shop;",
            ("$uuid", taxUuid), ("$name", name), ("$rate", (double)rate), ("$active", isActive ? 1 : 0), ("$shop", shopUuid), ("$at", at));

        // The queued record carries the rounded decimal rate. Its created_at comes from the lookup
        // on update, or is the current time on create.
        var record = LocalWrite.Record(Entity, taxUuid, shopUuid, createdAt ?? at, at, deleted: false);
        record["name"] = name;
        record["rate"] = rate;
        record["isActive"] = isActive;
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, record);

        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(taxUuid));
    }

    /// <summary>
    /// A tax that is live in this shop is soft-deleted at once; there is no usage check, unlike for
    /// payment methods.
    /// </summary>
    public Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        if (LocalWrite.Scalar(connection, transaction,
                "SELECT created_at FROM taxes WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;",
                ("$uuid", uuid), ("$shop", shopUuid)) is not string createdAt)
        {
            return Task.FromResult(CatalogueChangeResult.Failed("That tax is no longer here."));
        }

        var at = LocalWrite.Iso(_clock.Now);
        LocalWrite.Execute(connection, transaction,
            "UPDATE taxes SET is_deleted = 1, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid AND shop_uuid = $shop;",
            ("$at", at), ("$uuid", uuid), ("$shop", shopUuid));
        // The deletion record keeps the original created_at and commits together with the
        // is_deleted flag.
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, LocalWrite.Record(Entity, uuid, shopUuid, createdAt, at, deleted: true));

        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }
}
