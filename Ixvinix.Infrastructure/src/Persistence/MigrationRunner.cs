/*
 * Migrates the schema from embedded SQL scripts. It finds scripts among the assembly's resources,
 * parses each name into a version and a name, sorts them, and rejects an empty set or a repeated
 * version. It then opens one connection from the factory and reads the highest recorded version,
 * or 0 when `schema_version` is absent. It refuses a database newer than the newest script. Every
 * newer script is applied in ascending order, each in its own transaction that also records the
 * script in `schema_version`.
 */
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Ixvinix.Infrastructure.Persistence;

/// <summary>
/// Applies embedded SQL migrations in version order, each in its own
/// transaction, recording what ran in `schema_version`.
///
/// <para>Discovery is by *embedded resource*, not by directory: the scripts
/// travel inside the binary. Resource names carry the SDK's default root
/// namespace, so `SqlScripts.001_initial.sql` lands as
/// `Ixvinix.Infrastructure.Persistence.SqlScripts.001_initial.sql`.</para>
/// </summary>
public sealed partial class MigrationRunner
{
    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly Assembly _scriptAssembly;

    public MigrationRunner(ISqliteConnectionFactory connectionFactory)
        : this(connectionFactory, typeof(MigrationRunner).Assembly)
    {
    }

    /// <summary>
    /// Lets callers supply scripts from another assembly; the public constructor uses this class's
    /// own assembly.
    /// </summary>
    internal MigrationRunner(ISqliteConnectionFactory connectionFactory, Assembly scriptAssembly)
    {
        _connectionFactory = connectionFactory;
        _scriptAssembly = scriptAssembly;
    }

    public MigrationResult Migrate()
    {
        var scripts = DiscoverScripts();

        using var connection = _connectionFactory.Open();
        var current = ReadCurrentVersion(connection);

        // A file past our newest script is not in need of migration — it is
        // newer than this build. Refuse rather than run nothing and report
        // success.
        var supported = scripts[^1].Version;
        // `scripts[^1]` is the highest version only because DiscoverScripts returns a sorted,
        // non-empty list. For example, a database at 4 with newest script 3 throws here.
        if (current > supported)
        {
            throw new SchemaTooNewException(current, supported);
        }

        var applied = new List<int>();
        // Only scripts above the recorded version run, in ascending order. With current 2 and
        // scripts 1–4, only 3 and then 4 are applied. If one throws, the loop stops and scripts
        // committed before it stay committed.
        foreach (var script in scripts.Where(s => s.Version > current))
        {
            Apply(connection, script);
            applied.Add(script.Version);
        }

        // When nothing ran, the reported version is the unchanged current one rather than 0.
        return new MigrationResult(applied, applied.Count > 0 ? applied[^1] : current);
    }

    public int CurrentVersion()
    {
        using var connection = _connectionFactory.Open();
        return ReadCurrentVersion(connection);
    }

    private static void Apply(SqliteConnection connection, MigrationScript script)
    {
        // The script and its `schema_version` row share one transaction, so both commit or neither
        // does. If either command throws, the transaction is disposed without Commit and rolls
        // back.
        using var transaction = connection.BeginTransaction();

        using (var command = connection.CreateCommand())
        {
            command.Transaction = transaction;
            command.CommandText = script.Sql;
            command.ExecuteNonQuery();
        }

        using (var command = connection.CreateCommand())
        {
            command.Transaction = transaction;
            command.CommandText =
                """
                INSERT INTO schema_version (version, script_name, applied_at)
                VALUES ($version, $script, $appliedAt);
                """;
            command.Parameters.AddWithValue("$version", script.Version);
            command.Parameters.AddWithValue("$script", script.Name);
            // Invariant culture keeps the timestamp's digits and separators the same on every
            // machine.
            command.Parameters.AddWithValue("$appliedAt", DateTimeOffset.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
            command.ExecuteNonQuery();
        }

        transaction.Commit();
    }

    private static int ReadCurrentVersion(SqliteConnection connection)
    {
        using var command = connection.CreateCommand();
        command.CommandText =
            "SELECT 1 FROM sqlite_master WHERE type = 'table' AND name = 'schema_version';";
        // ExecuteScalar yields null when no row matches. A fresh file therefore reports version 0,
        // and every script will run.
        if (command.ExecuteScalar() is null)
        {
            return 0;
        }

        using var versionCommand = connection.CreateCommand();
        // COALESCE turns the NULL from an empty `schema_version` table into 0.
        versionCommand.CommandText = "SELECT COALESCE(MAX(version), 0) FROM schema_version;";
        return Convert.ToInt32(versionCommand.ExecuteScalar(), CultureInfo.InvariantCulture);
    }

    private List<MigrationScript> DiscoverScripts()
    {
        var scripts = new List<MigrationScript>();
        foreach (var resourceName in _scriptAssembly.GetManifestResourceNames())
        {
            // Resources whose names do not match the pattern are skipped, so other embedded files
            // are ignored.
            var match = ScriptName().Match(resourceName);
            if (!match.Success)
            {
                continue;
            }

            using var stream = _scriptAssembly.GetManifestResourceStream(resourceName)
                ?? throw new InvalidOperationException($"Could not read migration '{resourceName}'.");
            using var reader = new StreamReader(stream);

            // For `...SqlScripts.001_initial.sql`, the version parses to 1 and the name is
            // `initial`.
            scripts.Add(new MigrationScript(
                int.Parse(match.Groups["version"].Value, CultureInfo.InvariantCulture),
                match.Groups["name"].Value,
                reader.ReadToEnd()));
        }

        if (scripts.Count == 0)
        {
            throw new InvalidOperationException("No migration scripts were embedded in the assembly.");
        }

        // Sorting fixes the apply order and puts equal versions next to each other, so one pass
        // over neighbours finds every duplicate.
        scripts.Sort((left, right) => left.Version.CompareTo(right.Version));
        for (var index = 1; index < scripts.Count; index++)
        {
            if (scripts[index].Version == scripts[index - 1].Version)
            {
                throw new InvalidOperationException(
                    $"Duplicate migration version {scripts[index].Version}: " +
                    $"'{scripts[index - 1].Name}' and '{scripts[index].Name}'.");
            }
        }

        return scripts;
    }

    /// <summary>
    /// Matches a dot, exactly three digits, an underscore, a name with no dots, then `.sql` at the
    /// end of the name.
    /// </summary>
    [GeneratedRegex(@"\.(?<version>\d{3})_(?<name>[^.]+)\.sql$", RegexOptions.CultureInvariant)]
    private static partial Regex ScriptName();

    private sealed record MigrationScript(int Version, string Name, string Sql);
}

/// <summary>
/// `Applied` lists the versions run in this call; `Version` is the schema version afterwards.
/// </summary>
public sealed record MigrationResult(IReadOnlyList<int> Applied, int Version);

/// <summary>
/// Carries both versions so callers can report them without parsing the message.
/// </summary>
public sealed class SchemaTooNewException : Exception
{
    public SchemaTooNewException(int databaseVersion, int supportedVersion)
        : base($"The database is at schema version {databaseVersion}; this version of Ixvinix supports up to {supportedVersion}.")
        => (DatabaseVersion, SupportedVersion) = (databaseVersion, supportedVersion);

    public int DatabaseVersion { get; }
    public int SupportedVersion { get; }
}
