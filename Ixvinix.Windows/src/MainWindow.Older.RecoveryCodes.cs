/*
 * Shows a set of recovery codes in a modal dialog, one per line in a read-only box. Copy puts the
 * box's current text on the clipboard, and Make new codes replaces it with the result of
 * NewRecoveryCodes. Both buttons cancel their close, so the dialog stays open until Done.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Ixvinix.Application.Returns;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.ViewModels;
using Windows.ApplicationModel.DataTransfer;
using Windows.Storage;
using Windows.Storage.Pickers;
using WinRT.Interop;

namespace Ixvinix.Windows;

public sealed partial class MainWindow
{
    /// <summary>
    /// When justMade is true, a lead sentence is added and the secondary button gets no label. The
    /// task finishes only when the dialog is closed.
    /// </summary>
    private async Task ShowRecoveryCodesAsync(IReadOnlyList<string> codes, bool justMade)
    {
        // Read-only text can still be selected. The monospaced font keeps the codes aligned.
        var list = new TextBox
        {
            IsReadOnly = true,
            AcceptsReturn = true,
            TextWrapping = TextWrapping.Wrap,
            FontFamily = new FontFamily("Consolas"),
            Text = string.Join(Environment.NewLine, codes)
        };

        var dialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = "Recovery codes",
            Content = new StackPanel
            {
                Spacing = 10,
                MinWidth = 340,
                Children =
                {
                    new TextBlock
                    {
                        TextWrapping = TextWrapping.Wrap,
                        Text = (justMade ? "Two-factor sign-in is on. " : string.Empty) + "Keep these somewhere safe. If you lose your phone, each one signs you in once instead of a code."
                    },
                    list
                }
            },
            PrimaryButtonText = "Copy",
            SecondaryButtonText = justMade ? string.Empty : "Make new codes",
            CloseButtonText = "Done",
            DefaultButton = ContentDialogButton.Close
        };
        // Copies list.Text as it is at click time, so after regenerating, the new codes are
        // copied.
        dialog.PrimaryButtonClick += (_, args) =>
        {
            // Cancelling stops the click from closing the dialog, so the user can keep reading or
            // copy again.
            args.Cancel = true;
            var package = new DataPackage();
            package.SetText(list.Text);
            Clipboard.SetContent(package);
        };
        dialog.SecondaryButtonClick += (_, args) =>
        {
            // Also keeps the dialog open; the new codes replace the displayed ones in place.
            args.Cancel = true;
            list.Text = string.Join(Environment.NewLine, NewRecoveryCodes());
        };
        // Returns only on Done or dismissal, because the other two buttons cancel closing.
        await dialog.ShowAsync();
    }

}
