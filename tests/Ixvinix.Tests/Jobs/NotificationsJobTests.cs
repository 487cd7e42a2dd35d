using Ixvinix.Application.Catalog;
using Ixvinix.Application.Notifications;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Tests.Jobs;

/// <summary>The inbox: the team's messages, the unread badge and the records they point at.</summary>
[Collection(JobTests.Name)]
public sealed class NotificationsJobTests
{
    [Fact]
    public async Task Messages_are_listed_with_an_unread_badge_one_opens_its_product_another_its_customer_owing_all_are_marked_read_and_cleared()
    {
        await using var till = await Till.StartAsync();
        var shell = await SyncJobTests.PaidShellAsync(till);
        var shop = shell.ShopUuid!;
        var soap = (await till.Get<IProductWriter>().SaveAsync(new ProductDraft { Name = "Sabuni", BuyingPrice = 800, RetailPrice = 1000, Stock = 10 }, shop)).Uuid!;
        // Asha owes more than Juma, so she heads the debts list and Juma is opened by the message.
        var juma = (await till.Get<ICustomers>().CreateAsync(shop, new CustomerDraft("Juma", "0712000003", "", ""))).Uuid!;
        await till.Get<ICustomers>().CreateAsync(shop, new CustomerDraft("Asha", "0712000004", "", ""));
        await BackOffice.OpenShiftAsync(till, shop);
        await BackOffice.CreditSaleAsync(till, shop, "Juma", "Sabuni", quantity: 1, tendered: 500);
        await BackOffice.CreditSaleAsync(till, shop, "Asha", "Sabuni", quantity: 2, tendered: 500);
        await shell.SyncCommand.ExecuteAsync(null);
        var team = till.Get<INotifications>();
        await team.BroadcastAsync(new TeamMessage("Stock count", "Count the shelves tonight."));
        await team.BroadcastAsync(new TeamMessage("Please clarify: Sabuni", "Is this the new price?", null, new Attachment("products", soap, "Sabuni")));
        await team.BroadcastAsync(new TeamMessage("Please clarify: Juma", "When does he pay?", null, new Attachment("customers", juma, "Juma")));
        // EnterShellAsync tells the inbox a session is there and asks for the badge.
        var inbox = till.Get<NotificationsViewModel>();
        inbox.IsSignedIn = shell.Session.IsSignedIn;
        await inbox.RefreshUnreadAsync();
        Assert.Equal(3, inbox.Unread);
        // What OnFirstActivated hangs on the inbox: a record's card (OnNotifyNavigate), and a
        // customer's account on the Debts screen (ShowTab loads it, then OpenCustomerFor).
        Attachment? shown = null;
        inbox.NavigateRequested += (_, attachment) => shown = attachment;
        var debts = till.Get<DebtsViewModel>();
        Task opening = Task.CompletedTask;
        inbox.OpenLoanCustomer = c => { debts.ShopUuid = shop; _ = debts.LoadAsync(); opening = debts.OpenCustomerFor(c.CustomerUuid); };

        await inbox.LoadCommand.ExecuteAsync(null);
        // OnNotificationClick opens each message; OnNotifyNavigate then reads the record it points at.
        var product = Assert.Single(inbox.Rows, row => row.Attachment?.Type == "products");
        await inbox.OpenAsync(product);
        var record = await inbox.OpenAttachmentAsync(shown!);
        await inbox.OpenAsync(Assert.Single(inbox.Rows, row => row.Attachment?.Type == "customers"));
        await opening;

        Assert.Equal(["Please clarify: Juma", "Please clarify: Sabuni", "Stock count"], inbox.Rows.Select(row => row.Title));
        Assert.Equal(("Sabuni", true, 1), (record.Value?.Title, product.IsRead, inbox.Unread));
        Assert.Equal(("Juma", 500m, 2), (debts.SelectedDebtor?.Name, debts.SelectedDebtor?.Debt.Outstanding, debts.Debtors.Count));
        await inbox.MarkAllReadCommand.ExecuteAsync(null);
        Assert.All(inbox.Rows, row => Assert.True(row.IsRead));
        await inbox.RefreshUnreadAsync();
        Assert.Equal(0, inbox.Unread);
        await inbox.ClearAsync();
        Assert.Equal((0, "Nothing here yet."), (inbox.Rows.Count, inbox.StatusMessage));
    }
}
