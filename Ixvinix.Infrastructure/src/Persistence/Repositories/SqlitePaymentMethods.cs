/*
 * Stores payment methods in SQLite. A row with a null shop_uuid is visible to every shop, and
 * other rows only to their own shop. Create and update share one Save path that trims and
 * validates the name, writes the row and queues a change record in a single transaction. Delete
 * refuses while live sale_payments rows reference the method, and otherwise soft-deletes it. Each
 * write first calls Existing, which confirms the row is visible to the shop and supplies its
 * original created_at for the queued record.
 */
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>SQLite-backed payment methods, scoped to the shop or shared by all shops. A method that
/// has taken a payment can't be deleted, only switched off.</summary>
public sealed class SqlitePaymentMethods : IPaymentMethods
{
    /// <summary>
    /// Entity tag passed to both LocalWrite.Record and LocalWrite.Enqueue, so every queued record
    /// is labelled the same way.
    /// </summary>
    private const string Entity = "PaymentMethods";
    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IClock _clock;

    public SqlitePaymentMethods(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    public Task<IReadOnlyList<PaymentMethodRecord>> ListAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // Returns this shop's live methods plus shared ones, each with its count of non-deleted
        // payments. Status DESC puts active rows (1) before inactive ones (0), then names sort
        // case-insensitively.
        command.CommandText =
            """
            SELECT m.uuid, m.name, m.status,
                   (SELECT COUNT(*) FROM sale_payments p WHERE p.payment_method_uuid = m.uuid AND p.is_deleted = 0)
            FROM payment_methods m
            WHERE (m.shop_uuid = $shop OR m.shop_uuid IS NULL) AND m.is_deleted = 0
            ORDER BY m.status DESC, m.name COLLATE NOCASE;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);

        using var reader = command.ExecuteReader();
        var methods = new List<PaymentMethodRecord>();
        while (reader.Read())
        {
            // Any non-zero status reads as active; the fourth column is the payment count.
            methods.Add(new PaymentMethodRecord(reader.GetString(0), reader.GetString(1), reader.GetInt64(2) != 0, reader.GetInt32(3)));
        }

        return Task.FromResult<IReadOnlyList<PaymentMethodRecord>>(methods);
    }

    public Task<CatalogueChangeResult> CreateAsync(string shopUuid, string name, bool isActive, CancellationToken cancellationToken = default)
        => Save(shopUuid, null, name, isActive);

    public Task<CatalogueChangeResult> UpdateAsync(string shopUuid, string uuid, string name, bool isActive, CancellationToken cancellationToken = default)
        => Save(shopUuid, uuid, name, isActive);

    public Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        // A var deconstruction pattern does not match a null tuple, so a missing, deleted or
        // other-shop row fails here. Returning without Commit lets the disposed transaction roll
        // back.
        if (Existing(connection, transaction, shopUuid, uuid) is not var (methodName, createdAt))
        {
            return Task.FromResult(CatalogueChangeResult.Failed("That payment method is no longer here."));
        }

        // Only non-deleted payments block deletion, which is the same count ListAsync reports.
        var taken = Convert.ToInt32(LocalWrite.Scalar(connection, transaction,
            "SELECT COUNT(*) FROM sale_payments WHERE payment_method_uuid = $uuid AND is_deleted = 0;",
            ("$uuid", uuid)), System.Globalization.CultureInfo.InvariantCulture);
        if (taken > 0)
        {
            return Task.FromResult(CatalogueChangeResult.Failed(
                $"\"{methodName}\" has recorded payments, so it can't be deleted. Switch it off instead."));
        }

        var at = LocalWrite.Iso(_clock.Now);
        LocalWrite.Execute(connection, transaction, "UPDATE payment_methods SET is_deleted = 1, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;",
            ("$at", at), ("$uuid", uuid));
        // Enqueue runs in the same transaction, so the soft-delete flag and the queued deletion
        // record commit together; the record keeps the original created_at.
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, LocalWrite.Record(Entity, uuid, shopUuid, createdAt, at, deleted: true));

        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    private Task<CatalogueChangeResult> Save(string shopUuid, string? uuid, string name, bool isActive)
    {
        // Trimming comes first, so a name of only spaces fails as empty, and the trimmed form is
        // what is stored.
        name = (name ?? string.Empty).Trim();

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        var existing = uuid is null ? null : Existing(connection, transaction, shopUuid, uuid);
        if (uuid is not null && existing is null)
        {
            return Task.FromResult(CatalogueChangeResult.Failed("That payment method is no longer here."));
        }

        // Checks stop at the first hit, so the database is queried only for names of 1 to 255
        // characters. On create $ignore is null and every visible row counts; on update the row
        // itself is skipped, so renaming "Cash" to "cash" passes.
        var problem = name.Length switch
        {
            0 => "Give the payment method a name.",
            > 255 => "Keep the name under 255 characters.",
            _ when LocalWrite.Scalar(connection, transaction,
                    "SELECT 1 FROM payment_methods\nWHERE (shop_uuid = $shop OR shop_uuid IS NULL) AND is_deleted = 0\n  AND lower(trim(name)) = lower($name) AND ($ignore IS NULL OR uuid <> $ignore) LIMIT 1;",
                    ("$shop", shopUuid), ("$name", name), ("$ignore", (object?)uuid)) is not null
                => $"\"{name}\" already exists in this shop.",
            _ => null,
        };

        if (problem is not null)
        {
            return Task.FromResult(CatalogueChangeResult.Failed(problem));
        }

        var at = LocalWrite.Iso(_clock.Now);
        var methodUuid = uuid ?? Guid.NewGuid().ToString();

        // An insert always sets shop_uuid to the caller's shop, so methods created here are never
        // shared. The update matches on uuid alone, because Existing has already checked that the
        // row is visible to this shop.
        LocalWrite.Execute(connection, transaction,
            uuid is null
                ? "INSERT INTO payment_methods (uuid, name, status, shop_uuid, created_at, updated_at, sync_status, is_deleted)\nVALUES ($uuid, $name, $active, $shop, $at, $at, 'pending', 0);"
                : "UPDATE payment_methods SET name = $name, status = $active, updated_at = $at, sync_status = 'pending'\nWHERE uuid = $uuid;",
            ("$uuid", methodUuid), ("$name", name), ("$active", isActive ? 1 : 0), ("$shop", shopUuid), ("$at", at));

        // An update keeps the row's original created_at; a create uses the current time for both
        // stamps.
        var record = LocalWrite.Record(Entity, methodUuid, shopUuid, existing?.CreatedAt ?? at, at, deleted: false);
        record["name"] = name;
        record["status"] = isActive;
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, record);

        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(methodUuid));
    }

    /// <summary>
    /// Yields the name and created_at of a live row that is the shop's own or shared, or null. The
    /// command is bound to the transaction so the read runs inside it.
    /// </summary>
    private static (string Name, string CreatedAt)? Existing(SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string uuid)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = "SELECT name, created_at FROM payment_methods\nWHERE uuid = $uuid AND (shop_uuid = $shop OR shop_uuid IS NULL) AND is_deleted = 0;";
        command.Parameters.AddWithValue("$uuid", uuid);
        command.Parameters.AddWithValue("$shop", shopUuid);

        using var reader = command.ExecuteReader();
        return reader.Read() ? (reader.GetString(0), reader.GetString(1)) : null;
    }
}
