using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Sales;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The Customers page. A till keeps a card for the people who buy more than a raw sale line tells
/// it — so the trader remembers who is a regular and who takes things on credit.
/// </summary>
/// <remarks>
/// The walk-in customer is a row the page cannot open: it stands for every sale taken with no
/// named customer.
/// </remarks>
public sealed partial class CustomersViewModel : ObservableObject
{
    private readonly ICustomers _customers;
    private readonly ReloadGate _reloads = new();

    public CustomersViewModel(ICustomers customers)
    {
        _customers = customers;
    }

    /// <summary>The opened shop's uuid, handed in by the shell; null until one is open.</summary>
    public string? ShopUuid { get; set; }

    /// <summary>Raised after a change that saved.</summary>
    public event EventHandler? Changed;

    /// <summary>Every row the search text narrows. Not observable — re-projected by <see cref="ApplySearch"/>.</summary>
    private List<CustomerRow> _all = new();

    /// <summary>The rows the page shows — every customer, narrowed as the trader types.</summary>
    public ObservableCollection<CustomerRow> Rows { get; } = new();

    [ObservableProperty]
    private string searchTerm = string.Empty;

    [ObservableProperty]
    private string countText = string.Empty;

    [ObservableProperty]
    private string? statusMessage;

    /// <summary>Whether the add/edit form is shown.</summary>
    [ObservableProperty]
    private bool isFormOpen;

    [ObservableProperty]
    private string formTitle = "New customer";

    [ObservableProperty]
    private string formName = string.Empty;

    [ObservableProperty]
    private string formPhone = string.Empty;

    [ObservableProperty]
    private string formEmail = string.Empty;

    [ObservableProperty]
    private string formAddress = string.Empty;

    [ObservableProperty]
    private string? formError;

    /// <summary>The customer's uuid while the form edits; null while it prepares a new one.</summary>
    public string? EditingUuid { get; private set; }

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => _reloads.RunAsync(() => LoadCoreAsync(cancellationToken));

    /// <summary>
    /// Without an open shop nothing loads, and the rows and count from the last load stay on
    /// screen.
    /// </summary>
    private async Task LoadCoreAsync(CancellationToken cancellationToken)
    {
        if (ShopUuid is not { Length: > 0 } shop)
        {
            return;
        }

        var result = await _customers.ListAsync(shop, cancellationToken).ConfigureAwait(true);
        // Rows are rebuilt from each fresh list, so a row held from before a reload no longer
        // belongs to the rows the page shows.
        _all = result.Select(customer => new CustomerRow(customer)).ToList();
        ApplySearch();
    }

    [RelayCommand]
    public void BeginAdd()
    {
        EditingUuid = null;
        FormTitle = "New customer";
        FormName = FormPhone = FormEmail = FormAddress = string.Empty;
        FormError = null;
        IsFormOpen = true;
    }

    [RelayCommand]
    public void BeginEdit(CustomerRow? row)
    {
        if (row is null)
        {
            return;
        }

        // The walk-in row is refused before any form field is touched, so an open form keeps what
        // it already held.
        if (!row.IsEditable)
        {
            StatusMessage =
                "The walk-in customer can't be changed — it stands for every sale with no named customer.";
            return;
        }

        EditingUuid = row.Customer.Uuid;
        FormTitle = "Edit customer";
        FormName = row.Customer.Name;
        FormPhone = row.Customer.Phone ?? string.Empty;
        FormEmail = row.Customer.Email ?? string.Empty;
        FormAddress = row.Customer.Address ?? string.Empty;
        FormError = null;
        IsFormOpen = true;
    }

    /// <summary>Closes the form without saving — the trader decided against it.</summary>
    [RelayCommand]
    public void CancelForm()
    {
        IsFormOpen = false;
        FormError = null;
    }

    [RelayCommand]
    public async Task SaveAsync()
    {
        if (ShopUuid is not { Length: > 0 } shop)
        {
            FormError = "No shop is selected.";
            return;
        }

        var draft = new CustomerDraft(FormName, FormPhone, FormEmail, FormAddress);
        // A non-null EditingUuid means the form is editing, so the save updates that customer;
        // null means it creates a new one.
        var result = EditingUuid is { } uuid
            ? await _customers.UpdateAsync(shop, uuid, draft).ConfigureAwait(true)
            : await _customers.CreateAsync(shop, draft).ConfigureAwait(true);

        // On failure the form stays open with the trader's typing intact, so they can correct it
        // and save again.
        if (!result.Succeeded)
        {
            FormError = result.Error; // copied verbatim
            return;
        }

        IsFormOpen = false;
        // The reload runs before Changed is raised, so anything listening sees the page already
        // showing the saved customer.
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Removes the customer the trader confirmed, returning whether it is gone. When the removal
    /// fails, the reason lands in <see cref="StatusMessage"/>.
    /// </summary>
    public async Task<bool> DeleteAsync(CustomerRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        if (ShopUuid is not { Length: > 0 } shop)
        {
            return false;
        }

        // The walk-in row is not checked here; whether it can be removed is left to the customers
        // service.
        var result = await _customers.DeleteAsync(shop, row.Customer.Uuid).ConfigureAwait(true);
        if (!result.Succeeded)
        {
            StatusMessage = result.Error;
            return false;
        }

        StatusMessage = null;
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        Changed?.Invoke(this, EventArgs.Empty);
        return true;
    }

    /// <summary>
    /// What the trader is asked before an account is removed: that whatever was sold stays sold.
    /// </summary>
    public static string DeleteQuestion(CustomerRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        // With no sales there is nothing to keep, so the question skips the sentence about the
        // sales history.
        if (row.Customer.SaleCount == 0)
        {
            return "They have no sales on this till.";
        }

        // One sale gets the fixed singular wording; two or more go through the localized "{0}
        // sales stay" string.
        var sales = row.Customer.SaleCount == 1 ? "sale stays" : Localization.Strings.T("{0} sales stay", row.Customer.SaleCount);
        // For example, 3 sales and a debt read "Their 3 sales stay in the sales history, including
        // … still owed."
        return $"Their {sales} in the sales history"
            + (row.Owes ? $", including {Format.Money(row.Customer.AmountOwed)} still owed." : ".");
    }

    /// <summary>A search runs over what has already been loaded, so typing never hits the disk.</summary>
    partial void OnSearchTermChanged(string value) => ApplySearch();

    private void ApplySearch()
    {
        // Surrounding spaces are trimmed, so a term of only spaces counts as empty and shows every
        // customer.
        var term = SearchTerm.Trim();
        // The match is a substring test on name, phone or email, ignoring case; address is never
        // searched.
        var visible = term.Length == 0
            ? _all
            : _all.Where(row => row.Customer.Name.Contains(term, StringComparison.OrdinalIgnoreCase)
                || (row.Customer.Phone?.Contains(term, StringComparison.OrdinalIgnoreCase) ?? false)
                || (row.Customer.Email?.Contains(term, StringComparison.OrdinalIgnoreCase) ?? false)).ToList();

        Rows.Clear();
        foreach (var row in visible)
        {
            Rows.Add(row);
        }

        // The count is always the whole loaded list, not the rows the search leaves visible.
        CountText = _all.Count == 1 ? "1 customer" : $"{_all.Count.ToString(CultureInfo.InvariantCulture)} customers";
        // Every search overwrites StatusMessage, which clears the walk-in or delete error the page
        // showed before.
        StatusMessage = _all.Count == 0
            ? "No customers yet. Add one, or they arrive with the next sync."
            : visible.Count == 0 ? Localization.Strings.T("No customer matches “{0}”.", term) : null;
    }
}
