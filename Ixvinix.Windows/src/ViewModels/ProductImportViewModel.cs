using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// Backs the Products → Import tab: pick a spreadsheet, preview what would change, import it.
///
/// Two tasks the tab has to keep apart: reading and parsing the file, and saving the
/// products. Reading is where a large catalogue spends its time and where a
/// bad spreadsheet fails, so it happens first and on its own, leaving the tab open for another
/// file if this one is wrong. Saving is the part that gets slow, so it has the progress bar.
/// </summary>
public sealed partial class ProductImportViewModel : ObservableObject
{
    private readonly ISpreadsheetReader _reader;
    private readonly ProductImportService _service;

    /// <summary>
    /// The most categories the plan summary names before falling back to a count. Every row's
    /// category resolves against the database, so this list scales with the file, and on a real
    /// catalogue it can be well over a hundred. Spelled out that far it would become a wall of
    /// text that pushes the Import button off the bottom of the window.
    ///
    /// Five names is what "Creates 5 new categories: Bakery, Beverages, ... and 122 more" works
    /// out to: enough to recognise the file, short enough to stay one line.
    /// </summary>
    private const int CategoriesNamed = 5;

    private ProductImportPlan? _plan;

    public ProductImportViewModel(ISpreadsheetReader reader, ProductImportService service)
    {
        _reader = reader;
        _service = service;
    }

    /// <summary>
    /// Which shop the products go into.
    /// </summary>
    public string? ShopUuid { get; set; }

    public ObservableCollection<ImportPreviewRow> Rows { get; } = new();
    public ObservableCollection<string> Failures { get; } = new();

    /// <summary>
    /// Something on this tab changed the catalogue: products were imported, or a category or
    /// unit was created to file them under.
    ///
    /// Raised for any import that created something rather than only for a clean one, because
    /// categories are created before products are written and a failed half-saved import has
    /// already added rows to that list.
    /// </summary>
    public event EventHandler? Changed;

    [ObservableProperty]
    private string? _fileName;

    [ObservableProperty]
    private string? _error;

    [ObservableProperty]
    private bool _hasError;

    [ObservableProperty]
    private bool _hasPlan;

    [ObservableProperty]
    private bool _isReading;

    [ObservableProperty]
    private bool _isImporting;

    [ObservableProperty, NotifyCanExecuteChangedFor(nameof(ImportCommand))]
    private bool _canImport;

    [ObservableProperty]
    private string _summaryText = string.Empty;

    [ObservableProperty]
    private string? _newCategoriesText;

    [ObservableProperty]
    private string _importButtonText = "Import";

    [ObservableProperty]
    private double _progress;

    [ObservableProperty]
    private double _progressMaximum = 1;

    [ObservableProperty]
    private string? _progressText;

    [ObservableProperty]
    private bool _hasResult;

    [ObservableProperty]
    private string? _resultText;

    [ObservableProperty]
    private bool _hasFailures;

    [ObservableProperty]
    private bool _showSkippedOnly;

    /// <summary>
    /// What this tab expects the sheet to contain. Shown in the empty state, where a salesperson
    /// with a different file is most likely to be standing.
    /// </summary>
    public static string RequiredColumnsText { get; } =
        string.Join(", ", ProductImportFormat.RequiredColumns);

    public static string OptionalColumnsText { get; } =
        string.Join(", ", ProductImportFormat.OptionalColumns);

    public bool ShowsIntro => !HasPlan;

    /// <summary>
    /// A file may not be a spreadsheet at all, or may be one Excel has open and exclusively
    /// locked; both land in the one error message rather than escaping out of the button.
    /// </summary>
    public async Task OpenAsync(string path, CancellationToken cancellationToken)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(path);

        // Captured once so the plan and the import it was built for always target the same shop,
        // even if ShopUuid changes during the read.
        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop))
        {
            Error = "No shop is selected.";
            return;
        }

        // Dropping the old plan first keeps the Import button from acting on the previous file
        // while this one is read.
        ClearPlan();
        ClearResult();
        Error = null;
        FileName = Path.GetFileName(path);
        IsReading = true;
        try
        {
            // Reading and planning run on the thread pool; ConfigureAwait(true) brings the rest
            // back to the UI thread, which owns the bound properties and collections.
            var plan = await Task.Run(async () =>
            {
                var grid = _reader.Read(path);
                var parsed = ProductImportFormat.Parse(grid);
                return await _service.PlanAsync(shop!, parsed, cancellationToken).ConfigureAwait(false);
            }, cancellationToken).ConfigureAwait(true);

            // A plan-level error shows no plan, so _plan stays null and Import stays disabled.
            if (plan.Error is { } problem)
            {
                Error = problem;
                return;
            }

            ShowPlan(plan);
        }
        catch (SpreadsheetException problem)
        {
            Error = problem.Message;
        }
        catch (Exception problem) when (problem is IOException or UnauthorizedAccessException)
        {
            Error = "The file could not be opened. If it is open in Excel, close it there and try again.";
        }
        finally
        {
            IsReading = false;
            // ShowPlan never refreshes CanImport itself, so this is the only place the Import
            // button can become enabled after a read, once IsReading is back to false.
            RefreshCanImport();
        }
    }

    [RelayCommand(CanExecute = nameof(CanImport))]
    public async Task ImportAsync()
    {
        // Snapshots, because ClearPlan later nulls _plan and ShopUuid can be changed from outside
        // while the import runs.
        var plan = _plan;
        var shop = ShopUuid;
        if (plan is null || string.IsNullOrEmpty(shop)) return;

        var total = plan.ReadyCount;

        IsImporting = true;
        Progress = 0;
        // Keeps the bar's maximum above zero even for a plan with nothing ready: total 0 gives a
        // maximum of 1.
        ProgressMaximum = Math.Max(total, 1);
        ProgressText = $"Importing 0 of {total}…";
        // IsImporting is already true here, so this disables the button before the first await and
        // a second click cannot start a second import.
        RefreshCanImport();

        // Progress<T> captures this UI context, so each report is marshalled onto the
        // dispatcher thread the bar lives on.
        var progress = new Progress<int>(done =>
        {
            Progress = done;
            ProgressText = Localization.Strings.T("Importing {0} of {1}…", done, total);
        });

        ProductImportResult result;
        try
        {
            // CancellationToken.None, not the tab's own token: a half-finished catalogue is not
            // something anyone asks for by tapping away.
            result = await Task.Run(() => _service.ImportAsync(shop, plan, progress, CancellationToken.None)).ConfigureAwait(true);
        }
        finally
        {
            IsImporting = false;
            ProgressText = null;
        }

        var skipped = plan.SkippedCount;
        // Clearing the plan means the same plan can never be imported twice; the tab needs a new
        // file or Start Over.
        ClearPlan();
        ShowResult(result, skipped);

        // Anything created counts, not only a clean run: categories are written before products,
        // so a half-saved import has already added rows the page above is not showing.
        if (result.Imported > 0 || result.CategoriesCreated > 0 || result.UnitsCreated > 0)
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    [RelayCommand]
    public void StartOver()
    {
        ClearPlan();
        ClearResult();
        FileName = null;
        Error = null;
    }

    /// <summary>
    /// Called after the import template has been written. Nothing is known about the
    /// file yet, so the note is all there is to say.
    /// </summary>
    public void TemplateSaved(string path)
    {
        Error = null;
        ClearResult();
        HasResult = true;
        ResultText = Localization.Strings.T("Template saved to {0}. Fill it in, save it, then choose it here.", path);
    }

    private void ShowPlan(ProductImportPlan plan)
    {
        _plan = plan;

        var ready = plan.ReadyCount;
        var skipped = plan.SkippedCount;

        SummaryText = skipped == 0
            ? Localization.Strings.T("{0} ready to import.", Products(ready))
            : Localization.Strings.T("{0} ready to import · {1} skipped.", Products(ready), skipped.ToString(CultureInfo.InvariantCulture));

        var categories = plan.NewCategories;
        // With 127 new categories this names the first 5 and ends "and 122 more."
        NewCategoriesText = categories.Count switch
        {
            0 => null,
            1 => Localization.Strings.T("Creates 1 new category: {0}.", categories[0]),
            var count when count <= CategoriesNamed =>
                $"Creates {categories.Count} new categories: {string.Join(", ", categories)}.",
            _ =>
                $"Creates {categories.Count} new categories: {string.Join(", ", categories.Take(CategoriesNamed))} " +
                $"and {categories.Count - CategoriesNamed} more.",
        };

        var units = plan.NewUnits;
        if (units.Count > 0)
        {
            // The unit's name: a shopkeeper who wrote "Plate" recognises the word when
            // they see it, where "pc" would read as something new and wrong.
            var text = units.Count == 1
                ? Localization.Strings.T("Creates 1 new unit: {0}.", units[0].Name)
                : Localization.Strings.T("Creates {0} new units: {1}.", units.Count, string.Join(", ", units.Select(unit => unit.Name)));
            // Units share the categories line, on a new line of their own, so the summary needs no
            // extra binding.
            NewCategoriesText = NewCategoriesText is null ? text : NewCategoriesText + Environment.NewLine + text;
        }

        // A plan with nothing ready still shows, but with a label that says why the button is
        // disabled.
        ImportButtonText = ready switch
        {
            0 => "Nothing to import",
            _ => Localization.Strings.T("Import {0}", Products(ready)),
        };

        // Setting this raises OnShowSkippedOnlyChanged only when the value actually changes, so
        // the explicit ApplyFilter below is still needed when the filter was already off.
        ShowSkippedOnly = false;
        HasPlan = true;
        ApplyFilter();
    }

    private void ShowResult(ProductImportResult result, int skipped)
    {
        var lines = new System.Collections.Generic.List<string>();

        lines.Add(Localization.Strings.T("Imported {0}.", Products(result.Imported)));

        if (result.CategoriesCreated > 0)
        {
            lines.Add(result.CategoriesCreated == 1
                ? "Created 1 category."
                : Localization.Strings.T("Created {0} categories.", result.CategoriesCreated));
        }

        if (result.UnitsCreated > 0)
        {
            lines.Add(result.UnitsCreated == 1
                ? Localization.Strings.T("Created 1 unit.")
                : Localization.Strings.T("Created {0} units.", result.UnitsCreated));
        }

        if (skipped > 0)
        {
            lines.Add(skipped == 1
                ? "1 row was skipped."
                : Localization.Strings.T("{0} rows were skipped.", skipped));
        }

        if (result.Failures.Count > 0)
        {
            lines.Add(result.Failures.Count == 1
                ? "1 row could not be saved:"
                : Localization.Strings.T("{0} rows could not be saved:", result.Failures.Count));
        }

        // Replaced rather than appended, so only the latest import's failures are listed.
        Failures.Clear();
        foreach (var failure in result.Failures)
        {
            Failures.Add(failure);
        }
        HasFailures = Failures.Count > 0;

        // The lines are joined with spaces into one paragraph; the failure list itself is shown
        // separately through Failures.
        ResultText = string.Join(" ", lines);
        HasResult = true;
    }

    private void ClearPlan()
    {
        _plan = null;
        Rows.Clear();
        HasPlan = false;
        SummaryText = string.Empty;
        NewCategoriesText = null;
        ShowSkippedOnly = false;
        RefreshCanImport();
    }

    private void ClearResult()
    {
        HasResult = false;
        ResultText = null;
        Failures.Clear();
        HasFailures = false;
    }

    private void ApplyFilter()
    {
        Rows.Clear();
        if (_plan is null) return;

        // With the filter off every row is shown; with it on, only rows that are not ready.
        foreach (var row in _plan.Rows.Where(row => !ShowSkippedOnly || !row.IsReady))
        {
            Rows.Add(new ImportPreviewRow(row));
        }
    }

    private void RefreshCanImport()
    {
        var plan = _plan;
        // Import is allowed only with a plan that has at least one ready row, and never while a
        // read or an import is in progress.
        CanImport = plan is not null && plan.ReadyCount > 0 && !IsReading && !IsImporting;
    }

    private static string Products(int count) =>
        count == 1
            ? "1 product"
            : count.ToString(CultureInfo.InvariantCulture) + " products";

    /// <summary>
    /// An empty string counts as no error, same as null.
    /// </summary>
    partial void OnErrorChanged(string? value) => HasError = !string.IsNullOrEmpty(value);

    /// <summary>
    /// ShowsIntro is computed, so it has to be announced by hand whenever HasPlan changes.
    /// </summary>
    partial void OnHasPlanChanged(bool value) => OnPropertyChanged(nameof(ShowsIntro));

    partial void OnShowSkippedOnlyChanged(bool value) => ApplyFilter();
}
