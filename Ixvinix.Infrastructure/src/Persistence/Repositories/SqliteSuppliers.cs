/*
 * Keeps a shop's supplier book in SQLite and lists each supplier with totals from its completed
 * purchases. Create, update and soft delete each clean the draft, check it, write the row and
 * queue a sync record in one transaction, committing both together. The walk-in supplier,
 * recognised by SupplierRules.IsWalkIn, sorts first in the list, is refused by update and delete,
 * and its name is refused for any draft. Update and delete first read the live row through Current
 * inside their transaction. No method awaits anything; each returns an already-completed task.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Purchasing;
using Ixvinix.Application.Sync;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// The shop keeps one supplier book. The walk-in supplier is listed
/// first and can be neither changed nor deleted.
/// </summary>
public sealed partial class SqliteSuppliers(ISqliteConnectionFactory connectionFactory, IClock clock)
    : ISuppliers
{
    /// <summary>
    /// Sync entity name, used both as the queue's entity and inside each queued record.
    /// </summary>
    private const string Entity = "Suppliers";

    /// <summary>
    /// Suppliers with no completed, undeleted purchases still appear through the LEFT JOIN, with
    /// count 0 and zero sums from COALESCE.
    /// </summary>
    public Task<IReadOnlyList<SupplierRecord>> ListAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        const string walkInName = "Walk-in Supplier";

        using var connection = connectionFactory.Open();
        using var command = connection.CreateCommand();
        // The first ORDER BY term is 1 for a name matching the walk-in name after trimming and
        // lowercasing and 0 otherwise, so DESC puts " walk-in supplier " first and the rest follow
        // by case-insensitive name.
        command.CommandText = """
            SELECT s.uuid, s.name, s.phone, s.email, s.address,
                   COUNT(p.uuid),
                   COALESCE(SUM(p.total_amount), 0),
                   COALESCE(SUM(p.total_amount - p.paid_amount), 0), s.created_at, s.updated_at
            FROM suppliers s
            LEFT JOIN purchases p
                   ON p.supplier_uuid = s.uuid AND p.is_deleted = 0 AND p.purchase_status = 'completed'
            WHERE s.shop_uuid = $shop AND s.is_deleted = 0
            GROUP BY s.uuid
            ORDER BY lower(trim(s.name)) = lower($walkIn) DESC, s.name COLLATE NOCASE;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$walkIn", walkInName);
        using var reader = command.ExecuteReader();

        var rows = new List<SupplierRecord>();
        while (reader.Read())
        {
            // Column 7 sums total minus paid, so overpayment can make it negative: totals 100 and
            // paid 120 give -20, which is shown as 0 owed.
            var owed = (decimal)reader.GetDouble(7);
            rows.Add(new SupplierRecord
            {
                Uuid = reader.GetString(0),
                Name = reader.GetString(1),
                Phone = reader.IsDBNull(2) ? null : reader.GetString(2),
                Email = reader.IsDBNull(3) ? null : reader.GetString(3),
                Address = reader.IsDBNull(4) ? null : reader.GetString(4),
                PurchaseCount = reader.GetInt32(5),
                CreatedAt = LocalRead.When(reader, 8),
                UpdatedAt = LocalRead.When(reader, 9),
                TotalBought = (decimal)reader.GetDouble(6),
                AmountOwed = owed > 0m ? owed : 0m,
            });
        }

        // The list is fully read before the reader and connection are disposed, so the completed
        // task holds no open handles.
        return Task.FromResult<IReadOnlyList<SupplierRecord>>(rows);
    }

    public Task<CatalogueChangeResult> CreateAsync(string shopUuid, SupplierDraft draft, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(draft);

        // Cleaning comes first so a name of only spaces trims to length 0 and gets the "Give the
        // supplier a name" message.
        draft = Clean(draft);
        if (Validate(draft) is { } rejected)
        {
            return Task.FromResult(CatalogueChangeResult.Failed(rejected));
        }

        using var connection = connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        var uuid = Guid.NewGuid().ToString();
        var now = LocalWrite.Iso(clock.Now);
        // Created and updated times share one timestamp, and the row starts as pending so sync
        // picks it up.
        LocalWrite.Execute(connection, transaction, """
            INSERT INTO suppliers (uuid, name, phone, email, address, shop_uuid,
                                   created_at, updated_at, sync_status, is_deleted)
            VALUES ($uuid, $name, $phone, $email, $address, $shop, $at, $at, 'pending', 0);
            """,
            ("$uuid", uuid), ("$name", draft.Name), ("$phone", draft.Phone), ("$email", draft.Email), ("$address", draft.Address), ("$shop", shopUuid), ("$at", now));

        // The queue entry is written in the same transaction; if anything throws before Commit,
        // disposing the transaction discards the insert too.
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, Fields(LocalWrite.Record(Entity, uuid, shopUuid, now, now), draft));
        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    public Task<CatalogueChangeResult> UpdateAsync(string shopUuid, string uuid, SupplierDraft draft, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(draft);

        draft = Clean(draft);

        using var connection = connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        // Existence and the walk-in check run before validation, so a gone supplier reports that
        // even when the draft is also invalid; these early returns dispose the transaction
        // uncommitted, writing nothing.
        if (Current(connection, transaction, shopUuid, uuid) is not { } existing)
        {
            return Task.FromResult(CatalogueChangeResult.Failed("That supplier is no longer here."));
        }
        // The walk-in supplier stands for every purchase with nobody
        // named, so changing or removing it would speak for a party who
        // agreed to nothing.
        if (SupplierRules.IsWalkIn(existing.Name))
        {
            return Task.FromResult(CatalogueChangeResult.Failed("The walk-in supplier can't be changed — it stands for every purchase with nobody named."));
        }
        if (Validate(draft) is { } rejected)
        {
            return Task.FromResult(CatalogueChangeResult.Failed(rejected));
        }

        var now = LocalWrite.Iso(clock.Now);
        LocalWrite.Execute(connection, transaction, """
            UPDATE suppliers
            SET name = $name, phone = $phone, email = $email, address = $address,
                updated_at = $at, sync_status = 'pending'
            WHERE uuid = $uuid AND shop_uuid = $shop;
            """,
            ("$name", draft.Name), ("$phone", draft.Phone), ("$email", draft.Email), ("$address", draft.Address), ("$at", now), ("$uuid", uuid), ("$shop", shopUuid));

        // The queued record keeps the original created_at read by Current, with only the update
        // time changed.
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, Fields(LocalWrite.Record(Entity, uuid, shopUuid, existing.CreatedAt, now), draft));
        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    public Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default)
    {
        using var connection = connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        if (Current(connection, transaction, shopUuid, uuid) is not { } existing)
        {
            return Task.FromResult(CatalogueChangeResult.Failed("That supplier is no longer here."));
        }
        // The walk-in supplier is the one every purchase with nobody
        // named belongs to, so it is kept rather than removed.
        if (SupplierRules.IsWalkIn(existing.Name))
        {
            return Task.FromResult(CatalogueChangeResult.Failed("The walk-in supplier can't be deleted — every purchase with nobody named belongs to it."));
        }

        var now = LocalWrite.Iso(clock.Now);
        // Soft delete: the row stays with is_deleted = 1, so ListAsync and Current stop seeing it
        // and a second delete reports the supplier gone.
        LocalWrite.Execute(connection, transaction,
            "UPDATE suppliers SET is_deleted = 1, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid AND shop_uuid = $shop;",
            ("$at", now), ("$uuid", uuid), ("$shop", shopUuid));

        // A deleted record carries no name or contact fields, only the identifying record marked
        // deleted.
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, LocalWrite.Record(Entity, uuid, shopUuid, existing.CreatedAt, now, deleted: true));
        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    /// <summary>
    /// A null name becomes empty before trimming; the other three fields go through
    /// LocalWrite.Blank.
    /// </summary>
    private static SupplierDraft Clean(SupplierDraft draft) =>
        new((draft.Name ?? string.Empty).Trim(), LocalWrite.Blank(draft.Phone), LocalWrite.Blank(draft.Email), LocalWrite.Blank(draft.Address));

    /// <summary>
    /// Returns the first failing message in this order, or null when the draft is accepted; limits
    /// are inclusive, so a 255-character name passes.
    /// </summary>
    private static string? Validate(SupplierDraft draft)
    {
        if (draft.Name is { Length: > 255 })
        {
            return "Keep the name under 255 characters.";
        }
        if (draft.Name is { Length: 0 })
        {
            return "Give the supplier a name.";
        }
        // The walk-in supplier is kept under that name for purchases
        // with nobody named. A real supplier taking it would make "no
        // supplier" silently become that company, so the name is
        // refused when a supplier is saved.
        if (SupplierRules.IsWalkIn(draft.Name))
        {
            return "\"Walk-in Supplier\" is kept for purchases with nobody named. Choose another name.";
        }
        if (draft.Phone is { Length: > 50 })
        {
            return "Keep the phone number under 50 characters.";
        }
        // A null email skips both checks; length is tested before shape, so an overlong address
        // gets the length message even if it is also malformed.
        if (draft.Email is { Length: > 255 } || (draft.Email is { } email && !EmailShape().IsMatch(email)))
        {
            return draft.Email is { Length: > 255 }
                ? "Keep the email under 255 characters."
                : "That email address doesn't look right.";
        }
        if (draft.Address is { Length: > 500 })
        {
            return "Keep the address under 500 characters.";
        }
        return null;
    }

    /// <summary>
    /// Adds the draft's fields to the given record and returns that same object.
    /// </summary>
    private static JsonObject Fields(JsonObject record, SupplierDraft draft)
    {
        record["name"] = draft.Name;
        record["phone"] = draft.Phone;
        record["email"] = draft.Email;
        record["address"] = draft.Address;
        return record;
    }

    /// <summary>
    /// Reads inside the caller's transaction; returns null when the uuid is unknown, belongs to
    /// another shop or is soft-deleted.
    /// </summary>
    private static (string Name, string CreatedAt)? Current(SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string uuid)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = "SELECT name, created_at FROM suppliers WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;";
        command.Parameters.AddWithValue("$uuid", uuid);
        command.Parameters.AddWithValue("$shop", shopUuid);
        using var reader = command.ExecuteReader();
        return reader.Read() ? (reader.GetString(0), reader.GetString(1)) : null;
    }

    [GeneratedRegex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$")]
    private static partial Regex EmailShape();
}
