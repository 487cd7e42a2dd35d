/*
 * Pushes values from the History, Units, Access and PaymentMethods view models into named elements
 * of MainWindow, with one private updater per bound property. An object-level updater such as
 * Update_Units first hands the new instance to bindingsTracking and then, if it is non-null, reads
 * each property and passes it, with the same phase value, to a per-property updater. Each
 * per-property updater tests the phase against a bit mask and then does one of three things: it
 * calls a XamlBindingSetters method on its target element, it converts a Boolean to Visible or
 * Collapsed first, or it stores a delegate in PendingFunctionBindings under a fixed string key.
 * The element fields obj202 and onward and PendingFunctionBindings are state shared by all of
 * these updaters.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;
using global::WinRT;

#pragma warning disable CS0169 // Field is never used
#pragma warning disable CS0414 // Field is assigned but never used
#pragma warning disable CS0108 // Hides inherited member, missing new keyword
#pragma warning disable CS8019 // Unnecessary using directive

namespace Ixvinix.Windows
{
	public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
	{
		private partial class MainWindow_obj1_Bindings : global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
		{
			/// <summary>
			/// Writes the receipt subtotal to the text of obj202 only when the phase has bit 0, 30
			/// or 31 set. For example, phase 1 gives 1 &amp; mask = 1, so the text is written,
			/// while phase 2 gives 0 and obj202 keeps its previous text.
			/// </summary>
			private void Update_History_ReceiptSubtotal(global::System.String obj, int phase)
			{
				// In C#, 1 << 31 is int.MinValue, so this mask is negative. The AND still isolates
				// the three bits, and the test is written as != 0 rather than > 0; a > 0 test
				// would miss a phase that has only bit 31 set.
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj202, obj, default(global::System.String));
				}
			}
			private void Update_History_CancelNote(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj208, obj, default(global::System.String));
				}
			}
			/// <summary>
			/// Visibility of obj209 is set in two steps. This method maps true to Visible and false
			/// to Collapsed, and the cast method then applies the result under the same phase test.
			/// Collapsed removes the element from layout instead of leaving an empty slot.
			/// </summary>
			private void Update_History_CanEdit(global::System.Boolean obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					Update_History_CanEdit_Cast_CanEdit_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
				}
			}

			private void Update_History_CanEdit_Cast_CanEdit_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj209, obj);
				}
			}
			/// <summary>
			/// Follows the same two-step Boolean-to-Visibility mapping as CanEdit, with obj210 as
			/// the target.
			/// </summary>
			private void Update_History_CanCancel(global::System.Boolean obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					Update_History_CanCancel_Cast_CanCancel_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
				}
			}

			private void Update_History_CanCancel_Cast_CanCancel_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj210, obj);
				}
			}
			/// <summary>
			/// Follows the same mapping for obj211. A false CanMoveDate collapses that element.
			/// </summary>
			private void Update_History_CanMoveDate(global::System.Boolean obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					Update_History_CanMoveDate_Cast_CanMoveDate_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
				}
			}

			private void Update_History_CanMoveDate_Cast_CanMoveDate_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj211, obj);
				}
			}
			/// <summary>
			/// Follows the same mapping for obj212, driven by CanDelete.
			/// </summary>
			private void Update_History_CanDelete(global::System.Boolean obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					Update_History_CanDelete_Cast_CanDelete_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
				}
			}

			private void Update_History_CanDelete_Cast_CanDelete_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj212, obj);
				}
			}
			private void Update_History_ReceiptReference(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj215, obj, default(global::System.String));
				}
			}
			private void Update_History_ReceiptIssuedAt(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj216, obj, default(global::System.String));
				}
			}
			private void Update_History_ReceiptCustomer(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj217, obj, default(global::System.String));
				}
			}
			/// <summary>
			/// bindingsTracking is updated before the phase test, so the tracker receives every new
			/// Sales value, including null, whatever the phase. Only the ItemsSource assignment on
			/// obj218 depends on the mask.
			/// </summary>
			private void Update_History_Sales(global::Ixvinix.Windows.ViewModels.IncrementalSaleHistory obj, int phase)
			{
				bindingsTracking.UpdateChildListeners_History_Sales(obj);
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj218, obj, default(global::Ixvinix.Windows.ViewModels.IncrementalSaleHistory));
				}
			}
			private void Update_History_StatusMessage(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj219, obj, default(global::System.String));
				}
			}
			/// <summary>
			/// Command updaters use a narrower mask of bits 0 and 31. For example, phase 1 &lt;&lt;
			/// 30 (1073741824) ANDed with (1 | 1 &lt;&lt; 31) gives 0. A pass with only bit 30 set
			/// therefore leaves the commands of these three buttons unchanged, even though the text
			/// updaters above accept that same phase. All three buttons, obj230, obj231 and obj232,
			/// receive the same command instance.
			/// </summary>
			private void Update_History_ToggleSortCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand<global::System.String> obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj230, obj, default(global::System.Windows.Input.ICommand));
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj231, obj, default(global::System.Windows.Input.ICommand));
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj232, obj, default(global::System.Windows.Input.ICommand));
				}
			}
			/// <summary>
			/// The SaleSortBy value is not used here. Only the phase is forwarded, and each of the
			/// three updaters stores a sort-header delegate in PendingFunctionBindings under its
			/// own key.
			/// </summary>
			private void Update_History_SortBy(global::Ixvinix.Application.Sales.SaleSortBy obj, int phase)
			{
				Update_Ixvinix_Windows_Format_M_SortHeader_202974322(phase);
				Update_Ixvinix_Windows_Format_M_SortHeader_4111436542(phase);
				Update_Ixvinix_Windows_Format_M_SortHeader_2283823696(phase);
			}

			/// <summary>
			/// The indexer assignment replaces any entry that already has this key. Triggering the
			/// update twice therefore leaves one pending delegate for the key, not two. The key
			/// text matches the name of the Invoke method used as the delegate.
			/// </summary>
			private void Update_Ixvinix_Windows_Format_M_SortHeader_202974322(int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					PendingFunctionBindings["Ixvinix_Windows_Format_M_SortHeader_202974322"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_SortHeader_202974322);
				}
			}

			private void Update_Ixvinix_Windows_Format_M_SortHeader_4111436542(int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					PendingFunctionBindings["Ixvinix_Windows_Format_M_SortHeader_4111436542"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_SortHeader_4111436542);
				}
			}

			private void Update_Ixvinix_Windows_Format_M_SortHeader_2283823696(int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					PendingFunctionBindings["Ixvinix_Windows_Format_M_SortHeader_2283823696"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_SortHeader_2283823696);
				}
			}
			private void Update_History_SearchTerm(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj233, obj, default(global::System.String));
				}
			}
			/// <summary>
			/// The tender list becomes the items of obj234 under the narrower command mask. A pass
			/// with only bit 30 set keeps the existing list.
			/// </summary>
			private void Update_History_Tenders(global::System.Collections.ObjectModel.ObservableCollection<global::System.String> obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj234, obj, default(global::System.Collections.ObjectModel.ObservableCollection<global::System.String>));
				}
			}
			/// <summary>
			/// The selected tender goes to the same obj234 element that receives Tenders. A
			/// Selector selects only an item that is in its items, so this assignment is effective
			/// only against a list that already holds the string.
			/// </summary>
			private void Update_History_SelectedTender(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj234, obj, default(global::System.String));
				}
			}
			/// <summary>
			/// One SetStatusCommand instance is shared by three buttons, obj235 to obj237, under
			/// the narrower mask of bits 0 and 31.
			/// </summary>
			private void Update_History_SetStatusCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand<global::System.String> obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj235, obj, default(global::System.Windows.Input.ICommand));
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj236, obj, default(global::System.Windows.Input.ICommand));
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj237, obj, default(global::System.Windows.Input.ICommand));
				}
			}
			/// <summary>
			/// Like SortBy, the SaleStatusFilter value itself is dropped. Each change stores three
			/// WhenStatusActive delegates, each under its own key.
			/// </summary>
			private void Update_History_Status(global::Ixvinix.Application.Sales.SaleStatusFilter obj, int phase)
			{
				Update_Ixvinix_Windows_Format_M_WhenStatusActive_2532389840(phase);
				Update_Ixvinix_Windows_Format_M_WhenStatusActive_3300716570(phase);
				Update_Ixvinix_Windows_Format_M_WhenStatusActive_2376088756(phase);
			}

			private void Update_Ixvinix_Windows_Format_M_WhenStatusActive_2532389840(int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenStatusActive_2532389840"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenStatusActive_2532389840);
				}
			}

			private void Update_Ixvinix_Windows_Format_M_WhenStatusActive_3300716570(int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenStatusActive_3300716570"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenStatusActive_3300716570);
				}
			}

			private void Update_Ixvinix_Windows_Format_M_WhenStatusActive_2376088756(int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenStatusActive_2376088756"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenStatusActive_2376088756);
				}
			}
			/// <summary>
			/// One SetPeriodCommand instance is assigned to seven buttons, obj241 to obj247, under
			/// the same narrower mask as the other commands.
			/// </summary>
			private void Update_History_SetPeriodCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand<global::System.String> obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj241, obj, default(global::System.Windows.Input.ICommand));
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj242, obj, default(global::System.Windows.Input.ICommand));
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj243, obj, default(global::System.Windows.Input.ICommand));
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj244, obj, default(global::System.Windows.Input.ICommand));
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj245, obj, default(global::System.Windows.Input.ICommand));
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj246, obj, default(global::System.Windows.Input.ICommand));
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj247, obj, default(global::System.Windows.Input.ICommand));
				}
			}
			/// <summary>
			/// The SalePeriod value is not forwarded. A change stores seven WhenPeriodActive
			/// delegates, and each updater tests the phase again for itself.
			/// </summary>
			private void Update_History_Period(global::Ixvinix.Application.Sales.SalePeriod obj, int phase)
			{
				Update_Ixvinix_Windows_Format_M_WhenPeriodActive_2969918621(phase);
				Update_Ixvinix_Windows_Format_M_WhenPeriodActive_3169444944(phase);
				Update_Ixvinix_Windows_Format_M_WhenPeriodActive_2026727396(phase);
				Update_Ixvinix_Windows_Format_M_WhenPeriodActive_2761270950(phase);
				Update_Ixvinix_Windows_Format_M_WhenPeriodActive_1885255506(phase);
				Update_Ixvinix_Windows_Format_M_WhenPeriodActive_857677074(phase);
				Update_Ixvinix_Windows_Format_M_WhenPeriodActive_3800379563(phase);
			}

			private void Update_Ixvinix_Windows_Format_M_WhenPeriodActive_2969918621(int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenPeriodActive_2969918621"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenPeriodActive_2969918621);
				}
			}

			private void Update_Ixvinix_Windows_Format_M_WhenPeriodActive_3169444944(int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenPeriodActive_3169444944"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenPeriodActive_3169444944);
				}
			}

			private void Update_Ixvinix_Windows_Format_M_WhenPeriodActive_2026727396(int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenPeriodActive_2026727396"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenPeriodActive_2026727396);
				}
			}

			private void Update_Ixvinix_Windows_Format_M_WhenPeriodActive_2761270950(int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenPeriodActive_2761270950"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenPeriodActive_2761270950);
				}
			}

			private void Update_Ixvinix_Windows_Format_M_WhenPeriodActive_1885255506(int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenPeriodActive_1885255506"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenPeriodActive_1885255506);
				}
			}

			private void Update_Ixvinix_Windows_Format_M_WhenPeriodActive_857677074(int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenPeriodActive_857677074"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenPeriodActive_857677074);
				}
			}

			private void Update_Ixvinix_Windows_Format_M_WhenPeriodActive_3800379563(int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenPeriodActive_3800379563"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenPeriodActive_3800379563);
				}
			}
			/// <summary>
			/// The four summary strings, TotalCountText, TotalAmountText, ChangeText and
			/// AverageText, go to separate text blocks obj255 to obj258 under the wide mask.
			/// </summary>
			private void Update_History_TotalCountText(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj255, obj, default(global::System.String));
				}
			}
			private void Update_History_TotalAmountText(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj256, obj, default(global::System.String));
				}
			}
			private void Update_History_ChangeText(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj257, obj, default(global::System.String));
				}
			}
			private void Update_History_AverageText(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj258, obj, default(global::System.String));
				}
			}
			/// <summary>
			/// The tracker receives the new UnitsViewModel before the null check, so it also learns
			/// when the value becomes null. When obj is null, no property is read and every Units
			/// element keeps its previous value.
			/// </summary>
			private void Update_Units(global::Ixvinix.Windows.ViewModels.UnitsViewModel obj, int phase)
			{
				bindingsTracking.UpdateChildListeners_Units(obj);
				if (obj != null)
				{
					// Properties are read in blocks whose masks alternate. Blocks under bits 0, 30
					// and 31 cover text, visibility, selection and toggle values. Blocks under
					// bits 0 and 31 cover the choice lists, Rows and commands, so a pass with only
					// bit 30 set skips them.
					if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
					{
						Update_Units_SearchTerm(obj.SearchTerm, phase);
						Update_Units_IsFormOpen(obj.IsFormOpen, phase);
						Update_Units_FormTitle(obj.FormTitle, phase);
						Update_Units_IsAdding(obj.IsAdding, phase);
					}
					if ((phase & ((1 << 0) | (1 << 31))) != 0)
					{
						// NameChoices sets the items of obj262 before NameChoice selects one of
						// them on the same element. Reversing the two calls would make the
						// selection against the old list.
						Update_Units_NameChoices(obj.NameChoices, phase);
					}
					if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
					{
						Update_Units_NameChoice(obj.NameChoice, phase);
						Update_Units_ShowsNameBox(obj.ShowsNameBox, phase);
						Update_Units_FormName(obj.FormName, phase);
						Update_Units_FormSymbol(obj.FormSymbol, phase);
					}
					if ((phase & ((1 << 0) | (1 << 31))) != 0)
					{
						// Following the same rule, TypeChoices fills obj265 before FormType
						// selects within it.
						Update_Units_TypeChoices(obj.TypeChoices, phase);
					}
					if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
					{
						// FormSplits and FormActive drive two separate ToggleSwitch elements,
						// obj266 and obj267. FormError goes to text block obj268.
						Update_Units_FormType(obj.FormType, phase);
						Update_Units_FormSplits(obj.FormSplits, phase);
						Update_Units_FormActive(obj.FormActive, phase);
						Update_Units_FormError(obj.FormError, phase);
					}
					if ((phase & ((1 << 0) | (1 << 31))) != 0)
					{
						// The cancel and save commands and the Rows collection are assigned only
						// when bit 0 or bit 31 is set, like the other commands and item sources in
						// this file.
						Update_Units_CancelFormCommand(obj.CancelFormCommand, phase);
						Update_Units_SaveCommand(obj.SaveCommand, phase);
						Update_Units_Rows(obj.Rows, phase);
					}
					if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
					{
						// StatusMessage and CountText go back to the wide mask, so they refresh on
						// passes that have only bit 30 set.
						Update_Units_StatusMessage(obj.StatusMessage, phase);
						Update_Units_CountText(obj.CountText, phase);
					}
					if ((phase & ((1 << 0) | (1 << 31))) != 0)
					{
						Update_Units_BeginAddCommand(obj.BeginAddCommand, phase);
					}
				}
			}
			private void Update_Units_SearchTerm(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj259, obj, default(global::System.String));
				}
			}
			/// <summary>
			/// IsFormOpen shows or collapses obj260. A false value hides that whole element through
			/// the Collapsed mapping.
			/// </summary>
			private void Update_Units_IsFormOpen(global::System.Boolean obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					Update_Units_IsFormOpen_Cast_IsFormOpen_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
				}
			}

			private void Update_Units_IsFormOpen_Cast_IsFormOpen_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj260, obj);
				}
			}
			private void Update_Units_FormTitle(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj261, obj, default(global::System.String));
				}
			}
			/// <summary>
			/// IsAdding has two effects. It sets the visibility of obj262, the same element that
			/// receives NameChoices and NameChoice, and it stores the WhenFalse delegate. The
			/// WhenFalse call sits outside the if, but its updater applies the same mask, so both
			/// effects happen under the same phases.
			/// </summary>
			private void Update_Units_IsAdding(global::System.Boolean obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					Update_Units_IsAdding_Cast_IsAdding_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
				}
				Update_Ixvinix_Windows_Format_M_WhenFalse_2012836581(phase);
			}

			private void Update_Units_IsAdding_Cast_IsAdding_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj262, obj);
				}
			}
			/// <summary>
			/// obj262 receives visibility, items and selection from three different properties. A
			/// change to any one of them touches only that aspect of the element.
			/// </summary>
			private void Update_Units_NameChoices(global::System.Collections.ObjectModel.ObservableCollection<global::System.String> obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj262, obj, default(global::System.Collections.ObjectModel.ObservableCollection<global::System.String>));
				}
			}
			private void Update_Units_NameChoice(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj262, obj, default(global::System.String));
				}
			}
			/// <summary>
			/// obj263 receives both its visibility from ShowsNameBox and its text from FormName.
			/// Collapsing the element does not clear its Text, so FormName still reaches it while
			/// it is hidden.
			/// </summary>
			private void Update_Units_ShowsNameBox(global::System.Boolean obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					Update_Units_ShowsNameBox_Cast_ShowsNameBox_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
				}
			}

			private void Update_Units_ShowsNameBox_Cast_ShowsNameBox_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj263, obj);
				}
			}
			private void Update_Units_FormName(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj263, obj, default(global::System.String));
				}
			}
			private void Update_Units_FormSymbol(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj264, obj, default(global::System.String));
				}
			}
			/// <summary>
			/// TypeChoices is typed as IReadOnlyList&lt;string&gt; rather than
			/// ObservableCollection. It is still assigned under the narrower mask, so a pass with
			/// only bit 30 set leaves obj265's items unchanged.
			/// </summary>
			private void Update_Units_TypeChoices(global::System.Collections.Generic.IReadOnlyList<global::System.String> obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj265, obj, default(global::System.Collections.Generic.IReadOnlyList<global::System.String>));
				}
			}
			private void Update_Units_FormType(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj265, obj, default(global::System.String));
				}
			}
			/// <summary>
			/// The ToggleSwitch setter takes the Boolean directly and has no fallback argument,
			/// unlike the text and items setters that receive a default value.
			/// </summary>
			private void Update_Units_FormSplits(global::System.Boolean obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToggleSwitch_IsOn(obj266, obj);
				}
			}

			/// <summary>
			/// This updater is reached only from Update_Units_IsAdding. It stores the WhenFalse
			/// delegate under a key whose text matches the name of the delegate's Invoke method.
			/// </summary>
			private void Update_Ixvinix_Windows_Format_M_WhenFalse_2012836581(int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenFalse_2012836581"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_WhenFalse_2012836581);
				}
			}
			private void Update_Units_FormActive(global::System.Boolean obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToggleSwitch_IsOn(obj267, obj);
				}
			}
			/// <summary>
			/// FormError is written even when it is null or empty, whenever the phase passes. An
			/// empty error string therefore replaces an earlier message in obj268.
			/// </summary>
			private void Update_Units_FormError(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj268, obj, default(global::System.String));
				}
			}
			private void Update_Units_CancelFormCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj269, obj, default(global::System.Windows.Input.ICommand));
				}
			}
			private void Update_Units_SaveCommand(global::CommunityToolkit.Mvvm.Input.IAsyncRelayCommand obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj270, obj, default(global::System.Windows.Input.ICommand));
				}
			}
			/// <summary>
			/// Rows becomes the items of obj271. Because it is assigned under bits 0 and 31 only, a
			/// pass with only bit 30 set keeps the current collection instance.
			/// </summary>
			private void Update_Units_Rows(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.UnitRow> obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj271, obj, default(global::System.Collections.ObjectModel.ObservableCollection<global::Ixvinix.Windows.ViewModels.UnitRow>));
				}
			}
			private void Update_Units_StatusMessage(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj272, obj, default(global::System.String));
				}
			}
			/// <summary>
			/// CountText goes to obj283, a text block separate from obj272, which shows
			/// StatusMessage.
			/// </summary>
			private void Update_Units_CountText(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj283, obj, default(global::System.String));
				}
			}
			/// <summary>
			/// BeginAddCommand is bound to obj284 under the command mask, like the cancel and save
			/// commands.
			/// </summary>
			private void Update_Units_BeginAddCommand(global::CommunityToolkit.Mvvm.Input.IRelayCommand obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ButtonBase_Command(obj284, obj, default(global::System.Windows.Input.ICommand));
				}
			}
			/// <summary>
			/// The tracker receives the Access object first, whatever its value. Session is read
			/// only when Access is non-null and the phase has bit 0, 30 or 31 set.
			/// </summary>
			private void Update_Access(global::Ixvinix.Windows.ViewModels.Access obj, int phase)
			{
				bindingsTracking.UpdateChildListeners_Access(obj);
				if (obj != null)
				{
					if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
					{
						Update_Access_Session(obj.Session, phase);
					}
				}
			}
			/// <summary>
			/// When Session equals the default value of its type, none of the twenty permission
			/// delegates is stored, and each dependent binding keeps its last result. The phase is
			/// not tested here; each updater tests it. AllowedWhen and AllowedUnless share the
			/// suffix 1170931533 but have different keys, so both stay pending.
			/// </summary>
			private void Update_Access_Session(global::Ixvinix.Application.Auth.SessionState obj, int phase)
			{
				if (obj != default(global::Ixvinix.Application.Auth.SessionState))
				{
					Update_Ixvinix_Windows_Format_M_Allowed_2236151134(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_3453654504(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_1146820145(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_3034462281(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_2767065401(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_1416098788(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_3267068221(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_2381521570(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_1184627657(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_2767910187(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_999248124(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_117261545(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_2741985902(phase);
					Update_Ixvinix_Windows_Format_M_AllowedWhen_1170931533(phase);
					Update_Ixvinix_Windows_Format_M_AllowedUnless_1170931533(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_1700507603(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_3803579662(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_3152691710(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_449811123(phase);
					Update_Ixvinix_Windows_Format_M_Allowed_2672382100(phase);
				}
			}

			/// <summary>
			/// Stores one Allowed delegate under its own key. A later call for the same key
			/// replaces the entry, so repeated session updates leave one pending delegate per
			/// permission binding.
			/// </summary>
			private void Update_Ixvinix_Windows_Format_M_Allowed_2236151134(int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed_2236151134"] = new InvokeFunctionDelegate(Invoke_Ixvinix_Windows_Format_M_Allowed_2236151134);
				}
			}
			/// <summary>
			/// Follows the same flow as Update_Units: the tracker is updated first, a null view
			/// model skips the rest, and the reads are grouped by mask. PaymentMethods has no
			/// search box, choice lists or count text.
			/// </summary>
			private void Update_PaymentMethods(global::Ixvinix.Windows.ViewModels.PaymentMethodsViewModel obj, int phase)
			{
				bindingsTracking.UpdateChildListeners_PaymentMethods(obj);
				if (obj != null)
				{
					// The form state fields are read under the wide mask. A pass with only bit 30
					// set still refreshes the form's visibility, title, name, toggle and error.
					if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
					{
						Update_PaymentMethods_IsFormOpen(obj.IsFormOpen, phase);
						Update_PaymentMethods_FormTitle(obj.FormTitle, phase);
						Update_PaymentMethods_FormName(obj.FormName, phase);
						Update_PaymentMethods_FormActive(obj.FormActive, phase);
						Update_PaymentMethods_FormError(obj.FormError, phase);
					}
					// The commands and the Rows list are read only for bit 0 or bit 31, in the
					// same way as the matching Units commands.
					if ((phase & ((1 << 0) | (1 << 31))) != 0)
					{
						Update_PaymentMethods_CancelFormCommand(obj.CancelFormCommand, phase);
						Update_PaymentMethods_SaveCommand(obj.SaveCommand, phase);
						Update_PaymentMethods_Rows(obj.Rows, phase);
					}
					if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
					{
						Update_PaymentMethods_StatusMessage(obj.StatusMessage, phase);
					}
					if ((phase & ((1 << 0) | (1 << 31))) != 0)
					{
						Update_PaymentMethods_BeginAddCommand(obj.BeginAddCommand, phase);
					}
				}
			}
			/// <summary>
			/// IsFormOpen maps to the visibility of obj285 through the
			/// Boolean-to-Visible-or-Collapsed cast, in the same way as the Units form.
			/// </summary>
			private void Update_PaymentMethods_IsFormOpen(global::System.Boolean obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					Update_PaymentMethods_IsFormOpen_Cast_IsFormOpen_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
				}
			}

			private void Update_PaymentMethods_IsFormOpen_Cast_IsFormOpen_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj285, obj);
				}
			}
			private void Update_PaymentMethods_FormTitle(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj286, obj, default(global::System.String));
				}
			}
			private void Update_PaymentMethods_FormName(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj287, obj, default(global::System.String));
				}
			}
			/// <summary>
			/// FormActive is written to the IsOn property of ToggleSwitch obj288 without
			/// conversion.
			/// </summary>
			private void Update_PaymentMethods_FormActive(global::System.Boolean obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToggleSwitch_IsOn(obj288, obj);
				}
			}
			/// <summary>
			/// The payment form error goes to obj289. An empty string replaces an earlier message
			/// whenever the phase passes the mask.
			/// </summary>
			private void Update_PaymentMethods_FormError(global::System.String obj, int phase)
			{
				if ((phase & ((1 << 0) | (1 << 30) | (1 << 31))) != 0)
				{
					XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj289, obj, default(global::System.String));
				}
			}
		}
	}
}
