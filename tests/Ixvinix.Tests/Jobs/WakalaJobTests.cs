using Ixvinix.Application.Auth;
using Ixvinix.Windows;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Tests.Jobs;

/// <summary>
/// The mobile-money agent's shifts, wallets and reports, on the Wakala view model the
/// window is handed, called as the window's handlers call it.
/// </summary>
[Collection(JobTests.Name)]
public sealed class WakalaJobTests
{
    [Fact]
    public async Task Opening_a_shift_with_a_float_in_each_wallet_starts_it_on_those_balances()
    {
        await using var till = await Till.StartAsync();
        var wakala = await WakalaShopAsync(till);
        await wakala.LoadCommand.ExecuteAsync(null);
        await wakala.AddWalletAsync("M-PESA");
        Assert.Equal(["Cash", "M-PESA"], wakala.Openings.Select(row => row.Name));

        // A first shift has no last count: each float has to be typed, 0 for an empty wallet.
        wakala.EmployeeName = "Neema";
        wakala.ShiftLabel = "Morning";
        await wakala.StartCommand.ExecuteAsync(null);
        Assert.NotNull(wakala.ErrorMessage);
        wakala.Openings[0].Amount = 50_000;
        wakala.Openings[1].Amount = 0;
        await wakala.StartCommand.ExecuteAsync(null);

        // The Home wallet panel reads the shift back from the till.
        var home = till.Get<WakalaViewModel>();
        home.ShopUuid = wakala.ShopUuid;
        await home.LoadCommand.ExecuteAsync(null);
        Assert.True(home.IsOpen);
        Assert.Equal(("Neema", "Morning"), (home.Current!.EmployeeName, home.Current.ShiftLabel));
        Assert.Equal([50_000m, 0m], home.Balances.Select(row => row.Balance.Opening));
        Assert.Equal(Format.Money(50_000m), home.TotalNow);
    }

    [Fact]
    public async Task Money_in_and_out_is_recorded_against_a_wallet_then_corrected_or_removed()
    {
        await using var till = await Till.StartAsync();
        var wakala = await WakalaShopAsync(till);
        await OpenShiftAsync(wakala, 10_000m);

        // What RecordWakalaAsync (MainWindow.Dialogs.cs) passes on Record: the amount, the category and
        // wallet chosen from the lists it offers, and the note.
        Assert.Null(await wakala.RecordAsync("income", 5_000, WakalaViewModel.IncomeCategories[1], wakala.ActiveWalletNames[0], ""));
        Assert.Null(await wakala.RecordAsync("expense", 1_500, "Transport", "Cash", null));
        // Change on the expense row opens the same dialog on the movement, which saves through UpdateAsync.
        var fare = wakala.Movements.Single(row => !row.IsIn);
        Assert.Null(await wakala.UpdateAsync(fare, 2_000, fare.Movement.Category, fare.Movement.PaymentSource, "Boda to the bank"));
        Assert.Equal(13_000m, Assert.Single(wakala.Balances).ExpectedAmount);

        // Delete on the income row calls DeleteAsync with the row.
        await wakala.DeleteAsync(wakala.Movements.Single(row => row.IsIn));
        var left = Assert.Single(wakala.Movements);
        Assert.Equal(("Transport · Boda to the bank", "−2,000"), (left.Title, left.Amount));
        Assert.Equal(8_000m, Assert.Single(wakala.Balances).ExpectedAmount);
        Assert.Equal(1L, till.Scalar("SELECT COUNT(*) FROM outbox WHERE entity = 'WakalaShiftExpenses' AND payload_json LIKE '%\"isDeleted\":true%'"));
    }

    [Fact]
    public async Task Closing_on_the_counted_wallets_and_completing_the_reconciliation_opens_the_next_shift_on_the_count()
    {
        await using var till = await Till.StartAsync();
        var wakala = await WakalaShopAsync(till);
        await OpenShiftAsync(wakala, 10_000m);
        await wakala.RecordAsync("expense", 1_000, "Transport", "Cash", null);

        // Close shift (OnWakalaCloseShiftClick) on what was typed in the Counted box beside each wallet.
        var cash = Assert.Single(wakala.Balances);
        Assert.Equal(9_000d, cash.CountAmount);
        cash.CountAmount = 8_500;
        Assert.Null(await wakala.CloseAsync());
        Assert.True(wakala.IsCounted);
        Assert.Equal(("8,500", "−500", true), (wakala.Balances[0].Counted, wakala.Balances[0].Difference, wakala.Balances[0].IsShort));
        Assert.NotNull(await wakala.RecordAsync("income", 100, "Commission", "Cash", null));

        // Complete reconciliation.
        await wakala.ReconcileCommand.ExecuteAsync(null);
        Assert.True(wakala.HasNoShift);
        Assert.Equal(8_500d, Assert.Single(wakala.Openings).Amount);
        Assert.Equal("reconciled", till.Scalar("SELECT status FROM wakala_shifts"));
    }

    [Fact]
    public async Task Wallets_are_added_by_name_or_from_the_suggestions_and_one_switched_off_leaves_the_lists()
    {
        await using var till = await Till.StartAsync();
        var wakala = await WakalaShopAsync(till);
        await wakala.LoadCommand.ExecuteAsync(null);
        Assert.Equal(["Cash"], wakala.Wallets.Select(row => row.Name));
        Assert.DoesNotContain("Cash", wakala.SuggestedWallets);

        await wakala.AddWalletAsync(wakala.SuggestedWallets[0]);
        wakala.NewWalletName = " Tigo Pesa ";
        await wakala.AddWalletAsync(null);
        Assert.Empty(wakala.NewWalletName);
        await wakala.AddWalletAsync("m-pesa");
        Assert.Equal("There is already a wallet called m-pesa.", wakala.ErrorMessage);

        // The wallet's toggle switched off.
        await wakala.SetActiveAsync(wakala.Wallets.Single(row => row.Name == "M-PESA"), false);
        Assert.Equal([("Cash", true), ("M-PESA", false), ("Tigo Pesa", true)], wakala.Wallets.Select(row => (row.Name, row.Active)));
        Assert.Equal(["Cash", "Tigo Pesa"], wakala.ActiveWalletNames);
        Assert.Equal(["Cash", "Tigo Pesa"], wakala.Openings.Select(row => row.Name));
        Assert.DoesNotContain("M-PESA", wakala.SuggestedWallets);
    }

    [Fact]
    public async Task A_reconciled_shift_shows_in_the_history_and_the_report_per_operator_wallet_and_category()
    {
        await using var till = await Till.StartAsync();
        var wakala = await WakalaShopAsync(till);
        await wakala.LoadCommand.ExecuteAsync(null);
        await wakala.AddWalletAsync("M-PESA");
        await OpenShiftAsync(wakala, 20_000m, 100_000m);
        await wakala.RecordAsync("income", 3_000, "Commission", "Cash", null);
        await wakala.RecordAsync("expense", 500, "Airtime", "M-PESA", null);
        await wakala.CloseAsync();
        await wakala.ReconcileCommand.ExecuteAsync(null);

        // The WakalaHistory and WakalaReports tabs, on the period they open with.
        await wakala.LoadHistoryCommand.ExecuteAsync(null);
        var shift = Assert.Single(wakala.History);
        Assert.Equal(("Neema · Shift", 0m), (shift.Title, shift.Variance));
        Assert.Equal(("1", "1", "3,000", "500", "+2,500"),
            (wakala.ReportShifts, wakala.ReportOperators, wakala.ReportIn, wakala.ReportOut, wakala.ReportNet));
        Assert.Equal([("Cash", "+3,000", false), ("M-PESA", "−500", true)], wakala.WalletMoves.Select(line => (line.Name, line.Value, line.IsDown)));
        Assert.Equal([("Commission", "3,000")], wakala.IncomeByCategory.Select(line => (line.Name, line.Value)));
        Assert.Equal([("Airtime", "500")], wakala.SpendingByCategory.Select(line => (line.Name, line.Value)));
    }

    [Fact]
    public async Task A_shop_started_as_wakala_gets_the_wakala_board_and_its_type_set_back_to_retail_takes_it_away()
    {
        await using var till = await Till.StartAsync();
        // The shop, not the business, is the wakala: the welcome's shop type.
        var wakala = await WakalaShopAsync(till, businessType: "Retail Store", shopType: "Wakala");
        Assert.True(await wakala.IsWakalaBusinessAsync());

        // Nothing in the window calls SetShopTypeAsync (the menu editor its comment names is not in
        // the program); the view model's call.
        await wakala.SetShopTypeAsync(" Retail Store ");
        Assert.Equal("Retail Store", await wakala.ShopTypeAsync());
        Assert.False(await wakala.IsWakalaBusinessAsync());
        Assert.Equal(1L, till.Scalar("SELECT COUNT(*) FROM outbox WHERE entity = 'Shops' AND payload_json LIKE '%\"type\":\"Retail Store\"%'"));
    }

    /// <summary>
    /// A business started on this computer and entered as BusinessCreated does: the shell
    /// adopts the local owner and its shop, which the window hands to each screen.
    /// </summary>
    internal static async Task<string> LocalShopAsync(Till till, string businessType = "Retail Store", string? shopType = null)
    {
        var welcome = till.Get<WelcomeViewModel>();
        welcome.CompanyName = "Neema Stores";
        welcome.BusinessType = businessType;
        welcome.ShopType = shopType ?? businessType;
        welcome.NextToShopCommand.Execute(null);
        await welcome.CreateBusinessCommand.ExecuteAsync(null);

        var shell = till.Get<ShellViewModel>();
        shell.Adopt(SessionState.LocalOwner);
        await shell.IncludeLocalShopsAsync();
        if (shell.ShopUuid is null) await shell.LoadShopsAsync();
        return shell.ShopUuid!;
    }

    /// <summary>The Wakala screen of a local shop, with the shop and staff name the window hands it.</summary>
    private static async Task<WakalaViewModel> WakalaShopAsync(Till till, string businessType = "Wakala", string? shopType = null)
    {
        var shop = await LocalShopAsync(till, businessType, shopType);
        var wakala = till.Get<WakalaViewModel>();
        wakala.ShopUuid = shop;
        wakala.StaffName = till.Get<ShellViewModel>().CashierName;
        return wakala;
    }

    /// <summary>The Wakala tab opened, each wallet's float typed in order, and Start shift.</summary>
    private static async Task OpenShiftAsync(WakalaViewModel wakala, params decimal[] floats)
    {
        await wakala.LoadCommand.ExecuteAsync(null);
        for (var index = 0; index < floats.Length; index++) wakala.Openings[index].Amount = (double)floats[index];
        wakala.EmployeeName = "Neema";
        await wakala.StartCommand.ExecuteAsync(null);
        Assert.True(wakala.IsOpen);
    }
}
