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
    /// <summary>Asks the operator for a portion, by the kind of measure the method is sold by — or nothing, if they changed their mind.</summary>
    private async Task<MeasuredAmount?> MeasuredAsync(PortionAmountViewModel amount)
    {
        // Stays null unless a tile, Enter or the primary button sets it, so closing with Cancel or
        // Escape returns nothing.
        MeasuredAmount? chosen = null;
        ContentDialog dialog = new()
        {
            XamlRoot = Content.XamlRoot,
            Title = amount.Title,
            PrimaryButtonText = amount.ConfirmLabel,
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Primary,
            IsPrimaryButtonEnabled = amount.CanConfirm,
        };
        Microsoft.UI.Xaml.Media.Brush muted = (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources["TextFillColorSecondaryBrush"];
        Microsoft.UI.Xaml.Media.Brush price = (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources["AccentTextFillColorPrimaryBrush"];
        Microsoft.UI.Xaml.Media.Brush warn = (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources["SystemFillColorCriticalBrush"];
        StackPanel panel = new() { Spacing = 12, MinWidth = 420 };
        panel.Children.Add(new TextBlock { Text = amount.Caption, Foreground = muted, TextWrapping = TextWrapping.Wrap });
        TextBlock tileWarning = new() { Foreground = warn, TextWrapping = TextWrapping.Wrap, Visibility = Visibility.Collapsed };
        if (amount.HasTiles)
        {
            VariableSizedWrapGrid tiles = new()
            {
                Orientation = Orientation.Horizontal,
                ItemWidth = 132,
                ItemHeight = 96,
                MaximumRowsOrColumns = 4,
            };
            foreach (PortionTile tile in amount.Tiles)
            {
                StackPanel box = new()
                {
                    HorizontalAlignment = HorizontalAlignment.Center,
                    Spacing = 2,
                };
                box.Children.Add(new TextBlock
                {
                    Text = tile.Word,
                    FontSize = 15,
                    FontWeight = FontWeights.SemiBold,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    TextTrimming = TextTrimming.CharacterEllipsis,
                });
                box.Children.Add(new TextBlock { Text = tile.AmountText, FontSize = 11, Foreground = muted, HorizontalAlignment = HorizontalAlignment.Center });
                box.Children.Add(new TextBlock { Text = tile.PriceText, FontSize = 15, FontWeight = FontWeights.Bold, Foreground = price, HorizontalAlignment = HorizontalAlignment.Center });
                Button choice = new()
                {
                    Content = box,
                    Margin = new Thickness(0, 0, 8, 8),
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    VerticalAlignment = VerticalAlignment.Stretch,
                };
                // A screen reader hears the same three lines a fingertip does — not the controls behind them.
                AutomationProperties.SetName(choice, $"{tile.Word}, {tile.AmountText}, {tile.PriceText}");
                // A tile settles the portion at once and closes the dialog without going through
                // the primary button or its CanConfirm check.
                choice.Click += (_, _) =>
                {
                    chosen = amount.Pick(tile);
                    dialog.Hide();
                };
                tiles.Children.Add(choice);
            }
            panel.Children.Add(tiles);
            panel.Children.Add(tileWarning);
        }
        TextBox box2 = new()
        {
            Header = amount.AmountHeader,
            Text = amount.AmountText,
            PlaceholderText = "0.5",
        };
        // Every keystroke is pushed to the view model, which raises PropertyChanged and refreshes
        // the button, total and warnings.
        box2.TextChanged += (_, _) => amount.Amount = box2.Text;
        box2.KeyDown += (_, e) =>
        {
            // Enter only accepts when the typed amount is confirmable; otherwise the key is
            // ignored and the dialog stays open.
            if (e.Key == VirtualKey.Enter && amount.CanConfirm)
            {
                chosen = amount.Result();
                dialog.Hide();
            }
        };
        // Focus goes to the amount only when there are no tiles to choose from.
        if (!amount.HasTiles)
        {
            box2.Loaded += (_, _) => box2.Focus(FocusState.Programmatic);
        }
        panel.Children.Add(box2);
        TextBlock total = new()
        {
            FontSize = 18,
            FontWeight = FontWeights.SemiBold,
            Text = $"Total {amount.TotalText}",
        };
        TextBlock stockWarning = new()
        {
            Foreground = warn,
            TextWrapping = TextWrapping.Wrap,
        };
        panel.Children.Add(total);
        panel.Children.Add(stockWarning);
        // The handler is a local function so the same delegate can be detached in the finally
        // below; a lambda here could not be unsubscribed.
        amount.PropertyChanged += PropertyChangedEventHandler;
        dialog.Content = panel;
        dialog.PrimaryButtonClick += (_, args) =>
        {
            // A disabled button should not fire, but this check still cancels the close and shows
            // the tile error if the state changed under it.
            if (!amount.CanConfirm)
            {
                // The warning shows only when there is a tile error, even though the total is
                // hidden for any unconfirmable amount.
                tileWarning.Visibility = amount.TileError is null ? Visibility.Collapsed : Visibility.Visible;
                tileWarning.Text = amount.TileError;
                total.Visibility = Visibility.Collapsed;
                args.Cancel = true;
                return;
            }
            chosen = amount.Result();
        };

        try
        {
            await dialog.ShowAsync();
        }
        finally
        {
            // The view model outlives the dialog, so leaving the handler attached would keep this
            // dialog's controls alive and keep updating them after it closes.
            amount.PropertyChanged -= PropertyChangedEventHandler;
        }
        return chosen;

        void PropertyChangedEventHandler(object? _, PropertyChangedEventArgs __)
        {
            dialog.IsPrimaryButtonEnabled = amount.CanConfirm;
            // The tile warning can show only when tiles exist, because it is added to the panel
            // only in that branch.
            tileWarning.Visibility = amount.HasTiles && amount.TileError is { } err ? Visibility.Visible : Visibility.Collapsed;
            tileWarning.Text = amount.TileError ?? string.Empty;
            // The total is hidden while the amount cannot be confirmed, so a total for an invalid
            // amount is never shown.
            total.Visibility = amount.CanConfirm ? Visibility.Visible : Visibility.Collapsed;
            total.Text = $"Total {amount.TotalText}";
            stockWarning.Text = amount.StockWarning ?? string.Empty;
        }
    }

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
