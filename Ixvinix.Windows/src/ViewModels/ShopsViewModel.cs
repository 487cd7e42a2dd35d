/*
 * Lists the account's shops and drives one add/edit form for them. LoadAsync rebuilds Rows from
 * the account's business details and marks the row whose uuid matches ShopUuid as current.
 * BeginAdd and BeginEdit fill the form fields through Fill, and SaveAsync sends them to the
 * editor. SaveAsync and DeleteAsync reload the list after a successful call and then raise Changed
 * with the affected uuid. Session must be assigned before the permission checks mean anything, and
 * save and delete do nothing until ShopUuid is set. StockAdjustmentRow formats one stock
 * adjustment entry for display.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Account;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The shops this account can manage.
/// </summary>
public sealed partial class ShopsViewModel(IAccount account, IShopEditor editor) : ObservableObject
{
    /// <summary>
    /// LoadAsync runs its body through this gate, including the reloads that follow a save or
    /// delete.
    /// </summary>
    private readonly ReloadGate _reloads = new();

    /// <summary>Signed-in session.</summary>
    public SessionState Session { get; set; } = SessionState.SignedOut;

    /// <summary>Shops, current first.</summary>
    public ObservableCollection<ShopRow> Rows { get; } = new();

    /// <summary>
    /// Reuses the welcome screen's list, so both forms offer the same shop types; Currencies below
    /// does the same for currencies.
    /// </summary>
    public static IReadOnlyList<string> ShopTypes => WelcomeViewModel.ShopTypes;

    /// <summary>What the delete question says for the default shop, which the API keeps.</summary>
    public const string DefaultCannotBeDeleted = "This is the company's default shop, and the default shop cannot be deleted. Edit it instead.";

    public static IReadOnlyList<string> Currencies => WelcomeViewModel.Currencies;

    /// <summary>The shop this device records against.</summary>
    public string? ShopUuid { get; set; }

    /// <summary>
    /// A shop changed, with its unique id.
    /// </summary>
    public event EventHandler<string>? Changed;

    /// <summary>Whether the editor is open.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsListShown))]
    [NotifyPropertyChangedFor(nameof(FormTitle))]
    public partial bool IsFormOpen { get; set; }

    /// <summary>The list is what shows when nothing is being edited.</summary>
    public bool IsListShown => !IsFormOpen;

    /// <summary>
    /// The shop being edited, or null for a new one.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(FormTitle))]
    public partial string? EditingUuid { get; set; }

    /// <summary>Heading for the form.</summary>
    public string FormTitle =>
        EditingUuid is null ? Strings.T("Add a shop") : Strings.T("Edit shop");

    /// <summary>
    /// Session has no change notification, so LoadAsync re-announces this and BrandingAllowed each
    /// time it runs.
    /// </summary>
    public bool CanAdd => Session.IsSignedIn && Session.Can("CREATE_SHOPS");

    /// <summary>Whether the plan allows branded receipts.</summary>
    public bool BrandingAllowed => Session.Plan?.Allows("custom_receipt_branding") == true;

    /// <summary>Name.</summary>
    [ObservableProperty]
    public partial string Name { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string Type { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string Location { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string PhoneNumber { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string Email { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string TaxNumber { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string ReceiptFooter { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string Currency { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string? FormError { get; set; }

    [ObservableProperty]
    public partial string? StatusMessage { get; set; }

    /// <summary>Read shops.</summary>
    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) =>
        _reloads.RunAsync(async () =>
        {
            // Session may have been replaced since the last load, and bound views would otherwise
            // keep the old permission state.
            OnPropertyChanged(nameof(CanAdd));
            OnPropertyChanged(nameof(BrandingAllowed));
            // ConfigureAwait(true) resumes on the captured context, so Rows, which views may be
            // bound to, changes on that context.
            var details = await account.BusinessAsync(cancellationToken).ConfigureAwait(true);

            // The list is replaced rather than merged, and only after the fetch succeeds, so a
            // failed fetch leaves the old rows in place.
            Rows.Clear();
            foreach (var shop in details.Shops)
            {
                // When ShopUuid is null or matches no shop, no row is current.
                Rows.Add(new ShopRow(shop, shop.Uuid == ShopUuid));
            }
        });

    /// <summary>
    /// Opens the form for a new shop, taking its currency from the current
    /// shop.
    /// </summary>
    [RelayCommand]
    private void BeginAdd()
    {
        // Returns silently without setting FormError.
        if (!CanAdd)
        {
            return;
        }

        // With no current row the template is null and the new shop starts with a null currency.
        var template = Rows.FirstOrDefault(row => row.IsCurrent)?.Shop;

        // A null uuid puts the form in add mode, so FormTitle reads "Add a shop" and SaveAsync
        // creates a shop.
        Fill(
            uuid: null,
            new ShopDetails
            {
                Uuid = string.Empty,
                Name = string.Empty,
                Currency = template?.Currency,
            });
    }

    /// <summary>Opens the form editing <paramref name="row"/>.</summary>
    public void BeginEdit(ShopRow row)
    {
        ArgumentNullException.ThrowIfNull(row);

        // Returns silently, leaving any open form untouched.
        if (!row.CanEdit)
        {
            return;
        }

        Fill(row.Shop.Uuid, row.Shop);
    }

    /// <summary>
    /// Optional fields become empty strings so text bindings never get null, while Type and
    /// Currency are copied as they are. The form opens only after old messages are cleared.
    /// </summary>
    private void Fill(string? uuid, ShopDetails shop)
    {
        EditingUuid = uuid;
        Name = shop.Name;
        Type = shop.Type;
        Location = shop.Location ?? string.Empty;
        PhoneNumber = shop.PhoneNumber ?? string.Empty;
        Email = shop.Email ?? string.Empty;
        TaxNumber = shop.TaxNumber ?? string.Empty;
        ReceiptFooter = shop.ReceiptFooter ?? string.Empty;
        Currency = shop.Currency;
        FormError = null;
        StatusMessage = null;
        IsFormOpen = true;
    }

    /// <summary>Leaves the form without changing anything.</summary>
    [RelayCommand]
    private void CancelForm()
    {
        // The field values stay as they are; the next Fill overwrites them.
        IsFormOpen = false;
        FormError = null;
    }

    /// <summary>
    /// Performs the create or save the form is open for.
    /// </summary>
    [RelayCommand]
    public async Task SaveAsync()
    {
        // Without a shop for this device nothing is sent and no error is shown.
        if (string.IsNullOrEmpty(ShopUuid))
        {
            return;
        }

        // Adding needs CanAdd, which means being signed in with CREATE_SHOPS; editing needs
        // UPDATE_SHOPS.
        if (EditingUuid is null ? !CanAdd : !Session.Can("UPDATE_SHOPS"))
        {
            FormError = Strings.T("You do not have permission to do that.");
            return;
        }

        // For an edit this finds the stored shop so its current footer can be kept.
        var existing = Rows.FirstOrDefault(row => row.Shop.Uuid == EditingUuid)?.Shop;

        // Without branding on the plan, the footer the shop already has is
        // sent unchanged.
        var footer = BrandingAllowed ? ReceiptFooter : existing?.ReceiptFooter;

        // The device's shop goes to the editor along with the edit.
        var result = await editor.SaveAsync(
            new ShopEdit
            {
                Uuid = EditingUuid,
                Name = Name,
                Type = Type,
                Location = Location,
                PhoneNumber = PhoneNumber,
                Email = Email,
                TaxNumber = TaxNumber,
                ReceiptFooter = footer,
                Currency = Currency ?? string.Empty,
            },
            ShopUuid,
            CancellationToken.None).ConfigureAwait(true);

        // On failure the form stays open with the error shown.
        if (!result.Succeeded)
        {
            FormError = Strings.T(result.Error ?? "The shop could not be saved.");
            return;
        }

        // EditingUuid still holds the add or edit mode here, so the message matches the action
        // that was performed.
        StatusMessage = EditingUuid is null
            ? Strings.T("{0} added.", Name.Trim())
            : Strings.T("{0} saved.", Name.Trim());

        IsFormOpen = false;
        // Changed is raised only after this reload, so handlers see the refreshed Rows.
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);

        Changed?.Invoke(this, result.Uuid!);
    }

    /// <summary>
    /// Has the editor ensure defaults for every writable shop in
    /// <paramref name="shops"/>; does nothing without the permission to
    /// create or update shops.
    /// </summary>
    public Task<int> EnsureDefaultsAsync(IEnumerable<SessionShop> shops)
    {
        ArgumentNullException.ThrowIfNull(shops);

        // Either permission is enough; without both, or when signed out, 0 is returned and the
        // editor is not called.
        if (!Session.IsSignedIn || (!Session.Can("CREATE_SHOPS") && !Session.Can("UPDATE_SHOPS")))
        {
            return Task.FromResult(0);
        }

        // Only the uuids of writable shops are passed, and the query runs when the editor
        // enumerates it.
        return editor.EnsureDefaultsAsync(
            shops.Where(shop => shop.IsWritable).Select(shop => shop.Uuid),
            CancellationToken.None);
    }

    /// <summary>Deletes the row's shop.</summary>
    public async Task DeleteAsync(ShopRow row)
    {
        ArgumentNullException.ThrowIfNull(row);

        // Returns silently when the row cannot be deleted or the device has no shop.
        if (!row.CanDelete || string.IsNullOrEmpty(ShopUuid))
        {
            return;
        }

        var result = await editor.DeleteAsync(row.Shop.Uuid, ShopUuid, CancellationToken.None).ConfigureAwait(true);

        // The result goes to StatusMessage rather than FormError because a delete starts from the
        // list, not the form.
        StatusMessage = result.Succeeded
            ? Strings.T("{0} removed.", row.Name)
            : Strings.T(result.Error ?? "The shop could not be removed.");

        // Only a successful delete reloads the list and raises Changed.
        if (result.Succeeded)
        {
            await LoadAsync(CancellationToken.None).ConfigureAwait(true);
            Changed?.Invoke(this, row.Shop.Uuid);
        }
    }
}

/// <summary>
/// One stock adjustment, formatted for display.
/// </summary>
public sealed record StockAdjustmentRow(StockAdjustmentEntry Entry)
{
    public string Product => Entry.ProductName;

    public string Reason => Strings.T(AdjustmentTypes.Name(Entry.AdjustmentType));

    /// <summary>
    /// For example, a previous quantity of 5 and a next quantity of 3 show as the two formatted
    /// quantities with an arrow between them.
    /// </summary>
    public string Movement =>
        Format.Quantity(Entry.PreviousQuantity, Entry.UnitSymbol) +
        " → " +
        Format.Quantity(Entry.NextQuantity, Entry.UnitSymbol);

    /// <summary>
    /// Only a positive delta gets an explicit plus sign; zero gets none.
    /// </summary>
    public string Change =>
        (Entry.Delta > 0 ? "+" : string.Empty) + Format.Quantity(Entry.Delta, Entry.UnitSymbol);

    /// <summary>
    /// A zero delta is neither added nor removed, so both flags are false.
    /// </summary>
    public bool IsAdded => Entry.Delta > 0;

    public bool IsRemoved => Entry.Delta < 0;

    /// <summary>
    /// Converted to local time and formatted with the current culture's day and month names.
    /// </summary>
    public string When => Entry.At.ToLocalTime().ToString("ddd d MMM, HH:mm", System.Globalization.CultureInfo.CurrentCulture);

    public bool IsPending => Entry.IsPending;

    public string Transaction => Entry.TransactionName ?? string.Empty;

    public bool HasTransaction => !string.IsNullOrEmpty(Entry.TransactionName);

    /// <summary>
    /// Shows a dash when there is no transaction, whereas Transaction gives an empty string.
    /// </summary>
    public string TransactionCell => Entry.TransactionName ?? "—";

    public string SyncText => IsPending ? Strings.T("Not synced yet") : Strings.T("Synced");
}
