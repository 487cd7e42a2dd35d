using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Expenses;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>One row of the category list, with its display values worked out once. <c>x:Bind</c> sets cell text in the generated code, so a dash must already be a dash.</summary>
public sealed record ExpenseCategoryRow(ExpenseCategorySummary Category)
{
    /// <summary>The category's name.</summary>
    public string Name => Category.Name;

    /// <summary>How many expenses sit in the category, and its description beside.</summary>
    public string Detail =>
        Category.ExpenseCount == 0 ? Category.Description ?? "No expenses yet" :
        (Category.ExpenseCount == 1 ? "1 expense" : Category.ExpenseCount.ToString(CultureInfo.InvariantCulture) + " expenses")
            + (Category.Description is { } note ? " · " + note : string.Empty);

    /// <summary>What the category has cost in all, or nothing when it holds no expenses.</summary>
    public string Spent => Category.ExpenseCount == 0 ? string.Empty : Format.Money(Category.Spent);

    /// <summary>The description, or a dash when there is none.</summary>
    public string DescriptionText => string.IsNullOrWhiteSpace(Category.Description) ? "—" : Category.Description!;

    /// <summary>How many expenses sit in the category, already formatted.</summary>
    public string CountText => Category.ExpenseCount.ToString("N0", CultureInfo.CurrentCulture);

    /// <summary>What the category has cost in all, already formatted, or a dash when it holds no expenses.</summary>
    public string SpentText => Category.ExpenseCount == 0 ? "—" : Format.Money(Category.Spent);
}

/// <summary>Drives the native shell's expense categories screen: the list, and one form to add a category and to edit the one selected. Work happens through <see cref="IExpenseCategories" />, and the screen shows what each change answers.</summary>
public sealed partial class ExpenseCategoriesViewModel : ObservableObject
{
    private readonly IExpenseCategories _categories;
    private readonly ReloadGate _reloads = new();

    /// <summary>The categories, in their stored order, each with its display values worked out once.</summary>
    public ObservableCollection<ExpenseCategoryRow> Rows { get; } = new();

    /// <summary>Creates the screen's view model.</summary>
    public ExpenseCategoriesViewModel(IExpenseCategories categories)
    {
        _categories = categories;
    }

    /// <summary>Shows the categories of one shop; the shell fills this before it loads the screen.</summary>
    public string? ShopUuid { get; set; }

    /// <summary>The category the form is editing, or null when the form adds a new category.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsEditing), nameof(FormTitle), nameof(SaveText))]
    private ExpenseCategoryRow? selected;

    /// <summary>True when the form edits a category the list already shows.</summary>
    public bool IsEditing => Selected is not null;

    /// <summary>The form's title: adding a new category, or naming the one being edited.</summary>
    public string FormTitle => Selected is null ? "New category" : Strings.T("Edit {0}", Selected.Name);

    /// <summary>The form's save button, which reads differently while a category is open for editing.</summary>
    public string SaveText => Selected is null ? "Add category" : "Save changes";

    /// <summary>The form's name field.</summary>
    [ObservableProperty]
    private string name = string.Empty;

    /// <summary>The form's description field.</summary>
    [ObservableProperty]
    private string description = string.Empty;

    /// <summary>The validation message the last save produced, if any, such as a category that already has the name. Cleared when another category is selected and when a save starts.</summary>
    [ObservableProperty]
    private string? formError;

    /// <summary>A message about the last change, such as a category added, saved or deleted, or why a delete failed.</summary>
    [ObservableProperty]
    private string? statusMessage;

    /// <summary>How many categories the list shows, such as "1 category" or "4 categories", formatted once when the list is built.</summary>
    [ObservableProperty]
    private string countText = string.Empty;

    /// <summary>Reloads the visible shop's categories through the reload gate.</summary>
    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) =>
        _reloads.RunAsync(async () =>
        {
            // With no shop set there is nothing to list, and the rows keep what they held.
            if (ShopUuid is not { Length: > 0 })
            {
                return;
            }
            // The selection's id is kept across the rebuild, because the old row objects are
            // replaced. If the category is gone, Selected becomes null and the form returns to
            // adding.
            var keep = Selected?.Category.Uuid;
            var list = await _categories.ListAsync(ShopUuid, cancellationToken).ConfigureAwait(true);
            Rows.Clear();
            foreach (var row in list)
            {
                Rows.Add(new ExpenseCategoryRow(row));
            }
            // The count text is formatted with the invariant culture and is not localised, the
            // same as the row detail text.
            CountText = list.Count == 1 ? "1 category" : list.Count.ToString(CultureInfo.InvariantCulture) + " categories";
            // Setting Selected runs OnSelectedChanged, which refills the fields from the stored
            // values. After an edit this shows what was actually saved.
            Selected = Rows.FirstOrDefault(row => row.Category.Uuid == keep);
        });

    /// <summary>Clears the form so the next save creates a category.</summary>
    [RelayCommand]
    public void New() => Selected = null;

    /// <summary>Saves the form: adds a new category, or renames and redescribes the selected one.</summary>
    [RelayCommand]
    public async Task SaveAsync()
    {
        // The old error is cleared first, so a stale error never sits beside a new result.
        FormError = null;
        if (ShopUuid is not { Length: > 0 })
        {
            return;
        }
        // The selection is captured before the awaits, so a selection change during the call can't
        // turn an add into an edit.
        var editing = Selected;
        var result = editing is null
            ? await _categories.CreateAsync(ShopUuid, Name, Description).ConfigureAwait(true)
            : await _categories.UpdateAsync(ShopUuid, editing.Category.Uuid, Name, Description).ConfigureAwait(true);
        // On failure the fields are left as typed, so the user can correct them and try again.
        if (!result.Succeeded)
        {
            FormError = result.Error;
            return;
        }
        // The message uses the trimmed name the user typed, not the stored one.
        StatusMessage = editing is null ? Name.Trim() + " added." : Name.Trim() + " saved.";
        if (editing is null)
        {
            // Only an add clears the fields. An edit keeps its row selected, and the reload
            // refills it.
            Name = string.Empty;
            Description = string.Empty;
        }
        // CancellationToken.None is used so this reload isn't tied to any running load's token.
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
    }

    /// <summary>Deletes a category from the shop.</summary>
    public async Task DeleteAsync(ExpenseCategoryRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        if (ShopUuid is not { Length: > 0 })
        {
            return;
        }
        var result = await _categories.DeleteAsync(ShopUuid, row.Category.Uuid).ConfigureAwait(true);
        // A failed delete puts the failure reason in the status line, not in the form error.
        StatusMessage = result.Succeeded ? row.Name + " deleted." : result.Error;
        // The selection is dropped before the reload, so the form doesn't go on editing a deleted
        // category. On failure, the edit the user had open is dropped too.
        if (Selected?.Category.Uuid == row.Category.Uuid)
        {
            Selected = null;
        }
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
    }

    partial void OnSelectedChanged(ExpenseCategoryRow? value)
    {
        // Selecting a row replaces the fields outright, so any unsaved edits are lost. A null
        // selection blanks them for a new category.
        Name = value?.Name ?? string.Empty;
        Description = value?.Category.Description ?? string.Empty;
        FormError = null;
    }
}
