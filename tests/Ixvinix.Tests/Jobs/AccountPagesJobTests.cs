/*
 * Exercises the account pages through their view models on a till set up by the shared Window
 * replay: profile and company details, password and two-factor, device sessions, plans and
 * payments, and adding, switching and deleting shops. AccountAsync and ShopsAsync prepare each
 * page as the window would, handing over the session before loading. ShopsAsync also forwards the
 * page's Changed event to the shell, so shop names and the shop list follow edits. Other devices
 * are separate InfrastructureHost instances signed in as the same account.
 */
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Account;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Tests.Api;
using Ixvinix.Tests.Infrastructure;
using Ixvinix.Windows.ViewModels;
using Window = Ixvinix.Tests.Jobs.AccountJobTests.Window;

namespace Ixvinix.Tests.Jobs;

/// <summary>The account pages: profile and security, devices, plans, and the shops.</summary>
[Collection(JobTests.Name)]
public sealed class AccountPagesJobTests
{
    private const string Email = "asha@duka.example";
    /// <summary>
    /// The replacement password must differ from Online.Password, so a sign-in with the old one can
    /// be refused.
    /// </summary>
    private const string NewPassword = "battery-staple-7";

    [Fact]
    public async Task The_profile_name_and_company_details_are_saved_and_shown_again()
    {
        await using var till = await Till.StartAsync();
        var window = new Window(till);
        await window.SignUpAsync();
        var account = await AccountAsync(window);

        account.ProfileName = "Asha Juma Mushi";
        await account.SaveNameCommand.ExecuteAsync(null);
        account.CompanyName = "Duka la Asha Ltd";
        account.CompanyPhone = "0713000000";
        (account.CompanyTaxNumber, account.CompanyReceiptFooter) = ("TIN 123-456-789", "Karibu tena");
        await account.SaveCompanyCommand.ExecuteAsync(null);

        // Loaded again through AccountAsync, the page must show every field that was saved.
        var again = await AccountAsync(window);
        Assert.Equal(("Asha Juma Mushi", "Duka la Asha Ltd", "0713000000"), (again.ProfileName, again.CompanyName, again.CompanyPhone));
        Assert.Equal(("TIN 123-456-789", "Karibu tena"), (again.CompanyTaxNumber, again.CompanyReceiptFooter));
        // Saving another field sends them back as they are.
        again.CompanyPhone = "0713999999";
        await again.SaveCompanyCommand.ExecuteAsync(null);
        // The server's single company holds the new phone along with the earlier tax number and
        // footer, so saving sends every company field.
        var company = till.Api.State.Companies.Values.Single();
        Assert.Equal(("0713999999", "TIN 123-456-789", "Karibu tena"), (company.PhoneNumber, company.TaxNumber, company.ReceiptFooter));
    }

    [Fact]
    public async Task A_changed_password_and_two_factor_are_what_the_next_sign_in_asks_for()
    {
        await using var till = await Till.StartAsync();
        var window = new Window(till);
        await window.SignUpAsync();
        var account = await AccountAsync(window);

        // A null result means the change succeeded.
        Assert.Null(await account.ChangePasswordAsync(Online.Password, NewPassword, NewPassword));
        // The window's dialog calls this twice: first for the secret, then with the app's code.
        Assert.Null((await account.EnableTwoFactorAsync(NewPassword, string.Empty)).Value);
        // The second call, made with the app's current code, returns the recovery codes.
        var codes = (await account.EnableTwoFactorAsync(NewPassword, till.Api.State.TwoFactorCode(Email))).Value;
        Assert.NotEmpty(codes!);
        Assert.Equal("On", account.TwoFactor);
        // Reading the recovery codes returns the same ones that enabling gave.
        Assert.Equal(codes, (await account.RecoveryCodesAsync(false)).Value);
        // Only the session service signs out, so the Window's sign-out replay and its wipe do not
        // run.
        await window.Session.SignOutAsync();

        // The old password fails. The new one also fails at first but sets TwoFactorRequired, and
        // it succeeds once the code is filled in.
        Assert.False(await window.SignInAsync(Email, Online.Password));
        Assert.False(await window.SignInAsync(Email, NewPassword));
        Assert.True(window.Login.TwoFactorRequired);
        window.Login.TwoFactorCode = till.Api.State.TwoFactorCode(Email);
        Assert.True(await window.SignInAsync(Email, NewPassword));
    }

    [Fact]
    public async Task Signed_in_devices_are_listed_one_is_signed_out_and_then_all_the_others()
    {
        await using var till = await Till.StartAsync();
        var window = new Window(till);
        await window.SignUpAsync();
        using var office = new InfrastructureHost(till.Api.BaseAddress);
        using var phone = new InfrastructureHost(till.Api.BaseAddress);
        foreach (var other in new[] { office, phone })
        {
            Assert.True((await other.Get<ISessionService>().SignInAsync(Email, Online.Password)).Succeeded);
        }

        var devices = till.Get<DevicesViewModel>();
        await devices.LoadAsync();
        // Three sessions: this till plus the office and the phone, two of them counted as others.
        Assert.Equal((3, 2), (devices.Rows.Count, devices.OtherCount));

        var first = devices.Rows.First(row => row.CanSignOut);
        Assert.Equal($"{first.Name} is signed out.", await devices.SignOutAsync(first));
        Assert.Equal(2, devices.Rows.Count);
        // Only one other device is left at this point, hence the singular message.
        Assert.Equal("1 other device is signed out.", await devices.SignOutOthersAsync());
        Assert.True(Assert.Single(devices.Rows).IsCurrent);

        // Each of the others learns on its next call that its session is gone.
        foreach (var other in new[] { office, phone })
        {
            Assert.Equal(DeviceSessionOutcome.Failed, (await other.Get<IDeviceSessions>().ListAsync()).Outcome);
            Assert.True(other.Get<SessionHealth>().IsLost);
        }
    }

    [Fact]
    public async Task Plans_are_listed_no_trial_is_on_offer_and_a_mobile_money_payment_waits_to_be_checked()
    {
        await using var till = await Till.StartAsync();
        var window = new Window(till);
        await window.SignUpAsync();

        // LoadAccountAndPlansAsync: the account first, then the plans for one who may see them.
        var account = await AccountAsync(window);
        Assert.True(account.CanSeeSubscription);
        var plans = till.Get<PlansViewModel>();
        // The plan name comes from the shell's session and may be null, and the currency is set by
        // hand before loading.
        plans.CurrentPlanName = window.Shell.Session.Plan?.Name;
        plans.Currency = "TZS";
        await plans.LoadAsync();
        Assert.Equal(["Free", "Basic", "Premium"], plans.Plans.Select(plan => plan.Name));
        Assert.Equal("Free", Assert.Single(plans.Plans, plan => plan.IsCurrent).Name);

        // The billing stand-in answers unpaid: no trial is offered, so there is none to start.
        Assert.False(plans.HasTrial);
        await plans.StartTrialCommand.ExecuteAsync(null);
        // A null result means the Basic submission with a mobile-money reference and phone was
        // accepted, and it leaves one payment recorded.
        Assert.Null(await plans.SubmitAsync(plans.Plans.Single(plan => plan.Name == "Basic"), "MP24A7QX91", "0712000000", null));

        var payment = Assert.Single(plans.Payments);
        // The payment carries Basic's amount of 25,000 and waits to be checked, so the account
        // still shows the Free plan.
        Assert.Equal((25_000m, "Waiting to be checked"), (payment.Payment.Amount, payment.Status));
        await account.LoadCommand.ExecuteAsync(null);
        Assert.Contains(new AccountLine("Plan", "Free"), account.Subscription);
    }

    [Fact]
    public async Task A_shop_is_added_with_its_default_records_edited_synced_and_deleted()
    {
        await using var till = await Till.StartAsync();
        var window = new Window(till);
        await window.SignUpAsync(paid: true);
        var shops = await ShopsAsync(window);

        shops.BeginAddCommand.Execute(null);
        shops.Name = "Mbezi";
        await shops.SaveCommand.ExecuteAsync(null);
        // BeginEdit loads the row into the form, so the next save renames the shop instead of
        // adding one.
        shops.BeginEdit(shops.Rows.Single(row => row.Name == "Mbezi"));
        shops.Name = "Mbezi Beach";
        await shops.SaveCommand.ExecuteAsync(null);
        var branch = shops.Rows.Single(row => row.Name == "Mbezi Beach").Shop.Uuid;
        // The shell's shop list follows the page through the Changed handler wired in ShopsAsync.
        Assert.Equal(["Kariakoo", "Mbezi Beach"], window.Shell.AvailableShops.Select(shop => shop.Name));
        // The new shop already has three payment methods locally, made when it was added.
        Assert.Equal(3L, till.Scalar("SELECT COUNT(*) FROM payment_methods WHERE shop_uuid = $shop;", ("$shop", branch)));

        // A sync sends the shop; OnSyncCompleted then gives each shop the defaults it still lacks.
        await window.Shell.SyncCommand.ExecuteAsync(null);
        Assert.Equal("Mbezi Beach", till.Api.State.Record("Shops", branch)?["name"]?.ToString());
        // The first pass adds missing defaults and the second finds none, so running it after
        // every sync adds nothing twice.
        Assert.True(await shops.EnsureDefaultsAsync(window.Shell.AvailableShops.ToArray()) > 0);
        Assert.Equal(0, await shops.EnsureDefaultsAsync(window.Shell.AvailableShops.ToArray()));

        // The shop in use cannot be deleted.
        Assert.False(shops.Rows.Single(row => row.IsCurrent).CanDelete);
        await shops.DeleteAsync(shops.Rows.Single(row => row.Name == "Mbezi Beach"));
        Assert.Equal(["Kariakoo"], shops.Rows.Select(row => row.Name));
        Assert.Equal(["Kariakoo"], window.Shell.AvailableShops.Select(shop => shop.Name));
    }

    [Fact]
    public async Task Switching_the_active_shop_points_the_screens_at_the_other_shop()
    {
        await using var till = await Till.StartAsync();
        var window = new Window(till);
        await window.SignUpAsync();
        var shops = await ShopsAsync(window);
        shops.BeginAddCommand.Execute(null);
        shops.Name = "Mbezi";
        await shops.SaveCommand.ExecuteAsync(null);
        var branch = window.Shell.AvailableShops.Single(shop => shop.Name == "Mbezi");
        // One product in each shop, so the catalogue shows which shop it reads.
        await till.Get<IProductWriter>().SaveAsync(new ProductDraft { Name = "Unga", BuyingPrice = 800, RetailPrice = 1000 }, branch.Uuid);
        await till.Get<IProductWriter>().SaveAsync(new ProductDraft { Name = "Sabuni", BuyingPrice = 800, RetailPrice = 1000 }, window.Shell.ShopUuid!);
        var changed = false;
        window.Shell.ShopChanged += (_, _) => changed = true;

        // The command takes the shop entry itself, not its uuid.
        await window.Shell.SwitchShopCommand.ExecuteAsync(branch);

        Assert.True(changed);
        Assert.Equal((branch.Uuid, "Mbezi"), (window.Shell.ShopUuid, window.Shell.ShopName));
        // OnShopChanged hands each screen the new shop and reloads it.
        var catalogue = till.Get<CatalogueViewModel>();
        catalogue.ShopUuid = window.Shell.ShopUuid;
        await catalogue.LoadAsync();
        // Only the branch's product is listed, so the catalogue reads by the shop it was given.
        Assert.Equal(["Unga"], catalogue.Products.Select(product => product.Name));
    }

    /// <summary>The account page as the window opens it: the session handed over, then loaded.</summary>
    private static async Task<AccountViewModel> AccountAsync(Window window)
    {
        var account = window.Till.Get<AccountViewModel>();
        account.Session = window.Session.Current;
        await account.LoadCommand.ExecuteAsync(null);
        return account;
    }

    /// <summary>The shops page as EnterShellAsync and AttachShopsScreen set it up, with OnShopsChanged.</summary>
    private static async Task<ShopsViewModel> ShopsAsync(Window window)
    {
        var shops = window.Till.Get<ShopsViewModel>();
        shops.Session = window.Session.Current;
        shops.ShopUuid = window.Shell.ShopUuid;
        // Changed passes the shop's uuid, and the name comes from the page's own rows. That name
        // is null when the row is gone, as after a delete.
        shops.Changed += (_, uuid) => window.Shell.ReflectShop(uuid, shops.Rows.FirstOrDefault(row => row.Shop.Uuid == uuid)?.Name);
        await shops.LoadAsync();
        return shops;
    }
}
