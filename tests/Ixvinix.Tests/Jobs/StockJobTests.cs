/*
 * Each test drives the till's view models the way the window's click handlers do, then checks the
 * result on screen and in the database. The shop, product and catalogue helpers come from the
 * static import of CatalogueJobTests. The first test recounts a product, and the second saves
 * stock counts as drafts, then applies, cancels or deletes them. The third sends stock to a second
 * shop through a network printer that listens on loopback. The fourth turns the low-stock list
 * into purchase lines. Stock is read straight from the products table, so each check ignores what
 * the screens show.
 */
using System.Net;
using System.Net.Sockets;
using Ixvinix.Application.Account;
using Ixvinix.Application.Auth;
using Ixvinix.Hardware.EscPos;
using Ixvinix.Tests.Api;
using Ixvinix.Tests.Windows;
using Ixvinix.Windows.ViewModels;
using static Ixvinix.Tests.Jobs.CatalogueJobTests;

namespace Ixvinix.Tests.Jobs;

/// <summary>Stock on the shelf, counted, sent away and bought again.</summary>
[Collection(JobTests.Name)]
public sealed class StockJobTests
{
    [Fact]
    public async Task A_recount_sets_the_stock_and_shows_in_the_products_history_and_the_adjustment_log()
    {
        await using var till = await Till.StartAsync();
        var shop = await LocalShopAsync(till);
        // The product starts with 10 in stock. Its history later shows this opening entry as 0 →
        // 10.
        var soap = await ProductAsync(till, shop, "Sabuni", 10);
        var inventory = till.Get<InventoryViewModel>();
        inventory.ShopUuid = shop;
        await inventory.LoadAsync();

        // OnRecountClick, then the counted figure saved.
        inventory.BeginRecount(inventory.Products.Single(p => p.Uuid == soap));
        // The count goes in as text, as the user types it. Saving parses it, and RecountError
        // stays null when the text is accepted.
        inventory.CountedText = "7";
        await inventory.SaveRecountCommand.ExecuteAsync(null);
        Assert.Null(inventory.RecountError);
        Assert.Equal(7m, inventory.Products.Single(p => p.Uuid == soap).Stock);

        // OnProductHistoryClick: the product's own journal, newest first.
        await inventory.ShowHistoryForAsync(inventory.Products.Single(p => p.Uuid == soap));
        Assert.Equal("Stock changes for Sabuni", inventory.HistoryTitle);
        // Newest first: the recount (10 → 7) comes before the opening stock (0 → 10).
        Assert.Equal([(10m, 7m), (0m, 10m)], inventory.Adjustments.Select(row => (row.Entry.PreviousQuantity, row.Entry.NextQuantity)));

        var log = till.Get<StockAdjustmentsViewModel>();
        log.ShopUuid = shop;
        await log.LoadAsync();
        Assert.Equal(2, log.Rows.Count);
        // The totals come from the two entries: the opening adds 10, and the recount removes 10 −
        // 7 = 3.
        Assert.Equal(("+10", "-3"), (log.AddedText, log.RemovedText));
        // OnStockAdjustmentRowClick: the log narrowed to that product.
        log.ShowProduct(log.Rows[0]);
        await log.LoadAsync();
        Assert.Equal("Holds 7 now", log.HoldsText);
    }

    [Fact]
    public async Task A_stock_count_saved_as_a_draft_is_continued_and_applied_and_another_is_cancelled_and_deleted()
    {
        await using var till = await Till.StartAsync();
        var shop = await LocalShopAsync(till);
        var soap = await ProductAsync(till, shop, "Sabuni", 10);
        var rice = await ProductAsync(till, shop, "Mchele", 5);
        var counts = till.Get<StockCountsViewModel>();
        counts.ShopUuid = shop;
        await counts.LoadAsync();

        // The draft holds two lines, but only the first gets a typed count and a reason.
        await counts.BeginCountCommand.ExecuteAsync(null);
        counts.AddLine(counts.SearchResults.Single(p => p.Uuid == soap));
        counts.AddLine(counts.SearchResults.Single(p => p.Uuid == rice));
        (counts.Lines[0].CountedText, counts.Lines[0].ReasonLabel, counts.Note) = ("8", "Damaged", "Rafu ya kwanza");
        await counts.SaveDraftCommand.ExecuteAsync(null);
        // A draft does not touch stock, so the first product still holds 10.
        Assert.True(Assert.Single(counts.Rows).IsDraft);
        Assert.Equal(10.0, Stock(till, soap));

        // OnContinueCountClick: the sheet comes back as it was left.
        await counts.ContinueAsync(counts.Rows[0]);
        var (soapLine, riceLine) = (counts.Lines.Single(l => l.Product.Uuid == soap), counts.Lines.Single(l => l.Product.Uuid == rice));
        // The second line comes back as "5", the product's current stock, because no count was
        // typed for it.
        Assert.Equal(("8", "Damaged", "5"), (soapLine.CountedText, soapLine.ReasonLabel, riceLine.CountedText));
        await counts.SaveDraftCommand.ExecuteAsync(null);
        // OnApplyCountClick, once confirmed.
        await counts.ApplyAsync(Assert.Single(counts.Rows));
        Assert.Equal(counts.Rows[0].Reference + " applied. 1 product's stock was corrected.", counts.StatusMessage);
        Assert.Equal(("Applied", "Rafu ya kwanza"), (counts.Rows[0].Status, counts.Rows[0].Note));
        Assert.Equal((8.0, 5.0), (Stock(till, soap), Stock(till, rice)));
        // Applying writes exactly one adjustment of type 'stockCount' for the product that
        // changed.
        Assert.Equal(1L, till.Scalar("SELECT COUNT(*) FROM stock_adjustments WHERE product_uuid = $p AND adjustment_type = 'stockCount';", ("$p", soap)));

        await counts.BeginCountCommand.ExecuteAsync(null);
        counts.AddLine(counts.SearchResults.Single(p => p.Uuid == soap));
        counts.Lines[0].CountedText = "2";
        await counts.SaveDraftCommand.ExecuteAsync(null);
        var second = counts.Rows.Single(row => row.IsDraft);
        // A count is cancelled before it is deleted. Cancelling keeps it in the list with the
        // status "Cancelled".
        await counts.CancelCountAsync(second);
        Assert.Equal("Cancelled", counts.Rows.Single(row => row.Count.Uuid == second.Count.Uuid).Status);
        await counts.DeleteAsync(counts.Rows.Single(row => row.Count.Uuid == second.Count.Uuid));
        Assert.Equal("Applied", Assert.Single(counts.Rows).Status);
        // Neither the cancelled count nor its deletion moved stock, so the product keeps the 8
        // from the applied count.
        Assert.Equal(8.0, Stock(till, soap));
    }

    [Fact]
    public async Task Stock_sent_to_another_shop_of_the_company_leaves_this_shop_prints_its_ticket_and_arrives_there_after_the_sync()
    {
        const string email = "asha@duka.example";
        await using var till = await Till.StartAsync();
        // The business is registered online and given the Premium plan. The shell then adopts the
        // signed-in session, which makes the registered shop the main shop.
        await Online.RegisterAsync(till.Host.Services, till.Api, email);
        till.Api.State.GivePlan(email, "Premium", Online.Premium);
        var session = till.Get<ISessionService>();
        Assert.True((await session.SignInAsync(email, Online.Password)).Succeeded);
        // EnterShellAsync: the session's shop, and the shops of its company kept here.
        var shell = till.Get<ShellViewModel>();
        shell.Adopt(session.Current);
        var main = shell.ShopUuid!;
        // The branch is created under the main shop. IncludeLocalShopsAsync then adds it to
        // AvailableShops so it can be picked as a destination.
        var branch = (await till.Get<IShopEditor>().SaveAsync(new ShopEdit { Name = "Mbezi", Currency = "TZS" }, main)).Uuid!;
        await shell.IncludeLocalShopsAsync();
        var soap = await ProductAsync(till, main, "Sabuni", 10);
        // Port 0 lets the system choose a free port. The settings then point the network printer
        // at the port the listener actually got.
        using var printer = new TcpListener(IPAddress.Loopback, 0);
        printer.Start();
        var settings = till.Get<SettingsViewModel>();
        settings.Load();
        settings.NetworkAddress = $"127.0.0.1:{((IPEndPoint)printer.LocalEndpoint).Port}";
        await settings.UseNetworkPrinterCommand.ExecuteAsync(null);

        // AttachTransfersScreen and LoadTransfersAsync, then New transfer.
        var transfers = till.Get<TransfersViewModel>();
        transfers.ShopUuid = main;
        // The screen is given the shell's sync to call, so the transfer can reach the branch
        // through a sync.
        transfers.SyncAsync = () => shell.SyncAsync();
        transfers.SetShops(shell.AvailableShops);
        await transfers.LoadAsync();
        await transfers.BeginTransferCommand.ExecuteAsync(null);
        // The branch is the only other shop, so it is the destination chosen by default.
        Assert.Equal("Mbezi", transfers.SelectedDestination?.Name);
        transfers.AddLine(transfers.SearchResults.Single(p => p.Uuid == soap));
        (transfers.Lines[0].QuantityText, transfers.Note) = ("3", "Kwa duka jipya");
        // OnSendTransferClick, whose dialog cannot open here: its shop choice, then once confirmed
        // CreateAsync and the ticket of the record it returns, in the handler's order.
        transfers.ShopIndex = 0;
        // The printer job starts before the transfer is made. Later it is awaited with a
        // ten-second limit, so a ticket that never arrives fails the test instead of hanging it.
        var ticket = SettingsJobTests.JobAsync(printer);
        var result = await transfers.CreateAsync();
        if (result.Record is { } record)
            await shell.Printer.PrintAsync(ThermalDocuments.StockTransfer(record, shell.BrandingFooter));

        Assert.Null(transfers.FormError);
        var lines = EscPos.Lines(await ticket.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.Contains(result.Record!.Reference, lines);
        Assert.StartsWith("TRF-", result.Record.Reference);
        Assert.Contains("From: Kariakoo", lines);
        Assert.Contains("To: Mbezi", lines);
        Assert.Contains(lines, line => line.StartsWith("Sabuni") && line.EndsWith(" 3"));
        Assert.Equal("Sent 1 product to Mbezi.", transfers.StatusMessage);
        var sent = Assert.Single(transfers.Rows);
        Assert.Equal(("Sabuni", "Mbezi", true, "Kwa duka jipya"), (sent.Product, sent.OtherShop, sent.IsOutgoing, sent.NoteText));
        // 10 in stock minus the 3 sent leaves 7 in this shop.
        Assert.Equal(7.0, Stock(till, soap));
        var there = Catalogue(till, branch);
        await there.LoadAsync();
        // The branch's catalogue holds the product with exactly the 3 units sent.
        Assert.Equal(3m, Assert.Single(there.Products).Stock);
    }

    [Fact]
    public async Task The_reorder_list_of_what_runs_low_becomes_the_lines_of_a_new_purchase()
    {
        await using var till = await Till.StartAsync();
        var shop = await LocalShopAsync(till);
        // Two products sit below their reorder level (2 < 5 and 0 < 3), and one of them is out of
        // stock. The third product, at 24 against a level of 5, stays off the list.
        var soap = await ProductAsync(till, shop, "Sabuni", 2, reorderLevel: 5);
        var rice = await ProductAsync(till, shop, "Mchele", 0, reorderLevel: 3);
        await ProductAsync(till, shop, "Azam Juice", 24, reorderLevel: 5);
        var reorder = till.Get<ReorderViewModel>();
        reorder.ShopUuid = shop;
        await reorder.LoadAsync();

        Assert.Equal("2 to reorder · 1 out of stock", reorder.CountText);
        reorder.ChooseNoneCommand.Execute(null);
        // With nothing ticked, Chosen returns no rows and sets the problem message for the user.
        Assert.Empty(reorder.Chosen(out var problem));
        Assert.Equal("Tick at least one product to order.", problem);
        reorder.ChooseAllCommand.Execute(null);
        // The suggested order for one product is replaced by 12.
        reorder.Rows.Single(row => row.Item.Product.Uuid == soap).OrderText = "12";

        // OnCreatePurchaseFromReorder.
        var chosen = reorder.Chosen(out problem);
        Assert.Null(problem);
        var purchases = till.Get<PurchasesViewModel>();
        (purchases.ShopUuid, purchases.ShopName) = (shop, "Kariakoo");
        await purchases.LoadAsync(CancellationToken.None);
        await purchases.BeginPurchaseAsync();
        foreach (var row in chosen)
        {
            await purchases.AddLineAsync(row.Item.Product);
            // Each chosen row becomes a purchase line, with its order quantity written as the
            // line's text.
            purchases.Lines.First(line => line.Product.Uuid == row.Item.Product.Uuid).QuantityText = PurchaseLineEditor.Text(row.Order);
        }

        Assert.True(purchases.IsFormOpen);
        // The lines are sorted by name, so the check does not depend on the order in which the
        // lines were added.
        Assert.Equal([("Mchele", "6", "800"), ("Sabuni", "12", "800")],
            purchases.Lines.Select(line => (line.Product.Name, line.QuantityText, line.UnitCostText)).OrderBy(line => line.Name));
    }

    private static double Stock(Till till, string product) =>
        Convert.ToDouble(till.Scalar("SELECT stock FROM products WHERE uuid = $p;", ("$p", product)));
}
