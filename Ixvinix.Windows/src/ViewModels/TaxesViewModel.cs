using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The taxes a shop sells by. Each shop owns its own.
/// </summary>
public sealed partial class TaxesViewModel : ObservableObject
{
    private readonly ITaxes _taxes;
    /// <summary>
    /// Every load goes through this gate, including those after save, toggle and delete.
    /// </summary>
    private readonly ReloadGate _reloads = new();

    public TaxesViewModel(ITaxes taxes) { _taxes = taxes; }

    /// <summary>The shop whose taxes this screen is showing.</summary>
    public string? ShopUuid { get; set; }

    /// <summary>Raised when a change means the sale screen must pick it up again.</summary>
    public event EventHandler? Changed;

    public ObservableCollection<TaxRow> Rows { get; } = new();

    [ObservableProperty] private string? statusMessage;

    [ObservableProperty] private bool isFormOpen;
    [ObservableProperty] private string formTitle = "New tax";
    [ObservableProperty] private string formName = string.Empty;
    [ObservableProperty] private string formRate = string.Empty;
    [ObservableProperty] private bool formActive = true;
    [ObservableProperty] private string? formError;

    /// <summary>Null while adding; the tax being edited the rest of the time.</summary>
    public string? EditingUuid { get; private set; }

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => _reloads.RunAsync(async () =>
    {
        // With no shop selected the load leaves the rows and status as they were.
        if (string.IsNullOrEmpty(ShopUuid)) { return; }

        // ConfigureAwait(true) keeps the continuation on the UI thread, which the
        // ObservableCollection and bound properties need.
        var records = await _taxes.ListAsync(ShopUuid, cancellationToken).ConfigureAwait(true);
        Rows.Clear();
        foreach (var record in records) { Rows.Add(new TaxRow(record)); }
        StatusMessage = Rows.Count == 0 ? "No taxes yet. Add one, like VAT at 18%." : null;
    });

    [RelayCommand]
    public void BeginAdd()
    {
        // A null EditingUuid makes the next save create rather than update.
        EditingUuid = null;
        FormTitle = "New tax";
        FormName = FormRate = string.Empty;
        FormActive = true;
        FormError = null;
        IsFormOpen = true;
    }

    [RelayCommand]
    public void BeginEdit(TaxRow? row)
    {
        if (row is null) { return; }
        EditingUuid = row.Tax.Uuid;
        FormTitle = "Edit tax";
        FormName = row.Tax.Name;
        // Invariant culture with "0.##" keeps a point as separator, which the save parse reads
        // back; 18.50 shows as "18.5" and 18 as "18".
        FormRate = row.Tax.Rate.ToString("0.##", CultureInfo.InvariantCulture);
        FormActive = row.Tax.IsActive;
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
        if (string.IsNullOrEmpty(ShopUuid)) { FormError = "No shop is selected."; return; }
        // Accepts "18", "18%", " 18 " and "18,5": whitespace and one trailing percent sign are
        // removed and a comma becomes a point before the parse, so "18,5" reads as 18.5 in any
        // culture. Range is not checked here; an out-of-range value reaches the service.
        if (!decimal.TryParse(FormRate.Trim().TrimEnd('%').Replace(',', '.'),
                NumberStyles.Number, CultureInfo.InvariantCulture, out var rate))
        {
            FormError = "The rate is a percentage from 0 to 100, like 18.";
            return;
        }

        var result = EditingUuid is { } uuid
            ? await _taxes.UpdateAsync(ShopUuid, uuid, FormName, rate, FormActive).ConfigureAwait(true)
            : await _taxes.CreateAsync(ShopUuid, FormName, rate, FormActive).ConfigureAwait(true);

        // The service reports failure through the result instead of throwing; its message is shown
        // in the form.
        if (!result.Succeeded) { FormError = result.Error; return; }

        IsFormOpen = false;
        // Reloads after a successful save only, so a failed save leaves the form open with its
        // inputs and the error.
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        // Raised after the reload, so listeners see the refreshed rows.
        Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Switches a tax on or off without opening the form.</summary>
    public async Task ToggleAsync(TaxRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        if (string.IsNullOrEmpty(ShopUuid)) { return; }

        // Sends the stored name and rate back with the flipped state, so switching never alters
        // them.
        var result = await _taxes.UpdateAsync(ShopUuid, row.Tax.Uuid, row.Tax.Name, row.Tax.Rate,
            !row.Tax.IsActive).ConfigureAwait(true);
        StatusMessage = result.Succeeded ? null : result.Error;
        if (result.Succeeded)
        {
            await LoadAsync(CancellationToken.None).ConfigureAwait(true);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Removes a tax. The caller has already confirmed with the user.</summary>
    public async Task<bool> DeleteAsync(TaxRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        if (string.IsNullOrEmpty(ShopUuid)) { return false; }

        var result = await _taxes.DeleteAsync(ShopUuid, row.Tax.Uuid).ConfigureAwait(true);
        StatusMessage = result.Succeeded ? null : result.Error;
        // The row stays listed and false is returned when the service refuses the delete.
        if (!result.Succeeded) { return false; }

        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        Changed?.Invoke(this, EventArgs.Empty);
        return true;
    }
}

/// <summary>One payment method, as a row with the way it can be changed.</summary>
public sealed record PaymentMethodRow(PaymentMethodRecord Method)
{
    public string Name => Method.Name;

    /// <summary>Whether the till offers it, and how often it has been used.</summary>
    public string Detail =>
        $"{(Method.IsActive ? "On" : "Off")} · "
        + $"{(Method.PaymentCount == 1 ? "1 payment" : $"{Method.PaymentCount.ToString(CultureInfo.InvariantCulture)} payments")}";

    /// <summary>Whether any payment has used the method.</summary>
    public bool IsInUse => Method.PaymentCount > 0;

    public string ToggleText => Method.IsActive
        ? "Switch off"
        : "Switch on";

    /// <summary>Whether the till offers the method, for the On/Off badge.</summary>
    public string StateText => Method.IsActive
        ? Localization.Strings.T("On")
        : Localization.Strings.T("Off");

    /// <summary>Whether the method is switched off.</summary>
    public bool IsOff => !Method.IsActive;

    /// <summary>How many payments used the method, formatted for display.</summary>
    public string PaymentsText => Method.PaymentCount.ToString("N0", CultureInfo.CurrentCulture);
}
