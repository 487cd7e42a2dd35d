using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Account;
using Ixvinix.Application.Auth;
using Ixvinix.Tests.Infrastructure;
using IxvinixApi;

namespace Ixvinix.Tests.Api;

/// <summary>Registration, sign-in and the devices signed in, through 005 against the API stand-in.</summary>
public sealed class SignInTests
{
    private const string Email = "asha@duka.example";

    [Fact]
    public async Task A_business_registered_online_signs_in_with_its_shop_and_keeps_the_token()
    {
        await using var api = await StandIn.StartAsync();
        using var till = new InfrastructureHost(api.BaseAddress);

        var business = await Online.RegisterAsync(till, api, Email);

        var session = till.Get<ISessionService>().Current;
        Assert.Equal([business.ShopUuid], session.Shops.Select(shop => shop.Uuid));
        Assert.False(session.CanSync);
        Assert.NotNull(await till.Get<ITokenStore>().ReadAsync());
    }

    [Fact]
    public async Task A_wrong_password_is_refused_as_invalid_credentials()
    {
        await using var api = await StandIn.StartAsync();
        using var till = new InfrastructureHost(api.BaseAddress);
        await Online.RegisterAsync(till, api, Email);
        var sessions = till.Get<ISessionService>();
        await sessions.SignOutAsync();

        var outcome = await sessions.SignInAsync(Email, "not-the-password");

        Assert.Equal(SignInResult.InvalidCredentials, outcome.Result);
        Assert.False(sessions.Current.IsSignedIn);
        Assert.Null(await till.Get<ITokenStore>().ReadAsync());
    }

    [Fact]
    public async Task Two_factor_once_turned_on_is_asked_for_and_accepts_the_authenticator_code()
    {
        await using var api = await StandIn.StartAsync();
        using var till = new InfrastructureHost(api.BaseAddress);
        await Online.RegisterAsync(till, api, Email);
        var account = till.Get<IAccount>();
        Assert.True((await account.StartTwoFactorAsync(Online.Password)).Succeeded);
        Assert.True((await account.ConfirmTwoFactorAsync(api.State.TwoFactorCode(Email))).Succeeded);
        var sessions = till.Get<ISessionService>();
        await sessions.SignOutAsync();

        Assert.Equal(SignInResult.TwoFactorRequired, (await sessions.SignInAsync(Email, Online.Password)).Result);
        Assert.True((await sessions.SignInAsync(Email, Online.Password, api.State.TwoFactorCode(Email))).Succeeded);
    }

    [Fact]
    public async Task Signed_in_devices_are_listed_and_another_one_is_signed_out()
    {
        await using var api = await StandIn.StartAsync();
        using var front = new InfrastructureHost(api.BaseAddress);
        using var back = new InfrastructureHost(api.BaseAddress);
        await Online.RegisterAsync(front, api, Email);
        Assert.True((await back.Get<ISessionService>().SignInAsync(Email, Online.Password)).Succeeded);
        var devices = front.Get<IDeviceSessions>();

        var listed = await devices.ListAsync();
        Assert.Equal([true, false], listed.Sessions.Select(session => session.IsCurrent));
        Assert.Equal(DeviceSessionOutcome.ThisDevice, (await devices.RevokeAsync(listed.Sessions[0].Id)).Outcome);
        Assert.Equal(DeviceSessionOutcome.Done, (await devices.RevokeAsync(listed.Sessions[1].Id)).Outcome);

        // The other till's next call is refused, its refresh too, and it learns its session is gone.
        Assert.Equal(DeviceSessionOutcome.Failed, (await back.Get<IDeviceSessions>().ListAsync()).Outcome);
        Assert.True(back.Get<SessionHealth>().IsLost);
        Assert.Single((await devices.ListAsync()).Sessions);
    }
}
