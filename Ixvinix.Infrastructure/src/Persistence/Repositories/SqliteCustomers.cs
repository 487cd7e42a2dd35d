/*
 * Keeps a shop's customers in SQLite and queues each change as a JSON record. ListAsync reads live
 * customers along with totals from their completed sales. CreateAsync, UpdateAsync and DeleteAsync
 * each open a connection and one transaction, write the customers row, pass a LocalWrite.Record
 * through LocalWrite.Enqueue, and commit both together. Create and Update send the draft through
 * Clean and then Validate. Update and Delete first look up the live row through Current and refuse
 * the walk-in customer.
 */
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Reads and edits a shop's customers — the `customers` table, with the walk-in row
/// listed first. Deletion is a soft delete, so sales that already
/// name the customer keep their counterparty.
/// </summary>
public sealed partial class SqliteCustomers : ICustomers
{
    private const string Entity = "Customers";

    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IClock _clock;

    public SqliteCustomers(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    public Task<IReadOnlyList<CustomerRecord>> ListAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        // The sales filters sit in the ON clause rather than WHERE, so a customer with no
        // completed sale still gets a row, with COUNT 0 and sums of 0 instead of NULL. The first
        // ORDER BY term is 1 only when the trimmed, lower-cased name equals the walk-in name, so
        // sorting it DESC lifts that row above the case-insensitive name order.
        command.CommandText = """
            SELECT c.uuid, c.name, c.phone, c.email, c.address, c.loyalty_points,
                   COUNT(s.uuid), COALESCE(SUM(s.total_amount), 0), COALESCE(SUM(s.amount_due), 0), c.created_at, c.updated_at
            FROM customers c
            LEFT JOIN sales s
                   ON s.customer_uuid = c.uuid AND s.is_deleted = 0 AND s.sale_status = 'completed'
            WHERE c.shop_uuid = $shop AND c.is_deleted = 0
            GROUP BY c.uuid
            ORDER BY lower(trim(c.name)) = lower($walkIn) DESC, c.name COLLATE NOCASE;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        // Because the stored name is trimmed and lowered in SQL, a row named "  walk-in customer "
        // still sorts first.
        command.Parameters.AddWithValue("$walkIn", "Walk-in Customer");

        using SqliteDataReader reader = command.ExecuteReader();
        var customers = new List<CustomerRecord>();
        while (reader.Read())
        {
            // The sums are read with GetDouble and converted to decimal. Null phone, email and
            // address columns map to null.
            customers.Add(new CustomerRecord
            {
                Uuid = reader.GetString(0),
                Name = reader.GetString(1),
                Phone = reader.IsDBNull(2) ? null : reader.GetString(2),
                Email = reader.IsDBNull(3) ? null : reader.GetString(3),
                Address = reader.IsDBNull(4) ? null : reader.GetString(4),
                LoyaltyPoints = reader.GetInt32(5),
                SaleCount = reader.GetInt32(6),
                TotalSpent = (decimal)reader.GetDouble(7),
                AmountOwed = (decimal)reader.GetDouble(8),
                CreatedAt = LocalRead.When(reader, 9),
                UpdatedAt = LocalRead.When(reader, 10)
            });
        }

        // Everything above runs synchronously, so the returned task is already complete.
        return Task.FromResult<IReadOnlyList<CustomerRecord>>(customers);
    }

    public Task<CatalogueChangeResult> CreateAsync(string shopUuid, CustomerDraft draft, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(draft);
        // Clean runs before Validate, so the limits apply to the trimmed values. A name of only
        // spaces becomes empty and fails the name check.
        draft = Clean(draft);
        string? problem = Validate(draft);
        // A rejected draft returns before a connection is opened, so nothing is written.
        if (problem is not null) return Task.FromResult(CatalogueChangeResult.Failed(problem));

        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();

        string uuid = Guid.NewGuid().ToString();
        // One timestamp serves as both created_at and updated_at, in the row and in the queued
        // record.
        string now = LocalWrite.Iso(_clock.Now);

        // A new customer starts at zero loyalty points.
        LocalWrite.Execute(
            connection, transaction,
            """
            INSERT INTO customers (uuid, name, phone, email, address, loyalty_points, shop_uuid,
                                   created_at, updated_at, sync_status, is_deleted)
            VALUES ($uuid, $name, $phone, $email, $address, 0, $shop, $at, $at, 'pending', 0);
            """,
            ("$uuid", uuid), ("$name", draft.Name), ("$phone", draft.Phone), ("$email", draft.Email),
            ("$address", draft.Address), ("$shop", shopUuid), ("$at", now));

        var data = LocalWrite.Record(Entity, uuid, shopUuid, now, now);
        data = Fields(data, draft);
        // This mirrors the literal 0 in the INSERT, so the queued record matches the inserted row.
        data["loyaltyPoints"] = 0;
        // Enqueue shares the transaction, so the row and its queue entry commit together. If
        // anything throws before Commit, disposing the uncommitted transaction rolls both back.
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, data);

        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    public Task<CatalogueChangeResult> UpdateAsync(string shopUuid, string uuid, CustomerDraft draft, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(draft);
        draft = Clean(draft);

        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();

        (string currentName, string createdAt)? current = Current(connection, transaction, shopUuid, uuid);
        // Current reads inside this transaction and returns only a live row of this shop. A
        // deleted customer, or one from another shop, therefore reads as missing.
        if (current is not { } found)
            return Task.FromResult(CatalogueChangeResult.Failed("That customer is no longer here."));
        var (currentName, createdAt) = found;
        // This guard checks the stored name. Validate separately stops any other customer from
        // being renamed to the walk-in name.
        if (CustomerRules.IsWalkIn(currentName))
            return Task.FromResult(CatalogueChangeResult.Failed(
                "The walk-in customer can't be changed — it stands for every sale with no named customer."));

        // Validation runs after the walk-in check, so an edit to the walk-in row reports that
        // refusal rather than a name problem.
        string? problem = Validate(draft);
        if (problem is not null) return Task.FromResult(CatalogueChangeResult.Failed(problem));

        string updatedAt = LocalWrite.Iso(_clock.Now);
        LocalWrite.Execute(
            connection, transaction,
            """
            UPDATE customers
            SET name = $name, phone = $phone, email = $email, address = $address,
                updated_at = $at, sync_status = 'pending'
            WHERE uuid = $uuid AND shop_uuid = $shop;
            """,
            ("$name", draft.Name), ("$phone", draft.Phone), ("$email", draft.Email),
            ("$address", draft.Address), ("$at", updatedAt), ("$uuid", uuid), ("$shop", shopUuid));

        // createdAt comes from the stored row, so the queued record keeps the original creation
        // time. Loyalty points are left untouched in both the row and the record.
        var data = LocalWrite.Record(Entity, uuid, shopUuid, createdAt, updatedAt);
        data = Fields(data, draft);
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, data);

        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    public Task<CatalogueChangeResult> DeleteAsync(string shopUuid, string uuid, CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();

        (string currentName, string createdAt)? current = Current(connection, transaction, shopUuid, uuid);
        if (current is not { } found)
            return Task.FromResult(CatalogueChangeResult.Failed("That customer is no longer here."));
        var (currentName, createdAt) = found;
        if (CustomerRules.IsWalkIn(currentName))
            return Task.FromResult(CatalogueChangeResult.Failed(
                "The walk-in customer can't be deleted — every sale with no named customer belongs to it."));

        // The row stays flagged, and the is_deleted filters in ListAsync and Current hide it. A
        // second delete of the same customer therefore gets the "no longer here" reply.
        string now = LocalWrite.Iso(_clock.Now);
        LocalWrite.Execute(
            connection, transaction,
            "UPDATE customers SET is_deleted = 1, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid AND shop_uuid = $shop;",
            ("$at", now), ("$uuid", uuid), ("$shop", shopUuid));

        // The deletion record carries deleted: true and none of the name, phone, email or address
        // fields.
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid,
            LocalWrite.Record(Entity, uuid, shopUuid, createdAt, now, deleted: true));

        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    /// <summary>
    /// Builds a new draft and leaves the caller's draft unchanged. A null name becomes empty and
    /// the name is trimmed, so "  Ana  " becomes "Ana". The optional fields go through
    /// LocalWrite.Blank.
    /// </summary>
    private static CustomerDraft Clean(CustomerDraft draft) => new(
        (draft.Name ?? string.Empty).Trim(),
        LocalWrite.Blank(draft.Phone),
        LocalWrite.Blank(draft.Email),
        LocalWrite.Blank(draft.Address));

    /// <summary>
    /// Checks run in order, and the first failure's message is returned; null means the draft
    /// passes. Limits are inclusive: a 255-character name or a 50-character phone passes, while 256
    /// or 51 fails.
    /// </summary>
    private static string? Validate(CustomerDraft draft)
    {
        if (draft is not { Name: { Length: > 0 } name })
            return "Give the customer a name.";
        if (name.Length > 255) return "Keep the name under 255 characters.";
        if (CustomerRules.IsWalkIn(draft.Name))
            return "\"Walk-in Customer\" is kept for sales with no named customer. Choose another name.";
        if (draft.Phone is { Length: > 50 }) return "Keep the phone number under 50 characters.";
        if (draft.Email is { Length: > 255 }) return "Keep the email under 255 characters.";
        if (draft.Email is { } mail && !EmailShape().IsMatch(mail))
            return "That email address doesn't look right.";
        if (draft.Address is { Length: > 500 }) return "Keep the address under 500 characters.";

        return null;
    }

    /// <summary>
    /// Writes the four draft fields into the given record and returns that same object.
    /// </summary>
    private static JsonObject Fields(JsonObject record, CustomerDraft draft)
    {
        record["name"] = draft.Name;
        record["phone"] = draft.Phone;
        record["email"] = draft.Email;
        record["address"] = draft.Address;
        return record;
    }

    private static (string Name, string CreatedAt)? Current(SqliteConnection connection, SqliteTransaction transaction,
        string shopUuid, string uuid)
    {
        using SqliteCommand command = connection.CreateCommand();
        // Microsoft.Data.Sqlite requires a command on a connection with an open transaction to
        // name that transaction.
        command.Transaction = transaction;
        command.CommandText = "SELECT name, created_at FROM customers WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;";
        command.Parameters.AddWithValue("$uuid", uuid);
        command.Parameters.AddWithValue("$shop", shopUuid);
        using SqliteDataReader reader = command.ExecuteReader();
        return reader.Read() ? (reader.GetString(0), reader.GetString(1)) : null;
    }

    [GeneratedRegex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$")]
    private static partial Regex EmailShape();
}
