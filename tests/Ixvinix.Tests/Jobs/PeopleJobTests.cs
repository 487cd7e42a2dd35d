/*
 * Drives the customer, spreadsheet import, team and messaging screens end to end. Each test runs
 * against a till from Till.StartAsync and the fake online API whose state is reached through
 * till.Api.State. Each test builds its shop through the BackOffice helpers or SignedInAsync, then
 * acts through the view models' commands in the order the window would call them. It then checks
 * the view models, the history and supplier services, or a second host. SignedInAsync chains four
 * steps: local business creation, online registration with the code the fake API kept, sign-in,
 * and adoption by the shell.
 */
using Ixvinix.Application.Account;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Purchasing;
using Ixvinix.Application.RecordImports;
using Ixvinix.Application.Sales;
using Ixvinix.Tests.Api;
using Ixvinix.Tests.Infrastructure;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Tests.Jobs;

/// <summary>Customers and the history card, spreadsheet imports, the team and messages to it.</summary>
[Collection(JobTests.Name)]
public sealed class PeopleJobTests
{
    /// <summary>
    /// SignedInAsync registers and signs in with this address, and the fake API keys the
    /// verification code and the paid plan by it.
    /// </summary>
    private const string Email = "asha@duka.example";

    /// <summary>
    /// The local business registered online from the welcome screen with the emailed code, then signed in
    /// as OnAccountReady does; the shell adopts the session as EnterShellAsync does.
    /// </summary>
    private static async Task<SessionState> SignedInAsync(Till till, bool paid = false)
    {
        await BackOffice.OpenShopAsync(till);
        var welcome = till.Get<WelcomeViewModel>();
        (welcome.OwnerName, welcome.Email, welcome.OwnerPhone) = ("Asha Mushi", Email, "0712000000");
        (welcome.Password, welcome.ConfirmPassword) = (Online.Password, Online.Password);
        await welcome.RegisterCommand.ExecuteAsync(null);
        // The fake API keeps the code it would have emailed for this address; the null-forgiving
        // operator assumes RegisterCommand produced one, and VerifyCommand needs it.
        welcome.Code = till.Api.State.VerificationCode(Email)!;
        await welcome.VerifyCommand.ExecuteAsync(null);
        Assert.Null(welcome.ErrorMessage);
        // The plan is granted before sign-in rather than after, and only when the caller asks for
        // it.
        if (paid) till.Api.State.GivePlan(Email, "Premium", Online.Premium);
        var login = till.Get<LoginViewModel>();
        (login.Email, login.Password) = (Email, Online.Password);
        await login.SignInCommand.ExecuteAsync(null);
        var session = till.Get<ISessionService>().Current;
        // Passing login.ErrorMessage as the assertion message shows why sign-in failed if the
        // session comes back signed out.
        Assert.True(session.IsSignedIn, login.ErrorMessage);
        // The shell adopts the session as the window would, and the same session is returned so
        // callers can hand it to their own view models.
        till.Get<ShellViewModel>().Adopt(session);
        return session;
    }

    [Fact]
    public async Task A_customer_is_added_and_corrected_the_history_cards_list_what_was_bought_and_owed_and_the_customer_is_deleted()
    {
        await using var till = await Till.StartAsync();
        // The product gets stock 10 at buying price 4 and retail 6 from BackOffice.ProductAsync,
        // on an open shift with one supplier.
        var (shop, _) = await BackOffice.TradingAsync(till, "Sabuni", stock: 10);
        // Ten delivered at 4 each make 40, and with 10 paid the supplier history card should show
        // 30 outstanding.
        await BackOffice.RecordDeliveryAsync(await BackOffice.PurchasesAsync(till, shop), "Bakhresa", "Sabuni", 10, 4, paid: 10);
        var customers = till.Get<CustomersViewModel>();
        customers.ShopUuid = shop;
        await customers.LoadCommand.ExecuteAsync(null);

        customers.BeginAddCommand.Execute(null);
        (customers.FormName, customers.FormPhone) = ("Juma", "0712000003");
        await customers.SaveCommand.ExecuteAsync(null);
        // Editing starts from the saved row found by name, so the second save updates that
        // customer instead of adding another.
        customers.BeginEditCommand.Execute(customers.Rows.Single(row => row.Name == "Juma"));
        customers.FormAddress = "Mbezi";
        await customers.SaveCommand.ExecuteAsync(null);
        // Five at the retail price of 6 make 30, and with 10 tendered the customer owes 20 on one
        // sale.
        await BackOffice.CreditSaleAsync(till, shop, "Juma", "Sabuni", quantity: 5, tendered: 10);
        // Reloading picks up the sale count and the debt that the sale wrote.
        await customers.LoadCommand.ExecuteAsync(null);

        Assert.Null(customers.FormError);
        var juma = customers.Rows.Single(row => row.Name == "Juma").Customer;
        Assert.Equal(("0712000003", "Mbezi", 1, 20m), (juma.Phone, juma.Address, juma.SaleCount, juma.AmountOwed));
        // ShowCustomerHistoryAsync: the card's documents.
        var card = await till.Get<IPartyHistory>().CustomerAsync(shop, juma.Uuid, juma.IsWalkIn);
        var sale = Assert.Single(card.Documents);
        Assert.Equal((30m, 20m), (sale.Total, sale.Outstanding));
        // ShowSupplierHistoryAsync.
        var bakhresa = (await till.Get<ISuppliers>().ListAsync(shop)).Single(supplier => supplier.Name == "Bakhresa");
        var delivery = Assert.Single((await till.Get<IPartyHistory>().SupplierAsync(shop, bakhresa.Uuid)).Documents);
        Assert.Equal((40m, 30m), (delivery.Total, delivery.Outstanding));

        // DeleteAsync must report success, and the row must leave Rows without a further load.
        Assert.True(await customers.DeleteAsync(customers.Rows.Single(row => row.Name == "Juma")));
        Assert.DoesNotContain(customers.Rows, row => row.Name == "Juma");
    }

    [Fact]
    public async Task Customers_and_expenses_come_in_from_a_spreadsheet_skipping_a_name_already_there_and_making_a_new_category()
    {
        await using var till = await Till.StartAsync();
        var shop = await BackOffice.OpenShopAsync(till);
        await BackOffice.OpenShiftAsync(till, shop);
        // The customer already exists here, so the spreadsheet's lower-case spelling of the same
        // name counts as a duplicate.
        await till.Get<ICustomers>().CreateAsync(shop, new CustomerDraft("Juma", null, null, null));
        var imports = till.Get<RecordImportService>();
        var reader = till.Get<ISpreadsheetReader>();
        // ImportRecordsAsync, with the file chosen and the preview accepted: read, parse, plan (user 0, the
        // local owner), import.
        async Task<(RecordImportPlan, RecordImportResult)> ImportAsync(RecordImportKind kind, string csv)
        {
            var path = Path.Combine(till.Folder, kind + ".csv");
            await File.WriteAllTextAsync(path, csv);
            // The reader's rows are parsed into records of the given kind and planned for user 0,
            // and only then imported. SkippedCount comes from the plan and Imported from the
            // result.
            var plan = await imports.PlanAsync(shop, 0, RecordImportFormat.Parse(kind, reader.Read(path)));
            return (plan, await imports.ImportAsync(shop, plan));
        }

        // One name is new and the other matches the existing customer ignoring case, so 1 row is
        // imported and 1 is skipped.
        var (people, added) = await ImportAsync(RecordImportKind.Customers, "name,phone\r\nNeema,0713000004\r\njuma,0713000005\r\n");
        // The category is not there yet, so importing the single expense also creates 1 category.
        var (costs, spent) = await ImportAsync(RecordImportKind.Expenses, "name,amount,date,category\r\nRent,250000,2026-07-01,Premises\r\n");

        Assert.Equal((1, 1, 1, 1), (added.Imported, people.SkippedCount, spent.Imported, spent.CategoriesCreated));
        var customers = till.Get<CustomersViewModel>();
        customers.ShopUuid = shop;
        await customers.LoadCommand.ExecuteAsync(null);
        Assert.Equal("0713000004", customers.Rows.Single(row => row.Name == "Neema").Customer.Phone);
        // Exactly one match ignoring case proves the skipped row made no second customer.
        Assert.Single(customers.Rows, row => row.Name.Equals("Juma", StringComparison.OrdinalIgnoreCase));
        var expenses = till.Get<ExpensesViewModel>();
        expenses.ShopUuid = shop;
        // The All period lists the expense by its fixed date in the file, whatever today's date
        // is.
        await expenses.SetPeriodCommand.ExecuteAsync(nameof(SalePeriod.All));
        var rent = Assert.Single(expenses.Rows).Expense;
        Assert.Equal((250000m, new DateOnly(2026, 7, 1), "Premises"), (rent.Amount, rent.Date, rent.CategoryName));
    }

    [Fact]
    public async Task A_team_member_is_added_given_a_role_and_permissions_and_once_deactivated_cannot_sign_in()
    {
        await using var till = await Till.StartAsync();
        var session = await SignedInAsync(till);
        var account = till.Get<AccountViewModel>();
        account.Session = session;
        await account.LoadCommand.ExecuteAsync(null);

        // The new member is a cashier limited to the session's first shop. The result's Value
        // carries the temporary password used at the end.
        var added = await account.AddMemberAsync(new NewMember("Baraka", "baraka@duka.example", "0713000006", "cashier", [session.Shops[0].Uuid]));
        Assert.NotNull(added.Value);
        await account.ChangeRoleAsync(account.Members.Single(row => row.Name == "Baraka"), "manager");
        account.SelectedPermissionMember = account.Members.Single(row => row.Name == "Baraka");
        // The first permission not yet checked is taken, so saving has to add it to the member's
        // permission list.
        var grant = account.PermissionGroups.SelectMany(group => group.Choices).First(choice => !choice.IsChecked);
        grant.IsChecked = true;
        await account.SavePermissionsCommand.ExecuteAsync(null);
        // A single toggle is expected to leave the member inactive, as the reload below checks.
        await account.ToggleActiveAsync(account.Members.Single(row => row.Name == "Baraka"));

        await account.LoadCommand.ExecuteAsync(null);
        var baraka = account.Members.Single(row => row.Name == "Baraka").Member;
        Assert.Equal(("manager", false), (baraka.Role, baraka.IsActive));
        Assert.Contains(grant.Permission.Name, baraka.Permissions);
        // A second host on the same fake API stands for another till, so this sign-in goes to the
        // server and not to this till's session.
        using var theirTill = new InfrastructureHost(till.Api.BaseAddress);
        Assert.False((await theirTill.Get<ISessionService>().SignInAsync("baraka@duka.example", added.Value.TemporaryPassword)).Succeeded);
    }

    [Fact]
    public async Task A_message_about_a_product_reaches_the_team_with_the_product_attached()
    {
        await using var till = await Till.StartAsync();
        // The product is saved and the shell synced before any messaging.
        var session = await SignedInAsync(till, paid: true);
        var shell = till.Get<ShellViewModel>();
        var soap = await BackOffice.ProductAsync(till, shell.ShopUuid!, "Sabuni", stock: 10);
        await shell.SyncCommand.ExecuteAsync(null);
        var notifications = till.Get<NotificationsViewModel>();
        notifications.IsSignedIn = session.IsSignedIn;

        // The lookup returns null here but leaves exactly one attach choice for the product, which
        // Attach then takes.
        Assert.Null(await notifications.FindAttachableAsync("Product", "Sabuni"));
        notifications.Attach("Product", notifications.AttachChoices.Single());
        notifications.MessageBody = "How many are left?";
        await notifications.SendCommand.ExecuteAsync(null);

        // With no members added, the send reports exactly one recipient and no error.
        Assert.Equal((null, "Sent to 1 person."), (notifications.MessageError, notifications.StatusMessage));
        var message = Assert.Single(notifications.Rows);
        // The title is built from the attached product's name, and the body is the text as typed.
        Assert.Equal(("Please clarify: Sabuni", "How many are left?"), (message.Title, message.Body));
        // The attachment names the products type and the uuid that ProductAsync returned.
        Assert.Equal(("products", soap), (message.Attachment!.Type, message.Attachment.Uuid));
    }
}
