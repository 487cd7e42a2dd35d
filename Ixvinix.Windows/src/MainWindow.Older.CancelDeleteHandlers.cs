/*
 * Handles three window actions: confirming and deleting a category row, cancelling the current
 * sale through a dialog that collects a resale choice, a reason and a fee, and picking a
 * spreadsheet or CSV file for the product import. Each handler is async void, so it runs straight
 * from a UI event and awaits a dialog or picker before calling into the view models.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;
using Windows.Storage;
using Windows.Storage.Pickers;
using WinRT.Interop;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    private async void OnDeleteCategory(object sender, RoutedEventArgs e)
    {
        // The clicked element's DataContext identifies the category, and any other sender or
        // context ends the handler silently.
        if ((sender as FrameworkElement)?.DataContext is not CategoryRow row) return;

        var dialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = Strings.T("Delete {0}?", row.Name),
            Content = CategoriesViewModel.DeleteQuestion(row),
            PrimaryButtonText = "Delete",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Close,
        };
        // Close is the default button, so Enter or Escape keeps the category, and deletion runs
        // only on an explicit primary click.
        if (await dialog.ShowAsync() != ContentDialogResult.Primary) return;

        await Categories.DeleteAsync(row);
    }

    private async void OnCancelSale(object sender, RoutedEventArgs e)
    {
        // Nothing is shown when the history view reports that the sale cannot be cancelled.
        if (!History.CanCancel) return;

        // Index 0 means the goods return to stock, and the final call passes SelectedIndex == 0 as
        // that flag.
        var resalable = new RadioButtons
        {
            Header = Strings.T("The goods"),
            SelectedIndex = 0,
            Items =
            {
                Strings.T("Can be sold again — put them back in stock"),
                Strings.T("Cannot be sold again (used, served or spoiled)"),
            },
        };
        var reason = new TextBox
        {
            Header = Strings.T("Reason (optional)"),
            MaxLength = 500,
            TextWrapping = TextWrapping.Wrap,
        };
        var fee = new TextBox
        {
            Header = Strings.T("Fee kept (optional)"),
            PlaceholderText = "0",
            InputScope = new InputScope { Names = { new InputScopeName { NameValue = InputScopeNameValue.Number } } },
        };
        // This block shows validation messages inside the dialog.
        var error = new TextBlock
        {
            TextWrapping = TextWrapping.Wrap,
            Foreground = (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources["SystemFillColorCriticalBrush"],
        };

        var dialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = Strings.T("Cancel sale {0}?", History.ReceiptReference),
            Content = new StackPanel
            {
                Spacing = 12,
                MinWidth = 360,
                Children = { resalable, reason, fee, error },
            },
            PrimaryButtonText = Strings.T("Cancel sale"),
            CloseButtonText = Strings.T("Keep it"),
            DefaultButton = ContentDialogButton.Close,
        };

        // Checking the fee here rather than trusting the database to reject it: a refused
        // save otherwise closes the dialog and the cashier loses what they had typed.
        dialog.PrimaryButtonClick += (_, args) =>
        {
            // A null parse result means the text was not read as a number, so the dialog stays
            // open with the message.
            if (LocalizedNumberParser.TryDecimal(fee.Text) is not { } typed)
            {
                error.Text = Strings.T("Enter the fee as a number, such as 2.50.");
                args.Cancel = true;
                return;
            }
            // Zero passes and only negative amounts are refused, so a fee of 0 keeps the dialog
            // closing normally.
            if (typed < 0)
            {
                error.Text = Strings.T("The fee cannot be negative.");
                args.Cancel = true;
            }
        };

        // CancelSaleAsync returns a message when it refuses, which becomes the status text, while
        // a null result means no message.
        if (await dialog.ShowAsync() == ContentDialogResult.Primary
            && await History.CancelSaleAsync(resalable.SelectedIndex == 0, reason.Text, LocalizedNumberParser.TryDecimal(fee.Text) ?? 0m) is { } refused)
            History.StatusMessage = refused;
        // The refresh runs on every path after the dialog, including when the cashier chooses Keep
        // it.
        await Shell.RefreshPendingAsync();
    }

    private async void OnImport(object sender, RoutedEventArgs e)
    {
        var picker = new FileOpenPicker
        {
            SuggestedStartLocation = PickerLocationId.DocumentsLibrary,
            ViewMode = PickerViewMode.List,
        };
        picker.FileTypeFilter.Add(".xlsx");
        picker.FileTypeFilter.Add(".csv");
        picker.FileTypeFilter.Add(".xls");
        // A picker in a desktop WinUI window has to be tied to the window handle before it can be
        // shown.
        InitializeWithWindow.Initialize(picker, WindowNative.GetWindowHandle(this));

        StorageFile? file = await picker.PickSingleFileAsync();
        // A null file means the picker was dismissed, and the import is started with no
        // cancellation token.
        if (file is not null) await ProductImport.OpenAsync(file.Path, System.Threading.CancellationToken.None);
    }
}
