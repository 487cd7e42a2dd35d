using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Auth;
using Ixvinix.Tests.Infrastructure;
using IxvinixApi;

namespace Ixvinix.Tests.Api;

/// <summary>Sign-in refused, through Ixvinix.Infrastructure against the API stand-in (the sign-in jobs are in Jobs/AccountJobTests).</summary>
public sealed class SignInTests
{
    private const string Email = "asha@duka.example";

    [Fact]
    public async Task A_wrong_password_is_refused_as_invalid_credentials()
    {
        await using var api = await StandIn.StartAsync();
        using var till = new InfrastructureHost(api.BaseAddress);
        await Online.RegisterAsync(till, api, Email);
        var sessions = till.Get<ISessionService>();
        // Signing out first clears the session that registration left open.
        await sessions.SignOutAsync();

        var outcome = await sessions.SignInAsync(Email, "not-the-password");

        Assert.Equal(SignInResult.InvalidCredentials, outcome.Result);
        Assert.False(sessions.Current.IsSignedIn);
        Assert.Null(await till.Get<ITokenStore>().ReadAsync());
    }
}
