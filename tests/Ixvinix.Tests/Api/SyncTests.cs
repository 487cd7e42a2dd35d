using Ixvinix.Application.Auth;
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

        // A freshly registered company has no plan, so CanSync is false and both push and pull
        // must refuse, with nothing reaching the server.
        Assert.False(sessions.Current.CanSync);
        var refused = await till.Get<PushPipeline>().PushAllAsync(shop);
        Assert.Equal(0, refused.Accepted);
        Assert.NotEqual(0, refused.Failed);
        Assert.All(await till.Get<PullPipeline>().PullAllAsync(shop), summary => Assert.NotNull(summary.Error));
        Assert.Null(api.State.Record("Products", soap));

        api.State.GivePlan(Email, "Premium", Online.Premium);
        // RestoreAsync re-reads the session, so the plan just given shows in CanSync before the
        // next pull.
        await sessions.RestoreAsync();

        Assert.True(sessions.Current.CanSync);
        Assert.All(await till.Get<PullPipeline>().PullAllAsync(shop), summary => Assert.Null(summary.Error));
        Assert.Equal(2L, till.Scalar("SELECT COUNT(*) FROM payment_methods WHERE name = 'Cash' AND shop_uuid = $shop;", ("$shop", shop)));
    }
}
