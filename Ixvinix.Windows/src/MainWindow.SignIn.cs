/*
 * Runs the main window's Wakala home actions, the welcome and sign-in flow, sign-out, window
 * construction and sidebar navigation. The constructor stores or attaches every screen's view
 * model and sets up toasts and the title bar. Its last step subscribes the handlers, among them
 * Login.SignedIn to OnSignedIn. A new local business, or an existing one found by
 * ShowWelcomeOrLocalAsync, enters the shell as LocalOwner. A signed-in account first reconciles
 * any local-only shop with the account's shops. Sign-out and a refused reconciliation both return
 * to the welcome Choose step, and every sidebar selection passes a permission check before its tab
 * is shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.RecordImports;
using Ixvinix.Application.Sales;
using Ixvinix.Hardware.Scanning;
using Ixvinix.Infrastructure.Configuration;
using Ixvinix.Infrastructure.Telemetry;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow
{
    // ----- Wakala ----------------------------------------------------------
    private async void OnWakalaEditMovementClick(object sender, RoutedEventArgs e)
    {
        // Acts only when the clicked element's DataContext is a movement row, and re-records with
        // that movement's own Direction plus the row, so an edit keeps its direction.
        if (sender is FrameworkElement { DataContext: WakalaMovementRow row })
            await RecordWakalaAsync(row.Movement.Direction, row);
    }

    private async void OnWakalaWalletToggled(object sender, RoutedEventArgs e)
    {
        // Comparing IsOn with row.Active skips the call when the switch already matches the
        // wallet's stored state, so only a real difference reaches SetActiveAsync.
        if (sender is ToggleSwitch toggle && toggle.DataContext is WakalaWalletRow row && toggle.IsOn != row.Active)
            await Wakala.SetActiveAsync(row, toggle.IsOn);
    }

    private async void OnWakalaSuggestedWallet(object sender, SelectionChangedEventArgs e)
    {
        // Only a string selection adds a wallet; a cleared selection leaves SelectedItem null and
        // is ignored.
        if (sender is ComboBox box && box.SelectedItem is string name)
            await Wakala.AddWalletAsync(name);
    }

    /// <summary>
    /// Passes null where the suggestion box passes a chosen name.
    /// </summary>
    private async void OnWakalaAddWalletClick(object sender, RoutedEventArgs e)
        => await Wakala.AddWalletAsync(null);

    private async void OnWakalaCloseShiftClick(object sender, RoutedEventArgs e)
    {
        // Closes on what was typed in each wallet's Counted box; a count that is refused is said.
        if (await Wakala.CloseAsync() is { } failure) Toasts.Show(Strings.T(failure), InfoBarSeverity.Error);
    }

    /// <summary>
    /// Swaps between the ordinary home and the Wakala home by _isWakala; for example, with
    /// _isWakala true HomePanel collapses, WakalaHomePanel shows and its data starts loading.
    /// </summary>
    private void RefreshHomeKind()
    {
        // Neither home is showing — another screen is up, leave it be.
        if (HomePanel.Visibility == Visibility.Collapsed && WakalaHomePanel.Visibility == Visibility.Collapsed) return;
        HomePanel.Visibility = _isWakala ? Visibility.Collapsed : Visibility.Visible;
        WakalaHomePanel.Visibility = _isWakala ? Visibility.Visible : Visibility.Collapsed;
        // LoadAsync is started without awaiting, so the panel swap happens before the wallet data
        // arrives.
        if (_isWakala) Wakala.LoadAsync();
    }

    /// <summary>
    /// Setting SelectedItem goes through OnNavigationSelectionChanged, so the permission check and
    /// history push still apply.
    /// </summary>
    private void OnWakalaOpenShiftClick(object sender, RoutedEventArgs e)
        => MainNav.SelectedItem = NavItem("Wakala");

    // ----- Welcome & sign-in -----------------------------------------------
    public WelcomeViewModel Welcome { get; private set; }

    /// <summary>
    /// _localBusiness is kept here for OnSignedIn, which later checks it for a local-only shop.
    /// </summary>
    private void AttachWelcomeScreen(WelcomeViewModel welcome, ILocalBusiness localBusiness)
    {
        Welcome = welcome;
        _localBusiness = localBusiness;
        Welcome.BusinessCreated += async (_, _) =>
        {
            Welcome.Clear();
            await EnterShellAsync(SessionState.LocalOwner);
        };
        Welcome.AccountReady += OnAccountReady;
    }

    private async Task ShowWelcomeOrLocalAsync()
    {
        // Refreshing first makes HasLocalBusiness reflect the current store before the
        // shell-or-welcome choice is made.
        await Welcome.RefreshAsync();
        if (Welcome.HasLocalBusiness)
        {
            Welcome.Clear();
            await EnterShellAsync(SessionState.LocalOwner);
            return;
        }
        ShowWelcome(WelcomeStep.Choose);
    }

    private void ShowWelcome(WelcomeStep step)
    {
        // The step travels as its enum name, e.g. WelcomeStep.SignIn becomes "SignIn".
        Welcome.Go(step.ToString());
        LoginOverlay.Visibility = Visibility.Visible;
        // Refresh is started without awaiting, so the overlay shows before the refresh finishes.
        Welcome.RefreshAsync();
        if (step == WelcomeStep.SignIn)
            EmailBox.Focus(FocusState.Programmatic);
    }

    private async void OnSignedIn(object? sender, EventArgs e)
    {
        // The session is read once up front; every branch below links against, or enters the shell
        // with, this same instance.
        var session = _session.Current;
        LocalCompanyShop? local = null;
        // A local shop is looked up only for a local-only business; otherwise local stays null and
        // sign-in goes straight to the shell.
        if (await _localBusiness.IsLocalOnlyAsync(default))
            local = await _localBusiness.CurrentAsync(default);
        if (local is not null)
        {
            // The shop kept on this machine already belongs to the account — link it.
            if (session.Shops.Any(shop => shop.Uuid == local.ShopUuid))
            {
                await _localBusiness.MarkLinkedAsync(default);
            }
            else
            {
                // Declining the deletion signs out again, hands the signed-out session to the
                // shell and returns to Choose, leaving the local shop untouched; accepting wipes
                // it before entering the shell.
                if (!await ConfirmDeletingLocalShopAsync(local))
                {
                    await _session.SignOutAsync(CancellationToken.None);
                    Shell.Adopt(_session.Current);
                    ShowWelcome(WelcomeStep.Choose);
                    return;
                }
                await _localBusiness.WipeAsync(default);
            }
        }
        // Both the view model's copy and the PasswordBox are cleared, so the password does not
        // stay in either after sign-in.
        Login.Password = string.Empty;
        PasswordBox.Password = string.Empty;
        await EnterShellAsync(session);
    }

    /// <summary>
    /// Feeds the newly created account's credentials into Login and runs its sign-in command; if
    /// the session is still not signed in afterwards, the SignIn step is shown so the user can
    /// retry by hand.
    /// </summary>
    private async void OnAccountReady(object? sender, (string Email, string Password) account)
    {
        Login.Email = account.Email;
        Login.Password = account.Password;
        Welcome.Clear();
        await Login.SignInCommand.ExecuteAsync(null);
        if (!_session.Current.IsSignedIn)
            ShowWelcome(WelcomeStep.SignIn);
    }

    private void OnCreateAccountClick(object sender, RoutedEventArgs e)
        => ShowWelcome(WelcomeStep.Account);

    private void OnBannerSignInClick(object sender, RoutedEventArgs e)
        => ShowWelcome(WelcomeStep.SignIn);

    private void OnUpgradeClick(object sender, RoutedEventArgs e)
    {
        if (NavItem("Account") is { } item)
            MainNav.SelectedItem = item;
    }

    private async void OnSignOutClick(object sender, RoutedEventArgs e)
    {
        // The flag stops a second click from starting another sign-out while the first is
        // awaiting; the button's original content is saved so the finally block can restore it
        // even when SignOutAsync throws.
        if (_signingOut) return;
        _signingOut = true;
        var button = sender as Button;
        var label = button?.Content;
        if (button is not null)
        {
            button.IsEnabled = false;
            button.Content = Strings.T("Signing out…");
        }
        try
        {
            await SignOutAsync();
        }
        finally
        {
            _signingOut = false;
            if (button is not null)
            {
                button.IsEnabled = true;
                button.Content = label;
            }
        }
    }

    private async Task FinishSignOutAsync()
    {
        // Auto-sync is stopped before the session ends, so no sync runs against a session that is
        // being torn down.
        _autoSync?.Stop();
        await _session.SignOutAsync(CancellationToken.None);
        Shell.Adopt(_session.Current);
        Login.Password = string.Empty;
        PasswordBox.Password = string.Empty;
        // This refresh is awaited, so the welcome data is current before ShowWelcome starts its
        // own unawaited refresh.
        await Welcome.RefreshAsync();
        ShowWelcome(WelcomeStep.Choose);
    }

    public MainWindow(ShellViewModel shell, CatalogueViewModel catalogue, DashboardViewModel dashboard,
        LoginViewModel login, WelcomeViewModel welcome, ILocalBusiness localBusiness, ProductEditorViewModel editor,
        SellViewModel sell, ShiftViewModel shift, SaleHistoryViewModel history,
        CategoriesViewModel categories, UnitsViewModel units,
        ProductImportViewModel import, CustomersViewModel customers, TaxesViewModel taxes, PaymentMethodsViewModel paymentMethods,
        InventoryViewModel inventory, SuppliersViewModel suppliers,
        PurchasesViewModel purchases, ReportsViewModel reports, ExpensesViewModel expenses, ReturnsViewModel returns,
        TrashViewModel trash, BackupViewModel backup, ExpenseCategoriesViewModel expenseCategories,
        ShiftHistoryViewModel shiftHistory, LoyaltyViewModel loyalty, WakalaViewModel wakala,
        UpdatesViewModel updates, NotificationsViewModel notifications, PlansViewModel plans,
        BarcodeLabelsViewModel barcodeLabels, ReorderViewModel reorder, StockAdjustmentsViewModel stockAdjustments,
        ShopsViewModel shops, RecordImportService recordImports, ISpreadsheetReader spreadsheets,
        IPartyHistory partyHistory, SessionHealth sessionHealth, TelemetryPinger telemetry,
        DevicesViewModel devices, StockCountsViewModel stockCounts,
        PurchaseReturnsViewModel purchaseReturns, QuotationsViewModel quotations, DebtsViewModel debts,
        TransfersViewModel transfers,
        SettingsViewModel settings, AccountViewModel account, Ixvinix.Application.Auth.ISessionService session,
        KeyboardWedgeDetector scanner)
    {
        // Screens are stored or attached in this block; _session is assigned after
        // AttachWelcomeScreen, and the handlers that read it are only subscribed at the end of the
        // constructor.
        Access = new Access();
        Account = account;
        Shell = shell;
        Catalogue = catalogue;
        Dashboard = dashboard;
        Login = login;
        AttachWelcomeScreen(welcome, localBusiness);
        Editor = editor;
        Sell = sell;
        Shift = shift;
        History = history;
        AttachCatalogueScreens(categories, units);
        AttachImportScreen(import);
        AttachShopSetupScreens(customers, taxes, paymentMethods);
        AttachInventoryScreen(inventory);
        AttachPurchasingScreens(suppliers, purchases);
        Reports = reports;
        AttachExpensesScreen(expenses);
        AttachReturnsScreen(returns);
        AttachTrashScreen(trash);
        AttachBackupScreen(backup);
        AttachExpenseCategoriesScreen(expenseCategories);
        AttachShiftHistoryScreen(shiftHistory);
        AttachLoyaltyScreen(loyalty);
        Wakala = wakala;
        Updates = updates;
        AttachNotificationsScreen(notifications);
        Plans = plans;
        AttachBarcodeLabelsScreen(barcodeLabels);
        AttachReorderScreen(reorder);
        StockAdjustments = stockAdjustments;
        AttachShopsScreen(shops);
        AttachRecordImports(recordImports, spreadsheets);
        AttachPartyHistory(partyHistory);
        AttachStockCountsScreen(stockCounts);
        AttachPurchaseReturnsScreen(purchaseReturns);
        AttachQuotationsScreen(quotations);
        AttachDebtsScreen(debts);
        AttachTransfersScreen(transfers);
        AttachSettingsScreen(settings);
        _session = session;
        _scanner = scanner;
        AttachSessionHealth(sessionHealth);
        AttachTelemetry(telemetry);
        AttachDevices(devices);
        // Toasts is bound to this thread's dispatcher queue before InitializeComponent, and Watch
        // is called only once the window's content exists.
        Toasts = new Toasts(DispatcherQueue.GetForCurrentThread());
        InitializeComponent();
        Toasts.Watch(this);
        // The login page greets strangers. Every toast they'd ever see
        // before sign-in is us apologising for that — and they land at
        // top level, which gates the whole UI above the login page and
        // stifles the login itself.
        Toasts.QuietWhileLoading();
        Title = AppEdition.DisplayName;
        AppTitle.Text = Title;
        // The icon is resolved against the application's base directory, not the current working
        // directory.
        AppWindow.SetIcon(Path.Combine(AppContext.BaseDirectory, "Assets", "AppIcon.ico"));

        // The title bar is the window's own strip; the caption buttons
        // float above it.
        ExtendsContentIntoTitleBar = true;
        // AppTitleBar becomes the drag region once content extends into the title bar.
        SetTitleBar(AppTitleBar);
        ColorCaptionButtons();
        // The caption buttons don't follow a theme switch on their own, so
        // recolour them whenever the content's theme changes.
        if (Content is FrameworkElement root)
            root.ActualThemeChanged += (_, _) => ColorCaptionButtons();
        // The caption-button space is measured once here and again by the handler below on every
        // size change.
        ReserveCaptionButtonSpace();
        // Insets can move with DPI and with the window being dragged to a
        // monitor of another scale — re-measure, don't assume startup holds.
        AppWindow.Changed += (_, args) =>
        {
            if (args.DidSizeChange) ReserveCaptionButtonSpace();
        };

        // Event handlers are attached last, after every view model, the session and the toasts are
        // in place.
        Login.SignedIn += OnSignedIn;
        Shell.SyncCompleted += OnSyncCompleted;
        Shift.ShiftChanged += OnShiftChanged;
        Sell.AmountRequested += OnAmountRequested;
        // OnFirstActivated runs on window activation.
        Activated += OnFirstActivated;
    }

    public ShellViewModel Shell { get; }
    public Ixvinix.Windows.ViewModels.Access Access { get; }
    public Ixvinix.Windows.ViewModels.UpdatesViewModel Updates { get; }
    public CatalogueViewModel Catalogue { get; }
    public DashboardViewModel Dashboard { get; }
    public LoginViewModel Login { get; }
    public ProductEditorViewModel Editor { get; }
    public SellViewModel Sell { get; }
    public ShiftViewModel Shift { get; }
    public SaleHistoryViewModel History { get; }

    // ----- Sidebar ---------------------------------------------------------
    private void OnNavPaneOpening(NavigationView sender, object args)
        => MainNav.PaneDisplayMode = NavigationViewPaneDisplayMode.Left;

    private void OnNavPaneClosing(NavigationView sender, NavigationViewPaneClosingEventArgs args)
        => MainNav.PaneDisplayMode = NavigationViewPaneDisplayMode.LeftCompact;

    private void OnNavigationSelectionChanged(NavigationView sender, NavigationViewSelectionChangedEventArgs args)
    {
        // Only items whose Tag is a string are handled; any other selection is ignored.
        if (args.SelectedItem is not NavigationViewItem { Tag: string tag }) return;
        // Bounce home rather than open a screen the session may not see.
        if (!ScreenPermissions.MayOpen(Shell.Session, tag, _isWakala))
        {
            // Selecting Home re-enters this handler with the Home tag, which then goes through the
            // same check.
            SelectNavItem("Home");
            return;
        }
        // While _suppressHistoryPush is set, the tab is shown without adding a history entry.
        if (!_suppressHistoryPush) PushHistory(tag);
        ShowTab(tag);
    }
}
