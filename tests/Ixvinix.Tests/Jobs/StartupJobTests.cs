/*
 * Runs the till's start-up and background steps one at a time, in the order the app's launch code
 * calls them. They cover schema migration, the failure screen for a damaged database, a restored
 * signed-in session with its shop and shift, the update check and the status ping. Results are
 * checked through the view models, till.Scalar on the database, and the fake API's state. Tests
 * that delete database files clear SQLite's connection pools first, so open pooled connections
 * don't hold the files.
 */
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Shifts;
using Ixvinix.Application.Sync;
using Ixvinix.Infrastructure.Logging;
using Ixvinix.Infrastructure.Persistence;
using Ixvinix.Infrastructure.Telemetry;
using Ixvinix.Tests.Api;
using Ixvinix.Windows;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Tests.Jobs;

/// <summary>What runs as the till starts, and in the background: the database, the first screen, updates and the ping.</summary>
[Collection(JobTests.Name)]
public sealed class StartupJobTests
{
    private const string Email = "asha@duka.example";

    [Fact]
    public async Task The_first_start_builds_the_database_and_the_next_start_finds_it_current()
    {
        await using var till = await Till.StartAsync();
        // Clearing the pools frees the files for deletion, leaving the runner to build the
        // database from nothing.
        SqliteConnection.ClearAllPools();
        foreach (var file in Directory.GetFiles(till.Folder, "ixvinix.db*")) File.Delete(file);
        var runner = till.Get<MigrationRunner>();

        // App.OnLaunched's MigrateDatabase, on the first start and on the next.
        var first = runner.Migrate();
        // The second run finds version 1 recorded and applies nothing.
        var next = runner.Migrate();

        Assert.Equal([1], first.Applied);
        Assert.Empty(next.Applied);
        Assert.Equal((1, 1), (first.Version, next.Version));
        Assert.Equal("initial", till.Scalar("SELECT script_name FROM schema_version WHERE version = 1;"));
        // COUNT comes back as a long, hence 1L.
        Assert.Equal(1L, till.Scalar("SELECT COUNT(*) FROM sqlite_master WHERE name = 'products';"));
    }

    [Fact]
    public async Task A_damaged_database_file_is_checked_and_the_failure_screen_says_so_without_a_retry()
    {
        await using var till = await Till.StartAsync();
        var path = till.Get<ISqliteConnectionFactory>().DatabasePath;
        SqliteConnection.ClearAllPools();
        // Files whose names start with the database name and a dash are removed, so only the
        // overwritten main file is read.
        foreach (var file in Directory.GetFiles(till.Folder, "ixvinix.db-*")) File.Delete(file);
        // The file keeps SQLite's 16-byte header string followed by 8192 filler bytes, so it looks
        // like a database but cannot be read as one.
        File.WriteAllBytes(path, [.. "SQLite format 3\0"u8, .. Enumerable.Repeat((byte)0x5A, 8192)]);
        var logs = LoggingSetup.DefaultLogDirectory();

        // App.OnLaunched fails to migrate; ShowStartupFailure says so at once, then checks the file.
        var failure = Assert.ThrowsAny<SqliteException>(() => till.Get<MigrationRunner>().Migrate());
        // The first description has no file check, as the screen shows it at once. The second
        // includes the check result, and that changes the title.
        var first = StartupFailure.Describe(failure, path, logs);
        // The exception must be of a kind that warrants checking the file, or the check below
        // would not run.
        Assert.True(StartupFailure.WarrantsFileCheck(failure));
        var check = DatabaseFileCheck.Check(path);
        var said = StartupFailure.Describe(failure, path, logs, check);

        Assert.Equal(DatabaseFileState.Damaged, check.State);
        Assert.Equal(("Ixvinix could not open its database", "Ixvinix's database is damaged"), (first.Title, said.Title));
        Assert.Contains("Keep the database file exactly as it is", said.Body, StringComparison.Ordinal);
        Assert.EndsWith($"Database: {path}\nLog: {logs}", said.Body, StringComparison.Ordinal);
        Assert.False(said.CanRetry);
    }

    [Fact]
    public async Task A_till_signed_in_on_its_last_run_opens_on_its_shop_and_open_shift_syncs_and_seeds_the_units_its_shop_lacks()
    {
        await using var till = await Till.StartAsync();
        var shell = till.Get<ShellViewModel>();
        var welcome = till.Get<WelcomeViewModel>();
        // The first start of a new till: nobody signed in and no business here, so the welcome.
        await shell.InitializeAsync();
        await welcome.RefreshAsync();
        Assert.False(shell.Session.IsSignedIn || welcome.HasLocalBusiness);
        // Registering online signs this till in and returns the new shop. A paid plan and an open
        // shift with a float of 5000 are then put in place, as a last run would leave them.
        var shop = (await Online.RegisterAsync(till.Host.Services, till.Api, Email)).ShopUuid;
        till.Api.State.GivePlan(Email, "Premium", Online.Premium);
        var user = till.Get<ISessionService>().Current.UserId!.Value;
        await till.Get<IShiftRepository>().OpenShiftAsync(shop, user, "Asha Mushi", 5000, null);

        // The next start, as OnFirstActivated and EnterShellAsync run it.
        await shell.InitializeAsync();
        var session = shell.Session;
        Assert.True(session.IsSignedIn);
        shell.Adopt(session);
        await shell.IncludeLocalShopsAsync();
        var shift = till.Get<ShiftViewModel>();
        (shift.ShopUuid, shift.UserId, shift.StaffName, shift.Session) = (shell.ShopUuid, session.UserId ?? 0, shell.CashierName, session);
        var shops = till.Get<ShopsViewModel>();
        (shops.ShopUuid, shops.Session) = (shell.ShopUuid, session);
        await shift.LoadAsync();
        // The saved backup interval reads 15 minutes on this till.
        Assert.Equal(15, await till.Get<BackupViewModel>().SavedMinutesAsync());
        // Sync runs only when the session allows it, and it is recorded as automatic.
        if (session.CanSync) await shell.SyncAutomaticallyAsync();
        await shell.IncludeLocalShopsAsync();
        // EnsureDefaultsAsync returns how many units it seeded, and the pending count is refreshed
        // only when that is above zero. That count must then equal the number of default units.
        if (await shops.EnsureDefaultsAsync(shell.AvailableShops.ToArray()) > 0) await shell.RefreshPendingAsync();

        Assert.Equal((shop, "Asha Mushi"), (shell.ShopUuid, shell.CashierName));
        Assert.True(shift.IsOpen);
        Assert.Equal((long)IProductUnits.Defaults.Count, till.Scalar("SELECT COUNT(*) FROM product_units WHERE shop_uuid = $shop;", ("$shop", shop)));
        Assert.Equal(IProductUnits.Defaults.Count, shell.PendingCount);
        Assert.True(Assert.Single(await till.Get<ISyncHistory>().ListAsync()).Automatic);
    }

    [Fact]
    public async Task An_update_check_cannot_finish_here_without_an_installed_program_so_nothing_downloads_and_no_banner_shows_while_whats_new_shows_a_newer_releases_notes()
    {
        // Program.Main, before anything else.
        Velopack.VelopackApp.Build().Run();
        var feed = Directory.CreateTempSubdirectory("ixvinix-updates-");
        Till started;
        // The double underscore maps to the nested Updates:Url key. The variable is set before the
        // till starts so its configuration points at the temporary feed folder.
        Environment.SetEnvironmentVariable("IXVINIX_Updates__Url", new Uri(feed.FullName).AbsoluteUri);
        try
        {
            started = await Till.StartAsync();
        }
        finally
        {
            // The variable is cleared in finally, so later tills start without the temporary feed.
            Environment.SetEnvironmentVariable("IXVINIX_Updates__Url", null);
        }

        await using var till = started;
        var updates = till.Get<UpdatesViewModel>();

        // EnterShellAsync checks once; Restart and Later are the banner's buttons.
        await updates.CheckAsync();
        updates.RestartToUpdateCommand.Execute(null);
        updates.LaterCommand.Execute(null);

        // Without an installed program nothing is ready or downloading, and the message stays
        // empty even after both buttons.
        Assert.Equal((false, false, string.Empty), (updates.IsReady, updates.IsDownloading, updates.Message));
        // What's new: a till already on the newest release has no notes; one behind it shows the newer notes.
        till.Api.State.AddRelease("windows", UpdatesViewModel.CurrentVersion, "Receipts in Swahili", forced: false);
        // A release at the current version gives no notes.
        Assert.False(await updates.LoadNotesAsync());
        till.Api.State.AddRelease("windows", "99.0.0", "Faster search", forced: true);
        // A higher version yields notes, kept as markdown.
        Assert.True(await updates.LoadNotesAsync());
        Assert.Equal("Faster search", updates.NotesMarkdown);
        feed.Delete(recursive: true);
    }

    [Fact]
    public async Task The_status_ping_cannot_leave_here_as_this_machine_has_no_windows_registry_to_name_its_os_and_model()
    {
        await using var till = await Till.StartAsync();
        // SyncJobTests.LocalShellAsync sets up the local shell first, so the ping has a business
        // to read.
        await SyncJobTests.LocalShellAsync(till);
        var version = UpdatesViewModel.CurrentVersion;

        // StartTelemetry's first ping, sent at once: it reads the business here, then the Windows
        // registry, which this machine lacks, so it is not sent.
        var sent = await till.Get<TelemetryPinger>().PingAsync(till.Get<ISessionService>().Current, version, MainWindow.BuildNumber(version));

        // PingAsync reports false, and the fake API records no ping.
        Assert.False(sent);
        Assert.Empty(till.Api.State.Pings);
    }
}
