/*
 * Gives three import buttons one shared path, in which each click passes its record kind to
 * ImportRecordsAsync. AttachRecordImports stores the import service and spreadsheet reader in
 * fields. Noun and ImportTitle turn a kind into localised text, and any kind other than customers
 * or suppliers is worded as expenses. For example, Noun with customers gives "1 customer" for a
 * count of 1 and "3 customers" for 3, and a count of 0 also takes the plural form.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.RecordImports;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows;

/// <summary>
/// Imports customers, suppliers and expenses from a spreadsheet.
/// </summary>
public sealed partial class MainWindow
{
    private void AttachRecordImports(RecordImportService imports, ISpreadsheetReader spreadsheets)
    {
        // Both values are kept in fields rather than passed to each handler, so every import
        // button works from the same service and reader.
        _recordImports = imports;
        _spreadsheets = spreadsheets;
    }

    private async void OnImportCustomersClick(object sender, RoutedEventArgs e)
        => await ImportRecordsAsync(RecordImportKind.Customers);

    private async void OnImportSuppliersClick(object sender, RoutedEventArgs e)
        => await ImportRecordsAsync(RecordImportKind.Suppliers);

    private async void OnImportExpensesClick(object sender, RoutedEventArgs e)
        => await ImportRecordsAsync(RecordImportKind.Expenses);

    /// <summary>The count with the singular or plural noun for the kind of record.</summary>
    private static string Noun(RecordImportKind kind, int count) => kind switch
    {
        RecordImportKind.Customers => count == 1 ? Strings.T("1 customer") : Strings.T("{0} customers", count),
        RecordImportKind.Suppliers => count == 1 ? Strings.T("1 supplier") : Strings.T("{0} suppliers", count),
        _ => count == 1 ? Strings.T("1 expense") : Strings.T("{0} expenses", count),
    };

    /// <summary>
    /// Like Noun, any kind other than customers or suppliers falls through to the expenses title.
    /// </summary>
    private static string ImportTitle(RecordImportKind kind) => kind switch
    {
        RecordImportKind.Customers => Strings.T("Import customers"),
        RecordImportKind.Suppliers => Strings.T("Import suppliers"),
        _ => Strings.T("Import expenses"),
    };
}
