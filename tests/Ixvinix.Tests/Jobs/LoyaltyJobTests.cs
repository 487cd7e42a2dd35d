/*
 * Adds a customer in a local shop, then gives points to that customer, tries to take more than
 * they hold, corrects the balance and checks the balance, summary and history on the loyalty page.
 */
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Tests.Jobs;

/// <summary>The Loyalty screen's members, their history and the points tool.</summary>
[Collection(JobTests.Name)]
public sealed class LoyaltyJobTests
{
    [Fact]
    public async Task Points_given_used_and_corrected_change_the_members_balance_and_show_in_their_history()
    {
        await using var till = await Till.StartAsync();
        var shop = await WakalaJobTests.LocalShopAsync(till);
        var customers = till.Get<CustomersViewModel>();
        customers.ShopUuid = shop;
        customers.BeginAddCommand.Execute(null);
        customers.FormName = "Amina Juma";
        customers.FormPhone = "0712 345 678";
        await customers.SaveCommand.ExecuteAsync(null);

        var loyalty = till.Get<LoyaltyViewModel>();
        loyalty.ShopUuid = shop;
        await loyalty.LoadCommand.ExecuteAsync(null);
        // The walk-in customer is no member; the member picked in the list.
        loyalty.Selected = Assert.Single(loyalty.Rows);
        Assert.Equal("0 pts", loyalty.Selected.Points);

        await ApplyAsync(loyalty, LoyaltyViewModel.Give, "120", "Opening bonus");
        // Taking 200 from 120 is refused with a form error and leaves the balance unchanged.
        await ApplyAsync(loyalty, LoyaltyViewModel.Take, "200", "");
        Assert.Equal("They hold only 120 points.", loyalty.FormError);
        // The text starts with a Unicode minus sign, not a hyphen, and is still taken as minus 20,
        // so 120 − 20 = 100.
        await ApplyAsync(loyalty, LoyaltyViewModel.Correct, "−20", "");

        Assert.Equal("Amina Juma now holds 100 points.", loyalty.StatusMessage);
        Assert.Equal("100 pts", loyalty.Selected!.Points);
        Assert.Equal("1 of 1 customers hold points · 100 in all", loyalty.SummaryText);
        // History lists the newest entry first and has no entry for the refused take.
        Assert.Equal([("-20", "Points corrected"), ("+120", "Opening bonus")], loyalty.History.Select(row => (row.Points, row.Note)));
    }

    /// <summary>What the detail pane's kind box, points and note boxes take, then Apply.</summary>
    private static async Task ApplyAsync(LoyaltyViewModel loyalty, string kind, string points, string note)
    {
        loyalty.Kind = kind;
        loyalty.PointsText = points;
        loyalty.Note = note;
        await loyalty.ApplyCommand.ExecuteAsync(null);
    }
}
