/*
 * Covers the shell's manual and automatic sync, backups to and from files, restoring from the
 * server, support uploads and the trash. The paid tests register a business with a plan that
 * syncs. A second host on the same API then plays another till of the company, and it must pull
 * what this till pushed. The local tests create the business on the welcome screen instead, with
 * no account. Backup files are opened read-only as SQLite databases to list a shop's live product
 * names.
 */
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Account;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sync;
using Ixvinix.Tests.Api;
using Ixvinix.Tests.Infrastructure;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Tests.Jobs;

/// <summary>Sync, backup and support: the shell's Sync now and the Backup screen.</summary>
[Collection(JobTests.Name)]
public sealed class SyncJobTests
{
    /// <summary>
    /// Every paid test registers with this account, and the second till signs in with it too.
    /// </summary>
    private const string Email = "asha@duka.example";

    [Fact]
    public async Task Sync_now_sends_every_shops_work_merges_the_default_records_and_the_other_till_of_the_company_pulls_it()
    {
        await using var till = await Till.StartAsync();
        // A second host on the same API base address acts as the company's other till, with a
        // database of its own.
        using var other = new InfrastructureHost(till.Api.BaseAddress);
        var shell = await PaidShellAsync(till);
        var main = shell.ShopUuid!;
        var branch = (await till.Get<IShopEditor>().SaveAsync(new ShopEdit { Name = "Mbezi", Currency = "TZS" }, main)).Uuid!;
        await shell.IncludeLocalShopsAsync();
        var soap = await ProductAsync(till, main, "Sabuni");
        var rice = await ProductAsync(till, branch, "Mchele");
        // Refreshing the pending count is what makes the unsent products show as Pending before
        // the sync.
        await shell.RefreshPendingAsync();
        Assert.Equal(SyncState.Pending, shell.SyncState);

        await shell.SyncCommand.ExecuteAsync(null);

        Assert.Equal((SyncState.Synced, 0), (shell.SyncState, shell.PendingCount));
        // Merging the default records leaves a single Cash payment method for the main shop, not
        // one per side.
        Assert.Equal(1L, till.Scalar("SELECT COUNT(*) FROM payment_methods WHERE name = 'Cash' AND shop_uuid = $shop;", ("$shop", main)));
        Assert.True((await other.Get<ISessionService>().SignInAsync(Email, Online.Password)).Succeeded);
        // The other till pulls both shops, so each shop's product has to arrive under its own
        // shop.
        await Online.SyncAsync(other, main, branch);
        Assert.Equal("Sabuni", other.Scalar("SELECT name FROM products WHERE uuid = $uuid AND shop_uuid = $shop;", ("$uuid", soap), ("$shop", main)));
        Assert.Equal("Mchele", other.Scalar("SELECT name FROM products WHERE uuid = $uuid AND shop_uuid = $shop;", ("$uuid", rice), ("$shop", branch)));
        var run = Assert.Single(await till.Get<ISyncHistory>().ListAsync());
        // A Sync now run is recorded as Done and as not automatic.
        Assert.Equal((SyncOutcome.Done, false), (run.Outcome, run.Automatic));
    }

    [Fact]
    public async Task A_chosen_sync_interval_is_kept_runs_are_listed_and_cleared_and_everything_is_fetched_again_from_the_server()
    {
        await using var till = await Till.StartAsync();
        var shell = await PaidShellAsync(till);
        var soap = await ProductAsync(till, shell.ShopUuid!, "Sabuni");
        var backup = till.Get<BackupViewModel>();
        backup.ShopUuid = shell.ShopUuid;
        await backup.LoadCommand.ExecuteAsync(null);
        Assert.Equal(("Every 15 minutes", "Not recorded"), (backup.SelectedInterval, backup.LastPushedText));

        var scheduled = 0;
        // The handler records the minutes the screen asks to be scheduled, so the check does not
        // need a real timer.
        backup.IntervalChanged += (_, minutes) => scheduled = minutes;
        backup.SelectedInterval = "Every 30 minutes";
        // The timer it schedules runs the shell's automatic sync, which sends the new product.
        await shell.SyncAutomaticallyAsync();
        Assert.Equal(30, scheduled);
        // Reading the interval back from storage shows it was saved, not just held on the screen.
        Assert.Equal(30, await till.Get<BackupViewModel>().SavedMinutesAsync());
        await backup.LoadCommand.ExecuteAsync(null);
        // Once the automatic sync has pushed, the last push is shown as a day, a month word and a
        // time.
        Assert.Matches(@"^\d{1,2} \w+ \d{2}:\d{2}$", backup.LastPushedText);

        // This till's copy loses a row; Restore from server (MainWindow.cs) fetches it all again.
        till.Scalar("DELETE FROM products WHERE uuid = $uuid;", ("$uuid", soap));
        await shell.RestoreFromServerAsync();
        await backup.LoadCommand.ExecuteAsync(null);

        Assert.Equal("Sabuni", till.Scalar("SELECT name FROM products WHERE uuid = $uuid;", ("$uuid", soap)));
        // The restore first copies the database to a "before-server-restore" file in the backups
        // folder.
        Assert.Single(Directory.GetFiles(Path.Combine(till.Folder, "backups"), "before-server-restore-*.db"));
        // Newest first: the restore (not automatic) comes before the earlier automatic sync.
        Assert.Equal([false, true], backup.History.Select(row => row.Run.Automatic));
        Assert.NotEqual("Never", backup.LastPulledText);
        await backup.ClearHistoryCommand.ExecuteAsync(null);
        Assert.Empty(backup.History);
        // Clearing empties both the screen's list and the stored history.
        Assert.Empty(await till.Get<ISyncHistory>().ListAsync());
    }

    [Fact]
    public async Task A_backup_saved_to_a_file_holds_the_tills_data()
    {
        await using var till = await Till.StartAsync();
        var shell = await LocalShellAsync(till);
        await ProductAsync(till, shell.ShopUuid!, "Sabuni");
        var file = Path.Combine(till.Folder, "Ixvinix-2025-03-14-0930.ixvinix-backup");

        // OnSaveBackupClick, with the file the picker returned.
        await till.Get<BackupViewModel>().SaveBackupToAsync(file);

        // The saved file is a SQLite database holding the shop's product.
        Assert.Equal(["Sabuni"], Names(file, shell.ShopUuid!));
    }

    [Fact]
    public async Task Restoring_a_backup_puts_its_data_back_after_a_verified_backup_and_keeps_a_copy_of_what_it_replaced()
    {
        await using var till = await Till.StartAsync();
        var shell = await LocalShellAsync(till);
        var shop = shell.ShopUuid!;
        var soap = await ProductAsync(till, shop, "Sabuni");
        var backup = till.Get<BackupViewModel>();
        backup.ShopUuid = shop;
        var file = Path.Combine(till.Folder, "Ixvinix-2025-03-14-0930.ixvinix-backup");
        // The backup captures the shop while it holds only the first product.
        await backup.SaveBackupToAsync(file);
        await ProductAsync(till, shop, "Mchele");
        // After the backup, the live data changes to a second product only. This lets each file
        // show which state it holds.
        Assert.True((await till.Get<IProductWriter>().DeleteAsync(soap, shop)).Succeeded);

        // OnRestoreBackupClick: a verified backup of this business first, then the restore, then
        // the shell entered again on its session, which points the catalogue at its shop and loads it.
        var verified = Path.Combine(till.Folder, "Ixvinix-before-restore.ixvinix-backup");
        Assert.True(shell.CanSwitchBusiness);
        // The business is backed up and verified first. That copy holds the state about to be
        // replaced.
        Assert.True(await shell.VerifyBackupBeforeAccountChangeAsync(verified));
        Assert.Equal(Ixvinix.Windows.ViewModels.BackupResult.Succeeded, await backup.RestoreFromAsync(file));
        // Adopting the session again and reloading the shops re-enters the shell on the restored
        // data.
        shell.Adopt(shell.Session);
        await shell.LoadShopsAsync();
        var catalogue = till.Get<CatalogueViewModel>();
        catalogue.ShopUuid = shell.ShopUuid;
        await catalogue.LoadCommand.ExecuteAsync(null);

        // The restored data still belongs to the same shop and to the local owner with no account.
        Assert.Equal(("Owner · no account yet", shop), (shell.CashierName, shell.ShopUuid));
        Assert.Equal(["Sabuni"], catalogue.Products.Select(product => product.Name));
        Assert.Equal(["Mchele"], Names(verified, shop));
        // PreRestoreFile holds the data the restore replaced, just as the verified backup does.
        Assert.Equal(["Mchele"], Names(backup.PreRestoreFile!, shop));
    }

    [Fact]
    public async Task A_copy_sent_to_support_reaches_the_server_with_the_owners_note_and_the_database()
    {
        await using var till = await Till.StartAsync();
        var shell = await LocalShellAsync(till);
        // EnterShellAsync points the Backup screen at the shop and the business.
        var backup = till.Get<BackupViewModel>();
        var business = await till.Get<ILocalBusiness>().CurrentAsync();
        (backup.ShopUuid, backup.CompanyUuid, backup.CompanyName) = (shell.ShopUuid, business?.CompanyUuid, business?.CompanyName);
        await backup.LoadCommand.ExecuteAsync(null);

        // ConfirmAndSendToSupportAsync: the owner's note, then the screen's summary.
        var said = await backup.SendToSupportAsync(string.Join(Environment.NewLine, "Receipts print twice.", backup.Summary));

        var upload = Assert.Single(till.Api.State.SupportUploads);
        // The status message quotes the first eight characters of the reference the server gave
        // the upload.
        Assert.Equal($"Sent to support. Reference {upload.Reference[..8]}.", said);
        // The uploaded file is the till's database, and it is tagged with this device's id.
        Assert.Equal(("ixvinix.db", till.Get<IDeviceIdProvider>().DeviceId), (upload.FileName, upload.Fields["device_uuid"]));
        Assert.Equal((business!.CompanyUuid, "Duka la Mama"), (upload.Fields["company_uuid"], upload.Fields["company_name"]));
        Assert.StartsWith("Receipts print twice." + Environment.NewLine + "Everything on this till has reached the server.", upload.Fields["note"]);
        // The upload carries the database's contents rather than an empty file.
        Assert.True(upload.Length > 4096);
    }

    [Fact]
    public async Task A_deleted_product_restored_from_the_trash_leaves_it_and_comes_back_on_the_other_tills_next_pull()
    {
        await using var till = await Till.StartAsync();
        using var other = new InfrastructureHost(till.Api.BaseAddress);
        var shell = await PaidShellAsync(till);
        var shop = shell.ShopUuid!;
        var soap = await ProductAsync(till, shop, "Sabuni");
        // The first sync pushes the product. The second one, after the delete, pushes the
        // deletion.
        await shell.SyncCommand.ExecuteAsync(null);
        Assert.True((await till.Get<IProductWriter>().DeleteAsync(soap, shop)).Succeeded);
        await shell.SyncCommand.ExecuteAsync(null);
        Assert.True((await other.Get<ISessionService>().SignInAsync(Email, Online.Password)).Succeeded);
        await Online.SyncAsync(other, shop);
        // The other till keeps the product as a row flagged deleted rather than removing it.
        Assert.Equal(1L, other.Scalar("SELECT is_deleted FROM products WHERE uuid = $uuid;", ("$uuid", soap)));

        var trash = till.Get<TrashViewModel>();
        await trash.LoadCommand.ExecuteAsync(null);
        // The deleted product is the only row in the trash. Restoring it empties the trash.
        await trash.RestoreAsync(Assert.Single(trash.Rows));
        await Online.SyncAsync(other, shop);

        Assert.Equal(("Sabuni restored.", 0), (trash.StatusMessage, trash.Rows.Count));
        // The restore is pushed and pulled like any change, so the flag clears on both tills.
        Assert.Equal(0L, other.Scalar("SELECT is_deleted FROM products WHERE uuid = $uuid;", ("$uuid", soap)));
        Assert.Equal(0L, till.Scalar("SELECT is_deleted FROM products WHERE uuid = $uuid;", ("$uuid", soap)));
    }

    /// <summary>
    /// The business registered online from this till and given a plan that syncs; the shell takes
    /// the kept session over as it does at the next start.
    /// </summary>
    internal static async Task<ShellViewModel> PaidShellAsync(Till till)
    {
        await Online.RegisterAsync(till.Host.Services, till.Api, Email);
        till.Api.State.GivePlan(Email, "Premium", Online.Premium);
        var shell = till.Get<ShellViewModel>();
        // InitializeAsync takes over the session kept at registration, the way the shell does at
        // start-up.
        await shell.InitializeAsync();
        // Callers rely on a session that can sync, so a plan that does not sync fails here rather
        // than later.
        Assert.True(shell.Session.CanSync);
        return shell;
    }

    /// <summary>
    /// A business kept on this computer only, made on the welcome screen; the shell enters it as
    /// its owner, as BusinessCreated does.
    /// </summary>
    internal static async Task<ShellViewModel> LocalShellAsync(Till till)
    {
        var welcome = till.Get<WelcomeViewModel>();
        welcome.CompanyName = "Duka la Mama";
        welcome.ShopName = "Kariakoo";
        await welcome.CreateBusinessCommand.ExecuteAsync(null);
        var shell = till.Get<ShellViewModel>();
        // The shell enters as the local owner with no account, which shows as "Owner · no account
        // yet".
        shell.Adopt(SessionState.LocalOwner);
        await shell.LoadShopsAsync();
        return shell;
    }

    private static async Task<string> ProductAsync(Till till, string shop, string name)
    {
        var saved = await till.Get<IProductWriter>().SaveAsync(
            new ProductDraft { Name = name, BuyingPrice = 800, RetailPrice = 1000, Stock = 12 }, shop);
        // The writer's error is the assertion message when the save fails.
        Assert.True(saved.Succeeded, saved.Error);
        return saved.Uuid!;
    }

    /// <summary>The names of a shop's live products in a database file.</summary>
    private static List<string> Names(string file, string shop)
    {
        // Read-only without pooling, so the backup file is not held open or changed once the
        // helper returns.
        using var connection = new SqliteConnection($"Data Source={file};Mode=ReadOnly;Pooling=False");
        connection.Open();
        using var command = connection.CreateCommand();
        // Deleted rows are left out and names come back sorted, so the result compares directly
        // with an expected list.
        command.CommandText = "SELECT name FROM products WHERE shop_uuid = $shop AND is_deleted = 0 ORDER BY name;";
        command.Parameters.AddWithValue("$shop", shop);
        using var reader = command.ExecuteReader();
        var names = new List<string>();
        while (reader.Read()) names.Add(reader.GetString(0));
        return names;
    }
}
