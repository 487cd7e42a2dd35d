/*
 * Records a purchase and then purchase returns against a fresh shop on a migrated temporary
 * database, checking that a return larger than what is left of the purchase is refused and that
 * stock reflects only the accepted return.
 */
using System.Globalization;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.PurchaseReturns;
using Ixvinix.Application.Purchasing;

namespace Ixvinix.Tests.Infrastructure;

public sealed class PurchasingTests : IDisposable
{
    private readonly InfrastructureHost _host = new();
    /// <summary>
    /// Empty until SetUpAsync fills them, so every test calls it first.
    /// </summary>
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

    /// <summary>
    /// Reads the product's stock column straight from the database, converting it with the
    /// invariant culture so the result does not depend on the machine's settings.
    /// </summary>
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
    public async Task A_return_cannot_send_back_more_than_the_purchase_brought_in()
    {
        await SetUpAsync();
        var returns = _host.Get<IPurchaseReturns>();
        // Buying 10 takes stock from 0 to 10, and the 50 paid covers 10 × 5.
        var purchase = (await BuyAsync(10, paid: 50)).Uuid!;
        Assert.True((await returns.RecordAsync(Return(purchase, 3))).Succeeded);

        Assert.False((await returns.RecordAsync(Return(purchase, 8))).Succeeded);
        // After returning 3, only 7 of the 10 remain returnable, so 8 is refused and stock stays
        // at 10 − 3 = 7.
        Assert.Equal(7m, Stock());
    }
}
