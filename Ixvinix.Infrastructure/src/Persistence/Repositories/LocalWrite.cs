using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;
using Ixvinix.Contracts.Generated;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Helpers every local write uses: a statement or a scalar inside the caller's transaction,
/// the base outbox record and its enqueueing, and the ISO-8601 timestamp shape.
/// </summary>
internal static class LocalWrite
{
    public static void Execute(
        SqliteConnection connection, SqliteTransaction transaction, string sql, params (string Name, object? Value)[] parameters)
    {
        using var command = Command(connection, transaction, sql, parameters);
        command.ExecuteNonQuery();
    }

    /// <summary>The first value of a statement — <c>null</c> for an absent row or a SQL NULL.</summary>
    public static object? Scalar(
        SqliteConnection connection, SqliteTransaction transaction, string sql, params (string Name, object? Value)[] parameters)
    {
        using var command = Command(connection, transaction, sql, parameters);
        var value = command.ExecuteScalar();
        // ExecuteScalar returns null for no row and DBNull for a SQL NULL; both collapse to null
        // here.
        return value is DBNull ? null : value;
    }

    /// <summary>
    /// A base sync record: the ordinary fields every local write sets, plus an isDeleted
    /// flag — the caller adds entity-specific fields and then <see cref="Enqueue"/>s it.
    /// </summary>
    public static JsonObject Record(
        string entity, string uuid, string shopUuid, string createdAt, string updatedAt,
        bool deleted = false) =>
        new()
        {
            ["uuid"] = uuid,
            ["isDeleted"] = deleted,
            ["createdAt"] = createdAt,
            ["updatedAt"] = updatedAt,
            // The scope key differs per entity.
            [SyncRegistry.Get(entity).ScopeDeviceKey] = shopUuid,
        };

    public static void Enqueue(
        SqliteConnection connection, SqliteTransaction transaction, string entity, string shopUuid, JsonObject record) =>
        SqliteOutbox.Enqueue(
            connection, transaction, entity, (string)record["uuid"]!, record.ToJsonString(JsonSerializerOptions.Default),
            shopUuid);

    /// <summary>
    /// Converts to UTC first, for example 10:00 at +02:00 becomes 08:00Z.
    /// </summary>
    public static string Iso(DateTimeOffset value) =>
        value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

    /// <summary>The value trimmed, or <c>null</c> when it is null or blank.</summary>
    public static string? Blank(string? value) => string.IsNullOrWhiteSpace(value) ? null : value.Trim();

    /// <summary>
    /// The human reference of the document with this uuid, or <c>null</c> when there is none.
    /// </summary>
    public static string? TransactionName(SqliteConnection connection, SqliteTransaction transaction, string? documentUuid) =>
        documentUuid is null
            ? null
            : Scalar(
                connection, transaction,
                """
                    SELECT COALESCE(
                        (SELECT sale_name FROM sales WHERE uuid = $uuid),
                        (SELECT purchase_name FROM purchases WHERE uuid = $uuid),
                        (SELECT return_name FROM sale_returns WHERE uuid = $uuid),
                        (SELECT return_name FROM purchase_returns WHERE uuid = $uuid),
                        (SELECT reference FROM stock_counts WHERE uuid = $uuid));
                    """,
                ("$uuid", documentUuid)) as string;

    /// <summary>The shop's display name, or <c>null</c>.</summary>
    public static string? ShopName(SqliteConnection connection, SqliteTransaction transaction, string shopUuid) =>
        Scalar(connection, transaction, "SELECT name FROM shops WHERE uuid = $shop;", ("$shop", shopUuid)) as string;

    /// <summary>
    /// Moves the shop's live products from one category or unit to another — <paramref name="column"/>
    /// on the row, <paramref name="field"/> in the sync document — and queues each product moved, so
    /// the other devices file it under its new one too.
    /// </summary>
    public static void MoveProducts(
        SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string column, string field, string from, string to, string now)
    {
        var moved = new List<(string Uuid, string CreatedAt)>();
        using (var command = Command(connection, transaction,
            $"SELECT uuid, created_at FROM products WHERE shop_uuid = $shop AND {column} = $from AND is_deleted = 0;",
            [("$shop", shopUuid), ("$from", from)]))
        using (var reader = command.ExecuteReader())
        {
            while (reader.Read())
                moved.Add((reader.GetString(0), reader.GetString(1)));
        }

        foreach (var (uuid, createdAt) in moved)
        {
            Execute(connection, transaction,
                $"UPDATE products SET {column} = $to, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;",
                ("$to", to), ("$at", now), ("$uuid", uuid));
            var record = Record("Products", uuid, shopUuid, createdAt, now);
            record[field] = to;
            Enqueue(connection, transaction, "Products", shopUuid, record);
        }
    }

    private static SqliteCommand Command(
        SqliteConnection connection, SqliteTransaction transaction, string sql, (string Name, object? Value)[] parameters)
    {
        var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = sql;
        foreach (var (name, value) in parameters)
        {
            // A null value must become DBNull, because an unset parameter value is rejected when
            // the command runs.
            command.Parameters.AddWithValue(name, value ?? DBNull.Value);
        }

        return command;
    }
}
