/*
 * Builds the contents of every screen panel and overlay of the main window. BuildScreens runs one
 * builder per screen area, and each builder composes its controls with small layout helpers. Those
 * helpers take string binding paths such as "Sell.Cart" or "History.CanEdit", and the window's
 * handlers are attached to the controls they serve. List rows come from callbacks that receive
 * each item, so a row's buttons can read its flags (CanEdit, IsOpen, CanDelete) when the row is
 * built. Some panels come from prebuilt views and are then reached into by position to set headers
 * and hook up lists. The dialog handlers build a ContentDialog, pass its parts to an Attach
 * method, and then show it.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Dashboard;
using Ixvinix.Application.Purchasing;
using Ixvinix.Application.Sales;
using Ixvinix.Domain.Pricing;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

/// <summary>
/// The screens' panels: each gets the controls its screen needs, bound to the window's view-model
/// properties, with the window's handlers on the controls they belong to.
/// </summary>
public sealed partial class MainWindow
{
    /// <summary>
    /// Each screen builder is called once, from here. Nothing passes from one builder to the next,
    /// so the order only decides which panel is filled first. BuildWelcome, BuildShift and
    /// BuildEditor are not in this list: they return their StackPanel to whoever calls them.
    /// </summary>
    private void BuildScreens()
    {
        // The Home screen's panel is filled first. Its controls are wired to Dashboard paths and
        // to the window's shift, account and upgrade handlers.
        BuildHome();
        BuildWakala();
        BuildSell();
        BuildCatalogue();
        BuildSales();
        BuildCatalogueDefinitions();
        BuildImport();
        BuildShopSetup();
        BuildInventory();
        BuildPurchasing();
        BuildReportsAndExpenses();
        BuildReturns();
        BuildTrashAndBackup();
        BuildShiftHistoryAndLoyalty();
        BuildNotifications();
        BuildStockScreens();
        BuildQuotationsDebtsTransfers();
        BuildSettings();
        BuildAccount();
    }

    // ----- Home ---------------------------------------------------------------

    private void BuildHome()
    {
        // The three period buttons share Dashboard.SetPeriodCommand and differ only in the string
        // parameter "Daily", "Weekly" or "Monthly". Each When pairs a card with a Dashboard flag
        // path (SeesProfit, ShowCashCard, ShowStartShiftCard, ShowDebts, ShowCreateAccount,
        // ShowUpgrade). The metric, action, product, stock and payment lists each build one
        // horizontal row per item from the item's own fields.
        Into(HomePanel,
            Shown("Dashboard.PeriodLabel"),
            Across(Do("Today", "Dashboard.SetPeriodCommand", "Daily"), Do("This week", "Dashboard.SetPeriodCommand", "Weekly"),
                Do("This month", "Dashboard.SetPeriodCommand", "Monthly")),
            Shown("Dashboard.EmptyMessage"),
            ListOf<MetricTile>("Dashboard.Metrics", tile => Across(Say(tile.Label), Say(tile.Value), Say(tile.Change))),
            When(Across(Say("Net profit"), Shown("Dashboard.NetProfit"), Shown("Dashboard.NetProfitChange"),
                Shown("Dashboard.NetMargin")), "Dashboard.SeesProfit"),
            When(Across(Say("Cash in hand"), Shown("Dashboard.CashInHand")), "Dashboard.ShowCashCard"),
            When(Act("Start shift", OnShiftButtonClick), "Dashboard.ShowStartShiftCard"),
            When(Stack(Across(Say("Customers owe"), Shown("Dashboard.Receivables"), Shown("Dashboard.ReceivablesDetail")),
                Across(Say("Owed to suppliers"), Shown("Dashboard.Payables"), Shown("Dashboard.PayablesDetail"))),
                "Dashboard.ShowDebts"),
            When(Act("Create an account", OnCreateAccountClick), "Dashboard.ShowCreateAccount"),
            When(Act("Upgrade", OnUpgradeClick), "Dashboard.ShowUpgrade"),
            ListOf<QuickAction>("Dashboard.Actions", action => Tagged(action.Label, OnQuickAction, action.Target)),
            Say("Top products"),
            ListOf<TopProduct>("Dashboard.TopProducts", product =>
                Across(Say(product.Name), Say(Format.Sold(product.QuantitySold)), Say(Format.Money(product.Revenue)))),
            Say("Running low"),
            ListOf<StockAlert>("Dashboard.LowStock", alert => Across(Say(alert.Name), Say(Format.Remaining(alert.Remaining)))),
            Say("Payments"),
            ListOf<PaymentBreakdown>("Dashboard.Payments", payment => Across(Say(payment.Method), Say(Format.Money(payment.Amount)))));
    }

    // ----- Wakala (agent banking) ----------------------------------------------

    private void BuildWakala()
    {
        // WakalaBalanceRow feeds two lists. Here it feeds the summary on the home panel, built as
        // float cards. Further down it feeds the open-shift list, which adds a count box beside
        // each balance.
        RowsOf<WakalaBalanceRow>(WakalaBalancesSummaryList, BuildWakalaFloatCard);
        // The opening rows are shown in WakalaNoShiftPanel together with the start button, so the
        // opening amounts are entered before a shift exists.
        RowsOf<WakalaOpeningRow>(WakalaOpeningsList, BuildWakalaOpeningRow);
        // The count of each wallet is typed beside its balance, for Close shift.
        RowsOf<WakalaBalanceRow>(WakalaBalancesList, row =>
        {
            // A new NumberBox is created for every row, so each wallet has its own count entry.
            var counted = new NumberBox { Header = "Counted" };
            // The binding is two-way on the row's CountAmount, so a typed count is written back
            // into that row object, where the close-shift handler can read it.
            counted.SetBinding(NumberBox.ValueProperty, TwoWay(nameof(WakalaBalanceRow.CountAmount)));
            // The cast to Grid throws InvalidCastException if BuildWakalaBalanceRow returns any
            // other element type. Spread is applied before the count box is put beside the row.
            return Across(Spread((Grid)BuildWakalaBalanceRow(row)), counted);
        });
        // Both Change and Delete take their visibility from the row's CanChange, which is read
        // once when the row is built. Change goes to a window handler, while Delete runs inline.
        RowsOf<WakalaMovementRow>(WakalaMovementsList, row => Across(Say(row.Title), Say(row.Detail), Say(row.Amount),
            new Button { Content = "Change", Visibility = ToVisibility(row.CanChange) }.Also(b => b.Click += OnWakalaEditMovementClick),
            Act("Delete", async (sender, _) =>
            {
                // The movement is taken from the button's DataContext rather than from the
                // captured row. When the DataContext is not a WakalaMovementRow, the click does
                // nothing.
                if (sender is FrameworkElement { DataContext: WakalaMovementRow movement }) await Wakala.DeleteAsync(movement);
            }).Also(b => b.Visibility = ToVisibility(row.CanChange))));

        // Money in and Money out appear both here and in WakalaOpenActions below, and the same two
        // handlers serve both places.
        Into(WakalaHomePanel, WakalaGreetingText, WakalaTodayText, WakalaShiftStatusText, WakalaShiftStartedText,
            Across(Say("Total now"), WakalaTotalNowText), WakalaBalancesSummaryList,
            Across(Act("Money in", OnWakalaMoneyInClick), Act("Money out", OnWakalaMoneyOutClick),
                Act("Open the shift", OnWakalaOpenShiftClick)));

        // The no-shift panel collects the employee name, the shift label and the opening amounts
        // before WakalaStartButton is pressed.
        Into(WakalaNoShiftPanel, WakalaNoShiftHint, WakalaEmployeeNameBox, WakalaShiftLabelBox, WakalaOpeningsList, WakalaStartButton);
        Into(WakalaOpenPanel, WakalaShiftTitleText, WakalaTotalsText, WakalaBalancesList, Say("Movements"), WakalaMovementsList);
        Into(WakalaOpenActions, Act("Money in", OnWakalaMoneyInClick), Act("Money out", OnWakalaMoneyOutClick),
            Act("Close shift", OnWakalaCloseShiftClick));
        Into(WakalaCountedPanel, WakalaShiftTitleHeader, WakalaCountedInfoBar, WakalaReconcileButton);
        // WakalaPanel stacks the status text and the three state panels (no shift, open, counted)
        // together with the open-shift actions, in that order.
        Into(WakalaPanel, WakalaStatusText, WakalaNoShiftPanel, WakalaOpenPanel, WakalaOpenActions, WakalaCountedPanel);

        // The suggested wallets are offered in a ComboBox whose items come from
        // Wakala.SuggestedWallets.
        var suggested = new ComboBox { Header = "Suggested wallets" };
        Fill(suggested, "Wakala.SuggestedWallets");
        // The handler is attached after Fill, so choosing a suggestion is what triggers
        // OnWakalaSuggestedWallet.
        suggested.SelectionChanged += OnWakalaSuggestedWallet;
        Into(WakalaWalletsPanel,
            ListOf<WakalaWalletRow>("Wakala.Wallets", wallet =>
            {
                // IsOn is set from wallet.Active inside the initializer, before Toggled is
                // subscribed on the next line. Because of that order, the starting state does not
                // raise OnWakalaWalletToggled; only a user's change does.
                var toggle = new ToggleSwitch { Header = wallet.Name, IsOn = wallet.Active };
                toggle.Toggled += OnWakalaWalletToggled;
                return toggle;
            }),
            Across(WakalaNewWalletNameBox, Act("Add wallet", OnWakalaAddWalletClick)), suggested);

        // The history and reports panels both use Wakala.Periods and Wakala.SelectedPeriod, so the
        // two screens follow one selected period.
        Into(WakalaHistoryPanel, Choice("Period", "Wakala.Periods", "Wakala.SelectedPeriod"), Shown("Wakala.HistoryTotals"),
            ListOf<WakalaShiftRow>("Wakala.History", CreateWakalaShiftRowView));

        // The three report lists (wallet moves, income by category, spending by category) share
        // the item type WakalaReportLine and the same row view.
        Into(WakalaReportsPanel, Choice("Period", "Wakala.Periods", "Wakala.SelectedPeriod"),
            Across(Say("Net"), Shown("Wakala.ReportNet"), Say("Shifts"), Shown("Wakala.ReportShifts"),
                Say("Operators"), Shown("Wakala.ReportOperators")),
            Across(Say("In"), Shown("Wakala.ReportIn"), Say("Out"), Shown("Wakala.ReportOut")),
            Say("Wallets"), ListOf<WakalaReportLine>("Wakala.WalletMoves", line => Spread(CreateWakalaReportLineView(line))),
            Say("Income"), ListOf<WakalaReportLine>("Wakala.IncomeByCategory", line => Spread(CreateWakalaReportLineView(line))),
            Say("Spending"), ListOf<WakalaReportLine>("Wakala.SpendingByCategory", line => Spread(CreateWakalaReportLineView(line))));
    }

    // ----- Sell -----------------------------------------------------------------

    private void BuildSell()
    {
        // The customer search box gets its suggestions from Sell.CustomerSuggestions. It shows
        // each CustomerRecord by its Name, and submitting a query goes to
        // OnCustomerQuerySubmitted.
        var customerQuery = CreateSellCustomerQueryBox();
        customerQuery.Header = "Customer";
        Fill(customerQuery, "Sell.CustomerSuggestions");
        customerQuery.DisplayMemberPath = nameof(CustomerRecord.Name);
        customerQuery.QuerySubmitted += OnCustomerQuerySubmitted;
        // This is a second way to pick a customer: the full Sell.Customers list, also shown by
        // Name.
        var customer = CreateSellCustomerBox();
        customer.Header = "Or choose";
        customer.DisplayMemberPath = nameof(CustomerRecord.Name);
        Fill(customer, "Sell.Customers");

        // The redeem box is placed further down, together with Sell.RedeemHint, inside the section
        // gated by Sell.CanRedeem.
        var redeem = CreateSellRedeemBox();
        redeem.Header = "Redeem points";
        var discount = CreateSellDiscountBox();
        discount.Header = "Discount";
        // The handler reads index 1 as a percentage and anything else as an amount. The box shows the
        // type the sale uses: from the start, and when a sale opened for editing brings its own.
        var discountType = new ComboBox { Header = "As", Items = { "Amount", "Percent" } };
        // The handler is subscribed before ShowDiscountType first runs. As a result, setting
        // SelectedIndex on the next lines raises SelectionChanged, and OnDiscountTypeChanged
        // receives the starting type as well.
        discountType.SelectionChanged += OnDiscountTypeChanged;
        // Percent maps to index 1, and every other DiscountType maps to index 0. For example, a
        // sale opened for editing with a percent discount puts the box on "Percent", and one with
        // an amount discount puts it on "Amount".
        void ShowDiscountType() => discountType.SelectedIndex = Sell.DiscountType == DiscountType.Percent ? 1 : 0;
        ShowDiscountType();
        // Only a change to DiscountType moves the box; other Sell property changes are ignored.
        // The lambda keeps discountType reachable for as long as Sell holds the subscription.
        Sell.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(SellViewModel.DiscountType)) ShowDiscountType(); };

        var method = CreateSellPaymentMethodBox();
        method.Header = "Paid with";
        // The payment method box uses CreatePaymentMethodTemplate for its items. The debts screen
        // uses the same template for its "Paid with" choice.
        method.ItemTemplate = CreatePaymentMethodTemplate();
        Fill(method, "Sell.PaymentMethods");
        var tendered = CreateSellTenderedBox();
        tendered.Header = "Tendered";

        // The "Complete sale" text is only the starting content: the next line binds Content to
        // Sell.CompleteLabel.
        var complete = Act("Complete sale", OnCompleteSaleClick);
        Bind(complete, ContentControl.ContentProperty, "Sell.CompleteLabel");

        // The single-payment controls and the "Split the payment" button sit under Unless on
        // Sell.IsSplit, while the split-parts stack sits under When on the same path. In each cart
        // row, the Tagged buttons carry that row's SellLine, and the Amount button appears only
        // when the line IsMeasured.
        Into(SellPanel,
            When(Shown("Sell.EditingText"), "Sell.IsEditing"),
            SellSearchBox,
            ListOf<ProductSummary>("Sell.SearchResults", _ => CreateProductSummaryRow(), OnSellResultClicked),
            ListOf<SellLine>("Sell.Cart", line => Across(ItemText(nameof(SellLine.Name)), ItemText(nameof(SellLine.QuantityText)),
                ItemText(nameof(SellLine.PriceCaption)), ItemText(nameof(SellLine.LineTotal)),
                Tagged("\u2212", OnDecrementLine, line), Tagged("+", OnIncrementLine, line),
                Tagged("Amount", OnEditLineAmount, line).Also(b => b.Visibility = ToVisibility(line.IsMeasured)),
                Tagged("Remove", OnRemoveLine, line))),
            Across(customerQuery, customer, Do("Walk-in", "Sell.UseWalkInCommand")),
            Shown("Sell.CustomerText"),
            When(Stack(redeem, Shown("Sell.RedeemHint")), "Sell.CanRedeem"),
            Across(discount, discountType),
            ListOf<SellTaxChoice>("Sell.Taxes", _ => CreateTaxChoiceItem()),
            Unless(Across(method, tendered), "Sell.IsSplit"),
            Unless(Do("Split the payment", "Sell.StartSplitCommand"), "Sell.IsSplit"),
            When(Stack(
                ListOf<SplitTenderLine>("Sell.SplitLines", line => Across(CreateSplitTenderLine(line), Act("Remove", OnRemoveSplitPart))),
                Across(Do("Add a part", "Sell.AddSplitPartCommand"), Do("One payment", "Sell.EndSplitCommand")),
                Shown("Sell.SplitRemainingText")), "Sell.IsSplit"),
            Across(Say("Subtotal"), Shown("Sell.Subtotal"), Say("Discount"), Shown("Sell.DiscountAmount"),
                Say("Tax"), Shown("Sell.TaxAmount")),
            Across(Say("Total"), Shown("Sell.GrandTotal"), Say("Due"), Shown("Sell.AmountDue"), Say("Change"), Shown("Sell.ChangeDue")),
            Shown("Sell.DebtNotice"),
            Shown("Sell.ErrorMessage"),
            Across(complete, Do("Clear", "Sell.ClearSaleCommand")));
    }

    // ----- Catalogue ------------------------------------------------------------

    /// <summary>A product tile whose menu asks about the product.</summary>
    private Border ProductTile(ProductSummary product)
    {
        // The tile comes from CreateProductTile. Only its context menu is adjusted here.
        var tile = CreateProductTile(product);
        // The list pattern [MenuFlyoutItem ask, ..] matches only when the menu has at least one
        // item and the first one is a MenuFlyoutItem. If it doesn't match, the tile is returned
        // unchanged, with no ask handler.
        if (tile.ContextFlyout is MenuFlyout { Items: [MenuFlyoutItem ask, ..] })
        {
            ask.Text = "Ask about this product";
            // A fresh handler is attached to each tile's own menu item, so every call to
            // ProductTile wires exactly its own tile.
            ask.Click += OnAskAboutProductClick;
        }
        return tile;
    }

    /// <summary>
    /// Builds the product catalogue panel: filter buttons, stock figures, category cards and the
    /// product list.
    /// </summary>
    private void BuildCatalogue()
    {
        // The stock-filter buttons pass the enum member names ("All", "InStock", "LowStock",
        // "OutOfStock") as string command parameters, so renaming a StockStatus member changes the
        // parameter sent.
        Into(CataloguePanel,
            Across(Act("New product", OnNewProduct), Act("Import products", OnOpenImport)),
            SearchBox,
            Across(Do("All", "Catalogue.ToggleStockFilterCommand", nameof(StockStatus.All)),
                Do("In stock", "Catalogue.ToggleStockFilterCommand", nameof(StockStatus.InStock)),
                Do("Low stock", "Catalogue.ToggleStockFilterCommand", nameof(StockStatus.LowStock)),
                Do("Out of stock", "Catalogue.ToggleStockFilterCommand", nameof(StockStatus.OutOfStock)),
                Do("Clear filters", "Catalogue.ClearFiltersCommand")),
            Across(Say("Products"), Shown("Catalogue.TotalProductCount"), Say("In stock"), Shown("Catalogue.InStockCount"),
                Say("Low"), Shown("Catalogue.LowStockCount"), Say("Out"), Shown("Catalogue.OutOfStockCount"),
                Say("Value"), Shown("Catalogue.InventoryValue")),
            ListOf<CategoryChoice>("Catalogue.Categories", choice => CreateCategoryCard(choice).Also(card =>
            {
                // Spread is applied only when the card's Content is a Grid. Every card gets the
                // click handler either way.
                if (card.Content is Grid grid) Spread(grid);
                card.Click += OnCategoryCardClick;
            })),
            ProductList,
            Shown("Catalogue.StatusMessage"));
    }

    // ----- Sales history --------------------------------------------------------

    private void BuildSales()
    {
        // Each receipt line is formatted through the Format helpers for quantity and money, and
        // each payment row through the money and day-and-time helpers.
        RowsOf<SaleHistoryItem>(HistoryReceiptLinesList, item =>
            Across(Say(item.ProductName), Say(Format.Quantity(item.Quantity)), Say(Format.Money(item.Price))));
        RowsOf<SaleHistoryPayment>(HistoryPaymentsList, payment =>
            Across(Say(payment.MethodName), Say(Format.Money(payment.Amount)), Say(Format.DayAndTime(payment.PaidAt))));
        Into(HistoryDiscountRow, Say("Discount"), HistoryDiscountText);
        // The orientation is set after the children are added; each of the three summary rows lays
        // its label and value side by side.
        HistoryDiscountRow.Orientation = Orientation.Horizontal;
        Into(HistoryTaxRow, HistoryTaxLabelText, HistoryTaxText);
        HistoryTaxRow.Orientation = Orientation.Horizontal;
        Into(HistoryBalanceRow, Say("Still due"), HistoryDueText);
        HistoryBalanceRow.Orientation = Orientation.Horizontal;
        // Reprint, Receipt and Ask are always enabled. Edit, Cancel sale, Move to another day and
        // Delete each take their enabled state from their own History.Can path.
        Into(HistoryReceiptPanel,
            Shown("History.ReceiptReference"), Shown("History.ReceiptIssuedAt"), Shown("History.ReceiptCustomer"),
            HistoryCancelledBadge, Shown("History.CancelNote"),
            HistoryReceiptLinesList,
            Across(Say("Subtotal"), Shown("History.ReceiptSubtotal")), HistoryDiscountRow, HistoryTaxRow,
            Across(Say("Total"), HistoryTotalText),
            HistoryPaymentsList,
            Across(Say("Paid"), HistoryPaidText), HistoryBalanceRow,
            HistoryLockedText,
            Across(Act("Reprint", OnReprintSaleClick), Act("Receipt", OnSaleReceiptPdfClick),
                Enabled(Act("Edit", OnEditSaleClick), "History.CanEdit"),
                Enabled(Act("Cancel sale", OnCancelSaleClick), "History.CanCancel"),
                Enabled(Act("Move to another day", OnMoveSaleDateClick), "History.CanMoveDate"),
                Enabled(Act("Delete", OnDeleteSaleClick), "History.CanDelete"),
                Act("Ask about it", OnAskAboutSaleClick)));

        // The period and status buttons pass enum member names as string parameters, while the
        // sort buttons pass the literal strings "Date", "Amount" and "Customer". The receipt panel
        // sits at the bottom of the sales panel.
        Into(SalesPanel,
            Across(Do("Today", "History.SetPeriodCommand", nameof(SalePeriod.Today)),
                Do("Yesterday", "History.SetPeriodCommand", nameof(SalePeriod.Yesterday)),
                Do("This week", "History.SetPeriodCommand", nameof(SalePeriod.ThisWeek)),
                Do("This month", "History.SetPeriodCommand", nameof(SalePeriod.ThisMonth)),
                Do("All time", "History.SetPeriodCommand", nameof(SalePeriod.All))),
            Across(Do("All", "History.SetStatusCommand", nameof(SaleStatusFilter.All)),
                Do("Completed", "History.SetStatusCommand", nameof(SaleStatusFilter.Completed)),
                Do("Cancelled", "History.SetStatusCommand", nameof(SaleStatusFilter.Cancelled))),
            Across(Follow(_historySearchBox, "Search", "History.SearchTerm"),
                Follow(_historyTenderBox, "Paid with", "History.Tenders", "History.SelectedTender")),
            Across(Say("Sort by"), Do("Date", "History.ToggleSortCommand", "Date"), Do("Amount", "History.ToggleSortCommand", "Amount"),
                Do("Customer", "History.ToggleSortCommand", "Customer")),
            Across(Shown("History.PeriodLabel"), Shown("History.TotalCountText"), Shown("History.TotalAmountText"),
                Shown("History.ChangeText"), Shown("History.AverageText")),
            SalesList,
            Shown("History.StatusMessage"),
            HistoryReceiptPanel);
    }

    /// <summary>Cancels the shown sale, asking what becomes of the goods, why, and any fee.</summary>
    private async void OnCancelSaleClick(object sender, RoutedEventArgs e)
    {
        // The first choice, putting the goods back on the shelf, is selected from the start.
        var resalable = new RadioButtons { Header = "The goods", Items = { "Go back on the shelf", "Cannot be sold again" }, SelectedIndex = 0 };
        var reason = new TextBox { Header = "Reason" };
        var fee = new TextBox { Header = "Cancellation fee" };
        var error = new TextBlock { TextWrapping = TextWrapping.Wrap };
        // The default button is Close ("Keep it"), so pressing Enter leaves the sale as it is.
        var dialog = new ContentDialog
        {
            Title = "Cancel this sale?",
            Content = Stack(resalable, reason, fee, error),
            PrimaryButtonText = "Cancel sale",
            CloseButtonText = "Keep it",
            DefaultButton = ContentDialogButton.Close,
            XamlRoot = Content.XamlRoot,
        };
        // The dialog's controls are handed over before ShowAsync. This handler never reads the
        // dialog's result, so what happens on "Cancel sale" depends on how AttachCancelSale wires
        // the dialog.
        AttachCancelSale(dialog, fee, resalable, reason, error);
        await dialog.ShowAsync();
    }

    /// <summary>Moves the shown sale to another day.</summary>
    private async void OnMoveSaleDateClick(object sender, RoutedEventArgs e)
    {
        // The picker starts with no date, so nothing is preselected.
        var picker = new CalendarDatePicker { Header = "Day" };
        var error = new TextBlock { TextWrapping = TextWrapping.Wrap };
        // Unlike the cancel dialog, Primary ("Move") is the default here, so Enter confirms the
        // move.
        var dialog = new ContentDialog
        {
            Title = "Move this sale to another day?",
            Content = Stack(picker, error),
            PrimaryButtonText = "Move",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Primary,
            XamlRoot = Content.XamlRoot,
        };
        // As with cancelling, the picker and the error line are handed to AttachMoveDate before
        // the dialog opens, and the ShowAsync result is not read here.
        AttachMoveDate(dialog, picker, error);
        await dialog.ShowAsync();
    }

    // ----- Categories and units ---------------------------------------------------

    private void BuildCatalogueDefinitions()
    {
        // The category description box comes from a factory; its header is set here.
        var categoryDescription = CreateCategoryDescriptionBox();
        categoryDescription.Header = "Description";
        var categoryStatus = Shown("Categories.StatusMessage");
        // Naming the status line lets a lookup by element name, such as FindName in
        // RunBannerActionAsync, find it and bring it into view.
        categoryStatus.Name = "CategoryStatus";
        // The category form is under When on Categories.IsFormOpen. Rows have Edit and Delete
        // buttons, and clicking a row goes to OnCategoryRowClick.
        Into(CategoriesPanel,
            Across(Input("Search", "Categories.SearchTerm"), Do("New category", "Categories.BeginAddCommand")),
            Shown("Categories.CountText"),
            ListOf<CategoryRow>("Categories.Rows", row => Across(Say(row.Name), Say(row.DescriptionText), Say(row.ProductsText),
                Act("Edit", OnCategoryEditClick), Act("Delete", OnCategoryDeleteClick)), OnCategoryRowClick),
            When(Stack(Shown("Categories.FormTitle"), Input("Name", "Categories.FormName"), categoryDescription,
                Shown("Categories.FormError"),
                Across(Do("Save", "Categories.SaveCommand"), Do("Cancel", "Categories.CancelFormCommand"))), "Categories.IsFormOpen"),
            categoryStatus);

        var unitStatus = Shown("Units.StatusMessage");
        // This is the units counterpart of CategoryStatus, for lookups by element name.
        unitStatus.Name = "UnitStatus";
        // Unit rows are made from CreateUnitRow without reading the item. Wire attaches Edit and
        // Delete to that view by their labels.
        Into(UnitsPanel,
            Across(Follow(_unitSearchBox, "Search", "Units.SearchTerm"), Do("New unit", "Units.BeginAddCommand")),
            Shown("Units.CountText"),
            ListOf<object>("Units.Rows", _ => Wire(Spread(CreateUnitRow()), ("Edit", OnUnitEditClick), ("Delete", OnUnitDeleteClick)),
                OnUnitRowClick),
            When(Stack(Shown("Units.FormTitle"),
                When(Follow(_unitNameChoiceBox, "Name", "Units.NameChoices", "Units.NameChoice"), "Units.IsAdding"),
                When(Follow(_unitNameBox, "Name", "Units.FormName"), "Units.ShowsNameBox"),
                Follow(_unitSymbolBox, "Symbol", "Units.FormSymbol"),
                Follow(_unitTypeBox, "Measures", "Units.TypeChoices", "Units.FormType"),
                Follow(_unitSplitsSwitch, "Sold in parts", "Units.FormSplits"),
                Follow(_unitActiveSwitch, "In use", "Units.FormActive"),
                Shown("Units.FormError"),
                Across(Do("Save", "Units.SaveCommand"), Do("Cancel", "Units.CancelFormCommand"))), "Units.IsFormOpen"),
            unitStatus);
    }

    // ----- Product import ---------------------------------------------------------

    private void BuildImport()
    {
        // Both Value and Maximum are bound, so the bar fills as ProductImport.Progress approaches
        // ProductImport.ProgressMaximum.
        var progress = new ProgressBar();
        Bind(progress, RangeBase.ValueProperty, "ProductImport.Progress");
        Bind(progress, RangeBase.MaximumProperty, "ProductImport.ProgressMaximum");
        var import = Do("Import", "ProductImport.ImportCommand");
        // The Import button's words come from ProductImport.ImportButtonText instead of the fixed
        // "Import".
        Bind(import, ContentControl.ContentProperty, "ProductImport.ImportButtonText");
        var skippedOnly = new ToggleSwitch { Header = "Only the skipped rows" };
        // The binding is two-way, so flipping the switch writes ShowSkippedOnly back to the view
        // model.
        Bind(skippedOnly, ToggleSwitch.IsOnProperty, "ProductImport.ShowSkippedOnly", BindingMode.TwoWay);

        // The preview, with its rows, the skipped-only switch and the Import button, appears only
        // under ProductImport.HasPlan. The Import button is enabled by CanImport. Progress, result
        // and failures each have their own flag.
        Into(ImportPanel,
            When(Stack(Say(ProductImportViewModel.RequiredColumnsText), Say(ProductImportViewModel.OptionalColumnsText)),
                "ProductImport.ShowsIntro"),
            Across(Act("Choose a file", OnChooseProductFileClick), Act("Save the template", OnSaveProductTemplateClick)),
            Shown("ProductImport.FileName"),
            When(Shown("ProductImport.Error"), "ProductImport.HasError"),
            When(Stack(Shown("ProductImport.SummaryText"), Shown("ProductImport.NewCategoriesText"), skippedOnly,
                ListOf<ImportPreviewRow>("ProductImport.Rows", row => Across(Say(row.LineText), Say(row.Name), Say(row.CategoryText),
                    Say(row.PriceText), Say(row.StockText), Say(row.Detail))),
                Enabled(import, "ProductImport.CanImport")), "ProductImport.HasPlan"),
            When(Stack(progress, Shown("ProductImport.ProgressText")), "ProductImport.IsImporting"),
            When(Shown("ProductImport.ResultText"), "ProductImport.HasResult"),
            When(ListOf<string>("ProductImport.Failures", Say), "ProductImport.HasFailures"),
            Do("Start over", "ProductImport.StartOverCommand"));
    }

    private async void OnChooseProductFileClick(object sender, RoutedEventArgs e)
    {
        // The fully qualified Windows.Storage name is needed here, because inside this namespace
        // "Windows" would resolve to Ixvinix.Windows.
        var picker = new global::Windows.Storage.Pickers.FileOpenPicker();
        // In a WinUI 3 desktop app, a file picker must be tied to the window handle before use.
        // Without this call, PickSingleFileAsync fails.
        WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(this));
        // Only .xlsx, .xls and .csv files can be picked.
        foreach (var type in new[] { ".xlsx", ".xls", ".csv" }) picker.FileTypeFilter.Add(type);
        var file = await picker.PickSingleFileAsync();
        // The result is null when the user cancels, and then nothing is opened.
        // CancellationToken.None means the open cannot be cancelled from this handler.
        if (file is not null) await ProductImport.OpenAsync(file.Path, CancellationToken.None);
    }

    private async void OnSaveProductTemplateClick(object sender, RoutedEventArgs e)
    {
        // The suggested name has no extension; the extension comes from the single CSV file-type
        // choice.
        var picker = new global::Windows.Storage.Pickers.FileSavePicker { SuggestedFileName = "Ixvinix products" };
        WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(this));
        // As with the open picker above, the save picker must be initialized with the window
        // handle before it is shown.
        picker.FileTypeChoices.Add("CSV", [".csv"]);
        var file = await picker.PickSaveFileAsync();
        // The method returns when the user cancels the save picker.
        if (file is null) return;
        // WriteAllTextAsync creates the file or replaces its contents with the CSV template.
        await File.WriteAllTextAsync(file.Path, ProductImportFormat.TemplateCsv);
        // The view model hears of the saved path only after the write has finished. If the write
        // throws, TemplateSaved is not called.
        ProductImport.TemplateSaved(file.Path);
    }

    // ----- Customers, taxes, payment methods, suppliers ----------------------------

    private void BuildShopSetup()
    {
        // The customer screen has a search box, an import button, rows whose Edit and Delete
        // buttons appear only when the row IsEditable, and a form under Customers.IsFormOpen.
        Into(CustomersPanel,
            Across(Follow(_customerSearchBox, "Search", "Customers.SearchTerm"), Do("New customer", "Customers.BeginAddCommand"),
                Act("Import customers", OnImportCustomersClick)),
            Shown("Customers.CountText"),
            ListOf<CustomerRow>("Customers.Rows", row => Across(Say(row.Name), Say(row.PhoneText), Say(row.EmailText),
                Say(row.SalesText), Say(row.SpentText), Say(row.OwesText), Say(row.PointsText),
                Act("Edit", OnCustomerEditClick).Also(b => b.Visibility = ToVisibility(row.IsEditable)),
                Act("Delete", OnCustomerDeleteClick).Also(b => b.Visibility = ToVisibility(row.IsEditable))), OnCustomerRowClick),
            When(Stack(Shown("Customers.FormTitle"),
                Follow(_customerNameBox, "Name", "Customers.FormName"), Follow(_customerPhoneBox, "Phone", "Customers.FormPhone"),
                Follow(_customerEmailBox, "Email", "Customers.FormEmail"), Follow(_customerAddressBox, "Address", "Customers.FormAddress"),
                Shown("Customers.FormError"),
                Across(Do("Save", "Customers.SaveCommand"), Do("Cancel", "Customers.CancelFormCommand"))), "Customers.IsFormOpen"),
            Shown("Customers.StatusMessage"));

        // The middle button's words are the row's ToggleText, read when the row is built, and
        // OnTaxToggleClick handles it.
        Into(TaxesPanel,
            Do("New tax", "Taxes.BeginAddCommand"),
            ListOf<TaxRow>("Taxes.Rows", row => Across(Say(row.Name), Say(row.RateText), Say(row.StateText),
                Act("Edit", OnTaxEditClick), Act(row.ToggleText, OnTaxToggleClick), Act("Delete", OnTaxDeleteClick)), OnTaxRowClick),
            When(Stack(Shown("Taxes.FormTitle"), Follow(_taxNameBox, "Name", "Taxes.FormName"),
                Follow(_taxRateBox, "Rate (%)", "Taxes.FormRate"), Follow(_taxActiveSwitch, "Offered", "Taxes.FormActive"),
                Shown("Taxes.FormError"),
                Across(Do("Save", "Taxes.SaveCommand"), Do("Cancel", "Taxes.CancelFormCommand"))), "Taxes.IsFormOpen"),
            Shown("Taxes.StatusMessage"));

        Into(PaymentMethodsPanel,
            Do("New payment method", "PaymentMethods.BeginAddCommand"),
            ListOf<PaymentMethodRow>("PaymentMethods.Rows", row =>
            {
                // Inside returns the TextBlocks of the row view in the order it finds them.
                var view = Spread(CreatePaymentMethodRow());
                var texts = Inside<TextBlock>(view).ToList();
                // The three texts are set by position: name, detail, then state. If
                // CreatePaymentMethodRow yields fewer than three TextBlocks, the indexing throws
                // ArgumentOutOfRangeException.
                texts[0].Text = row.Name;
                texts[1].Text = row.Detail;
                texts[2].Text = row.StateText;
                // Wire matches buttons to handlers by label. The toggle's label is row.ToggleText,
                // so it follows each row's current state.
                return Wire(view, ("Edit", OnPaymentMethodEditClick), (row.ToggleText, OnPaymentMethodToggleClick),
                    ("Delete", OnPaymentMethodDeleteClick));
            }, OnPaymentMethodRowClick),
            When(Stack(Shown("PaymentMethods.FormTitle"), Follow(_paymentMethodNameBox, "Name", "PaymentMethods.FormName"),
                Follow(_paymentMethodActiveSwitch, "Offered", "PaymentMethods.FormActive"), Shown("PaymentMethods.FormError"),
                Across(Do("Save", "PaymentMethods.SaveCommand"), Do("Cancel", "PaymentMethods.CancelFormCommand"))),
                "PaymentMethods.IsFormOpen"),
            Shown("PaymentMethods.StatusMessage"));

        // The supplier screen mirrors the customer screen: search, import, rows whose Edit and
        // Delete follow IsEditable, and the form under Suppliers.IsFormOpen.
        Into(SuppliersPanel,
            Across(Follow(_supplierSearchBox, "Search", "Suppliers.SearchTerm"), Do("New supplier", "Suppliers.BeginAddCommand"),
                Act("Import suppliers", OnImportSuppliersClick)),
            Shown("Suppliers.CountText"),
            ListOf<SupplierRow>("Suppliers.Rows", row => Across(Say(row.Name), Say(row.PhoneText), Say(row.EmailText),
                Say(row.PurchasesText), Say(row.BoughtText), Say(row.OwedText),
                Act("Edit", OnSupplierEditClick).Also(b => b.Visibility = ToVisibility(row.IsEditable)),
                Act("Delete", OnSupplierDeleteClick).Also(b => b.Visibility = ToVisibility(row.IsEditable))), OnSupplierRowClick),
            When(Stack(Shown("Suppliers.FormTitle"),
                Follow(_supplierNameBox, "Name", "Suppliers.FormName"), Follow(_supplierPhoneBox, "Phone", "Suppliers.FormPhone"),
                Follow(_supplierEmailBox, "Email", "Suppliers.FormEmail"), Follow(_supplierAddressBox, "Address", "Suppliers.FormAddress"),
                Shown("Suppliers.FormError"),
                Across(Do("Save", "Suppliers.SaveCommand"), Do("Cancel", "Suppliers.CancelFormCommand"))), "Suppliers.IsFormOpen"),
            Shown("Suppliers.StatusMessage"));
    }

    // ----- Inventory --------------------------------------------------------------

    private void BuildInventory()
    {
        // Each product row adds Count and Movements buttons. The recount form sits under
        // Inventory.IsRecountOpen, and "Every product" and "Load more" each appear under their own
        // flag.
        Into(InventoryPanel,
            Follow(_inventorySearchBox, "Search", "Inventory.SearchTerm"),
            Across(Do("All", "Inventory.ToggleStockFilterCommand", nameof(StockStatus.All)),
                Do("In stock", "Inventory.ToggleStockFilterCommand", nameof(StockStatus.InStock)),
                Do("Low stock", "Inventory.ToggleStockFilterCommand", nameof(StockStatus.LowStock)),
                Do("Out of stock", "Inventory.ToggleStockFilterCommand", nameof(StockStatus.OutOfStock))),
            Across(Say("In stock"), Shown("Inventory.InStockCount"), Say("Low"), Shown("Inventory.LowStockCount"),
                Say("Out"), Shown("Inventory.OutOfStockCount"), Say("Value"), Shown("Inventory.InventoryValue")),
            Shown("Inventory.CountText"),
            ListOf<ProductSummary>("Inventory.Products", _ => Across(CreateProductSummaryRow(), Act("Count", OnRecountClick),
                Act("Movements", OnProductHistoryClick)), OnInventoryRowClick),
            When(Stack(Shown("Inventory.RecountTitle"), Shown("Inventory.RecountCurrent"), Shown("Inventory.RecountHint"),
                Follow(_inventoryCountedBox, "Counted", "Inventory.CountedText"), Shown("Inventory.RecountError"),
                Across(Do("Save", "Inventory.SaveRecountCommand"), Do("Cancel", "Inventory.CancelRecountCommand"))),
                "Inventory.IsRecountOpen"),
            Shown("Inventory.HistoryTitle"),
            ListOf<AdjustmentRow>("Inventory.Adjustments", row => Across(Say(row.When), Say(row.ProductName), Say(row.TypeText),
                Say(row.ChangeText), Say(row.BeforeAfterText))),
            Shown("Inventory.HistoryStatus"),
            Across(When(Do("Every product", "Inventory.ShowAllHistoryCommand"), "Inventory.IsHistoryNarrowed"),
                When(Do("Load more", "Inventory.LoadMoreHistoryCommand"), "Inventory.HasMoreHistory")),
            Shown("Inventory.StatusMessage"));
    }

    // ----- Purchases and purchase returns -----------------------------------------

    private void BuildPurchasing()
    {
        // The purchase save button's words are bound to Purchases.SaveText, replacing "Record
        // delivery".
        var save = Act("Record delivery", OnSavePurchaseClick);
        Bind(save, ContentControl.ContentProperty, "Purchases.SaveText");
        // The list and the form are gated by separate paths, IsListShown and IsFormOpen. Some
        // filters take fixed lists from PurchasesViewModel and others take string paths. Each
        // line's quantity and cost boxes bind to the line's own properties.
        Into(PurchasesPanel,
            When(Stack(
                Across(Follow(_purchaseListSearchBox, "Search", "Purchases.ListSearch"),
                    Follow(_purchaseListPeriodBox, "Period", PurchasesViewModel.Periods, "Purchases.ListPeriod"),
                    Follow(_purchaseListPaidBox, "Paid", PurchasesViewModel.PaidChoices, "Purchases.ListPaid"),
                    Follow(_purchaseListMethodBox, "Method", "Purchases.MethodChoices", "Purchases.ListMethod"),
                    Follow(_purchaseListSortBox, "Sort", PurchasesViewModel.SortChoices, "Purchases.ListSort")),
                Across(Shown("Purchases.SummaryLabel"), Shown("Purchases.SummaryTotal"), Shown("Purchases.SummaryChange"),
                    Shown("Purchases.SummaryOwed"), Shown("Purchases.SummaryAverage")),
                Across(Shown("Purchases.CountText"), Do("New purchase", "Purchases.BeginPurchaseCommand")),
                ListOf<PurchaseRow>("Purchases.Rows", row => Across(Wire(CreatePurchaseRowView(row), ("Edit", OnEditPurchaseClick)),
                    Act("Ask about it", OnAskAboutClick))),
                When(Do("Load more", "Purchases.LoadMoreCommand"), "Purchases.HasMore")), "Purchases.IsListShown"),
            When(Stack(
                Shown("Purchases.FormTitle"),
                Follow(_purchaseSupplierBox, "Supplier", "Purchases.Suppliers", "Purchases.SelectedSupplier", nameof(SupplierRecord.Name)),
                Follow(_purchaseSearchBox, "Add a product", "Purchases.SearchTerm"),
                ListOf<ProductSummary>("Purchases.SearchResults", _ => CreateProductSummaryRow(), OnPurchaseResultClick),
                ListOf<PurchaseLineEditor>("Purchases.Lines", line => Stack(
                    Across(Say(line.Name), Say(line.StockText), Say(line.SellsAtText), Say(line.WholesaleAtText)),
                    Across(ItemInput("Quantity", "QuantityText"), ItemInput("Unit cost", "UnitCostText"),
                        ItemInput("Selling price", nameof(PurchaseLineEditor.RetailPriceText)),
                        ItemInput("Wholesale price", nameof(PurchaseLineEditor.WholesalePriceText)),
                        ItemText(nameof(PurchaseLineEditor.LineCostText)),
                        Act("\u2212", OnDecrementPurchaseLine), Act("+", OnIncrementPurchaseLine), Act("Remove", OnRemovePurchaseLine)))),
                ListOf<SellTaxChoice>("Purchases.Taxes", _ => CreateTaxChoiceItem()),
                Follow(_purchasePaymentMethodBox, "Paid with", "Purchases.PaymentMethods", "Purchases.SelectedPaymentMethod",
                    nameof(PaymentMethodOption.Name)),
                Follow(_purchasePaidBox, "Paid", "Purchases.PaidText"),
                Across(Say("Subtotal"), Shown("Purchases.Subtotal"), Say("Tax"), Shown("Purchases.TaxAmount"),
                    Say("Total"), Shown("Purchases.TotalAmount"), Say("Owed"), Shown("Purchases.AmountOwed")),
                Shown("Purchases.OwedNotice"), Shown("Purchases.FormError"),
                Across(save, Do("Cancel", "Purchases.CancelPurchaseCommand"))), "Purchases.IsFormOpen"),
            Shown("Purchases.StatusMessage"));

        // This mirrors the purchase save button: the words come from PurchaseReturns.SaveText.
        var saveReturn = Act("Record return", OnSavePurchaseReturnClick);
        Bind(saveReturn, ContentControl.ContentProperty, "PurchaseReturns.SaveText");
        // Edit and Cancel return take their visibility from each row's CanEdit and CanCancel. The
        // free-text reason box appears only under PurchaseReturns.IsOtherReason.
        Into(PurchaseReturnsPanel,
            When(Stack(
                Across(Input("Search", "PurchaseReturns.ListSearch"),
                    Choice("Period", ReturnsFilters.Periods, "PurchaseReturns.ListPeriod"),
                    Choice("Status", ReturnsFilters.StatusChoices, "PurchaseReturns.ListStatus"),
                    Choice("Sort", ReturnsFilters.SortChoices, "PurchaseReturns.ListSort")),
                Across(Shown("PurchaseReturns.SummaryLabel"), Shown("PurchaseReturns.SummaryTotal"), Shown("PurchaseReturns.SummaryChange")),
                Across(Shown("PurchaseReturns.CountText"), Do("Send goods back", "PurchaseReturns.BeginReturnCommand")),
                ListOf<PurchaseReturnRow>("PurchaseReturns.Rows", row => Across(Say(row.DateText), Say(row.Who), Say(row.AgainstText),
                    Say(row.ItemsText), Say(row.Refund), Say(row.StatusText),
                    Act("Edit", OnEditPurchaseReturnClick).Also(b => b.Visibility = ToVisibility(row.CanEdit)),
                    Act("Cancel return", OnCancelPurchaseReturn).Also(b => b.Visibility = ToVisibility(row.CanCancel))),
                    OnPurchaseReturnRowClick)), "PurchaseReturns.IsListShown"),
            When(Stack(
                Shown("PurchaseReturns.FormTitle"),
                Choice("Supplier", "PurchaseReturns.Suppliers", "PurchaseReturns.SelectedSupplier", nameof(SupplierRecord.Name)),
                Choice("Purchase", "PurchaseReturns.Purchases", "PurchaseReturns.SelectedPurchase"),
                Shown("PurchaseReturns.PurchaseHint"),
                Input("Add a product", "PurchaseReturns.SearchTerm"),
                ListOf<ProductSummary>("PurchaseReturns.SearchResults", _ => CreateProductSummaryRow(), OnPurchaseReturnResultClick),
                ListOf<PurchaseReturnLineEditor>("PurchaseReturns.Lines", line => Across(Say(line.Name), Say(line.StockText),
                    ItemInput("Quantity", nameof(PurchaseReturnLineEditor.QuantityText)),
                    ItemInput("Unit cost", nameof(PurchaseReturnLineEditor.UnitCostText)),
                    ItemText(nameof(PurchaseReturnLineEditor.RefundText)),
                    Act("\u2212", OnDecrementPurchaseReturnLine), Act("+", OnIncrementPurchaseReturnLine),
                    Act("Remove", OnRemovePurchaseReturnLine))),
                Choice("Reason", "PurchaseReturns.Reasons", "PurchaseReturns.SelectedReason"),
                When(Input("Reason", "PurchaseReturns.OtherReasonText"), "PurchaseReturns.IsOtherReason"),
                Choice("Refunded by", "PurchaseReturns.PaymentMethods", "PurchaseReturns.SelectedPaymentMethod"),
                Input("Refund", "PurchaseReturns.RefundText"),
                Across(Say("Lines total"), Shown("PurchaseReturns.LinesTotal")),
                Shown("PurchaseReturns.FormError"),
                Across(saveReturn, Do("Cancel", "PurchaseReturns.CancelFormCommand"))), "PurchaseReturns.IsFormOpen"),
            Shown("PurchaseReturns.StatusMessage"));
    }

    // ----- Reports and expenses -----------------------------------------------------

    private void BuildReportsAndExpenses()
    {
        RowsOf<ReportGroup>(ReportGroupsList, group =>
        {
            // Each group gets its own GridView over group.Tiles. Item clicking is enabled so that
            // ItemClick fires.
            var tiles = new GridView { ItemsSource = group.Tiles, ItemTemplate = ReportTileTemplate, IsItemClickEnabled = true };
            tiles.ItemClick += OnReportTileClick;
            return Stack(Say(group.Name), tiles);
        });
        // A missing note becomes an empty string, so Say never receives null.
        RowsOf<StatementLine>(StatementList, line => Across(Say(line.Label), Say(line.Amount), Say(line.Note ?? string.Empty)));
        // The category, payment and expense-by-category lists share ShareRowTemplate, so a change
        // to it affects all three.
        CategoryShareList.ItemTemplate = ShareRowTemplate;
        PaymentShareList.ItemTemplate = ShareRowTemplate;
        ExpenseByCategoryList.ItemTemplate = ShareRowTemplate;
        RowsOf<ProductReportRow>(ProductReportList, CreateProductReportRowView);
        RowsOf<DeadStockRow>(DeadStockList, CreateDeadStockRowView);
        ReportHeadersList.ItemTemplate = TextItemTemplate;
        // The collection expression turns each cell into a Say element and passes all of them to
        // Across. For example, a row with cells "Milk", "12" and "3,000" gives three texts side by
        // side.
        RowsOf<ReportCells>(ReportRowsList, row => Across([.. row.Cells.Select(Say)]));
        ReportFiguresRepeater.ItemTemplate = ReportFigureTemplate;
        _reportsCustomFromPicker.Header = "From";
        _reportsCustomToPicker.Header = "To";
        // Both pickers share one handler, so changing either end of the custom range goes to
        // OnReportRangeChanged.
        _reportsCustomFromPicker.DateChanged += OnReportRangeChanged;
        _reportsCustomToPicker.DateChanged += OnReportRangeChanged;

        Into(SummaryFiguresPanel, Across(Say("Net revenue"), NetRevenueText), Across(Say("Net profit"), NetProfitText),
            Across(Say("Sales"), OrdersText), Across(Say("Average sale"), AverageSaleText));
        Into(SummaryPanel, SummaryFiguresPanel, StatementList);
        Into(PaymentsPanel, PaymentShareList);
        Into(ReportCategoriesPanel, CategoryShareList);
        Into(ProductsPanel, ProductReportList);
        Into(DeadStockPanel, DeadStockList);
        Into(ValuationPanel, ValuationDetailText, Across(Say("At selling price"), ValuationAtRetailText),
            Across(Say("At cost"), ValuationAtCostText));
        Into(EngineReportPanel, ReportTitleText, ReportPlanNoteText, ReportFiguresRepeater, ReportMessageText,
            ReportHeadersList, ReportRowsList);
        // The report gallery shows under Reports.IsGallery, and the open report's panels, from the
        // back button down to the engine report, show under Reports.IsOpen.
        Into(ReportsPanel,
            Across(ReportPeriodTodayButton, ReportPeriodYesterdayButton, ReportPeriodWeekButton, ReportPeriodMonthButton,
                ReportPeriodAllButton, ReportPeriodCustomButton),
            Across(ReportCustomFromPicker, ReportCustomToPicker),
            ReportRangeText,
            When(ReportGroupsList, "Reports.IsGallery"),
            When(Stack(ReportBackButton, ReportOpenTitleText, SummaryPanel, PaymentsPanel, ReportCategoriesPanel, ProductsPanel,
                DeadStockPanel, ValuationPanel, EngineReportPanel), "Reports.IsOpen"),
            ReportStatusText);

        _expenseNameBox.Header = "What was it";
        _expenseAmountBox.Header = "Amount";
        _expenseDatePicker.Header = "Date";
        _expenseCategoryBox.Header = "Category";
        // The category choice shows each ExpenseCategoryOption by its Label. The filter box below
        // does the same.
        _expenseCategoryBox.DisplayMemberPath = nameof(ExpenseCategoryOption.Label);
        _expenseNewCategoryBox.Header = "Or a new category";
        _expensePaymentMethodBox.Header = "Paid with";
        _expenseNotesBox.Header = "Notes";
        _expenseFilterCategoryBox.Header = "Category";
        _expenseFilterCategoryBox.DisplayMemberPath = nameof(ExpenseCategoryOption.Label);
        _expenseSearchBox.Header = "Search";
        _expenseMinAmountBox.Header = "From amount";
        _expenseMaxAmountBox.Header = "To amount";
        _expenseSortBox.Header = "Sort";
        Into(ExpenseFormPanel, ExpenseFormTitleText, ExpenseFormNameBox, ExpenseFormAmountBox, ExpenseFormDatePicker,
            ExpenseFormCategoryBox, ExpenseFormNewCategoryBox, ExpenseFormPaymentMethodBox, ExpenseFormNotesBox,
            ExpenseFormErrorText, Across(Act("Save", OnSaveExpenseClick), ExpenseFormCancelButton));
        // Edit follows each row's CanEdit, and Delete follows CanDelete, a separate flag. Clicking
        // the row goes to OnExpenseRowClick.
        RowsOf<ExpenseRow>(ExpenseRowsList, row => Across(Say(row.DateText), Say(row.Name), Say(row.Amount), Say(row.CategoryText),
            Say(row.MethodText), Say(row.NotesText),
            Act("Edit", OnExpenseEditClick).Also(b => b.Visibility = ToVisibility(row.CanEdit)),
            Act("Delete", OnExpenseDeleteClick).Also(b => b.Visibility = ToVisibility(row.CanDelete)),
            Act("Ask about it", OnAskAboutClick)), OnExpenseRowClick);
        Into(ExpensesPanel,
            Across(ExpensePeriodTodayButton, ExpensePeriodWeekButton, ExpensePeriodMonthButton, ExpensePeriodLastMonthButton,
                ExpensePeriodAllButton),
            Across(ExpenseSearchBox, ExpenseFilterCategoryBox, ExpenseMinAmountBox, ExpenseMaxAmountBox, ExpenseSortBox),
            Across(Say("Total"), Shown("Expenses.TotalText"), Shown("Expenses.CountText"), Shown("Expenses.ChangeText"),
                Shown("Expenses.AverageText"), Shown("Expenses.LargestText")),
            Across(ExpenseAddButton, Act("Import expenses", OnImportExpensesClick)),
            ExpenseFormPanel,
            ExpenseRowsList,
            Say("By category"),
            ExpenseByCategoryList,
            ExpenseStatusText);

        var expenseCategories = ListOf<ExpenseCategoryRow>("ExpenseCategories.Rows", _ => Across(CreateExpenseCategoryRow(),
            Act("Delete", async (sender, _) =>
            {
                // The category to delete is read from the button's DataContext. A click on a
                // button with any other DataContext does nothing.
                if (sender is FrameworkElement { DataContext: ExpenseCategoryRow row }) await ExpenseCategories.DeleteAsync(row);
            })));
        // Choosing a category opens it in the form below.
        expenseCategories.SelectionMode = ListViewSelectionMode.Single;
        // The two-way binding writes the chosen row into ExpenseCategories.Selected. The single
        // selection mode set just above allows only one row to be chosen.
        Bind(expenseCategories, Selector.SelectedItemProperty, "ExpenseCategories.Selected", BindingMode.TwoWay);
        Into(ExpenseCategoriesPanel,
            Across(Shown("ExpenseCategories.CountText"), Do("New category", "ExpenseCategories.NewCommand")),
            expenseCategories,
            Shown("ExpenseCategories.FormTitle"),
            Input("Name", "ExpenseCategories.Name"), Input("Description", "ExpenseCategories.Description"),
            Shown("ExpenseCategories.FormError"),
            SaveButton("ExpenseCategories.SaveCommand", "ExpenseCategories.SaveText"),
            Shown("ExpenseCategories.StatusMessage"));
    }

    /// <summary>A save button whose words follow the form (add or save changes).</summary>
    private Button SaveButton(string commandPath, string labelPath)
    {
        // The fixed "Save" is only the starting content, because the next line binds Content to
        // labelPath.
        var button = Do("Save", commandPath);
        Bind(button, ContentControl.ContentProperty, labelPath);
        return button;
    }

    // ----- Returns --------------------------------------------------------------------

    private void BuildReturns()
    {
        // Both the list stack (When) and the form stack (Unless) use Returns.IsListShown, so
        // exactly one of the two is shown at a time.
        Into(ReturnsPanel,
            When(Stack(
                Across(Input("Search", "Returns.ListSearch"),
                    Choice("Period", ReturnsFilters.Periods, "Returns.ListPeriod"),
                    Choice("Status", ReturnsFilters.StatusChoices, "Returns.ListStatus"),
                    Choice("Sort", ReturnsFilters.SortChoices, "Returns.ListSort")),
                Across(Shown("Returns.SummaryLabel"), Shown("Returns.SummaryTotal"), Shown("Returns.SummaryChange")),
                Across(Shown("Returns.CountText"), Do("New return", "Returns.BeginReturnCommand")),
                ListOf<ReturnRow>("Returns.Rows", row => Across(Say(row.When), Say(row.Who), Say(row.ItemsText), Say(row.Refund),
                    Say(row.MethodText), Say(row.StatusText),
                    Act("Cancel return", OnCancelReturn).Also(b => b.Visibility = ToVisibility(row.CanCancel))), OnSaleReturnRowClick),
                When(Do("Load more", "Returns.LoadMoreCommand"), "Returns.HasMore")), "Returns.IsListShown"),
            Unless(Stack(
                Input("Add a product", "Returns.SearchTerm"),
                ListOf<ProductSummary>("Returns.SearchResults", _ => CreateProductSummaryRow(), OnReturnResultClick),
                ListOf<ReturnLineEditor>("Returns.Lines", line => Across(Say(line.Name), Say(line.SellsAtText),
                    ItemInput("Quantity", nameof(ReturnLineEditor.QuantityText)),
                    ItemInput("Refund each", nameof(ReturnLineEditor.UnitRefundText)),
                    ItemText(nameof(ReturnLineEditor.RefundText)),
                    Act("\u2212", OnDecrementReturnLine), Act("+", OnIncrementReturnLine), Act("Remove", OnRemoveReturnLine))),
                Follow(_returnCustomerBox, "Customer", "Returns.Customers", "Returns.SelectedCustomer", nameof(CustomerRecord.Name)),
                Follow(_returnReasonBox, "Reason", "Returns.Reasons", "Returns.SelectedReason"),
                When(Input("Reason", "Returns.OtherReasonText"), "Returns.IsOtherReason"),
                Choice("Refunded by", "Returns.PaymentMethods", "Returns.SelectedPaymentMethod"),
                Input("Refund", "Returns.RefundText"),
                Across(Say("Lines total"), Shown("Returns.LinesTotal")),
                Shown("Returns.FormError"),
                Across(Act("Record return", OnSaveReturnClick), Do("Cancel", "Returns.CancelFormCommand"))), "Returns.IsListShown"),
            Shown("Returns.StatusMessage"));
    }

    // ----- Trash and backup -------------------------------------------------------------

    private void BuildTrashAndBackup()
    {
        // Each trash row is wired with a Restore button that goes to OnRestoreTrashClick.
        Into(TrashPanel,
            Across(Choice("Show", "Trash.Types", "Trash.SelectedType"), Do("Refresh", "Trash.LoadCommand")),
            Shown("Trash.Hint"),
            ListOf<TrashRow>("Trash.Rows", row => Wire(Spread(CreateTrashRowView(row)), ("Restore", OnRestoreTrashClick))),
            Shown("Trash.StatusMessage"));

        var problemsOnly = new ToggleSwitch { Header = "Only runs with problems" };
        // The binding is two-way, so the switch writes Backup.ProblemsOnly back.
        Bind(problemsOnly, ToggleSwitch.IsOnProperty, "Backup.ProblemsOnly", BindingMode.TwoWay);
        // Each sync run shows its Problems text only when the run HasProblems, read when the row
        // is built.
        Into(BackupPanel,
            Across(Say("Waiting to sync"), Shown("Backup.PendingText")),
            Across(Say("Last received"), Shown("Backup.LastPulledText"), Say("Last sent"), Shown("Backup.LastPushedText")),
            ListOf<PendingRow>("Backup.Pending", row => Spread(CreatePendingRowView(row))),
            Choice("Sync every", BackupViewModel.Intervals, "Backup.SelectedInterval"),
            Across(Act("Sync now", OnBackupSyncNowClick), Act("Restore from the server", OnRestoreFromServerClick)),
            Across(Act("Save a backup", OnSaveBackupClick), Act("Restore a backup", OnRestoreBackupClick),
                Act("Send to support", OnSendToSupportClick)),
            Say("Sync history"), problemsOnly,
            ListOf<SyncRunRow>("Backup.History", run => Stack(Across(Say(run.When), Say(run.Title)), Say(run.Detail),
                Say(run.Problems).Also(t => t.Visibility = ToVisibility(run.HasProblems)))),
            Do("Clear the history", "Backup.ClearHistoryCommand"),
            Shown("Backup.StatusMessage"));
    }

    // ----- Shift history and loyalty ---------------------------------------------------------

    private void BuildShiftHistoryAndLoyalty()
    {
        // Every shift row gets an "End shift" button. The same OnEndOthersShiftClick also serves
        // the other open shifts in BuildShift.
        RowsOf<ShiftHistoryRow>(ShiftHistoryList, _ => Across(CreateShiftHistoryRow(), Act("End shift", OnEndOthersShiftClick)));
        Into(ShiftHistoryPanel,
            Do("Refresh", "ShiftHistory.LoadCommand"),
            ShiftHistoryList,
            When(Stack(
                ListOf<ShiftFigure>("ShiftHistory.Figures", _ => CreateShiftFigureRow()),
                Across(Shown("ShiftHistory.CountText"), Shown("ShiftHistory.VarianceText")),
                ListOf<ShiftEntryRow>("ShiftHistory.Entries", _ => CreateShiftEntryRow()),
                When(Act("Close this shift", OnCloseOthersShiftClick), "ShiftHistory.CanCloseSelected")), "ShiftHistory.HasSelection"),
            ShiftHistoryStatusText);
        // Single selection is set after the rows are configured. The detail stack above appears
        // under ShiftHistory.HasSelection.
        ShiftHistoryList.SelectionMode = ListViewSelectionMode.Single;

        RowsOf<LoyaltyMemberRow>(LoyaltyMembersList, _ => CreateLoyaltyMemberRow());
        // Single selection is set here as well, so one loyalty member is chosen at a time for the
        // detail panel.
        LoyaltyMembersList.SelectionMode = ListViewSelectionMode.Single;
        RowsOf<LoyaltyEntryRow>(LoyaltyHistoryList, entry => Spread(CreateLoyaltyEntryView(entry)));
        Into(LoyaltyDetailPanel, LoyaltySummaryText, LoyaltyHistoryList, LoyaltyKindBox, LoyaltyPointsBox, LoyaltyNoteBox,
            LoyaltyFormErrorText, LoyaltyApplyButton);
        Into(LoyaltyPanel, LoyaltySearchBox, LoyaltyMembersList, LoyaltyDetailPanel, LoyaltyStatusText);
    }

    // ----- Notifications ------------------------------------------------------------------------

    private void BuildNotifications()
    {
        // Each notification view gets its own click handler.
        RowsOf<NotificationRow>(NotificationsList, row => CreateNotificationView(row).Also(b => b.Click += OnNotificationClick));
        RowsOf<MemberChoice>(NotificationTeamList, CreateMemberChoiceView);
        // "Everyone" is selected in the initializer, before SelectionChanged is subscribed, so the
        // starting choice does not call OnMessageAudienceChanged.
        var audience = new RadioButtons { Header = "Send to", Items = { "Everyone", "Chosen people" }, SelectedIndex = 0 };
        audience.SelectionChanged += OnMessageAudienceChanged;
        Into(NotificationsPeoplePanel, NotificationTeamList);
        Into(NotificationAttachmentPanel, NotificationAttachedText, NotificationRemoveAttachmentButton);
        Into(NotificationsPanel,
            Across(NotificationsRefreshButton, NotificationsMarkAllReadButton,
                Act("Clear", async (_, _) => await Notifications.ClearAsync()), NotificationsBusyRing),
            NotificationsList,
            NotificationsLoadMoreButton,
            NotificationsStatusText,
            Say("New message"),
            audience, NotificationsPeoplePanel, NotificationTitleBox, NotificationBodyBox,
            NotificationAttachmentPanel,
            Act("Attach a record", (_, _) => AttachRecord()),
            NotificationErrorText,
            NotificationSendButton);
    }

    // ----- Stock counts, reorder, stock adjustments, barcode labels ------------------------------

    private void BuildStockScreens()
    {
        // Everything below reaches into this view by position: its ListViews in order are the
        // counts, the count lines and the product search results. Reordering the view's controls
        // changes which list gets which row builder.
        var counts = BuildStockCountsView();
        var countLists = Inside<ListView>(counts).ToList();
        RowsOf<CountRow>(countLists[0], row => Across(
            Wire(CreateEntryRowItem(), ("Continue", OnContinueCountClick)),
            Say(row.Reference), Say(row.StartedText),
            Act("Apply", OnApplyCountClick).Also(b => b.Visibility = ToVisibility(row.IsDraft)),
            Act("Cancel", OnCancelCountClick).Also(b => b.Visibility = ToVisibility(row.IsDraft)),
            Act("Delete", OnDeleteCountClick).Also(b => b.Visibility = ToVisibility(row.CanDelete))));
        RowsOf<CountLineEditor>(countLists[1], line =>
        {
            // Each line gets its own reason box over the shared CountLineEditor.Reasons. Its
            // selection binds two-way to the line's ReasonLabel.
            var reason = new ComboBox { Header = "Reason", ItemsSource = CountLineEditor.Reasons };
            reason.SetBinding(Selector.SelectedItemProperty, TwoWay(nameof(CountLineEditor.ReasonLabel)));
            return Across(Say(line.Name), Say(line.ExpectedText), ItemInput("Counted", nameof(CountLineEditor.CountedText)), reason,
                ItemText(nameof(CountLineEditor.VarianceText)), Act("Remove", OnRemoveCountLine));
        });
        RowsOf<ProductSummary>(countLists[2], _ => CreateProductSummaryRow(), OnCountResultClick);
        var countBoxes = Inside<TextBox>(counts).ToList();
        // Like the lists, the TextBoxes are identified by position: the first is the note and the
        // second is the product search.
        countBoxes[0].Header = "Note";
        countBoxes[1].Header = "Add a product";
        // These buttons are passed with null handlers, unlike the other Wire calls in this
        // document.
        Wire(counts, ("New count", null), ("Save draft", null), ("Cancel", null));
        // Save and apply sits with the other form actions.
        ((Panel)countLists[1].Parent).Children.Add(Act("Save and apply", OnSaveAndApplyCountClick));
        Into(StockCountsPanel, counts);

        var reorder = BuildReorderView();
        // Only the first ListView in the reorder view gets row items.
        RowsOf<object>(Inside<ListView>(reorder).First(), _ => CreateReorderRowItem());
        Wire(reorder, ("Choose all", null), ("Choose none", null));
        Into(ReorderPanel, reorder, Act("Create a purchase", OnCreatePurchaseFromReorder));

        var adjustments = BuildStockAdjustmentsView();
        var adjustmentLists = Inside<ListView>(adjustments).ToList();
        RowsOf<object>(adjustmentLists[0], _ => CreateStockAdjustmentRowItem(), OnStockAdjustmentRowClick);
        RowsOf<object>(adjustmentLists[1], _ => CreateStockReasonRow());
        Inside<TextBox>(adjustments).First().Header = "Search";
        // The three ComboBoxes are, in order, period, reason and direction. The same positional
        // rule applies as for the lists.
        var adjustmentChoices = Inside<ComboBox>(adjustments).ToList();
        adjustmentChoices[0].Header = "Period";
        adjustmentChoices[1].Header = "Reason";
        adjustmentChoices[2].Header = "Direction";
        Wire(adjustments, ("Every product", null));
        Into(StockAdjustmentsPanel, adjustments);

        var labels = BuildBarcodeLabelsView();
        var labelLists = Inside<ListView>(labels).ToList();
        // The first list holds the label lines, each with −, + and Remove buttons. The second
        // holds the product search results.
        RowsOf<LabelLine>(labelLists[0], _ => Across(CreateLabelLineRow(), Act("\u2212", OnDecrementLabelLine),
            Act("+", OnIncrementLabelLine), Act("Remove", OnRemoveLabelLine)));
        RowsOf<ProductSummary>(labelLists[1], _ => CreateProductSummaryRow(), OnLabelResultClick);
        var size = Inside<ComboBox>(labels).First();
        size.Header = "Label size";
        // The label-size box shows each LabelSize by its Name.
        size.DisplayMemberPath = nameof(LabelSize.Name);
        var shows = Inside<CheckBox>(labels).ToList();
        // The first CheckBox becomes the name switch and the second the price switch.
        shows[0].Content = "Show the name";
        shows[1].Content = "Show the price";
        Inside<TextBox>(labels).First().Header = "Add a product";
        Wire(labels, ("Clear", null));
        Into(BarcodeLabelsPanel, labels, Act("Print", OnPrintLabelsClick));
    }

    // ----- Quotations, debts, transfers -----------------------------------------------------------

    private void BuildQuotationsDebtsTransfers()
    {
        var validUntil = new CalendarDatePicker { Header = "Valid until" };
        // The date binds two-way to Quotations.ValidUntil, so a picked date is written back.
        Bind(validUntil, CalendarDatePicker.DateProperty, "Quotations.ValidUntil", BindingMode.TwoWay);
        // Each quote row decides per button: Edit, Mark declined and Ring up follow IsOpen, Mark
        // sent follows CanMarkSent, and Delete follows CanDelete.
        Into(QuotationsPanel,
            When(Stack(
                Across(Shown("Quotations.CountText"), Do("New quotation", "Quotations.BeginQuoteCommand")),
                ListOf<QuoteRow>("Quotations.Rows", row => Across(Say(row.Reference), Say(row.Who), Say(row.Total), Say(row.Status),
                    Say(row.Detail),
                    Act("Edit", OnEditQuoteClick).Also(b => b.Visibility = ToVisibility(row.IsOpen)),
                    Act("Mark sent", OnQuoteSentClick).Also(b => b.Visibility = ToVisibility(row.CanMarkSent)),
                    Act("Mark declined", OnQuoteDeclinedClick).Also(b => b.Visibility = ToVisibility(row.IsOpen)),
                    Act("Ring up", OnRingUpQuoteClick).Also(b => b.Visibility = ToVisibility(row.IsOpen)),
                    Act("Delete", OnDeleteQuoteClick).Also(b => b.Visibility = ToVisibility(row.CanDelete))))), "Quotations.IsListShown"),
            When(Stack(
                Shown("Quotations.FormTitle"),
                Choice("Customer", "Quotations.Customers", "Quotations.SelectedCustomer", nameof(CustomerRecord.Name)),
                Input("Add a product", "Quotations.SearchTerm"),
                ListOf<ProductSummary>("Quotations.SearchResults", _ => CreateProductSummaryRow(), OnQuoteResultClick),
                ListOf<QuoteLineEditor>("Quotations.Lines", line => Across(Say(line.Name), Say(line.ShelfText),
                    ItemInput("Quantity", nameof(QuoteLineEditor.QuantityText)),
                    ItemInput("Unit price", nameof(QuoteLineEditor.UnitPriceText)),
                    ItemText(nameof(QuoteLineEditor.LineTotalText)),
                    Act("\u2212", OnDecrementQuoteLine), Act("+", OnIncrementQuoteLine), Act("Remove", OnRemoveQuoteLine))),
                Input("Discount", "Quotations.DiscountText"), validUntil, Input("Note", "Quotations.Note"),
                Across(Say("Total"), Shown("Quotations.TotalText")),
                Shown("Quotations.FormError"),
                Across(Do("Save", "Quotations.SaveCommand"), Do("Cancel", "Quotations.CancelFormCommand"))), "Quotations.IsFormOpen"),
            Shown("Quotations.StatusMessage"));

        var debtors = new ListView { ItemTemplate = CreateDebtorRowTemplate() };
        Fill(debtors, "Debts.Debtors");
        // The chosen debtor is written to Debts.SelectedDebtor, and the detail stack below appears
        // under Debts.HasSelection.
        Bind(debtors, Selector.SelectedItemProperty, "Debts.SelectedDebtor",
            BindingMode.TwoWay);
        var unpaid = new ListView { ItemTemplate = CreateUnpaidSaleRowTemplate() };
        Fill(unpaid, "Debts.UnpaidSales");
        var payments = new ListView { ItemTemplate = CreateDebtPaymentRowTemplate() };
        Fill(payments, "Debts.Payments");
        var method = Choice("Paid with", "Debts.PaymentMethods", "Debts.SelectedPaymentMethod");
        // This uses the same payment method item template as the Sell screen.
        method.ItemTemplate = CreatePaymentMethodTemplate();
        var take = Act("Take payment", OnTakeDebtPaymentClick);
        // The payment button's words come from Debts.PaymentButton.
        Bind(take, ContentControl.ContentProperty, "Debts.PaymentButton");
        Into(DebtsPanel,
            Choice("Show", "Debts.Views", "Debts.SelectedView"),
            Across(Say("Total"), Shown("Debts.TotalText")),
            debtors,
            When(Stack(Shown("Debts.LinesTitle"), unpaid, Say("Payments"), payments,
                Shown("Debts.PaymentTitle"), Input("Amount", "Debts.AmountText"), method, Shown("Debts.PaymentError"), take,
                When(Act("Statement…", OnStatementClick), "Debts.IsCustomerView")),
                "Debts.HasSelection"),
            Shown("Debts.StatusMessage"));

        // The transfer list and the form are gated separately by IsListShown and IsFormOpen. The
        // destination is shown by SessionShopName.
        var transfers = new ListView { ItemTemplate = CreateTransferRowTemplate() };
        Fill(transfers, "Transfers.Rows");
        Into(TransfersPanel,
            When(Stack(Do("New transfer", "Transfers.BeginTransferCommand"), transfers), "Transfers.IsListShown"),
            When(Stack(
                Choice("To", "Transfers.Destinations", "Transfers.SelectedDestination", SessionShopName),
                Input("Add a product", "Transfers.SearchTerm"),
                ListOf<ProductSummary>("Transfers.SearchResults", _ => CreateProductSummaryRow(), OnTransferResultClick),
                ListOf<TransferLineEditor>("Transfers.Lines", line => Across(Say(line.Name), Say(line.StockText),
                    ItemInput("Quantity", nameof(TransferLineEditor.QuantityText)),
                    Act("\u2212", OnDecrementTransferLine), Act("+", OnIncrementTransferLine), Act("Remove", OnRemoveTransferLine))),
                Input("Note", "Transfers.Note"),
                Shown("Transfers.FormError"),
                Across(Act("Send", OnSendTransferClick), Do("Cancel", "Transfers.CancelFormCommand"))), "Transfers.IsFormOpen"),
            Shown("Transfers.StatusMessage"));
    }

    /// <summary>The display member of a shop in the session's list.</summary>
    private const string SessionShopName = nameof(Application.Auth.SessionShop.Name);

    // ----- Settings ----------------------------------------------------------------------------------

    private void BuildSettings()
    {
        var shortNumbers = new ToggleSwitch { Header = "Short numbers on the dashboard" };
        // Both switches on this screen bind two-way to their Settings paths.
        Bind(shortNumbers, ToggleSwitch.IsOnProperty, "Settings.ShortNumbers", BindingMode.TwoWay);
        var drawerWithReceipt = new ToggleSwitch { Header = "Open the drawer with each receipt" };
        Bind(drawerWithReceipt, ToggleSwitch.IsOnProperty, "Settings.OpenDrawerWithReceipt", BindingMode.TwoWay);
        // The printer, paper width and drawer choices are saved together by SavePrinterCommand.
        // Test print and open drawer each have their own command.
        Into(SettingsPanel,
            Choice("Language", "Settings.Languages", "Settings.SelectedLanguage"),
            Choice("Theme", "Settings.Themes", "Settings.SelectedTheme"),
            shortNumbers,
            Say("Receipt printer"),
            Choice("Printer", "Settings.Printers", "Settings.SelectedPrinter"),
            Shown("Settings.PrinterHint"),
            Across(Input("Network printer (address:port)", "Settings.NetworkAddress"),
                Do("Use it", "Settings.UseNetworkPrinterCommand")),
            Choice("Paper width", "Settings.PaperWidths", "Settings.SelectedPaperWidth"),
            Choice("Cash drawer", "Settings.DrawerPins", "Settings.SelectedDrawerPin"),
            drawerWithReceipt,
            Across(Do("Save", "Settings.SavePrinterCommand"), Do("Print a test", "Settings.TestPrintCommand"),
                Do("Open the drawer", "Settings.TestDrawerCommand")),
            Shown("Settings.PrinterStatus"),
            Say("Sync"), SettingsSyncMessageText,
            Say("Updates"), UpdatesCard, Act("What's new", OnWhatsNewClick),
            Across(Say("Database"), Shown("Settings.DatabasePath")),
            Across(Say("Version"), Shown("Settings.Version")));
    }

    // ----- Account, company, shops -------------------------------------------------------------------

    private void BuildAccount()
    {
        var members = ListOf<MemberRow>("Account.Members", member =>
        {
            var row = Spread(CreateMemberRowItem(member));
            // Changing the role box on a row goes to OnMemberRoleChanged. The first ComboBox
            // inside the row is taken to be the role box.
            Inside<ComboBox>(row).First().SelectionChanged += OnMemberRoleChanged;
            // The toggle button's label is member.ActivateLabel, read when the row is built.
            return Wire(row, (member.ActivateLabel, OnToggleMemberClick));
        });
        // The permissions choice uses the same Account.Members list as the people rows and writes
        // the choice to Account.SelectedPermissionMember.
        var permissionMember = Choice("Permissions of", "Account.Members", "Account.SelectedPermissionMember", nameof(MemberRow.Name));
        var permissions = ListOf<PermissionGroup>("Account.PermissionGroups", group =>
        {
            var view = CreatePermissionGroupItem(group);
            // Each group's inner item list gets a template loaded from XAML text: a CheckBox
            // showing Label, with IsChecked bound two-way, so ticking a box writes back to the
            // item.
            Inside<ItemsControl>(view).First().ItemTemplate =
                LoadRowTemplate("<CheckBox Content=\"{Binding Label}\" IsChecked=\"{Binding IsChecked, Mode=TwoWay}\"/>");
            return view;
        });
        var devices = ListOf<DeviceRow>("Devices.Rows", device => Wire(Spread(CreateDeviceRowItem(device)), ("Sign out", OnSignOutDeviceClick)));

        // Each section of the account panel (profile, subscription, devices, people, permissions)
        // has its own Account, Plans or Devices flag. The two-step turn-on and turn-off buttons
        // follow opposite flags.
        Into(AccountPanel,
            Across(Act("Refresh", OnRefreshAccountClick), Act("Sign out", OnSignOutClick)),
            Shown("Account.ServerMessage"),
            When(Stack(
                Input("Your name", "Account.ProfileName"), Do("Save the name", "Account.SaveNameCommand"),
                Across(Say("Email"), Shown("Account.Email"), Say("Phone"), Shown("Account.Phone"), Say("Role"), Shown("Account.Role")),
                Across(Say("Two-step verification"), Shown("Account.TwoFactor"),
                    When(Act("Turn on", OnTwoFactorOnClick), "Account.IsTwoFactorOff"),
                    When(Act("Turn off", OnTwoFactorOffClick), "Account.IsTwoFactorOn"),
                    When(Act("Recovery codes", OnRecoveryCodesClick), "Account.IsTwoFactorOn")),
                Act("Change password", OnChangePasswordClick)), "Account.HasProfile"),
            When(Stack(Say("Subscription"),
                ListOf<AccountLine>("Account.Subscription", line => Across(Say(line.Label), Say(line.Value))),
                ListOf<AccountLine>("Account.PlanFeatures", line => Across(Say(line.Label), Say(line.Value))),
                When(Stack(Shown("Plans.TrialText"), Do("Start the trial", "Plans.StartTrialCommand")), "Plans.HasTrial"),
                ListOf<PlanRow>("Plans.Plans", plan => Across(Say(plan.Name), Say(plan.Price), Say(plan.Offer), Say(plan.Limits),
                    Act("Choose", OnChoosePlanClick).Also(b => b.Visibility = ToVisibility(plan.CanChoose)))),
                When(ListOf<PaymentRow>("Plans.Payments", CreatePaymentRowItem), "Plans.HasPayments"),
                Shown("Plans.StatusMessage")), "Account.CanSeeSubscription"),
            When(Stack(Say("Devices"), devices,
                When(Act("Sign out all other devices", OnSignOutOtherDevicesClick), "Devices.HasOthers"),
                Shown("Devices.Message")), "Account.HasAccount"),
            When(Stack(Say("People"), members, When(Act("Add person", OnAddMemberClick), "Account.CanAddMembers")),
                "Account.CanSeeMembers"),
            When(Stack(permissionMember, permissions, Do("Save the permissions", "Account.SavePermissionsCommand")),
                "Account.CanSeePermissions"),
            Shown("Account.StatusMessage"));

        // Every company field is bound to an Account path, and Save is enabled only under
        // Account.CanEditCompany.
        Into(CompanyPanel,
            Input("Name", "Account.CompanyName"), Input("Phone", "Account.CompanyPhone"), Input("Email", "Account.CompanyEmail"),
            Input("Address", "Account.CompanyAddress"), Input("Tax number", "Account.CompanyTaxNumber"),
            Input("Receipt footer", "Account.CompanyReceiptFooter"),
            Enabled(Do("Save", "Account.SaveCompanyCommand"), "Account.CanEditCompany"),
            Shown("Account.StatusMessage"));

        var footer = Input("Receipt footer", "Shops.ReceiptFooter");
        // The footer box is enabled only under Shops.BrandingAllowed. It is placed in the shop
        // form below.
        Enabled(footer, "Shops.BrandingAllowed");
        Into(ShopsPanel,
            When(Stack(
                When(Do("New shop", "Shops.BeginAddCommand"), "Shops.CanAdd"),
                ListOf<ShopRow>("Shops.Rows", row => Across(Say(row.Name), Say(row.Line), Say(row.KindText),
                    Act("Edit", OnEditShopClick).Also(b => b.Visibility = ToVisibility(row.CanEdit)),
                    Act("Delete", OnDeleteShopClick).Also(b => b.Visibility = ToVisibility(row.CanDelete))))), "Shops.IsListShown"),
            When(Stack(Shown("Shops.FormTitle"), Input("Name", "Shops.Name"), Choice("Kind", ShopsViewModel.ShopTypes, "Shops.Type"),
                Input("Location", "Shops.Location"), Input("Phone", "Shops.PhoneNumber"), Input("Email", "Shops.Email"),
                Input("Tax number", "Shops.TaxNumber"), footer, Choice("Currency", ShopsViewModel.Currencies, "Shops.Currency"),
                Shown("Shops.FormError"),
                Across(Do("Save", "Shops.SaveCommand"), Do("Cancel", "Shops.CancelFormCommand"))), "Shops.IsFormOpen"),
            Shown("Shops.StatusMessage"));
    }

    /// <summary>Asks for the payment made for a plan and hands it in.</summary>
    private async void OnChoosePlanClick(object sender, RoutedEventArgs e)
    {
        // The plan is taken from the clicked button's DataContext. Any other sender ends the
        // handler before a dialog is made.
        if (sender is not FrameworkElement { DataContext: PlanRow plan }) return;
        var reference = new TextBox { Header = "Payment reference" };
        var phone = new TextBox { Header = "Phone the payment came from" };
        var notes = new TextBox { Header = "Notes", AcceptsReturn = true };
        var error = new TextBlock { TextWrapping = TextWrapping.Wrap };
        // The instructions read as bank · account name · account number, then the currency in
        // brackets. For example: "Bank · Shop Ltd · 123 (TZS)". With no Instructions, the line is
        // empty.
        var instructions = Plans.Instructions is { } pay
            ? $"{pay.BankName} · {pay.AccountName} · {pay.AccountNumber} ({pay.Currency})"
            : string.Empty;
        var dialog = new ContentDialog
        {
            Title = plan.Name,
            Content = Stack(Say(instructions), reference, phone, notes, error),
            PrimaryButtonText = "Send",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Primary,
            XamlRoot = Content.XamlRoot,
        };
        // The plan and the entry controls are handed over before the dialog opens. The ShowAsync
        // result is not read here.
        AttachPlanSubmit(dialog, plan, reference, phone, notes, error);
        await dialog.ShowAsync();
    }

    // ----- Overlays ----------------------------------------------------------------------------------

    /// <summary>The welcome flow: one step at a time, as ApplyWelcome and UpdateSigningInBindings show them.</summary>
    private StackPanel BuildWelcome()
    {
        // Each button sends the target WelcomeStep name as its parameter to Welcome.GoCommand.
        var signIn = new Button { Content = "Sign in", CommandParameter = nameof(WelcomeStep.SignIn) };
        Bind(signIn, ButtonBase.CommandProperty, "Welcome.GoCommand");
        var back = new Button { Content = "Back", CommandParameter = nameof(WelcomeStep.Choose) };
        Bind(back, ButtonBase.CommandProperty, "Welcome.GoCommand");
        // A separate Back button is needed because a XAML element can have only one parent. back
        // goes into the sign-in overlay and registerBack into the register step, and both go to
        // Choose.
        var registerBack = new Button { Content = "Back", CommandParameter = nameof(WelcomeStep.Choose) };
        Bind(registerBack, ButtonBase.CommandProperty, "Welcome.GoCommand");

        // Only headers are set on these fields; the panels below place the controls.
        _loginEmailBox.Header = "Email";
        _loginPasswordBox.Header = "Password";
        _loginTwoFactorBox.Header = "Code from the authenticator app";
        _welcomeCodeBox.Header = "Code";
        _welcomeOwnerNameBox.Header = "Your name";
        _welcomeEmailBox.Header = "Email";
        _welcomeOwnerPhoneBox.Header = "Phone";
        _welcomePasswordBox.Header = "Password";
        _welcomeConfirmPasswordBox.Header = "Password again";
        _welcomeShopNameBox.Header = "Shop name";
        _welcomeLocationBox.Header = "Location";
        _welcomePhoneBox.Header = "Phone";
        _welcomeShopTypeBox.Header = "Kind of shop";
        _welcomeCompanyNameBox.Header = "Business name";
        _welcomeBusinessTypeBox.Header = "Kind of business";
        _welcomeCurrencyBox.Header = "Currency";
        _welcomeCompanyAddressBox.Header = "Address";
        _welcomeCompanyPhoneBox.Header = "Phone";
        _welcomeCompanyEmailBox.Header = "Email";

        // The local business panel offers to open a business kept on this computer, through
        // OnWorkOffline.
        Into(LocalBusinessPanel, Say("A business is kept on this computer."), Act("Open it", OnWorkOffline));
        Into(chooseStep, Say("Welcome to Ixvinix"), signIn, CreateAccountButton, LocalBusinessGoButton, LocalBusinessPanel);
        // The sign-in overlay has "Back" to the choose step and "Keep working" beside it.
        Into(SigningInOverlay, Say("Sign in"), LoginEmailBox, LoginPasswordBox, TwoFactorCodeBox, SignInButton, LoginGoogleButton,
            LoginErrorText, LoginBusyIndicator, Across(back, Act("Keep working", OnKeepWorkingClick)));
        Into(businessStep, CompanyNameBox, WelcomeBusinessTypeCombo, WelcomeCurrencyCombo, CompanyAddressBox, CompanyPhoneBox,
            CompanyEmailBox, Across(CompanyBackButton, NextToShopButton));
        Into(shopStep, ShopNameBox, WelcomeShopTypeCombo, ShopLocationBox, ShopPhoneBox, Across(ShopBackButton, CreateBusinessButton));
        Into(registerStep, OwnerNameBox, RegisterEmailBox, OwnerPhoneBox, RegisterPasswordBox, ConfirmPasswordBox,
            Across(registerBack, RegisterButton), RegisterGoogleDivider, RegisterGoogleButton, RegisterErrorText);
        Into(verifyStep, verifyInfo, VerificationCodeBox, Across(VerifyButton, ResendButton), verifyError);
        // busyRow holds an always-active ring; it is shown or hidden as a whole row.
        Into(busyRow, new ProgressRing { IsActive = true });
        // No step of the flow shows a licence page; its controls are made for UpdateLoginBindings
        // and UpdateWelcomeBindings, and stay out of the tree.
        return Stack(chooseStep, SigningInOverlay, businessStep, shopStep, registerStep, verifyStep, busyRow);
    }

    /// <summary>The till's shift: start it with a float, or count it out and close it.</summary>
    private StackPanel BuildShift() => Stack(
        Shown("Shift.StatusText"),
        When(Stack(
            Across(Say("Opening float"), Shown("Shift.OpeningFloatDisplay"), Say("Cash sales"), Shown("Shift.CashSalesDisplay")),
            Across(Say("Cash expenses"), Shown("Shift.CashExpensesDisplay"), Say("Expected"), Shown("Shift.ExpectedCashDisplay")),
            Follow(_closingCashBox, "Cash counted", "Shift.ClosingCashText"), Follow(_closingNoteBox, "Note", "Shift.NoteText"),
            Do("Close the shift", "Shift.CloseCommand")), "Shift.IsOpen"),
        Unless(Stack(
            Follow(_openingFloatBox, "Opening float", "Shift.OpeningFloatText"), Follow(_openingNoteBox, "Note", "Shift.NoteText"),
            Do("Start the shift", "Shift.OpenCommand")), "Shift.IsOpen"),
        When(Stack(Say("Other open shifts"),
            ListOf<ShiftHistoryRow>("Shift.OtherOpenShifts", row => Across(Say(row.Staff), Say(row.When), Act("End it", OnEndOthersShiftClick)))),
            "Shift.HasOtherOpenShifts"),
        Shown("Shift.ErrorMessage"),
        Act("Close", OnCloseShiftOverlay));

    /// <summary>The product editor, as ApplyEditor fills it.</summary>
    private StackPanel BuildEditor()
    {
        // Headers are set on the editor's fields; the panels below arrange them.
        name.Header = "Name";
        description.Header = "Description";
        barcode.Header = "Barcode";
        productType.Header = "Stock";
        // ProductTypeIndex: 0 is a product whose stock is counted, 1 one whose stock is not.
        productType.Items.Add("Stock is counted");
        // The order of these two Add calls must not change, because ProductTypeIndex relies on
        // index 0 and index 1 as described above.
        productType.Items.Add("Stock is not counted");
        buyingPrice.Header = "Buying price";
        retailPrice.Header = "Selling price";
        wholesalePrice.Header = "Wholesale price";
        stock.Header = "In stock";
        reorderLevel.Header = "Reorder at";
        reorderQuantity.Header = "Reorder quantity";
        expiryDate.Header = "Expires";
        unitDropdown.Header = "Unit";
        // The unit choice shows each UnitChoice by its Label, and the category choice shows each
        // CategoryOption by its Label.
        unitDropdown.DisplayMemberPath = nameof(UnitChoice.Label);
        category.Header = "Category";
        category.DisplayMemberPath = nameof(CategoryOption.Label);
        newUnitName.Header = "Unit name";
        customUnitName.Header = "Name";
        newUnitSymbol.Header = "Symbol";
        newUnitType.Header = "Measures";
        newUnitSplits.Header = "Sold in parts";
        servicePortion.Header = "Portion";
        servicePortion.DisplayMemberPath = nameof(PortionChoice.Label);
        customPortionAmount.Header = "Amount";
        servicePrice.Header = "Price";
        // Each portion row has Edit and Remove buttons going to OnEditPortion and OnRemovePortion.
        RowsOf<PortionRow>(portionList, row => Across(Say(row.Word), Say(row.AmountText), Say(row.PriceText),
            Act("Edit", OnEditPortion), Act("Remove", OnRemovePortion)));

        // Buying, selling and wholesale prices are grouped in servicePricing so they can be shown
        // or hidden together.
        Into(servicePricing, buyingPrice, retailPrice, wholesalePrice);
        Into(nameOnlyPanel, newUnitName, customUnitName, newUnitSymbol, newUnitType, newUnitSplits, newUnitError,
            Across(cancelNamingUnitButton, saveNewUnitButton));
        Into(serviceOptions, portionsNote, portionList, servicePortion, customPortionAmount, servicePrice, addPortionButton, portionError);
        // The editor reads from top to bottom: identity, stock type, prices, stock levels, unit
        // with its naming panel, category, service portions, then the error line and the Save and
        // Cancel buttons.
        return Stack(title, name, description, barcode, productType, servicePricing,
            stock, stockHint, reorderLevel, reorderQuantity, expiryDate,
            Across(unitDropdown, createUnitButton), noUnitsHint, nameOnlyPanel,
            category, noCategoriesHint, serviceOptions, editorError,
            Across(Act("Save", OnSaveProduct), Act("Cancel", OnCancelProduct)));
    }
}

/// <summary>Lets a freshly made element be adjusted inside an expression.</summary>
internal static class ElementExtensions
{
    /// <summary>
    /// Runs adjust on the element and returns the same instance. This lets a control be built,
    /// given a handler or a visibility, and passed on in one expression, as in Act(...).Also(b
    /// =&gt; b.Visibility = ...). A null adjust throws NullReferenceException.
    /// </summary>
    public static T Also<T>(this T element, Action<T> adjust)
    {
        adjust(element);
        return element;
    }
}
