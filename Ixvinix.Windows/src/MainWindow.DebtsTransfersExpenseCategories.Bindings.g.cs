using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Data;
using Ixvinix.Windows.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Ixvinix.Windows
{
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class MainWindow_obj1_Bindings : global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            private void Update_ShiftHistory_HasSelection_Cast_HasSelection_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                // The visibility is pushed when bit 0, bit 31 or bit 30 of the phase is set. Any
                // other phase value leaves the element as it was.
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1044, obj);
                }
            }
            private void Update_ShiftHistory_Entries(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.ShiftEntryRow> obj, int phase)
            {
                // Item sources react only to bits 0 and 31, not to bit 30. A phase that carries
                // only bit 30 refreshes texts and visibilities but does not re-assign this list.
                // Changes inside the collection itself still reach the list through the
                // ObservableCollection's own notifications.
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1045, obj, null);
                }
            }
            private void Update_ShiftHistory_Figures(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.ShiftFigure> obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1052, obj, null);
                }
            }
            private void Update_ShiftHistory_VarianceText(string obj, int phase)
            {
                // A null text does not register the formatting function, but the TextBlock below
                // is still set, with null. Only a non-null string queues the function evaluation.
                if (obj != null) 
                {
                    this.Update_Ixvinix_Windows_Format_M_WhenText_3985858533(phase);
                }
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1053, obj, null);
                }
            }
            private void Update_Ixvinix_Windows_Format_M_WhenText_3985858533(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    // The entry is keyed by name, so repeated updates within one pass replace the
                    // delegate instead of queueing it twice. The function is evaluated later, when
                    // the pending entries are processed, not here.
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenText_3985858533"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenText_3985858533);
                }
            }
            private void Update_ShiftHistory_CanCloseSelected(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    // True maps to Visible and false to Collapsed. There is no Hidden state, so a
                    // false value removes the element from layout rather than just hiding it.
                    this.Update_ShiftHistory_CanCloseSelected_Cast_CanCloseSelected_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ShiftHistory_CanCloseSelected_Cast_CanCloseSelected_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1054, obj);
                }
            }
            private void Update_ShiftHistory_CountText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1066, obj, null);
                }
            }
            private void Update_ExpenseCategories(global::Ixvinix.Windows.ViewModels.ExpenseCategoriesViewModel obj, int phase)
            {
                // Child listeners are re-pointed before the null check. A null view model
                // therefore still detaches the listeners from the previous one, while the guarded
                // updates below are skipped. In that case every target keeps the last value it was
                // given.
                bindingsTracking.UpdateChildListeners_ExpenseCategories(obj);
                if (obj is not null)
                {
                    // The masks alternate by property kind. Texts, selections and flags accept
                    // bits 0, 31 and 30. Collections and commands accept only bits 0 and 31. Keep
                    // a new property in the group that matches its kind.
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        this.Update_ExpenseCategories_StatusMessage(obj.StatusMessage, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        // Rows must be assigned before Selected below. If the selection were set
                        // first, the list would not yet contain the item, and it could not select
                        // it.
                        this.Update_ExpenseCategories_Rows(obj.Rows, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        // This call writes SelectedItem to the same list control that Rows fills.
                        // That is why it follows the Rows call and is never merged with it.
                        this.Update_ExpenseCategories_Selected(obj.Selected, phase);
                        this.Update_ExpenseCategories_FormTitle(obj.FormTitle, phase);
                        this.Update_ExpenseCategories_Name(obj.Name, phase);
                        this.Update_ExpenseCategories_Description(obj.Description, phase);
                        this.Update_ExpenseCategories_FormError(obj.FormError, phase);
                        this.Update_ExpenseCategories_SaveText(obj.SaveText, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        this.Update_ExpenseCategories_SaveCommand(obj.SaveCommand, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        this.Update_ExpenseCategories_IsEditing(obj.IsEditing, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        this.Update_ExpenseCategories_NewCommand(obj.NewCommand, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        this.Update_ExpenseCategories_CountText(obj.CountText, phase);
                    }
                }
            }
            private void Update_ExpenseCategories_StatusMessage(string obj, int phase)
            {
                if (obj != null) 
                {
                    this.Update_Ixvinix_Windows_Format_M_WhenText_2854858636(phase);
                }
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1067, obj, null);
                }
            }
            private void Update_Ixvinix_Windows_Format_M_WhenText_2854858636(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenText_2854858636"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenText_2854858636);
                }
            }
            private void Update_ExpenseCategories_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.ExpenseCategoryRow> obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1068, obj, null);
                }
            }
            private void Update_ExpenseCategories_Selected(global::Ixvinix.Windows.ViewModels.ExpenseCategoryRow obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    // This is the same target as the ItemsSource setter for Rows. A selected row
                    // that is not in the current Rows collection cannot be shown as selected.
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj1068, obj, null);
                }
            }
            private void Update_ExpenseCategories_FormTitle(string obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1069, obj, null);
                }
            }
            private void Update_ExpenseCategories_Name(string obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    // The TextBox receives the view-model value on each qualifying phase. Text
                    // typed by the user is replaced whenever Name is pushed again.
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj1070, obj, null);
                }
            }
            private void Update_ExpenseCategories_Description(string obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj1071, obj, null);
                }
            }
            private void Update_ExpenseCategories_FormError(string obj, int phase)
            {
                if (obj != null) 
                {
                    // The formatting function is registered only for a non-null error. A null
                    // error clears the TextBlock without re-running the function.
                    this.Update_Ixvinix_Windows_Format_M_WhenText_2051020823(phase);
                }
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1072, obj, null);
                }
            }
            private void Update_Ixvinix_Windows_Format_M_WhenText_2051020823(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenText_2051020823"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenText_2051020823);
                }
            }
            private void Update_ExpenseCategories_SaveText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    // The same button receives its caption here and its command in the SaveCommand
                    // update. Both must point at the same target for the label to match the
                    // action.
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj1073, obj, null);
                }
            }
            private void Update_ExpenseCategories_SaveCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    // Commands are re-assigned only on bits 0 and 31. A command instance swapped
                    // at runtime under a bit-30-only phase would not reach the button.
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj1073, obj, null);
                }
            }
            private void Update_ExpenseCategories_IsEditing(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    this.Update_ExpenseCategories_IsEditing_Cast_IsEditing_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_ExpenseCategories_IsEditing_Cast_IsEditing_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1074, obj);
                }
            }
            private void Update_ExpenseCategories_NewCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj1075, obj, null);
                }
            }
            /// <summary>
            /// These Allowed registrations have no caller in this part. They queue only when
            /// invoked with a qualifying phase.
            /// </summary>
            private void Update_Ixvinix_Windows_Format_M_Allowed_999248124(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed_999248124"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_Allowed_999248124);
                }
            }
            private void Update_Ixvinix_Windows_Format_M_Allowed_117261545(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed_117261545"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_Allowed_117261545);
                }
            }
            private void Update_ExpenseCategories_CountText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1083, obj, null);
                }
            }
            private void Update_Transfers(global::Ixvinix.Windows.ViewModels.TransfersViewModel obj, int phase)
            {
                // The same order applies as for expense categories. Listeners are updated first,
                // then the null guard skips all pushes for a missing view model.
                bindingsTracking.UpdateChildListeners_Transfers(obj);
                if (obj is not null)
                {
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        // IsListShown and IsFormOpen drive two separate elements. Both are pushed
                        // in the same pass so that the list and the form switch together.
                        this.Update_Transfers_IsListShown(obj.IsListShown, phase);
                        this.Update_Transfers_IsFormOpen(obj.IsFormOpen, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        // Destinations must be filled before SelectedDestination below, because
                        // both target the same selector.
                        this.Update_Transfers_Destinations(obj.Destinations, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        this.Update_Transfers_SelectedDestination(obj.SelectedDestination, phase);
                        this.Update_Transfers_Note(obj.Note, phase);
                        this.Update_Transfers_FormError(obj.FormError, phase);
                        this.Update_Transfers_IsBusy(obj.IsBusy, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        this.Update_Transfers_CancelFormCommand(obj.CancelFormCommand, phase);
                        // Lines sits in the collection group with the cancel command. It is
                        // therefore not refreshed on a bit-30-only phase, unlike HasLines that
                        // follows.
                        this.Update_Transfers_Lines(obj.Lines, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        // HasLines is pushed in the text group but has no direct target.
                        this.Update_Transfers_HasLines(obj.HasLines, phase);
                        this.Update_Transfers_SearchTerm(obj.SearchTerm, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        this.Update_Transfers_SearchResults(obj.SearchResults, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        this.Update_Transfers_StatusMessage(obj.StatusMessage, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        this.Update_Transfers_Rows(obj.Rows, phase);
                        this.Update_Transfers_BeginTransferCommand(obj.BeginTransferCommand, phase);
                    }
                }
            }
            private void Update_Transfers_IsListShown(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    this.Update_Transfers_IsListShown_Cast_IsListShown_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Transfers_IsListShown_Cast_IsListShown_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1084, obj);
                }
            }
            private void Update_Transfers_IsFormOpen(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    this.Update_Transfers_IsFormOpen_Cast_IsFormOpen_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Transfers_IsFormOpen_Cast_IsFormOpen_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1085, obj);
                }
            }
            private void Update_Transfers_Destinations(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Application.Auth.SessionShop> obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1086, obj, null);
                }
            }
            private void Update_Transfers_SelectedDestination(global::Ixvinix.Application.Auth.SessionShop obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj1086, obj, null);
                }
            }
            private void Update_Transfers_Note(string obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj1087, obj, null);
                }
            }
            private void Update_Transfers_FormError(string obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1088, obj, null);
                }
            }
            private void Update_Transfers_IsBusy(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    this.Update_Transfers_IsBusy_Cast_IsBusy_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Transfers_IsBusy_Cast_IsBusy_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1089, obj);
                }
            }
            private void Update_Transfers_CancelFormCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj1090, obj, null);
                }
            }
            private void Update_Transfers_Lines(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.TransferLineEditor> obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1094, obj, null);
                }
            }
            private void Update_Transfers_HasLines(bool obj, int phase)
            {
                // The bool value is not used here, and no phase check guards this call. The check
                // happens inside the registration method, so every HasLines update can queue the
                // WhenFalse function.
                this.Update_Ixvinix_Windows_Format_M_WhenFalse_2837718156(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_WhenFalse_2837718156(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenFalse_2837718156"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenFalse_2837718156);
                }
            }
            private void Update_Transfers_SearchTerm(string obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj1104, obj, null);
                }
            }
            private void Update_Transfers_SearchResults(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Application.Catalog.ProductSummary> obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1105, obj, null);
                }
            }
            private void Update_Transfers_StatusMessage(string obj, int phase)
            {
                if (obj != null) 
                {
                    this.Update_Ixvinix_Windows_Format_M_WhenText_2846418168(phase);
                }
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1110, obj, null);
                }
            }
            private void Update_Ixvinix_Windows_Format_M_WhenText_2846418168(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenText_2846418168"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenText_2846418168);
                }
            }
            private void Update_Transfers_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.TransferRow> obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1111, obj, null);
                }
            }
            private void Update_Transfers_BeginTransferCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj1120, obj, null);
                }
            }
            private void Update_Ixvinix_Windows_Format_M_Allowed_2741985902(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed_2741985902"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_Allowed_2741985902);
                }
            }
            private void Update_Debts(global::Ixvinix.Windows.ViewModels.DebtsViewModel obj, int phase)
            {
                bindingsTracking.UpdateChildListeners_Debts(obj);
                if (obj is not null)
                {
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        this.Update_Debts_StatusMessage(obj.StatusMessage, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        this.Update_Debts_Debtors(obj.Debtors, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        // SelectedDebtor is pushed after Debtors, which fills the same list.
                        // HasSelection and NoSelection are pushed separately. Each drives its own
                        // element, and neither value is derived from the other here.
                        this.Update_Debts_SelectedDebtor(obj.SelectedDebtor, phase);
                        this.Update_Debts_HasSelection(obj.HasSelection, phase);
                        this.Update_Debts_NoSelection(obj.NoSelection, phase);
                        this.Update_Debts_IsCustomerView(obj.IsCustomerView, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        this.Update_Debts_Payments(obj.Payments, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        this.Update_Debts_LinesTitle(obj.LinesTitle, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        this.Update_Debts_UnpaidSales(obj.UnpaidSales, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        this.Update_Debts_PaymentTitle(obj.PaymentTitle, phase);
                        this.Update_Debts_PaymentError(obj.PaymentError, phase);
                        this.Update_Debts_IsBusy(obj.IsBusy, phase);
                        this.Update_Debts_AmountText(obj.AmountText, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        this.Update_Debts_PaymentMethods(obj.PaymentMethods, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        this.Update_Debts_SelectedPaymentMethod(obj.SelectedPaymentMethod, phase);
                        this.Update_Debts_PaymentButton(obj.PaymentButton, phase);
                        this.Update_Debts_TotalText(obj.TotalText, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31))) != 0)
                    {
                        this.Update_Debts_Views(obj.Views, phase);
                    }
                    if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                    {
                        this.Update_Debts_SelectedView(obj.SelectedView, phase);
                    }
                }
            }
            private void Update_Debts_StatusMessage(string obj, int phase)
            {
                if (obj != null) 
                {
                    this.Update_Ixvinix_Windows_Format_M_WhenText_2267570906(phase);
                }
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1121, obj, null);
                }
            }
            private void Update_Ixvinix_Windows_Format_M_WhenText_2267570906(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenText_2267570906"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenText_2267570906);
                }
            }
            private void Update_Debts_Debtors(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.DebtorRow> obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1122, obj, null);
                }
            }
            private void Update_Debts_SelectedDebtor(global::Ixvinix.Windows.ViewModels.DebtorRow obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj1122, obj, null);
                }
            }
            private void Update_Debts_HasSelection(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    this.Update_Debts_HasSelection_Cast_HasSelection_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Debts_HasSelection_Cast_HasSelection_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1123, obj);
                }
            }
            private void Update_Debts_NoSelection(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    this.Update_Debts_NoSelection_Cast_NoSelection_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Debts_NoSelection_Cast_NoSelection_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1124, obj);
                }
            }
            private void Update_Debts_IsCustomerView(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    // One IsCustomerView value sets two elements at once, so both always share the
                    // same visibility.
                    this.Update_Debts_IsCustomerView_Cast_IsCustomerView_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Debts_IsCustomerView_Cast_IsCustomerView_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    // Both elements receive the identical Visibility value in this order.
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1125, obj);
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1126, obj);
                }
            }
            private void Update_Debts_Payments(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.DebtPaymentRow> obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1127, obj, null);
                }
            }
            private void Update_Debts_LinesTitle(string obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1132, obj, null);
                }
            }
            private void Update_Debts_UnpaidSales(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.UnpaidSaleRow> obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1133, obj, null);
                }
            }
            private void Update_Debts_PaymentTitle(string obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1140, obj, null);
                }
            }
            private void Update_Debts_PaymentError(string obj, int phase)
            {
                if (obj != null) 
                {
                    // A non-null payment error queues the formatting function. A null error still
                    // clears the TextBlock.
                    this.Update_Ixvinix_Windows_Format_M_WhenText_3542893137(phase);
                }
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1141, obj, null);
                }
            }
            private void Update_Ixvinix_Windows_Format_M_WhenText_3542893137(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenText_3542893137"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenText_3542893137);
                }
            }
            private void Update_Debts_IsBusy(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    this.Update_Debts_IsBusy_Cast_IsBusy_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_Debts_IsBusy_Cast_IsBusy_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1142, obj);
                }
            }
            private void Update_Debts_AmountText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    // The amount is bound as text, not as a number. Parsing and validation happen
                    // in the view model, so the box shows whatever AmountText holds.
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj1143, obj, null);
                }
            }
            private void Update_Debts_PaymentMethods(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Application.Sales.PaymentMethodOption> obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    // PaymentMethods fills the selector that SelectedPaymentMethod targets. The
                    // collection group runs before the selection group in the Debts update.
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1144, obj, null);
                }
            }
            private void Update_Debts_SelectedPaymentMethod(global::Ixvinix.Application.Sales.PaymentMethodOption obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj1144, obj, null);
                }
            }
            private void Update_Debts_PaymentButton(string obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj1145, obj, null);
                }
            }
            /// <summary>
            /// The AllowedWhen and AllowedUnless registrations share the same numeric suffix but
            /// use separate keys. Queuing one does not replace the other.
            /// </summary>
            private void Update_Ixvinix_Windows_Format_M_AllowedWhen_1170931533(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_AllowedWhen_1170931533"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_AllowedWhen_1170931533);
                }
            }
            private void Update_Ixvinix_Windows_Format_M_AllowedUnless_1170931533(int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_AllowedUnless_1170931533"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_AllowedUnless_1170931533);
                }
            }
            private void Update_Debts_TotalText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1156, obj, null);
                }
            }
            private void Update_Debts_Views(global::System.Collections.Generic.IReadOnlyList<string> obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31))) != 0)
                {
                    // Views is an IReadOnlyList rather than an ObservableCollection. The list will
                    // not follow changes made inside it, only a new list assigned on bit 0 or 31.
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1157, obj, null);
                }
            }
            private void Update_Debts_SelectedView(string obj, int phase)
            {
                if ((phase & ((1 << 0) | (1 << 31) | (1 << 30))) != 0)
                {
                    // SelectedView is a string. It must match an entry in Views to appear as
                    // selected.
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj1157, obj, null);
                }
            }
        }
    }
}
