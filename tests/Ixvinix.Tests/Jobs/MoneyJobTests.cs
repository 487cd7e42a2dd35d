/*
 * Drives the back-office money screens end to end, each test on a fresh till: debts and
 * statements, expenses and their categories, taxes and payment methods, and reports. A test seeds
 * a shop through the BackOffice helpers and takes a view model from till.Get. It points the view
 * model at the shop through ShopUuid, runs its Load command, then acts through the commands and
 * methods the screens bind to. Results are read back from the view model's rows and figures, so
 * each assertion also covers how the screen reloads after a change. The xUnit collection attribute
 * keeps these tests from running in parallel with the others in the same collection.
 */
using System.Text.Json;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Sales;
using Ixvinix.Contracts.Generated;
using Ixvinix.Contracts.Sync;
using Ixvinix.Windows;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Tests.Jobs;

/// <summary>Debts, expenses and their categories, taxes and payment methods, reports.</summary>
[Collection(JobTests.Name)]
public sealed class MoneyJobTests
{
    /// <summary>
    /// A credit sale with 10 tendered leaves Juma owing 20, so the sale totals 30. Paying 15 brings
    /// him to 5, and the statement shows 30 charged, 25 paid (10 at the counter plus 15) and 5
    /// closing. The delivery of 10 at 4 with 10 paid leaves the shop owing Bakhresa 30.
    /// </summary>
    [Fact]
    public async Task A_customer_pays_part_of_a_debt_the_statement_shows_it_and_a_supplier_is_paid_off()
    {
        await using var till = await Till.StartAsync();
        var (shop, _) = await BackOffice.TradingAsync(till, "Sabuni", stock: 10);
        await till.Get<ICustomers>().CreateAsync(shop, new CustomerDraft("Juma", "0712000003", "", ""));
        await BackOffice.RecordDeliveryAsync(await BackOffice.PurchasesAsync(till, shop), "Bakhresa", "Sabuni", 10, 4, paid: 10);
        await BackOffice.CreditSaleAsync(till, shop, "Juma", "Sabuni", quantity: 5, tendered: 10);
        var debts = till.Get<DebtsViewModel>();
        (debts.ShopUuid, debts.ShopName) = (shop, "Kariakoo");
        // Loading sets SelectedDebtor without any selection made here, and TakePaymentCommand pays
        // against that debtor.
        await debts.LoadCommand.ExecuteAsync(null);

        Assert.Equal(("Juma", 20m), (debts.SelectedDebtor!.Name, debts.SelectedDebtor.Debt.Outstanding));
        debts.AmountText = "15";
        await debts.TakePaymentCommand.ExecuteAsync(null);

        Assert.Null(debts.PaymentError);
        Assert.Equal(5m, debts.Debtors.Single().Debt.Outstanding);
        var statement = await debts.StatementAsync("This month");
        Assert.Equal((30m, 25m, 5m), (statement.Charged, statement.Paid, statement.Closing));

        // Switching to the suppliers view needs a fresh load before the list and the selection
        // show what the shop owes.
        debts.SelectedView = DebtsViewModel.SuppliersView;
        await debts.LoadCommand.ExecuteAsync(null);
        Assert.Equal(("Bakhresa", 30m), (debts.SelectedDebtor!.Name, debts.SelectedDebtor.Debt.Outstanding));
        // AmountText is not set again after the reload, and the empty list afterwards shows the
        // full 30 was settled.
        await debts.TakePaymentCommand.ExecuteAsync(null);

        Assert.Null(debts.PaymentError);
        Assert.Empty(debts.Debtors);
    }

    /// <summary>
    /// Moving the sale and its counter payment back a month splits the activity. Last month holds
    /// the 30 charge and the 10 paid, while the 15 taken now falls in this month. Last month
    /// therefore opens on 0 and closes on 20.
    /// </summary>
    [Fact]
    public async Task Last_months_statement_closes_on_what_was_owed_then_and_leaves_a_later_payment_out()
    {
        await using var till = await Till.StartAsync();
        var (shop, _) = await BackOffice.TradingAsync(till, "Sabuni", stock: 10);
        await till.Get<ICustomers>().CreateAsync(shop, new CustomerDraft("Juma", "0712000003", "", ""));
        await BackOffice.CreditSaleAsync(till, shop, "Juma", "Sabuni", quantity: 5, tendered: 10);
        // The sale, and what was paid at the counter, were a month ago.
        till.Scalar("UPDATE sales SET created_at = $at; UPDATE sale_payments SET paid_at = $at, created_at = $at;",
            ("$at", DateTimeOffset.UtcNow.AddMonths(-1).ToString("yyyy-MM-ddTHH:mm:ssZ")));
        var debts = till.Get<DebtsViewModel>();
        (debts.ShopUuid, debts.ShopName) = (shop, "Kariakoo");
        await debts.LoadCommand.ExecuteAsync(null);
        debts.AmountText = "15";
        await debts.TakePaymentCommand.ExecuteAsync(null);

        var statement = await debts.StatementAsync("Last month");
        Assert.Equal((0m, 30m, 10m, 20m), (statement.Opening, statement.Charged, statement.Paid, statement.Closing));
    }

    /// <summary>
    /// The amount is typed with a thousands separator and stored as 15000, and the new category
    /// name is created by the save. With no payment method chosen, the expense is recorded as Cash.
    /// BeginEdit loads the row into the form, so only the amount changes before the second save.
    /// </summary>
    [Fact]
    public async Task An_expense_is_recorded_under_a_new_category_corrected_and_deleted()
    {
        await using var till = await Till.StartAsync();
        var shop = await BackOffice.OpenShopAsync(till);
        await BackOffice.OpenShiftAsync(till, shop);
        var expenses = till.Get<ExpensesViewModel>();
        expenses.ShopUuid = shop;
        await expenses.LoadCommand.ExecuteAsync(null);

        expenses.BeginAddCommand.Execute(null);
        (expenses.FormName, expenses.FormAmount, expenses.FormNewCategory) = ("Umeme", "15,000", "Utilities");
        // OnSaveExpenseClick, once the confirmation is accepted.
        await expenses.SaveCommand.ExecuteAsync(null);

        Assert.Null(expenses.FormError);
        var row = Assert.Single(expenses.Rows);
        Assert.Equal(("Umeme", 15000m, "Utilities", "Cash"), (row.Expense.Name, row.Expense.Amount, row.Expense.CategoryName, row.Expense.PaymentMethod));

        expenses.BeginEdit(row);
        expenses.FormAmount = "12000";
        await expenses.SaveCommand.ExecuteAsync(null);

        Assert.Equal(12000m, expenses.Rows.Single().Expense.Amount);
        // DeleteAsync reports success as a bool, and the row leaves Rows without a separate load
        // here.
        Assert.True(await expenses.DeleteAsync(expenses.Rows.Single()));
        Assert.Empty(expenses.Rows);
    }

    /// <summary>
    /// Saving with no row selected adds a category; once Selected is set, the same SaveCommand
    /// renames that row instead. The description from creation survives because only Name is
    /// changed.
    /// </summary>
    [Fact]
    public async Task An_expense_category_is_added_renamed_and_deleted()
    {
        await using var till = await Till.StartAsync();
        var shop = await BackOffice.OpenShopAsync(till);
        var categories = till.Get<ExpenseCategoriesViewModel>();
        categories.ShopUuid = shop;
        await categories.LoadCommand.ExecuteAsync(null);

        (categories.Name, categories.Description) = ("Transport", "Boda and daladala");
        await categories.SaveCommand.ExecuteAsync(null);

        Assert.Null(categories.FormError);
        categories.Selected = categories.Rows.Single(row => row.Name == "Transport");
        categories.Name = "Usafiri";
        await categories.SaveCommand.ExecuteAsync(null);

        var renamed = categories.Rows.Single(row => row.Name == "Usafiri");
        Assert.Equal("Boda and daladala", renamed.Category.Description);
        // The result of DeleteAsync is not checked; the test relies on neither the old name nor
        // the new one being left in Rows.
        await categories.DeleteAsync(renamed);
        Assert.DoesNotContain(categories.Rows, row => row.Name is "Usafiri" or "Transport");
    }

    /// <summary>
    /// A rate typed with a percent sign is read as 2.5. ISaleLookups is what the sell screen reads,
    /// so these checks show that the till offers only entries that are switched on. One ToggleAsync
    /// call on a new entry switches it off.
    /// </summary>
    [Fact]
    public async Task A_tax_and_a_payment_method_are_added_switched_off_and_deleted_and_the_till_offers_only_what_is_on()
    {
        await using var till = await Till.StartAsync();
        var shop = await BackOffice.OpenShopAsync(till);
        var taxes = till.Get<TaxesViewModel>();
        var methods = till.Get<PaymentMethodsViewModel>();
        (taxes.ShopUuid, methods.ShopUuid) = (shop, shop);
        var lookups = till.Get<ISaleLookups>();

        taxes.BeginAddCommand.Execute(null);
        (taxes.FormName, taxes.FormRate) = ("Levy", "2.5%");
        await taxes.SaveCommand.ExecuteAsync(null);
        methods.BeginAddCommand.Execute(null);
        methods.FormName = "Tigo Pesa";
        await methods.SaveCommand.ExecuteAsync(null);

        Assert.Equal((null, null), (taxes.FormError, methods.FormError));
        Assert.Equal(2.5m, taxes.Rows.Single(row => row.Tax.Name == "Levy").Tax.Rate);
        Assert.Contains(await lookups.ActiveTaxesAsync(shop), tax => tax.Name == "Levy");
        Assert.Contains(await lookups.PaymentMethodsAsync(shop), method => method.Name == "Tigo Pesa");

        await taxes.ToggleAsync(taxes.Rows.Single(row => row.Tax.Name == "Levy"));
        await methods.ToggleAsync(methods.Rows.Single(row => row.Name == "Tigo Pesa"));

        Assert.DoesNotContain(await lookups.ActiveTaxesAsync(shop), tax => tax.Name == "Levy");
        Assert.DoesNotContain(await lookups.PaymentMethodsAsync(shop), method => method.Name == "Tigo Pesa");
        // An entry that has been switched off can still be deleted.
        Assert.True(await taxes.DeleteAsync(taxes.Rows.Single(row => row.Tax.Name == "Levy")));
        Assert.True(await methods.DeleteAsync(methods.Rows.Single(row => row.Name == "Tigo Pesa")));
        Assert.DoesNotContain(taxes.Rows, row => row.Tax.Name == "Levy");
        Assert.DoesNotContain(methods.Rows, row => row.Name == "Tigo Pesa");
    }

    /// <summary>
    /// Bakhresa's deliveries come to 10×5 plus 6×5, 80 bought, with 20 plus 30 paid and 30 owed.
    /// Azam's single delivery is 2×5, 10, paid in full, so it owes 0. Rows come back as display
    /// strings, with the money cells built by Format.Money.
    /// </summary>
    [Fact]
    public async Task The_purchases_by_supplier_report_totals_what_was_bought_paid_and_owed_per_supplier_and_dead_stock_lists_a_product_without_a_buying_price()
    {
        await using var till = await Till.StartAsync();
        var (shop, _) = await BackOffice.TradingAsync(till, "Rice 5kg");
        await BackOffice.SupplierAsync(till, shop, "Azam");
        var purchases = await BackOffice.PurchasesAsync(till, shop);
        await BackOffice.RecordDeliveryAsync(purchases, "Bakhresa", "Rice 5kg", 10, 5, paid: 20);
        await BackOffice.RecordDeliveryAsync(purchases, "Bakhresa", "Rice 5kg", 6, 5, paid: 30);
        await BackOffice.RecordDeliveryAsync(purchases, "Azam", "Rice 5kg", 2, 5, paid: 10);
        var reports = till.Get<ReportsViewModel>();
        reports.ShopUuid = shop;
        await reports.LoadCommand.ExecuteAsync(null);

        // Tiles are matched either by their definition's key, which can be null, or by the tile's
        // own Key, as the dead stock tile is below.
        await reports.OpenCommand.ExecuteAsync(reports.Tiles.Single(tile => tile.Definition?.Key == "supplier_purchases"));

        Assert.Equal(["Supplier", "Purchases", "Purchased", "Paid", "Owed"], reports.ReportHeaders);
        Assert.Equal(
            [["Bakhresa", "2", Format.Money(80), Format.Money(50), Format.Money(30)], ["Azam", "1", Format.Money(10), Format.Money(10), Format.Money(0)]],
            reports.ReportRows.Select(row => row.Cells.ToArray()));

        // Dead stock with a product the server sent in stock and with no buying price.
        await till.Get<ISyncStore>().ApplyPullPageAsync(SyncRegistry.Get("Products"), shop, new PullPage
        {
            Entity = "Products", Cursor = 1, HasMore = false,
            Records = [JsonDocument.Parse($$"""{"uuid":"p-web","name":"Chumvi","shopUuid":"{{shop}}","stock":4,"retailPrice":500,"isDeleted":false,"createdAt":"2025-01-01T08:00:00Z","updatedAt":"2025-01-01T08:00:00Z"}""").RootElement.Clone()],
        });
        // Back leaves the open report so that another tile can be opened. The product pulled in
        // has stock 4 and a retail price but no buyingPrice field, and dead stock must list it
        // with a cost value of 0.
        reports.Back();
        await reports.OpenCommand.ExecuteAsync(reports.Tiles.Single(tile => tile.Key == ReportTile.DeadStock));

        Assert.Equal(0m, reports.DeadStock.Single(row => row.Item.Name == "Chumvi").Item.CostValue);
    }

    /// <summary>
    /// Three Sabuni are sold against a stock of 1, and the stock report must still count that
    /// product among those out of stock.
    /// </summary>
    [Fact]
    public async Task The_stock_report_counts_an_oversold_product_as_out_of_stock()
    {
        await using var till = await Till.StartAsync();
        var (shop, _) = await BackOffice.TradingAsync(till, "Sabuni", stock: 1);
        var sell = till.Get<SellViewModel>();
        sell.ShopUuid = shop;
        // The lookups are loaded before SearchResults can offer the product.
        await sell.LoadLookupsAsync();
        // Each AddOrIncrement on the same match raises the cart quantity, so the loop ends at 3.
        for (var i = 0; i < 3; i++) sell.AddOrIncrement(sell.SearchResults.Single(match => match.Name == "Sabuni"));
        await sell.CompleteSaleCommand.ExecuteAsync(null);
        var reports = till.Get<ReportsViewModel>();
        reports.ShopUuid = shop;
        await reports.LoadCommand.ExecuteAsync(null);

        await reports.OpenCommand.ExecuteAsync(reports.Tiles.Single(tile => tile.Definition?.Key == "stock_levels"));

        Assert.Equal("1", reports.ReportFigures.Single(figure => figure.Label == "Out of stock").Value);
    }
}
