/*
 * Builds the window's modal dialogs in code. Each method assembles a ContentDialog from controls,
 * wires its button and key handlers, awaits ShowAsync, and then returns or acts on what the
 * operator chose. The portion dialog keeps its controls in step with a PortionAmountViewModel
 * through PropertyChanged, and it unsubscribes in a finally block once the dialog closes.
 * PortionTiles supplies that dialog's tap-to-choose grid. The password and wakala dialogs pass
 * their input to the account and wakala services, and they keep the dialog open by cancelling the
 * primary click when a check or the service refuses. The pickers are tied to this window's handle
 * before they open, while the party and return dialogs only display what they are given.
 */
using System.Globalization;
using System.ComponentModel;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Ixvinix.Application.Returns;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;
using Windows.Storage;
using Windows.Storage.Pickers;
using VirtualKey = global::Windows.System.VirtualKey;
using WinStorage = global::Windows.Storage;

namespace Ixvinix.Windows;

// The window's dialogs that the shell calls by these names, brought in from the older copies of
// the window (MainWindow.Older.*.cs), which stay out of the build.
public sealed partial class MainWindow
{
    /// <summary>Asks the operator for a portion, by the kind of measure the method is sold by — or nothing, if they changed their mind.</summary>
    private async Task<MeasuredAmount?> AskAmountAsync(PortionAmountViewModel amount)
    {
        // chosen is shared by the tile callback, the Enter handler and the primary click. It stays
        // null when the dialog is dismissed with Cancel or Escape, and that null is how the caller
        // tells a change of mind.
        MeasuredAmount? chosen = null;
        // The primary button's enabled state is taken from CanConfirm only at creation;
        // OnAmountChanged keeps it current while the dialog is open.
        ContentDialog dialog = new()
        {
            XamlRoot = Content.XamlRoot,
            Title = amount.Title,
            PrimaryButtonText = amount.ConfirmLabel,
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Primary,
            IsPrimaryButtonEnabled = amount.CanConfirm,
        };
        // Theme brushes are read by key from the application resources, and each cast assumes the
        // key holds a Brush.
        Microsoft.UI.Xaml.Media.Brush muted = (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources["TextFillColorSecondaryBrush"];
        Microsoft.UI.Xaml.Media.Brush warn = (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources["SystemFillColorCriticalBrush"];
        StackPanel panel = new() { Spacing = 12, MinWidth = DialogWidth };
        panel.Children.Add(new TextBlock { Text = amount.Caption, Foreground = muted, TextWrapping = TextWrapping.Wrap });
        // The tile warning is created in every case but added to the panel only when there are
        // tiles, so without tiles its text and visibility changes never appear.
        TextBlock tileWarning = new() { Foreground = warn, TextWrapping = TextWrapping.Wrap, Visibility = Visibility.Collapsed };
        if (amount.HasTiles)
        {
            // A tile that fits settles the portion at once and closes the dialog without going
            // through the primary button or its CanConfirm check; one that does not leaves the
            // dialog open with the view model's warning.
            panel.Children.Add(PortionTiles(amount.Tiles, tile =>
            {
                // Choose returns null for a tile that does not fit, which leaves the dialog open
                // and ShowAsync still waiting.
                chosen = amount.Choose(tile);
                if (chosen is not null) dialog.Hide();
            }));
            panel.Children.Add(tileWarning);
        }
        TextBox amountBox = new()
        {
            Header = amount.AmountHeader,
            Text = amount.AmountText,
            PlaceholderText = "0.5",
        };
        // Every keystroke is written into the view model, whose PropertyChanged then drives
        // OnAmountChanged to refresh the button, total and warnings.
        amountBox.TextChanged += (_, _) => amount.AmountText = amountBox.Text;
        amountBox.KeyDown += (_, e) =>
        {
            // Enter confirms only while CanConfirm holds; otherwise the key is ignored without
            // showing any warning, unlike the primary button.
            if (e.Key == VirtualKey.Enter && amount.CanConfirm)
            {
                chosen = amount.Confirm();
                dialog.Hide();
            }
        };
        // Focus goes to the amount only when there are no tiles to choose from.
        if (!amount.HasTiles)
        {
            // Focus is requested on Loaded because the box is not in the visual tree until the
            // dialog shows it.
            amountBox.Loaded += (_, _) => amountBox.Focus(FocusState.Programmatic);
        }
        panel.Children.Add(amountBox);
        // The total starts visible with the opening TotalText, even when CanConfirm is false,
        // until the first property change hides it.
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
        // The handler is subscribed before ShowAsync so edits made while the dialog is open reach
        // these controls.
        amount.PropertyChanged += OnAmountChanged;
        dialog.Content = panel;
        // On a refused confirmation, setting args.Cancel keeps the dialog open, shows any tile
        // warning and hides the total until the amount becomes valid.
        dialog.PrimaryButtonClick += (_, args) =>
        {
            if (!amount.CanConfirm)
            {
                tileWarning.Visibility = amount.TileWarning is null ? Visibility.Collapsed : Visibility.Visible;
                tileWarning.Text = amount.TileWarning;
                total.Visibility = Visibility.Collapsed;
                args.Cancel = true;
                return;
            }
            chosen = amount.Confirm();
        };

        // The finally block unsubscribes even if ShowAsync throws, so the view model does not keep
        // updating controls of a dialog that is gone.
        try
        {
            await dialog.ShowAsync();
        }
        finally
        {
            amount.PropertyChanged -= OnAmountChanged;
        }
        return chosen;

        // Every derived property is reread on any change, whichever property name the event
        // carries.
        void OnAmountChanged(object? _, PropertyChangedEventArgs __)
        {
            dialog.IsPrimaryButtonEnabled = amount.CanConfirm;
            // Unlike the refusal path in the primary click, this check also requires HasTiles
            // before showing the tile warning.
            tileWarning.Visibility = amount.HasTiles && amount.TileWarning is not null ? Visibility.Visible : Visibility.Collapsed;
            tileWarning.Text = amount.TileWarning ?? string.Empty;
            total.Visibility = amount.CanConfirm ? Visibility.Visible : Visibility.Collapsed;
            total.Text = $"Total {amount.TotalText}";
            stockWarning.Text = amount.StockWarning ?? string.Empty;
        }
    }

    /// <summary>The portions a product is sold in, as tiles to tap: the word, the amount and its price.</summary>
    private static VariableSizedWrapGrid PortionTiles(IReadOnlyList<PortionTile> portions, Action<PortionTile> onTile)
    {
        // Each portion becomes one fixed 132 by 96 cell, at most four per row, so six portions lay
        // out as a row of four and a row of two.
        Microsoft.UI.Xaml.Media.Brush muted = (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources["TextFillColorSecondaryBrush"];
        Microsoft.UI.Xaml.Media.Brush price = (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources["AccentTextFillColorPrimaryBrush"];
        VariableSizedWrapGrid tiles = new()
        {
            Orientation = Orientation.Horizontal,
            ItemWidth = 132,
            ItemHeight = 96,
            MaximumRowsOrColumns = 4,
        };
        foreach (PortionTile tile in portions)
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
            // The button stretches to fill its cell, and the right and bottom margins leave an
            // 8-pixel gap inside the cell between tiles.
            Button choice = new()
            {
                Content = box,
                Margin = new Thickness(0, 0, 8, 8),
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
            };
            // A screen reader hears the same three lines a fingertip does — not the controls behind them.
            AutomationProperties.SetName(choice, $"{tile.Word}, {tile.AmountText}, {tile.PriceText}");
            // Each foreach iteration has its own tile variable, so every button reports the
            // portion it was built for.
            choice.Click += (_, _) => onTile(tile);
            tiles.Children.Add(choice);
        }
        return tiles;
    }

    /// <summary>
    /// Let someone set their own password, either because the one they signed in with has to be
    /// replaced, or of their own accord. Asks for the current password and for a new one twice.
    /// </summary>
    async System.Threading.Tasks.Task ChangePasswordAsync(bool required)
    {
        // The required flag changes only the wording of the headers, hint, title and close button;
        // the checks are the same in both cases.
        var current = new PasswordBox { Header = required ? "The password you signed in with" : "Current password" };
        var replacement = new PasswordBox { Header = "New password" };
        var again = new PasswordBox { Header = "New password again" };
        var error = new TextBlock { TextWrapping = TextWrapping.Wrap, Foreground = (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources["SystemFillColorCriticalBrush"] };
        var hint = new TextBlock
        {
            TextWrapping = TextWrapping.Wrap,
            Text = required
                ? "You signed in with a password someone else was given. Choose your own before carrying on."
                : "At least 8 characters.",
        };

        var dialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = required ? "Choose your own password" : "Change password",
            Content = new StackPanel { Spacing = 10, MinWidth = 340, Children = { hint, current, replacement, again, error } },
            PrimaryButtonText = "Change password",
            CloseButtonText = required ? "Later" : "Cancel",
            DefaultButton = ContentDialogButton.Primary,
        };

        // Keep the dialog open with the reason if the change is refused, rather than closing on an
        // invalid combination only to be asked again.
        dialog.PrimaryButtonClick += async (_, args) =>
        {
            error.Text = "";
            // Cancel is set before the first await because the handler hands control back to the
            // dialog there. Every early return therefore keeps the dialog open, and only the Hide
            // after success closes it.
            args.Cancel = true;
            // The local checks run before the service is called. A seven-character password stops
            // at the length check, and a valid one whose copy differs stops at the match check.
            if (replacement.Password.Length < 8) { error.Text = "The new password is too short."; return; }
            if (replacement.Password != again.Password) { error.Text = "The two new passwords do not match."; return; }
            // The service returns a reason string when it refuses the change and null when it
            // accepts it; the repeated password is passed along as well.
            if (await Account!.ChangePasswordAsync(current.Password, replacement.Password, again.Password) is { } problem)
            {
                // The account service's reason for refusing the change is shown as it is.
                error.Text = problem;
                return;
            }
            dialog.Hide();
        };
        // Closing with Later or Cancel returns without any change having been made.
        await dialog.ShowAsync();
    }

    /// <summary>
    /// The chooser the record imports open: spreadsheets and CSV files from the documents library,
    /// the same for every kind of record.
    /// </summary>
    async System.Threading.Tasks.Task<string?> ChooseRecordFileAsync(Ixvinix.Application.RecordImports.RecordImportKind kind)
    {
        // The picker is limited to .xlsx, .csv and .xls files. It must be initialised with this
        // window's handle before it is shown in a desktop WinUI app, and it returns null when
        // nothing is picked.
        var picker = new WinStorage.Pickers.FileOpenPicker
        {
            SuggestedStartLocation = WinStorage.Pickers.PickerLocationId.DocumentsLibrary,
            ViewMode = WinStorage.Pickers.PickerViewMode.List,
        };
        picker.FileTypeFilter.Add(".xlsx");
        picker.FileTypeFilter.Add(".csv");
        picker.FileTypeFilter.Add(".xls");
        WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(this));
        var file = await picker.PickSingleFileAsync();
        return file?.Path;
    }

    /// <summary>
    /// Delete a product after asking, then offer straight away to put it back.
    /// </summary>
    async System.Threading.Tasks.Task ConfirmDeleteAsync(Ixvinix.Application.Catalog.ProductSummary product)
    {
        var dialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = Strings.T("Delete {0}?", product.Name),
            Content = "It stops appearing in the catalogue and on the sell screen. Sales already rung up keep it, so old receipts still read correctly.",
            PrimaryButtonText = "Delete",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Close,
        };
        // Close is the default button, so pressing Enter keeps the product; only an explicit
        // Delete goes on.
        if (await dialog.ShowAsync() != ContentDialogResult.Primary)
            return;
        // When the catalogue reports that the delete failed, the method stops without offering
        // undo or refreshing.
        if (!await Catalogue.DeleteAsync(product, System.Threading.CancellationToken.None))
            return;

        var undo = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = product.Name + " deleted",
            Content = "Put it back?",
            PrimaryButtonText = "Undo",
            CloseButtonText = "Keep deleted",
            DefaultButton = ContentDialogButton.Close,
        };
        // Undo restores the product. Declining clears DeletedProduct, so the deletion can no
        // longer be undone. The pending refresh runs in both cases.
        if (await undo.ShowAsync() == ContentDialogResult.Primary)
            await Catalogue.UndoDeleteAsync(System.Threading.CancellationToken.None);
        else
            Catalogue.DeletedProduct = null;
        await Shell.RefreshPendingAsync();
    }

    /// <summary>
    /// A direction of "income" selects the income categories and wording; any other string takes
    /// the expense side. A null editing value records a new movement instead of updating one.
    /// </summary>
    private async Task RecordWakalaAsync(string direction, WakalaMovementRow? editing)
    {
        var income = direction == "income";
        var amount = new NumberBox { Header = "Amount", SpinButtonPlacementMode = NumberBoxSpinButtonPlacementMode.Hidden, Minimum = 0 };
        var category = new ComboBox { Header = "What for", HorizontalAlignment = HorizontalAlignment.Stretch };
        // Offer the standard choices, but keep whatever was already there so
        // editing an odd movement never throws the old reason away.
        var choices = income ? WakalaViewModel.IncomeCategories : WakalaViewModel.ExpenseCategories;
        // An edited movement whose category is not in the standard list has it appended, so the
        // SelectedItem assignment below can still find it.
        category.ItemsSource = editing is not null && !choices.Contains(editing.Movement.Category)
            ? [.. choices, editing.Movement.Category]
            : choices;
        category.SelectedIndex = 0;
        var wallet = new ComboBox { Header = income ? "Into which wallet" : "From which wallet", HorizontalAlignment = HorizontalAlignment.Stretch };
        var wallets = Wakala.ActiveWalletNames;
        // Wallets follow the same rule as categories, so a movement from a wallet that is no
        // longer active keeps its source.
        wallet.ItemsSource = editing is not null && !wallets.Contains(editing.Movement.PaymentSource)
            ? [.. wallets, editing.Movement.PaymentSource]
            : wallets;
        wallet.SelectedIndex = 0;
        var note = new TextBox { Header = "Note (optional)", MaxLength = 255 };

        if (editing is not null)
        {
            // NumberBox works in double, so the stored amount is converted here, and the value
            // goes back to the service as a double.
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
        // The deferral makes the dialog wait for the awaited service call, so args.Cancel set
        // after the await still decides whether it closes.
        dialog.PrimaryButtonClick += async (_, args) =>
        {
            var deferral = args.GetDeferral();
            try
            {
                var failure = editing is null
                    ? await Wakala.RecordAsync(direction, amount.Value, category.SelectedItem as string, wallet.SelectedItem as string, note.Text)
                    : await Wakala.UpdateAsync(editing, amount.Value, category.SelectedItem as string, wallet.SelectedItem as string, note.Text);
                // A null failure clears the error and lets the dialog close; any other failure is
                // translated, shown, and keeps the dialog open for correction.
                error.Text = Strings.T(failure ?? string.Empty); args.Cancel = failure is not null;
            }
            finally { deferral.Complete(); }
        };
        await dialog.ShowAsync();
    }

    private async Task SaveRecordTemplateAsync(Ixvinix.Application.RecordImports.RecordImportKind kind)
    {
        // The suggested name is built from the kind's name in lower case, placed between
        // "ixvinix-" and "-template".
        var picker = new FileSavePicker
        {
            SuggestedStartLocation = PickerLocationId.DocumentsLibrary,
            SuggestedFileName = "ixvinix-" + kind.ToString().ToLowerInvariant() + "-template"
        };
        picker.FileTypeChoices.Add("CSV — opens in Excel", [".csv"]);
        WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(this));

        // A null file means the save was cancelled, so nothing is written and no toast appears.
        var file = await picker.PickSaveFileAsync();
        if (file is null)
        {
            return;
        }

        try
        {
            // Only IO and access errors are turned into an error toast; any other exception
            // propagates to the caller.
            await FileIO.WriteTextAsync(file, Ixvinix.Application.RecordImports.RecordImportFormat.TemplateCsv(kind));
            Toasts.Show(Ixvinix.Windows.Localization.Strings.T("Template saved to {0}. Fill it in, save it, then choose it here.", file.Path), InfoBarSeverity.Success);
        }
        catch (Exception exception) when (exception is System.IO.IOException or UnauthorizedAccessException)
        {
            Toasts.Show(Ixvinix.Windows.Localization.Strings.T("The template could not be saved there. If a file of that name is open in Excel, close it and try again."), InfoBarSeverity.Error);
        }
    }

    private async Task ShowPartyAsync(string name, IEnumerable<string?> contact, List<(string Label, string Value)> facts, string documentsTitle, string? outstandingLabel, PartyHistory history)
    {
        var stack = new StackPanel { Spacing = 14, MinWidth = 760 };

        // Null and blank parts are dropped before joining, so ("x", null, " ", "y") reads "x · y",
        // and when nothing is left no contact line is added.
        var contactLine = string.Join(" · ", contact.Where(part => !string.IsNullOrWhiteSpace(part)));
        if (contactLine.Length > 0)
        {
            stack.Children.Add(new TextBlock { Text = contactLine, TextWrapping = TextWrapping.Wrap, Foreground = Brush("TextFillColorSecondaryBrush") });
        }

        // Each fact gets an equal star-sized column, with its value in large type over its label;
        // three facts give three columns of a third each.
        var factsGrid = new Grid { ColumnSpacing = 12 };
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

        // The tab headers carry their counts. The returns tab passes no outstanding label and
        // heads its money column "Refund" instead of "Total".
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
        // The dialog's maximum width resource is raised to 900 so the 760-wide content fits
        // instead of being clipped by the default limit.
        dialog.Resources["ContentDialogMaxWidth"] = 900d;
        await dialog.ShowAsync();
    }

    private async Task ShowReturnDetailAsync(ReturnView? returnView, bool isPurchase)
    {
        var stack = new StackPanel { Spacing = 14, MinWidth = 420 };
        // A null returnView shows only a notice in place of the details, and the dialog still
        // opens.
        if (returnView is null)
        {
            stack.Children.Add(new TextBlock { Text = Ixvinix.Windows.Localization.Strings.T("That return is no longer here."), TextWrapping = TextWrapping.Wrap });
        }
        else
        {
            stack.Children.Add(Hero(returnView));

            if (returnView.Reason is not null)
            {
                stack.Children.Add(Card("Reason", returnView.Reason));
            }

            // isPurchase chooses the supplier or customer card and its fallback name when the
            // return has no party.
            stack.Children.Add(isPurchase
                ? Card("Supplier", returnView.PartyName ?? Ixvinix.Windows.Localization.Strings.T("No supplier"), returnView.PartyPhone)
                : Card("Customer", returnView.PartyName ?? Ixvinix.Windows.Localization.Strings.T("Walk-in Customer"), returnView.PartyPhone));

            if (returnView.Against is not null)
            {
                stack.Children.Add(Card("Against purchase", returnView.Against));
            }

            stack.Children.Add(Card("Payment method", returnView.PaymentMethod));

            // A cancellation reason is shown only when the return is cancelled and a reason was
            // recorded.
            if (returnView.IsCancelled && returnView.CancelReason is not null)
            {
                stack.Children.Add(Card("Why it was cancelled", returnView.CancelReason));
            }

            stack.Children.Add(Items(returnView));
        }

        // The scroll viewer caps the content at 560 pixels high, so a long item list scrolls
        // inside the dialog.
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

    /// <summary>Sends a copy to support once the owner agrees, with their note and the screen's summary.</summary>
    private async Task ConfirmAndSendToSupportAsync(string summary)
    {
        // The description is optional.
        var description = new TextBox
        {
            Header = "What went wrong?",
            PlaceholderText = "Describe the problem you are seeing",
            AcceptsReturn = true,
            TextWrapping = TextWrapping.Wrap,
            MinHeight = 80,
            MaxLength = 2000
        };

        // Close is the default button, so pressing Enter does not send anything.
        var confirmation = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = "Send a copy to support?",
            Content = new StackPanel
            {
                Spacing = 10,
                MinWidth = 380,
                Children =
                {
                    new TextBlock
                    {
                        TextWrapping = TextWrapping.Wrap,
                        Text = "This sends a copy of this till's data — your sales, products, customers and settings — to Ixvinix support, so they can see the problem for themselves. Only do this if support asked you to."
                    },
                    description
                }
            },
            PrimaryButtonText = "Send",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Close
        };

        // Nothing is sent unless Send is pressed.
        if (await confirmation.ShowAsync() != ContentDialogResult.Primary)
            return;

        // This message shows while the upload runs and is replaced by the result
        // SendToSupportAsync returns. The screen's summary goes along below the owner's note.
        Backup.StatusMessage = Strings.T("Sending a copy to support…");
        // The returned message replaces the sending notice, and the owner's note, which may be
        // empty, is combined with the summary before upload.
        Backup.StatusMessage = await Backup.SendToSupportAsync(Lines(description.Text, summary));
    }
}
