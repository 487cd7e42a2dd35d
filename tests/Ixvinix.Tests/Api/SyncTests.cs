using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Trash;
using Ixvinix.Sync.Engine;
using Ixvinix.Tests.Infrastructure;
using IxvinixApi;

namespace Ixvinix.Tests.Api;

/// <summary>Push and pull between tills of one company through the API stand-in.</summary>
public sealed class SyncTests
{
    private const string Email = "asha@duka.example";

    [Fact]
    public async Task The_free_plan_refuses_sync_until_the_company_is_given_a_plan()
    {
        await using var api = await StandIn.StartAsync();
        using var till = new InfrastructureHost(api.BaseAddress);
        var shop = (await Online.RegisterAsync(till, api, Email)).ShopUuid;
        var sessions = till.Get<ISessionService>();
        var soap = await Online.ProductAsync(till, shop, "Sabuni", stock: 12);

        Assert.False(sessions.Current.CanSync);
        var refused = await till.Get<PushPipeline>().PushAllAsync(shop);
        Assert.Equal(0, refused.Accepted);
        Assert.NotEqual(0, refused.Failed);
        Assert.All(await till.Get<PullPipeline>().PullAllAsync(shop), summary => Assert.NotNull(summary.Error));
        Assert.Null(api.State.Record("Products", soap));

        api.State.GivePlan(Email, "Premium", Online.Premium);
        await sessions.RestoreAsync();

        Assert.True(sessions.Current.CanSync);
        Assert.All(await till.Get<PullPipeline>().PullAllAsync(shop), summary => Assert.Null(summary.Error));
        Assert.Equal(2L, till.Scalar("SELECT COUNT(*) FROM payment_methods WHERE name = 'Cash' AND shop_uuid = $shop;", ("$shop", shop)));
    }

    [Fact]
    public async Task Products_and_a_sale_recorded_on_one_till_reach_another_till_of_the_company()
    {
        await using var api = await StandIn.StartAsync();
        using var front = new InfrastructureHost(api.BaseAddress);
        using var back = new InfrastructureHost(api.BaseAddress);
        var shop = await Online.PaidCompanyAsync(api, Email, front, back);
        await Online.SyncAsync(front, shop);

        var soap = await Online.ProductAsync(front, shop, "Sabuni", stock: 12);
        await Online.ProductAsync(front, shop, "Unga", stock: 30);
        Assert.True((await front.Get<ISaleWriter>().WriteAsync(Online.Sale(front, shop, soap, quantity: 2))).Succeeded);
        await Online.SyncAsync(front, shop);
        await Online.SyncAsync(back, shop);

        Assert.Equal(2L, back.Scalar("SELECT COUNT(*) FROM products WHERE shop_uuid = $shop;", ("$shop", shop)));
        Assert.Equal(10.0, Convert.ToDouble(back.Scalar("SELECT stock FROM products WHERE uuid = $soap;", ("$soap", soap))));
        Assert.Equal(1L, back.Scalar("SELECT COUNT(*) FROM sales WHERE shop_uuid = $shop;", ("$shop", shop)));
        Assert.Equal(1L, back.Scalar("SELECT COUNT(*) FROM sale_items WHERE product_uuid = $soap;", ("$soap", soap)));
    }

    [Fact]
    public async Task A_product_deleted_and_restored_from_the_trash_comes_back_on_the_next_pull()
    {
        await using var api = await StandIn.StartAsync();
        using var front = new InfrastructureHost(api.BaseAddress);
        using var back = new InfrastructureHost(api.BaseAddress);
        var shop = await Online.PaidCompanyAsync(api, Email, front, back);
        var soap = await Online.ProductAsync(front, shop, "Sabuni", stock: 12);
        Assert.True((await front.Get<IProductWriter>().DeleteAsync(soap, shop)).Succeeded);
        await Online.SyncAsync(front, shop);
        await Online.SyncAsync(back, shop);
        Assert.Equal(1L, back.Scalar("SELECT is_deleted FROM products WHERE uuid = $soap;", ("$soap", soap)));

        var trash = front.Get<ITrash>();
        var listed = await trash.ListAsync();
        Assert.Equal([soap], listed.Groups.Single(group => group.Type == "products").Items.Select(item => item.Uuid));
        Assert.True((await trash.RestoreAsync("products", soap)).Succeeded);
        await Online.SyncAsync(back, shop);

        Assert.Equal(0L, back.Scalar("SELECT is_deleted FROM products WHERE uuid = $soap;", ("$soap", soap)));
        Assert.Equal(0L, front.Scalar("SELECT is_deleted FROM products WHERE uuid = $soap;", ("$soap", soap)));
    }
}
