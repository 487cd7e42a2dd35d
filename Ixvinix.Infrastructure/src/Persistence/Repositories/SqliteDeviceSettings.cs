/*
 * Keeps per-register key/value settings in the device_settings table, opening a connection for
 * each call. GetAsync returns null both for a missing key and for a NULL value. SetAsync inserts
 * the value or overwrites it with a fresh UTC timestamp, and RemoveAsync deletes the row.
 */
using System.Globalization;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// The register's own settings, in the <c>device_settings</c> table — key, value
/// and when it last changed. Values are stored as given; a null value is stored
/// as <c>NULL</c>.
/// </summary>
public sealed class SqliteDeviceSettings : IDeviceSettings
{
    /// <summary>
    /// Every call opens and disposes of its own connection from this factory.
    /// </summary>
    private readonly ISqliteConnectionFactory _connectionFactory;

    public SqliteDeviceSettings(ISqliteConnectionFactory connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }

    /// <inheritdoc />
    public Task<string?> GetAsync(string key, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();

        using var command = connection.CreateCommand();
        command.CommandText = "SELECT value FROM device_settings WHERE key = $key;";
        command.Parameters.AddWithValue("$key", key);

        // ExecuteScalar gives null when no row matches and DBNull when the value is NULL. Both,
        // and any value that is not a string, come back as null.
        var result = command.ExecuteScalar();
        return Task.FromResult(result == DBNull.Value ? null : result as string);
    }

    /// <inheritdoc />
    public Task SetAsync(string key, string? value, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();

        using var command = connection.CreateCommand();
        // The upsert relies on key being unique in the table. A second write to a key replaces
        // both the value and updated_at.
        command.CommandText =
            """
            INSERT INTO device_settings (key, value, updated_at)
            VALUES ($key, $value, $at)
            ON CONFLICT (key) DO UPDATE SET
                value = excluded.value,
                updated_at = excluded.updated_at;
            """;
        command.Parameters.AddWithValue("$key", key);
        command.Parameters.AddWithValue("$value", (object?)value ?? DBNull.Value);
        // The system clock supplies this time, in whole seconds with a Z suffix, rather than an
        // injected clock.
        command.Parameters.AddWithValue(
            "$at", DateTimeOffset.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
        command.ExecuteNonQuery();
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public Task RemoveAsync(string key, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();

        using var command = connection.CreateCommand();
        command.CommandText = "DELETE FROM device_settings WHERE key = $key;";
        command.Parameters.AddWithValue("$key", key);
        // Deleting a key that is not there affects no rows and raises no error.
        command.ExecuteNonQuery();
        return Task.CompletedTask;
    }
}
