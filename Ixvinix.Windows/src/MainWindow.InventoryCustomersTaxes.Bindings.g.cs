using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Ixvinix.Windows;
using Windows.ApplicationModel.DataTransfer;
using Ixvinix.Windows.ViewModels;
using Ixvinix.Application.Catalog;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Shapes;
using Windows.Storage.Pickers;
using Microsoft.UI;
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;
using Windows.Foundation.Collections;
using WinRT;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Automation.Provider;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Windows.System;
using System.Runtime.CompilerServices;


namespace Ixvinix.Windows
{
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class MainWindow_obj1_Bindings : global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            // Update methods for each path node used in binding steps.
            private void Update_PaymentMethods_CancelFormCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
            {
                  // Command properties skip bit 30, like every other command and collection in
                  // this class. Only phases carrying bit 0 or bit 31 re-assign the button's
                  // command.
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj290, obj, null);
                  }
            }
            private void Update_PaymentMethods_SaveCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj291, obj, null);
                  }
            }
            /// <summary>
            /// The collection reference is assigned once per qualifying phase. Row additions and
            /// removals reach the list through ObservableCollection's own change events, not
            /// through this method.
            /// </summary>
            private void Update_PaymentMethods_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.PaymentMethodRow> obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj292, obj, null);
                  }
            }
            /// <summary>
            /// Status text also accepts bit 30, so it refreshes in more phases than the commands
            /// and rows next to it.
            /// </summary>
            private void Update_PaymentMethods_StatusMessage(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj293, obj, null);
                  }
            }
            private void Update_PaymentMethods_BeginAddCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj302, obj, null);
                  }
            }
            /// <summary>
            /// Nothing is evaluated here. The invoker is queued in PendingFunctionBindings under
            /// its key. Re-queuing the same key replaces the earlier entry, so one refresh cycle
            /// runs each function binding at most once.
            /// </summary>
            private void Update_Ixvinix_Windows_Format_M_Allowed_3453654504(int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed_3453654504"] = Invoke_Ixvinix_Windows_Format_M_Allowed_3453654504;
                  }
            }
            private void Update_Taxes(Ixvinix.Windows.ViewModels.TaxesViewModel obj, int phase)
            {
                // The listeners are re-pointed before the null check, so a null view model still
                // detaches handlers from the previous one. Moving this call inside the null check
                // would leave the old view model's change events driving these controls.
                bindingsTracking.UpdateChildListeners_Taxes(obj);
                // When the view model is null, none of the tax controls below are touched, so they
                // keep whatever they last showed.
                if (obj != null)
                {
                     // Plain values such as text, flags and visibility refresh on bit 0, bit 30 or
                     // bit 31 of the phase.
                     if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                     {
                            Update_Taxes_IsFormOpen(obj.IsFormOpen, phase);
                            Update_Taxes_FormTitle(obj.FormTitle, phase);
                            Update_Taxes_FormName(obj.FormName, phase);
                            Update_Taxes_FormRate(obj.FormRate, phase);
                            Update_Taxes_FormActive(obj.FormActive, phase);
                            Update_Taxes_FormError(obj.FormError, phase);
                     }
                     // Commands and row collections refresh only on bit 0 or bit 31 and skip bit
                     // 30. A phase of exactly 1 << 30 leaves them as they are.
                     if ((phase & ((1 << 0) | (1 << 31))) != 0)
                     {
                            Update_Taxes_CancelFormCommand(obj.CancelFormCommand, phase);
                            Update_Taxes_SaveCommand(obj.SaveCommand, phase);
                            Update_Taxes_Rows(obj.Rows, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                     {
                            Update_Taxes_StatusMessage(obj.StatusMessage, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 31))) != 0)
                     {
                            Update_Taxes_BeginAddCommand(obj.BeginAddCommand, phase);
                     }
                }
            }
            /// <summary>
            /// The form panel shows only while IsFormOpen is true. False maps to Collapsed, not
            /// Hidden, so a closed form takes up no layout space.
            /// </summary>
            private void Update_Taxes_IsFormOpen(global::System.Boolean obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      Update_Taxes_IsFormOpen_Cast_IsFormOpen_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                  }
            }
            private void Update_Taxes_IsFormOpen_Cast_IsFormOpen_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj303, obj);
                  }
            }
            private void Update_Taxes_FormTitle(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj304, obj, null);
                  }
            }
            private void Update_Taxes_FormName(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj305, obj, null);
                  }
            }
            /// <summary>
            /// The rate is bound as text. Parsing and range checks are left to the view model, and
            /// this setter passes the string through unchanged.
            /// </summary>
            private void Update_Taxes_FormRate(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj306, obj, null);
                  }
            }
            private void Update_Taxes_FormActive(global::System.Boolean obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      // The bool goes straight to ToggleSwitch.IsOn without conversion.
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToggleSwitch_IsOn(obj307, obj);
                  }
            }
            private void Update_Taxes_FormError(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj308, obj, null);
                  }
            }
            private void Update_Taxes_CancelFormCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj309, obj, null);
                  }
            }
            private void Update_Taxes_SaveCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj310, obj, null);
                  }
            }
            private void Update_Taxes_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.TaxRow> obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj311, obj, null);
                  }
            }
            private void Update_Taxes_StatusMessage(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj312, obj, null);
                  }
            }
            private void Update_Taxes_BeginAddCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj321, obj, null);
                  }
            }
            /// <summary>
            /// This key holds a different number from the payment-methods entry, so both invokers
            /// can sit in PendingFunctionBindings at once without replacing each other.
            /// </summary>
            private void Update_Ixvinix_Windows_Format_M_Allowed_1146820145(int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed_1146820145"] = Invoke_Ixvinix_Windows_Format_M_Allowed_1146820145;
                  }
            }
            private void Update_Customers(Ixvinix.Windows.ViewModels.CustomersViewModel obj, int phase)
            {
                // As with taxes, listeners are swapped before the null check so a cleared view
                // model stops feeding the customer controls.
                bindingsTracking.UpdateChildListeners_Customers(obj);
                if (obj != null)
                {
                     if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                     {
                            // SearchTerm is pushed into the search box on every qualifying phase.
                            // Any text typed there is replaced by the view model's current value.
                            Update_Customers_SearchTerm(obj.SearchTerm, phase);
                            Update_Customers_IsFormOpen(obj.IsFormOpen, phase);
                            Update_Customers_FormTitle(obj.FormTitle, phase);
                            Update_Customers_FormName(obj.FormName, phase);
                            Update_Customers_FormPhone(obj.FormPhone, phase);
                            Update_Customers_FormEmail(obj.FormEmail, phase);
                            Update_Customers_FormAddress(obj.FormAddress, phase);
                            Update_Customers_FormError(obj.FormError, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 31))) != 0)
                     {
                            Update_Customers_CancelFormCommand(obj.CancelFormCommand, phase);
                            Update_Customers_SaveCommand(obj.SaveCommand, phase);
                            Update_Customers_Rows(obj.Rows, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                     {
                            Update_Customers_StatusMessage(obj.StatusMessage, phase);
                            // CountText is refreshed in the same phases as the status message, so
                            // the count label and the status line stay in step.
                            Update_Customers_CountText(obj.CountText, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 31))) != 0)
                     {
                            Update_Customers_BeginAddCommand(obj.BeginAddCommand, phase);
                     }
                }
            }
            private void Update_Customers_SearchTerm(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj322, obj, null);
                  }
            }
            private void Update_Customers_IsFormOpen(global::System.Boolean obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      Update_Customers_IsFormOpen_Cast_IsFormOpen_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                  }
            }
            private void Update_Customers_IsFormOpen_Cast_IsFormOpen_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj323, obj);
                  }
            }
            private void Update_Customers_FormTitle(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj324, obj, null);
                  }
            }
            private void Update_Customers_FormName(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj325, obj, null);
                  }
            }
            private void Update_Customers_FormPhone(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj326, obj, null);
                  }
            }
            private void Update_Customers_FormEmail(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj327, obj, null);
                  }
            }
            private void Update_Customers_FormAddress(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj328, obj, null);
                  }
            }
            private void Update_Customers_FormError(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj329, obj, null);
                  }
            }
            private void Update_Customers_CancelFormCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj330, obj, null);
                  }
            }
            private void Update_Customers_SaveCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj331, obj, null);
                  }
            }
            private void Update_Customers_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.CustomerRow> obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj332, obj, null);
                  }
            }
            private void Update_Customers_StatusMessage(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj333, obj, null);
                  }
            }
            private void Update_Customers_CountText(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj347, obj, null);
                  }
            }
            private void Update_Ixvinix_Windows_Format_M_Allowed_3034462281(int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed_3034462281"] = Invoke_Ixvinix_Windows_Format_M_Allowed_3034462281;
                  }
            }
            private void Update_Customers_BeginAddCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj350, obj, null);
                  }
            }
            private void Update_Inventory(Ixvinix.Windows.ViewModels.InventoryViewModel obj, int phase)
            {
                // The inventory listeners are re-pointed before the null check for the same reason
                // as the other sections: a null view model must still unhook the old one.
                bindingsTracking.UpdateChildListeners_Inventory(obj);
                if (obj != null)
                {
                     if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                     {
                            // The recount panel and the load-more button have their visibility set
                            // ahead of the commands and lists that follow.
                            Update_Inventory_IsRecountOpen(obj.IsRecountOpen, phase);
                            // HasMoreHistory and LoadMoreHistoryCommand both target obj352. The
                            // first sets its visibility and the second its command, so one button
                            // hides itself when no further history exists.
                            Update_Inventory_HasMoreHistory(obj.HasMoreHistory, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 31))) != 0)
                     {
                            Update_Inventory_LoadMoreHistoryCommand(obj.LoadMoreHistoryCommand, phase);
                            Update_Inventory_Adjustments(obj.Adjustments, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                     {
                            Update_Inventory_HistoryStatus(obj.HistoryStatus, phase);
                            Update_Inventory_HistoryTitle(obj.HistoryTitle, phase);
                            // IsHistoryNarrowed and ShowAllHistoryCommand share obj365. The
                            // show-all button appears only while the history is narrowed.
                            Update_Inventory_IsHistoryNarrowed(obj.IsHistoryNarrowed, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 31))) != 0)
                     {
                            Update_Inventory_ShowAllHistoryCommand(obj.ShowAllHistoryCommand, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                     {
                            Update_Inventory_RecountTitle(obj.RecountTitle, phase);
                            Update_Inventory_RecountCurrent(obj.RecountCurrent, phase);
                            Update_Inventory_CountedText(obj.CountedText, phase);
                            Update_Inventory_RecountHint(obj.RecountHint, phase);
                            Update_Inventory_RecountError(obj.RecountError, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 31))) != 0)
                     {
                            Update_Inventory_CancelRecountCommand(obj.CancelRecountCommand, phase);
                            Update_Inventory_SaveRecountCommand(obj.SaveRecountCommand, phase);
                            // Products is typed as Ixvinix.Application.Catalog.ProductSummary,
                            // unlike the other lists, which use row types from the view-model
                            // namespace.
                            Update_Inventory_Products(obj.Products, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                     {
                            Update_Inventory_StatusMessage(obj.StatusMessage, phase);
                            Update_Inventory_SearchTerm(obj.SearchTerm, phase);
                            Update_Inventory_CountText(obj.CountText, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 31))) != 0)
                     {
                            // This single command is bound to four buttons, so a change of command
                            // instance reaches all four filter buttons together.
                            Update_Inventory_ToggleStockFilterCommand(obj.ToggleStockFilterCommand, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                     {
                            Update_Inventory_OutOfStockCount(obj.OutOfStockCount, phase);
                            // SelectedStockFilter writes no control directly. It queues the four
                            // filter-highlight function bindings, and these must be re-run
                            // whenever the filter changes.
                            Update_Inventory_SelectedStockFilter(obj.SelectedStockFilter, phase);
                            Update_Inventory_LowStockCount(obj.LowStockCount, phase);
                            Update_Inventory_InStockCount(obj.InStockCount, phase);
                            Update_Inventory_TotalProductCount(obj.TotalProductCount, phase);
                            Update_Inventory_InventoryValue(obj.InventoryValue, phase);
                     }
                }
            }
            private void Update_Inventory_IsRecountOpen(global::System.Boolean obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      Update_Inventory_IsRecountOpen_Cast_IsRecountOpen_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                  }
            }
            private void Update_Inventory_IsRecountOpen_Cast_IsRecountOpen_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj351, obj);
                  }
            }
            private void Update_Inventory_HasMoreHistory(global::System.Boolean obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      Update_Inventory_HasMoreHistory_Cast_HasMoreHistory_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                  }
            }
            private void Update_Inventory_HasMoreHistory_Cast_HasMoreHistory_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj352, obj);
                  }
            }
            private void Update_Inventory_LoadMoreHistoryCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      // The same element, obj352, already received its visibility from
                      // HasMoreHistory. Both bindings have to stay on one element for the button
                      // to hide and act consistently.
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj352, obj, null);
                  }
            }
            private void Update_Inventory_Adjustments(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.AdjustmentRow> obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj353, obj, null);
                  }
            }
            private void Update_Inventory_HistoryStatus(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj354, obj, null);
                  }
            }
            private void Update_Inventory_HistoryTitle(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj364, obj, null);
                  }
            }
            private void Update_Inventory_IsHistoryNarrowed(global::System.Boolean obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      Update_Inventory_IsHistoryNarrowed_Cast_IsHistoryNarrowed_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                  }
            }
            private void Update_Inventory_IsHistoryNarrowed_Cast_IsHistoryNarrowed_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj365, obj);
                  }
            }
            private void Update_Inventory_ShowAllHistoryCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj365, obj, null);
                  }
            }
            private void Update_Inventory_RecountTitle(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj366, obj, null);
                  }
            }
            private void Update_Inventory_RecountCurrent(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj367, obj, null);
                  }
            }
            private void Update_Inventory_CountedText(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj368, obj, null);
                  }
            }
            private void Update_Inventory_RecountHint(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj369, obj, null);
                  }
            }
            private void Update_Inventory_RecountError(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj370, obj, null);
                  }
            }
            private void Update_Inventory_CancelRecountCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj371, obj, null);
                  }
            }
            private void Update_Inventory_SaveRecountCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj372, obj, null);
                  }
            }
            private void Update_Inventory_Products(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Application.Catalog.ProductSummary> obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj373, obj, null);
                  }
            }
            private void Update_Inventory_StatusMessage(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj374, obj, null);
                  }
            }
            private void Update_Inventory_SearchTerm(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj382, obj, null);
                  }
            }
            private void Update_Inventory_CountText(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj383, obj, null);
                  }
            }
            /// <summary>
            /// The command takes a string parameter, so each of the four buttons can pass its own
            /// filter value to the same command.
            /// </summary>
            private void Update_Inventory_ToggleStockFilterCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand<global::System.String> obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 31))) != 0)
                  {
                      // All four assignments use the same command instance. Dropping one leaves
                      // that filter button without a command.
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj384, obj, null);
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj385, obj, null);
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj386, obj, null);
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj387, obj, null);
                  }
            }
            private void Update_Inventory_OutOfStockCount(global::System.Int32 obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      // The count is turned into text with Int32.ToString() under the current
                      // culture. For example, 1234 shows as "1234", with no grouping separator.
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj388, (obj).ToString(), null);
                  }
            }
            /// <summary>
            /// Unlike its neighbours, this method applies no phase check of its own. Each of the
            /// four callees filters on the phase internally.
            /// </summary>
            private void Update_Inventory_SelectedStockFilter(global::Ixvinix.Application.Catalog.StockStatus obj, int phase)
            {
                  // Four function bindings depend on the selected filter, one per filter button.
                  // Each is queued under its own numeric key, so none replaces another.
                  Update_Ixvinix_Windows_Format_M_WhenFilterActive_153065367(phase);
                  Update_Ixvinix_Windows_Format_M_WhenFilterActive_4051009018(phase);
                  Update_Ixvinix_Windows_Format_M_WhenFilterActive_75325471(phase);
                  Update_Ixvinix_Windows_Format_M_WhenFilterActive_2124001033(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_WhenFilterActive_153065367(int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenFilterActive_153065367"] = Invoke_Ixvinix_Windows_Format_M_WhenFilterActive_153065367;
                  }
            }
            private void Update_Inventory_LowStockCount(global::System.Int32 obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj390, (obj).ToString(), null);
                  }
            }
            private void Update_Ixvinix_Windows_Format_M_WhenFilterActive_4051009018(int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenFilterActive_4051009018"] = Invoke_Ixvinix_Windows_Format_M_WhenFilterActive_4051009018;
                  }
            }
            private void Update_Inventory_InStockCount(global::System.Int32 obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj392, (obj).ToString(), null);
                  }
            }
            private void Update_Ixvinix_Windows_Format_M_WhenFilterActive_75325471(int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenFilterActive_75325471"] = Invoke_Ixvinix_Windows_Format_M_WhenFilterActive_75325471;
                  }
            }
            private void Update_Inventory_TotalProductCount(global::System.Int32 obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj394, (obj).ToString(), null);
                  }
            }
            private void Update_Ixvinix_Windows_Format_M_WhenFilterActive_2124001033(int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenFilterActive_2124001033"] = Invoke_Ixvinix_Windows_Format_M_WhenFilterActive_2124001033;
                  }
            }
            /// <summary>
            /// InventoryValue arrives as a preformatted string. No number formatting is applied
            /// here, unlike the integer counts above.
            /// </summary>
            private void Update_Inventory_InventoryValue(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj396, obj, null);
                  }
            }
            private void Update_Suppliers(Ixvinix.Windows.ViewModels.SuppliersViewModel obj, int phase)
            {
                // The supplier listeners are re-pointed before the null check, matching the
                // customers section, so a cleared view model stops updating these controls.
                bindingsTracking.UpdateChildListeners_Suppliers(obj);
                if (obj != null)
                {
                     if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                     {
                            // The search box text is overwritten with SearchTerm on each
                            // qualifying phase.
                            Update_Suppliers_SearchTerm(obj.SearchTerm, phase);
                            Update_Suppliers_IsFormOpen(obj.IsFormOpen, phase);
                            Update_Suppliers_FormTitle(obj.FormTitle, phase);
                            Update_Suppliers_FormName(obj.FormName, phase);
                            Update_Suppliers_FormPhone(obj.FormPhone, phase);
                            Update_Suppliers_FormEmail(obj.FormEmail, phase);
                            Update_Suppliers_FormAddress(obj.FormAddress, phase);
                            Update_Suppliers_FormError(obj.FormError, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 31))) != 0)
                     {
                            Update_Suppliers_CancelFormCommand(obj.CancelFormCommand, phase);
                            Update_Suppliers_SaveCommand(obj.SaveCommand, phase);
                            Update_Suppliers_Rows(obj.Rows, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                     {
                            Update_Suppliers_StatusMessage(obj.StatusMessage, phase);
                            Update_Suppliers_CountText(obj.CountText, phase);
                     }
                     if ((phase & ((1 << 0) | (1 << 31))) != 0)
                     {
                            Update_Suppliers_BeginAddCommand(obj.BeginAddCommand, phase);
                     }
                }
            }
            private void Update_Suppliers_SearchTerm(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj397, obj, null);
                  }
            }
            private void Update_Suppliers_IsFormOpen(global::System.Boolean obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      // A closed supplier form collapses and takes up no layout space, the same as
                      // the tax and customer forms.
                      Update_Suppliers_IsFormOpen_Cast_IsFormOpen_To_Visibility((obj) ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                  }
            }
            private void Update_Suppliers_IsFormOpen_Cast_IsFormOpen_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj398, obj);
                  }
            }
            private void Update_Suppliers_FormTitle(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj399, obj, null);
                  }
            }
            private void Update_Suppliers_FormName(global::System.String obj, int phase)
            {
                  if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
                  {
                      XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj400, obj, null);
                  }

            }
        }

    }
}
