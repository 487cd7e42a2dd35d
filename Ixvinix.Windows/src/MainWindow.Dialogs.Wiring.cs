/*
 * Connects dialog controls to the services behind them and reports any error inside the open
 * dialog. The Attach methods add handlers and open nothing themselves, so they must run before the
 * dialog is shown, and each call adds another handler. Handlers that await take a deferral so the
 * dialog waits for the result. A non-null message from a service means failure: it is shown and
 * the dialog stays open, while null lets it close. PortionAmountDialog builds and shows its own
 * dialog and returns the chosen amount, or null if none was chosen.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Ixvinix.Application.RecordImports;
using Ixvinix.Windows.ViewModels;
using System.Globalization;
using Windows.System;
using static Ixvinix.Windows.Localization.Strings;

namespace Ixvinix.Windows;

/// The main screens of the POS — the page tabs and the pages themselves.
public sealed partial class MainWindow
{
    /// <summary>
    /// Reads the Tag of each ticked CheckBox among the panel's direct children, which must hold the
    /// printer code string; other children, and boxes left unticked or indeterminate, are skipped.
    /// </summary>
    private static IReadOnlyList<string> SelectedPrinterCodes(Microsoft.UI.Xaml.Controls.Panel list) => [.. list.Children.OfType<CheckBox>().Where(box => box.IsChecked == true).Select(box => (string)box.Tag!)];

    private void AttachAttachableSearch(ContentDialog dialog, ComboBox kinds, TextBox search, ListView results, TextBlock note, Microsoft.UI.Dispatching.DispatcherQueueTimer debounce)
    {
        // Looks up the note for the selected kind and search text and shows it translated, or
        // shows blank when the lookup returns null.
        async Task refreshNote() => note.Text = T(await Notifications.FindAttachableAsync((string)kinds.SelectedItem, search.Text) ?? string.Empty);

        debounce.Tick += async (_, _) => await refreshNote();
        kinds.SelectionChanged += async (_, _) => await refreshNote();
        // Restarting the timer on every keystroke debounces the lookup, so Tick runs it only after
        // typing has paused for the timer's interval.
        search.TextChanged += (_, _) =>
        {
            debounce.Stop();
            debounce.Start();
        };
        // The primary button is usable only while a result row is selected.
        results.SelectionChanged += (_, _) => dialog.IsPrimaryButtonEnabled = results.SelectedItem != null;
    }

    private void AttachPlanSubmit(ContentDialog dialog, PlanRow plan, TextBox reference, TextBox phone, TextBox notes, TextBlock error)
    {
        dialog.PrimaryButtonClick += async (_, args) =>
        {
            // The deferral keeps the dialog open while the submit is awaited, and finally releases
            // it even if the submit throws.
            var deferral = args.GetDeferral();
            try
            {
                var message = await Plans.SubmitAsync(plan, reference.Text, phone.Text, notes.Text);
                error.Text = T(message ?? string.Empty);
                args.Cancel = message != null;
            }
            finally { deferral.Complete(); }
        };
    }

    /// <summary>
    /// A quantity can be chosen in three ways: a tile, Enter in the box, or the primary button.
    /// Closing by any other route returns null.
    /// </summary>
    private async Task<MeasuredAmount?> PortionAmountDialog(PortionAmountViewModel amount, XamlRoot root)
    {
        var box = new TextBox { Text = amount.AmountText, InputScope = new InputScope { Names = { new InputScopeName(InputScopeNameValue.Number) } } };
        var total = new TextBlock();
        var stockWarning = new TextBlock { Opacity = 0.7 };
        MeasuredAmount? chosen = null;

        var dialog = new ContentDialog
        {
            Title = T("Portion size"),
            PrimaryButtonText = T("OK"),
            CloseButtonText = T("Cancel"),
            DefaultButton = ContentDialogButton.Primary,
            XamlRoot = root
        };
        var tileWarning = new TextBlock { Foreground = Brush("SystemFillColorCriticalBrush"), Visibility = Visibility.Collapsed };
        dialog.Content = new StackPanel
        {
            Spacing = 8,
            Width = DialogWidth,
            Children =
            {
                new TextBlock { Text = amount.Caption, TextWrapping = TextWrapping.Wrap },
                box, stockWarning, total, PortionTiles(amount.Tiles, t =>
                {
                    var quantity = amount.Choose(t);
                    // A tile the view model accepts closes the dialog at once; a refused tile
                    // shows the view model's warning and leaves the dialog open.
                    if (quantity != null) { chosen = quantity; dialog.Hide(); return;
                    }
                    tileWarning.Text = amount.TileWarning;
                    tileWarning.Visibility = Visibility.Visible;
                }), tileWarning
            }
        };

        box.TextChanged += (_, _) => amount.AmountText = box.Text;
        box.KeyDown += (_, args) =>
        {
            if (args.Key != VirtualKey.Enter) return;
            var quantity = amount.Confirm();
            if (quantity == null) return;
            chosen = quantity;
            // Marking Enter handled stops the dialog from handling the same key press again after
            // the quantity has been confirmed here.
            args.Handled = true;
            dialog.Hide();
        };
        // Selecting all the prefilled text lets the first keystroke replace it.
        box.Loaded += (_, _) => { box.Focus(FocusState.Programmatic); box.SelectAll(); };
        // On any property change, the total, the stock warning and the primary button are all
        // refreshed from the view model.
        amount.PropertyChanged += (_, _) =>
        {
            total.Text = $"Total {amount.TotalText}";
            stockWarning.Text = amount.StockWarning ?? string.Empty;
            dialog.IsPrimaryButtonEnabled = amount.CanConfirm;
        };
        dialog.PrimaryButtonClick += (_, args) =>
        {
            chosen = amount.Confirm();
            // A null confirmation keeps the dialog open so the amount can be corrected.
            args.Cancel = chosen == null;
        };
        await dialog.ShowAsyncSafe();
        return chosen;
    }

    private void AttachSaveTemplate(ButtonBase button, RecordImportPlan plan) => button.Click += async (_, _) => await SaveRecordTemplateAsync(plan.Kind);

    private void AttachCancelSale(ContentDialog dialog, TextBox fee, RadioButtons resalable, TextBox reason, TextBlock error)
    {
        dialog.PrimaryButtonClick += async (_, args) =>
        {
            var deferral = args.GetDeferral();
            try
            {
                // An empty fee counts as zero. Commas are removed before an invariant parse, so
                // "1,250.50" becomes "1250.50" and then 1250.50.
                var value = 0m;
                var text = fee.Text.Trim();
                if (text is { Length: > 0 } && !decimal.TryParse(text.Replace(",", string.Empty, StringComparison.Ordinal), NumberStyles.Number, CultureInfo.InvariantCulture, out value))
                {
                    error.Text = T("The fee should be a number.");
                    args.Cancel = true;
                    return;
                }
                // The first option of the radio group is taken as meaning the item can be resold.
                var message = await History.CancelSaleAsync(resalable.SelectedIndex == 0, reason.Text, value);
                if (message != null)
                {
                    error.Text = message;
                    args.Cancel = true;
                }
            }
            finally { deferral.Complete(); }
        };
    }

    private void AttachMoveDate(ContentDialog dialog, CalendarDatePicker picker, TextBlock error)
    {
        dialog.PrimaryButtonClick += async (_, args) =>
        {
            var deferral = args.GetDeferral();
            try
            {
                // With no day picked, the dialog stays open and asks for one.
                if (picker.Date is not { } date)
                {
                    error.Text = T("Choose a day.");
                    args.Cancel = true;
                    return;
                }
                // Only the calendar day is passed on, and the time of day is dropped.
                var message = await History.MoveDateAsync(DateOnly.FromDateTime(date.Date));
                if (message != null)
                {
                    error.Text = message;
                    args.Cancel = true;
                }
            }
            finally { deferral.Complete(); }
        };
    }
}
