/*
 * Builds a shop's back office through the same view models and services the window uses, then
 * tests deliveries, supplier returns and the supplier list on it. BackOffice chains its steps in
 * order. OpenShopAsync creates the local business and picks its shop, OpenShiftAsync opens a shift
 * for user 0, and TradingAsync adds one product and one supplier on top. Every product is saved at
 * buying price 4 and retail 6, and the tests' totals follow from those prices. Stock is read
 * straight from the products table, so the checks see what the database holds.
 */
using System.Globalization;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Purchasing;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Tests.Jobs;

/// <summary>A shop's back office as the window reaches it: a local business, its shop, goods, a supplier and a shift.</summary>
internal static class BackOffice
{
    /// <summary>
    /// Makes a business on this computer as the welcome screen does, then finds its shop the way
    /// EnterShellAsync does for the local owner (Adopt, then LoadShopsAsync).
    /// </summary>
    public static async Task<string> OpenShopAsync(Till till)
    {
        var welcome = till.Get<WelcomeViewModel>();
        (welcome.CompanyName, welcome.BusinessType, welcome.ShopName) = ("Duka la Asha", "retail", "Kariakoo");
        await welcome.CreateBusinessCommand.ExecuteAsync(null);
        var shell = till.Get<ShellViewModel>();
        // The shell adopts the local owner before loading shops, and ShopUuid is read only after
        // the load. The null-forgiving operator assumes the load chose a shop.
        shell.Adopt(SessionState.LocalOwner);
        await shell.LoadShopsAsync();
        return shell.ShopUuid!;
    }

    /// <summary>Opens the owner's shift from the shift overlay (user 0, as EnterShellAsync hands a local owner).</summary>
    public static async Task OpenShiftAsync(Till till, string shop)
    {
        var shift = till.Get<ShiftViewModel>();
        shift.ShopUuid = shop;
        // The float is entered as text, as the overlay takes it, and zero is enough to open.
        shift.OpeningFloatText = "0";
        await shift.OpenCommand.ExecuteAsync(null);
        // ErrorMessage becomes the assertion message, so a shift that fails to open says why.
        Assert.True(shift.IsOpen, shift.ErrorMessage);
    }

    /// <summary>A shop on an open shift, with one product and the supplier Bakhresa.</summary>
    public static async Task<(string Shop, string Product)> TradingAsync(Till till, string product, decimal stock = 0)
    {
        var shop = await OpenShopAsync(till);
        await OpenShiftAsync(till, shop);
        // The product comes first and then the supplier, both on the shop whose shift is already
        // open.
        var uuid = await ProductAsync(till, shop, product, stock);
        await SupplierAsync(till, shop, "Bakhresa");
        return (shop, uuid);
    }

    public static async Task<string> ProductAsync(Till till, string shop, string name, decimal stock = 0)
    {
        // Every product costs 4 to buy and sells at 6. For example, 5 sold come to 30, and a
        // delivery at another unit cost replaces the 4.
        var saved = await till.Get<IProductWriter>().SaveAsync(
            new ProductDraft { Name = name, BuyingPrice = 4, RetailPrice = 6, Stock = stock }, shop);
        // Succeeded is checked before Uuid is used, and Error shows in the failure message.
        Assert.True(saved.Succeeded, saved.Error);
        return saved.Uuid!;
    }

    public static async Task<string> SupplierAsync(Till till, string shop, string name)
    {
        // Only the name is given; the draft's other three fields are empty strings.
        var saved = await till.Get<ISuppliers>().CreateAsync(shop, new SupplierDraft(name, "", "", ""));
        Assert.True(saved.Succeeded, saved.Error);
        return saved.Uuid!;
    }

    /// <summary>
    /// Scalar returns an untyped value, and converting with the invariant culture gives a decimal
    /// whatever the machine's culture.
    /// </summary>
    public static decimal Stock(Till till, string product) => Convert.ToDecimal(
        till.Scalar("SELECT stock FROM products WHERE uuid = $uuid;", ("$uuid", product)), CultureInfo.InvariantCulture);

    /// <summary>The purchases screen on the shop, loaded as the tab loads it.</summary>
    public static async Task<PurchasesViewModel> PurchasesAsync(Till till, string shop)
    {
        var purchases = till.Get<PurchasesViewModel>();
        (purchases.ShopUuid, purchases.ShopName) = (shop, "Kariakoo");
        await purchases.LoadCommand.ExecuteAsync(null);
        return purchases;
    }

    /// <summary>A delivery recorded through the form: so many at a unit cost, so much paid.</summary>
    public static async Task RecordDeliveryAsync(PurchasesViewModel purchases, string supplier, string product,
        decimal quantity, decimal unitCost, decimal paid)
    {
        await purchases.BeginPurchaseCommand.ExecuteAsync(null);
        // Supplier and product are found by name with Single, so each must appear exactly once in
        // the lists the form loaded.
        purchases.SelectedSupplier = purchases.Suppliers.Single(record => record.Name == supplier);
        await purchases.AddLineAsync(purchases.SearchResults.Single(match => match.Name == product));
        var line = purchases.Lines.Single();
        (line.QuantityText, line.UnitCostText) = (Text(quantity), Text(unitCost));
        purchases.PaidText = Text(paid);
        // OnSavePurchaseClick, once the confirmation is accepted.
        await purchases.SavePurchaseCommand.ExecuteAsync(null);
        Assert.Null(purchases.FormError);
    }

    /// <summary>A sale rung up to a named customer at 6 each, part paid in cash: the rest becomes their debt.</summary>
    public static async Task CreditSaleAsync(Till till, string shop, string customer, string product, int quantity, decimal tendered)
    {
        var sell = till.Get<SellViewModel>();
        sell.ShopUuid = shop;
        await sell.LoadLookupsAsync();
        // The named customer is chosen before any lines are added, so the unpaid remainder is
        // charged to them.
        sell.ChooseCustomer(sell.Customers.Single(record => record.Name == customer));
        // Each call adds one unit. Five calls at 6 make 30, and tendering 10 leaves 20 owed.
        for (var i = 0; i < quantity; i++) sell.AddOrIncrement(sell.SearchResults.Single(match => match.Name == product));
        sell.TenderedText = Text(tendered);
        await sell.CompleteSaleCommand.ExecuteAsync(null);
        Assert.Null(sell.ErrorMessage);
    }

    /// <summary>
    /// The invariant culture always writes a dot, so 2.5 stays 2.5 even where the machine's culture
    /// would write 2,5.
    /// </summary>
    public static string Text(decimal value) => value.ToString(CultureInfo.InvariantCulture);
}

/// <summary>Buying from suppliers, sending goods back, and the supplier list.</summary>
[Collection(JobTests.Name)]
public sealed class PurchasingJobTests
{
    [Fact]
    public async Task Recording_a_delivery_brings_stock_in_leaves_the_rest_owed_and_an_edit_moves_the_difference()
    {
        await using var till = await Till.StartAsync();
        // The product starts with no stock, so the delivery alone sets it.
        var (shop, rice) = await BackOffice.TradingAsync(till, "Rice 5kg");
        var purchases = await BackOffice.PurchasesAsync(till, shop);

        // Ten at 5 make 50, and paying 20 leaves 30 owed.
        await BackOffice.RecordDeliveryAsync(purchases, "Bakhresa", "Rice 5kg", quantity: 10, unitCost: 5, paid: 20);

        var row = Assert.Single(purchases.Rows);
        Assert.Equal(("Bakhresa", 50m, 30m), (row.SupplierName, row.Purchase.TotalAmount, row.Purchase.AmountOwed));
        Assert.Equal(10m, BackOffice.Stock(till, rice));
        // The delivery's unit cost of 5 replaces the product's buying price of 4. The column comes
        // back as a double, hence 5.0.
        Assert.Equal(5.0, till.Scalar("SELECT buying_price FROM products WHERE uuid = $uuid;", ("$uuid", rice)));

        // BeginEditAsync puts the saved delivery's line and payment back into the form.
        await purchases.BeginEditAsync(row);
        // Six at 5 make 30, and paying 30 clears the debt. Stock moves only by the 4 fewer units,
        // from 10 to 6.
        purchases.Lines.Single().QuantityText = "6";
        purchases.PaidText = "30";
        await purchases.SavePurchaseCommand.ExecuteAsync(null);

        Assert.Null(purchases.FormError);
        Assert.Equal((30m, 0m), (purchases.Rows.Single().Purchase.TotalAmount, purchases.Rows.Single().Purchase.AmountOwed));
        Assert.Equal(6m, BackOffice.Stock(till, rice));
    }

    [Fact]
    public async Task Goods_sent_back_to_a_supplier_leave_the_shelf_a_correction_moves_the_difference_and_a_cancel_returns_them()
    {
        await using var till = await Till.StartAsync();
        var (shop, rice) = await BackOffice.TradingAsync(till, "Rice 5kg");
        // A fully paid delivery of 10 at 5 leaves stock at 10 before any return.
        await BackOffice.RecordDeliveryAsync(await BackOffice.PurchasesAsync(till, shop), "Bakhresa", "Rice 5kg", 10, 5, paid: 50);
        var returns = till.Get<PurchaseReturnsViewModel>();
        returns.ShopUuid = shop;
        await returns.LoadCommand.ExecuteAsync(null);

        await returns.BeginReturnCommand.ExecuteAsync(null);
        returns.SelectedSupplier = returns.Suppliers.Single(supplier => supplier.Name == "Bakhresa");
        // Skipping the NoPurchase entry leaves only the one delivery to select.
        returns.SelectedPurchase = returns.Purchases.Single(purchase => purchase != PurchaseReturnsViewModel.NoPurchase);
        await returns.AddLineAsync(returns.SearchResults.Single(product => product.Name == "Rice 5kg"));
        // Three sent back at the delivery's cost of 5 give a refund of 15, and stock falls from 10
        // to 7.
        returns.Lines.Single().QuantityText = "3";
        returns.SelectedReason = "Damaged";
        await returns.SaveReturnCommand.ExecuteAsync(null);

        Assert.Null(returns.FormError);
        var row = Assert.Single(returns.Rows);
        Assert.Equal((15m, "Bakhresa", "Damaged"), (row.Return.TotalRefund, row.Who, row.Return.Reason));
        Assert.Equal(7m, BackOffice.Stock(till, rice));

        // Raising the return to 4 moves only the difference: the refund becomes 20 and stock falls
        // from 7 to 6.
        await returns.EditReturnAsync(row);
        returns.Lines.Single().QuantityText = "4";
        await returns.SaveReturnCommand.ExecuteAsync(null);

        Assert.Equal(20m, returns.Rows.Single().Return.TotalRefund);
        Assert.Equal(6m, BackOffice.Stock(till, rice));

        // OnCancelPurchaseReturn, once the dialog's "Cancel return" is pressed.
        await returns.CancelReturnAsync(returns.Rows.Single(), "Supplier refused the goods");

        // The cancelled return stays listed but flagged, and all 4 units go back, so stock rises
        // from 6 to 10.
        Assert.True(returns.Rows.Single().IsCancelled);
        Assert.Equal(10m, BackOffice.Stock(till, rice));
    }

    [Fact]
    public async Task A_supplier_is_added_corrected_and_deleted_from_the_supplier_list()
    {
        await using var till = await Till.StartAsync();
        var shop = await BackOffice.OpenShopAsync(till);
        var suppliers = till.Get<SuppliersViewModel>();
        suppliers.ShopUuid = shop;
        await suppliers.LoadCommand.ExecuteAsync(null);

        // The form is put in add mode before its fields are filled.
        suppliers.BeginAddCommand.Execute(null);
        (suppliers.FormName, suppliers.FormPhone, suppliers.FormEmail) = ("Bakhresa", "0712000001", "orders@bakhresa.example");
        await suppliers.SaveCommand.ExecuteAsync(null);

        Assert.Null(suppliers.FormError);
        var added = suppliers.Rows.Single(row => row.Name == "Bakhresa");
        // PhoneText is the phone as the row shows it after the save.
        Assert.Equal("0712000001", added.PhoneText);

        // The edit starts from the saved row, so the next save changes that supplier in place;
        // only the phone differs.
        suppliers.BeginEditCommand.Execute(added);
        suppliers.FormPhone = "0755000002";
        await suppliers.SaveCommand.ExecuteAsync(null);

        Assert.Equal("0755000002", suppliers.Rows.Single(row => row.Name == "Bakhresa").PhoneText);

        // DeleteAsync must report success, and the row must leave Rows without a reload.
        Assert.True(await suppliers.DeleteAsync(suppliers.Rows.Single(row => row.Name == "Bakhresa")));
        Assert.DoesNotContain(suppliers.Rows, row => row.Name == "Bakhresa");
    }
}
