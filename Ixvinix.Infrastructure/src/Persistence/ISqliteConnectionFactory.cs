using Microsoft.Data.Sqlite;

namespace Ixvinix.Infrastructure.Persistence;

/// <summary>How usable the local database file is.</summary>
public enum DatabaseFileState
{
    Intact,
    Damaged,
    InUse,
    Missing,
    Unreadable,
}

/// <summary>
/// Produces opened connections to the single Ixvinix SQLite file.
/// </summary>
public interface ISqliteConnectionFactory
{
    /// <summary>Path to the SQLite database file.</summary>
    string DatabasePath { get; }

    /// <summary>
    /// Returns an already opened connection, which the caller then owns and disposes.
    /// </summary>
    SqliteConnection Open();
}
