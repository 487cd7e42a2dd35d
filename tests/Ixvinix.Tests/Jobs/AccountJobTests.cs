/*
 * Drives the sign-in, sign-out and local-business jobs against a started till and checks the
 * shell, the local database through Scalar and the server's recorded state. Each test builds a
 * Window that replays the main window's handlers over the till's view models. Window uses flags
 * set by view-model events to tell whether a command succeeded before it settles the local
 * business and enters the shell. A second device or an office is a separate InfrastructureHost
 * pointed at the same API address and signed in as the same account.
 */
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Account;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Tests.Api;
using Ixvinix.Tests.Infrastructure;
using Ixvinix.Windows.ViewModels;
using IxvinixApi;

namespace Ixvinix.Tests.Jobs;

/// <summary>Account and sign-in: signing in and out, and the business kept on this computer.</summary>
[Collection(JobTests.Name)]
public sealed class AccountJobTests
{
    /// <summary>
    /// One address serves registration, sign-in and the lookup of verification and two-factor codes
    /// on the server.
    /// </summary>
    private const string Email = "asha@duka.example";

    [Fact]
    public async Task Signing_in_with_email_and_password_replaces_a_local_business_the_account_does_not_own_once_confirmed()
    {
        // await using disposes the till when the test ends, whether it passes or fails.
        await using var till = await Till.StartAsync();
        // The account is registered from a separate host on the till's API, and that host is
        // disposed before the till's window does anything.
        using (var office = new InfrastructureHost(till.Api.BaseAddress))
        {
            await Online.RegisterAsync(office, till.Api, Email);
        }

        var window = new Window(till);
        // This company belongs only to this till, so the registered account does not own its shop.
        await window.CreateBusinessAsync("Duka Jipya");

        Assert.True(await window.SignInAsync(Email, Online.Password));

        Assert.Equal("Kariakoo", window.Shell.ShopName);
        // Zero rows means EnterWhenSignedInAsync did not find the local shop among the session's
        // shops and wiped the business.
        Assert.Equal(0L, till.Scalar("SELECT COUNT(*) FROM companies WHERE name = 'Duka Jipya';"));
        Assert.False(await till.Get<ILocalBusiness>().IsLocalOnlyAsync());
        // A token saved on sign-in lets a later start find the session.
        Assert.NotNull(await till.Get<ITokenStore>().ReadAsync());
    }

    [Fact]
    public async Task Google_sign_in_enters_the_shop_of_the_account_that_uses_the_address_refuses_another_and_is_hidden_without_a_client_id()
    {
        // A till started without Google settings turns the Google option off, and running its
        // command only sets the error message.
        await using (var plain = await Till.StartAsync())
        {
            var login = plain.Get<LoginViewModel>();
            Assert.False(login.CanUseGoogle);
            await login.SignInWithGoogleCommand.ExecuteAsync(null);
            Assert.Equal("Google sign-in is not set up on this computer.", login.ErrorMessage);
        }

        // The till's Google settings point at the stand-in for Google's sign-in service.
        await using var api = await StandIn.StartAsync();
        var settings = new Dictionary<string, string?>
        {
            ["IXVINIX_Google__ClientId"] = "ixvinix-desktop.apps.googleusercontent.com",
            ["IXVINIX_Google__AuthorizationEndpoint"] = new Uri(api.BaseAddress, "/google/authorize").ToString(),
            ["IXVINIX_Google__TokenEndpoint"] = new Uri(api.BaseAddress, "/google/token").ToString(),
        };
        // Declared outside the try so the till outlives the finally that removes the variables.
        Till till;
        try
        {
            foreach (var (name, value) in settings) Environment.SetEnvironmentVariable(name, value);
            // The variables exist only while the till starts, so it must pick them up then.
            till = await Till.StartAsync(api);
        }
        finally
        {
            // Setting a variable to null deletes it, and this runs even if StartAsync throws, so
            // no other test in the process sees the settings.
            foreach (var name in settings.Keys) Environment.SetEnvironmentVariable(name, null);
        }

        // await using on an existing variable disposes it at the end of the block.
        await using (till)
        using (var office = new InfrastructureHost(api.BaseAddress))
        {
            await Online.RegisterAsync(office, api, Email);

            // The system browser: this machine has none, so one that only follows the link it is given.
            var browser = Path.Combine(till.Folder, "xdg-open");
            File.WriteAllText(browser, "#!/bin/sh\nexec curl -sL -o /dev/null \"$1\"\n");
            // The owner needs execute permission for the script to be run as a command.
            File.SetUnixFileMode(browser, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            var path = Environment.GetEnvironmentVariable("PATH");
            // With the till's folder first in PATH, this script is found before any other
            // xdg-open, and the old PATH is restored in finally.
            Environment.SetEnvironmentVariable("PATH", $"{till.Folder}:{path}");
            try
            {
                var window = new Window(till);
                Assert.True(window.Login.CanUseGoogle);

                // Google answers with an address that no account uses, so sign-in is refused and
                // no session starts.
                api.State.ChooseGoogleAccount("juma@duka.example", "Juma");
                Assert.False(await window.SignInWithGoogleAsync());
                Assert.Contains("no Ixvinix account uses this Google address", window.Login.ErrorMessage);
                Assert.False(window.Session.Current.IsSignedIn);

                api.State.ChooseGoogleAccount(Email, "Asha Mushi");
                // The login error is used as the assertion message, so a failure shows why sign-in
                // was refused.
                Assert.True(await window.SignInWithGoogleAsync(), window.Login.ErrorMessage);
                Assert.Equal(Email, window.Session.Current.Email);
                Assert.Equal("Kariakoo", window.Shell.ShopName);
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }

    [Fact]
    public async Task Signing_out_sends_what_waits_then_clears_this_computer_and_ends_the_session_on_the_server()
    {
        await using var till = await Till.StartAsync();
        var window = new Window(till);
        // paid: true gives the account a plan before verification, and the sign-out replay below
        // syncs only when the shell's session can sync.
        await window.SignUpAsync(paid: true);
        // A second device signed in as the same account shows afterwards which sessions remain on
        // the server.
        using var phone = new InfrastructureHost(till.Api.BaseAddress);
        Assert.True((await phone.Get<ISessionService>().SignInAsync(Email, Online.Password)).Succeeded);
        // The product is saved after sign-up, so it is still waiting to be sent when sign-out
        // begins.
        var soap = await ProductAsync(till, window.Shell.ShopUuid!);

        await window.SignOutAsync();

        // The server record shows that SignOutAsync synced before it wiped, and the empty products
        // table shows that the wipe ran.
        Assert.NotNull(till.Api.State.Record("Products", soap));
        Assert.Equal(0L, till.Scalar("SELECT COUNT(*) FROM products;"));
        Assert.Equal("Not signed in", window.Shell.CashierName);
        Assert.Null(await till.Get<ITokenStore>().ReadAsync());
        // Only the phone's session remains, so the till's session was ended on the server and not
        // just forgotten locally.
        Assert.True(Assert.Single((await phone.Get<IDeviceSessions>().ListAsync()).Sessions).IsCurrent);
    }

    [Fact]
    public async Task A_lost_session_keeps_the_till_working_and_signing_in_again_sends_what_waited()
    {
        await using var till = await Till.StartAsync();
        var window = new Window(till);
        await window.SignUpAsync(paid: true);
        using (var office = new InfrastructureHost(till.Api.BaseAddress))
        {
            Assert.True((await office.Get<ISessionService>().SignInAsync(Email, Online.Password)).Succeeded);
            // Revoking every other session from the office ends the till's session on the server
            // without telling the till.
            await office.Get<IDeviceSessions>().RevokeOthersAsync();
        }

        // The next sync is refused and the till learns the session is gone (the window's banner
        // reads SessionHealth); the cashier keeps working, and what is saved waits here.
        await window.Shell.SyncCommand.ExecuteAsync(null);
        var health = till.Get<SessionHealth>();
        // The till still counts itself signed in while SessionHealth reports the loss, which is
        // what keeps the till usable.
        Assert.True(health.IsLost && till.Get<ISessionService>().Current.IsSignedIn);
        // Saved after the session was lost, so it can only wait here, and PendingCount must then
        // be above zero.
        var soap = await ProductAsync(till, window.Shell.ShopUuid!);
        await window.Shell.RefreshPendingAsync();
        Assert.NotEqual(0, window.Shell.PendingCount);

        // OnSignInAgainClick fills the email from the session; signing in again restores the
        // health, and ReflectSessionHealth then runs the sync the sign-in was for.
        Assert.True(await window.SignInAsync(window.Shell.Session.Email!, Online.Password));
        // The lost flag clears on sign-in. Here the sync is run by hand, and it must send the
        // waiting product and leave nothing pending.
        Assert.False(health.IsLost);
        await window.Shell.SyncCommand.ExecuteAsync(null);

        Assert.NotNull(till.Api.State.Record("Products", soap));
        Assert.Equal(0, window.Shell.PendingCount);
    }

    [Fact]
    public async Task A_business_registered_on_this_computer_only_opens_the_till_with_its_shop_and_default_records()
    {
        await using var till = await Till.StartAsync();
        var window = new Window(till);

        await window.CreateBusinessAsync("Duka la Asha");

        Assert.True(window.Welcome.HasLocalBusiness);
        // With no account yet, the cashier line shows the owner as having none.
        Assert.Equal(("Kariakoo", "Owner · no account yet"), (window.Shell.ShopName, window.Shell.CashierName));
        var methods = till.Get<PaymentMethodsViewModel>();
        // The page is given the shop by hand before it loads, as the window hands each screen its
        // shop.
        methods.ShopUuid = window.Shell.ShopUuid;
        await methods.LoadAsync();
        // Order sorts the names, so the check does not depend on the order the rows come back in.
        Assert.Equal(["Card", "Cash", "Mobile Money"], methods.Rows.Select(row => row.Name).Order());
        // Exactly one walk-in customer is among the default records a new business gets.
        Assert.Equal(1L, till.Scalar("SELECT COUNT(*) FROM customers WHERE name = 'Walk-in Customer';"));
    }

    [Fact]
    public async Task An_online_account_is_registered_verified_with_a_resent_code_and_signed_in_with_this_business()
    {
        await using var till = await Till.StartAsync();
        var window = new Window(till);
        var local = await window.CreateBusinessAsync("Duka la Asha");
        await window.RegisterAsync();
        // Registering moves the welcome to the Verify step and does not sign in yet.
        Assert.Equal(WelcomeStep.Verify, window.Welcome.Step);

        // Resending must report something in InfoMessage, and the code read next is whatever the
        // server holds for the email after the resend.
        await window.Welcome.ResendCommand.ExecuteAsync(null);
        Assert.NotNull(window.Welcome.InfoMessage);
        await window.VerifyAsync(till.Api.State.VerificationCode(Email)!);

        var session = till.Get<ISessionService>().Current;
        Assert.True(session.IsSignedIn);
        // The account owns only the shop made locally, so EnterWhenSignedInAsync marked it linked
        // and did not wipe it.
        Assert.Equal([local.ShopUuid], session.Shops.Select(shop => shop.Uuid));
        Assert.Equal(local.ShopUuid, window.Shell.ShopUuid);
        Assert.False(await till.Get<ILocalBusiness>().IsLocalOnlyAsync());
    }

    [Fact]
    public async Task Deleting_the_business_kept_only_on_this_computer_empties_it_and_returns_to_the_welcome()
    {
        await using var till = await Till.StartAsync();
        var window = new Window(till);
        await window.CreateBusinessAsync("Duka la Asha");
        // Adding a product shows that the wipe empties products too, not only the company.
        await ProductAsync(till, window.Shell.ShopUuid!);

        // Replays the window's ForgetLocalBusinessAsync handler, which wipes the business and then
        // runs the shared sign-out steps.
        await window.ForgetLocalBusinessAsync();

        Assert.False(window.Welcome.HasLocalBusiness);
        Assert.Null(await till.Get<ILocalBusiness>().CurrentAsync());
        // Each of these tables, defaults and product included, must be empty after the wipe.
        foreach (var table in new[] { "companies", "shops", "products", "payment_methods", "taxes", "customers", "suppliers" })
        {
            Assert.Equal(0L, till.Scalar($"SELECT COUNT(*) FROM {table};"));
        }
    }

    /// <summary>
    /// Saves one product to the given shop through IProductWriter and returns its uuid. A failed
    /// save stops the test and shows the writer's error.
    /// </summary>
    private static async Task<string> ProductAsync(Till till, string shop)
    {
        var saved = await till.Get<IProductWriter>().SaveAsync(
            new ProductDraft { Name = "Sabuni", BuyingPrice = 800, RetailPrice = 1000, Stock = 10 }, shop);
        Assert.True(saved.Succeeded, saved.Error);
        return saved.Uuid!;
    }

    /// <summary>
    /// The view models the window holds for one till, and the window's own handlers for these jobs
    /// (MainWindow.SignIn: OnSignedIn, OnAccountReady, FinishSignOutAsync; MainWindow.EnterShell: EnterShellAsync;
    /// MainWindow.SignOut: SignOutAsync, ForgetLocalBusinessAsync). The window cannot be created here,
    /// so each handler is replayed: the same calls in the same order, its dialogs answered yes.
    /// </summary>
    internal sealed class Window
    {
        private readonly Access _access = new();
        /// <summary>
        /// _signedIn, _created and _account are set only by the events subscribed in the
        /// constructor. They tell each replayed step whether its command succeeded, and only
        /// _signedIn is reset before use.
        /// </summary>
        private bool _signedIn;
        private bool _created;
        /// <summary>
        /// Holds the email and password that AccountReady passed, so that VerifyAsync can sign in
        /// with them.
        /// </summary>
        private (string Email, string Password)? _account;

        public Window(Till till)
        {
            Till = till;
            Shell = till.Get<ShellViewModel>();
            Login = till.Get<LoginViewModel>();
            Welcome = till.Get<WelcomeViewModel>();
            Session = till.Get<ISessionService>();
            Business = till.Get<ILocalBusiness>();
            Login.SignedIn += (_, _) => _signedIn = true;
            Welcome.BusinessCreated += (_, _) => _created = true;
            Welcome.AccountReady += (_, account) => _account = account;
        }

        public Till Till { get; }

        public ShellViewModel Shell { get; }

        public LoginViewModel Login { get; }

        public WelcomeViewModel Welcome { get; }

        public ISessionService Session { get; }

        public ILocalBusiness Business { get; }

        /// <summary>The welcome's business and shop steps, then BusinessCreated.</summary>
        public async Task<LocalCompanyShop> CreateBusinessAsync(string company)
        {
            // Go takes the step's name as a string, and nameof keeps it tied to the enum member.
            Welcome.Go(nameof(WelcomeStep.Business));
            Welcome.CompanyName = company;
            // NextToShopCommand is run with Execute and is not awaited before the shop fields are
            // filled in.
            Welcome.NextToShopCommand.Execute(null);
            Welcome.ShopName = "Kariakoo";
            Welcome.Location = "Dar es Salaam";
            await Welcome.CreateBusinessCommand.ExecuteAsync(null);
            // If _created is false, BusinessCreated never fired, and the welcome's error message
            // becomes the failure text.
            Assert.True(_created, Welcome.ErrorMessage);
            Welcome.Clear();
            // No one is signed in yet, so the shell is entered as the local owner.
            await EnterShellAsync(SessionState.LocalOwner);
            // The null-forgiving operator relies on the business just created being the current
            // one.
            return (await Business.CurrentAsync())!;
        }

        /// <summary>The welcome's account step for the business on this till.</summary>
        public async Task RegisterAsync()
        {
            Welcome.Go(nameof(WelcomeStep.Account));
            Welcome.OwnerName = "Asha Mushi";
            Welcome.Email = Email;
            Welcome.OwnerPhone = "0712000000";
            // Both password boxes get the same value, so the confirmation matches.
            Welcome.Password = Welcome.ConfirmPassword = Online.Password;
            await Welcome.RegisterCommand.ExecuteAsync(null);
            // No error message means the registration was accepted.
            Assert.Null(Welcome.ErrorMessage);
        }

        /// <summary>The code entered, then OnAccountReady: the sign-in command with what was typed.</summary>
        public async Task VerifyAsync(string code)
        {
            Welcome.Code = code;
            await Welcome.VerifyCommand.ExecuteAsync(null);
            // If AccountReady never fired, the sign-in below would have no credentials to use.
            Assert.True(_account is not null, Welcome.ErrorMessage);
            Welcome.Clear();
            Assert.True(await SignInAsync(_account.Value.Email, _account.Value.Password));
        }

        /// <summary>A business made here, taken online and signed in; a paid plan given first when asked.</summary>
        public async Task SignUpAsync(bool paid = false)
        {
            await CreateBusinessAsync("Duka la Asha");
            await RegisterAsync();
            // The plan is given on the server before VerifyAsync, which is where the sign-in
            // happens.
            if (paid)
            {
                Till.Api.State.GivePlan(Email, "Premium", Online.Premium);
            }

            await VerifyAsync(Till.Api.State.VerificationCode(Email)!);
        }

        /// <summary>The sign-in form's command, then OnSignedIn when it signed in.</summary>
        public async Task<bool> SignInAsync(string email, string password)
        {
            Login.Email = email;
            Login.Password = password;
            return await EnterWhenSignedInAsync(Login.SignInCommand);
        }

        /// <summary>The Google button's command, then OnSignedIn when it signed in.</summary>
        public Task<bool> SignInWithGoogleAsync() => EnterWhenSignedInAsync(Login.SignInWithGoogleCommand);

        /// <summary>
        /// Runs a sign-in command and returns false, changing nothing, unless SignedIn fired. On
        /// success it checks a business kept only on this till against the session's shops. If the
        /// account owns the shop, the business is marked linked, and otherwise it is wiped. Then
        /// the password box is emptied and the shell is entered.
        /// </summary>
        private async Task<bool> EnterWhenSignedInAsync(IAsyncRelayCommand command)
        {
            // Reset first, so a SignedIn from an earlier call cannot count for this one.
            _signedIn = false;
            await command.ExecuteAsync(null);
            if (!_signedIn)
            {
                return false;
            }

            // The session is read once and used for both the shop check and entering the shell.
            var session = Session.Current;
            LocalCompanyShop? local = null;
            // Only a local-only business is checked, and one already linked is left alone.
            if (await Business.IsLocalOnlyAsync(default))
            {
                local = await Business.CurrentAsync(default);
            }

            if (local is not null)
            {
                // The local shop's uuid must be among session.Shops. In the first sign-in test the
                // account's shop has a different uuid, so the local business is wiped.
                if (session.Shops.Any(shop => shop.Uuid == local.ShopUuid))
                {
                    await Business.MarkLinkedAsync(default);
                }
                else
                {
                    await Business.WipeAsync(default);
                }
            }

            // The typed password is cleared once it has been used.
            Login.Password = string.Empty;
            await EnterShellAsync(session);
            return true;
        }

        /// <summary>What EnterShellAsync settles before it hands the shop to each screen.</summary>
        public async Task EnterShellAsync(SessionState session)
        {
            // The shell adopts the session before it adds local shops. It loads the account's
            // shops only when no shop has been chosen by then.
            Shell.Adopt(session);
            await Shell.IncludeLocalShopsAsync();
            _access.Session = session;
            if (Shell.ShopUuid is null)
            {
                await Shell.LoadShopsAsync(CancellationToken.None);
            }
        }

        /// <summary>SignOutAsync for a signed-in business, both questions answered "Sign out".</summary>
        public async Task SignOutAsync()
        {
            // Waiting changes are sent only when the session can sync.
            if (Shell.Session.CanSync)
            {
                await Shell.SyncCommand.ExecuteAsync(null);
            }

            await Shell.RefreshPendingAsync();
            // Nothing may still be waiting when the wipe runs, since the wipe empties the local
            // tables.
            Assert.Equal(0, Shell.PendingCount);
            await Business.WipeAsync();
            await FinishSignOutAsync();
        }

        /// <summary>ForgetLocalBusinessAsync, "Delete the business" then "Delete".</summary>
        public async Task ForgetLocalBusinessAsync()
        {
            // This path is only for a business with no account.
            Assert.True(Shell.Session.IsLocal);
            await Business.WipeAsync();
            await FinishSignOutAsync();
        }

        /// <summary>
        /// Shared end of both sign-out paths: the session is ended on the server, the shell gets
        /// the signed-out state, the password box is emptied, and the welcome is refreshed to show
        /// whether a local business remains.
        /// </summary>
        private async Task FinishSignOutAsync()
        {
            await Session.SignOutAsync(CancellationToken.None);
            // Current is read after SignOutAsync, so the shell gets the state that follows
            // sign-out.
            Shell.Adopt(Session.Current);
            Login.Password = string.Empty;
            await Welcome.RefreshAsync();
        }
    }
}
