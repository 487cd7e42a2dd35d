/*
 * Builds the main window's whole interface in code. InitializeComponent creates the named
 * elements, stacks one collapsed panel per screen in a single grid under a NavigationView, and
 * layers overlays and toasts above it in a three-row root grid. It then binds the hand-built
 * pieces and subscribes to each view model's PropertyChanged, so the matching Apply or Update
 * method runs again on every change. The small builders compose screens out of fixed text, bound
 * text, inputs, pickers, buttons and lists. Most of them bind through Bind, with paths such as
 * "Shell.ShopName". Two converters turn bound values into text and into inverted visibility.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

/// <summary>
/// The window's view, built in code: the named elements the shell reaches by name and
/// <see cref="InitializeComponent"/>, which creates them and lays them into the window.
/// </summary>
public sealed partial class MainWindow
{
    /// <summary>
    /// These null! fields get their objects only inside InitializeComponent, so anything that reads
    /// them before it runs finds null.
    /// </summary>
    private NavigationView MainNav = null!;
    private Grid AppTitleBar = null!;
    private TextBlock AppTitle = null!;
    private Grid LoginOverlay = null!;
    private Grid ShiftOverlay = null!;
    private Grid ProductEditorOverlay = null!;
    private TextBox SellSearchBox = null!;
    private TextBox SearchBox = null!;
    /// <summary>
    /// InitializeComponent points EmailBox and PasswordBox at _loginEmailBox and _loginPasswordBox,
    /// the same objects LoginEmailBox and LoginPasswordBox return, so both names reach one pair of
    /// boxes.
    /// </summary>
    private TextBox EmailBox = null!;
    private PasswordBox PasswordBox = null!;
    private Button NavBackButton = null!;
    private Button NavForwardButton = null!;
    private ListView ProductList = null!;
    private ListView SalesList = null!;
    /// <summary>
    /// Built in InitializeComponent from the Updates and Toasts view models.
    /// </summary>
    private UpdateCard UpdatesCard = null!;

    /// <summary>
    /// The local Panel() factory in InitializeComponent makes each of these: collapsed, spacing 8,
    /// padding 12, and added to one shared Grid. They all sit in the same cell, so only their
    /// Visibility decides which screen shows; HomePanel alone is made visible at start.
    /// </summary>
    private StackPanel HomePanel = null!;
    private StackPanel WakalaHomePanel = null!;
    private StackPanel SellPanel = null!;
    private StackPanel CataloguePanel = null!;
    private StackPanel SalesPanel = null!;
    private StackPanel CategoriesPanel = null!;
    private StackPanel UnitsPanel = null!;
    private StackPanel ImportPanel = null!;
    private StackPanel CustomersPanel = null!;
    private StackPanel TaxesPanel = null!;
    private StackPanel PaymentMethodsPanel = null!;
    private StackPanel InventoryPanel = null!;
    private StackPanel PurchasesPanel = null!;
    private StackPanel SuppliersPanel = null!;
    private StackPanel ReportsPanel = null!;
    private StackPanel ExpensesPanel = null!;
    private StackPanel ReturnsPanel = null!;
    private StackPanel TrashPanel = null!;
    private StackPanel BackupPanel = null!;
    private StackPanel ExpenseCategoriesPanel = null!;
    private StackPanel ShiftHistoryPanel = null!;
    private StackPanel LoyaltyPanel = null!;
    private StackPanel WakalaPanel = null!;
    private StackPanel WakalaWalletsPanel = null!;
    private StackPanel WakalaHistoryPanel = null!;
    private StackPanel WakalaReportsPanel = null!;
    private StackPanel NotificationsPanel = null!;
    private StackPanel BarcodeLabelsPanel = null!;
    private StackPanel ReorderPanel = null!;
    private StackPanel StockAdjustmentsPanel = null!;
    private StackPanel StockCountsPanel = null!;
    private StackPanel PurchaseReturnsPanel = null!;
    private StackPanel QuotationsPanel = null!;
    private StackPanel DebtsPanel = null!;
    private StackPanel TransfersPanel = null!;
    private StackPanel SettingsPanel = null!;
    private StackPanel AccountPanel = null!;
    private StackPanel CompanyPanel = null!;
    private StackPanel ShopsPanel = null!;

    /// <summary>
    /// The style of a dialog's input boxes: as wide as the window's other dialog inputs (320), made
    /// when a dialog first asks for it.
    /// </summary>
    private Style InputStyle => field ??= new Style(typeof(Control)) { Setters = { new Setter(FrameworkElement.WidthProperty, 320d) } };

    // ----- What ApplyEditor and ApplyWelcome fill; the editor's inputs are WireTwoWayInputs' boxes.
    private readonly StackPanel nameOnlyPanel = new(), servicePricing = new(), serviceOptions = new();
    /// <summary>
    /// Unlike the null! fields above, these readonly elements are created when the window object is
    /// constructed, so they already exist before InitializeComponent runs.
    /// </summary>
    private readonly TextBlock title = new(), editorError = new(), portionsNote = new(), portionError = new(),
        stockHint = new(), noUnitsHint = new(), noCategoriesHint = new(), newUnitError = new();
    private readonly ListView portionList = new();
    /// <summary>
    /// Only the labels are set on these buttons here.
    /// </summary>
    private readonly Button addPortionButton = new() { Content = "Add portion" }, createUnitButton = new() { Content = "New unit" },
        cancelNamingUnitButton = new() { Content = "Cancel" }, saveNewUnitButton = new() { Content = "Save unit" };
    /// <summary>
    /// No box is created by these properties; each read returns the current object in the matching
    /// _editor field.
    /// </summary>
    private TextBox name => _editorNameBox;
    private TextBox description => _editorDescriptionBox;
    private TextBox customPortionAmount => _editorPortionAmountBox;
    private ComboBox servicePortion => _editorPortionChoiceBox;
    private TextBox servicePrice => _editorPortionPriceBox;
    private TextBox barcode => _editorBarcodeBox;
    private ComboBox productType => _editorProductTypeBox;
    private TextBox stock => _editorStockBox;
    private ComboBox unitDropdown => _editorUnitBox;
    private ComboBox category => _editorCategoryBox;
    private TextBox reorderLevel => _editorReorderLevelBox;
    private TextBox reorderQuantity => _editorReorderQuantityBox;
    private TextBox wholesalePrice => _editorWholesalePriceBox;
    private CalendarDatePicker expiryDate => _editorExpiryDatePicker;
    private TextBox buyingPrice => _editorBuyingPriceBox;
    private TextBox retailPrice => _editorRetailPriceBox;
    private ComboBox newUnitName => _editorNewUnitNameChoiceBox;
    private TextBox customUnitName => _editorNewUnitNameBox;
    private TextBox newUnitSymbol => _editorNewUnitSymbolBox;
    private ComboBox newUnitType => _editorNewUnitTypeBox;
    private ToggleSwitch newUnitSplits => _editorNewUnitSplitsSwitch;
    /// <summary>
    /// Empty panels created at construction; the welcome screens' content goes into them elsewhere.
    /// </summary>
    private readonly StackPanel chooseStep = new(), businessStep = new(), shopStep = new(), registerStep = new(),
        verifyStep = new(), busyRow = new();
    private readonly TextBlock verifyInfo = new(), verifyError = new();

    // ----- What the Update*Bindings methods fill; the inputs are again WireTwoWayInputs' boxes.
    private readonly StackPanel SigningInOverlay = new(), LocalBusinessPanel = new(), UpdateNotesPanel = new();
    /// <summary>
    /// Each read returns the current object of the named _login or _welcome field.
    /// </summary>
    private TextBox LoginEmailBox => _loginEmailBox;
    private PasswordBox LoginPasswordBox => _loginPasswordBox;
    private TextBox TwoFactorCodeBox => _loginTwoFactorBox;
    private TextBox VerificationCodeBox => _welcomeCodeBox;
    private TextBox OwnerNameBox => _welcomeOwnerNameBox;
    private TextBox RegisterEmailBox => _welcomeEmailBox;
    private TextBox OwnerPhoneBox => _welcomeOwnerPhoneBox;
    private PasswordBox RegisterPasswordBox => _welcomePasswordBox;
    private PasswordBox ConfirmPasswordBox => _welcomeConfirmPasswordBox;
    private TextBox ShopNameBox => _welcomeShopNameBox;
    private TextBox ShopLocationBox => _welcomeLocationBox;
    private TextBox ShopPhoneBox => _welcomePhoneBox;
    private ComboBox WelcomeShopTypeCombo => _welcomeShopTypeBox;
    private TextBox CompanyNameBox => _welcomeCompanyNameBox;
    private ComboBox WelcomeBusinessTypeCombo => _welcomeBusinessTypeBox;
    private ComboBox WelcomeCurrencyCombo => _welcomeCurrencyBox;
    private TextBox CompanyAddressBox => _welcomeCompanyAddressBox;
    private TextBox CompanyPhoneBox => _welcomeCompanyPhoneBox;
    private TextBox CompanyEmailBox => _welcomeCompanyEmailBox;
    /// <summary>
    /// CommandParameter holds nameof(WelcomeStep.X), which is a string. A command bound to one of
    /// these buttons receives text such as "Account", "Business" or "Choose", not the enum value.
    /// </summary>
    private readonly Button SignInButton = new() { Content = "Sign in" },
        LoginGoogleButton = new() { Content = "Sign in with Google" },
        RegisterGoogleButton = new() { Content = "Continue with Google" },
        LicenseGoogleButton = new() { Content = "Sign in with Google" },
        CreateAccountButton = new() { Content = "Create an account", CommandParameter = nameof(WelcomeStep.Account) },
        ShopBackButton = new() { Content = "Back", CommandParameter = nameof(WelcomeStep.Business) },
        CompanyBackButton = new() { Content = "Back", CommandParameter = nameof(WelcomeStep.Choose) },
        LocalBusinessGoButton = new() { Content = "Use Ixvinix on this computer only", CommandParameter = nameof(WelcomeStep.Business) },
        LicenseBackButton = new() { Content = "Back", CommandParameter = nameof(WelcomeStep.Choose) },
        LicenseAlternateButton = new() { Content = "Create an account", CommandParameter = nameof(WelcomeStep.Account) },
        VerifyButton = new() { Content = "Verify" },
        ResendButton = new() { Content = "Send a new code" },
        RegisterButton = new() { Content = "Create account" },
        CreateBusinessButton = new() { Content = "Create the business" },
        NextToShopButton = new() { Content = "Next" },
        RestartToUpdateButton = new() { Content = "Restart to update" },
        UpdateLaterButton = new() { Content = "Later" };
    /// <summary>
    /// A fixed "or" separator placed between the Google button and the rest of the register form.
    /// </summary>
    private readonly TextBlock RegisterGoogleDivider = new() { Text = "or" };
    private readonly TextBlock LoginErrorText = new(), RegisterErrorText = new(), LicenseErrorText = new(),
        HardwareStatusText = new(), SyncMessageText = new(), SettingsSyncMessageText = new();
    /// <summary>
    /// IsActive is set true once here, so these rings spin whenever they are visible.
    /// </summary>
    private readonly ProgressRing LoginBusyIndicator = new() { IsActive = true }, LicenseBusyIndicator = new() { IsActive = true };
    private readonly StackPanel HistoryReceiptPanel = new(), HistoryDiscountRow = new(), HistoryTaxRow = new(), HistoryBalanceRow = new();
    /// <summary>
    /// HistoryCancelledBadge has its text fixed here; the other receipt texts start empty.
    /// </summary>
    private readonly TextBlock HistoryLockedText = new(), HistoryCancelledBadge = new() { Text = "Cancelled" },
        HistoryDueText = new(), HistoryPaidText = new(), HistoryTotalText = new(), HistoryTaxLabelText = new(),
        HistoryTaxText = new(), HistoryDiscountText = new();
    private readonly ListView HistoryReceiptLinesList = new(), HistoryPaymentsList = new();

    // ----- What BindReportsAndExpenses binds.
    private readonly StackPanel EngineReportPanel = new(), SummaryPanel = new(), SummaryFiguresPanel = new(),
        ProductsPanel = new(), DeadStockPanel = new(), PaymentsPanel = new(), ReportCategoriesPanel = new(),
        ValuationPanel = new(), ExpenseFormPanel = new();
    /// <summary>
    /// Each of these lists starts with no items and no row builder; both are supplied elsewhere.
    /// </summary>
    private readonly ListView DeadStockList = new(), ProductReportList = new(), CategoryShareList = new(),
        PaymentShareList = new(), StatementList = new(), ReportHeadersList = new(), ReportRowsList = new(),
        ReportGroupsList = new(), ExpenseByCategoryList = new(), ExpenseRowsList = new();
    private readonly TextBlock ReportRangeText = new(), ReportStatusText = new(), ValuationDetailText = new(),
        ValuationAtRetailText = new(), ValuationAtCostText = new(), AverageSaleText = new(), OrdersText = new(),
        NetRevenueText = new(), NetProfitText = new(), ReportTitleText = new(), ReportMessageText = new(),
        ReportPlanNoteText = new(), ReportOpenTitleText = new(), ExpenseFormTitleText = new(),
        ExpenseFormErrorText = new(), ExpenseStatusText = new();
    private readonly ItemsRepeater ReportFiguresRepeater = new();
    /// <summary>
    /// The period buttons carry their period as a plain string parameter. Reports and expenses
    /// share "Today", "ThisWeek", "ThisMonth" and "All"; only reports have "Yesterday" and
    /// "CustomRange", and only expenses have "LastMonth".
    /// </summary>
    private readonly Button ReportPeriodTodayButton = new() { Content = "Today", CommandParameter = "Today" },
        ReportPeriodYesterdayButton = new() { Content = "Yesterday", CommandParameter = "Yesterday" },
        ReportPeriodWeekButton = new() { Content = "This week", CommandParameter = "ThisWeek" },
        ReportPeriodMonthButton = new() { Content = "This month", CommandParameter = "ThisMonth" },
        ReportPeriodAllButton = new() { Content = "All time", CommandParameter = "All" },
        ReportPeriodCustomButton = new() { Content = "Between dates", CommandParameter = "CustomRange" },
        ReportBackButton = new() { Content = "Back to reports" },
        ExpenseFormCancelButton = new() { Content = "Cancel" },
        ExpensePeriodTodayButton = new() { Content = "Today", CommandParameter = "Today" },
        ExpensePeriodWeekButton = new() { Content = "This week", CommandParameter = "ThisWeek" },
        ExpensePeriodMonthButton = new() { Content = "This month", CommandParameter = "ThisMonth" },
        ExpensePeriodLastMonthButton = new() { Content = "Last month", CommandParameter = "LastMonth" },
        ExpensePeriodAllButton = new() { Content = "All time", CommandParameter = "All" },
        ExpenseAddButton = new() { Content = "Record expense" };
    /// <summary>
    /// Each read returns the current _reports or _expense field it names.
    /// </summary>
    private CalendarDatePicker ReportCustomFromPicker => _reportsCustomFromPicker;
    private CalendarDatePicker ReportCustomToPicker => _reportsCustomToPicker;
    private TextBox ExpenseFormNameBox => _expenseNameBox;
    private TextBox ExpenseFormAmountBox => _expenseAmountBox;
    private CalendarDatePicker ExpenseFormDatePicker => _expenseDatePicker;
    private ComboBox ExpenseFormCategoryBox => _expenseCategoryBox;
    private TextBox ExpenseFormNewCategoryBox => _expenseNewCategoryBox;
    private ComboBox ExpenseFormPaymentMethodBox => _expensePaymentMethodBox;
    private TextBox ExpenseFormNotesBox => _expenseNotesBox;
    private ComboBox ExpenseFilterCategoryBox => _expenseFilterCategoryBox;
    private TextBox ExpenseSearchBox => _expenseSearchBox;
    private TextBox ExpenseMinAmountBox => _expenseMinAmountBox;
    private TextBox ExpenseMaxAmountBox => _expenseMaxAmountBox;
    private ComboBox ExpenseSortBox => _expenseSortBox;

    // ----- What BindPanels binds.
    private readonly TextBox WakalaNewWalletNameBox = new() { Header = "New wallet" },
        WakalaEmployeeNameBox = new() { Header = "Your name" }, WakalaShiftLabelBox = new() { Header = "Shift" },
        NotificationTitleBox = new() { Header = "Title" }, NotificationBodyBox = new() { Header = "Message", AcceptsReturn = true },
        LoyaltySearchBox = new() { Header = "Search" }, LoyaltyPointsBox = new() { Header = "Points" },
        LoyaltyNoteBox = new() { Header = "Note" };
    /// <summary>
    /// WakalaNoShiftHint is the only text here with fixed content; the others start empty.
    /// </summary>
    private readonly TextBlock WakalaStatusText = new(), WakalaShiftTitleText = new(), WakalaShiftTitleHeader = new(),
        WakalaTotalsText = new(), WakalaTotalNowText = new(), WakalaShiftStartedText = new(), WakalaShiftStatusText = new(),
        WakalaGreetingText = new(), WakalaTodayText = new(),
        WakalaNoShiftHint = new() { Text = "No shift is open. Enter each wallet's opening float to start one." },
        NotificationErrorText = new(), NotificationAttachedText = new(), NotificationsStatusText = new(),
        LoyaltyStatusText = new(), LoyaltyFormErrorText = new(), LoyaltySummaryText = new(), ShiftHistoryStatusText = new();
    private readonly StackPanel WakalaNoShiftPanel = new(), WakalaOpenPanel = new(), WakalaOpenActions = new(),
        WakalaCountedPanel = new(), NotificationsPeoplePanel = new(), NotificationAttachmentPanel = new(),
        LoyaltyDetailPanel = new();
    /// <summary>
    /// IsClosable is false, so the user has no close button on this bar; its IsOpen is left at the
    /// control's default here.
    /// </summary>
    private readonly InfoBar WakalaCountedInfoBar = new() { Title = "Counted", Message = "This shift has been counted and closed.", IsClosable = false };
    private readonly ListView WakalaBalancesList = new(), WakalaBalancesSummaryList = new(), WakalaMovementsList = new(),
        WakalaOpeningsList = new(), NotificationTeamList = new(), NotificationsList = new(), LoyaltyMembersList = new(),
        LoyaltyHistoryList = new(), ShiftHistoryList = new();
    private readonly Button WakalaReconcileButton = new() { Content = "Complete reconciliation" }, WakalaStartButton = new() { Content = "Start shift" },
        NotificationSendButton = new() { Content = "Send" }, NotificationRemoveAttachmentButton = new() { Content = "Remove" },
        NotificationsLoadMoreButton = new() { Content = "Load more" }, NotificationsRefreshButton = new() { Content = "Refresh" },
        NotificationsMarkAllReadButton = new() { Content = "Mark all read" }, LoyaltyApplyButton = new() { Content = "Apply" };
    /// <summary>
    /// Active from creation, so it spins whenever it is visible.
    /// </summary>
    private readonly ProgressRing NotificationsBusyRing = new() { IsActive = true };
    /// <summary>
    /// Created with a header only; its items are supplied elsewhere.
    /// </summary>
    private readonly ComboBox LoyaltyKindBox = new() { Header = "What to do" };

    /// <summary>Shows a bound value as text: money for amounts, the plain value otherwise.</summary>
    private static readonly IValueConverter AsText = new TextConverter();

    /// <summary>Shows an element while its flag is false.</summary>
    private static readonly IValueConverter VisibleWhenFalse = new InvertedVisibilityConverter();

    /// <summary>
    /// Creates the named elements and lays them into the window: the title bar, a bar of shell
    /// actions, the sidebar with one panel per screen (collapsed until ShowTab picks one), the
    /// toasts, and the overlays above all of them. Then it binds and wires the hand-built pieces.
    /// </summary>
    private void InitializeComponent()
    {
        AppTitle = new TextBlock();
        AppTitleBar = new Grid { Children = { AppTitle } };
        NavBackButton = Act("\u2190", OnNavigateBack);
        NavForwardButton = Act("\u2192", OnNavigateForward);
        NavBackButton.IsEnabled = NavForwardButton.IsEnabled = false;
        EmailBox = _loginEmailBox;
        PasswordBox = _loginPasswordBox;
        SellSearchBox = CreateSellSearchBox();
        SellSearchBox.PlaceholderText = "Scan or search";
        SellSearchBox.KeyDown += OnSellSearchKeyDown;
        SearchBox = CreateCatalogueSearchBox();
        SearchBox.PlaceholderText = "Scan or search";
        SearchBox.KeyDown += OnSearchKeyDown;
        ProductList = ListOf<Application.Catalog.ProductSummary>("Catalogue.Products", ProductTile, OnProductClicked);
        SalesList = ListOf<object>("History.Sales", _ => CreateSaleHistoryRow());
        SalesList.SelectionMode = ListViewSelectionMode.Single;
        SalesList.SelectionChanged += OnSaleSelected;
        UpdatesCard = new UpdateCard(Updates, Toasts);

        var panels = new Grid();
        StackPanel Panel()
        {
            var panel = new StackPanel { Visibility = Visibility.Collapsed, Spacing = 8, Padding = new Thickness(12) };
            panels.Children.Add(panel);
            return panel;
        }
        HomePanel = Panel(); WakalaHomePanel = Panel(); SellPanel = Panel(); CataloguePanel = Panel();
        SalesPanel = Panel(); CategoriesPanel = Panel(); UnitsPanel = Panel(); ImportPanel = Panel();
        CustomersPanel = Panel(); TaxesPanel = Panel(); PaymentMethodsPanel = Panel(); InventoryPanel = Panel();
        PurchasesPanel = Panel(); SuppliersPanel = Panel(); ReportsPanel = Panel(); ExpensesPanel = Panel();
        ReturnsPanel = Panel(); TrashPanel = Panel(); BackupPanel = Panel(); ExpenseCategoriesPanel = Panel();
        ShiftHistoryPanel = Panel(); LoyaltyPanel = Panel(); WakalaPanel = Panel(); WakalaWalletsPanel = Panel();
        WakalaHistoryPanel = Panel(); WakalaReportsPanel = Panel(); NotificationsPanel = Panel();
        BarcodeLabelsPanel = Panel(); ReorderPanel = Panel(); StockAdjustmentsPanel = Panel();
        StockCountsPanel = Panel(); PurchaseReturnsPanel = Panel(); QuotationsPanel = Panel(); DebtsPanel = Panel();
        TransfersPanel = Panel(); SettingsPanel = Panel(); AccountPanel = Panel(); CompanyPanel = Panel();
        ShopsPanel = Panel();
        BuildScreens();

        MainNav = new NavigationView
        {
            Content = new ScrollViewer { Content = panels },
            IsSettingsVisible = false,
            IsBackButtonVisible = NavigationViewBackButtonVisible.Collapsed,
            PaneDisplayMode = NavigationViewPaneDisplayMode.Left,
        };
        foreach (var (tag, label) in NavTags)
            MainNav.MenuItems.Add(new NavigationViewItem { Tag = tag, Content = label });
        // Settings sits in the footer; ApplyScreenPermissions walks the footer too.
        MainNav.FooterMenuItems.Add(new NavigationViewItem { Tag = "Settings", Content = "Settings" });
        // The window opens on Home, which is where navigation history starts.
        MainNav.SelectedItem = MainNav.MenuItems[0];
        HomePanel.Visibility = Visibility.Visible;
        _navHistory.Add("Home");
        _navIndex = 0;
        MainNav.SelectionChanged += OnNavigationSelectionChanged;
        MainNav.PaneOpening += OnNavPaneOpening;
        MainNav.PaneClosing += OnNavPaneClosing;

        LoginOverlay = Overlay(BuildWelcome());
        ShiftOverlay = Overlay(BuildShift());
        ProductEditorOverlay = Overlay(BuildEditor());

        var toasts = ListOf<ToastItem>("Toasts.Items", toast =>
        {
            var info = new InfoBar { IsOpen = true, Title = toast.Title, Message = toast.Message, Severity = toast.Severity };
            info.Closed += OnToastClosed;
            return info;
        });
        toasts.VerticalAlignment = VerticalAlignment.Bottom;
        toasts.HorizontalAlignment = HorizontalAlignment.Right;

        var root = new Grid();
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        root.RowDefinitions.Add(new RowDefinition());
        var bar = BuildShellBar();
        Grid.SetRow(bar, 1);
        Grid.SetRow(MainNav, 2);
        Grid.SetRow(toasts, 2);
        foreach (var overlay in new[] { ProductEditorOverlay, ShiftOverlay, LoginOverlay })
            Grid.SetRowSpan(overlay, 3);
        root.Children.Add(AppTitleBar);
        root.Children.Add(bar);
        root.Children.Add(MainNav);
        root.Children.Add(toasts);
        root.Children.Add(ProductEditorOverlay);
        root.Children.Add(ShiftOverlay);
        root.Children.Add(LoginOverlay);
        Content = root;

        // The hand-built pieces: bindings, the inputs' way back into the view models, and the
        // one-way pushes, which run again whenever their view model changes.
        BindReportsAndExpenses();
        BindPanels();
        WireTwoWayInputs();
        ApplyEditor(Editor, firstPass: true);
        Editor.PropertyChanged += (_, _) => ApplyEditor(Editor, firstPass: false);
        ApplyWelcome(Welcome);
        UpdateWelcomeBindings(Welcome);
        Welcome.PropertyChanged += (_, _) =>
        {
            ApplyWelcome(Welcome);
            UpdateWelcomeBindings(Welcome);
        };
        UpdateLoginBindings(Login);
        Login.PropertyChanged += (_, _) => UpdateLoginBindings(Login);
        UpdateShellBindings();
        Shell.PropertyChanged += (_, _) => UpdateShellBindings();
        UpdateUpdatesBindings();
        Updates.PropertyChanged += (_, _) => UpdateUpdatesBindings();
        UpdateHistoryBindings(History);
        History.PropertyChanged += (_, _) => UpdateHistoryBindings(History);
    }

    /// <summary>The sidebar's entries: every tag ShowTab handles but Settings, in sidebar order.</summary>
    private static readonly (string Tag, string Label)[] NavTags =
    [
        ("Home", "Home"), ("Sell", "Sell"), ("Sales", "Sales"), ("Quotations", "Quotations"), ("Returns", "Returns"),
        ("Customers", "Customers"), ("Debts", "Debts"), ("Loyalty", "Loyalty"), ("Catalogue", "Products"),
        ("Categories", "Categories"), ("Units", "Units"), ("Import", "Import products"), ("BarcodeLabels", "Barcode labels"),
        ("Inventory", "Inventory"), ("StockCounts", "Stock counts"), ("StockAdjustments", "Stock adjustments"),
        ("Reorder", "Reorder"), ("Transfers", "Transfers"), ("Purchases", "Purchases"),
        ("PurchaseReturns", "Purchase returns"), ("Suppliers", "Suppliers"), ("Expenses", "Expenses"),
        ("ExpenseCategories", "Expense categories"), ("ShiftHistory", "Shifts"), ("Wakala", "Wakala"),
        ("WakalaWallets", "Wallets"), ("WakalaHistory", "Wakala history"), ("WakalaReports", "Wakala reports"),
        ("Taxes", "Taxes"), ("PaymentMethods", "Payment methods"), ("Reports", "Reports"),
        ("Notifications", "Notifications"), ("Backup", "Backup and sync"), ("Trash", "Trash"),
        ("Account", "Account"), ("Company", "Company"), ("Shops", "Shops"),
    ];

    /// <summary>The bar under the title: history, the shop, the till's state and the shell's own actions.</summary>
    private StackPanel BuildShellBar()
    {
        // The flyout is created empty, and OnShopPickerOpening runs each time it opens. The sender
        // is marked non-null with ! to match that handler's parameter.
        var shops = new MenuFlyout();
        shops.Opening += (sender, e) => OnShopPickerOpening(sender!, e);
        var shopPicker = new Button { Flyout = shops };
        // The picker's label follows Shell.ShopName, so the current shop's name shows on the
        // button.
        Bind(shopPicker, ContentControl.ContentProperty, "Shell.ShopName");

        // When ties the banner's visibility to Shell.IsSessionLost through VisibleWhenTrue, so
        // this banner takes space only while the session is lost.
        var sessionLost = When(Across(Say("The session has ended. Sign in again to keep syncing."),
            Act("Sign in again", OnSignInAgainClick)), "Shell.IsSessionLost");
        // The local-only banner follows a Dashboard flag rather than a Shell one, so it depends on
        // the Dashboard view model's state.
        var localOnly = When(Across(Say("This business is kept on this computer only."),
            Act("Sign in", OnBannerSignInClick), Act("Create an account", OnCreateAccountClick)), "Dashboard.ShowCreateAccount");
        // The update banner shows while Updates.IsReady is set and holds the message, the notes
        // panel and the Restart and Later buttons.
        var update = When(Stack(Shown("Updates.Message"), UpdateNotesPanel,
            Across(RestartToUpdateButton, UpdateLaterButton)), "Updates.IsReady");
        // UpdateNotesPanel gets this bound notes text as its first child here, before any other
        // code adds to it.
        UpdateNotesPanel.Children.Add(Shown("Updates.Notes"));

        // The first row holds history, shop, cashier, sync state, pending count (shown only while
        // Shell.HasPending is set) and actions. The second row holds status texts. The three
        // banners follow, each collapsed while its flag is off.
        return Stack(
            Across(NavBackButton, NavForwardButton, shopPicker, Shown("Shell.CashierName"), Shown("Shell.SyncLabel"),
                When(Shown("Shell.PendingSummary"), "Shell.HasPending"), Do("Sync now", "Shell.SyncCommand"),
                Act("Shift", OnShiftButtonClick), Act("Sign out", OnSignOutClick)),
            Across(HardwareStatusText, SyncMessageText),
            sessionLost, localOnly, update);
    }

    /// <summary>A layer over the whole window, hidden until the shell shows it.</summary>
    private static Grid Overlay(UIElement content) => new()
    {
        Visibility = Visibility.Collapsed,
        Background = Brush("SolidBackgroundFillColorBaseBrush"),
        Children = { new ScrollViewer { Content = content, Padding = new Thickness(24) } },
    };

    // ----- Small builders the screens share. Paths start at a window property (Sell, Catalogue…).

    /// <summary>Fixed text.</summary>
    private static TextBlock Say(string text) => new() { Text = text, TextWrapping = TextWrapping.Wrap };

    /// <summary>Text that follows a window property.</summary>
    private TextBlock Shown(string path)
    {
        // Wraps, unlike ItemText, because shell and screen messages can be long.
        var text = new TextBlock { TextWrapping = TextWrapping.Wrap };
        // AsText turns a decimal into a money string through Format.Money, null into an empty
        // string, and anything else into its ToString().
        Bind(text, TextBlock.TextProperty, path, converter: AsText);
        return text;
    }

    /// <summary>Text that follows a property of the row it sits in.</summary>
    private static TextBlock ItemText(string path)
    {
        // No wrapping, so a long value stays on one line inside its row.
        var text = new TextBlock();
        // The binding has no Source, so it resolves against the element's DataContext. RowsOf sets
        // that to the row's item, so a path such as "Name" reads the item's own property.
        text.SetBinding(TextBlock.TextProperty, new Binding { Path = new PropertyPath(path), Converter = AsText });
        return text;
    }

    /// <summary>A box for a property of the row it sits in.</summary>
    private static TextBox ItemInput(string header, string path)
    {
        var box = new TextBox { Header = header };
        // With no Source, the two-way binding writes typed text back into the row's item, found
        // through the DataContext.
        box.SetBinding(TextBox.TextProperty, TwoWay(path));
        return box;
    }

    /// <summary>A box for a window property, which it updates as the user types.</summary>
    private TextBox Input(string header, string path)
    {
        var box = new TextBox { Header = header };
        // Source is set to the window itself, so a path such as "Sell.Query" starts at a window
        // property whatever DataContext the box inherits.
        var binding = TwoWay(path);
        binding.Source = this;
        box.SetBinding(TextBox.TextProperty, binding);
        return box;
    }

    // WireTwoWayInputs writes its boxes back into the view models; binding them as well brings
    // the view models' own changes (a form opened or cleared) into the boxes.
    private TextBox Follow(TextBox box, string header, string path)
    {
        // The box already exists; only its header and binding are added here, and it is returned
        // for chaining.
        box.Header = header;
        // Two-way, so the view model's own changes to the value also show up in the box.
        Bind(box, TextBox.TextProperty, path, BindingMode.TwoWay);
        return box;
    }

    private ComboBox Follow(ComboBox box, string header, object items, string path, string? display = null)
    {
        box.Header = header;
        // With no display path the empty string is used, and each item shows as its ToString().
        box.DisplayMemberPath = display ?? string.Empty;
        // The items are set before the selection is bound, so the bound SelectedItem has a list to
        // match against.
        Fill(box, items);
        Bind(box, Selector.SelectedItemProperty, path, BindingMode.TwoWay);
        return box;
    }

    private ToggleSwitch Follow(ToggleSwitch toggle, string header, string path)
    {
        // The toggle already exists; only its header and a two-way IsOn binding are added.
        toggle.Header = header;
        Bind(toggle, ToggleSwitch.IsOnProperty, path, BindingMode.TwoWay);
        return toggle;
    }

    /// <summary>A picker: its items are a list, or a path when they are a window property's.</summary>
    private ComboBox Choice(string header, object items, string selectedPath, string? display = null)
    {
        // Same steps as the ComboBox form of Follow, except this creates a new box instead of
        // taking an existing one.
        var box = new ComboBox { Header = header, DisplayMemberPath = display ?? string.Empty };
        Fill(box, items);
        Bind(box, Selector.SelectedItemProperty, selectedPath, BindingMode.TwoWay);
        return box;
    }

    private void Fill(ItemsControl list, object items)
    {
        // Any string is taken as a binding path, so a single string can never be passed as the
        // item list itself. For example, "Catalogue.Units" binds, while a string array is set
        // directly as ItemsSource.
        if (items is string path) Bind(list, ItemsControl.ItemsSourceProperty, path);
        else list.ItemsSource = items;
    }

    private static Button Act(string label, RoutedEventHandler click)
    {
        // The handler is attached once, when the button is created.
        var button = new Button { Content = label };
        button.Click += click;
        return button;
    }

    /// <summary>A button for a row's line; the handler finds the line in the button's Tag.</summary>
    private static Button Tagged(string label, RoutedEventHandler click, object item)
    {
        var button = Act(label, click);
        // Tag holds the row's item, which lets one shared handler serve every row.
        button.Tag = item;
        return button;
    }

    /// <summary>A button that runs a view model's command.</summary>
    private Button Do(string label, string commandPath, object? parameter = null)
    {
        // The parameter is fixed at creation; when omitted it is null.
        var button = new Button { Content = label, CommandParameter = parameter };
        // The command comes from the bound path. A Button with a command also follows that
        // command's CanExecute for its enabled state.
        Bind(button, ButtonBase.CommandProperty, commandPath);
        return button;
    }

    private T When<T>(T element, string path) where T : UIElement
    {
        // Visible only while the bound value makes VisibleWhenTrue report Visible; the element is
        // returned so calls can nest.
        Bind(element, UIElement.VisibilityProperty, path, converter: VisibleWhenTrue);
        return element;
    }

    private T Unless<T>(T element, string path) where T : UIElement
    {
        // VisibleWhenFalse collapses the element only when the value is exactly true; false, null
        // or a non-bool leave it visible.
        Bind(element, UIElement.VisibilityProperty, path, converter: VisibleWhenFalse);
        return element;
    }

    private T Enabled<T>(T control, string path) where T : Control
    {
        // No converter is used, so the path must lead to a bool.
        Bind(control, Control.IsEnabledProperty, path);
        return control;
    }

    /// <summary>
    /// Vertical, with spacing 6; Across below is horizontal, with spacing 8.
    /// </summary>
    private static StackPanel Stack(params UIElement[] children) => Into(new StackPanel { Spacing = 6 }, children);

    private static StackPanel Across(params UIElement[] children) =>
        Into(new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 }, children);

    private static T Into<T>(T panel, params UIElement[] children) where T : Panel
    {
        // Children are added in argument order, which is the order they appear on screen.
        foreach (var child in children) panel.Children.Add(child);
        return panel;
    }

    /// <summary>A list of a window property's items, each row built by <paramref name="row"/>.</summary>
    private ListView ListOf<T>(string itemsPath, Func<T, FrameworkElement> row, ItemClickEventHandler? click = null)
    {
        // Rows and click handling are set up before ItemsSource is bound.
        var list = RowsOf(new ListView(), row, click);
        Bind(list, ItemsControl.ItemsSourceProperty, itemsPath);
        return list;
    }

    /// <summary>
    /// Builds each realised row of <paramref name="list"/> with <paramref name="row"/>, the item being
    /// the row's DataContext, so its buttons find their item the way the handlers look for it.
    /// </summary>
    private static ListView RowsOf<T>(ListView list, Func<T, FrameworkElement> row, ItemClickEventHandler? click = null)
    {
        // Selection is turned off; a list that needs it sets it back afterwards, as
        // InitializeComponent does for SalesList.
        list.SelectionMode = ListViewSelectionMode.None;
        list.ContainerContentChanging += (_, args) =>
        {
            // Containers going to the recycle queue, and items that are not T, are skipped.
            // ListOf<object>, as used for SalesList, accepts every item.
            if (args.InRecycleQueue || args.Item is not T item) return;
            // A fresh view is built each time a container is handed an item, including when a
            // recycled container is reused.
            var view = row(item);
            // Setting DataContext to the item is what lets ItemText, ItemInput and the row's
            // buttons find their item.
            view.DataContext = item;
            args.ItemContainer.Content = view;
        };
        if (click is not null)
        {
            // ListView raises ItemClick only when IsItemClickEnabled is true, so both are set
            // together and only when a handler is given.
            list.IsItemClickEnabled = true;
            list.ItemClick += click;
        }
        return list;
    }

    /// <summary>Gives each cell of a row grid that was built without columns a column of its own.</summary>
    private static Grid Spread(Grid grid)
    {
        // A grid that already has columns is returned untouched, so calling Spread twice adds
        // nothing.
        if (grid.ColumnDefinitions.Count > 0) return grid;
        for (var i = 0; i < grid.Children.Count; i++)
        {
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            // Child i goes to column i: a grid with three children gets three Auto columns, 0, 1
            // and 2. Every child must be a FrameworkElement for the cast to succeed.
            Grid.SetColumn((FrameworkElement)grid.Children[i], i);
        }
        // The 12-unit column spacing is set only when columns were added here.
        grid.ColumnSpacing = 12;
        return grid;
    }

    /// <summary>Labels and wires, in order, the buttons a hand-built piece leaves blank.</summary>
    private static T Wire<T>(T root, params (string Label, RoutedEventHandler? Click)[] buttons) where T : FrameworkElement
    {
        // ToList takes the buttons first. Setting a button's Content to a label would replace any
        // element inside it, and the lazy walk in Inside would otherwise see the tree change while
        // it runs.
        var found = Inside<Button>(root).ToList();
        // Labels pair with buttons in depth-first order, and the shorter side sets the count. For
        // three buttons and two labels, the third button is left as it was; for two buttons and
        // three labels, the third label is ignored.
        for (var i = 0; i < buttons.Length && i < found.Count; i++)
        {
            found[i].Content = buttons[i].Label;
            // A null handler sets the label only, with no Click added.
            if (buttons[i].Click is { } click) found[i].Click += click;
        }
        return root;
    }

    /// <summary>The elements of one kind inside a built piece, depth first.</summary>
    private static IEnumerable<T> Inside<T>(UIElement root) where T : UIElement
    {
        // The root comes before its descendants, so the order is depth-first, parent first.
        if (root is T hit) yield return hit;
        // The walk descends only through Panel children, a Border's child and a ContentControl's
        // element content. Items shown by an ItemsControl, such as ListView rows, are not visited.
        IEnumerable<UIElement> children = root switch
        {
            Panel panel => panel.Children,
            Border { Child: { } child } => [child],
            ContentControl { Content: UIElement content } => [content],
            _ => [],
        };
        // Each child's subtree is finished before the next sibling is visited, which gives the
        // order Wire pairs its labels against.
        foreach (var child in children)
            foreach (var inner in Inside<T>(child))
                yield return inner;
    }

    /// <summary>
    /// A one-way text converter behind AsText.
    /// </summary>
    private sealed class TextConverter : IValueConverter
    {
        /// <summary>
        /// Only decimal gets money formatting; an int 3 becomes "3", and a double is not formatted
        /// as money either.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, string language) => value switch
        {
            decimal amount => Format.Money(amount),
            null => string.Empty,
            _ => value.ToString() ?? string.Empty,
        };

        /// <summary>
        /// Returns DependencyProperty.UnsetValue instead of a converted value, so this converter
        /// works only toward the view.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, string language) =>
            DependencyProperty.UnsetValue;
    }

    /// <summary>
    /// Behind VisibleWhenFalse: the reverse of a true-means-visible mapping.
    /// </summary>
    private sealed class InvertedVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Only a boxed true collapses the element; false, null and any other value show it.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, string language) =>
            value is true ? Visibility.Collapsed : Visibility.Visible;

        /// <summary>
        /// Maps back the other way: Collapsed gives true, and any other Visibility gives false.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, string language) =>
            value is Visibility.Collapsed;
    }
}
