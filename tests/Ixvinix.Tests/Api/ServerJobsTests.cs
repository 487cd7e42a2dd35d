using Ixvinix.Application.Notifications;
using Ixvinix.Tests.Infrastructure;
using IxvinixApi;

namespace Ixvinix.Tests.Api;

/// <summary>Jobs the server does for the till: team notices.</summary>
public sealed class ServerJobsTests
{
    private const string Email = "asha@duka.example";

    [Fact]
    public async Task A_team_broadcast_is_listed_unread_and_then_marked_read()
    {
        await using var api = await StandIn.StartAsync();
        using var till = new InfrastructureHost(api.BaseAddress);
        await Online.RegisterAsync(till, api, Email);
        var notices = till.Get<INotifications>();

        Assert.Equal(1, (await notices.BroadcastAsync(new TeamMessage("Stock count", "Count the shelves tonight."))).Value);
        var notice = Assert.Single((await notices.ListAsync(1)).Value!.Items);
        Assert.Equal(("Stock count", false), (notice.Title, notice.IsRead));
        Assert.Equal(1, (await notices.UnreadAsync()).Value);

        Assert.True((await notices.MarkReadAsync(notice.Uuid)).Value);
        Assert.Equal(0, (await notices.UnreadAsync()).Value);
        Assert.True(Assert.Single((await notices.ListAsync(1)).Value!.Items).IsRead);
    }
}
