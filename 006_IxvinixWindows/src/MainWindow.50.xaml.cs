using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

using Ixvinix.Application.Notifications;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    private async void Attachment_Tapped(object sender, Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
    {
        if (sender is not FrameworkElement { DataContext: NotificationRow row }
            || row.Attachment is not { } attachment)
        {
            return;
        }
        // The notification is opened before its attachment loads; this runs even if loading the
        // attachment then fails.
        await Notifications.OpenAsync(row);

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
                body.Children.Add(DetailLine(label, value));
            }
            if (record.Items.Count > 0)
            {
                body.Children.Add(new TextBlock
                {
                    FontWeight = FontWeights.SemiBold,
                    Margin = new Thickness(0, 8, 0, 0),
                    Text = "Items",
                });
                foreach (var (name, quantity, lineTotal) in record.Items)
                {
                    body.Children.Add(DetailLine(
                        $"{quantity.ToString("0.###", System.Globalization.CultureInfo.CurrentCulture)} × {name}",
                        lineTotal));
                }
            }
            if (record.Payments.Count > 0)
            {
                body.Children.Add(new TextBlock
                {
                    FontWeight = FontWeights.SemiBold,
                    Margin = new Thickness(0, 8, 0, 0),
                    Text = "Payments",
                });
                foreach (var (to, amount) in record.Payments)
                {
                    body.Children.Add(DetailLine(to, amount));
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

    private async void PrintLabelsAsync()
    {
        var uncoded = BarcodeLabels.Uncoded;
        // The save offer appears only when some lines lack a barcode; otherwise printing starts at
        // once.
        if (uncoded.Count > 0)
        {
            // At most five names are listed, with the rest counted: eight uncoded products show
            // five names and "and 3 more".
            var names = string.Join(", ", uncoded.Take(5).Select(line => line.Name));
            if (uncoded.Count > 5)
            {
                names += $" and {uncoded.Count - 5} more";
            }
            var offer = new ContentDialog
            {
                XamlRoot = Content.XamlRoot,
                Title = uncoded.Count == 1
                    ? "1 product has no barcode"
                    : Strings.T("{0} products have no barcode", uncoded.Count),
                Content = new TextBlock
                {
                    TextWrapping = TextWrapping.Wrap,
                    Text = $"{names} will get a new code on the label. Save those codes to the products so the labels scan at the till? They are sent to your other devices with the next sync.",
                },
                PrimaryButtonText = "Save codes and print",
                SecondaryButtonText = "Print without saving",
                CloseButtonText = "Cancel",
                DefaultButton = ContentDialogButton.Primary,
            };
            var answer = await offer.ShowAsync();
            // None is the Cancel button or a dismissed dialog; only Primary saves codes, and
            // Secondary goes straight to printing with the unsaved codes.
            if (answer == ContentDialogResult.None)
            {
                return;
            }
            if (answer == ContentDialogResult.Primary)
            {
                // A failed save stops here without printing, so no label carries a code the till
                // would not find.
                if (!await BarcodeLabels.SaveNewCodesAsync())
                {
                    return;
                }
                // Reload the catalogue so the codes just saved show on the products; the sheet
                // below is built after this, so it reads the saved state.
                await Catalogue.LoadAsync(CancellationToken.None);
                await Shell.RefreshPendingAsync();
            }
        }

        await BarcodeLabels.PrintLocalAsync();
    }

    /// <summary>
    /// Put a backup back: one till's file over this copy. The picker is the
    /// only place a file comes from, and the confirmation names what gets replaced.
    /// </summary>
    private async void RestoreFromFile_Click(object sender, RoutedEventArgs e)
    {
        var picker = new global::Windows.Storage.Pickers.FileOpenPicker
        {
            SuggestedStartLocation = global::Windows.Storage.Pickers.PickerLocationId.DocumentsLibrary,
            ViewMode = global::Windows.Storage.Pickers.PickerViewMode.List,
        };
        picker.FileTypeFilter.Add(".db");
        WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(this));
        var file = await picker.PickSingleFileAsync();
        if (file is null)
        {
            return;
        }
        var confirm = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = Strings.T("Replace this till's data with {0}?", file.Name),
            Content = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                Text = "Everything on this till — products, sales, customers and changes not yet sent — becomes what the backup holds. A copy of the data as it is now is saved first, so this can be undone. This machine's printer settings and your sign-in are kept.",
            },
            PrimaryButtonText = "Restore",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Close,
        };
        var answer = await confirm.ShowAsync();
        // Only the Restore button goes on; Cancel is the default button, so Enter or Escape leaves
        // the data untouched.
        if (answer != ContentDialogResult.Primary)
        {
            return;
        }
        // A failed restore returns before the shell is reloaded, so the current session stays as
        // it was.
        if (!await Backup.RestoreAsync(file.Path))
        {
            return;
        }
        // The shell is entered again after the restore so every view reads the data that was put
        // back, then the backup list is reloaded.
        await EnterShellAsync(_session.Current);
        await Backup.LoadAsync(CancellationToken.None);
    }
}
