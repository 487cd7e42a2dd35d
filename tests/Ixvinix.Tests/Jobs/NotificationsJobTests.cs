using Ixvinix.Application.Catalog;
using Ixvinix.Application.Notifications;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Tests.Jobs;

/// <summary>The inbox: the team's messages, the unread badge and the records they point at.</summary>
[Collection(JobTests.Name)]
public sealed class NotificationsJobTests
{
    [Fact]
    public async Task Messages_are_listed_with_an_unread_badge_one_opens_its_product_all_are_marked_read_and_cleared()
    {
        await using var till = await Till.StartAsync();
        var shell = await SyncJobTests.PaidShellAsync(till);
        var soap = (await till.Get<IProductWriter>().SaveAsync(new ProductDraft { Name = "Sabuni", BuyingPrice = 800, RetailPrice = 1000 }, shell.ShopUuid!)).Uuid!;
        await shell.SyncCommand.ExecuteAsync(null);
        var team = till.Get<INotifications>();
        await team.BroadcastAsync(new TeamMessage("Stock count", "Count the shelves tonight."));
        await team.BroadcastAsync(new TeamMessage("Please clarify: Sabuni", "Is this the new price?", null, new Attachment("products", soap, "Sabuni")));
        // EnterShellAsync tells the inbox a session is there and asks for the badge.
        var inbox = till.Get<NotificationsViewModel>();
        inbox.IsSignedIn = shell.Session.IsSignedIn;
        await inbox.RefreshUnreadAsync();
        Assert.Equal(2, inbox.Unread);

        await inbox.LoadCommand.ExecuteAsync(null);
        // Attachment_Tapped: the message is opened, then the record it points at.
        var tagged = Assert.Single(inbox.Rows, row => row.HasAttachment);
        await inbox.OpenAsync(tagged);
        var record = await inbox.OpenAttachmentAsync(tagged.Attachment!);

        Assert.Equal(["Please clarify: Sabuni", "Stock count"], inbox.Rows.Select(row => row.Title));
        Assert.Equal(("Sabuni", true, 1), (record.Value?.Title, tagged.IsRead, inbox.Unread));
        await inbox.MarkAllReadCommand.ExecuteAsync(null);
        Assert.All(inbox.Rows, row => Assert.True(row.IsRead));
        await inbox.RefreshUnreadAsync();
        Assert.Equal(0, inbox.Unread);
        await inbox.ClearAsync();
        Assert.Equal((0, "Nothing here yet."), (inbox.Rows.Count, inbox.StatusMessage));
    }
}
