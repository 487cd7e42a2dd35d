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
    private async Task EditMovementAsync(string direction, WakalaMovementRow editing)
    {
        // Any direction other than exactly "income" is treated as money out.
        var income = direction == "income";
        var amount = new NumberBox { Header = "Amount", SpinButtonPlacementMode = NumberBoxSpinButtonPlacementMode.Hidden, Minimum = 0 };
        var category = new ComboBox { Header = "What for", HorizontalAlignment = HorizontalAlignment.Stretch };
        // Offer the standard choices, but keep whatever was already there so
        // editing an odd movement never throws the old reason away.
        var choices = income ? WakalaViewModel.IncomeCategories : WakalaViewModel.ExpenseCategories;
        // When an edited movement's category is no longer a standard choice, it is appended so it
        // can still be selected.
        category.ItemsSource = editing is not null && !choices.Contains(editing.Movement.Category)
            ? [.. choices, editing.Movement.Category]
            : choices;
        // This default only stands for a new movement; when editing, the selection is replaced
        // below with the saved category.
        category.SelectedIndex = 0;
        var wallet = new ComboBox { Header = income ? "Into which wallet" : "From which wallet", HorizontalAlignment = HorizontalAlignment.Stretch };
        var wallets = Wakala.ActiveWalletNames;
        // The wallet list gets the same treatment, so a movement from a wallet that is no longer
        // active keeps its wallet.
        wallet.ItemsSource = editing is not null && !wallets.Contains(editing.Movement.PaymentSource)
            ? [.. wallets, editing.Movement.PaymentSource]
            : wallets;
        wallet.SelectedIndex = 0;
        var note = new TextBox { Header = "Note (optional)", MaxLength = 255 };

        if (editing is not null)
        {
            // NumberBox works in double, so the decimal amount is converted here and back to
            // decimal when saved.
            amount.Value = (double)editing.Movement.Amount;
            category.SelectedItem = editing.Movement.Category;
            wallet.SelectedItem = editing.Movement.PaymentSource;
            note.Text = editing.Movement.Description ?? string.Empty;
        }

        var error = new TextBlock { Foreground = (Brush)Microsoft.UI.Xaml.Application.Current.Resources["SystemFillColorCriticalBrush"], TextWrapping = TextWrapping.Wrap };
        var dialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = income ? "Money in" : "Money out",
            Content = new StackPanel { Spacing = 10, MinWidth = 340, Children = { amount, category, wallet, note, error } },
            PrimaryButtonText = editing is null ? "Record" : "Save",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Primary
        };
        dialog.PrimaryButtonClick += (_, args) =>
        {
            try
            {
                if (editing is null)
                {
                    // The category is asserted non-null because SelectedIndex is set to 0, so an
                    // item is always selected when the list has entries.
                    Wakala.Add(direction, (decimal)amount.Value, (category.SelectedItem as string)!, wallet.SelectedItem as string, note.Text);
                }
                else
                {
                    Wakala.Update(editing, (decimal)amount.Value, (category.SelectedItem as string)!, wallet.SelectedItem as string, note.Text);
                }
            }
            catch (InvalidOperationException exception)
            {
                // Setting Cancel keeps the dialog open, so the message shows beside the fields the
                // user can correct.
                args.Cancel = true;
                error.Text = exception.Message;
            }
            catch (Microsoft.Data.Sqlite.SqliteException exception) when (exception.SqliteExtendedErrorCode is 787 or 1811)
            {
                args.Cancel = true;
                // The wording depends on whether an existing movement was being changed or a new
                // one recorded.
                error.Text = editing is not null
                    ? Ixvinix.Windows.Localization.Strings.T("This money-in or money-out changes a closed period, and the manager following it is already finalized, so it was not changed.")
                    : Ixvinix.Windows.Localization.Strings.T("This money-in or money-out falls in a closed period, so it was not recorded.");
            }
        };
        await dialog.ShowAsync();
    }

    private async Task DownloadImportTemplateAsync(Ixvinix.Application.RecordImports.RecordImportKind kind)
    {
        var picker = new FileSavePicker
        {
            SuggestedStartLocation = PickerLocationId.DocumentsLibrary,
            SuggestedFileName = "ixvinix-" + kind.ToString().ToLowerInvariant() + "-template"
        };
        picker.FileTypeChoices.Add("CSV — opens in Excel", [".csv"]);
        // A desktop WinUI picker must be tied to the window handle before it is shown.
        WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(this));

        var file = await picker.PickSaveFileAsync();
        // The picker returns null when the user cancels; nothing is written and no toast is shown.
        if (file is null)
        {
            return;
        }

        try
        {
            await FileIO.WriteTextAsync(file, Ixvinix.Application.RecordImports.RecordImportFormat.TemplateCsv(kind));
            Toasts.Show(Ixvinix.Windows.Localization.Strings.T("Template saved to {0}. Fill it in, save it, then choose it here.", file.Path), InfoBarSeverity.Success);
        }
        catch (Exception exception) when (exception is System.IO.IOException or UnauthorizedAccessException)
        {
            Toasts.Show(Ixvinix.Windows.Localization.Strings.T("The template could not be saved there. If a file of that name is open in Excel, close it and try again."), InfoBarSeverity.Error);
        }
    }

    private async Task ShowPartyHistoryAsync(string name, IEnumerable<string> contact, List<(string Label, string Value)> facts, PartyHistory history, string documentsTitle, string? outstandingLabel)
    {
        var stack = new StackPanel { Spacing = 14, MinWidth = 760 };

        var contactLine = string.Join(" · ", contact.Where(part => !string.IsNullOrWhiteSpace(part)));
        if (contactLine.Length > 0)
        {
            stack.Children.Add(new TextBlock { Text = contactLine, TextWrapping = TextWrapping.Wrap, Foreground = Brush("TextFillColorSecondaryBrush") });
        }

        var factsGrid = new Grid { ColumnSpacing = 12 };
        // Each fact gets its own star-width column, so all facts share the row equally; an empty
        // list leaves an empty grid.
        for (var index = 0; index < facts.Count; index++)
        {
            factsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            var fact = new StackPanel();
            fact.Children.Add(new TextBlock { Text = facts[index].Value, FontSize = 20, FontWeight = Microsoft.UI.Text.FontWeights.SemiBold });
            fact.Children.Add(new TextBlock { Text = facts[index].Label, FontSize = 12, Foreground = Brush("TextFillColorSecondaryBrush") });
            Grid.SetColumn(fact, index);
            factsGrid.Children.Add(fact);
        }
        stack.Children.Add(Framed(factsGrid));

        var tabs = new Pivot();
        tabs.Items.Add(new PivotItem
        {
            Header = documentsTitle + " (" + history.Documents.Count.ToString(CultureInfo.CurrentCulture) + ")",
            Content = DocumentTable(history.Documents, outstandingLabel, Ixvinix.Windows.Localization.Strings.T("Total"))
        });
        tabs.Items.Add(new PivotItem
        {
            Header = Ixvinix.Windows.Localization.Strings.T("Returns") + " (" + history.Returns.Count.ToString(CultureInfo.CurrentCulture) + ")",
            Content = DocumentTable(history.Returns, null, Ixvinix.Windows.Localization.Strings.T("Refund"))
        });
        stack.Children.Add(tabs);

        var dialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = name,
            Content = stack,
            CloseButtonText = Ixvinix.Windows.Localization.Strings.T("Close"),
            DefaultButton = ContentDialogButton.Close
        };
        // The resource is set before showing so the dialog can grow past its default maximum
        // width, up to 900.
        dialog.Resources["ContentDialogMaxWidth"] = 900d;
        await dialog.ShowAsync();
    }

    private async Task ShowRecoveryCodesAsync(IReadOnlyList<string> codes, bool justMade)
    {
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
        dialog.PrimaryButtonClick += (_, args) =>
        {
            // Copying cancels the close so the codes stay on screen after they are put on the
            // clipboard.
            args.Cancel = true;
            var package = new DataPackage();
            package.SetText(list.Text);
            Clipboard.SetContent(package);
        };
        dialog.SecondaryButtonClick += (_, args) =>
        {
            // Making new codes also keeps the dialog open and replaces the shown list with the new
            // set.
            args.Cancel = true;
            list.Text = string.Join(Environment.NewLine, NewRecoveryCodes());
        };
        await dialog.ShowAsync();
    }

    private async Task ReviewReturnAsync(ReturnView returnView, bool isPurchase)
    {
        var stack = new StackPanel { Spacing = 14, MinWidth = 420 };
        // A null view shows a short notice in the same dialog rather than failing.
        if (returnView is null)
        {
            stack.Children.Add(new TextBlock { Text = Ixvinix.Windows.Localization.Strings.T("That return is no longer here."), TextWrapping = TextWrapping.Wrap });
        }
        else
        {
            stack.Children.Add(Hero(returnView));

            // Optional sections are added only when their value exists, so empty cards never
            // appear.
            if (returnView.Reason is not null)
            {
                stack.Children.Add(Card("Reason", returnView.Reason));
            }

            stack.Children.Add(isPurchase
                ? Card("Supplier", returnView.PartyName ?? Ixvinix.Windows.Localization.Strings.T("No supplier"), returnView.PartyPhone)
                : Card("Customer", returnView.PartyName ?? Ixvinix.Windows.Localization.Strings.T("Walk-in Customer"), returnView.PartyPhone));

            if (returnView.Against is not null)
            {
                stack.Children.Add(Card("Against purchase", returnView.Against));
            }

            stack.Children.Add(Card("Payment method", returnView.PaymentMethod));

            // A cancel reason is shown only for a return that is actually cancelled.
            if (returnView.IsCancelled && returnView.CancelReason is not null)
            {
                stack.Children.Add(Card("Why it was cancelled", returnView.CancelReason));
            }

            stack.Children.Add(Items(returnView));
        }

        var dialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = Ixvinix.Windows.Localization.Strings.T("Return details"),
            Content = new ScrollViewer { Content = stack, MaxHeight = 560 },
            CloseButtonText = Ixvinix.Windows.Localization.Strings.T("Close"),
            DefaultButton = ContentDialogButton.Close
        };
        await dialog.ShowAsync();
    }
}
