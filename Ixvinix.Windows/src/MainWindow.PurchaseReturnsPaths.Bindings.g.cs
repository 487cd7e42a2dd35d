namespace Ixvinix.Windows;

public sealed partial class MainWindow
{
    private partial class MainWindow_obj1_Bindings : global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
    {
    /// <summary>
    /// Reads HasLines only when both the window and its PurchaseReturns view model are present. A
    /// false return means the chain broke, and val is then only the type default.
    /// </summary>
    private bool TryGet_PurchaseReturns_HasLines(out bool val)
    {
        if (TryGet_PurchaseReturns(out global::Ixvinix.Windows.ViewModels.PurchaseReturnsViewModel obj) == true && obj is not null)
    {
        val = obj.HasLines;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// Same null chain as HasLines. A true return can still carry a null StatusMessage, because
    /// only the view model is checked, not the string.
    /// </summary>
    private bool TryGet_PurchaseReturns_StatusMessage(out string val)
    {
        if (TryGet_PurchaseReturns(out global::Ixvinix.Windows.ViewModels.PurchaseReturnsViewModel obj) == true && obj is not null)
    {
        val = obj.StatusMessage;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_StockCounts_HasLines(out bool val)
    {
        if (TryGet_StockCounts(out global::Ixvinix.Windows.ViewModels.StockCountsViewModel obj) == true && obj is not null)
    {
        val = obj.HasLines;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// Root step for every StockCounts read. It needs the window itself; a null StockCounts
    /// property still returns true, and the next step down catches that.
    /// </summary>
    private bool TryGet_StockCounts(out global::Ixvinix.Windows.ViewModels.StockCountsViewModel val)
    {
        if (TryGet_(out global::Ixvinix.Windows.MainWindow obj) == true && obj is not null)
    {
        val = obj.StockCounts;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_StockCounts_StatusMessage(out string val)
    {
        if (TryGet_StockCounts(out global::Ixvinix.Windows.ViewModels.StockCountsViewModel obj) == true && obj is not null)
    {
        val = obj.StatusMessage;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// Returns false when the window or its Reorder view model is missing, so callers can tell a
    /// broken path apart from an empty message.
    /// </summary>
    private bool TryGet_Reorder_StatusMessage(out string val)
    {
        if (TryGet_Reorder(out global::Ixvinix.Windows.ViewModels.ReorderViewModel obj) == true && obj is not null)
    {
        val = obj.StatusMessage;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// Root step for every Reorder read. A null Reorder property returns true here, and the caller
    /// rejects it with its own null check.
    /// </summary>
    private bool TryGet_Reorder(out global::Ixvinix.Windows.ViewModels.ReorderViewModel val)
    {
        if (TryGet_(out global::Ixvinix.Windows.MainWindow obj) == true && obj is not null)
    {
        val = obj.Reorder;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_StockAdjustments_StatusMessage(out string val)
    {
        if (TryGet_StockAdjustments(out global::Ixvinix.Windows.ViewModels.StockAdjustmentsViewModel obj) == true && obj is not null)
    {
        val = obj.StatusMessage;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// Root step for every StockAdjustments read. Same rule: true with a possibly null value, as
    /// long as the window is present.
    /// </summary>
    private bool TryGet_StockAdjustments(out global::Ixvinix.Windows.ViewModels.StockAdjustmentsViewModel val)
    {
        if (TryGet_(out global::Ixvinix.Windows.MainWindow obj) == true && obj is not null)
    {
        val = obj.StockAdjustments;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_BarcodeLabels_StatusMessage(out string val)
    {
        if (TryGet_BarcodeLabels(out global::Ixvinix.Windows.ViewModels.BarcodeLabelsViewModel obj) == true && obj is not null)
    {
        val = obj.StatusMessage;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// Root step for every BarcodeLabels read. It succeeds whenever the window exists, even if
    /// BarcodeLabels is null.
    /// </summary>
    private bool TryGet_BarcodeLabels(out global::Ixvinix.Windows.ViewModels.BarcodeLabelsViewModel val)
    {
        if (TryGet_(out global::Ixvinix.Windows.MainWindow obj) == true && obj is not null)
    {
        val = obj.BarcodeLabels;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_BarcodeLabels_HasLines(out bool val)
    {
        if (TryGet_BarcodeLabels(out global::Ixvinix.Windows.ViewModels.BarcodeLabelsViewModel obj) == true && obj is not null)
    {
        val = obj.HasLines;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_ProductImport_IsReading(out bool val)
    {
        if (TryGet_ProductImport(out global::Ixvinix.Windows.ViewModels.ProductImportViewModel obj) == true && obj is not null)
    {
        val = obj.IsReading;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// Root step for ProductImport reads. IsReading and IsImporting both pass through here, so both
    /// fail together when the view model is absent.
    /// </summary>
    private bool TryGet_ProductImport(out global::Ixvinix.Windows.ViewModels.ProductImportViewModel val)
    {
        if (TryGet_(out global::Ixvinix.Windows.MainWindow obj) == true && obj is not null)
    {
        val = obj.ProductImport;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_ProductImport_IsImporting(out bool val)
    {
        if (TryGet_ProductImport(out global::Ixvinix.Windows.ViewModels.ProductImportViewModel obj) == true && obj is not null)
    {
        val = obj.IsImporting;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// Yields the category count only when the collection itself exists. A null Categories returns
    /// false rather than a count of 0, so a caller can tell "no list" from "empty list".
    /// </summary>
    private bool TryGet_Catalogue_Categories_Count(out int val)
    {
        if (TryGet_Catalogue_Categories(out global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.CategoryChoice> obj) == true && obj is not null)
    {
        val = obj.Count;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// The collection is read from the Catalogue view model. A null Catalogue stops the chain here.
    /// </summary>
    private bool TryGet_Catalogue_Categories(out global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.CategoryChoice> val)
    {
        if (TryGet_Catalogue(out global::Ixvinix.Windows.ViewModels.CatalogueViewModel obj) == true && obj is not null)
    {
        val = obj.Categories;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_Catalogue(out global::Ixvinix.Windows.ViewModels.CatalogueViewModel val)
    {
        if (TryGet_(out global::Ixvinix.Windows.MainWindow obj) == true && obj is not null)
    {
        val = obj.Catalogue;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// Returns the enum value as held. The default written on failure is the enum's zero value, and
    /// callers must ignore it because the method returns false.
    /// </summary>
    private bool TryGet_Catalogue_SelectedStockFilter(out global::Ixvinix.Application.Catalog.StockStatus val)
    {
        if (TryGet_Catalogue(out global::Ixvinix.Windows.ViewModels.CatalogueViewModel obj) == true && obj is not null)
    {
        val = obj.SelectedStockFilter;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_Catalogue_SelectedCategoryUuid(out string val)
    {
        if (TryGet_Catalogue(out global::Ixvinix.Windows.ViewModels.CatalogueViewModel obj) == true && obj is not null)
    {
        val = obj.SelectedCategoryUuid;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// A count of taxes, or false when the Sell view model or its Taxes collection is null. An
    /// empty collection returns true with 0.
    /// </summary>
    private bool TryGet_Sell_Taxes_Count(out int val)
    {
        if (TryGet_Sell_Taxes(out global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.SellTaxChoice> obj) == true && obj is not null)
    {
        val = obj.Count;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_Sell_Taxes(out global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.SellTaxChoice> val)
    {
        if (TryGet_Sell(out global::Ixvinix.Windows.ViewModels.SellViewModel obj) == true && obj is not null)
    {
        val = obj.Taxes;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// Root step for every Sell read. All the money fields below (subtotal, tax, totals, change,
    /// redeem) depend on this one lookup.
    /// </summary>
    private bool TryGet_Sell(out global::Ixvinix.Windows.ViewModels.SellViewModel val)
    {
        if (TryGet_(out global::Ixvinix.Windows.MainWindow obj) == true && obj is not null)
    {
        val = obj.Sell;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// Decimal reads below carry no rounding or formatting. Any formatting happens where the value
    /// is shown.
    /// </summary>
    private bool TryGet_Sell_RedeemValue(out decimal val)
    {
        if (TryGet_Sell(out global::Ixvinix.Windows.ViewModels.SellViewModel obj) == true && obj is not null)
    {
        val = obj.RedeemValue;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_Sell_IsSplit(out bool val)
    {
        if (TryGet_Sell(out global::Ixvinix.Windows.ViewModels.SellViewModel obj) == true && obj is not null)
    {
        val = obj.IsSplit;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_Sell_DebtNotice(out string val)
    {
        if (TryGet_Sell(out global::Ixvinix.Windows.ViewModels.SellViewModel obj) == true && obj is not null)
    {
        val = obj.DebtNotice;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_Sell_ChangeDue(out decimal val)
    {
        if (TryGet_Sell(out global::Ixvinix.Windows.ViewModels.SellViewModel obj) == true && obj is not null)
    {
        val = obj.ChangeDue;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_Sell_PayableTotal(out decimal val)
    {
        if (TryGet_Sell(out global::Ixvinix.Windows.ViewModels.SellViewModel obj) == true && obj is not null)
    {
        val = obj.PayableTotal;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_Sell_GrandTotal(out decimal val)
    {
        if (TryGet_Sell(out global::Ixvinix.Windows.ViewModels.SellViewModel obj) == true && obj is not null)
    {
        val = obj.GrandTotal;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_Sell_TaxAmount(out decimal val)
    {
        if (TryGet_Sell(out global::Ixvinix.Windows.ViewModels.SellViewModel obj) == true && obj is not null)
    {
        val = obj.TaxAmount;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_Sell_DiscountType(out global::Ixvinix.Domain.Pricing.DiscountType val)
    {
        if (TryGet_Sell(out global::Ixvinix.Windows.ViewModels.SellViewModel obj) == true && obj is not null)
    {
        val = obj.DiscountType;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_Sell_Subtotal(out decimal val)
    {
        if (TryGet_Sell(out global::Ixvinix.Windows.ViewModels.SellViewModel obj) == true && obj is not null)
    {
        val = obj.Subtotal;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// The cart count is 0 for an empty cart and false for a missing cart. Those are two different
    /// outcomes for the caller.
    /// </summary>
    private bool TryGet_Sell_Cart_Count(out int val)
    {
        if (TryGet_Sell_Cart(out global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.SellLine> obj) == true && obj is not null)
    {
        val = obj.Count;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_Sell_Cart(out global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.SellLine> val)
    {
        if (TryGet_Sell(out global::Ixvinix.Windows.ViewModels.SellViewModel obj) == true && obj is not null)
    {
        val = obj.Cart;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// Period is read straight from the Dashboard view model. On failure the default period is
    /// written, and the caller must not use it.
    /// </summary>
    private bool TryGet_Dashboard_Period(out global::Ixvinix.Application.Dashboard.DashboardPeriod val)
    {
        if (TryGet_Dashboard(out global::Ixvinix.Windows.ViewModels.DashboardViewModel obj) == true && obj is not null)
    {
        val = obj.Period;
        return true;
    }
        val = default;
        return false;
    }
    private bool TryGet_Dashboard(out global::Ixvinix.Windows.ViewModels.DashboardViewModel val)
    {
        if (TryGet_(out global::Ixvinix.Windows.MainWindow obj) == true && obj is not null)
    {
        val = obj.Dashboard;
        return true;
    }
        val = default;
        return false;
    }
    /// <summary>
    /// Several elements share one visibility, derived from whether the shift is open. If the shift
    /// state can't be read, the method returns and every element keeps its last visibility rather
    /// than being reset.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_135597957(int phase)
    {
        if (TryGet_Shift_IsOpen(out bool val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenFalse(val);
                // Targets update only when the phase includes bit 0, 30 or 31. Any other phase
                // leaves all six elements untouched, even though the value was computed.
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // All six elements get the same Visibility value. Splitting one off needs its
                    // own method, or it will keep following the shift state.
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj11, specific);
                global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj438, specific);
                global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj608, specific);
                global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj652, specific);
                global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1223, specific);
                global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1481, specific);
                }
    }
    /// <summary>
    /// Shows the element according to whether the welcome info message has text, as judged by
    /// WhenText. An unreadable path leaves the element as it was.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_WhenText_978183686(int phase)
    {
        if (TryGet_Welcome_InfoMessage(out string val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenText(val);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj85, specific);
                }
    }
    /// <summary>
    /// Same rule for the welcome error message, on a separate element from the info message, so
    /// both can be shown at once.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_WhenText_2369095406(int phase)
    {
        if (TryGet_Welcome_ErrorMessage(out string val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenText(val);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj86, specific);
                }
    }
    /// <summary>
    /// One login error value drives two elements, so both always show or hide together.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_WhenText_635830715(int phase)
    {
        if (TryGet_Login_ErrorMessage(out string val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenText(val);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj110, specific);
                global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj129, specific);
                }
    }
    /// <summary>
    /// Visibility is driven by HasLocalBusiness through WhenFalse. A failed read leaves the element
    /// as it stands.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_4072315434(int phase)
    {
        if (TryGet_Welcome_HasLocalBusiness(out bool val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenFalse(val);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj126, specific);
                }
    }
    /// <summary>
    /// Visibility is driven by HasSelection through WhenFalse. While the history view model is
    /// missing, the element keeps its previous state.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_1762657107(int phase)
    {
        if (TryGet_History_HasSelection(out bool val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenFalse(val);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj182, specific);
                }
    }
    /// <summary>
    /// Visible according to the locked text, as judged by WhenText.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_WhenText_1624767522(int phase)
    {
        if (TryGet_History_LockedText(out string val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenText(val);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj185, specific);
                }
    }
    /// <summary>
    /// p_0 is the header label and p_1 is the sort key it stands for. Both are passed with the
    /// current SortBy, so the header text changes when the sort column changes. Here the label and
    /// key differ: "When" against "Date".
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_SortHeader_202974322(int phase)
    {
        global::System.String p_0 = "When";
    global::System.String p_1 = "Date";
        if (TryGet_History_SortBy(out global::Ixvinix.Application.Sales.SaleSortBy val) == false)
        {
            return;
        }
            global::System.String specific = global::Ixvinix.Windows.Format.SortHeader(p_0, val, p_1);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj230, specific, default);
                }
    }
    /// <summary>
    /// Label and key are both "Customer". Changing one without the other changes either the shown
    /// text or which sort the header matches.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_SortHeader_4111436542(int phase)
    {
        global::System.String p_0 = "Customer";
    global::System.String p_1 = "Customer";
        if (TryGet_History_SortBy(out global::Ixvinix.Application.Sales.SaleSortBy val) == false)
        {
            return;
        }
            global::System.String specific = global::Ixvinix.Windows.Format.SortHeader(p_0, val, p_1);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj231, specific, default);
                }
    }
    /// <summary>
    /// The label "Total" goes with the key "Amount", the same split as the date column.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_SortHeader_2283823696(int phase)
    {
        global::System.String p_0 = "Total";
    global::System.String p_1 = "Amount";
        if (TryGet_History_SortBy(out global::Ixvinix.Application.Sales.SaleSortBy val) == false)
        {
            return;
        }
            global::System.String specific = global::Ixvinix.Windows.Format.SortHeader(p_0, val, p_1);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj232, specific, default);
                }
    }
    /// <summary>
    /// Each status filter button gets its own method that differs only in the literal. This one
    /// passes "Cancelled" with the current status filter.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_WhenStatusActive_2532389840(int phase)
    {
        global::System.String p_0 = "Cancelled";
        if (TryGet_History_Status(out global::Ixvinix.Application.Sales.SaleStatusFilter val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenStatusActive(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj238, specific);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_WhenStatusActive_3300716570(int phase)
    {
        global::System.String p_0 = "Completed";
        if (TryGet_History_Status(out global::Ixvinix.Application.Sales.SaleStatusFilter val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenStatusActive(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj239, specific);
                }
    }
    /// <summary>
    /// The "All" literal here belongs to the status filter. It is unrelated to the "All" passed for
    /// the period and stock filters below.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_WhenStatusActive_2376088756(int phase)
    {
        global::System.String p_0 = "All";
        if (TryGet_History_Status(out global::Ixvinix.Application.Sales.SaleStatusFilter val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenStatusActive(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj240, specific);
                }
    }
    /// <summary>
    /// One method per period button, seven in all, each sending a different period name along with
    /// the current period. Renaming a period means changing its literal here too.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_WhenPeriodActive_2969918621(int phase)
    {
        global::System.String p_0 = "All";
        if (TryGet_History_Period(out global::Ixvinix.Application.Sales.SalePeriod val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenPeriodActive(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj248, specific);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_WhenPeriodActive_3169444944(int phase)
    {
        global::System.String p_0 = "LastMonth";
        if (TryGet_History_Period(out global::Ixvinix.Application.Sales.SalePeriod val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenPeriodActive(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj249, specific);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_WhenPeriodActive_2026727396(int phase)
    {
        global::System.String p_0 = "ThisMonth";
        if (TryGet_History_Period(out global::Ixvinix.Application.Sales.SalePeriod val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenPeriodActive(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj250, specific);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_WhenPeriodActive_2761270950(int phase)
    {
        global::System.String p_0 = "LastWeek";
        if (TryGet_History_Period(out global::Ixvinix.Application.Sales.SalePeriod val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenPeriodActive(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj251, specific);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_WhenPeriodActive_1885255506(int phase)
    {
        global::System.String p_0 = "ThisWeek";
        if (TryGet_History_Period(out global::Ixvinix.Application.Sales.SalePeriod val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenPeriodActive(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj252, specific);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_WhenPeriodActive_857677074(int phase)
    {
        global::System.String p_0 = "Yesterday";
        if (TryGet_History_Period(out global::Ixvinix.Application.Sales.SalePeriod val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenPeriodActive(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj253, specific);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_WhenPeriodActive_3800379563(int phase)
    {
        global::System.String p_0 = "Today";
        if (TryGet_History_Period(out global::Ixvinix.Application.Sales.SalePeriod val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenPeriodActive(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj254, specific);
                }
    }
    /// <summary>
    /// Visibility is driven by IsAdding through WhenFalse.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_2012836581(int phase)
    {
        if (TryGet_Units_IsAdding(out bool val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenFalse(val);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj267, specific);
                }
    }
    /// <summary>
    /// The shown state follows the session and a fixed permission string. If no session can be
    /// read, the element keeps whatever visibility it had before, so it is never forced hidden by
    /// this method.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_Allowed_2236151134(int phase)
    {
        // This permission string is passed exactly as written. Its casing and spelling have to
        // match what Allowed receives from the session.
        global::System.String p_0 = "CREATE_PRODUCTUNITS";
        if (TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.Allowed(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj284, specific);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_Allowed_3453654504(int phase)
    {
        global::System.String p_0 = "CREATE_PAYMENTMETHODS";
        if (TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.Allowed(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj302, specific);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_Allowed_1146820145(int phase)
    {
        global::System.String p_0 = "CREATE_TAXES";
        if (TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.Allowed(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj321, specific);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_Allowed_3034462281(int phase)
    {
        global::System.String p_0 = "CREATE_CUSTOMERS";
        if (TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.Allowed(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj348, specific);
                }
    }
    /// <summary>
    /// Stock filter markers, one per StockStatus choice, each pairing the current filter with its
    /// literal.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_WhenFilterActive_153065367(int phase)
    {
        global::System.String p_0 = "OutOfStock";
        if (TryGet_Inventory_SelectedStockFilter(out global::Ixvinix.Application.Catalog.StockStatus val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenFilterActive(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj389, specific);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_WhenFilterActive_4051009018(int phase)
    {
        global::System.String p_0 = "LowStock";
        if (TryGet_Inventory_SelectedStockFilter(out global::Ixvinix.Application.Catalog.StockStatus val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenFilterActive(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj391, specific);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_WhenFilterActive_75325471(int phase)
    {
        global::System.String p_0 = "InStock";
        if (TryGet_Inventory_SelectedStockFilter(out global::Ixvinix.Application.Catalog.StockStatus val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenFilterActive(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj393, specific);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_WhenFilterActive_2124001033(int phase)
    {
        global::System.String p_0 = "All";
        if (TryGet_Inventory_SelectedStockFilter(out global::Ixvinix.Application.Catalog.StockStatus val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenFilterActive(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj395, specific);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_Allowed_2767065401(int phase)
    {
        global::System.String p_0 = "CREATE_SUPPLIERS";
        if (TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.Allowed(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj422, specific);
                }
    }
    /// <summary>
    /// Shown according to the purchases owed notice, as judged by WhenText.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_WhenText_2459983252(int phase)
    {
        if (TryGet_Purchases_OwedNotice(out string val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenText(val);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj433, specific);
                }
    }
    /// <summary>
    /// Money text for the purchase total. As with the other fields, nothing is written if the
    /// Purchases path can't be read, so stale text stays on screen.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_Money_1885790605(int phase)
    {
        if (TryGet_Purchases_TotalAmount(out decimal val) == false)
        {
            return;
        }
            global::System.String specific = global::Ixvinix.Windows.Format.Money(val);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj441, specific, default);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_Money_564150940(int phase)
    {
        if (TryGet_Purchases_TaxAmount(out decimal val) == false)
        {
            return;
        }
            global::System.String specific = global::Ixvinix.Windows.Format.Money(val);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj442, specific, default);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_Money_1213916261(int phase)
    {
        if (TryGet_Purchases_Subtotal(out decimal val) == false)
        {
            return;
        }
            global::System.String specific = global::Ixvinix.Windows.Format.Money(val);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj445, specific, default);
                }
    }
    /// <summary>
    /// Visibility is driven by HasLines through WhenFalse.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_563041776(int phase)
    {
        if (TryGet_Purchases_HasLines(out bool val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenFalse(val);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj449, specific);
                }
    }
    private void Invoke_Ixvinix_Windows_Format_M_WhenText_4235188868(int phase)
    {
        if (TryGet_Purchases_StatusMessage(out string val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.WhenText(val);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj486, specific);
                }
    }
    /// <summary>
    /// One permission drives two elements, so the two create controls always share visibility.
    /// </summary>
    private void Invoke_Ixvinix_Windows_Format_M_Allowed_1416098788(int phase)
    {
        global::System.String p_0 = "CREATE_PURCHASES";
        if (TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState val) == false)
        {
            return;
        }
            global::Microsoft.UI.Xaml.Visibility specific = global::Ixvinix.Windows.Format.Allowed(val, p_0);
                if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                {
                    // obj499 and obj1316 are set together and in this order. Neither one can
                    // differ from the other while this method drives them.
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj499, specific);
                global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1316, specific);
                }
    }
    }
}
