using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.Json;
using Microsoft.UI;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Shapes;
using Ixvinix.Windows.Services;
using Microsoft.Win32;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Audit;
using Ixvinix.Application.Auth;
using Ixvinix.Hardware.Printing;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Dashboard;
using Ixvinix.Application.Devices;
using Ixvinix.Application.Inventory;
using Ixvinix.Application.Labels;
using Ixvinix.Application.Licensing;
using Ixvinix.Application.Returns;
using Ixvinix.Application.Sell;
using Ixvinix.Application.Settings;
using Ixvinix.Application.Sync;
using Ixvinix.Application.Users;
using Ixvinix.Domain.Constants;
using Ixvinix.Domain.Returns;

namespace Ixvinix.Windows;

public sealed partial class MainWindow
{
    #region generated-code
    private partial class MainWindow_obj1_Bindings: global::Microsoft.UI.Xaml.Markup.IComponentConnector,  IMainWindow_Bindings
    {
        /// <summary>
        /// Each Invoke method below has the same shape. It reads its source value or values through
        /// a TryGet helper and returns at once if any read fails, so the target keeps its last
        /// value and is not reset. Otherwise it passes the values through a Format helper and
        /// writes the result only when the phase mask matches.
        /// </summary>
        private void Invoke_Ixvinix_Windows_Format_M_WhenText_340841930(int phase)
        {
            string pathValue;

            // A failed read, for example when a part of the path is not available, leaves the
            // panel's Visibility unchanged instead of hiding it.
            if (!TryGet_PurchaseReturns_StatusMessage(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenText(pathValue);

            // The setter runs only for phase bit 0, an unphased update or a data change. Any other
            // phase computes the result and throws it away.
            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1259, result);
            }
        }
        /// <summary>
        /// Permission checks pass a fixed permission code together with the current session. When
        /// the session cannot be read, the element keeps whatever Visibility it had before.
        /// </summary>
        private void Invoke_Ixvinix_Windows_Format_M_Allowed_3803579662(int phase)
        {
            string text = "CREATE_PURCHASERETURNS";
            Ixvinix.Application.Auth.SessionState pathValue;

            if (!TryGet_Access_Session(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.Allowed(pathValue, text);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1269, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_2435822866(int phase)
        {
            bool pathValue;

            if (!TryGet_StockCounts_HasLines(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenFalse(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1280, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_WhenText_1175843646(int phase)
        {
            string pathValue;

            if (!TryGet_StockCounts_StatusMessage(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenText(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1295, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_Allowed_3152691710(int phase)
        {
            string text = "CREATE_STOCKCOUNTS";
            Ixvinix.Application.Auth.SessionState pathValue;

            if (!TryGet_Access_Session(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.Allowed(pathValue, text);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1312, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_WhenText_896834629(int phase)
        {
            string pathValue;

            if (!TryGet_Reorder_StatusMessage(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenText(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1313, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_WhenText_2213359646(int phase)
        {
            string pathValue;

            if (!TryGet_StockAdjustments_StatusMessage(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenText(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1341, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_WhenText_1551042785(int phase)
        {
            string pathValue;

            if (!TryGet_BarcodeLabels_StatusMessage(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenText(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1362, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_249620325(int phase)
        {
            bool pathValue;

            if (!TryGet_BarcodeLabels_HasLines(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenFalse(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1366, result);
            }
        }
        /// <summary>
        /// Both flags must be read before the enabled state is worked out. If either read fails,
        /// the control's IsEnabled stays unchanged, even if the other flag changed.
        /// </summary>
        private void Invoke_Ixvinix_Windows_Format_M_WhenNeither_3130191807(int phase)
        {
            bool pathValue;

            if (!TryGet_ProductImport_IsReading(out pathValue))
            {
                return;
            }
            bool nextValue;

            if (!TryGet_ProductImport_IsImporting(out nextValue))
            {
                return;
            }

            // The result is a bool that drives IsEnabled, not a Visibility value. Based on the
            // name, the control is enabled only when neither read nor import is running.
            bool result = global::Ixvinix.Windows.Format.WhenNeither(pathValue, nextValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Control_IsEnabled(this.obj1413, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_Allowed_449811123(int phase)
        {
            string text = "CREATE_PRODUCTCATEGORIES";
            Ixvinix.Application.Auth.SessionState pathValue;

            if (!TryGet_Access_Session(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.Allowed(pathValue, text);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1433, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_WhenNotEmpty_1953382788(int phase)
        {
            int pathValue;

            if (!TryGet_Catalogue_Categories_Count(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenNotEmpty(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1434, result);
            }
        }
        /// <summary>
        /// One permission result drives two elements, so both always show or hide together.
        /// </summary>
        private void Invoke_Ixvinix_Windows_Format_M_Allowed_2672382100(int phase)
        {
            string text = "CREATE_PRODUCTS";
            Ixvinix.Application.Auth.SessionState pathValue;

            if (!TryGet_Access_Session(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.Allowed(pathValue, text);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1446, result);
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1447, result);
            }
        }
        /// <summary>
        /// This visibility depends on two sources, the stock filter and the category id. Both must
        /// be readable, or the element is left as it was.
        /// </summary>
        private void Invoke_Ixvinix_Windows_Format_M_WhenNarrowed_2209256345(int phase)
        {
            Ixvinix.Application.Catalog.StockStatus pathValue;

            if (!TryGet_Catalogue_SelectedStockFilter(out pathValue))
            {
                return;
            }
            string nextValue;

            if (!TryGet_Catalogue_SelectedCategoryUuid(out nextValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenNarrowed(pathValue, nextValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1448, result);
            }
        }
        /// <summary>
        /// The four stock filter buttons each pass a different name ("OutOfStock", "LowStock",
        /// "InStock", "All") to compare with the selected StockStatus. Renaming a StockStatus
        /// member without updating these strings would stop that button from ever showing as
        /// active.
        /// </summary>
        private void Invoke_Ixvinix_Windows_Format_M_WhenFilterActive_362702586(int phase)
        {
            string text = "OutOfStock";
            Ixvinix.Application.Catalog.StockStatus pathValue;

            if (!TryGet_Catalogue_SelectedStockFilter(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenFilterActive(pathValue, text);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1460, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_WhenFilterActive_1275359289(int phase)
        {
            string text = "LowStock";
            Ixvinix.Application.Catalog.StockStatus pathValue;

            if (!TryGet_Catalogue_SelectedStockFilter(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenFilterActive(pathValue, text);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1462, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_WhenFilterActive_1853799122(int phase)
        {
            string text = "InStock";
            Ixvinix.Application.Catalog.StockStatus pathValue;

            if (!TryGet_Catalogue_SelectedStockFilter(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenFilterActive(pathValue, text);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1464, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_WhenFilterActive_452490794(int phase)
        {
            string text = "All";
            Ixvinix.Application.Catalog.StockStatus pathValue;

            if (!TryGet_Catalogue_SelectedStockFilter(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenFilterActive(pathValue, text);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1466, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_WhenAny_50460052(int phase)
        {
            int pathValue;

            if (!TryGet_Sell_Taxes_Count(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenAny(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1469, result);
            }
        }
        /// <summary>
        /// Redeemed value drives two elements through WhenPositive here, and one more through Money
        /// further down. Each of these bindings reads the value separately through the same TryGet
        /// helper.
        /// </summary>
        private void Invoke_Ixvinix_Windows_Format_M_WhenPositive_2583731164(int phase)
        {
            decimal pathValue;

            if (!TryGet_Sell_RedeemValue(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenPositive(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1471, result);
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1472, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_2270801109(int phase)
        {
            bool pathValue;

            if (!TryGet_Sell_IsSplit(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenFalse(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1473, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_WhenText_2408890934(int phase)
        {
            string pathValue;

            if (!TryGet_Sell_DebtNotice(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenText(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1475, result);
            }
        }
        /// <summary>
        /// The change due value is bound twice, once as a visibility check and once as formatted
        /// money text. A failed read leaves both of them unchanged.
        /// </summary>
        private void Invoke_Ixvinix_Windows_Format_M_WhenPositive_1275304059(int phase)
        {
            decimal pathValue;

            if (!TryGet_Sell_ChangeDue(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenPositive(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1493, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_Money_1275304059(int phase)
        {
            decimal pathValue;

            if (!TryGet_Sell_ChangeDue(out pathValue))
            {
                return;
            }

            string result = global::Ixvinix.Windows.Format.Money(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                // Money text is set with null as the fallback argument passed to the setter.
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj1495, result, null);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_Money_224328545(int phase)
        {
            decimal pathValue;

            if (!TryGet_Sell_PayableTotal(out pathValue))
            {
                return;
            }

            string result = global::Ixvinix.Windows.Format.Money(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj1498, result, null);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_Money_2583731164(int phase)
        {
            decimal pathValue;

            if (!TryGet_Sell_RedeemValue(out pathValue))
            {
                return;
            }

            string result = global::Ixvinix.Windows.Format.Money(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj1499, result, null);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_Money_1253220245(int phase)
        {
            decimal pathValue;

            if (!TryGet_Sell_GrandTotal(out pathValue))
            {
                return;
            }

            string result = global::Ixvinix.Windows.Format.Money(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj1502, result, null);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_Money_554079840(int phase)
        {
            decimal pathValue;

            if (!TryGet_Sell_TaxAmount(out pathValue))
            {
                return;
            }

            string result = global::Ixvinix.Windows.Format.Money(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj1503, result, null);
            }
        }
        /// <summary>
        /// The discount type is turned into a SelectedIndex. The order of items in the selector has
        /// to match the index that DiscountTypeIndex returns for each DiscountType.
        /// </summary>
        private void Invoke_Ixvinix_Windows_Format_M_DiscountTypeIndex_2623649288(int phase)
        {
            Ixvinix.Domain.Pricing.DiscountType pathValue;

            if (!TryGet_Sell_DiscountType(out pathValue))
            {
                return;
            }

            int result = global::Ixvinix.Windows.Format.DiscountTypeIndex(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedIndex(this.obj1507, result);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_Money_2971403387(int phase)
        {
            decimal pathValue;

            if (!TryGet_Sell_Subtotal(out pathValue))
            {
                return;
            }

            string result = global::Ixvinix.Windows.Format.Money(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj1508, result, null);
            }
        }
        /// <summary>
        /// The cart count feeds WhenEmpty, so an element is shown or hidden based on the number of
        /// lines in the cart.
        /// </summary>
        private void Invoke_Ixvinix_Windows_Format_M_WhenEmpty_1378000801(int phase)
        {
            int pathValue;

            if (!TryGet_Sell_Cart_Count(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.WhenEmpty(pathValue);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj1521, result);
            }
        }
        /// <summary>
        /// The three period buttons get a Style, not a Visibility. The fixed strings "Daily",
        /// "Weekly" and "Monthly" are compared with DashboardPeriod, so they must match that type's
        /// member names for the chosen style to apply.
        /// </summary>
        private void Invoke_Ixvinix_Windows_Format_M_Chosen_4190496067(int phase)
        {
            string text = "Daily";
            Ixvinix.Application.Dashboard.DashboardPeriod pathValue;

            if (!TryGet_Dashboard_Period(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Style result = global::Ixvinix.Windows.Format.Chosen(pathValue, text);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Style(this.obj1587, result, null);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_Chosen_1819111867(int phase)
        {
            string text = "Weekly";
            Ixvinix.Application.Dashboard.DashboardPeriod pathValue;

            if (!TryGet_Dashboard_Period(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Style result = global::Ixvinix.Windows.Format.Chosen(pathValue, text);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Style(this.obj1588, result, null);
            }
        }
        private void Invoke_Ixvinix_Windows_Format_M_Chosen_3088087935(int phase)
        {
            string text = "Monthly";
            Ixvinix.Application.Dashboard.DashboardPeriod pathValue;

            if (!TryGet_Dashboard_Period(out pathValue))
            {
                return;
            }

            global::Microsoft.UI.Xaml.Style result = global::Ixvinix.Windows.Format.Chosen(pathValue, text);

            if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
            {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Style(this.obj1589, result, null);
            }
        }
        /// <summary>
        /// Runs every function binding queued during this update pass. The dictionary is swapped
        /// for a fresh one before any delegate runs, so a binding that queues more work while it
        /// runs lands in the new dictionary and waits for the next call, rather than changing the
        /// collection being enumerated, which would throw.
        /// </summary>
        private void CompleteUpdate(int phase)
        {
            global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> completeBindings = PendingFunctionBindings;
            // This swap has to come before the loop. If the same dictionary were cleared
            // afterwards, entries added by the delegates themselves would be lost.
            PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
            foreach (InvokeFunctionDelegate function in completeBindings.Values)
            {
                // Every queued delegate gets the same phase value. Each delegate checks that value
                // against its own mask before it writes to its target element.
                function(phase);
            }
        }
    }
    #endregion
}
