using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The Catalog's unit vocabulary — how a product is counted, and the symbol every
/// place that counts one shows.
///
/// <para>
/// A unit is a per-shop row (<see cref="IProductUnits"/>), not a platform constant.
/// </para>
/// </summary>
public sealed partial class UnitsViewModel : ObservableObject
{
    /// <summary>
    /// The picker's last choice, the one that reveals the name box. Everything above
    /// it is a <see cref="DefaultProductUnit"/>.
    /// </summary>
    public const string CustomUnitName = "Something else…";

    private readonly IProductUnits _units;
    private readonly ReloadGate _reloads = new();
    private List<UnitRow> _all = new();

    public UnitsViewModel(IProductUnits units)
    {
        _units = units;
        Rows = new ObservableCollection<UnitRow>();
        NameChoices = new ObservableCollection<string>(
            IProductUnits.Defaults.Select(unit => unit.Name));
        NameChoices.Add(CustomUnitName);
    }

    public string? ShopUuid { get; set; }

    /// <summary>
    /// Raised after anything that changes what the rest of Catalog has to show — adding
    /// or switching off a unit changes what the Products page offers to count in.
    /// </summary>
    public event EventHandler? Changed;

    public ObservableCollection<UnitRow> Rows { get; }

    /// <summary>
    /// The default unit names, followed by <see cref="CustomUnitName"/>.
    /// </summary>
    public ObservableCollection<string> NameChoices { get; }

    [ObservableProperty]
    public partial string SearchTerm { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string CountText { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string? StatusMessage { get; set; }

    [ObservableProperty]
    public partial bool IsFormOpen { get; set; }

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowsNameBox))]
    public partial bool IsAdding { get; set; }

    [ObservableProperty]
    public partial string FormTitle { get; set; } = "New unit";

    /// <summary>
    /// Which default name the new unit was started with — or <see cref="CustomUnitName"/>,
    /// which is what reveals the name box. A picker rather than a free text box, because
    /// the units a till is likely to reach for are known in advance; the one it cannot
    /// predict is still one keystroke away.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ShowsNameBox))]
    public partial string? NameChoice { get; set; }

    /// <summary>
    /// A unit named anything but a default — the only one the name box is for. Editing a
    /// unit shows it too: a row's name is the thing a variant was chosen by, and
    /// renaming one a variant is counted in changes how that variant is described.
    /// </summary>
    public bool ShowsNameBox => !IsAdding || NameChoice == CustomUnitName;

    [ObservableProperty]
    public partial string FormName { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string FormSymbol { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string FormType { get; set; } = "quantity";

    [ObservableProperty]
    public partial bool FormSplits { get; set; }

    [ObservableProperty]
    public partial bool FormActive { get; set; } = true;

    [ObservableProperty]
    public partial string? FormError { get; set; }

    /// <summary>
    /// Every type a unit can be counted in — the same choices a variant is
    /// described by, so a unit and the things it counts can always agree.
    /// </summary>
    public IReadOnlyList<string> TypeChoices { get; } = UnitTypes.All;

    /// <summary>
    /// Which row the form is editing, or <c>null</c> while it is adding a new one.
    /// Kept apart from the text boxes so they can be typed before anything is saved.
    /// </summary>
    public string? EditingUuid { get; private set; }

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) =>
        _reloads.RunAsync(() => LoadOnceAsync(cancellationToken));

    private async Task LoadOnceAsync(CancellationToken cancellationToken)
    {
        // With no shop selected, the previous rows stay on screen unchanged.
        if (string.IsNullOrEmpty(ShopUuid))
        {
            return;
        }

        var usage = await _units.UsageAsync(ShopUuid, cancellationToken);
        // The whole list is replaced, then the current search term is applied again, so a filter
        // typed earlier survives a reload.
        _all = usage.Select(u => new UnitRow(u.Unit, u.ProductCount)).ToList();
        ApplySearch();
    }

    [RelayCommand]
    public void BeginAdd()
    {
        // The guard keeps OnNameChoiceChanged and OnFormTypeChanged from treating these resets as
        // operator choices. The finally block makes sure it comes down even if a setter throws.
        _loadingForm = true;
        try
        {
            EditingUuid = null;
            IsAdding = true;
            FormTitle = "New unit";
            // NameChoice stays null while editing. ShowsNameBox is still true because IsAdding is
            // false.
            NameChoice = null;
            FormName = string.Empty;
            FormSymbol = string.Empty;
            FormType = "quantity";
            FormSplits = false;
            FormActive = true;
            FormError = null;
        }
        finally
        {
            _loadingForm = false;
        }

        // The form opens only after every field is set and the guard is down, so it never shows
        // half-loaded values.
        IsFormOpen = true;
    }

    [RelayCommand]
    public void BeginEdit(UnitRow? row)
    {
        if (row is null)
        {
            return;
        }

        // Code fills the form here, so the guard must be up before FormType is set. Otherwise
        // OnFormTypeChanged would reset FormSplits to the type's default and overwrite the row's
        // own DecimalAllowed.
        _loadingForm = true;
        try
        {
            EditingUuid = row.Uuid;
            IsAdding = false;
            FormTitle = "Edit unit";
            NameChoice = null;
            FormName = row.Unit.Name;
            FormSymbol = row.Unit.Symbol;
            FormType = row.Unit.Type;
            FormSplits = row.Unit.DecimalAllowed;
            FormActive = row.Unit.IsActive;
            FormError = null;
        }
        finally
        {
            _loadingForm = false;
        }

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
        // The check runs before validation, so this message replaces any other form error.
        if (string.IsNullOrEmpty(ShopUuid))
        {
            FormError = "No shop is selected.";
            return;
        }

        // While adding with a default picked, the name comes from the picker. Otherwise it comes
        // from the name box. If nothing is picked, NameChoice is null, the name is empty, and
        // AddAsync rejects it with "Give the unit a name."
        var name = (ShowsNameBox ? FormName : NameChoice ?? string.Empty).Trim();

        if (EditingUuid is { } uuid)
        {
            var updated = await _units.UpdateAsync(
                ShopUuid, uuid, name, FormSymbol, FormType, FormSplits, FormActive, CancellationToken.None);
            if (!updated.Succeeded)
            {
                FormError = updated.Error;
                return;
            }
        }
        else if (!await AddAsync(ShopUuid, name))
        {
            return;
        }

        IsFormOpen = false;
        FormError = null;
        // The list is reloaded before Changed fires, so anything reacting to the event sees this
        // page already up to date.
        await LoadAsync(CancellationToken.None);
        Changed?.Invoke(this, EventArgs.Empty);
    }

    private async Task<bool> AddAsync(string shop, string name)
    {
        var symbol = FormSymbol.Trim();

        // Cases are checked in order, so only the first problem is shown: name, then symbol, then
        // length, then duplicates. Duplicates are matched on trimmed text, ignoring case, against
        // every loaded unit in _all, not just the rows the search filter shows. For example, " KG
        // " clashes with an existing "kg". These checks run only when adding; an edit relies on
        // the error UpdateAsync returns.
        FormError = (name.Length, symbol.Length) switch
        {
            (0, _) => "Give the unit a name.",
            (_, 0) => "Give the unit a short symbol, like kg.",
            _ when symbol.Length > 16 => "Keep the symbol to 16 characters or fewer.",
            _ when _all.FirstOrDefault(row =>
                    string.Equals(row.Unit.Name.Trim(), name, StringComparison.OrdinalIgnoreCase))
                is not null
                => "\"" + name + "\" already exists in this shop.",
            _ when _all.FirstOrDefault(row =>
                    string.Equals(row.Unit.Symbol.Trim(), symbol, StringComparison.OrdinalIgnoreCase))
                is { } taken
                => Strings.T("{0} already uses the symbol \"{1}\".", taken.Label, symbol),
            _ => null,
        };

        if (FormError is not null)
        {
            return false;
        }

        await _units.CreateAsync(shop, name, symbol, FormType, FormSplits, CancellationToken.None);
        return true;
    }

    /// <summary>
    /// Removes a unit for good. Returns <c>false</c> when nothing was removed, so the
    /// caller can say something rather than pretend. With a <paramref name="successor"/> the
    /// products that sell in it move to that unit first.
    /// </summary>
    public async Task<bool> DeleteAsync(UnitRow row, Guid? successor = null)
    {
        // Unlike BeginEdit, a null row here throws rather than being ignored.
        ArgumentNullException.ThrowIfNull(row);
        if (string.IsNullOrEmpty(ShopUuid))
        {
            return false;
        }

        var result = await _units.DeleteAsync(ShopUuid, row.Uuid, successor?.ToString(), CancellationToken.None);
        if (!result.Succeeded)
        {
            // Delete failures go to the page's status line, because no form is open to carry them.
            StatusMessage = result.Error;
            return false;
        }

        StatusMessage = null;
        await LoadAsync(CancellationToken.None);
        Changed?.Invoke(this, EventArgs.Empty);
        return true;
    }

    private void ApplySearch()
    {
        var term = SearchTerm.Trim();
        var shown = term.Length == 0
            ? _all
            : _all.Where(row =>
                    row.Unit.Name.Contains(term, StringComparison.OrdinalIgnoreCase)
                    || row.Unit.Symbol.Contains(term, StringComparison.OrdinalIgnoreCase)
                    || row.Unit.Type.Contains(term, StringComparison.OrdinalIgnoreCase))
                .ToList();

        Rows.Clear();
        foreach (var row in shown)
        {
            Rows.Add(row);
        }

        // The count is of every unit in the shop, not of the rows the search leaves visible.
        CountText = _all.Count == 1
            ? "1 unit"
            : _all.Count.ToString(System.Globalization.CultureInfo.InvariantCulture) + " units";

        // An empty shop takes priority over an empty search result. A match, or a blank term,
        // clears the message.
        StatusMessage = _all.Count == 0
            ? "No units yet. Add one, or they arrive with the next sync."
            : shown.Count == 0
                ? Strings.T("No unit matches “{0}”.", term)
                : null;
    }

    partial void OnSearchTermChanged(string value) => ApplySearch();

    /// <summary>
    /// The picker's selection fills the name, symbol, type and decimal rule on screen.
    /// They are ordinary text afterwards — nothing here decides them, so a name picked
    /// from the list behaves exactly like one typed from scratch.
    /// </summary>
    partial void OnNameChoiceChanged(string? value)
    {
        // Choosing CustomUnitName leaves the fields as they are, so whatever was filled in from an
        // earlier default stays editable.
        if (_loadingForm || value is null || value == CustomUnitName)
        {
            return;
        }

        // A value not among the defaults changes nothing.
        var unit = IProductUnits.Defaults.FirstOrDefault(unit => unit.Name == value);
        if (unit is null)
        {
            return;
        }

        FormName = unit.Name;
        FormSymbol = unit.Symbol;
        FormType = unit.Type;
        FormSplits = unit.DecimalAllowed;
    }

    /// <summary>Whether the form is being filled in by code, so its changes are not the operator's own.</summary>
    private bool _loadingForm;

    /// <summary>
    /// Keeps the split setting in step with the type — a unit named kg is decimal
    /// because the type is. The operator can still untick it afterwards, for a unit
    /// that genuinely is a whole number of a named type.
    /// </summary>
    partial void OnFormTypeChanged(string value)
    {
        if (!_loadingForm)
        {
            // This runs only for the operator's own changes. Programmatic loads keep the saved
            // setting.
            FormSplits = UnitTypes.SplitsByDefault(value);
        }
    }
}
