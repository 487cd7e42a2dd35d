using Microsoft.Extensions.DependencyInjection;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Sync.Engine;
using Ixvinix.Tests.Infrastructure;
using IxvinixApi;

namespace Ixvinix.Tests.Api;

/// <summary>A business taken online from a till against the API stand-in, the way the program does it.</summary>
internal static class Online
{
    public const string Password = "correct-horse-9";

    /// <summary>The plan a test gives a company; only this call can.</summary>
    public static readonly IReadOnlyDictionary<string, object> Premium =
        new Dictionary<string, object> { ["reports"] = "premium", ["stock_transfer"] = true };

    public static Task<LocalCompanyShop> RegisterAsync(InfrastructureHost till, StandIn api, string email) =>
        RegisterAsync(till.Services, api, email);

    /// <summary>Creates the business on the till, registers it with the code the stand-in sent, and signs in.</summary>
    public static async Task<LocalCompanyShop> RegisterAsync(IServiceProvider till, StandIn api, string email)
    {
        var business = await till.GetRequiredService<ILocalBusiness>().CreateAsync(new NewBusiness
        {
            CompanyName = "Duka la Asha", BusinessType = "retail", ShopName = "Kariakoo", Location = "Dar es Salaam",
        });
        var registration = till.GetRequiredService<IRegistration>();
        var registered = await registration.RegisterAsync("Asha Mushi", email, "0712000000", Password, business);
        Assert.True(registered.Succeeded, registered.Error);
        var verified = await registration.VerifyEmailAsync(email, api.State.VerificationCode(email)!);
        Assert.True(verified.Succeeded, verified.Error);
        var signedIn = await till.GetRequiredService<ISessionService>().SignInAsync(email, Password);
        Assert.True(signedIn.Succeeded, signedIn.Message);
        return business;
    }

    /// <summary>A company on a paid plan: registered from the first till, signed in on the others.</summary>
    public static async Task<string> PaidCompanyAsync(StandIn api, string email, InfrastructureHost first, params InfrastructureHost[] others)
    {
        var shop = (await RegisterAsync(first, api, email)).ShopUuid;
        api.State.GivePlan(email, "Premium", Premium);
        foreach (var till in others)
        {
            Assert.True((await till.Get<ISessionService>().SignInAsync(email, Password)).Succeeded);
        }

        return shop;
    }

    /// <summary>One sync run as the shell makes it: seeds first, then each shop pushed and pulled.</summary>
    public static async Task SyncAsync(InfrastructureHost till, params string[] shops)
    {
        var seeds = till.Get<ISeedReconciler>();
        if (await seeds.HasSeedsAsync())
        {
            await till.Get<PullPipeline>().PullAllAsync(shops[0]);
            await seeds.ReconcileSeedsAsync(shops[0]);
        }

        foreach (var shop in shops)
        {
            await till.Get<PushPipeline>().PushAllAsync(shop);
            Assert.All(await till.Get<PullPipeline>().PullAllAsync(shop), summary => Assert.Null(summary.Error));
        }
    }

    public static async Task<string> ProductAsync(InfrastructureHost till, string shop, string name, decimal stock)
    {
        var saved = await till.Get<IProductWriter>().SaveAsync(
            new ProductDraft { Name = name, BuyingPrice = 800, RetailPrice = 1000, Stock = stock }, shop);
        Assert.True(saved.Succeeded, saved.Error);
        return saved.Uuid!;
    }
}
