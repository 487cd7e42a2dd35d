/*
 * Builds the primary window and keeps its panels, titles and sale and dashboard controls in step
 * with app state. The constructor restores each panel's open state from per-window preferences,
 * hooks settings-panel callbacks and events, and finally lays out the code-built controls. Each
 * Toggle method flips a panel and writes its resulting visibility back under the same prefPrefix
 * key that the constructor reads on the next start. Two static factories create a window only when
 * pending receipt mail or a printer-handoff claim exists, and hand the service host to CloseWith
 * to stop and dispose. ConnectBoundLayout binds commands once, then reruns a full binding pass for
 * Sell, Dashboard or Shell whenever any property of that object changes.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Text.Json;

using CommunityToolkit.Mvvm.Input;
using Microsoft.Data.Sqlite;
using Microsoft.UI.Input;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Automation.Provider;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media.Imaging;

using Ixvinix.Application.Activation;
using Ixvinix.Application.Cash;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Catalog.Csv;
using Ixvinix.Application.Catalog.Images;
using Ixvinix.Application.Catalog.Variants;
using Ixvinix.Application.Customers;
using Ixvinix.Application.Dashboard;
using Ixvinix.Application.Debts;
using Ixvinix.Application.Logging.Diagnostics;
using Ixvinix.Application.Receipts;
using Ixvinix.Application.Returns;
using Ixvinix.Application.Sales;
using Ixvinix.Application.Setup;
using Ixvinix.Application.Shifts;
using Ixvinix.Application.Stock;
using Ixvinix.Application.Workstations;
using Ixvinix.Contracts;
using Ixvinix.Domain;
using Ixvinix.Domain.Pricing;
using Ixvinix.Hardware.Payments;
using Ixvinix.Hardware.Printing;
using Ixvinix.Windows.Appearance;
using Ixvinix.Windows.Diagnostics;
using Ixvinix.Windows.Hardware;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

/// <summary>
/// Secondary windows whose title reflects their count are ordinary
/// windows; a single instance stays the global generic <c>Ixvinix</c>.
/// </summary>
internal static class WindowLabel
{
    /// <summary>
    /// With count 3 and index 2 this gives "Ixvinix 2". With a count of 1 or 0 every caller gets
    /// "Ixvinix" whatever base label or index it passes.
    /// </summary>
    public static string For(
        string baseLabel, int index, int count)
        => count > 1
            ? $"{baseLabel} {index}"
            : "Ixvinix";
}

/// <summary>
/// The primary window. Today it hosts the API panel (health, business
/// summary); later phases replace the content with navigation frames.
/// </summary>
public sealed partial class MainWindow : Window
{
    /// <summary>
    /// Passed to WindowLabel.For as the index, so it shows in the title and panel label only while
    /// more than one workstation exists.
    /// </summary>
    private readonly int workstationSequence;

    // Every cash-drawer pulse this window performs, for the
    // dashboard's "Drawer actions" history.
    private readonly List<DrawerAction>
        localDrawerActions = [];

    // Sale entry.
    private readonly StackPanel sellPane = new ();
    /// <summary>
    /// Created with the window but parented only in ConnectBoundLayout, which adds them to sellPane
    /// in its array's order; UpdateSellBindings sets their content.
    /// </summary>
    private readonly TextBox searchBox = new ();
    private readonly ListView searchResultsList = new ();
    private readonly ListView cartList = new ();
    private readonly TextBlock emptyCartText = new ();
    private readonly AutoSuggestBox customerSearch = new ();
    private readonly ComboBox customerBox = new ();
    private readonly TextBlock customerText = new ();
    private readonly TextBlock subtotalText = new ();
    private readonly TextBox discountBox = new ();
    private readonly ComboBox discountTypeBox = new ();
    private readonly TextBlock taxAmountText = new ();
    private readonly TextBlock grandTotalText = new ();
    private readonly TextBox redeemBox = new ();
    private readonly TextBlock redeemHintText = new ();
    private readonly TextBlock redeemValueText = new ();
    private readonly TextBlock payableTotalText = new ();
    private readonly StackPanel tenderPanel = new ();
    private readonly ComboBox paymentMethodBox = new ();
    private readonly TextBox tenderedBox = new ();
    private readonly TextBlock changeDueText = new ();
    private readonly Button startSplitButton = new ();
    private readonly StackPanel splitPanel = new ();
    private readonly ItemsControl splitLinesList = new ();
    private readonly TextBlock splitRemainingText = new ();
    private readonly Button addSplitPartButton = new ();
    private readonly Button endSplitButton = new ();
    private readonly Button completeButton = new ();
    private readonly Button clearSaleButton = new ();
    private readonly ProgressRing busyRing = new ();
    private readonly TextBlock statusText = new ();
    private readonly TextBlock errorText = new ();
    private readonly TextBlock debtNoticeText = new ();

    // Dashboard.
    private readonly StackPanel dashboardPane = new ();
    /// <summary>
    /// Parented in dashboardPane by ConnectBoundLayout and filled by UpdateDashboardBindings on
    /// every Dashboard property change.
    /// </summary>
    private readonly InfoBar createAccountBar = new ();
    private readonly InfoBar upgradeBar = new ();
    private readonly InfoBar pendingBar = new ();
    /// <summary>
    /// UpdateDashboardBindings binds all three to the same Dashboard.SetPeriodCommand.
    /// </summary>
    private readonly Button periodButton1 = new ();
    private readonly Button periodButton2 = new ();
    private readonly Button periodButton3 = new ();
    private readonly TextBlock periodLabelText = new ();
    private readonly StackPanel cashCard = new ();
    private readonly TextBlock cashInHandText = new ();
    private readonly Button cashSyncButton = new ();
    private readonly StackPanel startShiftCard = new ();
    private readonly ItemsRepeater actionsRepeater = new ();
    private readonly ItemsRepeater metricsRepeater = new ();
    private readonly TextBlock emptyMessageText = new ();
    private readonly ItemsControl paymentsList = new ();
    private readonly ItemsControl lowStockList = new ();
    private readonly ItemsControl topProductsList = new ();
    private readonly StackPanel debtsPanel = new ();
    private readonly TextBlock payablesText = new ();
    private readonly TextBlock payablesDetailText = new ();
    private readonly TextBlock receivablesText = new ();
    private readonly TextBlock receivablesDetailText = new ();
    private readonly StackPanel profitPanel = new ();
    private readonly TextBlock profitPeriodLabelText = new ();
    private readonly TextBlock netProfitText = new ();
    private readonly TextBlock netProfitChangeText = new ();
    private readonly TextBlock netMarginText = new ();
    private readonly Button syncButton = new ();
    private readonly TextBlock syncLabelText = new ();

    /// <summary>
    /// The cart collection that currently carries the OnCartChanged handler, or null; TrackCart
    /// keeps at most one subscription alive.
    /// </summary>
    private ObservableCollection<SellLine>? trackedCart;

    /// <summary>
    /// InitializeComponent runs before any named panel is touched, and ConnectBoundLayout runs
    /// last, so its first binding pass sees every earlier setup step.
    /// </summary>
    public MainWindow(
        int workstationSequence = Workstation.SeedSequence)
    {
        this.workstationSequence = workstationSequence;
        InitializeComponent();
        // With two workstations and sequence 2 the label becomes "Business data 2" and the title
        // "Ixvinix 2"; with one workstation both read "Ixvinix".
        Panels.Label = WindowLabel.For(
            "Business data",
            workstationSequence,
            App.Workstations.Count);
        Title = WindowLabel.For(
            "Ixvinix",
            workstationSequence,
            App.Workstations.Count);

        // WindowLabel.For only returns the bare "Ixvinix" when at most one workstation exists, so
        // this branch runs only when several windows share the app; those windows get no
        // promotions, settings or drawer admin controls.
        if (Title != "Ixvinix")
        {
            SettingsPanel.TogglePromotionsVisibility(
                false);
            Panels.PromotionsVisibility = Visibility.Collapsed;
            Panels.SettingsVisibility = Visibility.Collapsed;
            Panels.DrawerPanel.SetAdmin(false);
            SettingsPanel.DrawerConfig
                .SetAdmin(false);
            // Pushes the changed visibilities and admin flags into the x:Bind bindings, which do
            // not notice these assignments by themselves.
            Bindings.Update();
        }

        // Drawer opening and paper-drop updates from the drawer panel route back into this
        // window's handlers.
        Panels.DrawerPanel
            .OpenCommand = AsyncCommand(OpenDrawerAsync);
        Panels.DrawerPanel
            .DropsUpdated = OnPaperDropsUpdated;
        // The settings panel shares the same Api, Dashboard and Diagnostics objects as the main
        // panels rather than getting its own.
        SettingsPanel.Api = Panels.Api;
        SettingsPanel.Dashboard = Dashboard;
        SettingsPanel.Diagnostics = Panels.Diagnostics;
        SettingsPanel.DrawerConfig
            .OpenDrawerUpdated = OnOpenDrawerUpdated;
        SettingsPanel.Theme.Updated = OnThemeUpdated;
        // Posts each diagnostics dispatch to this window's DispatcherQueue and discards the task
        // it returns, so the work starts on the UI thread and no caller awaits it.
        Diagnostics.RunOnUi = dispatch =>
            this.DispatcherQueue.TryEnqueue(
                () => _ = dispatch());

        // A panel opens only when its stored value is exactly "true"; a missing key gives null
        // from GetValueOrDefault, so that panel starts closed.
        Panels.Restore(
            App.WindowPrefs.GetValueOrDefault(
                $"{prefPrefix}api") == "true",
            App.WindowPrefs.GetValueOrDefault(
                $"{prefPrefix}sales") == "true",
            App.WindowPrefs.GetValueOrDefault(
                $"{prefPrefix}promotions") == "true",
            App.WindowPrefs.GetValueOrDefault(
                $"{prefPrefix}drawer") == "true",
            App.WindowPrefs.GetValueOrDefault(
                $"{prefPrefix}transactions") == "true",
            App.WindowPrefs.GetValueOrDefault(
                $"{prefPrefix}settings") == "true",
            App.WindowPrefs.GetValueOrDefault(
                $"{prefPrefix}diagnostics") == "true");

        // What a restart left behind for this window's more panel.
        SettingsPanel.Preferences.Applied +=
            OnTogglePrefsApplied;

        // Setup starts Idle here; SyncSettingsPanel later picks the welcome or identity view from
        // App.SetupStep.
        SettingsPanel.Setup.SetState(
            Ixvinix.Windows.Settings.SetupWorkflow.Idle);

        // Saving Business updates the shell title, title bar,
        // and sidebar business name live.
        SettingsPanel.Business
            .ProfileSaved += OnProfileSaved;

        // Refresh the receipt-mail availability nags when an
        // SMTP server is saved or a business e-mail changes.
        SettingsPanel.Business
            .TrustSaved += OnTrustSaved;

        // Catalog preference saves and image picking route into this window.
        SettingsPanel.Catalog
            .PreferencesSaved += OnCatalogSaved;
        SettingsPanel.Catalog
            .PickImageRequested = PickImageAsync;
        SettingsPanel.Business
            .ShowLandingRequested += ShowLanding;
        // Finishing setup as available goes straight into the Sell panel through AppEntryReady.
        SettingsPanel.Setup
            .AvailableDone += AppEntryReady;
        // The same StartConnect serves both roles: true when joining, false when hosting.
        SettingsPanel.Setup
            .ConnectJoinRequested =
                () => StartConnect(true);
        SettingsPanel.Setup
            .ConnectHostRequested =
                () => StartConnect(false);

        // Live page-size capability notices refresh on paper
        // setting changes.
        SettingsPanel.Receipts.RegistryChanged +=
            SellPanel.SplitToggleCommand.
                NotifyCanExecuteChanged;
        // One registry change raises both handlers: the split-toggle command re-queries
        // CanExecute, then the print layouts and cart are refreshed.
        SettingsPanel.Receipts.RegistryChanged +=
            OnRawPrintRegistryChanged;
        // OnClosed runs when the window closes.
        Closed += OnClosed;

        // Restore any spilled customer cart.
        _ = SellPanel.RestoreCartAsync();

        // Title first, then sell state and the drawer gate's refresh hook, then the theme, and the
        // bound layout last.
        UpdateIdentity();
        AttachSellState();
        DrawerGate.Refreshed = RefreshSell;
        UpdateAppearance();
        ConnectBoundLayout();
    }

    /// <summary>The sale-entry layout bound to the sell state.</summary>
    internal StackPanel SellLayout => sellPane;

    /// <summary>The dashboard layout bound to the dashboard state.</summary>
    internal StackPanel DashboardLayout => dashboardPane;

    /// <summary>Whether the API panel is currently shown.</summary>
    public bool IsApiVisible
        => Panels.ApiVisibility == Visibility.Visible;

    /// <summary>Toggles the API panel from the shell.</summary>
    public async Task ToggleApiAsync()
    {
        // The toggle's own result is ignored; the stored value comes from the visibility after the
        // toggle, so it records the state the panel actually reached.
        _ = await Panels.ToggleApiAsync();
        App.WindowPrefs[$"{prefPrefix}api"] =
            Panels.ApiVisibility
                == Visibility.Visible
            ? "true"
            : "false";
    }

    /// <summary>Toggles the Sell panel from the shell.</summary>
    public void ToggleSales()
    {
        // No preference is written here; SyncSellPanel follows the toggle.
        Panels.ToggleSales();
        SyncSellPanel();
    }

    /// <summary>Toggles the cash-drawer panel from the shell.</summary>
    public async Task ToggleDrawerAsync()
    {
        // Same pattern as ToggleApiAsync, under the "drawer" key.
        _ = await Panels.ToggleDrawerAsync();
        App.WindowPrefs[$"{prefPrefix}drawer"] =
            Panels.DrawerVisibility
                == Visibility.Visible
            ? "true"
            : "false";
    }

    /// <summary>Toggles the transactions panel from the shell.</summary>
    public async Task ToggleTransactionsAsync()
    {
        // Same pattern, under the "transactions" key.
        _ = await Panels.ToggleTransactionsAsync();
        App.WindowPrefs[$"{prefPrefix}transactions"] =
            Panels.TransactionsVisibility
                == Visibility.Visible
                    ? "true"
                    : "false";
    }

    /// <summary>Toggles settings from the shell.</summary>
    public void ToggleSettings()
    {
        // Synchronous toggle, then the "settings" key is written from the resulting visibility.
        Panels.ToggleSettings();
        App.WindowPrefs[$"{prefPrefix}settings"] =
            Panels.SettingsVisibility
                == Visibility.Visible
                    ? "true"
                    : "false";
    }

    /// <summary>
    /// Adopts the work a receipt mailer left queued when it
    /// found every SMTP server down: one window — a visible
    /// one, never a hidden one — opens the queue then.
    /// </summary>
    public static MainWindow? HostReceiptMailer(
        IHost receiptMailer)
    {
        // Any failure, opening the store or counting, lands in the catch and returns null, so
        // startup continues without an adopting window.
        try
        {
            using SqliteConnection connection =
                SqliteConnections.CreateTrusted();

            IReceiptOutbox outbox =
                new ReceiptOutbox(connection);

            // No queued mail means no window: a null result tells the caller nothing was adopted.
            if (outbox.PendingCount() == 0)
            {
                return null;
            }

            // A new window uses the default Workstation.SeedSequence; the using block disposes the
            // connection once the window has been created.
            MainWindow window = new ();
            CloseWith(
                receiptMailer,
                window.SettingsPanel.Issues);
            return window;
        }
        catch
        {
            // No pending work (or no reachable store): nothing to adopt.
            WindowTelemetry.App.Trace(
                "startup_execution",
                "Service adoption on the main window "
                + "suppressed",
                consoleContext: true);
            // Only a trace is written here, without the exception, unlike the handoff path, which
            // logs an error.
            return null;
        }
    }

    /// <summary>
    /// Adopts the work a duty printer daemon was handing off:
    /// one window — a visible one, so its own hardware health
    /// and explicit controls are reachable — opens its operator
    /// panel then.
    /// </summary>
    public static MainWindow? HostPrinterHandoff(
        IHost printerHandoff)
    {
        try
        {
            // The handoff also waits on the receipt mailer's
            // delivery backlog: that work needs no named
            // printer, so one window serves both.
            using SqliteConnection connection =
                SqliteConnections.CreateTrusted();

            // Without a claim for this workstation nothing is opened and the caller gets null.
            if (!new PrinterHandoffStore(connection).
                    WorkstationHasClaim())
            {
                // Nothing waits for this workstation (a
                // previous owner's orphan that the requester
                // timed out on): there is no claim to open on.
                return null;
            }

            MainWindow window = new ();
            // The claims view opens before CloseWith shows its working message over the Issues
            // tab.
            window.SettingsPanel.Issues.OpenWorkstationsClaims();
            CloseWith(
                printerHandoff,
                window.SettingsPanel.Issues);
            return window;
        }
        catch (Exception exception)
        {
            // Failures are logged as errors with the exception, and the caller gets null as if no
            // claim existed.
            WindowTelemetry.App.Error(
                "startup_execution",
                "Could not open the handoff window",
                consoleContext: true,
                exception: exception);
            return null;
        }
    }

    /// <summary>
    /// Tears a service host down once its window closes — that
    /// exit is what hands execution ownership back.
    /// </summary>
    private static async void CloseWith(
        IHost hostToStop,
        Ixvinix.Windows.Settings.IxvinixIssues issues)
    {
        // Being async void, CloseWith returns to its caller at the first await; StopAsync failures
        // are caught here because nothing else could observe them.
        try
        {
            issues.ShowWorkingMessage(
                "Opening in the Issues tab until this work "
                + "finishes.");

            await hostToStop.StopAsync();
        }
        catch (Exception exception)
        {
            WindowTelemetry.App.Error(
                "startup_execution",
                "Service adoption failed to stop",
                consoleContext: true,
                exception: exception);
        }
        finally
        {
            // Runs whether stopping succeeded or failed: the working message is cleared and the
            // host disposed either way.
            issues.StopWorkingMessage();

            hostToStop.Dispose();
        }
    }

    /// <summary>
    /// Forwards every drop list to the Issues tab with a fixed note on certified media.
    /// </summary>
    private void OnPaperDropsUpdated(
        IReadOnlyList<PaperDrop> drops)
        => SettingsPanel.Issues.UpdateMedia(
            drops,
            "Empty or void certified media is not stock.");

    /// <summary>
    /// The promotions toggle mirrors the current panel visibility, and preferences are normalised
    /// and bindings refreshed before the setup step picks a view; a step with no case here only
    /// reaches the preference write at the end.
    /// </summary>
    private void SyncSettingsPanel()
    {
        SettingsPanel.TogglePromotionsVisibility(
            Panels.PromotionsVisibility
            == Visibility.Visible);
        HideMorePanels();
        Bindings.Update();

        switch (App.SetupStep)
        {
            case Ixvinix.Windows.Settings.SetupWorkflow.Fresh:
                SettingsPanel.Setup.ShowWelcome();
                break;

            case Ixvinix.Windows.Settings.SetupWorkflow.Available:
                ShowReadyIdentity();
                break;

            // As for Available, plus a snackbar carrying the identity view's Snack text.
            case Ixvinix.Windows.Settings.SetupWorkflow.CreateOwner:
                ShowReadyIdentity();
                SettingsPanel.Snackbar
                    .ShowNotice(
                        SettingsPanel.Identity
                            .Show().Snack,
                        true);
                break;

            case Ixvinix.Windows.Settings.SetupWorkflow.Ready:
                ShowReadyIdentity();
                // The transfer-complete view appears only if the setup view is already showing.
                if (SettingsPanel.Setup.IsVisible)
                {
                    SettingsPanel.Setup
                        .ShowTransferComplete();
                }

                break;
        }

        App.WindowPrefs[$"{prefPrefix}settings"] =
            Panels.SettingsVisibility
                == Visibility.Visible
                    ? "true"
                    : "false";
    }

    // A feature's per-window toggles can describe features
    // removed since its last run; normalise them before they
    // show, so a first visit never opens a page still marked
    // "was on" by name while its master reads off.
    private void HideMorePanels()
    {
        // Restore reloads the stored toggles, then Apply normalises them; Apply's return value is
        // not needed here.
        SettingsPanel.Preferences.Restore();
        _ = SettingsPanel.Preferences.Apply();
    }

    /// <summary>
    /// Clears the setup notice and Issues state before resyncing the settings panel for the current
    /// step.
    /// </summary>
    private void ReturnedFromSetup()
    {
        SettingsPanel.Snackbar.HideNotice();
        SettingsPanel.Issues.Reset();
        SyncSettingsPanel();
    }

    /// <summary>
    /// Refreshes the shell tiles (online/offline, auth) once
    /// an API health check persists the latest connection
    /// state. The health check is the authoritative probe.
    /// </summary>
    private void OnApiConnectionChanged()
    {
        // Connection events may arrive off the UI thread, so the whole refresh is queued to the
        // dispatcher; the sign-in attempt runs before the binding and owner updates so they see
        // its result.
        DispatcherQueue.TryEnqueue(() =>
        {
            TryDevelopmentSignIn();
            Bindings.Update();
            SyncOwnerAccount();

            ShowSyncDevices(
                SettingsPanel.Business.Latest.HasValue);
        });
    }

    private void TryDevelopmentSignIn()
    {
        // Signs in only when all three hold: a LoginId exists, the hint says LoginRequired, and
        // Ping.Result contains "Authenticated" in any case; a null Ping.Result counts as false,
        // while "authenticated ok" passes.
        if (!(App.Session.State.LoginId is not null
            && App.Session.State.Hint
                == Ixvinix.Application.Auth.AuthHintState
                    .LoginRequired
            && (Ping.Result
                    ?.Contains("Authenticated",
                        StringComparison.OrdinalIgnoreCase)
                ?? false)))
        {
            return;
        }

        DevelopmentAccountSignIn();
    }

    /// <summary>
    /// Forwards sync status unchanged to the Sync settings view.
    /// </summary>
    private void OnSyncUpdated(
        string status,
        string? severity,
        DateTimeOffset? lastSync)
        => SettingsPanel.Sync.Update(
            status,
            severity,
            lastSync);

    /// <summary>
    /// Setup's AvailableDone event lands here and opens the Sell panel.
    /// </summary>
    private void AppEntryReady() => OpenSell();

    /// <summary>
    /// Keeps the title to its restart restrictions and open
    /// specialist screens; the provisioning ceremony is shown
    /// in the main area, with the sidebar left untouched.
    /// </summary>
    private void UpdateIdentity()
    {
        // With several workstations and a pending restart, workstation 2 shows "Ixvinix 2 —
        // restart for compatibility updates"; both the AppWindow and Window titles get the same
        // text.
        string baseTitle =
            WindowLabel.For(
                "Ixvinix",
                workstationSequence,
                App.Workstations.Count);

        string suffix =
            DestructiveChangeTracker.Restricted
                ? " — restart for compatibility updates"
                : string.Empty;

        this.AppWindow.Title = baseTitle + suffix;
        this.Title = baseTitle + suffix;
        (SettingsPanel.DrawerConfig.Content as Grid)
            ?.RequestedTheme =
                Appearance.AppearanceSelections
                    .ToElement(
                        Appearance.AppearanceSelections
                            .Theme);
    }

    private void UpdateAppearance()
    {
        // The theme is applied only when the root content is a Grid; high-contrast handling runs
        // either way.
        if ((RootPanel.Content as Grid)
            is not null)
        {
            (RootPanel.Content as Grid)
                !.RequestedTheme =
                    Appearance.AppearanceSelections
                        .ToElement(
                            Appearance.AppearanceSelections
                                .Theme);
        }

        ContrastControl.Apply();
    }

    /// <summary>
    /// A profile save can change the business name, so both the title and the owner tile are
    /// refreshed.
    /// </summary>
    private void OnProfileSaved()
    {
        UpdateIdentity();
        SyncOwnerAccount();
    }

    /// <summary>
    /// Keeps the sidebar Owner tile in step with the owner
    /// account records — the login-time fetch may land after
    /// this window has already rendered.
    /// </summary>
    private void OnOwnerUpdated()
    {
        // TryEnqueue returns false when the queue cannot take work, and then the sync runs
        // directly on the calling thread rather than being dropped.
        if (!DispatcherQueue.TryEnqueue(SyncOwnerAccount))
        {
            SyncOwnerAccount();
        }
    }

    private void SyncOwnerAccount()
    {
        // While the welcome flow is open, the settings shell stays collapsed and account data is
        // not applied.
        if (IxvinixShell.IsWelcomeOpen)
        {
            IxvinixShell.SetSettingsShell(Visibility.Collapsed, true);
            return;
        }

        // A rendering failure is logged and swallowed, so the window stays usable with the
        // previous owner display.
        try
        {
            AccountIdentity.Apply(App.Session.State);
            IxvinixShell.SetSettingsShell(Visibility.Visible, false);
            Bindings.Update();
            RefreshOwnerAccount();
        }
        catch (Exception exception)
        {
            WindowTelemetry.App.Error(
                "owner_profile",
                "Owner profile could not be rendered",
                consoleContext: true,
                exception: exception);
        }
    }

    /// <summary>Opens the setup wizard for a first run.</summary>
    private void BeginProvisioning()
    {
        // First run hides Sell and forces settings open on the welcome view, with the settings
        // shell marked by the true flag.
        Panels.SellPanel.Visibility =
            Visibility.Collapsed;
        SettingsPanel.Setup.ShowWelcome();
        ShowReadyIdentity();
        Panels.SettingsVisibility =
            Visibility.Visible;

        IxvinixShell.SetSettingsShell(
            Visibility.Visible,
            true);
    }

    /// <summary>
    /// Identity without its last step: used while the
    /// first-run flow is still underway.
    /// </summary>
    private void ShowReadyIdentity()
    {
        (SettingsPanel.Business.Content
                as StackPanel)!.Visibility =
            Visibility.Visible;

        // Shows the Business section, points it at the active workstation, and shows the demo lock
        // only when a demo reset is allowed.
        SettingsPanel.Business.ActiveWorkstationId =
            App.ActiveWorkstation.Id;

        SettingsPanel.Business.SetDemoLockVisible(
            Ixvinix.Application.Demo.DemoMode
                .ResetAllowed);
    }

    /// <summary>
    /// Fetches the business profile for the Business panel's
    /// Sync logo tile. A 404 simply means no logo yet.
    /// </summary>
    private void RefreshProfile()
    {
        // A null App.Api counts as offline, because only an explicit true passes.
        SettingsPanel.Business
            .ScheduleProfileRefresh(
                App.Api?.IsOnline == true,
                this);
    }

    private void OnOpenDrawerUpdated(
        OpenDrawerOn value,
        DrawerPort? port)
    {
        // Captured before the save is dispatched: whether a drawer setting existed before this
        // change, which is handed to SucceededAfterMove.
        bool saved = App.OpenDrawerOn is not null;

        DispatchWork(
            appearance =>
                $"§settsave:OpenOnTendered:{value}",
            appearance =>
                OpenDrawerSetting.Save(
                    value, port, appearance),
            () => SucceededAfterMove(saved, result =>
            {
                App.OpenDrawerOn = value;
                _ = SettingsPanel.Snackbar
                    .ShowNotice(
                        SettingsPanel.DrawerConfig.Show()
                            .OpenOnCash,
                        true, 2000);
            }),
            UpdateIdentity);
    }

    private void OnTogglePrefsApplied(string[] hidden)
    {
        // An empty list shows nothing; ["Promotions", "Drawer"] gives "Restart to apply:
        // Promotions, Drawer" for 3000.
        if (hidden.Length > 0)
        {
            SettingsPanel.Snackbar.ShowNotice(
                "Restart to apply: "
                    + string.Join(", ", hidden),
                true, 3000);
        }
    }

    /// <summary>
    /// UpdateIdentity also re-themes the drawer config grid, so a theme change needs both calls;
    /// the cart restyles only when sell state holds a cart.
    /// </summary>
    private void OnThemeUpdated(string _)
    {
        UpdateIdentity();
        UpdateAppearance();

        if (App.Sell.Has(
            Ixvinix.Application.Sales.SaleStateKey.Cart))
        {
            SellPanel.CartPanel.RefreshStyle();
        }
    }

    /// <summary>
    /// Re-applies the With/Without-bags preference to every
    /// sale sheet, receipt, and thermal layout.
    /// </summary>
    private void OnRawPrintRegistryChanged()
    {
        // Label and receipt layouts refresh before the cart redraw, so the redraw uses the new
        // settings.
        ItemBagLabeling.Refresh();
        ThermalReceipt.Refresh();

        // A changed purchase-charge policy must redraw the
        // cart, keeping any draft already typed into it.
        if (App.Sell.Has(
            Ixvinix.Application.Sales.SaleStateKey.Cart))
        {
            (SellPanel.CartPanel as CartPanel)
                !.ApplyAsync(
                    SellPanel.Cart,
                    SellPanel.Rates)
                .FireAndForget();
        }
    }

    /// <summary>
    /// Lays out the sale-entry and dashboard controls and keeps
    /// them in step with the sell, dashboard and shell state.
    /// </summary>
    private void ConnectBoundLayout()
    {
        // Inner panels are filled first, then placed in their pane; each vertical StackPanel
        // stacks its children in the order they were added.
        cashCard.Children.Add(cashInHandText);
        cashCard.Children.Add(cashSyncButton);

        tenderPanel.Children.Add(paymentMethodBox);
        tenderPanel.Children.Add(tenderedBox);
        tenderPanel.Children.Add(changeDueText);
        tenderPanel.Children.Add(startSplitButton);

        splitPanel.Children.Add(splitLinesList);
        splitPanel.Children.Add(splitRemainingText);
        splitPanel.Children.Add(addSplitPartButton);
        splitPanel.Children.Add(endSplitButton);

        // The array order is the on-screen order of the sale-entry pane. Each element gains its
        // parent here, and XAML rejects adding an element that already has one, so this runs once,
        // from the constructor.
        foreach (UIElement element in new UIElement[]
        {
            searchBox, searchResultsList, cartList,
            emptyCartText, customerSearch, customerBox,
            customerText, subtotalText, discountBox,
            discountTypeBox, taxAmountText, grandTotalText,
            redeemBox, redeemHintText, redeemValueText,
            payableTotalText, tenderPanel, splitPanel,
            completeButton, clearSaleButton, busyRing,
            statusText, errorText, debtNoticeText,
        })
        {
            sellPane.Children.Add(element);
        }

        debtsPanel.Children.Add(payablesText);
        debtsPanel.Children.Add(payablesDetailText);
        debtsPanel.Children.Add(receivablesText);
        debtsPanel.Children.Add(receivablesDetailText);

        profitPanel.Children.Add(profitPeriodLabelText);
        profitPanel.Children.Add(netProfitText);
        profitPanel.Children.Add(netProfitChangeText);
        profitPanel.Children.Add(netMarginText);

        // Dashboard order follows this array, from the account bars down to the sync label.
        foreach (UIElement element in new UIElement[]
        {
            createAccountBar, upgradeBar, pendingBar,
            periodButton1, periodButton2, periodButton3,
            periodLabelText, cashCard, startShiftCard,
            actionsRepeater, metricsRepeater,
            emptyMessageText, paymentsList, lowStockList,
            topProductsList, debtsPanel, profitPanel,
            syncButton, syncLabelText,
        })
        {
            dashboardPane.Children.Add(element);
        }

        // Commands and fixed lists are bound once.
        clearSaleButton.Command = Sell.ClearSaleCommand;
        // These sources and commands point at objects that live as long as the view models, so
        // they are bound once instead of on each pass.
        splitLinesList.ItemsSource = Sell.SplitLines;
        addSplitPartButton.Command = Sell.AddSplitPartCommand;
        endSplitButton.Command = Sell.EndSplitCommand;
        startSplitButton.Command = Sell.StartSplitCommand;
        customerBox.ItemsSource = Sell.Customers;
        customerSearch.ItemsSource = Sell.CustomerSuggestions;
        cashSyncButton.Command = Shell.SyncCommand;
        syncButton.Command = Shell.SyncCommand;

        // Any property change reruns the whole binding pass, whatever the property; the three
        // direct calls below fill the controls before the first change arrives.
        Sell.PropertyChanged += (_, _) => UpdateSellBindings();
        Dashboard.PropertyChanged +=
            (_, _) => UpdateDashboardBindings();
        Shell.PropertyChanged += (_, _) => UpdateShellBindings();

        UpdateSellBindings();
        UpdateDashboardBindings();
        UpdateShellBindings();
    }

    /// <summary>
    /// Maps true to Visible and false to Collapsed, so hidden controls take no layout space.
    /// </summary>
    private static Visibility VisibleWhen(bool value)
        => value ? Visibility.Visible : Visibility.Collapsed;

    private void UpdateSellBindings()
    {
        // The split and tender panels are driven by the same IsSplit value in opposite directions.
        splitPanel.Visibility = VisibleWhen(Sell.IsSplit);
        tenderPanel.Visibility = Format.WhenFalse(Sell.IsSplit);

        // Visibility is recomputed only for a non-null notice; when DebtNotice is null the text is
        // cleared but the visibility keeps its previous value.
        if (Sell.DebtNotice is not null)
        {
            debtNoticeText.Visibility =
                Format.WhenText(Sell.DebtNotice);
        }

        debtNoticeText.Text = Sell.DebtNotice;
        errorText.Text = Sell.ErrorMessage;
        statusText.Text = Sell.StatusMessage;
        busyRing.Visibility = VisibleWhen(Sell.IsBusy);
        completeButton.Content = Sell.CompleteLabel;
        splitRemainingText.Text = Sell.SplitRemainingText;

        paymentMethodBox.ItemsSource = Sell.PaymentMethods;
        // ItemsSource is assigned before SelectedItem, so the selection is matched against the
        // current method list.
        paymentMethodBox.SelectedItem = Sell.SelectedPaymentMethod;
        tenderedBox.Text = Sell.TenderedText;
        changeDueText.Visibility = Format.WhenPositive(Sell.ChangeDue);
        changeDueText.Text = Format.Money(Sell.ChangeDue);
        payableTotalText.Text = Format.Money(Sell.PayableTotal);

        redeemValueText.Visibility =
            Format.WhenPositive(Sell.RedeemValue);
        redeemValueText.Text = Format.Money(Sell.RedeemValue);
        redeemBox.Text = Sell.RedeemText;
        redeemHintText.Text = Sell.RedeemHint;

        grandTotalText.Text = Format.Money(Sell.GrandTotal);
        taxAmountText.Text = Format.Money(Sell.TaxAmount);
        discountBox.Text = Sell.DiscountText;
        discountTypeBox.SelectedIndex =
            Format.DiscountTypeIndex(Sell.DiscountType);
        subtotalText.Text = Format.Money(Sell.Subtotal);

        customerBox.SelectedItem = Sell.SelectedCustomer;
        customerText.Visibility = VisibleWhen(Sell.IsNamedCustomer);
        customerText.Text = Sell.CustomerText;
        customerSearch.Text = Sell.CustomerQuery;

        // TrackCart runs before ItemsSource is set, so the empty-cart handler follows whichever
        // collection the list now shows.
        TrackCart(Sell.Cart);
        cartList.ItemsSource = Sell.Cart;

        // Between passes, OnCartChanged keeps this visibility current as lines are added or
        // removed.
        if (Sell.Cart is not null)
        {
            emptyCartText.Visibility =
                Format.WhenEmpty(Sell.Cart.Count);
        }

        searchBox.Text = Sell.SearchTerm;
        searchResultsList.ItemsSource = Sell.SearchResults;
    }

    /// <summary>
    /// The same instance means nothing to do. Replacing cart A with B unhooks A and hooks B, so a
    /// dropped cart never updates the empty text; a null cart just leaves nothing hooked.
    /// </summary>
    private void TrackCart(ObservableCollection<SellLine>? cart)
    {
        if (ReferenceEquals(trackedCart, cart))
        {
            return;
        }

        if (trackedCart is not null)
        {
            trackedCart.CollectionChanged -= OnCartChanged;
        }

        trackedCart = cart;

        if (cart is not null)
        {
            cart.CollectionChanged += OnCartChanged;
        }
    }

    private void OnCartChanged(
        object? sender,
        NotifyCollectionChangedEventArgs e)
    {
        // Counts the tracked cart rather than the sender, matching the collection the list
        // displays.
        if (trackedCart is not null)
        {
            emptyCartText.Visibility =
                Format.WhenEmpty(trackedCart.Count);
        }
    }

    private void UpdateDashboardBindings()
    {
        // With no Dashboard the controls keep whatever the last pass gave them.
        if (Dashboard is null)
        {
            return;
        }

        createAccountBar.IsOpen = Dashboard.ShowCreateAccount;
        upgradeBar.IsOpen = Dashboard.ShowUpgrade;
        cashCard.Visibility = VisibleWhen(Dashboard.ShowCashCard);
        startShiftCard.Visibility =
            VisibleWhen(Dashboard.ShowStartShiftCard);
        actionsRepeater.ItemsSource = Dashboard.Actions;
        profitPanel.Visibility = VisibleWhen(Dashboard.SeesProfit);
        debtsPanel.Visibility = VisibleWhen(Dashboard.ShowDebts);
        metricsRepeater.ItemsSource = Dashboard.Metrics;
        emptyMessageText.Text = Dashboard.EmptyMessage;
        paymentsList.ItemsSource = Dashboard.Payments;
        // One period label feeds both the dashboard header and the profit panel.
        periodLabelText.Text = Dashboard.PeriodLabel;
        profitPeriodLabelText.Text = Dashboard.PeriodLabel;
        lowStockList.ItemsSource = Dashboard.LowStock;
        topProductsList.ItemsSource = Dashboard.TopProducts;
        payablesText.Text = Dashboard.Payables;
        payablesDetailText.Text = Dashboard.PayablesDetail;
        receivablesText.Text = Dashboard.Receivables;
        receivablesDetailText.Text = Dashboard.ReceivablesDetail;
        netProfitText.Text = Dashboard.NetProfit;
        netProfitChangeText.Text = Dashboard.NetProfitChange;
        netMarginText.Text = Dashboard.NetMargin;
        cashInHandText.Text = Dashboard.CashInHand;

        // Commands are reassigned on every pass, so a replaced SetPeriodCommand is picked up.
        periodButton1.Command = Dashboard.SetPeriodCommand;
        periodButton2.Command = Dashboard.SetPeriodCommand;
        periodButton3.Command = Dashboard.SetPeriodCommand;
    }

    private void UpdateShellBindings()
    {
        // The pending bar opens and closes with Shell.HasPending, and its message comes from the
        // pending summary.
        pendingBar.IsOpen = Shell.HasPending;
        pendingBar.Message = Shell.PendingSummary;
        syncLabelText.Text = Shell.SyncLabel;
    }
}
