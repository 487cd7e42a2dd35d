using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The shop-scoped payment methods recorded at checkout: list them, and add, rename,
/// deactivate (never remove — a sale's payment rows must keep a readable method), or
/// delete the unused ones.
/// </summary>
public sealed partial class PaymentMethodsViewModel : ObservableObject
{
    private readonly IPaymentMethods _methods;
    /// <summary>
    /// Every reload goes through this gate, including the ones after save, toggle and delete.
    /// </summary>
    private readonly ReloadGate _reloads = new();

    public ObservableCollection<PaymentMethodRow> Rows { get; } = new();

    [ObservableProperty] private string? statusMessage;

    /// <summary>The inline add/edit form is open.</summary>
    [ObservableProperty] private bool isFormOpen;

    /// <summary>"New payment method" or "Edit payment method".</summary>
    [ObservableProperty] private string formTitle = "New payment method";

    [ObservableProperty] private string formName = string.Empty;

    /// <summary>Whether the saved method is active — meaningful only when editing.</summary>
    [ObservableProperty] private bool formActive = true;

    /// <summary>Inline validation message; cleared when the form opens.</summary>
    [ObservableProperty] private string? formError;

    /// <summary>
    /// Loading waits until the view sets ShopUuid.
    /// </summary>
    public PaymentMethodsViewModel(IPaymentMethods methods)
    {
        _methods = methods;
    }

    /// <summary>The shop being managed; the view sets it before loading.</summary>
    public string? ShopUuid { get; set; }

    /// <summary>Raised after a successful create, update, or delete.</summary>
    public event EventHandler? Changed;

    /// <summary>The method being edited; null while adding a new one.</summary>
    public string? EditingUuid { get; private set; }

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => _reloads.RunAsync(async () =>
    {
        // Read once so the whole reload works on one shop even if ShopUuid changes while the list
        // call is in flight. No shop means nothing is loaded and the rows stay as they were.
        var shopUuid = ShopUuid;
        if (string.IsNullOrEmpty(shopUuid))
        {
            return;
        }

        // ConfigureAwait(true) resumes on the UI thread, which Rows and the bound properties need.
        var methods = await _methods.ListAsync(shopUuid, cancellationToken).ConfigureAwait(true);

        // Cleared only after the await succeeds, so a failed or cancelled list call leaves the old
        // rows on screen.
        Rows.Clear();
        foreach (var method in methods)
        {
            Rows.Add(new PaymentMethodRow(method));
        }

        StatusMessage = Rows.Count == 0
            ? "No payment methods yet. Add Cash first — a sale can't be completed without one."
            : null;
    });

    [RelayCommand]
    public void BeginAdd()
    {
        EditingUuid = null;
        FormTitle = "New payment method";
        FormName = string.Empty;
        FormActive = true;
        FormError = null;
        IsFormOpen = true;
    }

    [RelayCommand]
    public void BeginEdit(PaymentMethodRow? row)
    {
        if (row is null)
        {
            return;
        }

        EditingUuid = row.Method.Uuid;
        FormTitle = "Edit payment method";
        FormName = row.Method.Name;
        FormActive = row.Method.IsActive;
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
        var shopUuid = ShopUuid;
        if (string.IsNullOrEmpty(shopUuid))
        {
            FormError = "No shop is selected.";
            return;
        }

        // EditingUuid picks create or update, so BeginAdd must clear it or a new entry would
        // overwrite the last edited method.
        var result = EditingUuid is null
            ? await _methods.CreateAsync(shopUuid, FormName, FormActive).ConfigureAwait(true)
            : await _methods.UpdateAsync(shopUuid, EditingUuid, FormName, FormActive).ConfigureAwait(true);

        // On failure the form stays open with the entered name and the error beside it.
        if (!result.Succeeded)
        {
            FormError = result.Error;
            return;
        }

        // Closed before the reload so the form is gone even while the list refreshes; Changed
        // fires only after the new rows are in.
        IsFormOpen = false;
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        Changed?.Invoke(this, EventArgs.Empty);
    }

    public async Task ToggleAsync(PaymentMethodRow row)
    {
        ArgumentNullException.ThrowIfNull(row);

        var shopUuid = ShopUuid;
        if (string.IsNullOrEmpty(shopUuid))
        {
            return;
        }

        // The name is sent unchanged, so only the active flag flips.
        var result = await _methods
            .UpdateAsync(shopUuid, row.Method.Uuid, row.Method.Name, isActive: !row.Method.IsActive)
            .ConfigureAwait(true);

        // A success clears any earlier error in the status line.
        StatusMessage = result.Succeeded ? null : result.Error;
        if (result.Succeeded)
        {
            await LoadAsync(CancellationToken.None).ConfigureAwait(true);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Delete the method, refusing if a sale recorded it — deactivating is the
    /// archive-don't-delete path. True when the method was removed.
    /// </summary>
    public async Task<bool> DeleteAsync(PaymentMethodRow row)
    {
        ArgumentNullException.ThrowIfNull(row);

        var shopUuid = ShopUuid;
        if (string.IsNullOrEmpty(shopUuid))
        {
            return false;
        }

        var result = await _methods.DeleteAsync(shopUuid, row.Method.Uuid).ConfigureAwait(true);

        // A refused delete, such as a method a sale recorded, shows its error in the status line,
        // and the list is not reloaded.
        StatusMessage = result.Succeeded ? null : result.Error;
        if (!result.Succeeded)
        {
            return false;
        }

        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        Changed?.Invoke(this, EventArgs.Empty);
        return true;
    }
}
