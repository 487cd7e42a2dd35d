/*
 * Modal dialogs for the main window: closing a staff shift with an optional cash count and note,
 * confirming a CSV customer or supplier import from a summary of what was read, and a general
 * yes-or-no confirmation. Each dialog is attached to the window through Content.XamlRoot and
 * awaited with ShowAsync. The caller's next step depends only on whether the primary button was
 * chosen. The shift dialog makes its primary button the default, while both confirmations default
 * to Cancel.
 */
using System;
using System.Linq;
using Microsoft.UI;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Application;
using Ixvinix.Application.Hardware;
using Ixvinix.Hardware;
using Ixvinix.Windows.ViewModels;
using WinStorage = global::Windows.Storage;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    /// <summary>
    /// Ask for a number, and say what the drawer should be holding beside it. Cash counted is left
    /// empty when the person closing the till would rather not count it.
    /// </summary>
    async System.Threading.Tasks.Task<(decimal? CashCounted, string? Note)?> AskDrawerCountAsync(ShiftHistoryRow row)
    {
        // The expected amount is awaited before the dialog is built, so the prompt can already
        // show it in money format.
        var expected = await Shift.ExpectedCashAsync(row);
        // An empty NumberBox reports NaN rather than zero; the result conversion below relies on
        // this to tell "not counted" from a count of 0.
        var number = new NumberBox
        {
            Header = Strings.T("Cash counted in the drawer (leave empty if not counted)"),
            SpinButtonPlacementMode = NumberBoxSpinButtonPlacementMode.Hidden,
        };
        var note = new TextBox
        {
            Header = Strings.T("Note (optional)"),
            PlaceholderText = Strings.T("e.g. Closed by manager at end of day"),
        };
        var prompt = new TextBlock
        {
            Text = Strings.T("Expected in the drawer: {0}", Format.Money(expected)),
            TextWrapping = TextWrapping.Wrap,
        };
        // The primary button is the default here, so pressing Enter closes the shift.
        var dialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = Strings.T("Close {0}'s shift?", row.Staff),
            Content = new StackPanel { Spacing = 10, MinWidth = 340, Children = { prompt, number, note } },
            PrimaryButtonText = Strings.T("Close shift"),
            CloseButtonText = Strings.T("Cancel"),
            DefaultButton = ContentDialogButton.Primary,
        };
        // Cancel or any other dismissal returns a null tuple, which is different from closing the
        // shift with CashCounted left null.
        if (await dialog.ShowAsync() != ContentDialogResult.Primary)
            return null;

        // NaN becomes a null count; any other value, including 0, is cast to decimal.
        var text = double.IsNaN(number.Value) ? (decimal?)null : (decimal)number.Value;
        // A note that is blank or only spaces becomes null; any other note is trimmed.
        return (text, string.IsNullOrWhiteSpace(note.Text) ? null : note.Text.Trim());
    }

    /// <summary>
    /// Confirmation for the two record imports, written out with what was read from the file.
    /// </summary>
    async System.Threading.Tasks.Task<bool> ConfirmRecordImportAsync(Ixvinix.Application.RecordImports.RecordImportPlan plan, string fileName)
    {
        string title, lead;
        // Only Customers gets the wording about removing existing records first; every other kind
        // is described as a supplier import.
        if (plan.Kind == Ixvinix.Application.RecordImports.CsvRecordImporter.Kind.Customers)
        {
            title = Strings.T("Import customers from {0}?", fileName);
            // Items.Count decides which message appears, and plan.Count is the number of rows
            // read. When nothing can be entered, the Gaps are joined with spaces.
            lead = plan.Items.Count > 0
                ? Strings.T("{0} rows were read. Every customer already on this till is removed first, then these are entered. The balances come across as carried: the file overwrites whatever balance a person already has.", plan.Count)
                : Strings.T("{0} rows were read, and none of them is complete enough to enter: {1}.", plan.Count, string.Join(" ", plan.Gaps));
        }
        else
        {
            title = Strings.T("Import suppliers from {0}?", fileName);
            lead = plan.Items.Count > 0
                ? Strings.T("{0} rows were read. Any supplier already on this till is updated in place.", plan.Count)
                : Strings.T("{0} rows were read, and none of them is complete enough to enter: {1}.", plan.Count, string.Join(" ", plan.Gaps));
        }

        // At most 12 skipped entries are listed, one per line; with 15 skipped, 12 are shown
        // followed by "(and 3 more)".
        var skipped = plan.Skipped.Count > 0
            ? Strings.T("{0} more could not be read and are left out:", plan.Skipped.Count) + "\n" + string.Join(Environment.NewLine, plan.Skipped.Take(12)) + (plan.Skipped.Count > 12 ? $"\n({Strings.T("and {0} more", plan.Skipped.Count - 12)})" : "")
            : Strings.T("Every row in the file could be read.");
        // Mostly blank rows are only counted, after a blank line, and are never listed.
        if (plan.Warnings.Count > 0)
            skipped += "\n\n" + Strings.T("{0} rows were mostly blank and skipped.", plan.Warnings.Count);

        // Cancel is the default button, so pressing Enter does not start the import.
        var dialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = title,
            Content = lead + "\n\n" + skipped,
            PrimaryButtonText = plan.Kind == Ixvinix.Application.RecordImports.CsvRecordImporter.Kind.Customers ? "Import customers" : "Import suppliers",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Close,
        };
        return await dialog.ShowAsync() == ContentDialogResult.Primary;
    }

    /// <summary>
    /// General confirmation: returns true only when the primary button is chosen, and Cancel is the
    /// default.
    /// </summary>
    async System.Threading.Tasks.Task<bool> Confirm(string title, string content, string primary)
    {
        var dialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = title,
            Content = content,
            PrimaryButtonText = primary,
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Close,
        };
        return await dialog.ShowAsync() == ContentDialogResult.Primary;
    }

}
