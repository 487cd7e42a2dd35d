/*
 * End-to-end selling tests that drive the view models from a real host (a `Till` with its own
 * temporary database) the way the window would, then read results back through the Sales screen
 * and the printer socket. `Shop.OpenAsync` creates a business through the welcome view model, has
 * the shell adopt the local owner, opens the shift overlay and saves one product, "Rice 5kg" at
 * 12,000 with 10 in stock, which every test's numbers start from. Each test opens a shift before
 * selling. `LoopbackPrinter` stands in for a network receipt printer, so receipts and drawer kicks
 * can be checked as raw ESC/POS bytes.
 */
using System.Net;
using System.Net.Sockets;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;
using Ixvinix.Domain.Pricing;
using Ixvinix.Tests.Windows;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Tests.Jobs;

/// <summary>Selling: from the Sell, Sales, Returns, Quotations, Shift and Home screens' view models
/// (returns, quotations, shifts and the home dashboard are in SellingJobTests.Counter.cs).</summary>
[Collection(JobTests.Name)]
public sealed partial class SellingJobTests
{
    /// <summary>
    /// Worked numbers: 2 × 12,000 = 24,000, less the fixed 1,000 discount, gives 23,000. Tendering
    /// 25,000 gives 2,000 change, and AmountPaid stays at the 23,000 total. Stock goes from 10 to
    /// 8.
    /// </summary>
    [Fact]
    public async Task A_sale_to_a_customer_with_a_discount_is_stored_takes_stock_and_prints_its_receipt_then_kicks_the_drawer()
    {
        // Each test gets its own host and temporary database, and `await using` removes them at
        // the end, so tests never see each other's sales.
        await using var till = await Till.StartAsync();
        var shop = await Shop.OpenAsync(till);
        using var printer = await shop.AddPrinterAsync();
        await shop.Customers.CreateAsync(shop.Uuid, new CustomerDraft("Juma Ali", "0713000111", null, null));
        await shop.OpenShiftAsync();

        var sell = await shop.SellAsync();
        sell.AddOrIncrement(sell.SearchResults.Single(p => p.Name == "Rice 5kg"));
        sell.AddOrIncrement(sell.SearchResults.Single(p => p.Name == "Rice 5kg"));
        sell.CustomerQuery = "Juma";
        sell.ChooseCustomer(sell.CustomerSuggestions.Single());
        sell.DiscountType = DiscountType.Fixed;
        sell.DiscountText = "1000";
        sell.TenderedText = "25000";
        // The listener is already accepting, so connections are taken in the order the program
        // opens them: this first job is the receipt, and the next one read is the drawer kick.
        Task<byte[]> receipt = printer.JobAsync();
        await sell.CompleteSaleCommand.ExecuteAsync(null);
        List<string> lines = EscPos.Lines(await receipt);
        byte[] kick = await printer.JobAsync();

        Assert.Null(sell.ErrorMessage);
        var sale = await shop.ShowOnlySaleAsync();
        // Shows the tendered amount is not stored as paid: AmountPaid is 23,000, not 25,000.
        Assert.Equal(("Juma Ali", 23_000m, 1_000m, 23_000m, "paid"), (sale.Sale.CustomerName, sale.Sale.TotalAmount, sale.Sale.DiscountAmount, sale.Sale.AmountPaid, sale.Sale.PaymentStatus));
        Assert.Equal([("Rice 5kg", 2m, 12_000m)], sale.Items.Select(i => (i.ProductName, i.Quantity, i.Price)));
        Assert.Equal(8m, await shop.StockAsync("Rice 5kg"));
        Assert.Equal(1_150, sell.Customers.Single(c => c.Name == "Juma Ali").LoyaltyPoints);
        Assert.Contains($"Receipt: {sale.Sale.SaleName}", lines);
        Assert.Contains("Customer: Juma Ali", lines);
        // Receipt lines are 48 columns with the amount right-aligned: "TOTAL" padded to 39 plus
        // "23,000.00" (9 characters), and "Change" padded to 40 plus "2,000.00" (8 characters).
        Assert.Contains("TOTAL".PadRight(39) + "23,000.00", lines);
        Assert.Contains("Change".PadRight(40) + "2,000.00", lines);
        // The whole second connection must be exactly this ESC/POS `ESC p` drawer-pulse sequence,
        // with no extra bytes.
        Assert.Equal([0x1B, (byte)'p', 0, 25, 250], kick);
    }

    [Fact]
    public async Task Editing_a_sale_down_to_one_item_rewrites_it_and_puts_the_other_back_in_stock()
    {
        await using var till = await Till.StartAsync();
        var shop = await Shop.OpenAsync(till);
        await shop.OpenShiftAsync();
        // One sale of 2 rice (24,000) leaves 8 in stock before the edit.
        await shop.RingUpAsync(2);
        var history = await shop.HistoryAsync();
        // Selecting the sale loads `Shown`, the detail that `BeginEdit` takes and that `CanEdit`
        // is judged on.
        await history.SelectAsync(history.Sales![0]);
        Assert.True(history.CanEdit);

        var sell = await shop.SellAsync();
        sell.BeginEdit(history.Shown!);
        // The cart holds one line of quantity 2, so a single decrement brings it to 1. Stock then
        // ends at 10 − 2 + 1 = 9.
        sell.DecrementCommand.Execute(sell.Cart.Single());
        await sell.CompleteSaleCommand.ExecuteAsync(null);

        Assert.Null(sell.ErrorMessage);
        var sale = await shop.ShowOnlySaleAsync();
        Assert.Equal((12_000m, 12_000m), (sale.Sale.TotalAmount, sale.Sale.AmountPaid));
        Assert.Equal([("Rice 5kg", 1m)], sale.Items.Select(i => (i.ProductName, i.Quantity)));
        Assert.Equal(9m, await shop.StockAsync("Rice 5kg"));
    }

    [Fact]
    public async Task A_taxed_sale_edited_without_a_change_keeps_its_tax()
    {
        await using var till = await Till.StartAsync();
        var shop = await Shop.OpenAsync(till);
        await shop.OpenShiftAsync();
        var sell = await shop.SellAsync();
        // VAT is ticked before the product is added. The expected tax of 2,160 is 18% of the
        // 12,000 line, and 12,000 + 2,160 = 14,160.
        sell.Taxes.Single(t => t.Option.Name == "VAT").IsSelected = true;
        sell.AddOrIncrement(sell.SearchResults.Single(p => p.Name == "Rice 5kg"));
        await sell.CompleteSaleCommand.ExecuteAsync(null);

        sell = await shop.SellAsync();
        sell.BeginEdit(await shop.ShowOnlySaleAsync());
        // Saving the edit unchanged must recompute to the same total, so the tax is not dropped
        // along the way.
        await sell.CompleteSaleCommand.ExecuteAsync(null);

        Assert.Null(sell.ErrorMessage);
        var sale = await shop.ShowOnlySaleAsync();
        Assert.Equal((14_160m, 2_160m), (sale.Sale.TotalAmount, sale.Sale.TaxAmount));
    }

    [Fact]
    public async Task A_sales_lines_come_back_in_the_order_they_were_rung_up()
    {
        await using var till = await Till.StartAsync();
        var shop = await Shop.OpenAsync(till);
        // The names are deliberately not in alphabetical order, so sorting lines by name or by
        // insertion into a set would fail the check at the end.
        string[] names = ["Sukari", "Chumvi", "Mafuta", "Unga", "Chai"];
        foreach (var name in names)
            Assert.True((await till.Get<IProductWriter>().SaveAsync(new ProductDraft { Name = name, BuyingPrice = 800, RetailPrice = 1_000, Stock = 5 }, shop.Uuid)).Succeeded);
        await shop.OpenShiftAsync();
        var sell = await shop.SellAsync();
        foreach (var name in names) sell.AddOrIncrement(sell.SearchResults.Single(p => p.Name == name));
        await sell.CompleteSaleCommand.ExecuteAsync(null);

        Assert.Equal(names, (await shop.ShowOnlySaleAsync()).Items.Select(i => i.ProductName));
    }

    [Fact]
    public async Task Past_sales_are_counted_for_the_period_sorted_by_amount_and_filtered_by_day_and_status()
    {
        await using var till = await Till.StartAsync();
        var shop = await Shop.OpenAsync(till);
        await shop.OpenShiftAsync();
        await shop.RingUpAsync(1);
        // 1 × 12,000 + 3 × 36,000... the two sales come to 12,000 and 36,000, which sum to the
        // 48,000 total asserted for today.
        await shop.RingUpAsync(3);
        var history = await shop.HistoryAsync();

        await history.SetPeriodCommand.ExecuteAsync("Today");
        Assert.Equal(("2 sales", "TZS 48,000"), (history.TotalCountText, history.TotalAmountText));
        // The first toggle on Amount sorts descending and the second flips it to ascending.
        await history.ToggleSortCommand.ExecuteAsync("Amount");
        Assert.Equal([36_000m, 12_000m], history.Sales!.Select(s => s.TotalAmount));
        await history.ToggleSortCommand.ExecuteAsync("Amount");
        Assert.Equal([12_000m, 36_000m], history.Sales!.Select(s => s.TotalAmount));
        await history.SetStatusCommand.ExecuteAsync("Cancelled");
        Assert.Empty(history.Sales!);
        // The status filter is reset to All first, so the empty Yesterday result comes from the
        // period alone.
        await history.SetStatusCommand.ExecuteAsync("All");
        await history.SetPeriodCommand.ExecuteAsync("Yesterday");
        Assert.Equal(("0 sales", "No sales yesterday."), (history.TotalCountText, history.StatusMessage));
    }

    [Fact]
    public async Task A_past_sale_reprints_marked_reprint_and_its_receipt_page_is_built_though_no_browser_opens_here()
    {
        await using var till = await Till.StartAsync();
        var shop = await Shop.OpenAsync(till);
        await shop.OpenShiftAsync();
        // The sale is rung up before the printer is added, so no receipt from it is waiting on the
        // listener. The first job accepted is the reprint.
        await shop.RingUpAsync(2);
        using var printer = await shop.AddPrinterAsync();
        var history = await shop.HistoryAsync();
        var sale = history.Sales![0];
        await history.SelectAsync(sale);

        // OnReprintSaleClick: with a printer saved, the sale goes to it again.
        Assert.True(till.Get<SettingsViewModel>().HasPrinter);
        Task<byte[]> job = printer.JobAsync();
        string? said = await history.ReprintAsync();
        List<string> lines = EscPos.Lines(await job);
        // OnSaleReceiptPdfClick: the page BrowserPage would open in the browser.
        string? page = await history.ReceiptHtmlAsync();

        Assert.Equal($"Receipt {sale.SaleName} sent to the printer.", said);
        Assert.Contains("*** REPRINT ***", lines);
        Assert.Contains($"Receipt: {sale.SaleName}", lines);
        Assert.Contains("TOTAL".PadRight(39) + "24,000.00", lines);
        Assert.Contains("*** REPRINT ***", page);
        Assert.Contains($"<b>Receipt:</b> {sale.SaleName}", page);
        // The page renders quantity 2 at 12,000.00 with a 24,000.00 line total, in cells with
        // class `n`.
        Assert.Contains("<td>Rice 5kg</td><td class=n>2</td><td class=n>12,000.00</td><td class=n>24,000.00</td>", page);
    }

    [Fact]
    public async Task Sales_are_cancelled_back_into_stock_with_a_fee_deleted_or_moved_to_another_day()
    {
        await using var till = await Till.StartAsync();
        var shop = await Shop.OpenAsync(till);
        // A shop opened a month ago, so a sale can be filed under yesterday.
        till.Scalar("UPDATE shops SET created_at = $at", ("$at", DateTimeOffset.UtcNow.AddDays(-30).ToString("O")));
        await shop.OpenShiftAsync();
        // Three one-unit sales bring stock to 7.
        for (int i = 0; i < 3; i++) await shop.RingUpAsync(1);
        var history = await shop.HistoryAsync();
        var (moved, deleted, cancelled) = (history.Sales![0], history.Sales[1], history.Sales[2]);

        await history.SelectAsync(cancelled);
        // These history actions return an error message, and null means success. The cancellation
        // is resalable and keeps a 500 fee.
        Assert.Null(await history.CancelSaleAsync(resalable: true, "Customer changed mind", 500));
        Assert.Equal("Customer changed mind — stock returned to the shelf, TZS 500 fee kept", history.CancelNote);
        await history.SelectAsync(deleted);
        Assert.Null(await history.DeleteSaleAsync());
        await history.SelectAsync(moved);
        Assert.Null(await history.MoveDateAsync(DateOnly.FromDateTime(DateTime.Now).AddDays(-1)));

        // After the delete and the move, only the cancelled sale stays under today, and it carries
        // its resalable status.
        Assert.Equal([(cancelled.Uuid, "cancelled_resalable")], history.Sales!.Select(s => (s.Uuid, s.SaleStatus)));
        await history.SetPeriodCommand.ExecuteAsync("Yesterday");
        Assert.Equal([moved.Uuid], history.Sales!.Select(s => s.Uuid));
        // Stock ends at 9, so two of the three units came back to the shelf, from the cancelled
        // and the deleted sales.
        Assert.Equal(9m, await shop.StockAsync("Rice 5kg"));
    }

    /// <summary>
    /// A business made on this computer and the shell entered as its local owner, the way the window's
    /// welcome does (BusinessCreated → EnterShellAsync(LocalOwner)): each screen is handed the shop,
    /// its name and the cashier. The shop sells rice at 12,000 (bought at 9,000), 10 in stock.
    /// </summary>
    private sealed class Shop
    {
        private readonly Till _till;

        private Shop(Till till, ShellViewModel shell)
        {
            _till = till;
            Shell = shell;
        }

        public ShellViewModel Shell { get; }

        /// <summary>
        /// Non-null once `LoadShopsAsync` in `OpenAsync` has picked the shop.
        /// </summary>
        public string Uuid => Shell.ShopUuid!;

        public ICustomers Customers => _till.Get<ICustomers>();

        public ShiftViewModel Shift => _till.Get<ShiftViewModel>();

        /// <summary>
        /// The order follows the window: create the business, have the shell adopt the local
        /// owner's session, include the local shops and then load them. Only after that is
        /// `ShopUuid` set, and the later steps rely on it.
        /// </summary>
        public static async Task<Shop> OpenAsync(Till till)
        {
            var welcome = till.Get<WelcomeViewModel>();
            welcome.CompanyName = "Duka la Mama";
            welcome.NextToShopCommand.Execute(null);
            await welcome.CreateBusinessCommand.ExecuteAsync(null);
            var session = SessionState.LocalOwner;
            var shell = till.Get<ShellViewModel>();
            shell.Adopt(session);
            await shell.IncludeLocalShopsAsync();
            _ = new Access { Session = session };
            await shell.LoadShopsAsync();
            var shop = new Shop(till, shell);
            var shift = shop.Shift;
            (shift.ShopUuid, shift.UserId, shift.StaffName, shift.Session) = (shell.ShopUuid, 0, shell.CashierName, session);
            await shift.LoadAsync();
            // This is the only product that most tests use. Its price of 12,000 and stock of 10
            // are the base for their expected totals and stock counts.
            Assert.True((await till.Get<IProductWriter>().SaveAsync(
                new ProductDraft { Name = "Rice 5kg", BuyingPrice = 9_000, RetailPrice = 12_000, Stock = 10 }, shop.Uuid)).Succeeded);
            return shop;
        }

        /// <summary>A network printer on loopback, added on the settings screen by its address ("Use it").</summary>
        public async Task<LoopbackPrinter> AddPrinterAsync()
        {
            var printer = new LoopbackPrinter();
            var settings = _till.Get<SettingsViewModel>();
            // The loopback address includes the listener's assigned port, so the settings screen
            // saves a printer that this test can read from.
            settings.NetworkAddress = printer.Address;
            await settings.UseNetworkPrinterCommand.ExecuteAsync(null);
            return printer;
        }

        /// <summary>Opens the owner's shift from the shift overlay with a float.</summary>
        public async Task OpenShiftAsync(string openingFloat = "5000")
        {
            Shift.OpeningFloatText = openingFloat;
            await Shift.OpenCommand.ExecuteAsync(null);
            // On failure, the shift's error message becomes the assertion's message.
            Assert.True(Shift.IsOpen, Shift.ErrorMessage);
        }

        /// <summary>The Sell screen as the shell hands it over and opens it.</summary>
        public async Task<SellViewModel> SellAsync()
        {
            var sell = _till.Get<SellViewModel>();
            (sell.ShopUuid, sell.ShopName, sell.CashierName, sell.UserId) = (Uuid, Shell.ShopName, Shell.CashierName, 0);
            await sell.LoadLookupsAsync();
            return sell;
        }

        /// <summary>Rings up rice, paid in cash to the shilling, on the Sell screen.</summary>
        public async Task RingUpAsync(int quantity)
        {
            var sell = await SellAsync();
            // No tender is typed, so the sale is completed on the Sell screen's default payment.
            for (int i = 0; i < quantity; i++) sell.AddOrIncrement(sell.SearchResults.Single(p => p.Name == "Rice 5kg"));
            await sell.CompleteSaleCommand.ExecuteAsync(null);
            Assert.Null(sell.ErrorMessage);
        }

        /// <summary>The Quotations screen as the shell hands it over, loaded.</summary>
        public async Task<QuotationsViewModel> QuotationsAsync()
        {
            var quotations = _till.Get<QuotationsViewModel>();
            quotations.ShopUuid = Uuid;
            await quotations.LoadCommand.ExecuteAsync(null);
            return quotations;
        }

        /// <summary>The Sales screen as the shell hands it over, loaded.</summary>
        public async Task<SaleHistoryViewModel> HistoryAsync()
        {
            var history = _till.Get<SaleHistoryViewModel>();
            (history.ShopUuid, history.ShopName) = (Uuid, Shell.ShopName);
            await history.LoadCommand.ExecuteAsync(null);
            return history;
        }

        /// <summary>Today's only sale, chosen on the Sales screen.</summary>
        public async Task<SaleHistoryDetail> ShowOnlySaleAsync()
        {
            var history = await HistoryAsync();
            // `Assert.Single` fails the test unless the default period shows exactly one sale.
            await history.SelectAsync(Assert.Single(history.Sales!));
            return history.Shown!;
        }

        /// <summary>A product's stock as the Sell screen's product list shows it.</summary>
        public async Task<decimal> StockAsync(string product) =>
            (await SellAsync()).SearchResults.Single(p => p.Name == product).Stock;
    }

    /// <summary>A network receipt printer on this machine's loopback: each job is what one connection sends.</summary>
    private sealed class LoopbackPrinter : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system choose a free port, so concurrent runs don't collide.
        /// </summary>
        private readonly TcpListener _listener = new(IPAddress.Loopback, 0);

        public LoopbackPrinter() => _listener.Start();

        /// <summary>
        /// The port is read from the started listener, because the real one is only known after
        /// `Start`.
        /// </summary>
        public string Address => $"127.0.0.1:{((IPEndPoint)_listener.LocalEndpoint).Port}";

        public async Task<byte[]> JobAsync()
        {
            using TcpClient connection = await _listener.AcceptTcpClientAsync().WaitAsync(TimeSpan.FromSeconds(10));
            using var job = new MemoryStream();
            // Copies until the program closes its connection, so a job is everything sent on one
            // connection. The 10-second limit applies only to waiting for the connection.
            await connection.GetStream().CopyToAsync(job);
            return job.ToArray();
        }

        /// <summary>
        /// Stopping the listener releases the port when the `using` in a test ends.
        /// </summary>
        public void Dispose() => _listener.Stop();
    }
}
