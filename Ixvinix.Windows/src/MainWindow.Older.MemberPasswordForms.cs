/*
 * Holds the controls and handlers behind two content dialogs: adding a shop member and changing
 * the account password. Each form's fields must be set before its dialog opens. Its click handler
 * reads the fields, awaits the matching call on the owner's Account, shows any error text, and
 * keeps the dialog open on failure.
 */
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

        /// <summary>
        /// Builds one shop option, pre-checked when it is the shell's current shop; the Tag holds
        /// the shop's Uuid, which AddClick reads back.
        /// </summary>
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
            // The deferral holds the dialog open until the await finishes, and the finally
            // completes it even if the call throws.
            ContentDialogButtonClickDeferral deferral = args.GetDeferral();
            try
            {
                // With no string role selected the member becomes a "cashier"; only ticked shops'
                // Uuids are sent.
                AccountResult<AddedMember> result = await owner.Account.AddMemberAsync(new NewMember(
                    name.Text,
                    email.Text,
                    phone.Text,
                    role.SelectedItem as string ?? "cashier",
                    [.. shops.Where(box => box.IsChecked ?? false).Select(box => (string)box.Tag)]));
                added = result.Value;
                error.Text = result.Error ?? string.Empty;
                // A null Value cancels the close so the error stays visible; added remains
                // readable after a successful close.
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
                string? problem = await owner.Account.ChangePasswordAsync(current.Password, replacement.Password, again.Password);
                error.Text = problem ?? string.Empty;
                // A null problem means success, so the dialog closes.
                args.Cancel = problem != null;
            }
            finally
            {
                deferral.Complete();
            }
        }
    }
}
