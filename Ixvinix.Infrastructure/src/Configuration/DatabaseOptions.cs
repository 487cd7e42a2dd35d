namespace Ixvinix.Infrastructure.Configuration;

/// <summary>The "Database" section.</summary>
public sealed class DatabaseOptions
{
    /// <summary>
    /// The database file; null falls back to
    /// <see cref="Persistence.SqliteConnectionFactory.DefaultDatabasePath"/>.
    /// </summary>
    public string? Path { get; set; }
}
