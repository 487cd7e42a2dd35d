/*
 * Switches which shop panel is visible for a navigation tag, keeps a back/forward history of tags,
 * hides nav entries the session may not open, and passes the current shop's id and name to every
 * view model. ShowTab collapses every panel except the one for the tag, gives the signed-in
 * session to a few view models, and starts that screen's load without awaiting it. TranslateSoon
 * then waits for calls to stop before running one Swahili translation pass over the window and its
 * open popups. OnFirstActivated starts the shell once; OnSyncCompleted and OnShopChanged repeat
 * its shop setup so screens follow the current shop. _isWakala is read by ShowTab and
 * ApplyScreenPermissions, so it is set before either runs after a shop change.
 */
using Ixvinix.Windows.Localization;
#pragma warning disable CS4014 // Un-awaited calls are fire-and-forget by design.

using Windows.Graphics;
using Microsoft.UI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;

using Ixvinix.Windows.ViewModels;
using Windows.Foundation;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI.Xaml.Media.Animation;
using Ixvinix.Application.Sync;

namespace Ixvinix.Windows;

/// <summary>The shop shell: navigation, the tab panels and the shop picker.</summary>
public sealed partial class MainWindow : Window
{
    /// <summary>
    /// Shows the panel for the tag and collapses every other one; a tag no case matches leaves all
    /// panels collapsed and loads nothing, but TranslateSoon still runs.
    /// </summary>
    private void ShowTab(string tag)
    {
        Toasts.QuietWhileLoading();
        // Tapping “Home” on a wakala shop lands on the wallet view, not on a zero sale screen.
        HomePanel.Visibility = tag == "Home" && !_isWakala ? Visibility.Visible : Visibility.Collapsed;
        // "Home" shows one of two panels depending on _isWakala, so the flag must be current
        // before the call.
        WakalaHomePanel.Visibility = tag == "Home" && _isWakala ? Visibility.Visible : Visibility.Collapsed;
        SellPanel.Visibility = tag == "Sell" ? Visibility.Visible : Visibility.Collapsed;
        CataloguePanel.Visibility = tag == "Catalogue" ? Visibility.Visible : Visibility.Collapsed;
        SalesPanel.Visibility = tag == "Sales" ? Visibility.Visible : Visibility.Collapsed;
        CategoriesPanel.Visibility = tag == "Categories" ? Visibility.Visible : Visibility.Collapsed;
        UnitsPanel.Visibility = tag == "Units" ? Visibility.Visible : Visibility.Collapsed;
        ImportPanel.Visibility = tag == "Import" ? Visibility.Visible : Visibility.Collapsed;
        CustomersPanel.Visibility = tag == "Customers" ? Visibility.Visible : Visibility.Collapsed;
        TaxesPanel.Visibility = tag == "Taxes" ? Visibility.Visible : Visibility.Collapsed;
        PaymentMethodsPanel.Visibility = tag == "PaymentMethods" ? Visibility.Visible : Visibility.Collapsed;
        InventoryPanel.Visibility = tag == "Inventory" ? Visibility.Visible : Visibility.Collapsed;
        PurchasesPanel.Visibility = tag == "Purchases" ? Visibility.Visible : Visibility.Collapsed;
        SuppliersPanel.Visibility = tag == "Suppliers" ? Visibility.Visible : Visibility.Collapsed;
        ReportsPanel.Visibility = tag == "Reports" ? Visibility.Visible : Visibility.Collapsed;
        ExpensesPanel.Visibility = tag == "Expenses" ? Visibility.Visible : Visibility.Collapsed;
        ReturnsPanel.Visibility = tag == "Returns" ? Visibility.Visible : Visibility.Collapsed;
        TrashPanel.Visibility = tag == "Trash" ? Visibility.Visible : Visibility.Collapsed;
        BackupPanel.Visibility = tag == "Backup" ? Visibility.Visible : Visibility.Collapsed;
        ExpenseCategoriesPanel.Visibility = tag == "ExpenseCategories" ? Visibility.Visible : Visibility.Collapsed;
        ShiftHistoryPanel.Visibility = tag == "ShiftHistory" ? Visibility.Visible : Visibility.Collapsed;
        LoyaltyPanel.Visibility = tag == "Loyalty" ? Visibility.Visible : Visibility.Collapsed;
        WakalaPanel.Visibility = tag == "Wakala" ? Visibility.Visible : Visibility.Collapsed;
        WakalaWalletsPanel.Visibility = tag == "WakalaWallets" ? Visibility.Visible : Visibility.Collapsed;
        WakalaHistoryPanel.Visibility = tag == "WakalaHistory" ? Visibility.Visible : Visibility.Collapsed;
        WakalaReportsPanel.Visibility = tag == "WakalaReports" ? Visibility.Visible : Visibility.Collapsed;
        NotificationsPanel.Visibility = tag == "Notifications" ? Visibility.Visible : Visibility.Collapsed;
        BarcodeLabelsPanel.Visibility = tag == "BarcodeLabels" ? Visibility.Visible : Visibility.Collapsed;
        ReorderPanel.Visibility = tag == "Reorder" ? Visibility.Visible : Visibility.Collapsed;
        StockAdjustmentsPanel.Visibility = tag == "StockAdjustments" ? Visibility.Visible : Visibility.Collapsed;
        StockCountsPanel.Visibility = tag == "StockCounts" ? Visibility.Visible : Visibility.Collapsed;
        PurchaseReturnsPanel.Visibility = tag == "PurchaseReturns" ? Visibility.Visible : Visibility.Collapsed;
        QuotationsPanel.Visibility = tag == "Quotations" ? Visibility.Visible : Visibility.Collapsed;
        DebtsPanel.Visibility = tag == "Debts" ? Visibility.Visible : Visibility.Collapsed;
        TransfersPanel.Visibility = tag == "Transfers" ? Visibility.Visible : Visibility.Collapsed;
        SettingsPanel.Visibility = tag == "Settings" ? Visibility.Visible : Visibility.Collapsed;
        AccountPanel.Visibility = tag == "Account" ? Visibility.Visible : Visibility.Collapsed;
        CompanyPanel.Visibility = tag == "Company" ? Visibility.Visible : Visibility.Collapsed;
        ShopsPanel.Visibility = tag == "Shops" ? Visibility.Visible : Visibility.Collapsed;
 
        // If we have a valid session, push current plan down to Dashboard and Account
        if (_session.Current.IsSignedIn)
        {
            // These are set only while signed in; when signed out the view models keep whatever
            // session they last received.
            Dashboard.Session = _session.Current;
            Account.Session = _session.Current;
            Shops.Session = _session.Current;
            Reports.Plan = _session.Current.Plan;
        }

        // Each load is started and its task discarded, so the tab switch returns at once while
        // data arrives in the background.
        switch (tag)
        {
            case "Customers": _ = Customers.LoadAsync(); break;
            case "Taxes": _ = Taxes.LoadAsync(); break;
            case "PaymentMethods": _ = PaymentMethods.LoadAsync(); break;
            case "Inventory": _ = Inventory.LoadAsync(); break;
            case "Purchases": _ = Purchases.LoadAsync(); break;
            case "Suppliers": _ = Suppliers.LoadAsync(); break;
            case "Reports": _ = Reports.LoadAsync(); break;
            case "Expenses": _ = Expenses.LoadAsync(); break;
            case "Returns": _ = Returns.LoadAsync(); break;
            case "Trash": _ = Trash.LoadAsync(); break;
            case "Backup": _ = Backup.LoadAsync(); break;
            case "ExpenseCategories": _ = ExpenseCategories.LoadAsync(); break;
            case "ShiftHistory": _ = ShiftHistory.LoadAsync(); break;
            case "Loyalty": _ = Loyalty.LoadAsync(); break;
            // "Wakala" and "WakalaWallets" share one view model, so both start the same load.
            case "Wakala":
            case "WakalaWallets": _ = Wakala.LoadAsync(); break;
            // The history and reports panels both come from Wakala's history load.
            case "WakalaHistory":
            case "WakalaReports": _ = Wakala.LoadHistoryAsync(); break;
            case "Notifications": _ = Notifications.LoadAsync(); break;
            case "BarcodeLabels": _ = BarcodeLabels.LoadAsync(); break;
            case "Reorder": _ = Reorder.LoadAsync(); break;
            case "StockAdjustments": _ = StockAdjustments.LoadAsync(); break;
            case "StockCounts": _ = StockCounts.LoadAsync(); break;
            case "PurchaseReturns": _ = PurchaseReturns.LoadAsync(); break;
            case "Quotations": _ = Quotations.LoadAsync(); break;
            case "Debts": _ = Debts.LoadAsync(); break;

            // These four tags go through helpers or other view models rather than a same-named
            // view model's LoadAsync; "Company" loads through Account.
            case "Transfers": _ = LoadTransfersAsync(); break;
            case "Settings": _ = LoadSettingsAsync(); break;
            case "Account": _ = LoadAccountAndPlansAsync(); break;
            case "Company": _ = Account.LoadAsync(); break;
            case "Shops": _ = Shops.LoadAsync(); break;
        }
        // A second switch for tags whose work goes beyond a single load call, such as choosing
        // between two loads or moving focus.
        switch (tag)
        {
            case "Home":
                // A wakala shop's Home is the wallet summary, not the basket-sell screen.
                if (!_isWakala) _ = Dashboard.LoadAsync();
                else _ = Wakala.LoadAsync();
                break;
            case "Sell":
                _ = Sell.LoadLookupsAsync();
                // Focus is set after the lookups load starts, without waiting for it, so the
                // cashier can type at once.
                SellSearchBox.Focus(FocusState.Programmatic);
                break;
            case "Catalogue":
                SearchBox.Focus(FocusState.Programmatic);       // straight to finding a product
                break;
            case "Categories": _ = Categories.LoadAsync(); break;
            case "Units": _ = Units.LoadAsync(); break;
            case "Sales":
                _ = History.LoadAsync();
                break;
        }
        // Runs last so the panel that was just made visible is part of the translation pass.
        TranslateSoon();
    }

    /// <summary>Translates the shell shortly after the last call; calls that arrive while
    /// the timer is pending restart it, so a burst of them ends in one translation.</summary>
    private void TranslateSoon()
    {
        // English translates nothing — every string already is English — so there is no
        // reason to wait a beat.
        if (!Strings.IsSwahili) return;

        // One timer, allocated once and reused; each call restarts it.
        if (_translateTimer is null)
        {
            // Created on this window's DispatcherQueue, so Tick and the translation run on the UI
            // thread.
            _translateTimer = DispatcherQueue.CreateTimer();
            // With a 120 ms interval, three calls 50 ms apart give one translation 120 ms after
            // the third call, about 220 ms after the first.
            _translateTimer.Interval = TimeSpan.FromMilliseconds(120);
            _translateTimer.IsRepeating = false;
            _translateTimer.Tick += (_, _) => TranslateNow();
        }
        // Stop then Start restarts the countdown from zero, so only the last call in a burst
        // decides when the timer fires.
        _translateTimer.Stop();
        _translateTimer.Start();
    }

    /// <summary>Translates the shell and every open popup's content.</summary>
    private void TranslateNow()
    {
        // Main window content first.
        Strings.Translate(Content);

        // Open popups are NOT reachable from the window's content tree.
        // Walk every open popup for this window's XamlRoot.
        var root = Content?.XamlRoot;
        // XamlRoot is null until Content is loaded; then only the main content is passed to
        // Translate and popups are skipped.
        if (root is not null)
        {
            // Every popup open on this window's XamlRoot is included, such as flyouts and dialogs.
            foreach (var popup in VisualTreeHelper.GetOpenPopupsForXamlRoot(root))
                Strings.Translate(popup.Child);
        }
    }

    /// <summary>
    /// Each layout pass asks for a translation; because TranslateSoon restarts its timer, a run of
    /// passes ends in one translation 120 ms after the last.
    /// </summary>
    private void OnRootLayoutUpdated(object? sender, object e)
    {
        TranslateSoon();
    }

    /// <summary>
    /// Needs _navHistory non-empty and _navIndex inside it. Example: history [Home, Sell,
    /// Catalogue] at index 1 after going back, then pushing Reports, drops Catalogue and gives
    /// [Home, Sell, Reports] at index 2.
    /// </summary>
    private void PushHistory(string tag)
    {
        // Dedup: don't push the same tab twice in a row
        if (_navHistory[_navIndex] == tag) return;
        // Truncate forward entries
        if (_navIndex < _navHistory.Count - 1)
            _navHistory.RemoveRange(_navIndex + 1, _navHistory.Count - _navIndex - 1);
        // The list grows with each distinct tab change; nothing here caps its length.
        _navHistory.Add(tag);
        _navIndex = _navHistory.Count - 1;
        // Refreshes the buttons from the index just moved to the end.
        UpdateNavButtons();
    }

    private void UpdateNavButtons()
    {
        // Example: with three entries at index 2, Back is enabled and Forward is disabled.
        NavBackButton.IsEnabled = _navIndex > 0;
        NavForwardButton.IsEnabled = _navIndex < _navHistory.Count - 1;
    }

    private void OnNavigateBack(object sender, RoutedEventArgs e)
    {
        // A click with nothing earlier does nothing, even if the button is still enabled.
        if (_navIndex <= 0) return;
        _navIndex--;
        // The index moves before the selection changes, and SelectNavItem suppresses the history
        // push, so going back does not add a new entry.
        SelectNavItem(_navHistory[_navIndex]);
    }

    private void OnNavigateForward(object sender, RoutedEventArgs e)
    {
        // A click with nothing later does nothing.
        if (_navIndex >= _navHistory.Count - 1) return;
        _navIndex++;
        SelectNavItem(_navHistory[_navIndex]);
    }

    /// <summary>
    /// Looks at top-level menu and footer items and one level of their children, each parent before
    /// its own children; the first item whose Tag equals the tag wins, and the result is null if
    /// none does.
    /// </summary>
    private NavigationViewItem? NavItem(string tag)
        => MainNav.MenuItems.Concat(MainNav.FooterMenuItems)
                  .OfType<NavigationViewItem>()
                  .SelectMany(i => i.MenuItems.OfType<NavigationViewItem>().Prepend(i))
                  .FirstOrDefault(i => i.Tag is string t && t == tag);

    /// <summary>Applies the shop's permission mask to every nav entry: a parent row
    /// shows only if some child route inside it is openable; a leaf shows if its
    /// own route is.</summary>
    private void ApplyScreenPermissions(Ixvinix.Application.Auth.SessionState session)
    {
        // Only top-level rows and their direct children are checked; deeper rows are not touched.
        foreach (var nav in MainNav.MenuItems.Concat(MainNav.FooterMenuItems).OfType<NavigationViewItem>())
        {
            if (nav.MenuItems.Count > 0)
            {
                var any = false;
                foreach (var child in nav.MenuItems.OfType<NavigationViewItem>())
                {
                    var route = child.Tag as string;
                    // A child with no string tag stays visible and counts as openable, so its
                    // parent stays visible even if every tagged sibling is refused.
                    var vis = route is null || ScreenPermissions.MayOpen(session, route, _isWakala);
                    child.Visibility = vis ? Visibility.Visible : Visibility.Collapsed;
                    any |= vis;
                }
                // Example: a parent with two tagged children, one refused and one allowed, stays
                // visible and shows only the allowed one.
                nav.Visibility = any ? Visibility.Visible : Visibility.Collapsed;
            }
            else if (nav.Tag is string route)
            {
                // A leaf with a route is shown or collapsed by the permission check; a leaf with
                // no string tag keeps its current visibility.
                nav.Visibility = ScreenPermissions.MayOpen(session, route, _isWakala)
                    ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }

    private void SelectNavItem(string tag)
    {
        // The flag is raised only while the selection changes, and finally clears it even if
        // setting SelectedItem throws, so later taps are recorded again.
        _suppressHistoryPush = true;
        try
        {
            // An unmatched tag leaves the flag raised and lowered again with nothing selected.
            var item = NavItem(tag);
            // A tag with no matching item leaves the selection as it was; NavItem searches
            // MainNav.MenuItems and footer items, including their child rows.
            if (item is not null) MainNav.SelectedItem = item;
        }
        finally { _suppressHistoryPush = false; }
        // The buttons are refreshed even when no item matched, because the back and forward
        // handlers have already moved the index.
        UpdateNavButtons();
    }

    /// <summary>
    /// Example: a RightInset of 138 physical pixels at scale 1.5 gives 92 effective pixels, plus a
    /// 12 margin, for right padding of 104.
    /// </summary>
    private void ReserveCaptionButtonSpace()
    {
        // Caption buttons are physical pixels; our padding is in effective pixels.
        var scale = AppTitleBar.XamlRoot?.RasterizationScale ?? 1.0;
        // A zero or negative scale would break the division below, so 1.0 is used instead.
        if (scale <= 0) scale = 1.0;
        AppTitleBar.Padding = new Thickness(12, 0, AppWindow.TitleBar.RightInset / scale + 12, 0);
    }

    /// <summary>
    /// The order matters: device settings and shell start-up come before the session check, events
    /// are hooked after the shell is entered, and every view model gets the shop before the first
    /// loads run.
    /// </summary>
    private async void OnFirstActivated(object sender, WindowActivatedEventArgs args)
    {
        // Only the first activation starts the shell; every later one (focus coming back) is left be.
        Activated -= OnFirstActivated;
        // Awaited before Shell.InitializeAsync, so the device settings are in place before
        // start-up runs.
        await ApplyDeviceSettingsAsync();
        await Shell.InitializeAsync();
        // A session kept from the last run opens the shell; otherwise the business kept here, or the welcome.
        if (Shell.Session.IsSignedIn) await EnterShellAsync(Shell.Session); else await ShowWelcomeOrLocalAsync();
        StartTelemetry();
        // SyncCompleted and the shift's ShiftChanged are already handled from the constructor.
        Shell.SyncFailed += OnSyncFailed;        // visible retry + diagnostics, never a silent dead counter
        Shell.ShopChanged += OnShopChanged;
        Notifications.NavigateRequested += OnNotifyNavigate;
        // Not awaited; the badge fills in when the cached count has been read.
        Notifications.RefreshUnreadAsync();      // bell badge from whatever's cached
        // The timer repeats, so the updates card is reloaded once an hour for as long as the
        // window exists.
        _updatePollTimer = DispatcherQueue.CreateTimer();
        _updatePollTimer.Interval = TimeSpan.FromHours(1);
        _updatePollTimer.Tick += (_, _) => _ = UpdatesCard.LoadAsync();
        _updatePollTimer.Start();
        // If the first pull is empty we never reach the change signal, but the local database still
        // has shops from earlier syncs. Pick one rather than opening onto "SELECT SHOP".
        await Shell.IncludeLocalShopsAsync();
        // When EnsureDefaultsAsync reports it created one or more records, the pending count is
        // refreshed so it includes them.
        if (await Shops.EnsureDefaultsAsync(Shell.AvailableShops.ToArray()) > 0)
            await Shell.RefreshPendingAsync();
        // Every view model gets the shop id here, because each one scopes its queries by the
        // ShopUuid it was last given.
        Catalogue.ShopUuid = Shell.ShopUuid;
        Dashboard.ShopUuid = Shell.ShopUuid;
        Sell.ShopUuid = Shell.ShopUuid;
        History.ShopUuid = Shell.ShopUuid; History.ShopName = Shell.ShopName;
        Categories.ShopUuid = Shell.ShopUuid;
        Units.ShopUuid = Shell.ShopUuid;
        ProductImport.ShopUuid = Shell.ShopUuid;
        Customers.ShopUuid = Shell.ShopUuid;
        Taxes.ShopUuid = Shell.ShopUuid;
        PaymentMethods.ShopUuid = Shell.ShopUuid;
        Inventory.ShopUuid = Shell.ShopUuid;
        Suppliers.ShopUuid = Shell.ShopUuid;
        Reports.ShopUuid = Shell.ShopUuid;
        Expenses.ShopUuid = Shell.ShopUuid;
        Returns.ShopUuid = Shell.ShopUuid;
        Transfers.ShopUuid = Shell.ShopUuid;
        Debts.ShopUuid = Shell.ShopUuid; Debts.ShopName = Shell.ShopName;
        Backup.ShopUuid = Shell.ShopUuid;
        ExpenseCategories.ShopUuid = Shell.ShopUuid;
        ShiftHistory.ShopUuid = Shell.ShopUuid;
        Loyalty.ShopUuid = Shell.ShopUuid;
        Wakala.ShopUuid = Shell.ShopUuid;
        // Decided before ApplyScreenPermissions, which passes it to the permission check, and
        // before RefreshHomeKind.
        _isWakala = await Wakala.IsWakalaBusinessAsync();
        ApplyScreenPermissions(Shell.Session);
        RefreshHomeKind();
        // A customer a message points at opens their account on the Debts screen.
        Notifications.OpenLoanCustomer = c =>
        {
            // The shop is set before the customer lookup below, so it works on this shop's data.
            Debts.ShopUuid = Shell.ShopUuid;
            // The panel is shown directly, then the nav row is selected with history pushes
            // suppressed.
            ShowTab("Debts");
            SelectNavItem("Debts");
            // Started without awaiting, once the Debts panel is visible.
            _ = Debts.OpenCustomerFor(c.CustomerUuid);
        };
        Quotations.ShopUuid = Shell.ShopUuid;
        PurchaseReturns.ShopUuid = Shell.ShopUuid;
        StockCounts.ShopUuid = Shell.ShopUuid;
        Reorder.ShopUuid = Shell.ShopUuid;
        StockAdjustments.ShopUuid = Shell.ShopUuid;
        Shops.ShopUuid = Shell.ShopUuid;
        BarcodeLabels.ShopUuid = Shell.ShopUuid;
        Settings.ShopName = Shell.ShopName;
        Purchases.ShopUuid = Shell.ShopUuid; Purchases.ShopName = Shell.ShopName;
        Editor.ShopUuid = Shell.ShopUuid;
        // Loads are awaited one after another, so each starts only after the previous one
        // finishes.
        await Dashboard.LoadAsync();
        await Catalogue.LoadAsync();
        await Sell.LoadLookupsAsync();
        await History.LoadAsync();
        await Categories.LoadAsync();
        await Units.LoadAsync();
        // Cleared before the first load so this check counts as automatic rather than a user
        // request.
        UpdatesCard.Manual = false;     // the first look earns a chime if there's news
        await UpdatesCard.LoadAsync();
        // Queues a translation pass so that text loaded above is translated when Swahili is on.
        TranslateSoon();                // the login bounce left Swahili running
    }

    /// <summary>
    /// Repeats the first activation's shop setup after each sync, since a sync can bring in new
    /// shops or change which shop is current; it does not hook events or start timers again.
    /// </summary>
    private async void OnSyncCompleted(object? sender, EventArgs e)
    {
        // Not awaited, so the badge updates alongside the reloads below.
        Notifications.RefreshUnreadAsync();      // new notifications may have arrived
        await Shell.IncludeLocalShopsAsync();
        if (await Shops.EnsureDefaultsAsync(Shell.AvailableShops.ToArray()) > 0)
            await Shell.RefreshPendingAsync();
        Catalogue.ShopUuid = Shell.ShopUuid;
        Dashboard.ShopUuid = Shell.ShopUuid;
        Sell.ShopUuid = Shell.ShopUuid;
        History.ShopUuid = Shell.ShopUuid; History.ShopName = Shell.ShopName;
        Categories.ShopUuid = Shell.ShopUuid;
        Units.ShopUuid = Shell.ShopUuid;
        ProductImport.ShopUuid = Shell.ShopUuid;
        Customers.ShopUuid = Shell.ShopUuid;
        Taxes.ShopUuid = Shell.ShopUuid;
        PaymentMethods.ShopUuid = Shell.ShopUuid;
        Inventory.ShopUuid = Shell.ShopUuid;
        Suppliers.ShopUuid = Shell.ShopUuid;
        Reports.ShopUuid = Shell.ShopUuid;
        Expenses.ShopUuid = Shell.ShopUuid;
        Returns.ShopUuid = Shell.ShopUuid;
        Transfers.ShopUuid = Shell.ShopUuid;
        Debts.ShopUuid = Shell.ShopUuid; Debts.ShopName = Shell.ShopName;
        Backup.ShopUuid = Shell.ShopUuid;
        ExpenseCategories.ShopUuid = Shell.ShopUuid;
        ShiftHistory.ShopUuid = Shell.ShopUuid;
        Loyalty.ShopUuid = Shell.ShopUuid;
        Wakala.ShopUuid = Shell.ShopUuid;
        // Checked again after each sync, so a shop's wakala status and its screen permissions
        // follow synced data.
        _isWakala = await Wakala.IsWakalaBusinessAsync();
        ApplyScreenPermissions(Shell.Session);
        RefreshHomeKind();
        Quotations.ShopUuid = Shell.ShopUuid;
        PurchaseReturns.ShopUuid = Shell.ShopUuid;
        StockCounts.ShopUuid = Shell.ShopUuid;
        Reorder.ShopUuid = Shell.ShopUuid;
        StockAdjustments.ShopUuid = Shell.ShopUuid;
        Shops.ShopUuid = Shell.ShopUuid;
        BarcodeLabels.ShopUuid = Shell.ShopUuid;
        Settings.ShopName = Shell.ShopName;
        Purchases.ShopUuid = Shell.ShopUuid; Purchases.ShopName = Shell.ShopName;
        Editor.ShopUuid = Shell.ShopUuid;
        await Dashboard.LoadAsync();
        await Catalogue.LoadAsync();
        await Sell.LoadLookupsAsync();
        await History.LoadAsync();
        await Categories.LoadAsync();
        await Units.LoadAsync();
    }

    /// <summary>
    /// Runs when the current shop switches; unlike the sync handler it also sets Sell.ShopName and
    /// the shift bar's shop, and does not merge local shops or create defaults.
    /// </summary>
    private async void OnShopChanged(object? sender, EventArgs e)
    {
        Catalogue.ShopUuid = Shell.ShopUuid;
        Dashboard.ShopUuid = Shell.ShopUuid;
        Sell.ShopUuid = Shell.ShopUuid;
        Sell.ShopName = Shell.ShopName;
        Shift.ShopUuid = Shell.ShopUuid;
        History.ShopUuid = Shell.ShopUuid; History.ShopName = Shell.ShopName;
        Categories.ShopUuid = Shell.ShopUuid;
        Units.ShopUuid = Shell.ShopUuid;
        ProductImport.ShopUuid = Shell.ShopUuid;
        Customers.ShopUuid = Shell.ShopUuid;
        Taxes.ShopUuid = Shell.ShopUuid;
        PaymentMethods.ShopUuid = Shell.ShopUuid;
        Inventory.ShopUuid = Shell.ShopUuid;
        Suppliers.ShopUuid = Shell.ShopUuid;
        Reports.ShopUuid = Shell.ShopUuid;
        Expenses.ShopUuid = Shell.ShopUuid;
        Returns.ShopUuid = Shell.ShopUuid;
        Transfers.ShopUuid = Shell.ShopUuid;
        Debts.ShopUuid = Shell.ShopUuid; Debts.ShopName = Shell.ShopName;
        Backup.ShopUuid = Shell.ShopUuid;
        ExpenseCategories.ShopUuid = Shell.ShopUuid;
        ShiftHistory.ShopUuid = Shell.ShopUuid;
        Loyalty.ShopUuid = Shell.ShopUuid;
        Wakala.ShopUuid = Shell.ShopUuid;
        _isWakala = await Wakala.IsWakalaBusinessAsync();
        ApplyScreenPermissions(Shell.Session);
        RefreshHomeKind();
        Quotations.ShopUuid = Shell.ShopUuid;
        PurchaseReturns.ShopUuid = Shell.ShopUuid;
        StockCounts.ShopUuid = Shell.ShopUuid;
        Reorder.ShopUuid = Shell.ShopUuid;
        StockAdjustments.ShopUuid = Shell.ShopUuid;
        Shops.ShopUuid = Shell.ShopUuid;
        BarcodeLabels.ShopUuid = Shell.ShopUuid;
        Settings.ShopName = Shell.ShopName;
        Purchases.ShopUuid = Shell.ShopUuid; Purchases.ShopName = Shell.ShopName;
        Editor.ShopUuid = Shell.ShopUuid;
        // Awaited first so the shift bar shows the new shop's shift before the other screens
        // reload.
        await Shift.LoadAsync();                    // the shell's shift bar follows the shop
        await Dashboard.LoadAsync();
        await Catalogue.LoadAsync();
        await Sell.LoadLookupsAsync();
        await History.LoadAsync();
        await Categories.LoadAsync();
        await Units.LoadAsync();
    }

    /// <summary>
    /// The dashboard reloads before the pending count is refreshed, each awaited in turn.
    /// </summary>
    private async void OnShiftChanged(object? sender, EventArgs e)
    {
        await Dashboard.LoadAsync();
        await Shell.RefreshPendingAsync();
    }

    private void OnShopPickerOpening(object sender, object e)
    {
        // Only a MenuFlyout sender is handled; any other sender leaves its content unchanged.
        if (sender is not MenuFlyout flyout) return;
        flyout.Items.Clear();                         // it's rebuilt from the live session list
        // With no shops yet, a single disabled row explains why the list is empty.
        if (Shell.AvailableShops.Count == 0)
        {
            flyout.Items.Add(new MenuFlyoutItem
            {
                Text = "Shops appear after the first sync",
                IsEnabled = false,
            });
            return;
        }
        foreach (var shop in Shell.AvailableShops)
        {
            // Shops that are not writable get a view-only suffix, and the current shop gets a
            // check mark.
            var item = new MenuFlyoutItem
            {
                Text = shop.IsWritable ? shop.Name : $"{shop.Name} (view-only)",
                Icon = shop.Uuid == Shell.ShopUuid ? new SymbolIcon(Symbol.Accept) : null,
            };
            // The foreach variable is new on each pass, so each item's handler switches to its own
            // shop.
            item.Click += (_, _) => Shell.SwitchShopCommand.Execute(shop);
            flyout.Items.Add(item);
        }
    }
}
