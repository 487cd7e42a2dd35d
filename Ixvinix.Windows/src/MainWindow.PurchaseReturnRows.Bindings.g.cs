using System.Collections.Generic;
using System.Text.Json;
using Microsoft.UI;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Navigation;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Common;
using Ixvinix.Application.Reports;
using Ixvinix.Application.Returns;
using Ixvinix.Domain;
using Ixvinix.Hardware;
using Ixvinix.Windows.ViewModels;
using Windows.System;

namespace Ixvinix.Windows {
    public sealed partial class MainWindow : Window {
        private partial class MainWindow_obj1242_Bindings : Microsoft.UI.Xaml.IDataTemplateExtension, Microsoft.UI.Xaml.Markup.IDataTemplateComponent, Microsoft.UI.Xaml.Markup.IComponentConnector, MainWindow.IMainWindow_Bindings
        {
            /// <summary>
            /// MainWindow_obj1242_Bindings
            /// </summary>
            public MainWindow_obj1242_Bindings()
            {
                this.bindingsTracking = new MainWindow.MainWindow_obj1242_Bindings.MainWindow_obj1242_BindingsTracking(this);;
            }

            /// <summary>
            /// Connect
            /// </summary>
            public void Connect(int connectionId, object target)
            {
                // Connection ids match the template elements. The root Grid is kept only as a weak
                // reference. The two TextBlocks are kept as strong fields so they can receive
                // text.
                switch(connectionId)
                {
                    case 1242: 
                        {
                            this.obj1242 = new System.WeakReference((global::Microsoft.UI.Xaml.Controls.Grid)(target));
                        }
                        break;
                    case 1243: 
                        {
                            this.obj1243 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                        }
                        break;
                    case 1244: 
                        {
                            this.obj1244 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                        }
                        break;
                    default: 
                        break;
                }
            }

            /// <summary>
            /// GetBindingConnector(int connectionId, object target)
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                // No element in this template has a separate binding connector.
                global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue =  null;
                return returnValue;
            }

            public void DataContextChangedHandler( Microsoft.UI.Xaml.FrameworkElement sender, Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    this.Update();
                }
            }

            public bool ProcessBinding(uint phase)
            {
                // Per-phase processing by number is not supported here. Callers must use
                // ProcessBindings instead.
                throw new global::System.NotSupportedException();
            }

            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)(args.Phase), out nextPhase);
                return nextPhase;
            }

            public void ResetTemplate()
            {
                this.Recycle();
            }

            public void ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                // Only phase 0 takes the item as the new data root. Later phases reuse the same
                // item and only run Update_, whose phase-0 checks make them write nothing.
                if ((phase == 0))
                {
                    nextPhase = -1;
                    SetDataRoot(item);
                    // After the list has supplied the item directly, the Grid's DataContextChanged
                    // handler is detached, and only once. From then on, rows are driven by
                    // ProcessBindings rather than by DataContext changes on the template root.
                    if (!(removedDataContextHandler))
                    {
                        removedDataContextHandler = true;
                        // The root Grid is held through a weak reference, so it may already be
                        // gone. Detaching is skipped in that case.
                        if(obj1242.Target is global::Microsoft.UI.Xaml.Controls.Grid element1242)
                        {
                             element1242.DataContextChanged -= this.DataContextChangedHandler;
                        }
                    }
                    initialized = true;
                }
                Update_(item as global::Ixvinix.Application.Catalog.ProductSummary, (1 << (int)phase));
            }

            public void Recycle()
            {
                // Recycling releases listeners only. The bound texts keep their values until the
                // next ProcessBindings or Update overwrites them.
                bindingsTracking.ReleaseAllListeners();
                
            }

            // IMainWindow_Bindings
            
            public void Initialize()
            {
                // Once a refresh has run, Initialize does nothing. StopTracking clears the flag so
                // the next Initialize refreshes again.
                if (!initialized)
                {
                    Update();
                }
            }
            
            public void Update()
            {
                // NOT_PHASED makes every phase-0 setter act in a single pass, outside the list's
                // phased rendering.
                this.Update_(this.dataRoot, MainWindow.MainWindow_obj1242_Bindings.NOT_PHASED);
                initialized = true;
            }
            
            public void StopTracking()
            {
                bindingsTracking.ReleaseAllListeners();
                initialized = false;
            }

            public void DisconnectUnloadedObject(int connectionId)
            {
                // No element in this template is ever unloaded separately, so any call here is
                // rejected.
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            /// <summary>
            /// A null root returns false and keeps the previous dataRoot, so
            /// DataContextChangedHandler does not refresh the row. A non-null object of another
            /// type still returns true, but it becomes a null root through the "as" cast.
            /// </summary>
            public bool SetDataRoot(object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    this.dataRoot = newDataRoot as global::Ixvinix.Application.Catalog.ProductSummary;
                    return true;
                }
                return false;
            }
            
            private bool TryGet_RetailPrice(out decimal val)
            {
                // When the row has no ProductSummary, this returns false. The price TextBlock then
                // keeps its previous text and is not cleared.
                if (TryGet_(out var obj) && obj is not null)
                {
                    val = obj.RetailPrice;
                    return true;
                }
                val = default;
                return false;
            }

            private bool TryGet_(out global::Ixvinix.Application.Catalog.ProductSummary val)
            {
                // This always reports success, even when dataRoot is null. The null check is left
                // to each TryGet_ caller, which then skips its computed binding.
                val = this.dataRoot;
                return true;
            }

            private delegate void InvokeFunctionDelegate(int phase);

            private Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new Dictionary<string, InvokeFunctionDelegate>();            private void Invoke_Ixvinix_Windows_Format_M_Money_3629269186(int phase)
            {
                if (!TryGet_RetailPrice(out var arg0)) { return; }
                
                string produce0 = global::Ixvinix.Windows.Format.Money(arg0);
                // Phase 0 arrives here as 1 and a full refresh as NOT_PHASED, so the price text is
                // written in those cases only. A later container phase such as 2 arrives as 4 and
                // leaves the text as it was.
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1244, produce0, null);
                }
            }
            
            private void CompleteUpdate(int phase)
            {
                // The dictionary is swapped out before any call runs. Anything scheduled while
                // these calls run goes into the new dictionary and waits for the next
                // CompleteUpdate. Nothing is added to the collection being enumerated.
                var bindings = PendingFunctionBindings;
                PendingFunctionBindings = new Dictionary<string, InvokeFunctionDelegate>();
                foreach (var fb in bindings.Values)
                {
                    fb.Invoke(phase);
                }
            }
            
            private void Update_(global::Ixvinix.Application.Catalog.ProductSummary obj, int phase)
            {
                // The phase test uses a bitmask. ProcessBindings passes 1 << phase, and Update
                // passes NOT_PHASED (bit 31). Phase 0 gives 1 and matches. Phase 1 gives 2 and
                // skips every property write. When obj is null, the direct property writes are
                // skipped but the formatted price is still scheduled below. That scheduled call
                // then returns early because TryGet_RetailPrice fails, so the old text stays.
                if (obj is not null && (phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    Update_Name(obj.Name, phase);
                    Update_RetailPrice(obj.RetailPrice, phase);
                }
                // The price is scheduled both here and from Update_RetailPrice. Because
                // PendingFunctionBindings is keyed by name, the second request replaces the first
                // and Format.Money runs once per update.
                Update_Ixvinix_Windows_Format_M_Money_3629269186(phase);
                CompleteUpdate(phase);
            }

            private void Update_Name(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1243, obj, null);
                }
            }

            private void Update_RetailPrice(decimal obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_Money_3629269186(phase);
            }

            private void Update_Ixvinix_Windows_Format_M_Money_3629269186(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Money_3629269186"] = Invoke_Ixvinix_Windows_Format_M_Money_3629269186;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class MainWindow_obj1242_BindingsTracking
            {
                private global::System.WeakReference<MainWindow.MainWindow_obj1242_Bindings> weakRefToBindingObj; 

                public MainWindow_obj1242_BindingsTracking(MainWindow.MainWindow_obj1242_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow.MainWindow_obj1242_Bindings>(obj);
                }

                /// <summary>
                /// If the bindings object has been collected, the weak reference is dropped and
                /// listeners are released. Every later call then returns null without touching the
                /// reference again.
                /// </summary>
                public  MainWindow.MainWindow_obj1242_Bindings TryGetBindingObject()
                {
                    MainWindow.MainWindow_obj1242_Bindings bindingObj = null;
                    if (weakRefToBindingObj != null)
                    {
                        weakRefToBindingObj.TryGetTarget(out bindingObj);
                        if (bindingObj == null)
                        {
                            weakRefToBindingObj = null;
                            ReleaseAllListeners();
                        }
                    }
                    return bindingObj;
                }

                public void ReleaseAllListeners()
                {
                }

            }

        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private class MainWindow_obj1247_Bindings : Microsoft.UI.Xaml.IDataTemplateExtension, Microsoft.UI.Xaml.Markup.IDataTemplateComponent, Microsoft.UI.Xaml.Markup.IComponentConnector, MainWindow.IMainWindow_Bindings
        {
            private global::Ixvinix.Windows.ViewModels.PurchaseReturnRow dataRoot;
            
            private bool initialized;
            
            private const int NOT_PHASED = (1 << 31);
            
            private const int DATA_CHANGED = (1 << 30);
            
            private bool removedDataContextHandler  = false;
            
            private System.WeakReference obj1247;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1248;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1249;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1250;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1251;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1252;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1253;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1254;
            private global::Microsoft.UI.Xaml.Controls.Button obj1255;
            private global::Microsoft.UI.Xaml.Controls.Button obj1256;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1257;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1258;
            private MainWindow.MainWindow_obj1247_Bindings.MainWindow_obj1247_BindingsTracking bindingsTracking;

            /// <summary>
            /// MainWindow_obj1247_Bindings
            /// </summary>
            public MainWindow_obj1247_Bindings()
            {
                this.bindingsTracking = new MainWindow.MainWindow_obj1247_Bindings.MainWindow_obj1247_BindingsTracking(this);;
            }

            /// <summary>
            /// Connect
            /// </summary>
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 1247: 
                        {
                            this.obj1247 = new System.WeakReference((global::Microsoft.UI.Xaml.Controls.Grid)(target));
                        }
                        break;
                    case 1248: 
                        {
                            this.obj1248 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                        }
                        break;
                    case 1249: 
                        {
                            this.obj1249 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                        }
                        break;
                    case 1250: 
                        {
                            this.obj1250 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                        }
                        break;
                    case 1251: 
                        {
                            this.obj1251 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                        }
                        break;
                    case 1252: 
                        {
                            this.obj1252 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                        }
                        break;
                    case 1253: 
                        {
                            this.obj1253 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                        }
                        break;
                    case 1254: 
                        {
                            this.obj1254 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                        }
                        break;
                    case 1255: 
                        {
                            this.obj1255 = (global::Microsoft.UI.Xaml.Controls.Button)target;
                        }
                        break;
                    case 1256: 
                        {
                            this.obj1256 = (global::Microsoft.UI.Xaml.Controls.Button)target;
                        }
                        break;
                    case 1257: 
                        {
                            this.obj1257 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                        }
                        break;
                    case 1258: 
                        {
                            this.obj1258 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                        }
                        break;
                    default: 
                        break;
                }
            }

            /// <summary>
            /// GetBindingConnector(int connectionId, object target)
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue =  null;
                return returnValue;
            }

            public void DataContextChangedHandler( Microsoft.UI.Xaml.FrameworkElement sender, Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    this.Update();
                }
            }

            public bool ProcessBinding(uint phase)
            {
                throw new global::System.NotSupportedException();
            }

            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)(args.Phase), out nextPhase);
                return nextPhase;
            }

            public void ResetTemplate()
            {
                this.Recycle();
            }

            public void ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                // Phase 0 adopts the item as the row's data root. A null item leaves the previous
                // root in place, but Update_ still receives null and writes no row text.
                if ((phase == 0))
                {
                    nextPhase = -1;
                    SetDataRoot(item);
                    if (!(removedDataContextHandler))
                    {
                        removedDataContextHandler = true;
                        // As in the product row, the DataContextChanged handler is detached once
                        // after the first item arrives. If the Grid has been collected, detaching
                        // is skipped.
                        if(obj1247.Target is global::Microsoft.UI.Xaml.Controls.Grid element1247)
                        {
                             element1247.DataContextChanged -= this.DataContextChangedHandler;
                        }
                    }
                    initialized = true;
                }
                Update_(item as global::Ixvinix.Windows.ViewModels.PurchaseReturnRow, (1 << (int)phase));
            }

            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
                
            }

            // IMainWindow_Bindings
            
            public void Initialize()
            {
                // The flag is set both by phase 0 and by Update, so Initialize refreshes only a
                // row that has not been bound yet.
                if (!initialized)
                {
                    Update();
                }
            }
            
            public void Update()
            {
                this.Update_(this.dataRoot, MainWindow.MainWindow_obj1247_Bindings.NOT_PHASED);
                initialized = true;
            }
            
            public void StopTracking()
            {
                bindingsTracking.ReleaseAllListeners();
                initialized = false;
            }

            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            /// <summary>
            /// Null keeps the old root and returns false. An object of another type is stored as
            /// null and still returns true.
            /// </summary>
            public bool SetDataRoot(object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    this.dataRoot = newDataRoot as global::Ixvinix.Windows.ViewModels.PurchaseReturnRow;
                    return true;
                }
                return false;
            }
            
            private bool TryGet_CanEdit(out bool val)
            {
                // TryGet_ always succeeds, so null handling rests on this check. A missing row
                // leaves CanEdit unread and the button unchanged.
                if (TryGet_(out var obj) && obj is not null)
                {
                    val = obj.CanEdit;
                    return true;
                }
                val = default;
                return false;
            }

            private bool TryGet_(out global::Ixvinix.Windows.ViewModels.PurchaseReturnRow val)
            {
                val = this.dataRoot;
                return true;
            }
            
            private bool TryGet_CanCancel(out bool val)
            {
                if (TryGet_(out var obj) && obj is not null)
                {
                    val = obj.CanCancel;
                    return true;
                }
                val = default;
                return false;
            }
            
            private bool TryGet_IsCancelled(out bool val)
            {
                if (TryGet_(out var obj) && obj is not null)
                {
                    val = obj.IsCancelled;
                    return true;
                }
                val = default;
                return false;
            }

            private delegate void InvokeFunctionDelegate(int phase);

            private Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new Dictionary<string, InvokeFunctionDelegate>();            private void Invoke_Ixvinix_Windows_Format_M_AllowedAnd_639499208(int phase)
            {
                var arg1 = "UPDATE_PURCHASERETURNS";
                // With no PurchaseReturnRow, the edit button's Visibility is not recomputed and
                // keeps its last value.
                if (!TryGet_CanEdit(out var arg0)) { return; }
                
                global::Microsoft.UI.Xaml.Visibility produce0 = global::Ixvinix.Windows.Format.AllowedAnd(arg0, arg1);
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1255, produce0);
                }
            }
            
            private void Invoke_Ixvinix_Windows_Format_M_AllowedAnd_2717740078(int phase)
            {
                var arg1 = "UPDATE_PURCHASERETURNS";
                // With no PurchaseReturnRow, the cancel button's Visibility is not recomputed and
                // keeps its last value.
                if (!TryGet_CanCancel(out var arg0)) { return; }
                
                global::Microsoft.UI.Xaml.Visibility produce0 = global::Ixvinix.Windows.Format.AllowedAnd(arg0, arg1);
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1256, produce0);
                }
            }
            
            private void Invoke_Ixvinix_Windows_Format_M_ShortBrush_3550621565(int phase)
            {
                // The status text colour comes from IsCancelled. Its text is set separately by
                // Update_StatusText into the same TextBlock (obj1257).
                if (!TryGet_IsCancelled(out var arg0)) { return; }
                
                global::Microsoft.UI.Xaml.Media.Brush produce0 = global::Ixvinix.Windows.Format.ShortBrush(arg0);
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(obj1257, produce0, null);
                }
            }
            
            /// <summary>
            /// Same swap-then-invoke rule as the product row. Calls scheduled during invocation
            /// wait for the next update.
            /// </summary>
            private void CompleteUpdate(int phase)
            {
                var bindings = PendingFunctionBindings;
                PendingFunctionBindings = new Dictionary<string, InvokeFunctionDelegate>();
                foreach (var fb in bindings.Values)
                {
                    fb.Invoke(phase);
                }
            }
            
            private void Update_(global::Ixvinix.Windows.ViewModels.PurchaseReturnRow obj, int phase)
            {
                // Every row property is written only in phase 0 or in a full refresh. A null row
                // skips all of them, and the three computed bindings below then return early.
                if (obj is not null && (phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    Update_Who(obj.Who, phase);
                    Update_DateText(obj.DateText, phase);
                    Update_AgainstText(obj.AgainstText, phase);
                    Update_ItemsText(obj.ItemsText, phase);
                    Update_MethodText(obj.MethodText, phase);
                    Update_ReasonText(obj.ReasonText, phase);
                    Update_Refund(obj.Refund, phase);
                    Update_CanEdit(obj.CanEdit, phase);
                    Update_CanCancel(obj.CanCancel, phase);
                    Update_StatusText(obj.StatusText, phase);
                    Update_IsCancelled(obj.IsCancelled, phase);
                    Update_IsPending(obj.IsPending, phase);
                }
                // These three computed bindings are also scheduled from Update_CanEdit,
                // Update_CanCancel and Update_IsCancelled. The keyed dictionary collapses each
                // pair into a single call.
                Update_Ixvinix_Windows_Format_M_AllowedAnd_639499208(phase);
                Update_Ixvinix_Windows_Format_M_AllowedAnd_2717740078(phase);
                Update_Ixvinix_Windows_Format_M_ShortBrush_3550621565(phase);
                CompleteUpdate(phase);
            }

            private void Update_Who(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    // Who is written both to the root Grid's automation name and to a TextBlock.
                    // The Grid write is skipped when the weak reference no longer resolves.
                    if(obj1247.Target as global::Microsoft.UI.Xaml.Controls.Grid is not null)
                    {
                        global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj1247.Target as global::Microsoft.UI.Xaml.Controls.Grid, obj, null);
                    }
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1249, obj, null);
                }
            }

            private void Update_DateText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1248, obj, null);
                }
            }

            private void Update_AgainstText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1250, obj, null);
                }
            }

            private void Update_ItemsText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1251, obj, null);
                }
            }

            private void Update_MethodText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1252, obj, null);
                }
            }

            private void Update_ReasonText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1253, obj, null);
                }
            }

            private void Update_Refund(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1254, obj, null);
                }
            }

            private void Update_CanEdit(bool obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_AllowedAnd_639499208(phase);
            }

            private void Update_Ixvinix_Windows_Format_M_AllowedAnd_639499208(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_AllowedAnd_639499208"] = Invoke_Ixvinix_Windows_Format_M_AllowedAnd_639499208;
                }
            }

            private void Update_CanCancel(bool obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_AllowedAnd_2717740078(phase);
            }

            private void Update_Ixvinix_Windows_Format_M_AllowedAnd_2717740078(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_AllowedAnd_2717740078"] = Invoke_Ixvinix_Windows_Format_M_AllowedAnd_2717740078;
                }
            }

            private void Update_StatusText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1257, obj, null);
                }
            }

            private void Update_IsCancelled(bool obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_ShortBrush_3550621565(phase);
            }

            private void Update_Ixvinix_Windows_Format_M_ShortBrush_3550621565(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_ShortBrush_3550621565"] = Invoke_Ixvinix_Windows_Format_M_ShortBrush_3550621565;
                }
            }

            private void Update_IsPending(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    // IsPending maps true to Visible and false to Collapsed. Collapsed removes the
                    // pending marker from layout rather than leaving blank space.
                    Update_IsPending_Cast_IsPending_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }

            private void Update_IsPending_Cast_IsPending_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED )) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1258, obj);
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class MainWindow_obj1247_BindingsTracking
            {
                private global::System.WeakReference<MainWindow.MainWindow_obj1247_Bindings> weakRefToBindingObj; 

                public MainWindow_obj1247_BindingsTracking(MainWindow.MainWindow_obj1247_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow.MainWindow_obj1247_Bindings>(obj);
                }

                public  MainWindow.MainWindow_obj1247_Bindings TryGetBindingObject()
                {
                    MainWindow.MainWindow_obj1247_Bindings bindingObj = null;
                    if (weakRefToBindingObj != null)
                    {
                        weakRefToBindingObj.TryGetTarget(out bindingObj);
                        if (bindingObj == null)
                        {
                            weakRefToBindingObj = null;
                            ReleaseAllListeners();
                        }
                    }
                    return bindingObj;
                }

                /// <summary>
                /// No property-change listeners are registered for these one-way row bindings, so
                /// there is nothing to release.
                /// </summary>
                public void ReleaseAllListeners()
                {
                }

            }

        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private partial class MainWindow_obj1282_Bindings : Microsoft.UI.Xaml.IDataTemplateExtension, Microsoft.UI.Xaml.Markup.IDataTemplateComponent, Microsoft.UI.Xaml.Markup.IComponentConnector, MainWindow.IMainWindow_Bindings
        {
            private global::Ixvinix.Windows.ViewModels.CountLineEditor dataRoot;
            
            private bool initialized;
            
            private const int NOT_PHASED = (1 << 31);
            
            private const int DATA_CHANGED = (1 << 30);
            
            private bool removedDataContextHandler  = false;
            
            private System.WeakReference obj1282;
            private global::Microsoft.UI.Xaml.Controls.TextBox obj1283;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1284;
            private global::Microsoft.UI.Xaml.Controls.ComboBox obj1285;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1287;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1288;
            private MainWindow.MainWindow_obj1282_Bindings.MainWindow_obj1282_BindingsTracking bindingsTracking;

            /// <summary>
            /// MainWindow_obj1282_Bindings
            /// </summary>
            public MainWindow_obj1282_Bindings()
            {
                this.bindingsTracking = new MainWindow.MainWindow_obj1282_Bindings.MainWindow_obj1282_BindingsTracking(this);;
            }

            /// <summary>
            /// Connect
            /// </summary>
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 1283: 
                        {
                            this.obj1283 = (global::Microsoft.UI.Xaml.Controls.TextBox)target;
                            // The TextBox takes a two-way listener as soon as it is connected, so
                            // edits in it are tracked from the first connection.
                            bindingsTracking.RegisterTwoWayListener_1283(this.obj1283);
                        }
                        break;
                    case 1282: 
                        {
                            // The root Grid is held weakly, and later uses must check that it
                            // still resolves.
                            this.obj1282 = new System.WeakReference((global::Microsoft.UI.Xaml.Controls.Grid)(target));
                        }
                        break;
                    case 1284: 
                        {
                            this.obj1284 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                        }
                        break;
                    case 1285: 
                        {
                            this.obj1285 = (global::Microsoft.UI.Xaml.Controls.ComboBox)target;
                            // The ComboBox takes a two-way listener when it is connected, in the
                            // same way as the TextBox above.
                            bindingsTracking.RegisterTwoWayListener_1285(this.obj1285);
                        }
                        break;
                    // This element is connected but no reference to it is kept.
                    case 1286: 
                        {
                        }
                        break;
                    case 1287: 
                        {
                            this.obj1287 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                        }
                        break;
                    case 1288: 
                        {
                            this.obj1288 = (global::Microsoft.UI.Xaml.Controls.TextBlock)target;
                        }
                        break;
                    default: 
                        break;
                }
            }

            /// <summary>
            /// GetBindingConnector(int connectionId, object target)
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue =  null;
                return returnValue;
            }

            public void DataContextChangedHandler( Microsoft.UI.Xaml.FrameworkElement sender, Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    this.Update();
                }
            }

            public bool ProcessBinding(uint phase)
            {
                throw new global::System.NotSupportedException();
            }

            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)(args.Phase), out nextPhase);
                return nextPhase;
            }

            public void ResetTemplate()
            {
                this.Recycle();
            }

            public void ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if ((phase == 0))
                {
                    nextPhase = -1;
                    // The first phase also sets the CountLineEditor root. A null item keeps the
                    // previous editor.
                    SetDataRoot(item);
                    if (!(removedDataContextHandler))
                    {
                        removedDataContextHandler = true;
                        // The handler is detached once per bindings object and only while the Grid
                        // is still alive.
                        if(obj1282.Target is global::Microsoft.UI.Xaml.Controls.Grid element1282)
                        {
                             element1282.DataContextChanged -= this.DataContextChangedHandler;
                        }
                    }
                    initialized = true;
                }
                Update_(item as global::Ixvinix.Windows.ViewModels.CountLineEditor, (1 << (int)phase));
            }

            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
                
            }

            // IMainWindow_Bindings
            
            public void Initialize()
            {
                if (!initialized)
                {
                    Update();
                }
            }
            
            public void Update()
            {
                // This is a full refresh against the current editor, and it is marked initialized
                // afterwards.
                this.Update_(this.dataRoot, MainWindow.MainWindow_obj1282_Bindings.NOT_PHASED);
                initialized = true;
            }
            
            public void StopTracking()
            {
                // Releasing listeners and clearing the flag makes the next Initialize rebind from
                // the current root.
                bindingsTracking.ReleaseAllListeners();
                initialized = false;
            }

            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            public bool SetDataRoot(object newDataRoot)
            {
                // Listeners are released before the root changes, even when the new value is null
                // and the root is kept.
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    this.dataRoot = newDataRoot as global::Ixvinix.Windows.ViewModels.CountLineEditor;
                    return true;
                }
                return false;
            }
        }
    }
}
