#pragma warning disable 1591

namespace Ixvinix.Windows
{
    /// <summary>
    /// MainWindow
    /// </summary>
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        /// <summary>
        /// MainWindow_obj1_Bindings
        /// </summary>
        private partial class MainWindow_obj1_Bindings : global::Microsoft.UI.Xaml.Markup.IComponentConnector, MainWindow.IMainWindow_Bindings
        {
            // Update methods for each path node used in binding steps.
            private void Update_Quotations(global::Ixvinix.Windows.ViewModels.QuotationsViewModel obj, int phase)
            {
                // Runs before the null check, so the child listeners are refreshed even when the
                // quotations view model is null. None of the setters below run in that case, so
                // the controls keep whatever they last showed.
                this.bindingsTracking.UpdateChildListeners_Quotations(obj);
                if (obj != null)
                {
                    // Scalar values are refreshed on the no-binding and data-context phases.
                    // Collections and commands, in the blocks that alternate with these, are
                    // pushed only on the data-context and initial phases, so their instances are
                    // not re-pushed on the no-binding phase.
                    if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                    {
                        Update_Quotations_IsListShown(obj.IsListShown, phase);
                        Update_Quotations_IsFormOpen(obj.IsFormOpen, phase);
                        Update_Quotations_FormTitle(obj.FormTitle, phase);
                    }
                    if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                    {
                        // The customer list is assigned before SelectedCustomer is set below, so
                        // the item being selected is already among the items of the selector.
                        Update_Quotations_Customers(obj.Customers, phase);
                    }
                    if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                    {
                        Update_Quotations_SelectedCustomer(obj.SelectedCustomer, phase);
                        Update_Quotations_ValidUntil(obj.ValidUntil, phase);
                        Update_Quotations_DiscountText(obj.DiscountText, phase);
                        Update_Quotations_Note(obj.Note, phase);
                        Update_Quotations_FormError(obj.FormError, phase);
                        Update_Quotations_IsBusy(obj.IsBusy, phase);
                    }
                    if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                    {
                        // Commands are bound only on the data-context and initial phases.
                        // Replacing CancelFormCommand or SaveCommand later is not picked up by the
                        // scalar refresh blocks.
                        Update_Quotations_CancelFormCommand(obj.CancelFormCommand, phase);
                        Update_Quotations_SaveCommand(obj.SaveCommand, phase);
                    }
                    if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                    {
                        Update_Quotations_TotalText(obj.TotalText, phase);
                    }
                    if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                    {
                        Update_Quotations_Lines(obj.Lines, phase);
                    }
                    if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                    {
                        // HasLines and SearchTerm are refreshed together with the other scalars,
                        // after Lines has been bound.
                        Update_Quotations_HasLines(obj.HasLines, phase);
                        Update_Quotations_SearchTerm(obj.SearchTerm, phase);
                    }
                    if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                    {
                        // Search results are bound before StatusMessage, whose format function is
                        // queued rather than applied at once.
                        Update_Quotations_SearchResults(obj.SearchResults, phase);
                    }
                    if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                    {
                        Update_Quotations_StatusMessage(obj.StatusMessage, phase);
                    }
                    if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                    {
                        Update_Quotations_Rows(obj.Rows, phase);
                    }
                    if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                    {
                        Update_Quotations_CountText(obj.CountText, phase);
                    }
                    if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                    {
                        Update_Quotations_BeginQuoteCommand(obj.BeginQuoteCommand, phase);
                    }
                }
            }
            /// <summary>
            /// Maps true to Visible and false to Collapsed, so a hidden list takes no layout space.
            /// </summary>
            private void Update_Quotations_IsListShown(global::System.Boolean obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    Update_Quotations_IsListShown_Cast_IsListShown_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Quotations_IsListShown_Cast_IsListShown_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1158, obj);
                }
            }
            private void Update_Quotations_IsFormOpen(global::System.Boolean obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    Update_Quotations_IsFormOpen_Cast_IsFormOpen_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Quotations_IsFormOpen_Cast_IsFormOpen_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1159, obj);
                }
            }
            private void Update_Quotations_FormTitle(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1160, obj, null );
                }
            }
            /// <summary>
            /// Writes the items of obj1161, the same selector whose SelectedItem is set by
            /// Update_Quotations_SelectedCustomer.
            /// </summary>
            private void Update_Quotations_Customers(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Application.Sales.CustomerRecord> obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1161, obj, null );
                }
            }
            /// <summary>
            /// Targets obj1161, the same control that received Customers as its items.
            /// </summary>
            private void Update_Quotations_SelectedCustomer(global::Ixvinix.Application.Sales.CustomerRecord obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj1161, obj, null );
                }
            }
            /// <summary>
            /// A null ValidUntil is passed through to the date picker as is.
            /// </summary>
            private void Update_Quotations_ValidUntil(global::System.Nullable<global::System.DateTimeOffset> obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_CalendarDatePicker_Date(obj1162, obj, null );
                }
            }
            private void Update_Quotations_DiscountText(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj1163, obj, null );
                }
            }
            private void Update_Quotations_Note(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj1164, obj, null );
                }
            }
            private void Update_Quotations_FormError(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1165, obj, null );
                }
            }
            /// <summary>
            /// IsBusy only toggles the visibility of obj1166, so true shows it and false collapses
            /// it.
            /// </summary>
            private void Update_Quotations_IsBusy(global::System.Boolean obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    Update_Quotations_IsBusy_Cast_IsBusy_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Quotations_IsBusy_Cast_IsBusy_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1166, obj);
                }
            }
            private void Update_Quotations_CancelFormCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj1167, obj, null );
                }
            }
            private void Update_Quotations_SaveCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj1168, obj, null );
                }
            }
            private void Update_Quotations_TotalText(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1169, obj, null );
                }
            }
            /// <summary>
            /// The quote line editors are bound to obj1172 only on the data-context and initial
            /// phases.
            /// </summary>
            private void Update_Quotations_Lines(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.QuoteLineEditor> obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1172, obj, null );
                }
            }
            /// <summary>
            /// The bool value is not forwarded. Only the WhenFalse function binding is queued, and
            /// it reads the value when it is invoked.
            /// </summary>
            private void Update_Quotations_HasLines(global::System.Boolean obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_WhenFalse_3647265753(phase);
            }
            /// <summary>
            /// Keyed by a fixed name in PendingFunctionBindings, so repeated updates overwrite one
            /// entry instead of queuing several calls.
            /// </summary>
            private void Update_Ixvinix_Windows_Format_M_WhenFalse_3647265753(int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    this.PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenFalse_3647265753"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenFalse_3647265753);
                }
            }
            private void Update_Quotations_SearchTerm(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj1184, obj, null );
                }
            }
            private void Update_Quotations_SearchResults(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Application.Catalog.ProductSummary> obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1185, obj, null );
                }
            }
            /// <summary>
            /// When StatusMessage is null, the WhenText function binding is not queued. The plain
            /// text of obj1190 is still set to null below.
            /// </summary>
            private void Update_Quotations_StatusMessage(global::System.String obj, int phase)
            {
                if (obj != null)
                {
                    Update_Ixvinix_Windows_Format_M_WhenText_484110485(phase);
                }
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    // Runs whether or not obj is null, so a null message still clears the text
                    // block.
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1190, obj, null );
                }
            }
            private void Update_Ixvinix_Windows_Format_M_WhenText_484110485(int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    this.PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenText_484110485"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenText_484110485);
                }
            }
            private void Update_Quotations_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.QuoteRow> obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1191, obj, null );
                }
            }
            private void Update_Quotations_CountText(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1207, obj, null );
                }
            }
            private void Update_Quotations_BeginQuoteCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj1208, obj, null );
                }
            }
            /// <summary>
            /// Queues the Allowed function under its own key, with the same phase rule as the other
            /// function bindings.
            /// </summary>
            private void Update_Ixvinix_Windows_Format_M_Allowed_1700507603(int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    this.PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed_1700507603"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_Allowed_1700507603);
                }
            }
            /// <summary>
            /// Mirrors Update_Quotations for the supplier-return screen. Listeners are refreshed
            /// first, even for a null view model, and nothing is set when obj is null.
            /// </summary>
            private void Update_PurchaseReturns(global::Ixvinix.Windows.ViewModels.PurchaseReturnsViewModel obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_PurchaseReturns(obj);
                if (obj != null)
                {
                    if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                    {
                        Update_PurchaseReturns_IsListShown(obj.IsListShown, phase);
                        Update_PurchaseReturns_IsFormOpen(obj.IsFormOpen, phase);
                        Update_PurchaseReturns_FormTitle(obj.FormTitle, phase);
                    }
                    if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                    {
                        // Suppliers is bound before SelectedSupplier so the selection lands on an
                        // item already present in obj1212.
                        Update_PurchaseReturns_Suppliers(obj.Suppliers, phase);
                    }
                    if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                    {
                        Update_PurchaseReturns_SelectedSupplier(obj.SelectedSupplier, phase);
                    }
                    if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                    {
                        // Purchases is bound before SelectedPurchase and PurchaseHint, which both
                        // depend on it being present.
                        Update_PurchaseReturns_Purchases(obj.Purchases, phase);
                    }
                    if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                    {
                        Update_PurchaseReturns_SelectedPurchase(obj.SelectedPurchase, phase);
                        Update_PurchaseReturns_PurchaseHint(obj.PurchaseHint, phase);
                    }
                    if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                    {
                        // Reasons must be in place before SelectedReason is set on the same
                        // selector, obj1215.
                        Update_PurchaseReturns_Reasons(obj.Reasons, phase);
                    }
                    if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                    {
                        Update_PurchaseReturns_SelectedReason(obj.SelectedReason, phase);
                        // IsOtherReason and OtherReasonText both target obj1216. One sets its
                        // visibility, the other its text.
                        Update_PurchaseReturns_IsOtherReason(obj.IsOtherReason, phase);
                        Update_PurchaseReturns_OtherReasonText(obj.OtherReasonText, phase);
                        Update_PurchaseReturns_RefundText(obj.RefundText, phase);
                    }
                    if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                    {
                        // PaymentMethods is bound before SelectedPaymentMethod on obj1218, for the
                        // same ordering reason as the other selectors.
                        Update_PurchaseReturns_PaymentMethods(obj.PaymentMethods, phase);
                    }
                    if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                    {
                        Update_PurchaseReturns_SelectedPaymentMethod(obj.SelectedPaymentMethod, phase);
                        Update_PurchaseReturns_FormError(obj.FormError, phase);
                        Update_PurchaseReturns_IsBusy(obj.IsBusy, phase);
                    }
                    if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                    {
                        Update_PurchaseReturns_CancelFormCommand(obj.CancelFormCommand, phase);
                    }
                    if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                    {
                        Update_PurchaseReturns_SaveText(obj.SaveText, phase);
                        // LinesTotal is a decimal. It reaches the screen only through the queued
                        // Money function binding, never as a direct text write.
                        Update_PurchaseReturns_LinesTotal(obj.LinesTotal, phase);
                    }
                    if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                    {
                        Update_PurchaseReturns_Lines(obj.Lines, phase);
                    }
                    if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                    {
                        Update_PurchaseReturns_HasLines(obj.HasLines, phase);
                        Update_PurchaseReturns_SearchTerm(obj.SearchTerm, phase);
                    }
                    if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                    {
                        // SearchResults and Rows share a block because both are collections bound
                        // on the data-context and initial phases.
                        Update_PurchaseReturns_SearchResults(obj.SearchResults, phase);
                        Update_PurchaseReturns_Rows(obj.Rows, phase);
                    }
                    if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                    {
                        Update_PurchaseReturns_StatusMessage(obj.StatusMessage, phase);
                        // ListSearch is a text box. ListPeriod, ListStatus and ListSort set
                        // SelectedItem on three separate selectors.
                        Update_PurchaseReturns_ListSearch(obj.ListSearch, phase);
                        Update_PurchaseReturns_ListPeriod(obj.ListPeriod, phase);
                        Update_PurchaseReturns_ListStatus(obj.ListStatus, phase);
                        Update_PurchaseReturns_ListSort(obj.ListSort, phase);
                        // CountText feeds two text blocks.
                        Update_PurchaseReturns_CountText(obj.CountText, phase);
                        Update_PurchaseReturns_SummaryLabel(obj.SummaryLabel, phase);
                        Update_PurchaseReturns_SummaryTotal(obj.SummaryTotal, phase);
                        Update_PurchaseReturns_SummaryChange(obj.SummaryChange, phase);
                    }
                    if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                    {
                        Update_PurchaseReturns_BeginReturnCommand(obj.BeginReturnCommand, phase);
                    }
                }
            }
            private void Update_PurchaseReturns_IsListShown(global::System.Boolean obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    Update_PurchaseReturns_IsListShown_Cast_IsListShown_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_PurchaseReturns_IsListShown_Cast_IsListShown_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1209, obj);
                }
            }
            private void Update_PurchaseReturns_IsFormOpen(global::System.Boolean obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    Update_PurchaseReturns_IsFormOpen_Cast_IsFormOpen_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_PurchaseReturns_IsFormOpen_Cast_IsFormOpen_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1210, obj);
                }
            }
            private void Update_PurchaseReturns_FormTitle(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1211, obj, null );
                }
            }
            private void Update_PurchaseReturns_Suppliers(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Application.Purchasing.SupplierRecord> obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1212, obj, null );
                }
            }
            /// <summary>
            /// Targets obj1212, the selector whose items come from Suppliers.
            /// </summary>
            private void Update_PurchaseReturns_SelectedSupplier(global::Ixvinix.Application.Purchasing.SupplierRecord obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj1212, obj, null );
                }
            }
            private void Update_PurchaseReturns_Purchases(global::System.Collections.ObjectModel.ObservableCollection<global::System.String> obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1213, obj, null );
                }
            }
            /// <summary>
            /// Purchases holds strings, so the selection matches by string value.
            /// </summary>
            private void Update_PurchaseReturns_SelectedPurchase(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj1213, obj, null );
                }
            }
            /// <summary>
            /// A null hint skips queuing the WhenText function, but the text of obj1214 is still
            /// written, and cleared when null.
            /// </summary>
            private void Update_PurchaseReturns_PurchaseHint(global::System.String obj, int phase)
            {
                if (obj != null)
                {
                    Update_Ixvinix_Windows_Format_M_WhenText_2273848833(phase);
                }
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1214, obj, null );
                }
            }
            /// <summary>
            /// Uses its own key, distinct from the StatusMessage WhenText entries, so the two
            /// screens do not overwrite each other's pending calls.
            /// </summary>
            private void Update_Ixvinix_Windows_Format_M_WhenText_2273848833(int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    this.PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenText_2273848833"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenText_2273848833);
                }
            }
            /// <summary>
            /// Reasons is a read-only list rather than an observable collection, so changes inside
            /// the list are not announced to the selector.
            /// </summary>
            private void Update_PurchaseReturns_Reasons(global::System.Collections.Generic.IReadOnlyList<global::System.String> obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1215, obj, null );
                }
            }
            private void Update_PurchaseReturns_SelectedReason(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj1215, obj, null );
                }
            }
            /// <summary>
            /// Maps true to Visible and false to Collapsed for obj1216, the text box that holds
            /// OtherReasonText.
            /// </summary>
            private void Update_PurchaseReturns_IsOtherReason(global::System.Boolean obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    Update_PurchaseReturns_IsOtherReason_Cast_IsOtherReason_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_PurchaseReturns_IsOtherReason_Cast_IsOtherReason_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1216, obj);
                }
            }
            /// <summary>
            /// Sets the text of obj1216 whether or not it is currently visible.
            /// </summary>
            private void Update_PurchaseReturns_OtherReasonText(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj1216, obj, null );
                }
            }
            private void Update_PurchaseReturns_RefundText(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj1217, obj, null );
                }
            }
            private void Update_PurchaseReturns_PaymentMethods(global::System.Collections.ObjectModel.ObservableCollection<global::System.String> obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1218, obj, null );
                }
            }
            private void Update_PurchaseReturns_SelectedPaymentMethod(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj1218, obj, null );
                }
            }
            private void Update_PurchaseReturns_FormError(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1219, obj, null );
                }
            }
            private void Update_PurchaseReturns_IsBusy(global::System.Boolean obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    Update_PurchaseReturns_IsBusy_Cast_IsBusy_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_PurchaseReturns_IsBusy_Cast_IsBusy_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1220, obj);
                }
            }
            private void Update_PurchaseReturns_CancelFormCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj1221, obj, null );
                }
            }
            /// <summary>
            /// SaveText is written as button content rather than text, so it goes through the
            /// ContentControl setter.
            /// </summary>
            private void Update_PurchaseReturns_SaveText(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj1222, obj, null );
                }
            }
            /// <summary>
            /// The decimal value is not used here. The Money function binding is queued and reads
            /// LinesTotal when it is invoked.
            /// </summary>
            private void Update_PurchaseReturns_LinesTotal(global::System.Decimal obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_Money_364759506(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_Money_364759506(int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    this.PendingFunctionBindings["Ixvinix_Windows_Format_M_Money_364759506"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_Money_364759506);
                }
            }
            private void Update_PurchaseReturns_Lines(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.PurchaseReturnLineEditor> obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1227, obj, null );
                }
            }
            /// <summary>
            /// Like the quotation screen, HasLines only queues its WhenFalse function, under a
            /// separate key.
            /// </summary>
            private void Update_PurchaseReturns_HasLines(global::System.Boolean obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_WhenFalse_2200357226(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_WhenFalse_2200357226(int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    this.PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenFalse_2200357226"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenFalse_2200357226);
                }
            }
            private void Update_PurchaseReturns_SearchTerm(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj1239, obj, null );
                }
            }
            private void Update_PurchaseReturns_SearchResults(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Application.Catalog.ProductSummary> obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1240, obj, null );
                }
            }
            private void Update_PurchaseReturns_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.PurchaseReturnRow> obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1245, obj, null );
                }
            }
            /// <summary>
            /// A null message skips queuing the WhenText function but still clears the text of
            /// obj1259.
            /// </summary>
            private void Update_PurchaseReturns_StatusMessage(global::System.String obj, int phase)
            {
                if (obj != null)
                {
                    Update_Ixvinix_Windows_Format_M_WhenText_340841930(phase);
                }
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1259, obj, null );
                }
            }
            private void Update_Ixvinix_Windows_Format_M_WhenText_340841930(int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    this.PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenText_340841930"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenText_340841930);
                }
            }
            private void Update_PurchaseReturns_ListSearch(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj1260, obj, null );
                }
            }
            private void Update_PurchaseReturns_ListPeriod(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj1261, obj, null );
                }
            }
            private void Update_PurchaseReturns_ListStatus(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj1262, obj, null );
                }
            }
            private void Update_PurchaseReturns_ListSort(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj1263, obj, null );
                }
            }
            /// <summary>
            /// Both obj1264 and obj1268 show the same count, so they always match after this phase.
            /// </summary>
            private void Update_PurchaseReturns_CountText(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1264, obj, null );
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1268, obj, null );
                }
            }
            /// <summary>
            /// SummaryLabel, SummaryTotal and SummaryChange are already strings and go straight
            /// into their text blocks.
            /// </summary>
            private void Update_PurchaseReturns_SummaryLabel(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1265, obj, null );
                }
            }
            private void Update_PurchaseReturns_SummaryTotal(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1266, obj, null );
                }
            }
            private void Update_PurchaseReturns_SummaryChange(global::System.String obj, int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1267, obj, null );
                }
            }
            /// <summary>
            /// Bound only on the data-context and initial phases, like the other commands.
            /// </summary>
            private void Update_PurchaseReturns_BeginReturnCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand obj, int phase)
            {
                if ((phase & (DataContextChangedPhase | InitialPhase )) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj1269, obj, null );
                }
            }
            /// <summary>
            /// Queues the Allowed function for this screen under its own key, with the same phase
            /// rule.
            /// </summary>
            private void Update_Ixvinix_Windows_Format_M_Allowed_3803579662(int phase)
            {
                if ((phase & (NoBindingPhase | DataContextChangedPhase )) != 0)
                {
                    this.PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed_3803579662"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_Allowed_3803579662);
                }
            }
        }
    }
}

#pragma warning restore 1591
