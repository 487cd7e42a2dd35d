using System.Globalization;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Debts;
using Ixvinix.Application.PurchaseReturns;
using Ixvinix.Application.Purchasing;

namespace Ixvinix.Tests.Infrastructure;

public sealed class PurchasingTests : IDisposable
{
    private readonly InfrastructureHost _host = new();
    private string _shop = "";
    private string _product = "";
    private string _supplier = "";

    public void Dispose() => _host.Dispose();

    /// <summary>A shop with one product, out of stock, and one supplier.</summary>
    private async Task SetUpAsync()
    {
        _shop = (await _host.Get<ILocalBusiness>().CreateAsync(
            new NewBusiness { CompanyName = "Duka", BusinessType = "retail", ShopName = "Duka" })).ShopUuid;
        _product = (await _host.Get<IProductWriter>().SaveAsync(
            new ProductDraft { Name = "Rice 5kg", BuyingPrice = 4, RetailPrice = 6 }, _shop)).Uuid!;
        _supplier = (await _host.Get<ISuppliers>().CreateAsync(_shop, new SupplierDraft("Bakhresa", "", "", ""))).Uuid!;
    }

    private decimal Stock() => Convert.ToDecimal(
        _host.Scalar("SELECT stock FROM products WHERE uuid = $uuid;", ("$uuid", _product)), CultureInfo.InvariantCulture);

    private PurchaseLine Line(decimal quantity) =>
        new() { ProductUuid = _product, ProductName = "Rice 5kg", Quantity = quantity, UnitCost = 5, RetailPrice = 8 };

    private Task<PurchaseResult> BuyAsync(decimal quantity, decimal paid) => _host.Get<IPurchases>().RecordAsync(new PurchaseRequest
    {
        ShopUuid = _shop, UserId = 1, SupplierUuid = _supplier, Lines = [Line(quantity)], PaidAmount = paid, PaymentMethodName = "Cash",
    });

    private PurchaseReturnRequest Return(string purchase, decimal quantity) => new()
    {
        ShopUuid = _shop, UserId = 1, PurchaseUuid = purchase, PaymentMethodName = "Cash",
        Lines = [new PurchaseReturnLine { ProductUuid = _product, ProductName = "Rice 5kg", Quantity = quantity, UnitCost = 5 }],
    };

    [Fact]
    public async Task A_purchase_brings_stock_in_leaves_the_unpaid_part_owed_and_an_edit_moves_the_difference()
    {
        await SetUpAsync();
        var purchases = _host.Get<IPurchases>();

        var bought = await BuyAsync(10, paid: 20);

        Assert.True(bought.Succeeded, bought.Error);
        Assert.Equal((50m, 30m, 10m), (bought.TotalAmount, bought.AmountOwed, Stock()));
        Assert.Equal(5.0, _host.Scalar("SELECT buying_price FROM products WHERE uuid = $uuid;", ("$uuid", _product)));
        Assert.Equal(30m, (await _host.Get<ISuppliers>().ListAsync(_shop)).Single(s => s.Uuid == _supplier).AmountOwed);
        Assert.Equal(30m, (await _host.Get<IDebts>().SupplierDebtsAsync(_shop)).Single().Outstanding);
        var partlyPaid = await purchases.PageAsync(new PurchaseFilter { ShopUuid = _shop, Paid = PurchasePaid.Partial }, 0, 20);
        Assert.Equal((1, 30m), (partlyPaid.TotalCount, partlyPaid.TotalOwed));

        var edited = await purchases.UpdateAsync(new PurchaseUpdate
        {
            ShopUuid = _shop, PurchaseUuid = bought.Uuid!, SupplierUuid = _supplier, Lines = [Line(6)], PaidAmount = 30, PaymentMethodName = "Cash",
        });

        Assert.True(edited.Succeeded, edited.Error);
        Assert.Equal((30m, 0m, 6m), (edited.TotalAmount, edited.AmountOwed, Stock()));
        Assert.Equal(6m, (await purchases.FindForEditAsync(_shop, bought.Uuid!))!.Lines.Single().Quantity);
        Assert.Empty(await _host.Get<IDebts>().SupplierDebtsAsync(_shop));
    }

    [Fact]
    public async Task A_return_takes_goods_off_the_shelf_within_what_was_bought_and_a_cancel_puts_them_back()
    {
        await SetUpAsync();
        var returns = _host.Get<IPurchaseReturns>();
        var purchase = (await BuyAsync(10, paid: 50)).Uuid!;

        var returned = await returns.RecordAsync(Return(purchase, 3));

        Assert.True(returned.Succeeded, returned.Error);
        Assert.Equal((15m, 7m), (returned.TotalRefund, Stock()));
        Assert.Equal(_supplier, (await returns.DetailAsync(_shop, returned.Uuid!))!.SupplierUuid);
        Assert.False((await returns.RecordAsync(Return(purchase, 8))).Succeeded);

        var corrected = await returns.UpdateAsync(returned.Uuid!, Return(purchase, 4));
        Assert.Equal((20m, 6m), (corrected.TotalRefund, Stock()));

        var cancelled = await returns.CancelAsync(_shop, returned.Uuid!, "Supplier refused the goods");

        Assert.True(cancelled.Succeeded, cancelled.Error);
        Assert.Equal(10m, Stock());
        Assert.True((await returns.ListAsync(_shop)).Single().IsCancelled);
        Assert.Single(await returns.PurchasesAsync(_shop, _supplier));
    }
}
