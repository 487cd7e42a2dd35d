using System;
using System.Collections.Generic;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Debts;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.ViewModels;
using Windows.ApplicationModel.DataTransfer;
using Windows.Graphics;
using Windows.Storage;
using Windows.Storage.Streams;
using WinRT.Interop;
using Loc = Ixvinix.Windows.Localization;

namespace Ixvinix.Windows;

/// <summary>
/// The shell: navigation plus the one thing every screen depends on — showing an operation's
/// outcome as a toast, because a button that does nothing visible looks broken.
/// </summary>
public sealed partial class MainWindow : Window
{
    /// <summary>
    /// Records a customer's return, after a confirm that spells out who, how many items, the
    /// refund and the reason.
    /// </summary>
    private async void OnSaveReturnClick(object sender, RoutedEventArgs e)
    {
        // Ignoring clicks while a save is running stops a double click from recording the same
        // return twice.
        if (Returns.IsBusy) return;

        // Say clearly what money is being handed back — with no refund typed, the lines' total is
        // what goes back.
        if (Returns.Lines.Count > 0)
        {
            // A typed refund is what is recorded, a typed "0" too; only a blank box falls back
            // to the lines' total, as the view model takes it.
            decimal refund = string.IsNullOrWhiteSpace(Returns.RefundText) ? Returns.LinesTotal : Amount(Returns.RefundText);

            string body = Lines(
                Loc.Strings.T("Customer: {0}", Returns.SelectedCustomer?.Name ?? "Walk-in Customer"),
                Items(Returns.Lines.Count),
                Loc.Strings.T("Refund: {0} ({1})", Format.Money(refund), Returns.SelectedPaymentMethod ?? "—"),
                Reason(Returns.SelectedReason, Returns.OtherReasonText));

            if (!await ConfirmAsync(Loc.Strings.T("Record this return?"), body, Loc.Strings.T("Record return")))
                return;
        }

        await Returns.SaveReturnCommand.ExecuteAsync(null);
    }

    /// <summary>
    /// Sends goods back to a supplier, after a confirm that says the goods leave stock.
    /// </summary>
    private async void OnSavePurchaseReturnClick(object sender, RoutedEventArgs e)
    {
        if (PurchaseReturns.IsBusy) return;

        // Spell out what goes out and what comes back, so a return can't be saved against the
        // wrong supplier — and say plainly the goods leave stock.
        if (PurchaseReturns.Lines.Count > 0)
        {
            // The same fallback as for customer returns: only a blank box means the lines' total.
            decimal refund = string.IsNullOrWhiteSpace(PurchaseReturns.RefundText) ? PurchaseReturns.LinesTotal : Amount(PurchaseReturns.RefundText);

            string body = Lines(
                Loc.Strings.T("Supplier: {0}", PurchaseReturns.SelectedSupplier?.Name ?? Loc.Strings.T("No supplier")),
                Items(PurchaseReturns.Lines.Count),
                Loc.Strings.T("Refund: {0} ({1})", Format.Money(refund), PurchaseReturns.SelectedPaymentMethod ?? "—"),
                Reason(PurchaseReturns.SelectedReason, PurchaseReturns.OtherReasonText),
                Loc.Strings.T("The goods leave stock."));

            if (!await ConfirmAsync(Loc.Strings.T("Send these goods back?"), body, PurchaseReturns.SaveText))
                return;
        }

        await PurchaseReturns.SaveReturnCommand.ExecuteAsync(null);
    }

    /// <summary>
    /// Takes a payment against a customer's debt, or records one made to a supplier, after a
    /// confirm showing who, how much and how it was paid.
    /// </summary>
    private async void OnTakeDebtPaymentClick(object sender, RoutedEventArgs e)
    {
        if (Debts.IsBusy) return;

        // A cashier notices they typed 500,000 instead of 50,000 — and can still stop.
        if (Debts.SelectedDebtor is { } debtor && Amount(Debts.AmountText) > 0)
        {
            string body = Lines(
                Debts.IsSupplierView
                    ? Loc.Strings.T("Supplier: {0}", debtor.Name)
                    : Loc.Strings.T("Customer: {0}", debtor.Name),
                Loc.Strings.T("Amount: {0}", Format.Money(Amount(Debts.AmountText))),
                Loc.Strings.T("Paid with: {0}", Debts.SelectedPaymentMethod?.Name ?? "—"));

            string title = Debts.IsSupplierView
                ? Loc.Strings.T("Record this payment to the supplier?")
                : Loc.Strings.T("Take this payment?");

            if (!await ConfirmAsync(title, body, Debts.PaymentButton))
                return;
        }

        await Debts.TakePaymentCommand.ExecuteAsync(null);
    }

    /// <summary>
    /// The reason line for a return's confirmation: the reason that is saved.
    /// </summary>
    private static string? Reason(string? chosen, string other)
    {
        // The typed text, trimmed, is the reason only when "Something else…" is chosen, as the
        // view models save it. If the reason is blank, no reason line is shown.
        string? reason = chosen == ReturnsViewModel.OtherReason ? other.Trim() : chosen;
        return string.IsNullOrWhiteSpace(reason)
            ? null
            : Loc.Strings.T("Reason: {0}", Loc.Strings.T(reason));
    }

    /// <summary>The debts screen's state.</summary>
    public DebtsViewModel Debts { get; private set; } = null!;

    /// <summary>
    /// Paying a debt changes the shift's and the dashboard's figures — the shell refreshes both
    /// directly.
    /// </summary>
    private void AttachDebtsScreen(DebtsViewModel debts)
    {
        Debts = debts;
        Debts.Changed += OnDebtsChanged;
    }

    private async void OnDebtsChanged(object? sender, EventArgs e)
    {
        // Each refresh is awaited in turn, so one finishes before the next starts.
        await Shift.LoadAsync();
        await Dashboard.LoadAsync();
        await Shell.RefreshPendingAsync();
    }

    /// <summary>One label-and-amount row; the amount sits on the right, bold when asked.</summary>
    private static Grid Line(string label, decimal amount, bool bold)
    {
        // The star column takes the remaining width for the label, and the auto column sizes to
        // the amount, which keeps amounts right-aligned.
        Grid row = new() { ColumnSpacing = 12 };
        row.ColumnDefinitions.Add(new() { Width = new GridLength(1, GridUnitType.Star) });
        row.ColumnDefinitions.Add(new() { Width = GridLength.Auto });

        TextBlock value = new() { Text = Format.Currency(amount) };
        if (bold) value.FontWeight = Microsoft.UI.Text.FontWeights.SemiBold;
        Grid.SetColumn(value, 1);

        row.Children.Add(new TextBlock { Text = label });
        row.Children.Add(value);
        return row;
    }

    /// <summary>
    /// The chosen customer's statement over a period picked above it: the balances, then each sale
    /// and payment with the balance after it.
    /// </summary>
    private async void OnStatementClick(object sender, RoutedEventArgs e)
    {
        var period = new ComboBox { Header = Loc.Strings.T("Period"), ItemsSource = DebtsViewModel.StatementPeriods, SelectedIndex = 0 };
        var body = new StackPanel { Spacing = 4 };

        async Task ReloadAsync()
        {
            CustomerStatement? statement = await Debts.StatementAsync((string)period.SelectedItem);
            // The old lines are cleared before the null check so a failed load leaves an empty
            // body rather than a stale statement.
            body.Children.Clear();
            if (statement == null)
            {
                return;
            }

            body.Children.Add(Line("Opening balance", statement.Opening, false));
            body.Children.Add(Line("Charged", statement.Charged, false));
            body.Children.Add(Line("Paid", statement.Paid, false));
            // Only the closing balance line is flagged true, to set it apart from the three lines
            // above it.
            body.Children.Add(Line("Balance owed", statement.Closing, true));
            StackPanel rows = new StackPanel
            {
                Spacing = 2,
                Margin = new Thickness(0, 8, 0, 0)
            };
            foreach (StatementRow row in statement.Rows)
            {
                // Payments show as a minus of Paid and everything else as a plus of Charged, each
                // followed by the running balance after that row.
                string text = row.IsPayment
                    ? $"{Format.DayAndTime(row.At)} · Payment · {row.Reference}  −{Format.Money(row.Paid)}"
                    : $"{Format.DayAndTime(row.At)} · {row.Reference}  +{Format.Money(row.Charged)}";
                rows.Children.Add(new TextBlock
                {
                    FontSize = 12,
                    TextWrapping = TextWrapping.Wrap,
                    Text = text + "  →  " + Format.Money(row.Balance)
                });
            }

            // An empty period still shows a line, so the list never looks like it failed to load.
            if (statement.Rows.Count == 0)
            {
                rows.Children.Add(new TextBlock
                {
                    FontSize = 12,
                    Text = "Nothing moved on this account in the period."
                });
            }

            // The rows scroll within 280 pixels so a long period does not push the dialog past the
            // window.
            body.Children.Add(new ScrollViewer
            {
                MaxHeight = 280,
                Content = rows
            });
        }

        // The statement is reloaded on every period selection change.
        period.SelectionChanged += async (_, _) => await ReloadAsync();
        await ReloadAsync();
        await new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = Debts.SelectedDebtor?.Name,
            Content = new StackPanel { Spacing = 12, MinWidth = 380, Children = { period, body } },
            CloseButtonText = Loc.Strings.T("Close"),
            DefaultButton = ContentDialogButton.Close,
        }.ShowAsync();
    }

    /// <summary>
    /// A WhatsApp deep link wants a number with the country code and nothing else. Cashiers type
    /// numbers every which way, so only the digits are kept. Returns null for anything too short
    /// to be a phone number, so the caller can stop rather than hand WhatsApp a handle it can't open.
    /// </summary>
    internal static string? WhatsAppNumber(string phone)
    {
        // Only digits survive, so "+255 712-345 678" and "0712 345 678" reduce to the same kind of
        // string.
        string digits = new(phone.Where(char.IsDigit).ToArray());

        // The local form leads with a trunk zero that a country code replaces.
        if (digits.StartsWith('0') && digits.Length == 10)
            digits = "255" + digits[1..];

        // Anything under nine digits gives null, so the caller can stop instead of building a
        // link. For example, "12345" → null.
        return digits.Length < 9 ? null : digits;
    }

    /// <summary>The account's devices.</summary>
    public DevicesViewModel Devices { get; private set; } = null!;

    private void AttachDevices(DevicesViewModel devices) => Devices = devices;

    private async void OnRefreshAccountClick(object sender, RoutedEventArgs e)
    {
        await Account.LoadAsync();

        // Only a signed-in account has devices to show.
        if (Account.HasAccount) await Devices.LoadAsync();
    }

    /// <summary>Signs one device out, after a confirm — it takes effect on that device's next connection.</summary>
    private async void OnSignOutDeviceClick(object sender, RoutedEventArgs e)
    {
        // This handler needs the clicked row's device, taken from the button's data context. Any
        // other sender is ignored.
        if (sender is not FrameworkElement { DataContext: DeviceRow row }) return;

        if (!await ConfirmAsync(
            Loc.Strings.T("Sign out {0}?", row.Name),
            Loc.Strings.T("{0} will be signed out on its next connection. Sales already saved on it stay there and sync once someone signs in again.", row.Name),
            Loc.Strings.T("Sign out")))
        {
            return;
        }

        Toasts.Show(
            await Devices.SignOutAsync(row),
            Microsoft.UI.Xaml.Controls.InfoBarSeverity.Success);
    }

    /// <summary>Signs every device but this one out in one go.</summary>
    private async void OnSignOutOtherDevicesClick(object sender, RoutedEventArgs e)
    {
        if (!await ConfirmAsync(
            Loc.Strings.T("Sign out all other devices?"),
            Loc.Strings.T("Every device but this computer will be signed out on its next connection. Sales already saved on them stay there and sync once someone signs in again."),
            Loc.Strings.T("Sign out all other devices")))
        {
            return;
        }

        Toasts.Show(
            await Devices.SignOutOthersAsync(),
            Microsoft.UI.Xaml.Controls.InfoBarSeverity.Success);
    }

    /// <summary>The categories the expense form's list is drawn from.</summary>
    public ExpenseCategoriesViewModel ExpenseCategories { get; private set; } = null!;

    private void AttachExpenseCategoriesScreen(ExpenseCategoriesViewModel categories) => ExpenseCategories = categories;

    /// <summary>Everything the expenses screen state touches.</summary>
    public ExpensesViewModel Expenses { get; private set; } = null!;

    private void AttachExpensesScreen(ExpensesViewModel expenses)
    {
        Expenses = expenses;

        // An expense changes the dashboard's and the shift's figures, so both are refreshed.
        Expenses.Changed += OnExpensesChanged;
    }

    private async void OnExpensesChanged(object? sender, EventArgs e)
    {
        await Dashboard.LoadAsync();
        await Shift.LoadAsync();
        await Shell.RefreshPendingAsync();
    }

    /// <summary>Opening a row's form is how you edit it — no separate edit button to find.</summary>
    private void OnExpenseRowClick(object sender, ItemClickEventArgs e)
    {
        // Clicking a row opens the edit form only with the update permission. Without it, the
        // click does nothing.
        if (Access.Can("UPDATE_EXPENSES"))
            Expenses.BeginEdit(e.ClickedItem as ExpenseRow);
    }

    /// <summary>The list's explicit pencil — the same as clicking the row.</summary>
    private void OnExpenseEditClick(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: ExpenseRow row })
            Expenses.BeginEdit(row);
    }

    /// <summary>Takes an expense off for good, after a confirm — and, if it was cash, back into the shift's expected cash.</summary>
    private async void OnExpenseDeleteClick(object sender, RoutedEventArgs e)
    {
        if (sender is not FrameworkElement { DataContext: ExpenseRow row }) return;

        // Only a cash expense adds the clause about the shift's expected cash, matching what
        // deleting it changes.
        string effect = row.Expense.IsCash
            ? " and back into the shift's expected cash"
            : string.Empty;

        if (!await ConfirmAsync(Loc.Strings.T("Delete {0}?", row.Name),
            $"{row.Amount} comes off the period's expenses{effect}.", "Delete"))
        {
            return;
        }

        // The delete runs only after the confirm above returns true; cancelling leaves the expense
        // untouched.
        await Expenses.DeleteAsync(row);
    }

    /// <summary>Everything the inventory screen state touches.</summary>
    public InventoryViewModel Inventory { get; private set; } = null!;

    private void AttachInventoryScreen(InventoryViewModel inventory)
    {
        Inventory = inventory;
        Inventory.Changed += OnStockRecounted;
    }

    /// <summary>
    /// A recount changes that stock's qty on hand — the catalogue and the dashboard both show
    /// it, so both are refreshed.
    /// </summary>
    private async void OnStockRecounted(object? sender, EventArgs e)
    {
        await Catalogue.LoadAsync();
        await Dashboard.LoadAsync();
        await Shell.RefreshPendingAsync();
    }

    /// <summary>Clicking a stock row counts that product — the quickest way through a shelf.</summary>
    private void OnInventoryRowClick(object sender, ItemClickEventArgs e)
    {
        // Without the stock-adjustment permission, clicking a row starts no recount.
        if (Access.Can("CREATE_STOCKADJUSTMENTS"))
            Inventory.BeginRecount(e.ClickedItem as ProductSummary);
    }

    /// <summary>The row's count button — the same as clicking the row.</summary>
    private void OnRecountClick(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: ProductSummary product })
            Inventory.BeginRecount(product);
    }

    /// <summary>The stock movements of the product.</summary>
    private async void OnProductHistoryClick(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: ProductSummary product })
            await Inventory.ShowHistoryForAsync(product);
    }

    /// <summary>Everything the loyalty screen state touches.</summary>
    public LoyaltyViewModel Loyalty { get; private set; } = null!;

    private void AttachLoyaltyScreen(LoyaltyViewModel loyalty) => Loyalty = loyalty;

    /// <summary>The in-app inbox.</summary>
    public NotificationsViewModel Notifications { get; private set; } = null!;

    private void AttachNotificationsScreen(NotificationsViewModel notifications)
    {
        Notifications = notifications;

        // The unread count shows on the sidebar's Notifications row.
        Notifications.UnreadChanged += (_, unread) =>
        {
            if (NavItem("Notifications") is { } nav)
            {
                string title = Loc.Strings.T("Notifications");
                nav.Content = unread > 0
                    ? $"{title} ({unread.ToString(System.Globalization.CultureInfo.InvariantCulture)})"
                    : title;
            }
        };
    }

    /// <summary>Opens a message from the inbox.</summary>
    private async void OnNotificationClick(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: NotificationRow row })
            await Notifications.OpenAsync(row);
    }

    /// <summary>
    /// Shows the record an opened message points at (OpenAsync asks for it): its details, items
    /// and payments, or why it could not be read.
    /// </summary>
    private async void OnNotifyNavigate(object? sender, Application.Notifications.Attachment attachment)
    {
        var result = await Notifications.OpenAttachmentAsync(attachment);
        var body = new StackPanel { Spacing = 6, MinWidth = 380 };
        if (result.Value is { } record)
        {
            /// <summary>
            /// Empty or null parts are dropped so the separator never stands alone; a record with
            /// only a shop shows just the shop name.
            /// </summary>
            var meta = string.Join(" · ", new[] { record.Shop, record.CreatedAt }
                .Where(part => part?.Length > 0));
            if (meta.Length > 0)
            {
                body.Children.Add(new TextBlock { FontSize = 12, Opacity = 0.7, Text = meta });
            }
            foreach (var (label, value) in record.Rows)
            {
                body.Children.Add(Across(Say(label), Say(value)));
            }
            if (record.Items.Count > 0)
            {
                body.Children.Add(new TextBlock
                {
                    FontWeight = Microsoft.UI.Text.FontWeights.SemiBold,
                    Margin = new Thickness(0, 8, 0, 0),
                    Text = "Items",
                });
                foreach (var (name, quantity, lineTotal) in record.Items)
                {
                    body.Children.Add(Across(
                        Say($"{quantity.ToString("0.###", System.Globalization.CultureInfo.CurrentCulture)} × {name}"),
                        Say(lineTotal)));
                }
            }
            if (record.Payments.Count > 0)
            {
                body.Children.Add(new TextBlock
                {
                    FontWeight = Microsoft.UI.Text.FontWeights.SemiBold,
                    Margin = new Thickness(0, 8, 0, 0),
                    Text = "Payments",
                });
                foreach (var (to, amount) in record.Payments)
                {
                    body.Children.Add(Across(Say(to), Say(amount)));
                }
            }
        }
        else
        {
            // On failure the body holds only the error text, and the dialog title falls back to
            // the attachment label.
            body.Children.Add(new TextBlock { TextWrapping = TextWrapping.Wrap, Text = result.Error ?? string.Empty });
        }

        await new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = result.Value?.Title ?? attachment.Label,
            Content = new ScrollViewer { MaxHeight = 480, Content = body },
            CloseButtonText = "Close",
        }.ShowAsync();
    }

    private void OnMessageAudienceChanged(object sender, SelectionChangedEventArgs e)
    {
        if (sender is RadioButtons { } radio)
            Notifications.ToEveryone = radio.SelectedIndex != 1;
    }

    private void OnAskAboutSaleClick(object sender, RoutedEventArgs e)
    {
        if (History.Selected is not { } sale) return;
        AskAbout(new Application.Notifications.Attachment(
            "sales", sale.Uuid, sale.SaleName));
    }

    /// <summary>
    /// Asks about the record the row stands for — an expense or a purchase — with that record
    /// attached.
    /// </summary>
    private void OnAskAboutClick(object sender, RoutedEventArgs e)
    {
        // Only expense and purchase rows map to an attachment; any other data context yields null.
        Application.Notifications.Attachment? attachment = sender is FrameworkElement { DataContext: var context }
            ? context switch
            {
                ExpenseRow expense => new Application.Notifications.Attachment(
                    "expenses", expense.Expense.Uuid, expense.Expense.Name),
                PurchaseRow purchase => new Application.Notifications.Attachment(
                    "purchases", purchase.Purchase.Uuid, purchase.Reference),
                _ => null,
            }
            : null;

        AskAbout(attachment);
    }

    /// <summary>Asks about the product the button carries in its tag.</summary>
    private void OnAskAboutProductClick(object sender, RoutedEventArgs e)
    {
        Application.Notifications.Attachment? attachment = sender is FrameworkElement { Tag: ProductSummary product }
            ? new Application.Notifications.Attachment(
                "products", product.Uuid, product.Name)
            : null;

        AskAbout(attachment);
    }

    /// <summary>
    /// Attaches the record to the message being written and opens the Notifications screen.
    /// </summary>
    private void AskAbout(Application.Notifications.Attachment? attachment)
    {
        // A sender without a recognised record carries a null attachment, and clicking it does
        // nothing rather than opening an empty message.
        if (attachment is null) return;

        Notifications.Attach(attachment);
        // Attaching first means the record is already in place when the Notifications screen
        // appears.
        MainNav.SelectedItem = NavItem("Notifications");
    }

    /// <summary>The source of customers' and suppliers' histories.</summary>
    private void AttachPartyHistory(IPartyHistory history) => _partyHistory = history;

    private async System.Threading.Tasks.Task ShowCustomerHistoryAsync(CustomerRow row)
    {
        // Without a shop there is no history to ask for, so nothing opens.
        if (Shell.ShopUuid is not { Length: > 0 } shopUuid) return;
        CustomerRecord customer = row.Customer;

        PartyHistory history = await _partyHistory.CustomerAsync(shopUuid, customer.Uuid, customer.IsWalkIn);

        List<(string, string)> figures = new()
        {
            (Loc.Strings.T("Sales"), customer.SaleCount.ToString("N0", System.Globalization.CultureInfo.CurrentCulture)),
            (Loc.Strings.T("Spent"), Format.Money(customer.TotalSpent)),
            (Loc.Strings.T("Owes"), Format.Money(customer.AmountOwed)),
        };
        // Walk-in customers have no points figure, so that row is left out for them.
        if (!customer.IsWalkIn)
            figures.Add((Loc.Strings.T("Points"),
                customer.LoyaltyPoints.ToString("N0", System.Globalization.CultureInfo.CurrentCulture)));

        await ShowPartyAsync(
            customer.Name,
            new[] { customer.Phone, customer.Email, customer.Address, row.DatesText },
            figures, Loc.Strings.T("Sales"), Loc.Strings.T("Still owed"), history);
    }

    private async System.Threading.Tasks.Task ShowSupplierHistoryAsync(SupplierRow row)
    {
        if (Shell.ShopUuid is not { Length: > 0 } shopUuid) return;
        Application.Purchasing.SupplierRecord supplier = row.Supplier;

        PartyHistory history = await _partyHistory.SupplierAsync(shopUuid, supplier.Uuid);

        await ShowPartyAsync(supplier.Name,
            new[] { supplier.Phone, supplier.Email, supplier.Address, row.DatesText },
            new List<(string, string)>
            {
                (Loc.Strings.T("Purchases"),
                    supplier.PurchaseCount.ToString("N0", System.Globalization.CultureInfo.CurrentCulture)),
                (Loc.Strings.T("Bought"), Format.Money(supplier.TotalBought)),
                (Loc.Strings.T("Owed to them"), Format.Money(supplier.AmountOwed)),
            },
            Loc.Strings.T("Purchases"), Loc.Strings.T("Still to pay"), history);
    }

    private static Grid DocumentTable(IReadOnlyList<PartyDocument> documents, string? outstandingLabel, string amountLabel)
    {
        Grid table = new();
        table.Margin = new Thickness(0, 8, 0, 0);

        // A header row, then the scrolling rows beneath it.
        table.RowDefinitions.Add(new() { Height = GridLength.Auto });
        // The second row holds the ScrollViewer added at the end, placed with Grid.SetRow(scroll,
        // 1).
        table.RowDefinitions.Add(new() { Height = GridLength.Auto });

        // The outstanding column only shows when there is a label for it.
        GridLength[] columns = outstandingLabel is null
            ? [new(1, GridUnitType.Star), new(140), new(110), new(110), new(100)]
            : [new(1, GridUnitType.Star), new(140), new(110), new(110), new(110), new(100)];

        Grid header = Row(columns, header: true, striped: false,
            outstandingLabel is null
                ? [Loc.Strings.T("Number"), Loc.Strings.T("Date"), Loc.Strings.T("Payment"), amountLabel, Loc.Strings.T("Status")]
                : [Loc.Strings.T("Number"), Loc.Strings.T("Date"), Loc.Strings.T("Payment"), amountLabel, outstandingLabel, Loc.Strings.T("Status")]);
        table.Children.Add(header);

        StackPanel rows = new();

        // With no documents, the header is still shown above a single placeholder line, so the
        // table never appears empty without explanation.
        if (documents.Count == 0)
        {
            rows.Children.Add(new TextBlock
            {
                Text = Loc.Strings.T("Nothing recorded yet."),
                Margin = new Thickness(10, 12, 10, 12),
                Foreground = Brush("TextFillColorSecondaryBrush"),
            });
        }

        for (int i = 0; i < documents.Count; i++)
        {
            PartyDocument document = documents[i];
            // Cancelled takes precedence over Unpaid. A cancelled document with money outstanding
            // reads "Cancelled", not "Unpaid".
            string status = document.IsCancelled
                ? Loc.Strings.T("Cancelled")
                : document.Outstanding > 0 ? Loc.Strings.T("Unpaid") : Loc.Strings.T("Completed");

            // The cells must follow the same order and count as the header, otherwise values land
            // under the wrong column.
            string[] cells = outstandingLabel is null
                ?
                [
                    document.Number.Length > 0 ? document.Number : Loc.Strings.T("(no number)"),
                    $"{Format.Date(document.At)} {document.At.ToLocalTime().ToString(
                        "HH:mm", System.Globalization.CultureInfo.CurrentCulture)}",
                    document.PaymentMethod ?? "—",
                    Format.Money(document.Total),
                    status,
                ]
                :
                [
                    document.Number.Length > 0 ? document.Number : Loc.Strings.T("(no number)"),
                    $"{Format.Date(document.At)} {document.At.ToLocalTime().ToString(
                        "HH:mm", System.Globalization.CultureInfo.CurrentCulture)}",
                    document.PaymentMethod ?? "—",
                    Format.Money(document.Total),
                    document.Outstanding > 0 && !document.IsCancelled ? Format.Money(document.Outstanding) : "—",
                    status,
                ];

            Grid row = Row(columns, header: false, striped: i % 2 == 1, cells);
            // Row puts cells left to right, so the last child is the status cell. Only that cell
            // is coloured, and the colour follows the same order of precedence as the status text.
            if (row.Children[row.Children.Count - 1] is TextBlock last)
            {
                // Cancelled is checked first, so a cancelled document is shown in the critical
                // colour even if it still has an amount outstanding.
                last.Foreground = document.IsCancelled
                    ? Brush("SystemFillColorCriticalBrush")
                    : document.Outstanding > 0 ? Brush("SystemFillColorCautionBrush") : Brush("TextFillColorSecondaryBrush");
            }

            rows.Children.Add(row);
        }

        // The cap keeps a long history from pushing the dialog off screen; only the rows scroll,
        // and the header stays in place.
        ScrollViewer scroll = new() { Content = rows, MaxHeight = 320 };
        Grid.SetRow(scroll, 1);
        table.Children.Add(scroll);

        return table;
    }

}
