using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// Product categories: view, create, rename, describe and delete them. Each row reports
/// how many products are filed under it, because that count is what a delete has to weigh.
/// </summary>
public sealed partial class CategoriesViewModel : ObservableObject
{
    private readonly IProductCategories _categories;
    private readonly ReloadGate _reloads = new();
    private System.Collections.Generic.List<CategoryRow> _all = [];

    public CategoriesViewModel(IProductCategories categories)
    {
        _categories = categories;
    }

    public ObservableCollection<CategoryRow> Rows { get; } = new();

    public string? ShopUuid { get; set; }

    [ObservableProperty]
    private string searchTerm = string.Empty;

    [ObservableProperty]
    private string countText = string.Empty;

    [ObservableProperty]
    private string? statusMessage;

    // -- the form ------------------------------------------------------------------ #

    [ObservableProperty]
    private bool isFormOpen;

    [ObservableProperty]
    private string formTitle = "New category";

    [ObservableProperty]
    private string formName = string.Empty;

    [ObservableProperty]
    private string formDescription = string.Empty;

    [ObservableProperty]
    private string? formError;

    /// <summary>The category being edited, or <c>null</c> while adding a new one.</summary>
    public string? EditingUuid { get; private set; }

    /// <summary>
    /// Raised after any change is saved, so the screens that show categories also can pick
    /// the change up.
    /// </summary>
    public event EventHandler? Changed;

    // -- loading ------------------------------------------------------------------- #

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default)
        => _reloads.RunAsync(() => LoadOnceAsync(cancellationToken));

    private async Task LoadOnceAsync(CancellationToken cancellationToken)
    {
        var shop = ShopUuid;
        // With no shop selected the load does nothing, so the rows from the last shop stay on
        // screen.
        if (shop is null or { Length: 0 })
        {
            return;
        }

        // Both reads run in sequence on the UI context; the rows are only rebuilt after both
        // finish, so a failure in either leaves the previous list in place.
        var categories = await _categories.ListAsync(shop, cancellationToken).ConfigureAwait(true);
        var tallies = await _categories.TalliesAsync(shop, cancellationToken).ConfigureAwait(true);
        // Tallies without a uuid are dropped, since a null key cannot go into the dictionary; the
        // ordinal comparer matches ids exactly, without culture or case folding.
        var counts = tallies.Where(tally => tally.Uuid != null)
            .ToDictionary(tally => tally.Uuid!, tally => tally.ProductCount, StringComparer.Ordinal);

        _all = categories
            .Select(category => new CategoryRow(
                category.Uuid,
                category.Name,
                category.Description,
                counts.GetValueOrDefault(category.Uuid)))
            .ToList();

        // Rebuilding the full list first and filtering afterwards means the current search term
        // survives a reload.
        ApplySearch();
    }

    // -- the form ------------------------------------------------------------------ #

    [RelayCommand]
    public void BeginAdd()
    {
        EditingUuid = null;
        FormTitle = "New category";
        FormName = string.Empty;
        FormDescription = string.Empty;
        FormError = null;
        IsFormOpen = true;
    }

    [RelayCommand]
    public void BeginEdit(CategoryRow row)
    {
        // A null row is ignored rather than thrown, so the form stays as it was.
        if (row is null)
        {
            return;
        }

        EditingUuid = row.Uuid;
        FormTitle = "Edit category";
        FormName = row.Name;
        // A null description becomes an empty string, so the form field always has text to bind
        // to.
        FormDescription = row.Description ?? string.Empty;
        FormError = null;
        IsFormOpen = true;
    }

    [RelayCommand]
    public void CancelForm()
    {
        IsFormOpen = false;
        FormError = null;
    }

    [RelayCommand]
    public async Task SaveAsync()
    {
        var shop = ShopUuid;
        if (shop is null or { Length: 0 })
        {
            FormError = "No shop is selected.";
            return;
        }

        // Saves take no cancellation token, so once they start, leaving the screen cannot stop a
        // write partway.
        var result = EditingUuid is null
            ? await _categories.CreateAsync(shop, FormName, FormDescription, CancellationToken.None)
                .ConfigureAwait(true)
            : await _categories.UpdateAsync(shop, EditingUuid, FormName, FormDescription, CancellationToken.None)
                .ConfigureAwait(true);

        if (!result.Succeeded)
        {
            FormError = result.Error;
            return;
        }

        // The form closes only on success; on failure it stays open with the error so the typed
        // values are kept.
        IsFormOpen = false;
        FormError = null;
        // Listeners are told only after the reload, so this screen already shows the saved state
        // when they react.
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        Changed?.Invoke(this, EventArgs.Empty);
    }

    // -- delete -------------------------------------------------------------------- #

    /// <summary>
    /// Deletes the row. The caller is expected to have asked first — <see cref="DeleteQuestion"/>
    /// produces the wording, because a category still holding products should be worded
    /// differently from one that is empty. With a <paramref name="successor"/> its products move
    /// to that category first.
    /// </summary>
    public async Task<bool> DeleteAsync(CategoryRow row, Guid? successor = null)
    {
        ArgumentNullException.ThrowIfNull(row);

        var shop = ShopUuid;
        if (shop is null or { Length: 0 })
        {
            return false;
        }

        // Deletes go by uuid, so a rename made since the row was loaded does not affect which
        // category is removed.
        var result = await _categories.DeleteAsync(shop, row.Uuid, successor?.ToString(), CancellationToken.None)
            .ConfigureAwait(true);
        if (!result.Succeeded)
        {
            // A delete failure goes to the status line rather than the form error, because no form
            // is open during a delete.
            StatusMessage = result.Error;
            return false;
        }

        StatusMessage = null;
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        Changed?.Invoke(this, EventArgs.Empty);
        return true;
    }

    /// <summary>
    /// The wording for the two-step delete: a warning appears only when the category still
    /// holds products, because those products survive as uncategorised rather than vanish.
    /// </summary>
    public static string DeleteQuestion(CategoryRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        // The check is on the count, so a category the tallies never listed gets the empty
        // wording.
        return row.ProductCount == 0
            ? "Nothing is filed under it."
            : Strings.T(
                "Its {0} stay in the catalogue with their stock, and read as uncategorised.",
                row.CountText);
    }

    // -- filtering ------------------------------------------------------------------ #

    partial void OnSearchTermChanged(string value) => ApplySearch();

    private void ApplySearch()
    {
        // The term is trimmed, so a search of only spaces shows every row.
        var term = SearchTerm.Trim();
        var filtered = term.Length == 0
            ? _all
            : _all.Where(row => row.Name.Contains(term, StringComparison.OrdinalIgnoreCase)
                || (row.Description?.Contains(term, StringComparison.OrdinalIgnoreCase) ?? false))
                .ToList();

        Rows.Clear();
        foreach (var row in filtered)
        {
            Rows.Add(row);
        }

        // The count covers every category, not just the filtered ones, so a search never changes
        // it; a single category reads "1 category", and zero or more than one read as a plural.
        CountText = _all.Count == 1
            ? "1 category"
            : _all.Count.ToString(CultureInfo.InvariantCulture) + " categories";
        // An empty list gets its own message ahead of the no-match one, so a blank search on an
        // empty shop never reports that nothing matches.
        StatusMessage = _all.Count == 0
            ? "No categories yet. Add one, or they arrive with the next sync."
            : filtered.Count == 0
                ? Strings.T("No category matches “{0}”.", term)
                : null;
    }
}
