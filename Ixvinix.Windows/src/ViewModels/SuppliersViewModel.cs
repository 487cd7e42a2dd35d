using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Purchasing;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>A supplier with the figures the list shows: what they're named and reachable by,
/// and how the account stands (purchases, bought, still owed).</summary>
public sealed record SupplierRow(SupplierRecord Supplier)
{
    /// <summary>The supplier's name.</summary>
    public string Name => Supplier.Name;

    /// <summary>When the supplier was added and last updated.</summary>
    public string DatesText => Format.AddedUpdated(Supplier.CreatedAt, Supplier.UpdatedAt);

    /// <summary>The phone number, or an em-dash.</summary>
    public string PhoneText => string.IsNullOrWhiteSpace(Supplier.Phone) ? "—" : Supplier.Phone!;

    /// <summary>The email address, or an em-dash.</summary>
    public string EmailText => string.IsNullOrWhiteSpace(Supplier.Email) ? "—" : Supplier.Email!;

    /// <summary>The purchase count, grouped.</summary>
    public string PurchasesText => Supplier.PurchaseCount.ToString("N0", CultureInfo.CurrentCulture);

    /// <summary>Total bought, gross.</summary>
    public string BoughtText => Format.Money(Supplier.TotalBought);

    /// <summary>How much is still owed on them — a dash once there's nothing outstanding.</summary>
    public string OwedText => Supplier.AmountOwed > 0m ? Format.Money(Supplier.AmountOwed) : "—";

    /// <summary>Whether anything is still owed on them. Raw flag, for sorting.</summary>
    public bool IsOwing => Supplier.AmountOwed > 0m;

    /// <summary>The date added, or a dash when it isn't known.</summary>
    public string AddedText => Supplier.CreatedAt is { } created ? Format.Date(created) : "—";

    /// <summary>When the row last changed, or a dash when it isn't known.</summary>
    public string UpdatedText => Supplier.UpdatedAt is { } updated ? Format.Date(updated) : "—";

    /// <summary>A one-line summary: phone, purchase count, amount bought and amount owed.</summary>
    public string Detail
    {
        get
        {
            var bits = new List<string>();
            // Unlike PhoneText, a blank but non-null phone is still added, leaving an empty first
            // segment.
            if (Supplier.Phone is { } phone)
            {
                bits.Add(phone);
            }

            // Here the count is formatted with the invariant culture, ungrouped, unlike
            // PurchasesText: 1234 reads "1234 purchases", not "1,234".
            bits.Add(Supplier.PurchaseCount is 1
                ? "1 purchase"
                : $"{Supplier.PurchaseCount.ToString(CultureInfo.InvariantCulture)} purchases");
            // Zero totals are left out: a supplier with 0 bought and nothing owed reads just "0
            // purchases".
            if (Supplier.TotalBought > 0m)
            {
                bits.Add($"{Format.Money(Supplier.TotalBought)} bought");
            }

            if (Supplier.AmountOwed > 0m)
            {
                bits.Add($"owed {Format.Money(Supplier.AmountOwed)}");
            }

            return string.Join(" · ", bits);
        }
    }

    /// <summary>Whether the row can be changed or removed. The walk-in row isn't anyone's
    /// account — it stands for every purchase nobody was named on.</summary>
    public bool IsEditable => !Supplier.IsWalkIn;
}

/// <summary>Suppliers: who a shop buys from, and what the shop owes each of them.</summary>
public sealed partial class SuppliersViewModel(ISuppliers suppliers) : ObservableObject
{
    private readonly ISuppliers _suppliers = suppliers;
    private readonly ReloadGate _reloads = new();
    private List<SupplierRow> _all = [];

    /// <summary>The suppliers matching the search.</summary>
    public ObservableCollection<SupplierRow> Rows { get; } = [];

    /// <summary>Raised after a supplier is saved or deleted.</summary>
    public event EventHandler? Changed;

    /// <summary>What's typed in the filter. Matching is anywhere in the name, phone or email,
    /// case-insensitively.</summary>
    [ObservableProperty]
    public partial string SearchTerm { get; set; } = string.Empty;

    /// <summary>How many suppliers this shop has on record.</summary>
    [ObservableProperty]
    public partial string CountText { get; set; } = string.Empty;

    /// <summary>Why the table is empty or an action was refused, or null.</summary>
    [ObservableProperty]
    public partial string? StatusMessage { get; set; }

    /// <summary>
    /// Every keystroke filters the cached rows again. No reload happens here.
    /// </summary>
    partial void OnSearchTermChanged(string value) => ApplySearch();

    /// <summary>The shop to show. Without one nothing loads.</summary>
    public string? ShopUuid { get; set; }

    /// <summary>The supplier being edited, or null while the form is adding a new one.</summary>
    public string? EditingUuid { get; private set; }

    /// <summary>Whether the add/edit panel is showing.</summary>
    [ObservableProperty]
    public partial bool IsFormOpen { get; set; }

    /// <summary>The form's heading — "New supplier" or "Edit supplier".</summary>
    [ObservableProperty]
    public partial string FormTitle { get; set; } = "New supplier";

    /// <summary>The name being typed.</summary>
    [ObservableProperty]
    public partial string FormName { get; set; } = string.Empty;

    /// <summary>The phone being typed. Optional.</summary>
    [ObservableProperty]
    public partial string FormPhone { get; set; } = string.Empty;

    /// <summary>The email being typed. Optional.</summary>
    [ObservableProperty]
    public partial string FormEmail { get; set; } = string.Empty;

    /// <summary>The address being typed. Optional.</summary>
    [ObservableProperty]
    public partial string FormAddress { get; set; } = string.Empty;

    /// <summary>Why the form won't save, or null.</summary>
    [ObservableProperty]
    public partial string? FormError { get; set; }

    /// <summary>Loads the shop's suppliers through the reload gate and applies the search.</summary>
    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => _reloads.RunAsync(async () =>
    {
        // With no shop selected the load leaves the current rows untouched instead of clearing
        // them.
        if (ShopUuid is not { Length: > 0 } shop)
        {
            return;
        }

        var suppliers = await _suppliers.ListAsync(shop, cancellationToken).ConfigureAwait(true);
        // _all keeps the unfiltered list, so changing the search never calls the store again.
        _all = suppliers.Select(supplier => new SupplierRow(supplier)).ToList();
        ApplySearch();
    });

    /// <summary>Starts adding a supplier: clears the form and opens it.</summary>
    [RelayCommand]
    public void BeginAdd()
    {
        EditingUuid = null;
        FormTitle = "New supplier";
        // All four fields are cleared together so nothing from a previous edit carries over into a
        // new supplier.
        FormName = FormPhone = FormEmail = FormAddress = string.Empty;
        FormError = null;
        IsFormOpen = true;
    }

    /// <summary>Starts editing <paramref name="row"/>'s supplier. The walk-in supplier can't be
    /// edited.</summary>
    [RelayCommand]
    public void BeginEdit(SupplierRow? row)
    {
        if (row is null)
        {
            return;
        }

        // The walk-in row is refused here as well as in the view, so the command stays safe even
        // if its button is shown. The form is left closed.
        if (!row.IsEditable)
        {
            StatusMessage =
                "The walk-in supplier can't be changed — it stands for every purchase with nobody named.";
            return;
        }

        EditingUuid = row.Supplier.Uuid;
        FormTitle = "Edit supplier";
        FormName = row.Supplier.Name;
        FormPhone = row.Supplier.Phone ?? string.Empty;
        FormEmail = row.Supplier.Email ?? string.Empty;
        FormAddress = row.Supplier.Address ?? string.Empty;
        FormError = null;
        IsFormOpen = true;
    }

    /// <summary>Backs out of the form without saving.</summary>
    [RelayCommand]
    public void CancelForm()
    {
        // The typed values are left in place; the next BeginAdd or BeginEdit overwrites them
        // before the form shows again.
        IsFormOpen = false;
        FormError = null;
    }

    /// <summary>Saves the form, updating the supplier it's editing or adding a new one.</summary>
    [RelayCommand]
    public async Task SaveAsync()
    {
        if (ShopUuid is not { Length: > 0 } shop)
        {
            FormError = "No shop is selected.";
            return;
        }

        var draft = new SupplierDraft(FormName, FormPhone, FormEmail, FormAddress);
        // A set EditingUuid means the form was opened by BeginEdit; BeginAdd clears it, so an add
        // can never overwrite an existing supplier.
        var result = EditingUuid is { } editing
            ? await _suppliers.UpdateAsync(shop, editing, draft, CancellationToken.None).ConfigureAwait(true)
            : await _suppliers.CreateAsync(shop, draft, CancellationToken.None).ConfigureAwait(true);

        // On failure the form stays open with the typed values kept, so the user can correct them
        // and save again.
        if (!result.Succeeded)
        {
            FormError = result.Error;
            return;
        }

        IsFormOpen = false;
        // Reload before raising Changed, so listeners that read Rows or CountText see the saved
        // supplier. The reload goes through the reload gate like any other load.
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Deletes the row's supplier and reloads. Returns false, with the reason in the
    /// status message, when the delete is refused.</summary>
    public async Task<bool> DeleteAsync(SupplierRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        if (ShopUuid is not { Length: > 0 } shop)
        {
            return false;
        }

        var result = await _suppliers.DeleteAsync(shop, row.Supplier.Uuid, CancellationToken.None).ConfigureAwait(true);
        if (!result.Succeeded)
        {
            StatusMessage = result.Error;
            return false;
        }

        StatusMessage = null;
        // The list only changes after a successful delete; a refused one leaves the rows as they
        // were and puts the reason in the status message.
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        Changed?.Invoke(this, EventArgs.Empty);
        return true;
    }

    /// <summary>The question the delete confirmation asks — shaped by what's on the account.</summary>
    public static string DeleteQuestion(SupplierRow row)
    {
        ArgumentNullException.ThrowIfNull(row);

        // Any nonzero count, so the purchase wording is used for every supplier with history; the
        // owed clause is added only for a positive amount.
        if (row.Supplier.PurchaseCount != 0)
        {
            return "Their "
                + (row.Supplier.PurchaseCount is 1
                    ? "purchase stays"
                    : Strings.T("{0} purchases stay", row.Supplier.PurchaseCount))
                + " on record"
                + (row.Supplier.AmountOwed > 0m
                    ? $", including {Format.Money(row.Supplier.AmountOwed)} still owed to them."
                    : ".");
        }

        return "Nothing has been bought from them on this till.";
    }

    private void ApplySearch()
    {
        var term = SearchTerm.Trim();
        // A blank or whitespace-only term shows every row. Phone and email may be null, and a null
        // field never matches.
        var filtered = term.Length is 0
            ? _all
            : _all.Where(row => row.Supplier.Name.Contains(term, StringComparison.OrdinalIgnoreCase)
                || (row.Supplier.Phone?.Contains(term, StringComparison.OrdinalIgnoreCase) ?? false)
                || (row.Supplier.Email?.Contains(term, StringComparison.OrdinalIgnoreCase) ?? false)).ToList();

        // Rows is rebuilt in place rather than replaced, because bindings hold on to this one
        // collection instance.
        Rows.Clear();
        foreach (var row in filtered)
        {
            Rows.Add(row);
        }

        // CountText counts every supplier on record, not just the matches: with 12 on record and 3
        // matching, it still reads "12 suppliers".
        CountText = _all.Count is 1
            ? "1 supplier"
            : $"{_all.Count.ToString(CultureInfo.InvariantCulture)} suppliers";
        // An empty shop and a search with no hits get different messages. The empty-shop message
        // wins even while a term is typed.
        StatusMessage = _all.Count is 0
            ? "No suppliers yet. Add one, or they arrive with the next sync."
            : filtered.Count is 0
                ? Strings.T("No supplier matches “{0}”.", term)
                : null;
    }
}
