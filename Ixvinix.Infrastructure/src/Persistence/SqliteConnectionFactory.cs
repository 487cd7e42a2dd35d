using Microsoft.Data.Sqlite;
using Ixvinix.Infrastructure.Configuration;

namespace Ixvinix.Infrastructure.Persistence;

/// <summary>
/// Opens WAL-mode connections to the single local database file.
///
/// <para>The pragmas: WAL for concurrent readers beside a writer, NORMAL
/// sync for durability at acceptable cost, foreign keys on, and a busy
/// timeout so contention waits rather than errors.</para>
/// </summary>
public sealed class SqliteConnectionFactory : ISqliteConnectionFactory
{
    /// <summary>
    /// The database's file name under
    /// <see cref="AppEdition.LocalFolder"/>.
    /// </summary>
    public const string DefaultFileName = "ixvinix.db";

    public SqliteConnectionFactory(string databasePath)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(databasePath);
        DatabasePath = databasePath;
    }

    public string DatabasePath { get; }

    /// <summary>
    /// The default location. `AppData\Local`, not `\Roaming`: database files
    /// and their -wal/-shm sidecars are machine-local state, and roaming
    /// one across machines corrupts WAL journals.
    /// </summary>
    public static string DefaultDatabasePath()
        => Path.Combine(AppEdition.LocalFolder, DefaultFileName);

    public SqliteConnection Open()
    {
        var directory = Path.GetDirectoryName(DatabasePath);
        // A bare file name has no directory part and resolves against the working directory, so
        // there is nothing to create.
        if (!string.IsNullOrEmpty(directory))
        {
            Directory.CreateDirectory(directory);
        }

        var builder = new SqliteConnectionStringBuilder
        {
            DataSource = DatabasePath,
            Mode = SqliteOpenMode.ReadWriteCreate,
            Pooling = true,
        };

        var connection = new SqliteConnection(builder.ToString());
        connection.Open();
        // foreign_keys and busy_timeout are per-connection settings, so they are applied on every
        // open, including connections reused from the pool.
        ApplyPragmas(connection);

        return connection;
    }

    private static void ApplyPragmas(SqliteConnection connection)
    {
        using var command = connection.CreateCommand();
        command.CommandText =
            """
            PRAGMA journal_mode = WAL;
            PRAGMA synchronous = NORMAL;
            PRAGMA foreign_keys = ON;
            PRAGMA busy_timeout = 5000;
            """;
        command.ExecuteNonQuery();
    }
}
