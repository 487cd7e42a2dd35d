using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Application.Account;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Debts;
using Ixvinix.Windows.ViewModels;

using VirtualKey = global::Windows.System.VirtualKey;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    private sealed class AddMemberForm
    {
        public MainWindow owner;

        public TextBox name;

        public TextBox email;

        public TextBox phone;

        public ComboBox role;

        public List<CheckBox> shops;

        public AddedMember? added;

        public TextBlock error;

        internal CheckBox ShopBox(SessionShop shop)
        {
            CheckBox checkBox = new CheckBox
            {
                Content = shop.Name,
                Tag = shop.Uuid,
                IsChecked = shop.Uuid == owner.Shell.ShopUuid
            };
            return checkBox;
        }

        internal async void AddClick(ContentDialog sender, ContentDialogButtonClickEventArgs args)
        {
            // The deferral holds the dialog open across the await; it is completed in finally so
            // the dialog never hangs if the call throws.
            ContentDialogButtonClickDeferral deferral = args.GetDeferral();
            try
            {
                // The role falls back to "cashier" when nothing is selected, and only ticked shops
                // are sent, by the Uuid kept in each box's Tag.
                AccountResult<AddedMember> result = await owner.Account.AddMemberAsync(new NewMember(
                    name.Text,
                    email.Text,
                    phone.Text,
                    role.SelectedItem as string ?? "cashier",
                    [.. shops.Where(box => box.IsChecked ?? false).Select(box => (string)box.Tag)]));
                added = result.Value;
                error.Text = result.Error ?? string.Empty;
                // The dialog closes only when a member came back; otherwise it stays open with the
                // error shown.
                args.Cancel = added == null;
            }
            finally
            {
                deferral.Complete();
            }
        }
    }

    private sealed class ChangePasswordForm
    {
        public MainWindow owner;

        public PasswordBox current;

        public PasswordBox replacement;

        public PasswordBox again;

        public TextBlock error;

        internal async void ChangeClick(ContentDialog sender, ContentDialogButtonClickEventArgs args)
        {
            ContentDialogButtonClickDeferral deferral = args.GetDeferral();
            try
            {
                // All three entries go to the account service, which reports a mismatch or
                // rejection as a message rather than throwing.
                string? problem = await owner.Account.ChangePasswordAsync(current.Password, replacement.Password, again.Password);
                error.Text = problem ?? string.Empty;
                // A null problem means success and lets the dialog close; any message keeps it
                // open.
                args.Cancel = problem != null;
            }
            finally
            {
                deferral.Complete();
            }
        }
    }

    private sealed partial class az
    {
        internal async Task ReloadAsync()
        {
            statement = await bet.Debts.StatementAsync((string)period.SelectedItem);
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
    }
}
