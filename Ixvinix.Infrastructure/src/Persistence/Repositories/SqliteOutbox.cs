/*
 * Keeps a local queue of records waiting to be uploaded, one row per entity and record uuid, so
 * repeated saves of a record collapse into one pending upsert. Enqueue and EnqueueStockMovement
 * run inside the caller's transaction and merge each new save into any waiting row. For products
 * they keep a running stockDelta, so stock movements are summed rather than overwritten. TakeAsync
 * hands out rows whose retry time has come, and AcknowledgeAsync removes confirmed rows unless
 * they changed after being taken. RecordFailureAsync pushes failed rows back with a growing delay.
 */
using System.Globalization;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Contracts.Generated;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

public sealed class SqliteOutbox(ISqliteConnectionFactory connectionFactory) : IOutbox
{
    /// <summary>
    /// The products entity name and the two payload keys: one for a relative stock movement, one
    /// for an absolute count.
    /// </summary>
    const string ProductsEntity = "Products";
    const string StockDeltaKey = "stockDelta";
    const string StockKey = "stock";

    /// <summary>
    /// Every read and write here uses the caller's connection and transaction, so the queued row
    /// commits or rolls back together with the caller's own changes.
    /// </summary>
    public static void Enqueue(
        SqliteConnection connection, SqliteTransaction transaction,
        string entity, string entityUuid, string payloadJson, string shopUuid)
    {
        // The id is "entity:uuid", so a second save of the same record finds the row already
        // queued.
        string id = DeterministicId(entity, entityUuid);

        // A product save carries the stock movement already waiting, so it is counted once: neither lost nor applied twice.
        if (entity == ProductsEntity)
        {
            // The carried payload already holds the summed stockDelta, so the merge below
            // overwrites the waiting delta with that total instead of adding it a second time.
            payloadJson = CarryProductMovement(connection, transaction, id, entityUuid, payloadJson);
        }

        // A row queued but not yet sent is merged with the new save rather than queued again.
        string? waiting = ReadPayload(connection, transaction, id);
        if (waiting is not null)
        {
            payloadJson = Merge(waiting, payloadJson);
        }

        Upsert(connection, transaction, id, entity, entityUuid, payloadJson, shopUuid);
    }

    // Queues a relative stock movement for a product, adding it to any movement already waiting.
    // A waiting record that carries an absolute count gets the device's current count as well.
    public static void EnqueueStockMovement(
        SqliteConnection connection, SqliteTransaction transaction,
        string productUuid, string shopUuid, decimal change)
    {
        if (change == 0)
        {
            return;
        }

        // A product not found in this shop queues nothing.
        var row = ProductRow(connection, transaction, productUuid, shopUuid);
        if (row is not var (stock, createdAt, updatedAt))
        {
            return;
        }

        string id = DeterministicId(ProductsEntity, productUuid);
        string? waiting = ReadPayload(connection, transaction, id);
        // With nothing waiting, a minimal record is built from the product row, and the shop uuid
        // is stored under the registry's scope key for products.
        JsonObject payload = waiting is null
            ? new JsonObject { ["uuid"] = productUuid, ["isDeleted"] = false, ["createdAt"] = createdAt, ["updatedAt"] = updatedAt, [SyncRegistry.Get(ProductsEntity).ScopeDeviceKey] = shopUuid }
            : JsonNode.Parse(waiting)!.AsObject();

        // Movements accumulate: a waiting delta of 2 plus a change of -5 is stored as -3.
        payload[StockDeltaKey] = JsonValue.Create(Movement(payload) + change);

        if (payload.ContainsKey(StockKey))
        {
            payload[StockKey] = JsonValue.Create(stock);
        }

        Upsert(connection, transaction, id, ProductsEntity, productUuid, payload.ToJsonString(JsonSerializerOptions.Default), shopUuid);
    }

    static void Upsert(
        SqliteConnection connection, SqliteTransaction transaction,
        string id, string entity, string entityUuid, string payloadJson, string shopUuid)
    {
        using SqliteCommand command = connection.CreateCommand();
        command.Transaction = transaction;
        // The conflict branch keeps the row's original created_at, so a re-saved record keeps its
        // place in TakeAsync's order. It also resets attempts, makes the row due at once through
        // the epoch timestamp, and clears the last error.
        command.CommandText = """
            INSERT INTO outbox (id, entity, entity_uuid, op, payload_json, shop_uuid,
                                attempts, next_attempt_at, created_at)
            VALUES ($id, $entity, $uuid, 'upsert', $payload, $shop,
                    0, '1970-01-01T00:00:00Z', $at)
            ON CONFLICT (id) DO UPDATE SET
                payload_json = excluded.payload_json,
                attempts = 0,
                next_attempt_at = excluded.next_attempt_at,
                last_error = NULL;
            """;
        command.Parameters.AddWithValue("$id", id);
        command.Parameters.AddWithValue("$entity", entity);
        command.Parameters.AddWithValue("$uuid", entityUuid);
        command.Parameters.AddWithValue("$payload", payloadJson);
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$at", Now());
        command.ExecuteNonQuery();
    }

    // One row's two pending writes, JSON-merged at the top level only; nested objects are replaced whole.
    //
    // A newer record that says it is deleted is returned whole instead.
    public static string Merge(string waiting, string newer)
    {
        // If either side does not parse as a JSON object, the newer text is also returned
        // unchanged.
        if (JsonNode.Parse(waiting) is JsonObject oldRecord
            && JsonNode.Parse(newer) is JsonObject newRecord
            && newRecord["isDeleted"]?.GetValueKind() != JsonValueKind.True)
        {
            // Example: a waiting {"name":"A","price":5} merged with {"price":6} gives
            // {"name":"A","price":6}.
            foreach (var (key, value) in newRecord)
            {
                // DeepClone is needed because a node still attached to newRecord cannot be given a
                // second parent.
                oldRecord[key] = value?.DeepClone();
            }

            return oldRecord.ToJsonString();
        }

        return newer;
    }

    public Task<IReadOnlyList<OutboxItem>> TakeAsync(
        string entity, string shopUuid, int limit, CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        // Only rows whose next_attempt_at has passed are taken, oldest queued first; comparing the
        // text works because both sides use the same fixed-width UTC format.
        command.CommandText = """
            SELECT id, entity, entity_uuid, payload_json, shop_uuid, attempts
            FROM outbox
            WHERE entity = $entity AND shop_uuid = $shop AND next_attempt_at <= $now
            ORDER BY created_at
            LIMIT $limit;
            """;
        command.Parameters.AddWithValue("$entity", entity);
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$now", Now());
        command.Parameters.AddWithValue("$limit", limit);

        using SqliteDataReader reader = command.ExecuteReader();
        List<OutboxItem> items = [];
        while (reader.Read())
        {
            items.Add(new OutboxItem(
                reader.GetString(0), reader.GetString(1),
                reader.GetString(2), reader.GetString(3),
                reader.GetString(4), reader.GetInt32(5)));
        }

        return Task.FromResult<IReadOnlyList<OutboxItem>>(items);
    }

    public Task<IReadOnlyList<string>> PendingEntitiesAsync(
        string shopUuid, CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        // Pending entities are returned in the registry's push order, not
        // in whatever order the SELECT yields them.
        command.CommandText = "SELECT DISTINCT entity FROM outbox WHERE shop_uuid = $shop;";
        command.Parameters.AddWithValue("$shop", shopUuid);

        using SqliteDataReader reader = command.ExecuteReader();
        HashSet<string> pending = [];
        while (reader.Read())
        {
            pending.Add(reader.GetString(0));
        }

        // An entity that is absent from PushOrder is not returned, even if rows for it are queued.
        return Task.FromResult<IReadOnlyList<string>>(
            [.. SyncRegistry.PushOrder.Where(pending.Contains)]);
    }

    public Task<int> PendingCountAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        // Counts every queued row for the shop, including rows still waiting out a backoff.
        command.CommandText = "SELECT COUNT(*) FROM outbox WHERE shop_uuid = $shop;";
        command.Parameters.AddWithValue("$shop", shopUuid);

        return Task.FromResult(Convert.ToInt32(command.ExecuteScalar(), CultureInfo.InvariantCulture));
    }

    public Task AcknowledgeAsync(
        string entity, IReadOnlyCollection<OutboxItem> sent,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(sent);

        // An empty batch returns before a connection is opened, so no last-pushed time is
        // recorded.
        if (sent.Count == 0)
        {
            return Task.CompletedTask;
        }

        string table = SyncRegistry.Get(entity).Table;

        using SqliteConnection connection = connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();

        foreach (OutboxItem item in sent)
        {
            // A row still asking to be uploaded is not covered by a confirmation describing an earlier version of it.
            string? current = ReadPayload(connection, transaction, item.Id);
            // A row that is already gone reads as null and counts as unchanged: its delete affects
            // nothing, but the record is still marked synced.
            if (current is not null && !string.Equals(current, item.PayloadJson, StringComparison.Ordinal))
            {
                // Only the part of the movement that the confirmed push did not carry stays queued.
                if (entity == ProductsEntity)
                {
                    // Example: a push carried stockDelta 4 while a later movement raised the
                    // waiting row to 6; the row stays queued with stockDelta 2.
                    Execute(connection, transaction, """
                        UPDATE outbox SET payload_json = $payload WHERE id = $id;
                        """, ("$payload", WithoutSentMovement(current, item.PayloadJson)), ("$id", item.Id));
                }

                // The record's sync_status is left as it is while its newer version waits in the
                // queue.
                continue;
            }

            Execute(connection, transaction, "DELETE FROM outbox WHERE id = $id;", ("$id", item.Id));
            // The table name goes into the SQL text because SQLite cannot bind identifiers as
            // parameters, so Identifier checks its characters first.
            Execute(connection, transaction,
                $"UPDATE {Identifier(table)} SET sync_status = 'synced' WHERE uuid = $uuid;",
                ("$uuid", item.EntityUuid));
        }

        // The server took this push: its time is the shop's "last sent" for the entity.
        Execute(connection, transaction, """
            INSERT INTO sync_metadata (sync_entity_name, shop_uuid, last_pushed_at) VALUES ($entity, $shop, $at)
            ON CONFLICT (sync_entity_name, shop_uuid) DO UPDATE SET last_pushed_at = excluded.last_pushed_at;
            """, ("$entity", entity), ("$shop", sent.First().ShopUuid), ("$at", Now()));

        // The deletes, the sync_status updates, the trimmed product payloads and the last-pushed
        // time commit together or not at all; the last-pushed row's shop comes from the first item
        // in the batch.
        transaction.Commit();
        return Task.CompletedTask;
    }

    // Each failed row backs off according to the attempts it had made
    // before this failure.
    public Task RecordFailureAsync(
        IReadOnlyCollection<string> outboxIds, string reason,
        CancellationToken cancellationToken = default)
    {
        if (outboxIds.Count == 0)
        {
            return Task.CompletedTask;
        }

        using SqliteConnection connection = connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();

        foreach (string id in outboxIds)
        {
            using SqliteCommand command = connection.CreateCommand();
            command.Transaction = transaction;
            command.CommandText = """
                UPDATE outbox
                SET attempts = attempts + 1,
                    last_error = $error,
                    next_attempt_at = $next
                WHERE id = $id;
                """;

            // Example: a first failure reads 0 attempts and waits 5 seconds, and a third reads 2
            // and waits 120 seconds; an id with no row reads 0, and its update changes nothing.
            int currentAttempts = CurrentAttempts(connection, transaction, id);

            command.Parameters.AddWithValue("$id", id);
            command.Parameters.AddWithValue("$error", reason);
            command.Parameters.AddWithValue("$next", NextAttemptAt(currentAttempts));
            command.ExecuteNonQuery();
        }

        transaction.Commit();
        return Task.CompletedTask;
    }

    // Self-correcting backoff: attempts counts every failed drain, and the
    // delay grows with it up to a 1h ceiling.
    static int CurrentAttempts(SqliteConnection connection, SqliteTransaction transaction, string id)
    {
        using SqliteCommand command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = "SELECT attempts FROM outbox WHERE id = $id;";
        command.Parameters.AddWithValue("$id", id);
        // ExecuteScalar gives null when no row matches, which is read as 0 attempts.
        return Convert.ToInt32(command.ExecuteScalar() ?? 0, CultureInfo.InvariantCulture);
    }

    static string NextAttemptAt(int attempts)
    {
        // The index is clamped, so 5 or more prior attempts all wait 3600 seconds, and a negative
        // count uses the first entry.
        int delaySeconds = BackoffSeconds[Math.Clamp(attempts, 0, BackoffSeconds.Length - 1)];
        var next = DateTimeOffset.UtcNow.AddSeconds(delaySeconds);
        // Written in the same format as Now, so TakeAsync can compare the two as text.
        return next.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
    }

    // Adds the movement already waiting under the id to the new save's own. When either record carries an
    // absolute count, the device's current count is written with it.
    static string CarryProductMovement(
        SqliteConnection connection, SqliteTransaction transaction,
        string id, string productUuid, string payloadJson)
    {
        JsonObject payload = JsonNode.Parse(payloadJson)!.AsObject();
        string? waitingJson = ReadPayload(connection, transaction, id);
        JsonObject? waiting = waitingJson is not null ? JsonNode.Parse(waitingJson)!.AsObject() : null;

        // A record counts as carrying stock or a delta when either the new save or the waiting row
        // has that key.
        bool carriesStock = payload.ContainsKey(StockKey) || (waiting?.ContainsKey(StockKey) ?? false);
        bool carriesDelta = payload.ContainsKey(StockDeltaKey) || (waiting?.ContainsKey(StockDeltaKey) ?? false);
        if (!carriesStock && !carriesDelta)
        {
            return payloadJson;
        }

        // Example: a new save with stockDelta 1 and a waiting stockDelta 2 store 3, and a save
        // with no delta of its own takes the waiting 2.
        payload[StockDeltaKey] = JsonValue.Create(Movement(payload) + (waiting is null ? 0 : Movement(waiting)));

        // When the device holds no count, the payload's own stock value, if it has one, is kept.
        if (carriesStock && LocalStock(connection, transaction, productUuid) is decimal stock)
        {
            payload[StockKey] = JsonValue.Create(stock);
        }

        return payload.ToJsonString(JsonSerializerOptions.Default);
    }

    // Leaves in the waiting record only the movement that the confirmed push did not carry.
    static string WithoutSentMovement(string currentJson, string sentJson)
    {
        var remaining = JsonNode.Parse(currentJson)!.AsObject();
        var sent = JsonNode.Parse(sentJson)!.AsObject();

        // When neither side has a delta, the waiting text is returned untouched.
        if (!remaining.ContainsKey(StockDeltaKey) && !sent.ContainsKey(StockDeltaKey))
        {
            return currentJson;
        }

        // Subtracting instead of replacing keeps any movement that was added after the push was
        // taken.
        remaining[StockDeltaKey] = JsonValue.Create(Movement(remaining) - Movement(sent));
        return remaining.ToJsonString(JsonSerializerOptions.Default);
    }

    // Missing or non-numeric counts as no movement — never as an exception, since a malformed waiting record must leave the fresh save queued rather than drop it.
    static decimal Movement(JsonObject record)
        => record[StockDeltaKey] is JsonValue value && value.TryGetValue<decimal>(out decimal delta) ? delta : 0;

    // Null when nothing is waiting under the id.
    static string? ReadPayload(SqliteConnection connection, SqliteTransaction transaction, string id)
    {
        using SqliteCommand command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = "SELECT payload_json FROM outbox WHERE id = $id;";
        command.Parameters.AddWithValue("$id", id);

        return command.ExecuteScalar() as string;
    }

    // Null when the device holds no count for the product: there is no count to carry.
    static decimal? LocalStock(SqliteConnection connection, SqliteTransaction transaction, string productUuid)
    {
        using SqliteCommand command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = "SELECT stock FROM products WHERE uuid = $uuid;";
        command.Parameters.AddWithValue("$uuid", productUuid);

        object? scalar = command.ExecuteScalar();
        // Covers both a missing row (null) and a NULL stock column (DBNull).
        return scalar is null or DBNull ? null : Convert.ToDecimal(scalar, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Null when the product does not exist in this shop; stock is converted from whatever numeric
    /// type SQLite stored.
    /// </summary>
    static (decimal Stock, string CreatedAt, string UpdatedAt)? ProductRow(
        SqliteConnection connection, SqliteTransaction transaction, string productUuid, string shopUuid)
    {
        using SqliteCommand command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = "SELECT stock, created_at, updated_at FROM products WHERE uuid = $uuid AND shop_uuid = $shop;";
        command.Parameters.AddWithValue("$uuid", productUuid);
        command.Parameters.AddWithValue("$shop", shopUuid);

        using SqliteDataReader reader = command.ExecuteReader();
        return reader.Read() ? (Convert.ToDecimal(reader.GetValue(0), CultureInfo.InvariantCulture), reader.GetString(1), reader.GetString(2)) : null;
    }

    public static string DeterministicId(string entity, string entityUuid)
    {
        // Example: "Products" and uuid u give "Products:u"; Enqueue, EnqueueStockMovement and
        // AcknowledgeAsync all find the same row through this.
        return entity + ":" + entityUuid;
    }

    static string Now()
    {
        // UTC with second precision; created_at and next_attempt_at order correctly as text only
        // because of this fixed format.
        return DateTimeOffset.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
    }

    static void Execute(SqliteConnection connection, SqliteTransaction transaction,
        string sql, params (string Name, object? Value)[] parameters)
    {
        using SqliteCommand command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = sql;

        foreach ((string name, object? value) in parameters)
        {
            command.Parameters.AddWithValue(name, value);
        }

        command.ExecuteNonQuery();
    }

    static string Identifier(string name)
    {
        foreach (char ch in name)
        {
            // Only ASCII letters, digits and underscores pass; a space, quote or semicolon throws
            // before the name reaches any SQL text.
            if (!(char.IsAsciiLetterOrDigit(ch) || ch == '_'))
            {
                throw new InvalidOperationException($"Unsafe SQL identifier: '{name}'.");
            }
        }

        return name;
    }

    /// <summary>
    /// Delays indexed by the attempts made before a failure: 5 s, 30 s, 2 min, 10 min, 30 min, then
    /// 1 h for every later failure.
    /// </summary>
    static readonly int[] BackoffSeconds = [5, 30, 120, 600, 1800, 3600];
}
