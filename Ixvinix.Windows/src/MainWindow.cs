/*
 * Handlers and helpers for the main window's account, backup, barcode label, catalogue definition,
 * purchase and expense screens, each passing user actions to a view model and refreshing shared
 * state afterwards. Two dispatcher timers run behind the screens: one syncs at the interval the
 * backup screen settles on, the other refreshes the pending-change count every five seconds.
 * Destructive or money-moving actions go through a confirmation dialog first, and several reload
 * the catalogue and pending count once they finish so other screens see the change. Restoring a
 * backup can first require a verified backup of the current data, and re-enters the shell on
 * success.
 */
using System.Diagnostics;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;
using static Ixvinix.Windows.Localization.Strings;

namespace Ixvinix.Windows;

public sealed partial class MainWindow
{
    /// <summary>
    /// Created on first use by ScheduleAutoSync and reused after that, so its single Tick handler
    /// calls Shell.SyncAutomaticallyAsync at whatever interval was last set.
    /// </summary>
    private DispatcherQueueTimer? _autoSync;
    /// <summary>
    /// Polls Shell.RefreshPendingAsync every five seconds once StartAutoSyncAsync has run,
    /// independent of which screen is open.
    /// </summary>
    private DispatcherQueueTimer? _pendingWatch;
    private Application.Sales.IPartyHistory? _partyHistory;
    private bool _amountDialogOpen;

    private const int PreviewRows = 200;

    private Application.RecordImports.RecordImportService? _recordImports;
    private Application.Catalog.ISpreadsheetReader? _spreadsheets;
    private bool _saleEditHooked;

    private Application.Abstractions.SessionHealth _health = null!;
    private bool _signingInAgain;

    // Said (and confirmed) before a count is applied.
    private const string ApplyWarning =
        "Each product's stock moves by the difference between what was counted and what was expected. "
        + "Anything sold since it went on the sheet stays sold. An applied count cannot be undone or changed.";
    private Infrastructure.Telemetry.TelemetryPinger? _telemetry;
    private Application.Auth.ILocalBusiness? _localBusiness;
    private bool _signingOut;
    private readonly Application.Auth.ISessionService _session;
    private readonly Hardware.Scanning.KeyboardWedgeDetector _scanner;
    private readonly Stopwatch _keyClock = Stopwatch.StartNew();

    // ---- Navigation history.

    private readonly List<string> _navHistory = [];
    private int _navIndex = -1;
    private bool _suppressHistoryPush;
    private DispatcherQueueTimer? _translateTimer;
    private bool _isWakala;
    private bool _checkedForUpdates;

    public AccountViewModel? Account { get; private set; }

    private async void OnMemberRoleChanged(object sender, Microsoft.UI.Xaml.Controls.SelectionChangedEventArgs e)
    {
        // RemovedItems is empty when the box only takes its first selection from binding, so
        // requiring a removed item limits role changes to ones the user made from an existing
        // role.
        if (sender is ComboBox box && box.DataContext is MemberRow member
            && box.SelectedItem is string role && e.RemovedItems.Count > 0)
        {
            await Account!.ChangeRoleAsync(member, role);
        }
    }

    private async void OnToggleMemberClick(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: MemberRow member })
            await Account!.ToggleActiveAsync(member);
    }

    // The member form asks for everything the server needs and hands over the first password;
    // Ixvinix has no till PIN to give the new person besides.
    private void OnAddMemberClick(object sender, RoutedEventArgs e) => AddMemberAsync();

    private async void OnChangePasswordClick(object sender, RoutedEventArgs e)
        => await ChangePasswordAsync(false);

    // ---------------- Backup ----------------


    public BackupViewModel? Backup { get; private set; }

    private void AttachBackupScreen(BackupViewModel backup)
    {
        Backup = backup;
        // Every interval change reschedules the timer at once, so a new setting takes effect
        // without a restart.
        Backup.IntervalChanged += (_, minutes) => ScheduleAutoSync(minutes);

        // The backup history list is reloaded whenever the shell reports that history changed.
        Shell.HistoryChanged += async (_, _) => await Backup.LoadHistoryAsync();
    }

    // The sync runs on its own, at the interval the screen settles on, and not only while that
    // screen is open.
    private async Task StartAutoSyncAsync()
    {
        // A saved value of zero or less leaves automatic sync stopped, because ScheduleAutoSync
        // returns before starting the timer.
        int minutes = await Backup!.SavedMinutesAsync();
        ScheduleAutoSync(minutes);

        // Keep the count of waiting changes current by looking rather than by guessing.
        if (_pendingWatch is null)
        {
            // Created only once so repeated calls to StartAutoSyncAsync do not stack extra Tick
            // handlers; later calls only start it again.
            _pendingWatch = DispatcherQueue.CreateTimer();
            _pendingWatch.Interval = TimeSpan.FromSeconds(5);
            _pendingWatch.Tick += async (_, _) => await Shell.RefreshPendingAsync();
        }
        _pendingWatch.Start();
    }

    private void ScheduleAutoSync(int minutes)
    {
        // Stopping first means an old interval never fires after a change; with minutes of zero or
        // less the timer stays stopped, which is how automatic sync is switched off.
        _autoSync?.Stop();
        if (minutes <= 0) return;

        if (_autoSync is null)
        {
            // The handler is attached only when the timer is created, so rescheduling changes the
            // interval without adding a second sync per tick.
            _autoSync = DispatcherQueue.CreateTimer();
            _autoSync.Tick += async (_, _) => await Shell.SyncAutomaticallyAsync();
        }
        // For example, 15 minutes sets a 15-minute interval; restarting the timer counts it from
        // now.
        _autoSync.Interval = TimeSpan.FromMinutes(minutes);
        _autoSync.Start();
    }

    private async void OnBackupSyncNowClick(object sender, RoutedEventArgs e)
    {
        // Sync runs first, then the backup screen reloads so its figures reflect the sync, and
        // finally the shell's last sync message is copied onto the screen.
        await Shell.SyncCommand.ExecuteAsync(null);
        await Backup!.LoadAsync(CancellationToken.None);
        Backup.StatusMessage = Shell.LastSyncMessage;
    }

    private async void OnRestoreFromServerClick(object sender, RoutedEventArgs e)
    {
        if (!await ConfirmAsync("Replace the local copy?",
                "Everything is fetched again from the server. The server wins for anything changed in both places, so work "
                + "that was never synced may be lost. The server must be reachable, and a backup is taken first; put this "
                + "device back with Restore first if that is what this is.",
                "Restore from server"))
        {
            // Declining the confirmation leaves the local copy untouched.
            return;
        }

        // The backup screen is reloaded after the restore so it shows the data that came back from
        // the server.
        await Shell.RestoreFromServerAsync();
        await Backup!.LoadAsync(CancellationToken.None);
    }
    private async void OnSaveBackupClick(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        var picker = new global::Windows.Storage.Pickers.FileSavePicker();
        // Desktop WinUI pickers need an owner window handle before they can be shown, so the
        // picker is tied to this window.
        WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(this));
        picker.FileTypeChoices.Add("Ixvinix backup", [".ixvinix-backup"]);
        // Suggested names use the local date and time to the minute, so backups saved on different
        // days or hours do not clash by default.
        picker.SuggestedFileName = $"Ixvinix-{DateTime.Now:yyyy-MM-dd-HHmm}";

        var file = await picker.PickSaveFileAsync();
        // A null file means the user cancelled the picker, and nothing is saved.
        if (file is null) return;

        // The status is set before the await so the screen shows progress while the file is
        // written.
        Backup!.StatusMessage = Localization.Strings.T("Saving…");
        try
        {
            await Backup.SaveBackupToAsync(file.Path);
            Backup.StatusMessage = Localization.Strings.T(
                "Backup saved to {0}. Keep it somewhere the shop's internet will not take away.", file.Path);
        }
        catch (Exception ex)
        {
            // A failure is reported in the status message and not rethrown, since an async void
            // handler has no caller to catch it.
            Backup.StatusMessage = Localization.Strings.T("Could not save the backup. {0}", ex.Message);
        }
    }

    private async void OnRestoreBackupClick(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        var picker = new global::Windows.Storage.Pickers.FileOpenPicker();
        WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(this));
        picker.FileTypeFilter.Add(".ixvinix-backup");
        var file = await picker.PickSingleFileAsync();
        if (file is null) return;

        // Establish a verified backup before changing accounts.
        if (Shell.CanSwitchBusiness)
        {
            var savePicker = new global::Windows.Storage.Pickers.FileSavePicker();
            WinRT.Interop.InitializeWithWindow.Initialize(savePicker, WinRT.Interop.WindowNative.GetWindowHandle(this));
            savePicker.FileTypeChoices.Add("Ixvinix backup", [".ixvinix-backup"]);
            savePicker.SuggestedFileName = $"Ixvinix-before-restore-{DateTime.Now:yyyy-MM-dd-HHmm}";
            var backupTarget = await savePicker.PickSaveFileAsync();
            if (backupTarget is null)
            {
                // Both the backup screen and the shell show why the restore stopped.
                Backup!.StatusMessage = Shell.StatusMessage =
                    "Restore cancelled. A backup must be saved and verified before this device can change accounts.";
                return;
            }
            Backup!.StatusMessage = Shell.StatusMessage = "Saving a verified backup before restore…";
            // A false result stops the restore with nothing changed.
            if (!await Shell.VerifyBackupBeforeAccountChangeAsync(backupTarget.Path))
                return;
        }

        if (!await ConfirmAsync(Strings.T("Restore from this backup?"),
                Strings.T("Everything on this device is replaced by the contents of the backup file. A backup of what "
                + "is here now is kept before anything is changed. The data that came with the invitation is kept, so "
                + "signing in afterwards still works. This cannot be undone."), Strings.T("Restore")))
        {
            return;
        }

        // Each result gets its own message; any value not listed falls to the last arm and is
        // reported as not being a backup.
        var result = await Backup!.RestoreFromAsync(file.Path);
        Backup.StatusMessage = result switch
        {
            BackupResult.Succeeded => Strings.T("Restored. The previous data was saved as {0}.", Path.GetFileName(Backup.PreRestoreFile)),
            BackupResult.Failed => Strings.T("Nothing was changed. {0}", Backup.RestoreDetail),
            BackupResult.Blocked => Strings.T("Restart the app, then try again."),
            BackupResult.Unsupported => Strings.T("Update Ixvinix first; this backup comes from a newer version."),
            _ => Strings.T("This is not a Ixvinix backup."),
        };
        // The shell is entered again after the restore, so every screen reads the data that was put
        // back; the restore copies it in place, so nothing waits for a restart.
        if (result == BackupResult.Succeeded)
            await EnterShellAsync(Shell.Session);
    }

    private async void OnSendToSupportClick(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        // Uses the summary the backup screen already holds, so the details sent match what the
        // screen shows.
        await ConfirmAndSendToSupportAsync(Backup!.Summary);
    }
    #region Barcode labels

    public BarcodeLabelsViewModel? BarcodeLabels { get; private set; }

    private void AttachBarcodeLabelsScreen(BarcodeLabelsViewModel labels)
    {
        BarcodeLabels = labels;
    }

    /// <summary>
    /// The clicked item is cast with as, so anything other than a product summary reaches AddLine
    /// as null.
    /// </summary>
    private void OnLabelResultClick(object sender, ItemClickEventArgs e)
        => BarcodeLabels!.AddLine(e.ClickedItem as Application.Catalog.ProductSummary);

    private void OnIncrementLabelLine(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: LabelLine line }) line.AddOne();
    }

    private void OnDecrementLabelLine(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: LabelLine line }) line.RemoveOne();
    }

    private void OnRemoveLabelLine(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        // Removal goes through the view model's command rather than the line itself, because the
        // line has to leave the view model's list.
        if (sender is FrameworkElement { DataContext: LabelLine line })
            BarcodeLabels!.RemoveLineCommand.Execute(line);
    }

    private async void OnPrintLabelsClick(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        // An async void handler has no caller to catch its exceptions, so any printing failure
        // becomes a status message here instead.
        try
        {
            await PrintLabelsAsync();
        }
        catch (Exception ex)
        {
            BarcodeLabels!.StatusMessage = Strings.T("Could not start printing. {0}", ex.Message);
        }
    }

    private async Task PrintLabelsAsync()
    {
        // Lines whose products have no barcode; when there are none, printing starts at once with
        // no dialog.
        var uncoded = BarcodeLabels!.Uncoded;
        if (uncoded.Count > 0)
        {
            // At most five names are listed; with 8 uncoded lines the text names the first five
            // and adds " and 3 more".
            var names = string.Join(", ", uncoded.Take(5).Select(line => line.Name));
            if (uncoded.Count > 5)
            {
                names += $" and {uncoded.Count - 5} more";
            }
            var offer = new ContentDialog
            {
                XamlRoot = Content.XamlRoot,
                Title = uncoded.Count == 1
                    ? "1 product has no barcode"
                    : Strings.T("{0} products have no barcode", uncoded.Count),
                Content = new TextBlock
                {
                    TextWrapping = TextWrapping.Wrap,
                    Text = $"{names} will get a new code on the label. Save those codes to the products so the labels scan at the till? They are sent to your other devices with the next sync.",
                },
                PrimaryButtonText = "Save codes and print",
                SecondaryButtonText = "Print without saving",
                CloseButtonText = "Cancel",
                DefaultButton = ContentDialogButton.Primary,
            };
            var answer = await offer.ShowAsync();
            // None is the Close button, Cancel, so nothing is printed or saved.
            if (answer == ContentDialogResult.None)
            {
                return;
            }
            if (answer == ContentDialogResult.Primary)
            {
                // If saving the new codes fails, printing does not go ahead; Print without saving
                // skips this block and prints with codes that were never stored.
                if (!await BarcodeLabels.SaveNewCodesAsync())
                {
                    return;
                }
                // Saved codes change products locally, so the catalogue is reloaded and the
                // pending count refreshed before printing.
                await Catalogue.LoadAsync(CancellationToken.None);
                await Shell.RefreshPendingAsync();
            }
        }

        await BarcodeLabels.PrintLocalAsync();
    }
    #endregion

    #region Catalogue definitions

    public CategoriesViewModel? Categories { get; private set; }
    public UnitsViewModel? Units { get; private set; }

    private void AttachCatalogueScreens(CategoriesViewModel categories, UnitsViewModel units)
    {
        Categories = categories;
        Units = units;
        // Both screens share one handler, so a change to either reloads the catalogue and the
        // pending count.
        Categories.Changed += OnCatalogueDefinitionsChanged;
        Units.Changed += OnCatalogueDefinitionsChanged;
    }

    private async void OnCatalogueDefinitionsChanged(object? sender, EventArgs e)
    {
        await Catalogue.LoadAsync(CancellationToken.None);
        await Shell.RefreshPendingAsync();
    }

    private void OnStockAdjustmentRowClick(object sender, ItemClickEventArgs e)
    {
        if (e.ClickedItem is StockAdjustmentRow row) StockAdjustments.ShowProduct(row);
    }

    // ---------------- Categories ----------------

    private void OnCategoryRowClick(object sender, ItemClickEventArgs e)
    {
        // A row click opens the editor only for users allowed to update categories; otherwise the
        // click does nothing.
        if (Access.Can("UPDATE_PRODUCTCATEGORIES"))
            Categories!.BeginEdit(e.ClickedItem as CategoryRow);
    }

    private void OnCategoryEditClick(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: CategoryRow row }) Categories!.BeginEdit(row);
    }

    private async void OnCategoryDeleteClick(object sender, RoutedEventArgs e)
    {
        if (sender is not FrameworkElement { DataContext: CategoryRow row }) return;

        // The dialog returns null on cancel and the typed text otherwise; the line about products
        // in use appears only when ProductCount is above zero, since Lines drops the null.
        var answer = await Dialogs.InputAsync(Content.XamlRoot,
            T("Delete the {0} category?", row.Name),
            Lines(T("Its products stay in the catalogue and become uncategorised."),
                row.ProductCount > 0
                    ? T("{0} products use it. Name another category to move them to, instead.", row.ProductCount)
                    : null),
            T("Move products to"));
        if (answer is null) return;

        // An answer that names another category moves the products to it. Anything else,
        // including a blank answer, deletes without a successor and leaves the products
        // uncategorised. A null answer means the dialog was cancelled.
        var others = Categories!.Rows.Where(c => c.Uuid != row.Uuid).Select(c => (c.Name, c.Uuid));
        // IdOf looks the answer up among the other categories' names and ids; only a result that
        // parses as a Guid is used as the successor, so an unmatched or blank answer deletes
        // without one. On success the list reloads and the banner named CategoryStatus reports the
        // deletion.
        if (Guid.TryParse(ApiItemAssignment.IdOf(answer, others), out var successor) ? await Categories!.DeleteAsync(row, successor) : await Categories!.DeleteAsync(row))
            await RunBannerActionAsync(() => Categories.LoadAsync(), "CategoryStatus", Strings.T("{0} was deleted.", row.Name));
    }

    // ---------------- Units ----------------

    private void OnUnitRowClick(object sender, ItemClickEventArgs e)
    {
        if (Access.Can("UPDATE_PRODUCTUNITS"))
            Units!.BeginEdit(e.ClickedItem as UnitRow);
    }

    private void OnUnitEditClick(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: UnitRow row }) Units!.BeginEdit(row);
    }

    private async void OnUnitDeleteClick(object sender, RoutedEventArgs e)
    {
        if (sender is not FrameworkElement { DataContext: UnitRow row }) return;

        // The deleted unit is left out, so it can never be offered as its own replacement.
        var successors = Units!.Rows.Where(c => c.Uuid != row.Uuid).Select(c => c.NameText).ToArray();
        // With no other units the list line is null and Lines leaves it out of the dialog;
        // otherwise names are joined as "kg · litre" and so on.
        var choices = successors.Length == 0 ? null : Strings.T("Instead: {0}.", string.Join(" · ", successors));

        var answer = await Dialogs.InputAsync(Content.XamlRoot,
            T("Delete the {0} unit?", row.NameText),
            Lines(T("Its products need another unit of measurement."),
                row.ProductCount > 0
                    ? T("{0} products use it. Name the unit to replace it with.", row.ProductCount)
                    : null,
                choices),
            T("Replace with"));
        if (answer is null) return;

        // As with categories, only an answer that names one of the other units picks a replacement.
        // Otherwise the unit is deleted without one.
        var others = Units.Rows.Where(c => c.Uuid != row.Uuid).Select(c => (c.NameText, c.Uuid));
        // On success the unit list reloads and the UnitStatus banner reports the deletion; a false
        // result from DeleteAsync shows nothing here.
        if (Guid.TryParse(ApiItemAssignment.IdOf(answer, others), out var successor) ? await Units!.DeleteAsync(row, successor) : await Units!.DeleteAsync(row))
            await RunBannerActionAsync(() => Units.LoadAsync(), "UnitStatus", T("{0} was deleted.", row.NameText));
    }

    #endregion

    #region Sales

    /// <summary>
    /// Blank and null entries are dropped, so Lines("a", null, "b") gives "a" and "b" on two lines;
    /// optional summary lines are passed as null for this reason.
    /// </summary>
    private static string Lines(params string?[] lines) => string.Join(Environment.NewLine, lines.Where(line => !string.IsNullOrWhiteSpace(line)));

    /// <summary>
    /// The count is formatted with the current culture before going into the translated text.
    /// </summary>
    private static string Items(int count) => T("Items: {0}", count.ToString(System.Globalization.CultureInfo.CurrentCulture));

    // What someone typed as a price, tolerating the separators they would naturally type.
    private static decimal Amount(string text) => decimal.TryParse(
        (text ?? string.Empty).Replace(",", string.Empty, StringComparison.Ordinal).Trim(),
        System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : 0M;

    private async void OnSavePurchaseClick(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        // A save already in progress ignores further clicks, so a double click cannot record the
        // delivery twice.
        if (Purchases.IsBusy) return;

        // An empty purchase skips the confirmation and goes straight to the command, which can
        // then report what is missing.
        if (Purchases.Lines.Count > 0)
        {
            // The paid figure shown is parsed here only for the summary. The command reads the
            // form itself, and takes a blank box as paid in full.
            decimal paid = string.IsNullOrWhiteSpace(Purchases.PaidText) ? Purchases.TotalAmount : Amount(Purchases.PaidText);
            // The owed line appears only when something is still owed; an unnamed supplier shows
            // as Walk-in Supplier.
            var summary = Lines(
                Strings.T("Supplier: {0}", Purchases.SelectedSupplier?.Name ?? "Walk-in Supplier"),
                Items(Purchases.Lines.Count),
                Strings.T("Total: {0}", Format.Money(Purchases.TotalAmount)),
                Strings.T("Paid: {0} ({1})", Format.Money(paid), Purchases.SelectedPaymentMethod?.Name ?? "—"),
                Purchases.AmountOwed > 0 ? Strings.T("Still owed to the supplier: {0}", Format.Money(Purchases.AmountOwed)) : null);

            // The title and the confirm button's text follow whether an existing purchase is being
            // edited.
            string title = Purchases.IsEditing ? Strings.T("Save the changes to this purchase?") : Strings.T("Record this delivery?");
            if (!await ConfirmAsync(title, summary, Purchases.SaveText)) return;
        }

        await Purchases.SavePurchaseCommand.ExecuteAsync(null);
    }

    private async void OnSaveExpenseClick(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
    {
        // Nothing valid yet: let the button's own validation say what is missing.
        if (!string.IsNullOrWhiteSpace(Expenses.FormName) && Amount(Expenses.FormAmount) > 0)
        {
            // A newly typed category wins over the picked one; a picked entry without a Uuid
            // counts as no category, so the summary leaves the line out.
            string? category = !string.IsNullOrWhiteSpace(Expenses.FormNewCategory)
                ? Expenses.FormNewCategory.Trim()
                : Expenses.FormCategory?.Uuid is null ? null : Expenses.FormCategory.Label;

            var summary = Lines(
                Strings.T("Expense: {0}", Expenses.FormName.Trim()),
                Strings.T("Amount: {0}", Format.Money(Amount(Expenses.FormAmount))),
                Strings.T("Date: {0}", Expenses.FormDate.ToString("d MMM yyyy", System.Globalization.CultureInfo.CurrentCulture)),
                category is null ? null : Strings.T("Category: {0}", category),
                Strings.T("Paid with: {0}", Expenses.FormPaymentMethod ?? "—"));

            // A null EditingUuid means a new expense; otherwise the changes to an existing one are
            // being saved.
            string title = Expenses.EditingUuid is null ? Strings.T("Record this expense?") : Strings.T("Save the changes to this expense?");
            if (!await ConfirmAsync(title, summary, Strings.T("Save"))) return;
        }

        // Runs after a confirmed save and also when the form was incomplete, so the command's own
        // validation can say what is missing.
        await Expenses.SaveCommand.ExecuteAsync(null);
    }
    #endregion
}
