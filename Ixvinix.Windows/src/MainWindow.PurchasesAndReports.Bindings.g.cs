using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.WindowsRuntime;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Automation.Provider;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Interop;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.UI.Xaml.Resources;
using Microsoft.UI.Xaml.Shapes;
using Microsoft.Windows.Storage.Pickers;
using Ixvinix.Application;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Connectivity;
using Ixvinix.Application.Employees;
using Ixvinix.Application.Identity;
using Ixvinix.Application.Invoicing;
using Ixvinix.Application.Management;
using Ixvinix.Application.Purchasing;
using Ixvinix.Application.Reporting;
using Ixvinix.Application.Sales;
using Ixvinix.Domain.Common;
using Ixvinix.Hardware.Platform;
using Ixvinix.Hardware.Printing;
using Ixvinix.Infrastructure.Localization;
using Ixvinix.Infrastructure.Persistence;
using Ixvinix.Windows;
using Ixvinix.Windows.Dashboard;
using Ixvinix.Windows.Dialogs;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Windows.ApplicationModel.DataTransfer;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Storage;
using Windows.Storage.Pickers;
using Windows.System;
using Windows.UI;
using Windows.UI.Text;
namespace Ixvinix.Windows
{
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class MainWindow_obj1_Bindings :
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            IMainWindow_Bindings
        {
            private void Update_Suppliers_FormPhone(global::System.String obj, int phase)
            {
                // Text targets refresh on the first pass, on a property-change notification and in
                // phase 0. The same mask is used by every text, selection and visibility setter
                // below.
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(this.obj401, obj, null);

                }
            }
            private void Update_Suppliers_FormEmail(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(this.obj402, obj, null);

                }
            }
            private void Update_Suppliers_FormAddress(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(this.obj403, obj, null);

                }
            }
            private void Update_Suppliers_FormError(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj404, obj, null);

                }
            }
            /// <summary>
            /// Commands are applied only on the first pass or in phase 0. DATA_CHANGED is left out,
            /// so a change notification alone does not re-apply the command to the button.
            /// </summary>
            private void Update_Suppliers_CancelFormCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj405, obj, null);

                }
            }
            private void Update_Suppliers_SaveCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj406, obj, null);

                }
            }
            /// <summary>
            /// The same rule as commands holds for list sources. A change notification does not
            /// reassign ItemsSource; items added to or removed from the same ObservableCollection
            /// still reach the list through its own collection events.
            /// </summary>
            private void Update_Suppliers_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.SupplierRow> obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(this.obj407, obj, null);

                }
            }
            private void Update_Suppliers_StatusMessage(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj408, obj, null);

                }
            }
            private void Update_Suppliers_CountText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj421, obj, null);

                }
            }
            /// <summary>
            /// The function binding is queued by name in PendingFunctionBindings and run later.
            /// Queuing the same name again replaces the entry, so repeated updates before the flush
            /// run it once.
            /// </summary>
            private void Update_Ixvinix_Windows_Format_M_Allowed_2767065401(int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed_2767065401"] = Invoke_Ixvinix_Windows_Format_M_Allowed_2767065401;
                }
            }
            private void Update_Suppliers_BeginAddCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj424, obj, null);

                }
            }
            /// <summary>
            /// Sends a new PurchasesViewModel (or null) to every purchases-screen target. Child
            /// listeners are re-pointed first, even when obj is null, so change events from a
            /// replaced view model stop reaching this binding.
            /// </summary>
            private void Update_Purchases(global::Ixvinix.Windows.ViewModels.PurchasesViewModel obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_Purchases(obj);
                // With a null view model nothing below runs, and the targets keep whatever values
                // they last received.
                if (obj != null)
                {
                    // (1 << 1-1) parses as 1 << (1 - 1) = 1 << 0 = 1, so this mask equals
                    // NOT_PHASED | DATA_CHANGED | (1 << 0).
                    if ((phase & ((1 << 1-1) | NOT_PHASED | DATA_CHANGED)) != 0)
                    {
                        Update_Purchases_IsListShown(obj.IsListShown, phase);
                        Update_Purchases_IsFormOpen(obj.IsFormOpen, phase);
                        Update_Purchases_FormTitle(obj.FormTitle, phase);
                    }
                    // Suppliers is assigned as the list source before SelectedSupplier is applied
                    // to the same selector (obj428). That way the selected record can be matched
                    // against items that are already loaded.
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Purchases_Suppliers(obj.Suppliers, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_Purchases_SelectedSupplier(obj.SelectedSupplier, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Purchases_Taxes(obj.Taxes, phase);
                    }
                    if ((phase & ((1 << 1-1) | NOT_PHASED | DATA_CHANGED)) != 0)
                    {
                        Update_Purchases_IsRecording(obj.IsRecording, phase);
                        Update_Purchases_IsEditing(obj.IsEditing, phase);
                    }
                    // PaymentMethods fills obj431 before SelectedPaymentMethod selects within it.
                    // This follows the same list-then-selection order as the suppliers.
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Purchases_PaymentMethods(obj.PaymentMethods, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_Purchases_SelectedPaymentMethod(obj.SelectedPaymentMethod, phase);
                        Update_Purchases_PaidText(obj.PaidText, phase);
                        Update_Purchases_OwedNotice(obj.OwedNotice, phase);
                        Update_Purchases_FormError(obj.FormError, phase);
                        Update_Purchases_IsBusy(obj.IsBusy, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Purchases_CancelPurchaseCommand(obj.CancelPurchaseCommand, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_Purchases_SaveText(obj.SaveText, phase);
                        Update_Purchases_TotalAmount(obj.TotalAmount, phase);
                        Update_Purchases_TaxAmount(obj.TaxAmount, phase);
                        Update_Purchases_Subtotal(obj.Subtotal, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Purchases_Lines(obj.Lines, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_Purchases_HasLines(obj.HasLines, phase);
                        Update_Purchases_SearchTerm(obj.SearchTerm, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Purchases_SearchResults(obj.SearchResults, phase);
                        Update_Purchases_Rows(obj.Rows, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_Purchases_HasMore(obj.HasMore, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Purchases_LoadMoreCommand(obj.LoadMoreCommand, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_Purchases_StatusMessage(obj.StatusMessage, phase);
                        Update_Purchases_ListSearch(obj.ListSearch, phase);
                        Update_Purchases_ListPeriod(obj.ListPeriod, phase);
                        Update_Purchases_ListPaid(obj.ListPaid, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Purchases_MethodChoices(obj.MethodChoices, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_Purchases_ListMethod(obj.ListMethod, phase);
                        Update_Purchases_ListSort(obj.ListSort, phase);
                        Update_Purchases_CountText(obj.CountText, phase);
                        Update_Purchases_SummaryAverage(obj.SummaryAverage, phase);
                        Update_Purchases_SummaryOwed(obj.SummaryOwed, phase);
                        Update_Purchases_SummaryLabel(obj.SummaryLabel, phase);
                        Update_Purchases_SummaryTotal(obj.SummaryTotal, phase);
                        Update_Purchases_SummaryChange(obj.SummaryChange, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Purchases_BeginPurchaseCommand(obj.BeginPurchaseCommand, phase);
                    }
                }
            }
            /// <summary>
            /// The bool is mapped to Visible or Collapsed. Collapsed elements take no layout space,
            /// so a hidden list does not leave a gap.
            /// </summary>
            private void Update_Purchases_IsListShown(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    Update_Purchases_IsListShown_Cast_IsListShown_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Purchases_IsListShown_Cast_IsListShown_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj425, obj);

                }
            }
            private void Update_Purchases_IsFormOpen(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    Update_Purchases_IsFormOpen_Cast_IsFormOpen_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Purchases_IsFormOpen_Cast_IsFormOpen_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj426, obj);

                }
            }
            private void Update_Purchases_FormTitle(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj427, obj, null);

                }
            }
            /// <summary>
            /// obj428 receives both this ItemsSource and the SelectedItem from
            /// Update_Purchases_SelectedSupplier. Keep the two on the same element.
            /// </summary>
            private void Update_Purchases_Suppliers(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Application.Purchasing.SupplierRecord> obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(this.obj428, obj, null);

                }
            }
            private void Update_Purchases_SelectedSupplier(global::Ixvinix.Application.Purchasing.SupplierRecord obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(this.obj428, obj, null);

                }
            }
            /// <summary>
            /// obj429 also has its Visibility driven by IsRecording. Both this list source and that
            /// visibility setter must target the same element.
            /// </summary>
            private void Update_Purchases_Taxes(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.SellTaxChoice> obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(this.obj429, obj, null);

                }
            }
            /// <summary>
            /// true shows obj429 and false collapses it. The element keeps its Taxes items while
            /// hidden.
            /// </summary>
            private void Update_Purchases_IsRecording(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    Update_Purchases_IsRecording_Cast_IsRecording_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Purchases_IsRecording_Cast_IsRecording_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj429, obj);

                }
            }
            private void Update_Purchases_IsEditing(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    Update_Purchases_IsEditing_Cast_IsEditing_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Purchases_IsEditing_Cast_IsEditing_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj430, obj);

                }
            }
            private void Update_Purchases_PaymentMethods(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Application.Sales.PaymentMethodOption> obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(this.obj431, obj, null);

                }
            }
            private void Update_Purchases_SelectedPaymentMethod(global::Ixvinix.Application.Sales.PaymentMethodOption obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(this.obj431, obj, null);

                }
            }
            private void Update_Purchases_PaidText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(this.obj432, obj, null);

                }
            }
            /// <summary>
            /// The formatting function for this text is queued only when the notice is non-null. A
            /// null notice still clears the TextBlock below but queues nothing new.
            /// </summary>
            private void Update_Purchases_OwedNotice(global::System.String obj, int phase)
            {
                if (obj != null)
                {
                    Update_Ixvinix_Windows_Format_M_WhenText_2459983252(phase);
                }
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj433, obj, null);

                }
            }
            private void Update_Ixvinix_Windows_Format_M_WhenText_2459983252(int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenText_2459983252"] = Invoke_Ixvinix_Windows_Format_M_WhenText_2459983252;
                }
            }
            private void Update_Purchases_FormError(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj434, obj, null);

                }
            }
            private void Update_Purchases_IsBusy(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    Update_Purchases_IsBusy_Cast_IsBusy_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Purchases_IsBusy_Cast_IsBusy_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj435, obj);

                }
            }
            private void Update_Purchases_CancelPurchaseCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj436, obj, null);

                }
            }
            private void Update_Purchases_SaveText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj437, obj, null);

                }
            }
            /// <summary>
            /// The decimal is not written to a control here. The queued money-format function
            /// produces the displayed text when pending function bindings are run. This happens on
            /// every call, and the phase check is inside the helper.
            /// </summary>
            private void Update_Purchases_TotalAmount(global::System.Decimal obj, int phase)
            {
                    Update_Ixvinix_Windows_Format_M_Money_1885790605(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_Money_1885790605(int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Money_1885790605"] = Invoke_Ixvinix_Windows_Format_M_Money_1885790605;
                }
            }
            /// <summary>
            /// The tax amount is shown through its own money-format entry, which has a separate key
            /// from the total and the subtotal.
            /// </summary>
            private void Update_Purchases_TaxAmount(global::System.Decimal obj, int phase)
            {
                    Update_Ixvinix_Windows_Format_M_Money_564150940(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_Money_564150940(int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Money_564150940"] = Invoke_Ixvinix_Windows_Format_M_Money_564150940;
                }
            }
            /// <summary>
            /// The subtotal has a third money-format key. The three amounts never share a pending
            /// entry.
            /// </summary>
            private void Update_Purchases_Subtotal(global::System.Decimal obj, int phase)
            {
                    Update_Ixvinix_Windows_Format_M_Money_1213916261(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_Money_1213916261(int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Money_1213916261"] = Invoke_Ixvinix_Windows_Format_M_Money_1213916261;
                }
            }
            private void Update_Purchases_Lines(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.PurchaseLineEditor> obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(this.obj448, obj, null);

                }
            }
            /// <summary>
            /// HasLines reaches the screen only through the queued WhenFalse function, not through
            /// a direct setter.
            /// </summary>
            private void Update_Purchases_HasLines(global::System.Boolean obj, int phase)
            {
                    Update_Ixvinix_Windows_Format_M_WhenFalse_563041776(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_WhenFalse_563041776(int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenFalse_563041776"] = Invoke_Ixvinix_Windows_Format_M_WhenFalse_563041776;
                }
            }
            private void Update_Purchases_SearchTerm(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(this.obj464, obj, null);

                }
            }
            private void Update_Purchases_SearchResults(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Application.Catalog.ProductSummary> obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(this.obj465, obj, null);

                }
            }
            private void Update_Purchases_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.PurchaseRow> obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(this.obj470, obj, null);

                }
            }
            /// <summary>
            /// HasMore controls whether obj471 is visible. The same element receives
            /// LoadMoreCommand, so the load-more button is hidden once no more rows exist.
            /// </summary>
            private void Update_Purchases_HasMore(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    Update_Purchases_HasMore_Cast_HasMore_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Purchases_HasMore_Cast_HasMore_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj471, obj);

                }
            }
            /// <summary>
            /// obj471 is the element whose visibility comes from HasMore.
            /// </summary>
            private void Update_Purchases_LoadMoreCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj471, obj, null);

                }
            }
            /// <summary>
            /// As with OwedNotice, the WhenText function is queued only for non-null text, while
            /// the TextBlock is always assigned.
            /// </summary>
            private void Update_Purchases_StatusMessage(global::System.String obj, int phase)
            {
                if (obj != null)
                {
                    Update_Ixvinix_Windows_Format_M_WhenText_4235188868(phase);
                }
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj486, obj, null);

                }
            }
            private void Update_Ixvinix_Windows_Format_M_WhenText_4235188868(int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenText_4235188868"] = Invoke_Ixvinix_Windows_Format_M_WhenText_4235188868;
                }
            }
            private void Update_Purchases_ListSearch(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(this.obj487, obj, null);

                }
            }
            /// <summary>
            /// The period choices fill obj488, whose SelectedItem is ListPeriod. The selected
            /// string must be one of these items to appear as selected.
            /// </summary>
            private void Update_Ixvinix_Windows_ViewModels_PurchasesViewModel_Periods(global::System.Collections.Generic.IReadOnlyList<global::System.String> obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(this.obj488, obj, null);

                }
            }
            private void Update_Purchases_ListPeriod(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(this.obj488, obj, null);

                }
            }
            /// <summary>
            /// The paid filter choices fill obj489. ListPaid selects among them by string.
            /// </summary>
            private void Update_Ixvinix_Windows_ViewModels_PurchasesViewModel_PaidChoices(global::System.Collections.Generic.IReadOnlyList<global::System.String> obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(this.obj489, obj, null);

                }
            }
            private void Update_Purchases_ListPaid(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(this.obj489, obj, null);

                }
            }
            /// <summary>
            /// MethodChoices is an ObservableCollection, unlike the fixed period, paid and sort
            /// lists, so its entries can change without reassigning the source.
            /// </summary>
            private void Update_Purchases_MethodChoices(global::System.Collections.ObjectModel.ObservableCollection<global::System.String> obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(this.obj490, obj, null);

                }
            }
            private void Update_Purchases_ListMethod(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(this.obj490, obj, null);

                }
            }
            /// <summary>
            /// The sort choices fill obj491, the selector whose SelectedItem is ListSort.
            /// </summary>
            private void Update_Ixvinix_Windows_ViewModels_PurchasesViewModel_SortChoices(global::System.Collections.Generic.IReadOnlyList<global::System.String> obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(this.obj491, obj, null);

                }
            }
            private void Update_Purchases_ListSort(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(this.obj491, obj, null);

                }
            }
            /// <summary>
            /// The same count text is written to two TextBlocks (obj492 and obj498), so both stay
            /// in step from a single property.
            /// </summary>
            private void Update_Purchases_CountText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj492, obj, null);
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj498, obj, null);

                }
            }
            private void Update_Purchases_SummaryAverage(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj493, obj, null);

                }
            }
            private void Update_Purchases_SummaryOwed(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj494, obj, null);

                }
            }
            private void Update_Purchases_SummaryLabel(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj495, obj, null);

                }
            }
            private void Update_Purchases_SummaryTotal(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj496, obj, null);

                }
            }
            private void Update_Purchases_SummaryChange(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj497, obj, null);

                }
            }
            private void Update_Purchases_BeginPurchaseCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(this.obj499, obj, null);

                }
            }
            /// <summary>
            /// Assigning the same key to PendingFunctionBindings twice leaves a single entry, so
            /// the function is run once.
            /// </summary>
            private void Update_Ixvinix_Windows_Format_M_Allowed_1416098788(int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed_1416098788"] = Invoke_Ixvinix_Windows_Format_M_Allowed_1416098788;
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed_1416098788"] = Invoke_Ixvinix_Windows_Format_M_Allowed_1416098788;
                }
            }
            /// <summary>
            /// Sends a new ReportsViewModel (or null) to every reports-screen target. Listeners are
            /// re-pointed before the null check, so a null view model still detaches the old one.
            /// </summary>
            private void Update_Reports(global::Ixvinix.Windows.ViewModels.ReportsViewModel obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_Reports(obj);
                if (obj != null)
                {
                    // The mask evaluates to NOT_PHASED | DATA_CHANGED | 1, because 1 << 1-1 is 1
                    // << 0.
                    if ((phase & ((1 << 1-1) | NOT_PHASED | DATA_CHANGED)) != 0)
                    {
                        Update_Reports_IsGallery(obj.IsGallery, phase);
                        Update_Reports_IsOpen(obj.IsOpen, phase);
                        Update_Reports_RangeText(obj.RangeText, phase);
                        Update_Reports_StatusMessage(obj.StatusMessage, phase);
                        Update_Reports_ShowEngineReport(obj.ShowEngineReport, phase);
                        Update_Reports_ShowSummary(obj.ShowSummary, phase);
                        Update_Reports_ShowProducts(obj.ShowProducts, phase);
                        Update_Reports_ShowDeadStock(obj.ShowDeadStock, phase);
                    }
                    // DeadStock and Products are list sources, so only the first pass or phase 0
                    // reassigns them.
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Reports_DeadStock(obj.DeadStock, phase);
                        Update_Reports_Products(obj.Products, phase);
                    }
                    if ((phase & ((1 << 1-1) | NOT_PHASED | DATA_CHANGED)) != 0)
                    {
                        Update_Reports_ShowPayments(obj.ShowPayments, phase);
                        Update_Reports_ShowCategories(obj.ShowCategories, phase);
                        Update_Reports_ShowValuation(obj.ShowValuation, phase);
                        Update_Reports_ValuationDetail(obj.ValuationDetail, phase);
                        Update_Reports_ValuationAtRetail(obj.ValuationAtRetail, phase);
                        Update_Reports_ValuationAtCost(obj.ValuationAtCost, phase);
                    }
                    // The categories, payments and statement sources are also reassigned only on
                    // the first pass or phase 0, not on change notifications.
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Reports_Categories(obj.Categories, phase);
                        Update_Reports_Payments(obj.Payments, phase);
                        Update_Reports_Statement(obj.Statement, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_Reports_AverageSale(obj.AverageSale, phase);
                        Update_Reports_OrdersText(obj.OrdersText, phase);
                        Update_Reports_NetRevenue(obj.NetRevenue, phase);
                        Update_Reports_NetProfit(obj.NetProfit, phase);
                        Update_Reports_ReportTitle(obj.ReportTitle, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Reports_ReportFigures(obj.ReportFigures, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_Reports_ReportMessage(obj.ReportMessage, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Reports_ReportHeaders(obj.ReportHeaders, phase);
                        Update_Reports_ReportRows(obj.ReportRows, phase);
                        Update_Reports_SetPeriodCommand(obj.SetPeriodCommand, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_Reports_CustomFrom(obj.CustomFrom, phase);
                        Update_Reports_CustomTo(obj.CustomTo, phase);
                        Update_Reports_ReportPlanNote(obj.ReportPlanNote, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Reports_Groups(obj.Groups, phase);
                        Update_Reports_BackCommand(obj.BackCommand, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_Reports_OpenTitle(obj.OpenTitle, phase);
                    }
                }
            }
            /// <summary>
            /// The gallery and the open report are driven by two separate bools. The view model
            /// must keep them apart, or both panels can show or both hide.
            /// </summary>
            private void Update_Reports_IsGallery(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    Update_Reports_IsGallery_Cast_IsGallery_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Reports_IsGallery_Cast_IsGallery_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj500, obj);

                }
            }
            private void Update_Reports_IsOpen(global::System.Boolean obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    Update_Reports_IsOpen_Cast_IsOpen_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            /// <summary>
            /// One IsOpen value sets the visibility of two elements (obj501 and obj588), so they
            /// always show and hide together.
            /// </summary>
            private void Update_Reports_IsOpen_Cast_IsOpen_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj501, obj);
                XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj588, obj);

                }
            }
        }
    }
}
