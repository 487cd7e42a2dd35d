using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.RecordImports;
using Ixvinix.Application.Returns;
using Ixvinix.Application.Sales;
using Ixvinix.Contracts.Auth;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

// Customer and supplier spreadsheets share one way of behaving: pick a
// workbook, look at what the cashier is about to do instead of doing it,
// import, and report.
public sealed partial class MainWindow
{
    /// <summary>
    /// Runs the whole import for one kind of record: file, parse, plan, confirmation, write,
    /// report, then a reload of the matching list.
    /// </summary>
    private async Task ImportRecordsAsync(RecordImportKind kind)
    {
        // With no shop there is nothing to import into, so this returns before a file picker is
        // shown.
        var shop = Shell.ShopUuid;
        if (string.IsNullOrEmpty(shop))
        {
            return;
        }

        // A null path means the picker was dismissed; that ends the import silently.
        var path = await ChooseRecordFileAsync(kind);
        if (path is null)
        {
            return;
        }

        RecordImportPlan plan;
        try
        {
            var parsed = RecordImportFormat.Parse(kind, _spreadsheets!.Read(path));
            // A session with no user id is planned under 0.
            plan = await _recordImports!.PlanAsync(shop, Shell.Session.UserId ?? 0, parsed);

            // Nothing is written until the cashier has seen the plan and
            // agreed.
        }
        catch (SpreadsheetException ex)
        {
            // A workbook that cannot be read still reaches the confirmation, as a failed plan, so
            // the cashier sees why nothing will be added.
            plan = RecordImportPlan.Failed(kind, ex.Message);
        }

        // Declining the preview writes nothing.
        if (!await ConfirmRecordImportAsync(plan, Path.GetFileName(path)))
        {
            return;
        }

        var result = await _recordImports!.ImportAsync(shop, plan);

        // Example: 3 customers imported, 2 categories created and 1 row skipped reads "Imported 3
        // customers. Created 2 categories. 1 row was skipped."
        var message = Strings.T("Imported {0}.", Noun(kind, result.Imported));
        if (result.CategoriesCreated > 0)
        {
            message += " " + (result.CategoriesCreated == 1
                ? Strings.T("Created 1 category.")
                : Strings.T("Created {0} categories.", result.CategoriesCreated));
        }

        if (plan.SkippedCount > 0)
        {
            message += " " + (plan.SkippedCount == 1
                ? Strings.T("1 row was skipped.")
                : Strings.T("{0} rows were skipped.", plan.SkippedCount));
        }

        if (result.Failures.Count > 0)
        {
            // Only the first failure is quoted; the count covers the rest.
            message += " " + Strings.T("{0} could not be saved: {1}", result.Failures.Count, result.Failures[0]);
        }

        // Any imported record counts as success, even when some rows failed or were skipped; zero
        // imported shows as an error.
        var severity = result.Imported > 0
            ? Microsoft.UI.Xaml.Controls.InfoBarSeverity.Success
            : Microsoft.UI.Xaml.Controls.InfoBarSeverity.Error;
        Toasts.Show(message, severity);

        switch (kind)
        {
            // A new customer lands in the directory immediately, so a sale can
            // be attributed to them without leaving the screen.
            case RecordImportKind.Customers:
                // The reload is not awaited, so the toast and pending count do not wait for the
                // list.
                _ = Customers.LoadAsync(CancellationToken.None);
                break;

            // Suppliers likewise, so a purchase can be attributed without a
            // detour.
            case RecordImportKind.Suppliers:
                _ = Suppliers.LoadAsync(CancellationToken.None);
                break;

            default:
                // Expense imports can create categories, so both the expenses and their categories
                // are reloaded together.
                _ = Task.WhenAll(Expenses.LoadAsync(CancellationToken.None), ExpenseCategories.LoadAsync(CancellationToken.None));
                break;
        }

        await Shell.RefreshPendingAsync();
    }
}
