/*
 * Tests the desktop shell without its window. The first test sets environment variables, then
 * builds and starts AppHost. It runs the migrations that App.OnLaunched runs, and checks that
 * every service MainWindow's constructor takes can be resolved. The theory feeds
 * StartupFailure.Describe and WarrantsFileCheck with exceptions, some of them wrapped, together
 * with optional file-check results. It then checks the message text, whether a retry is offered,
 * and whether a file check is called for.
 */
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Ixvinix.Infrastructure.Configuration;
using Ixvinix.Infrastructure.Persistence;
using Ixvinix.Windows;
using IxvinixApi;

namespace Ixvinix.Tests.Windows;

/// <summary>The shell short of its window: the host the program builds, and what it says when the database will not open.</summary>
public sealed class ShellTests
{
    [Fact]
    public async Task The_host_starts_on_its_settings_and_gives_the_window_everything_it_takes()
    {
        await using var api = await StandIn.StartAsync();
        var folder = Directory.CreateTempSubdirectory("ixvinix-shell-").FullName;
        var database = Path.Combine(folder, "ixvinix.db");
        // Double underscores are the .NET separator for configuration sections in environment
        // variable names, so these set values such as Api:BaseUrl and Database:Path.
        var settings = new Dictionary<string, string?>
        {
            ["IXVINIX_ENVIRONMENT"] = "Development",
            ["IXVINIX_Api__BaseUrl"] = api.BaseAddress.ToString(),
            ["IXVINIX_Database__Path"] = database,
        };
        // Environment variables are process-wide, so the earlier values, null where unset, are
        // kept and restored in the finally block; setting null removes a variable.
        var before = settings.Keys.ToDictionary(name => name, Environment.GetEnvironmentVariable);
        try
        {
            foreach (var (name, value) in settings) Environment.SetEnvironmentVariable(name, value);
            using var host = AppHost.Build();
            await host.StartAsync();
            // What App.OnLaunched does before the window opens.
            host.Services.GetRequiredService<MigrationRunner>().Migrate();

            // The migration created the database file at the configured path.
            Assert.True(File.Exists(database));
            Assert.Equal(api.BaseAddress, host.Services.GetRequiredService<IOptions<ApiOptions>>().Value.BaseUrl);
            // The window cannot be made off Windows; everything its constructor takes can.
            Assert.All(typeof(MainWindow).GetConstructors().Single().GetParameters(),
                parameter => Assert.NotNull(host.Services.GetRequiredService(parameter.ParameterType)));
            await host.StopAsync();
        }
        finally
        {
            foreach (var (name, value) in before) Environment.SetEnvironmentVariable(name, value);
            // Pooled SQLite connections can keep the file open, which would stop the folder from
            // being deleted.
            SqliteConnection.ClearAllPools();
            Directory.Delete(folder, recursive: true);
        }
    }

    /// <summary>
    /// Columns: the failure, the file check run after it (or null), a phrase the body must contain,
    /// whether a retry is offered, and whether the failure calls for a file check. Every code-11
    /// row here offers a retry; no code-26 or schema-too-new row does. An AggregateException or
    /// TypeInitializationException with a single cause is read through to its inner exception. One
    /// with two causes is not, and gets the generic text with its own message.
    /// </summary>
    public static TheoryData<Exception, DatabaseFileCheckResult?, string, bool, bool> Failures => new()
    {
        { new SchemaTooNewException(9, 4), null, "schema version 9); this one understands up to version 4", false, false },
        { Sqlite(26), null, "SQLite reported the database as damaged", false, true },
        { Sqlite(11), new(DatabaseFileState.Intact), "found the file intact", true, true },
        { Sqlite(11), new(DatabaseFileState.InUse, "held by backup.exe"), "another program holds it (held by backup.exe)", true, true },
        { Sqlite(26), new(DatabaseFileState.Damaged, "Page 4 is out of order."), "confirmed the file itself is damaged: Page 4 is out of order.", false, true },
        { Sqlite(26), new(DatabaseFileState.Damaged, "file is not a database"), "found the same damage in the file itself", false, true },
        { Sqlite(11), new(DatabaseFileState.Missing), "there was no file at the path below", true, true },
        { Sqlite(11), new(DatabaseFileState.Unreadable, "access denied"), "could not be read for a check (access denied)", true, true },
        { new IOException("disk full"), null, "Opening the database failed: disk full", false, false },
        { new AggregateException(new TypeInitializationException("Ixvinix.Db", Sqlite(11))), new(DatabaseFileState.Intact), "found the file intact", true, true },
        { new TypeInitializationException("Ixvinix.Db", new SchemaTooNewException(9, 4)), null, "schema version 9", false, false },
        { new AggregateException(Sqlite(11), Sqlite(26)), null, "Opening the database failed: One or more errors occurred.", false, false },
    };

    [Theory]
    [MemberData(nameof(Failures))]
    public void A_startup_failure_is_told_with_whether_to_check_the_file_and_to_retry(
        Exception failure, DatabaseFileCheckResult? check, string said, bool canRetry, bool checksFile)
    {
        var message = StartupFailure.Describe(failure, "/data/ixvinix.db", "/data/logs", check);

        Assert.Contains(said, message.Body, StringComparison.Ordinal);
        // Every body ends with the database path and then the log path, one per line.
        Assert.EndsWith("Database: /data/ixvinix.db\nLog: /data/logs", message.Body, StringComparison.Ordinal);
        Assert.Equal(canRetry, message.CanRetry);
        Assert.Equal(checksFile, StartupFailure.WarrantsFileCheck(failure));
    }

    /// <summary>
    /// SQLite result codes 11 and 26, each paired with the message SQLite itself gives for that
    /// code.
    /// </summary>
    private static SqliteException Sqlite(int code) => new(code == 26 ? "file is not a database" : "database disk image is malformed", code);
}
