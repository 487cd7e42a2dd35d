using Ixvinix.Application.Account;
using Ixvinix.Application.Transfers;
using Ixvinix.Tests.Infrastructure;
using IxvinixApi;

namespace Ixvinix.Tests.Api;

/// <summary>Jobs the server does for the till: moving stock between shops and team notices.</summary>
public sealed class ServerJobsTests
{
    private const string Email = "asha@duka.example";

    [Fact]
    public async Task A_stock_transfer_moves_stock_between_two_shops_and_both_see_it_after_a_pull()
    {
        await using var api = await StandIn.StartAsync();
        using var till = new InfrastructureHost(api.BaseAddress);
        var main = await Online.PaidCompanyAsync(api, Email, till);
        var branch = (await till.Get<IShopEditor>().SaveAsync(new ShopEdit { Name = "Mbezi", Currency = "TZS" }, main)).Uuid!;
        var soap = await Online.ProductAsync(till, main, "Sabuni", stock: 10);
        await Online.SyncAsync(till, main, branch);

        var sent = await till.Get<TransferHandler>().HandleAsync(new TransferRequest
        {
            FromShopUuid = main,
            ToShopUuid = branch,
            Lines = [new TransferLine { ProductUuid = soap, ProductName = "Sabuni", Quantity = 3, StockOnHand = 10 }],
        });
        Assert.True(sent.Succeeded, sent.Error);
        await Online.SyncAsync(till, main, branch);

        Assert.Equal(7.0, Convert.ToDouble(till.Scalar("SELECT stock FROM products WHERE uuid = $soap;", ("$soap", soap))));
        Assert.Equal(3.0, Convert.ToDouble(till.Scalar(
            "SELECT stock FROM products WHERE shop_uuid = $branch AND name = 'Sabuni';", ("$branch", branch))));
        Assert.Equal(1L, till.Scalar("SELECT COUNT(*) FROM stock_transfers WHERE product_uuid = $soap AND to_shop_uuid = $branch;",
            ("$soap", soap), ("$branch", branch)));
    }
}
