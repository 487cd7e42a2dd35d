/*
 * Shows one shop's expenses for a chosen period, with totals, a comparison with the previous
 * period, each category's share, and a form to add or change an expense. Each change to the
 * category filter, search term, sort choice or amount bounds starts a fresh load. Every load goes
 * through one ReloadGate, refreshes the category and payment-method lists, queries the store, and
 * then applies the amount bounds and sort in memory. The form commands write through
 * ExpenseHandler and deletes go through IExpenses. After either succeeds, the view reloads and
 * raises Changed.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Expenses;
using Ixvinix.Application.Sales;
namespace Ixvinix.Windows.ViewModels;
/// <summary>A period's expenses, with every category's share of them and a form to record or change one.</summary>
public sealed partial class ExpensesViewModel : ObservableObject
{
    public ObservableCollection<ExpenseRow> Rows { get; } = new();
    /// <summary>
    /// One row per category name, holding its summed amount and its percent of the period total,
    /// largest amount first.
    /// </summary>
    public ObservableCollection<ShareRow> ByCategory { get; } = new();
    /// <summary>
    /// The list starts with a null-Uuid "Every category" entry, while FormCategories starts with a
    /// null-Uuid "No category" entry; both are rebuilt together in LoadLookupsAsync.
    /// </summary>
    public ObservableCollection<ExpenseCategoryOption> FilterCategories { get; } = new();
    public ObservableCollection<ExpenseCategoryOption> FormCategories { get; } = new();
    public ObservableCollection<string> PaymentMethods { get; } = new();
    /// <summary>
    /// Sorted matches these exact strings, so renaming one here without changing its switch arm
    /// makes it fall back to newest first.
    /// </summary>
    public static IReadOnlyList<string> SortChoices { get; } =
        ["Newest first", "Oldest first", "Name A–Z", "Highest amount", "Lowest amount"];
    private readonly IExpenses _expenses;
    private readonly ExpenseHandler _handler;
    private readonly ISaleLookups _lookups;
    /// <summary>
    /// Every reload, whether from a command or from a property-change hook, is run through this one
    /// gate.
    /// </summary>
    private readonly ReloadGate _reloads = new();
    public ExpensesViewModel(IExpenses expenses, ExpenseHandler handler, ISaleLookups lookups)
    {
        _expenses = expenses;
        _handler = handler;
        _lookups = lookups;
    }
    /// <summary>The shop the view is showing.</summary>
    public string? ShopUuid { get; set; }
    /// <summary>The signed-in user, for the who-recorded stamp.</summary>
    public int UserId { get; set; }
    /// <summary>
    /// Raised after a save or delete succeeds, once the list has been reloaded.
    /// </summary>
    public event EventHandler? Changed;
    /// <summary>The controls above the table.</summary>
    [ObservableProperty] private Ixvinix.Application.Sales.SalePeriod _period = Ixvinix.Application.Sales.SalePeriod.Today;
    [ObservableProperty]
    private ExpenseCategoryOption? _filterCategory;
    [ObservableProperty] private string _searchTerm = string.Empty;
    [ObservableProperty] private string _totalText = "—";
    [ObservableProperty] private string _countText = string.Empty;
    [ObservableProperty] private string _changeText = string.Empty;
    [ObservableProperty] private string _averageText = string.Empty;
    [ObservableProperty] private string _largestText = string.Empty;
    [ObservableProperty] private string _sortChoice = "Newest first";
    [ObservableProperty] private string _minAmount = string.Empty;
    [ObservableProperty] private string _maxAmount = string.Empty;
    [ObservableProperty] private string? _statusMessage;
    [ObservableProperty] private bool _isFormOpen;
    [ObservableProperty] private string _formTitle = "New expense";
    /// <summary>
    /// Null means the form records a new expense; a value makes SaveAsync update that expense
    /// instead of creating one.
    /// </summary>
    public string? EditingUuid { get; private set; }
    [ObservableProperty] private string _formName = string.Empty;
    [ObservableProperty] private string _formAmount = string.Empty;
    [ObservableProperty] private DateTimeOffset _formDate = DateTimeOffset.Now;
    [ObservableProperty] private ExpenseCategoryOption? _formCategory;
    [ObservableProperty] private string _formNewCategory = string.Empty;
    [ObservableProperty] private string? _formPaymentMethod;
    [ObservableProperty] private string _formNotes = string.Empty;
    [ObservableProperty] private string? _formError;
    /// <summary>
    /// The returned task is discarded, so a failing load here goes unobserved. Period has no such
    /// hook, which is why SetPeriodAsync loads explicitly.
    /// </summary>
    partial void OnFilterCategoryChanged(ExpenseCategoryOption? value) => _ = LoadAsync(CancellationToken.None);
    partial void OnSearchTermChanged(string value) => _ = LoadAsync(CancellationToken.None);
    partial void OnSortChoiceChanged(string value) => _ = LoadAsync(CancellationToken.None);
    partial void OnMinAmountChanged(string value) => _ = LoadAsync(CancellationToken.None);
    partial void OnMaxAmountChanged(string value) => _ = LoadAsync(CancellationToken.None);
    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default)
    {
        return _reloads.RunAsync(async () =>
        {
            var shop = ShopUuid;
            // Without a shop, nothing is cleared; the rows and totals from the last load stay on
            // screen.
            if (string.IsNullOrEmpty(shop))
            {
                return;
            }
            // Lookups come first because rebuilding them can replace FilterCategory, and the query
            // below reads it. Replacing it with a different value fires OnFilterCategoryChanged,
            // which asks the gate for another load.
            await LoadLookupsAsync(shop, cancellationToken).ConfigureAwait(true);
            var (from, to) = Ixvinix.Application.Reports.ReportPeriods.Resolve(Period, DateTimeOffset.Now);
            var expenses = await _expenses.ListAsync(shop, new ExpenseFilter
            {
                From = from,
                To = to,
                CategoryUuid = FilterCategory?.Uuid,
                SearchTerm = SearchTerm,
            }, cancellationToken).ConfigureAwait(true);
            // The bounds are applied here, after the store query, so the store never sees them. A
            // blank or non-numeric bound becomes null and does not filter.
            var min = Amount(MinAmount);
            var max = Amount(MaxAmount);
            expenses = [.. Sorted(expenses.Where(expense =>
                (min is null || expense.Amount >= min) && (max is null || expense.Amount <= max)))];
            Rows.Clear();
            foreach (var expense in expenses)
            {
                Rows.Add(new ExpenseRow(expense));
            }
            var total = expenses.Sum(expense => expense.Amount);
            AverageText = expenses.Count > 0 ? Localization.Strings.T("Average {0}", Format.Money(total / expenses.Count)) : string.Empty;
            // MaxBy walks the sorted list, so when amounts tie, the name shown is the first tied
            // expense in the current sort order.
            LargestText = expenses.Count > 0 ? Localization.Strings.T("Largest {0} · {1}", Format.Money(expenses.Max(expense => expense.Amount)), expenses.MaxBy(expense => expense.Amount)!.Name) : string.Empty;
            ChangeText = string.Empty;
            // When there is no previous period, ChangeText stays empty from the reset above.
            var comparison = Ixvinix.Application.Reports.ReportPeriods.Previous(Period, DateTimeOffset.Now);
            if (comparison is { } previous)
            {
                var previousExpenses = await _expenses.ListAsync(shop, new ExpenseFilter
                {
                    From = previous.Item1,
                    To = previous.Item2,
                    CategoryUuid = FilterCategory?.Uuid,
                    SearchTerm = SearchTerm,
                }, cancellationToken).ConfigureAwait(true);
                // The previous period gets the same category, search and amount-bound filters, so
                // both totals measure the same slice.
                ChangeText = DashboardViewModel.Change(
                    total,
                    previousExpenses
                        .Where(expense => (min is null || expense.Amount >= min) && (max is null || expense.Amount <= max))
                        .Sum(expense => expense.Amount),
                    Localization.Strings.T(Ixvinix.Application.Reports.ReportPeriods.PreviousName(Period)));
            }
            TotalText = Format.Currency(total);
            // For example, 0 gives "0 expenses", 1 gives "1 expense" and 7 gives "7 expenses".
            CountText = expenses.Count == 1 ? "1 expense" : expenses.Count.ToString(CultureInfo.InvariantCulture) + " expenses";
            ByCategory.Clear();
            foreach (var group in expenses
                .GroupBy(expense => expense.CategoryName ?? "No category")
                .Select(group => (Name: group.Key, Amount: group.Sum(expense => expense.Amount)))
                .OrderByDescending(group => group.Amount))
            {
                ByCategory.Add(new ShareRow(group.Name, Format.Money(group.Amount),
                    total > 0 ? (group.Amount / total).ToString("0%", CultureInfo.InvariantCulture) : "—",
                    null));
            }
            // Clearing the message when rows exist also removes any edit or delete notice left by
            // an earlier action.
            StatusMessage = expenses.Count == 0 ? "No expenses in this period." : null;
        });
    }
    /// <summary>Orders the expenses the way the sort choice asks for.</summary>
    private IEnumerable<ExpenseRecord> Sorted(IEnumerable<ExpenseRecord> expenses) => SortChoice switch
    {
        "Oldest first" => expenses.OrderBy(expense => expense.Date),
        "Name A–Z" => expenses.OrderBy(expense => expense.Name, StringComparer.CurrentCultureIgnoreCase),
        "Highest amount" => expenses.OrderByDescending(expense => expense.Amount),
        "Lowest amount" => expenses.OrderBy(expense => expense.Amount),
        _ => expenses.OrderByDescending(expense => expense.Date),
    };
    /// <summary>Reads an amount bound, or null when the text is not a number.</summary>
    private static decimal? Amount(string text) =>
        decimal.TryParse(text.Replace(",", string.Empty, StringComparison.Ordinal),
            NumberStyles.Number, CultureInfo.InvariantCulture, out var value)
            ? value
            : null;
    [RelayCommand]
    public async Task SetPeriodAsync(string? period)
    {
        // A null or unrecognized name falls back to Today. The explicit load below is needed
        // because no change hook exists for Period.
        Period = Enum.TryParse<Ixvinix.Application.Sales.SalePeriod>(period, out var value) ? value : Ixvinix.Application.Sales.SalePeriod.Today;
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
    }
    /// <summary>Opens the form empty, ready to record one.</summary>
    [RelayCommand]
    public void BeginAdd()
    {
        EditingUuid = null;
        FormTitle = "New expense";
        FormName = FormAmount = FormNewCategory = FormNotes = string.Empty;
        FormDate = DateTimeOffset.Now;
        FormCategory = FormCategories.FirstOrDefault();
        // The first method whose name contains "cash" in any case is preferred, then the first
        // method, and with an empty list the choice stays null.
        FormPaymentMethod = PaymentMethods.FirstOrDefault(method => method.Contains("cash", StringComparison.OrdinalIgnoreCase))
            ?? PaymentMethods.FirstOrDefault();
        FormError = null;
        IsFormOpen = true;
    }
    /// <summary>Opens the form with an expense in it, to change or to remove.</summary>
    public void BeginEdit(ExpenseRow? row)
    {
        if (row is null)
        {
            return;
        }
        if (!row.CanEdit)
        {
            // A row outside its edit window only gets an explanation in StatusMessage, and the
            // form stays closed. The last argument is passed through to EditWindow.ClosedMessage
            // with the current access.
            StatusMessage = Ixvinix.Application.Records.EditWindow.ClosedMessage(
                row.Expense.CreatedAt, DateTimeOffset.Now, Access.Current, "EDIT_EXPENSE_AFTER_DAY_PASSED");
            return;
        }
        var expense = row.Expense;
        EditingUuid = expense.Uuid;
        FormTitle = "Edit expense";
        FormName = expense.Name;
        // "0.##" writes 12.50 as "12.5" with a dot, which SaveAsync's invariant parse reads back
        // unchanged.
        FormAmount = expense.Amount.ToString("0.##", CultureInfo.InvariantCulture);
        // The date becomes midnight of that day, using the local offset.
        FormDate = new DateTimeOffset(expense.Date.ToDateTime(TimeOnly.MinValue));
        FormCategory = FormCategories.FirstOrDefault(category => category.Uuid == expense.CategoryUuid)
            ?? FormCategories.FirstOrDefault();
        FormNewCategory = string.Empty;
        // A method the shop no longer offers is added to the list so the form can still show it.
        // LoadLookupsAsync keeps it as long as every current method is also present.
        if (!PaymentMethods.Contains(expense.PaymentMethod))
        {
            PaymentMethods.Add(expense.PaymentMethod);
        }
        FormPaymentMethod = expense.PaymentMethod;
        FormNotes = expense.Notes ?? string.Empty;
        FormError = null;
        IsFormOpen = true;
    }
    [RelayCommand]
    public void CancelForm()
    {
        // The fields are left as they were, because BeginAdd and BeginEdit fill them again before
        // the form next opens.
        IsFormOpen = false;
        FormError = null;
    }
    /// <summary>Records the expense the form describes, or changes the one being edited.</summary>
    [RelayCommand]
    public async Task SaveAsync()
    {
        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop))
        {
            FormError = "No shop is selected.";
            return;
        }
        // This uses the same comma-stripping invariant parse as the amount bounds, after trimming,
        // so "1,200" saves as 1200 and "abc" keeps the form open with an error.
        if (!decimal.TryParse(FormAmount.Replace(",", string.Empty, StringComparison.Ordinal).Trim(),
            NumberStyles.Number, CultureInfo.InvariantCulture, out var amount))
        {
            FormError = "The amount must be a number.";
            return;
        }
        var draft = new ExpenseDraft(FormName, amount, DateOnly.FromDateTime(FormDate.Date),
            FormPaymentMethod ?? string.Empty, FormCategory?.Uuid, FormNewCategory, FormNotes);
        // Only a create records UserId, while an update keeps the existing expense's recorder.
        var result = EditingUuid is { } uuid
            ? await _handler.UpdateAsync(shop, uuid, draft, CancellationToken.None).ConfigureAwait(true)
            : await _handler.CreateAsync(shop, UserId, draft, CancellationToken.None).ConfigureAwait(true);
        // On failure the form stays open with the handler's error and nothing is reloaded.
        if (!result.Succeeded)
        {
            FormError = result.Error;
            return;
        }
        IsFormOpen = false;
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Deletes one expense after the user confirms.</summary>
    public async Task<bool> DeleteAsync(ExpenseRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        // CanDelete is checked before the shop, so a blocked row reports its reason even with no
        // shop selected.
        if (!row.CanDelete)
        {
            StatusMessage = "Only today's expenses can be deleted.";
            return false;
        }
        var shop = ShopUuid;
        if (string.IsNullOrEmpty(shop))
        {
            // Without a shop, the method returns false without setting any message.
            return false;
        }
        var result = await _expenses.DeleteAsync(shop, row.Expense.Uuid, CancellationToken.None).ConfigureAwait(true);
        if (!result.Succeeded)
        {
            StatusMessage = result.Error;
            return false;
        }
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        Changed?.Invoke(this, EventArgs.Empty);
        return true;
    }
    /// <summary>Fills the filter, category and payment-method lists again when the shop's ones have changed.</summary>
    private async Task LoadLookupsAsync(string shop, CancellationToken cancellationToken)
    {
        var categories = await _expenses.CategoriesAsync(shop, cancellationToken).ConfigureAwait(true);
        // The filter list is expected to hold every category plus the "Every category" entry, so 3
        // categories need 4 options. A rename also counts as stale, because each category must
        // match an option on both Uuid and label.
        var stale = FilterCategories.Count != categories.Count + 1
            || categories.Any(category => FilterCategories.All(option => option.Uuid != category.Uuid || option.Label != category.Name));
        if (stale)
        {
            var filter = FilterCategory?.Uuid;
            FilterCategories.Clear();
            FilterCategories.Add(new ExpenseCategoryOption(null, "Every category"));
            FormCategories.Clear();
            FormCategories.Add(new ExpenseCategoryOption(null, "No category"));
            foreach (var category in categories)
            {
                FilterCategories.Add(new ExpenseCategoryOption(category.Uuid, category.Name));
                FormCategories.Add(new ExpenseCategoryOption(category.Uuid, category.Name));
            }
            // The previously chosen filter is kept by Uuid when it still exists; otherwise "Every
            // category" is used.
            FilterCategory = FilterCategories.FirstOrDefault(option => option.Uuid == filter) ?? FilterCategories[0];
        }
        var methods = await _lookups.PaymentMethodsAsync(shop, cancellationToken).ConfigureAwait(true);
        // The list is rebuilt only when it is empty or a shop method is missing, so extra entries
        // such as one added by BeginEdit survive.
        if (PaymentMethods.Count == 0 || !methods.All(method => PaymentMethods.Contains(method.Name)))
        {
            PaymentMethods.Clear();
            foreach (var method in methods)
            {
                PaymentMethods.Add(method.Name);
            }
            if (PaymentMethods.Count == 0)
            {
                // A shop with no payment methods still gets "Cash", so the form always has a
                // method to offer.
                PaymentMethods.Add("Cash");
            }
        }
    }
}
