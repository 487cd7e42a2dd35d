/*
 * Runs against a migrated temporary database: a schema_version row above the supported version
 * makes Migrate throw with both versions, and checking a file that does not exist reports Missing.
 */
using Ixvinix.Infrastructure.Persistence;

namespace Ixvinix.Tests.Infrastructure;

public sealed class DatabaseTests : IDisposable
{
    private readonly InfrastructureHost _host = new();

    public void Dispose() => _host.Dispose();

    [Fact]
    public void Migration_refuses_a_file_from_a_newer_build()
    {
        var version = _host.Get<MigrationRunner>().CurrentVersion();
        // Writing version 999 makes the file look as if a newer build had migrated it.
        _host.Scalar("INSERT INTO schema_version (version, script_name, applied_at) VALUES (999, 'future', '2030-01-01T00:00:00Z');");
        var refused = Assert.Throws<SchemaTooNewException>(() => _host.Get<MigrationRunner>().Migrate());
        Assert.Equal((999, version), (refused.DatabaseVersion, refused.SupportedVersion));
    }

    [Fact]
    public void File_check_reports_a_missing_file() =>
        Assert.Equal(DatabaseFileState.Missing, DatabaseFileCheck.Check(Path.Combine(_host.Folder, "none.db")).State);
}
