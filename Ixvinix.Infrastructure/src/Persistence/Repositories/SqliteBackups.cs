/*
 * Reports the shop's sync state and backs up or restores the local SQLite database. PendingAsync
 * summarises the outbox per entity, and TimesAsync reads the latest pull and push times from
 * sync_metadata. ForgetPullPositionAsync clears the shop's server cursors. BackupAsync and
 * RestoreAsync both use VACUUM INTO snapshots. A restore checks a private copy of the file and
 * saves a safety snapshot of the current data. It then attaches the copy and, in one transaction,
 * replaces each table's rows, except the Kept tables and the full-text tables, which are rebuilt
 * afterwards. Every method opens its own connection and finishes its work before returning a
 * completed task.
 */
using System.Globalization;
using System.IO;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Sync;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

public sealed class SqliteBackups(ISqliteConnectionFactory connectionFactory, IClock clock)
    : Application.Sync.IBackups
{
    /// <summary>
    ///     What a restore must never take from the replaced database: this device's settings
    ///     and the record of the migrations it has applied.
    /// </summary>
    private static readonly HashSet<string> Kept = new(StringComparer.OrdinalIgnoreCase)
    {
        "schema_version", "device_settings"
    };

    /// <summary>
    /// Returns one entry per outbox entity for the shop: how many rows are queued, how many have
    /// been tried at least once, and the most recent non-null last_error by created_at. Entries are
    /// ordered by count, largest first, then by name; an entity with 5 rows, 2 of them with
    /// attempts above 0, gives (entity, 5, 2, error or null).
    /// </summary>
    public Task<IReadOnlyList<PendingEntity>> PendingAsync(string shopUuid,
        CancellationToken cancellationToken = default)
    {
        using var connection = connectionFactory.Open();
        using var command = connection.CreateCommand();
        command.CommandText = """
            SELECT entity, COUNT(*), SUM(CASE WHEN attempts > 0 THEN 1 ELSE 0 END),
                   (SELECT o2.last_error FROM outbox o2 WHERE o2.entity = o.entity AND o2.shop_uuid = o.shop_uuid
                    AND o2.last_error IS NOT NULL ORDER BY o2.created_at DESC LIMIT 1)
            FROM outbox o
            WHERE shop_uuid = $shop
            GROUP BY entity
            ORDER BY COUNT(*) DESC, entity;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        using var reader = command.ExecuteReader();
        var rows = new List<PendingEntity>();
        while (reader.Read())
            rows.Add(new PendingEntity(reader.GetString(0), reader.GetInt32(1), reader.GetInt32(2),
                reader.IsDBNull(3) ? null : reader.GetString(3)));
        return Task.FromResult<IReadOnlyList<PendingEntity>>(rows);
    }

    public Task<SyncTimes> TimesAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = connectionFactory.Open();
        using var command = connection.CreateCommand();
        // MAX runs over every entity's row for the shop, so each time is the latest of any entity
        // and is NULL when the shop has no rows.
        command.CommandText = "SELECT MAX(last_pulled_at), MAX(last_pushed_at) FROM sync_metadata WHERE shop_uuid = $shop;";
        command.Parameters.AddWithValue("$shop", shopUuid);
        using var reader = command.ExecuteReader();
        reader.Read(); // an aggregate always returns a row
        return Task.FromResult(new SyncTimes(Date(reader, 0), Date(reader, 1)));
    }

    public Task ForgetPullPositionAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = connectionFactory.Open();
        using var command = connection.CreateCommand();
        // Clears only server_cursor for every entity of the shop; last_pulled_at and
        // last_pushed_at stay, so TimesAsync still reports them.
        command.CommandText = "UPDATE sync_metadata SET server_cursor = NULL WHERE shop_uuid = $shop;";
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.ExecuteNonQuery();
        return Task.CompletedTask;
    }

    public Task<BackupResult> BackupAsync(string destination, CancellationToken cancellationToken = default)
    {
        // The snapshot goes to a new, uniquely named temp file first, so a failure part-way leaves
        // nothing at the destination, and VACUUM INTO needs a target that is absent or empty.
        var staging = Path.Combine(Path.GetTempPath(), $"ixvinix-backup-{Guid.NewGuid():N}.db");
        try
        {
            Snapshot(staging);
            // overwrite: true replaces an existing file at the destination.
            File.Move(staging, destination, overwrite: true);
            return Task.FromResult(new BackupResult(true));
        }
        catch (Exception exception) when (exception is SqliteException or IOException
                                              or UnauthorizedAccessException)
        {
            // Only SQLite, I/O and access errors become a failed result; other exceptions
            // propagate.
            return Task.FromResult(BackupResult.Failed($"The backup could not be saved there: {exception.Message}"));
        }
        finally
        {
            // After a successful move the staging file no longer exists, so this deletes only what
            // a failure left behind.
            if (File.Exists(staging)) File.Delete(staging);
        }
    }

    public Task<BackupResult> RestoreAsync(string source, CancellationToken cancellationToken = default)
    {
        if (!File.Exists(source))
            return Task.FromResult(BackupResult.Failed("That file is no longer there."));

        var staging = Path.Combine(Path.GetTempPath(), $"ixvinix-restore-{Guid.NewGuid():N}.db");
        string? safety = null;
        try
        {
            // The check and the ATTACH work on this private copy, never on the chosen file itself.
            File.Copy(source, staging);
            // Returning here still runs the outer finally, which deletes the staging copy.
            if (!LooksLikeIxvinix(staging))
                return Task.FromResult(BackupResult.Failed("That file is not a Ixvinix backup."));

            // A copy of the data it replaces, saved in a backups folder beside the database.
            // It is taken with VACUUM INTO rather than a file copy, so writes still in the
            // write-ahead log are included.
            var folder = Path.Combine(Path.GetDirectoryName(connectionFactory.DatabasePath) ?? Path.GetTempPath(),
                "backups");
            Directory.CreateDirectory(folder);
            // The name uses local time to the second, so restores in different seconds keep
            // separate safety copies.
            safety = Path.Combine(folder,
                $"before-restore-{clock.Now.ToLocalTime().ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture)}.db");
            // Taken before anything is changed; if it fails the exception is caught below and the
            // current data stays untouched.
            Snapshot(safety);

            using var connection = connectionFactory.Open();

            // ATTACH and DETACH run outside the transaction; the copy itself runs inside one,
            // so a failure before the commit leaves the current database as it was.
            Run(connection, null, "PRAGMA foreign_keys = OFF;");
            Run(connection, null, "ATTACH DATABASE $path AS backup;", ("$path", staging));
            try
            {
                using var transaction = connection.BeginTransaction();
                // A full-text index and its shadow tables (its name followed by an underscore)
                // are not copied; each index is rebuilt from the restored rows afterwards.
                var owned = new List<string>();
                // The virtual tables come from the current database, not from the backup.
                foreach (var entity in VirtualTables(connection, transaction))
                    owned.Add(entity);

                // The current schema decides which tables are restored; a table only the backup
                // has is ignored.
                foreach (var table in Tables(connection, "main", transaction))
                {
                    // For a full-text table named items_fts, this skips items_fts and every table
                    // starting items_fts_, including any ordinary table that happens to share that
                    // prefix.
                    if (Kept.Contains(table) || owned.Any(index =>
                            table.Equals(index, StringComparison.OrdinalIgnoreCase) ||
                            table.StartsWith(index + "_", StringComparison.OrdinalIgnoreCase))) continue;

                    var backup = Columns(connection, transaction, "backup", table);
                    if (backup.Count == 0) continue; // no such table in the backup: a newer app's data

                    // Only the columns both sides have.
                    var columns = Columns(connection, transaction, "main", table)
                        .Where(backup.Contains).Select(column => $"\"{column}\"").ToList();
                    // For example, if main has a, b and c and the backup has only a and c, the
                    // list is "a", "c", and b takes its column default in every restored row.
                    var list = string.Join(", ", columns);

                    // The table's current rows are all removed first, so afterwards it holds only
                    // the backup's rows.
                    Run(connection, transaction, $"DELETE FROM main.\"{table}\";");
                    Run(connection, transaction,
                        $"INSERT INTO main.\"{table}\" ({list}) SELECT {list} FROM backup.\"{table}\";");
                }

                // Rebuild each full-text index from the rows just restored.
                foreach (var fts in owned)
                    Run(connection, transaction, $"INSERT INTO main.\"{fts}\" (\"{fts}\") VALUES ('rebuild');");

                // If anything above throws, the transaction is disposed uncommitted and rolled
                // back.
                transaction.Commit();
            }
            finally
            {
                Run(connection, null, "DETACH DATABASE backup;");
                Run(connection, null, "PRAGMA foreign_keys = ON;");
            }
            // The safety copy's path is returned so the caller can show where the replaced data
            // was saved.
            return Task.FromResult(new BackupResult(true, SafetyCopy: safety));
        }
        catch (Exception exception) when (exception is SqliteException or IOException
                                              or UnauthorizedAccessException)
        {
            return Task.FromResult(BackupResult.Failed(
                $"Nothing was changed. The backup could not be read: {exception.Message}"));
        }
        finally
        {
            // Clears all of the provider's connection pools, so no pooled connection from before
            // the restore is reused.
            SqliteConnection.ClearAllPools();
            if (File.Exists(staging)) File.Delete(staging);
        }
    }

    private void Snapshot(string path)
    {
        using var connection = connectionFactory.Open();
        // SQLite writes a complete, compacted copy of the open database to path.
        Run(connection, null, "VACUUM INTO $path;", ("$path", path));
    }

    /// <summary>
    ///     Opens the file read-only, without pooling, and checks that it holds the tables an
    ///     application backup must have.
    /// </summary>
    private static bool LooksLikeIxvinix(string path)
    {
        try
        {
            var builder = new SqliteConnectionStringBuilder
            {
                DataSource = path,
                Mode = SqliteOpenMode.ReadOnly,
                Pooling = false
            };
            using var connection = new SqliteConnection(builder.ToString());
            connection.Open();
            var names = Tables(connection, "main");
            // Tables compares names ignoring case, so a differently cased products table also
            // passes.
            return names.Contains("products") && names.Contains("sales") &&
                   names.Contains("schema_version");
        }
        catch (SqliteException)
        {
            return false;
        }
    }

    /// <summary>
    /// schema is put into the SQL text, not passed as a parameter. Internal sqlite_ tables are left
    /// out, but virtual tables and their shadow tables are included, since sqlite_master lists them
    /// as type 'table'.
    /// </summary>
    private static HashSet<string> Tables(SqliteConnection connection, string schema,
        SqliteTransaction? transaction = null)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = $"SELECT name FROM {schema}.sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%';";
        using var reader = command.ExecuteReader();
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        while (reader.Read()) names.Add(reader.GetString(0));
        return names;
    }

    /// <summary>
    ///     The virtual tables, such as full-text indexes, among the current database's own tables.
    /// </summary>
    private static List<string> VirtualTables(SqliteConnection connection, SqliteTransaction transaction)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        // Recognised by the CREATE statement stored in sqlite_master; LIKE ignores ASCII case
        // here.
        command.CommandText = "SELECT name FROM main.sqlite_master WHERE type = 'table' AND sql LIKE 'CREATE VIRTUAL TABLE%';";
        using var reader = command.ExecuteReader();
        var names = new List<string>();
        while (reader.Read()) names.Add(reader.GetString(0));
        return names;
    }

    private static HashSet<string> Columns(SqliteConnection connection, SqliteTransaction transaction,
        string schema, string table)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = "SELECT name FROM pragma_table_info($table, $schema);";
        command.Parameters.AddWithValue("$table", table);
        command.Parameters.AddWithValue("$schema", schema);
        using var reader = command.ExecuteReader();
        var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        while (reader.Read()) names.Add(reader.GetString(0));
        return names;
    }

    private static void Run(SqliteConnection connection, SqliteTransaction? transaction, string sql,
        params (string Name, object Value)[] parameters)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = sql;
        foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
        command.ExecuteNonQuery();
    }

    /// <summary>
    ///     Reads a stored time as invariant text, taking one without an offset as UTC;
    ///     null when it is missing or unreadable.
    /// </summary>
    private static DateTimeOffset? Date(SqliteDataReader reader, int ordinal) =>
        !reader.IsDBNull(ordinal) &&
        DateTimeOffset.TryParse(reader.GetString(ordinal), CultureInfo.InvariantCulture,
            DateTimeStyles.AssumeUniversal, out var value)
            ? value
            : null;
}
