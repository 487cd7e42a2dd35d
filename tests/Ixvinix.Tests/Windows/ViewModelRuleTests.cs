/*
 * Checks the view-model rules that need no window: the figure formatting in Format, permission
 * checks through Access and ScreenPermissions, the ReloadGate that merges reload requests, and
 * phrase lookup in Strings. Setting Access.Session makes that session Access.Current, which
 * Format.Allowed reads, so changing it changes what Allowed returns. The class joins the
 * TillLanguage collection because it switches Strings.Language, which the receipt tests also
 * depend on.
 */
using Ixvinix.Application.Auth;
using Ixvinix.Application.Sales;
using Ixvinix.Windows;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;
using Microsoft.UI.Xaml;

namespace Ixvinix.Tests.Windows;

/// <summary>The rules the view models stand on that need no window: figures, access, reloads, language.</summary>
[Collection(TillLanguage.Name)]
public sealed class ViewModelRuleTests
{
    private static readonly SessionState Cashier = new()
    {
        IsSignedIn = true,
        Permissions = ["CREATE_SALES", "VIEW_SALES", "CREATE_WAKALASHIFTS"],
    };

    [Fact]
    public void Amounts_show_in_whole_shillings_and_headlines_shorten_only_when_asked()
    {
        // Rounded to whole shillings: the .6 carries 1,234,567 up to 1,234,568.
        Assert.Equal("1,234,568", Format.Money(1_234_567.6m));
        Assert.Equal("TZS 1,250,000", Format.Headline(1_250_000m, shortened: false));
        // Shortened headlines keep one decimal and drop a trailing .0: 1,250,000 gives 1.3M and
        // 2,000,000,000 gives 2B, while 999, under a thousand, stays whole.
        Assert.Equal(
            ["TZS 1.3M", "TZS -4.5K", "TZS 999", "TZS 2B"],
            new[] { 1_250_000m, -4_500m, 999m, 2_000_000_000m }.Select(amount => Format.Headline(amount, shortened: true)));
        // Trailing zeros of the quantity are dropped; an item that tracks no stock shows Service
        // whatever its quantity.
        Assert.Equal("2.5 kg in stock", Format.Stock(2.500m, "kg", tracksStock: true));
        Assert.Equal("Service", Format.Stock(3m, "kg", tracksStock: false));
    }

    [Fact]
    public void A_column_header_shows_the_arrow_of_the_sort_in_force()
    {
        // An arrow shows only when the sort in force belongs to this column; a CustomerName sort
        // shows the down arrow, and an amount sort leaves the Date header bare.
        Assert.Equal("Date ↓", Format.SortHeader("Date", SaleSortBy.DateDesc, "Date"));
        Assert.Equal("Date ↑", Format.SortHeader("Date", SaleSortBy.DateAsc, "Date"));
        Assert.Equal("Amount ↑", Format.SortHeader("Amount", SaleSortBy.AmountAsc, "Amount"));
        Assert.Equal("Customer ↓", Format.SortHeader("Customer", SaleSortBy.CustomerName, "Customer"));
        Assert.Equal("Date", Format.SortHeader("Date", SaleSortBy.AmountDesc, "Date"));
    }

    [Fact]
    public void What_the_signed_in_role_may_do_shows_through_access()
    {
        var access = new Access { Session = Cashier };

        Assert.Same(Cashier, Access.Current);
        Assert.Equal(Visibility.Visible, Format.Allowed("VIEW_SALES"));
        Assert.Equal(Visibility.Collapsed, Format.Allowed("VIEW_REPORTS"));
        // A false rule hides the control even when the session holds the permission.
        Assert.Equal(Visibility.Collapsed, Format.AllowedWhen(Cashier, "VIEW_SALES", rule: false));

        access.Session = SessionState.SignedOut;
        Assert.Equal(Visibility.Collapsed, Format.Allowed("VIEW_SALES"));
    }

    [Fact]
    public void A_screen_opens_with_its_permission_and_only_on_its_own_side()
    {
        Assert.True(ScreenPermissions.MayOpen(Cashier, "Sell"));
        Assert.False(ScreenPermissions.MayOpen(Cashier, "Reports"));
        // Settings opens even though none of the cashier's permissions names it.
        Assert.True(ScreenPermissions.MayOpen(Cashier, "Settings"));

        // Holding the permission is not enough to cross to the other board.
        Assert.False(ScreenPermissions.MayOpen(Cashier, "Wakala"));
        // The wakala flag chooses the board, so Sell is shut there despite CREATE_SALES.
        Assert.True(ScreenPermissions.MayOpen(Cashier, "Wakala", wakala: true));
        Assert.False(ScreenPermissions.MayOpen(Cashier, "Sell", wakala: true));
    }

    [Fact]
    public void Trash_and_transfers_stay_shut_until_the_till_has_signed_in()
    {
        // The local owner, before any sign-in, may sell but may not open Trash or Transfers; a
        // signed-in session holding VIEW_TRASH may open Trash.
        Assert.True(ScreenPermissions.MayOpen(SessionState.LocalOwner, "Sell"));
        Assert.False(ScreenPermissions.MayOpen(SessionState.LocalOwner, "Trash"));
        Assert.False(ScreenPermissions.MayOpen(SessionState.LocalOwner, "Transfers"));
        Assert.True(ScreenPermissions.MayOpen(Cashier with { Permissions = ["VIEW_TRASH"] }, "Trash"));
    }

    [Fact]
    public async Task Reloads_asked_for_during_a_reload_fold_into_one_more_pass()
    {
        var gate = new ReloadGate();
        int passes = 0;

        await gate.RunAsync(async () =>
        {
            if (++passes == 1)
            {
                // These two requests arrive while the first pass is running; they do not run at
                // once but merge into one more pass, so passes ends at 2.
                await gate.RunAsync(() => Task.CompletedTask);
                await gate.RunAsync(() => Task.CompletedTask);
            }
        });

        Assert.Equal(2, passes);
        Assert.False(gate.IsRunning);
    }

    [Fact]
    public async Task A_reload_that_keeps_asking_stops_after_five_passes_and_a_failed_one_frees_the_gate()
    {
        var gate = new ReloadGate();
        int passes = 0;

        // Every pass asks for another, and the gate stops after five passes instead of looping on.
        await gate.RunAsync(async () =>
        {
            passes++;
            await gate.RunAsync(() => Task.CompletedTask);
        });
        Assert.Equal(5, passes);

        // The action's exception reaches the caller and the gate is released, so the next run goes
        // through and takes passes to 6.
        await Assert.ThrowsAsync<InvalidOperationException>(() => gate.RunAsync(() => throw new InvalidOperationException()));
        await gate.RunAsync(() => Task.FromResult(++passes));
        Assert.Equal(6, passes);
    }

    [Fact]
    public void A_swahili_till_looks_each_phrase_up_and_leaves_unknown_ones_in_english()
    {
        Strings.Language = Strings.Swahili;
        try
        {
            Assert.Equal("Uza", Strings.T("Sell"));
            // Arguments fill the translated pattern, so {0} minutes with 5 becomes dakika 5.
            Assert.Equal("dakika 5", Strings.T("{0} minutes", 5));
            Assert.Equal("Huduma", Format.Stock(3m, "kg", tracksStock: false));
            // A phrase with no Swahili entry comes back unchanged.
            Assert.Equal("Kilimanjaro coffee", Strings.T("Kilimanjaro coffee"));
        }
        finally
        {
            Strings.Language = Strings.English;
        }

        // Once the finally block has run, lookups give English again.
        Assert.Equal("Sell", Strings.T("Sell"));
    }
}
