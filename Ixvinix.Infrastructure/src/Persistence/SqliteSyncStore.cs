using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Contracts.Sync;

namespace Ixvinix.Infrastructure.Persistence;

/// <summary>
/// Writes server records into the local database, all in one transaction:
/// <list type="bullet">
///   <item>a record whose uuid still has an entry in the outbox is skipped, so a local edit
///         that was never pushed is not overwritten;</item>
///   <item>any other record is inserted, or overwrites the row with the same <c>uuid</c>, and
///         is stamped as synced;</item>
///   <item>for a pull page the server's cursor is saved in the same transaction, so a page of
///         nothing but skipped records still advances it.</item>
/// </list>
/// The scope column takes the record's own scope value, or the given shop when the record
/// carries none.
/// </summary>
public sealed class SqliteSyncStore : ISyncStore
{
    // The sync status a row written from the server is stamped with; the record's own
    // `syncStatus` is not read on the write path.
    private const string SyncedStatus = "synced";

    private readonly ISqliteConnectionFactory _connectionFactory;

    public SqliteSyncStore(ISqliteConnectionFactory connectionFactory) => _connectionFactory = connectionFactory;

    /// <summary>
    /// A missing row, or a stored value that does not parse as an integer, reads as cursor 0, so
    /// the next pull starts from the beginning.
    /// </summary>
    public Task<int> ReadCursorAsync(string entity, string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        command.CommandText = """
            SELECT server_cursor FROM sync_metadata
            WHERE sync_entity_name = $entity AND shop_uuid = $shop;
            """;
        command.Parameters.AddWithValue("$entity", entity);
        command.Parameters.AddWithValue("$shop", shopUuid);
        // The cursor is stored as text, so a non-string scalar also falls back to 0.
        return Task.FromResult(command.ExecuteScalar() is string text && int.TryParse(
            text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var cursor) ? cursor : 0);
    }

    /// <summary>
    /// The page's cursor is saved in the same transaction as its records: either both land or
    /// neither does.
    /// </summary>
    public Task<PageResult> ApplyPullPageAsync(
        SyncEntity entity, string shopUuid, PullPage page, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(page);
        return WriteAsync(entity, shopUuid, page.Records, page.Cursor, cancellationToken);
    }

    /// <summary>
    /// Loose records carry no cursor, so the saved sync position is left untouched.
    /// </summary>
    public Task<PageResult> ApplyRecordsAsync(
        SyncEntity entity, string shopUuid, IReadOnlyList<JsonElement> records,
        CancellationToken cancellationToken = default) =>
        WriteAsync(entity, shopUuid, records, null, cancellationToken);

    private Task<PageResult> WriteAsync(
        SyncEntity entity, string shopUuid, IReadOnlyList<JsonElement> records, int? cursor, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(entity);
        ArgumentNullException.ThrowIfNull(records);

        // Nothing is committed until every record has been handled; an exception or cancellation
        // midway disposes the transaction uncommitted and rolls the whole page back.
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        var applied = 0;
        var skipped = 0;

        // The statement text does not depend on the records, so it is shaped once per page
        // — the values below are bound per record.
        var upsert = BuildUpsert(entity);

        foreach (var record in records)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // A record without a string uuid fails the whole page, including records already
            // written in it.
            var uuid = ReadString(record, "uuid") ??
                       throw new InvalidOperationException($"A '{entity.Name}' record arrived without a uuid.");

            // The outbox check runs inside the same transaction as the write, so it sees outbox
            // rows queued earlier in this transaction.
            if (HasPendingLocalChange(connection, transaction, entity.Name, uuid))
            {
                skipped++;
                continue;
            }

            Write(connection, transaction, entity, upsert, record, uuid, shopUuid);
            applied++;
        }

        // A skipped or empty page still advances the cursor; skipped records are not fetched
        // again, and the local edit is expected to win on push.
        if (cursor is { } serverCursor)
        {
            SaveCursor(connection, transaction, entity.Name, shopUuid, serverCursor);
        }

        // applied + skipped always equals the number of records in the page.
        transaction.Commit();
        return Task.FromResult(new PageResult(applied, skipped));
    }

    // A local edit that has not been pushed yet sits in the outbox — the incoming record never
    // overwrites it.
    private static bool HasPendingLocalChange(
        SqliteConnection connection, SqliteTransaction transaction, string entity, string uuid)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = "SELECT 1 FROM outbox WHERE entity = $entity AND entity_uuid = $uuid LIMIT 1;";
        command.Parameters.AddWithValue("$entity", entity);
        command.Parameters.AddWithValue("$uuid", uuid);
        return command.ExecuteScalar() is not null;
    }

    private static void Write(
        SqliteConnection connection, SqliteTransaction transaction, SyncEntity entity,
        UpsertStatement upsert, JsonElement record, string uuid, string shopUuid)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = upsert.Sql;
        // $uuid is bound separately because it is not among the mapped keys; it is the conflict
        // target.
        command.Parameters.AddWithValue("$uuid", uuid);

        // The columns are the entity's mapped keys, not the record's: a record key the entity
        // does not map is ignored, and a mapped key the record omits is written NULL.
        foreach (var (deviceKey, parameter) in upsert.MappedParameters)
        {
            command.Parameters.AddWithValue(parameter, ReadValue(record, deviceKey));
        }

        // The scope key differs per entity; a record without it falls back to the given shop.
        command.Parameters.AddWithValue("$scope", ReadString(record, entity.ScopeDeviceKey) ?? shopUuid);
        // Only a JSON true counts as deleted; a string "true" or the number 1 is written as 0.
        command.Parameters.AddWithValue("$isDeleted", ReadBool(record, "isDeleted") ? 1 : 0);
        command.Parameters.AddWithValue("$createdAt", ReadValue(record, "createdAt"));
        command.Parameters.AddWithValue("$updatedAt", ReadValue(record, "updatedAt"));
        command.ExecuteNonQuery();
    }

    private static void SaveCursor(
        SqliteConnection connection, SqliteTransaction transaction, string entity, string shopUuid, int cursor)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = """
            INSERT INTO sync_metadata (sync_entity_name, shop_uuid, server_cursor, last_pulled_at)
            VALUES ($entity, $shop, $cursor, $at)
            ON CONFLICT (sync_entity_name, shop_uuid) DO UPDATE SET
                server_cursor = excluded.server_cursor,
                last_pulled_at = excluded.last_pulled_at;
            """;
        command.Parameters.AddWithValue("$entity", entity);
        command.Parameters.AddWithValue("$shop", shopUuid);
        // The cursor is stored as invariant text, matching the int.TryParse in ReadCursorAsync.
        command.Parameters.AddWithValue("$cursor", cursor.ToString(CultureInfo.InvariantCulture));
        // Second precision in UTC, for example 2024-01-05T09:30:00Z.
        command.Parameters.AddWithValue("$at", DateTimeOffset.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
        command.ExecuteNonQuery();
    }

    // The insert-or-update on uuid over the entity's mapped columns: every value is bound as a
    // parameter, only checked identifiers reach the SQL text.
    private static UpsertStatement BuildUpsert(SyncEntity entity)
    {
        var columns = new List<string> { "uuid" };
        var values = new List<string> { "$uuid" };
        var mapped = new List<(string DeviceKey, string Parameter)>();

        // Parameters are numbered by mapping order, for example three mapped keys give $p0, $p1,
        // $p2, so device keys never reach the SQL text.
        var index = 0;
        foreach (var deviceKey in entity.DeviceToColumn.Keys)
        {
            var column = Identifier(SyncColumnNaming.ToLocalColumn(deviceKey));
            var parameter = $"$p{index++}";
            columns.Add(column);
            values.Add(parameter);
            mapped.Add((deviceKey, parameter));
        }

        // The scope, flag and timestamp columns follow the mapped ones; the scope column name
        // comes from the entity and passes through the identifier check.
        columns.Add(Identifier(entity.ScopeColumn));   values.Add("$scope");
        columns.Add("is_deleted");                     values.Add("$isDeleted");
        columns.Add("created_at");                     values.Add("$createdAt");
        columns.Add("updated_at");                     values.Add("$updatedAt");
        // The status is a constant literal, so a row written from the server is always stamped
        // synced.
        columns.Add("sync_status");                    values.Add($"'{SyncedStatus}'");

        var sql = new StringBuilder()
            .Append("INSERT INTO ").Append(Identifier(entity.Table))
            .Append(" (").AppendJoin(", ", columns).Append(')')
            .Append(" VALUES (").AppendJoin(", ", values).Append(')')
            .Append(" ON CONFLICT (uuid) DO UPDATE SET ")
            .AppendJoin(", ", columns.Skip(1).Zip(values.Skip(1), (column, value) => column + " = " + value));
        sql.Append(';');

        return new UpsertStatement(sql.ToString(), mapped);
    }

    // Only ASCII letters, digits and underscores may reach the SQL text as an identifier.
    private static string Identifier(string name)
    {
        foreach (var character in name)
        {
            // This is an allow-list check, so an empty name passes; any other character, including
            // a space or a quote, throws before the SQL is built.
            if (!(char.IsAsciiLetterOrDigit(character) || character == '_'))
            {
                throw new InvalidOperationException($"Unsafe SQL identifier: '{name}'.");
            }
        }

        return name;
    }

    // A non-string value is treated as absent, never coerced or parsed.
    private static string? ReadString(JsonElement record, string property) =>
        record.TryGetProperty(property, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;

    private static bool ReadBool(JsonElement record, string property) =>
        record.TryGetProperty(property, out var value) && value.ValueKind == JsonValueKind.True;

    // An absent or null value reaches the column as NULL.
    private static object ReadValue(JsonElement record, string property)
    {
        if (!record.TryGetProperty(property, out var value))
        {
            return DBNull.Value;
        }

        return value.ValueKind switch
        {
            JsonValueKind.String => value.GetString() ?? (object)DBNull.Value,
            JsonValueKind.Number => value.TryGetInt64(out var integer) ? (object)integer : value.GetDouble(),
            JsonValueKind.True => 1L,
            JsonValueKind.False => 0L,
            JsonValueKind.Null or JsonValueKind.Undefined => DBNull.Value,
            _ => value.GetRawText(),
        };
    }

    /// <summary>
    /// The mapped insert-or-update: the SQL text, and which JSON key feeds which
    /// parameter in it. <see cref="Sql"/> holds no values — every value is bound through the
    /// command's parameters.
    /// </summary>
    private sealed record UpsertStatement(string Sql, IReadOnlyList<(string DeviceKey, string Parameter)> MappedParameters);
}
