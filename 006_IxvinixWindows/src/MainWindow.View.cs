using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Ixvinix.Windows;

/// <summary>
/// The window's view, built in code: the named elements the shell reaches by name and
/// <see cref="InitializeComponent"/>, which creates them and lays them into the window.
/// </summary>
public sealed partial class MainWindow
{
    private NavigationView MainNav = null!;
    private Grid AppTitleBar = null!;
    private TextBlock AppTitle = null!;
    private Grid LoginOverlay = null!;
    private Grid ShiftOverlay = null!;
    private Grid ProductEditorOverlay = null!;
    private TextBox SellSearchBox = null!;
    private TextBox SearchBox = null!;
    private TextBox EmailBox = null!;
    private PasswordBox PasswordBox = null!;
    private Button NavBackButton = null!;
    private Button NavForwardButton = null!;
    private ListView ProductList = null!;
    private ListView SalesList = null!;
    private UpdateCard UpdateCardP = null!;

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
    /// Creates the named elements and lays them into the window: the title bar, the sidebar with
    /// one panel per screen (all collapsed until ShowTab picks one) and the overlays above them.
    /// </summary>
    private void InitializeComponent()
    {
        AppTitle = new TextBlock();
        NavBackButton = new Button { Content = "\u2190", IsEnabled = false };
        NavForwardButton = new Button { Content = "\u2192", IsEnabled = false };
        AppTitleBar = new Grid();
        AppTitleBar.Children.Add(new StackPanel
        {
            Orientation = Orientation.Horizontal,
            Children = { NavBackButton, NavForwardButton, AppTitle }
        });

        SellSearchBox = new TextBox();
        SearchBox = new TextBox();
        EmailBox = new TextBox();
        PasswordBox = new PasswordBox();
        ProductList = new ListView();
        SalesList = new ListView();
        UpdateCardP = new UpdateCard(Updates, Toasts);

        var panels = new Grid();
        StackPanel Panel()
        {
            var panel = new StackPanel { Visibility = Visibility.Collapsed };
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

        MainNav = new NavigationView { Content = panels };
        LoginOverlay = new Grid { Visibility = Visibility.Collapsed };
        ShiftOverlay = new Grid { Visibility = Visibility.Collapsed };
        ProductEditorOverlay = new Grid { Visibility = Visibility.Collapsed };

        var root = new Grid();
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        root.RowDefinitions.Add(new RowDefinition());
        Grid.SetRow(MainNav, 1);
        foreach (var overlay in new[] { LoginOverlay, ShiftOverlay, ProductEditorOverlay })
            Grid.SetRowSpan(overlay, 2);
        root.Children.Add(AppTitleBar);
        root.Children.Add(MainNav);
        root.Children.Add(ProductEditorOverlay);
        root.Children.Add(ShiftOverlay);
        root.Children.Add(LoginOverlay);
        Content = root;
    }
}
