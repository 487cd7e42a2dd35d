using System;
using System.Collections.Generic;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Security;
using Ixvinix.Domain.Enums;
using Ixvinix.Domain.Exceptions;
using Ixvinix.Hardware.Abstractions;
using Ixvinix.Windows.Services;
using Ixvinix.Windows.ViewModels;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI;
using Windows.Graphics;
using Windows.Foundation;
using Windows.Foundation.Collections;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Contracts;
using Microsoft.UI.Xaml.Automation;

using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Navigation;
using Ixvinix.Windows;
using Ixvinix.Windows.ViewModels;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Windows.Foundation;
using Windows.Foundation.Collections;
using WinRT;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.UI.Text;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Automation.Provider;
using Microsoft.UI.Xaml.Automation.Text;




namespace Ixvinix.Windows
{
    /// <summary>
    /// Main application window
    /// </summary>
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        partial class MainWindow_obj295_Bindings :
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            MainWindow.IMainWindow_Bindings
        {
            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                          // The list's uint phase is cast to int and passed on. The -1 that comes
                          // back tells the list that no further phase callbacks are needed.
                          int nextPhase = -1;
                          ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
                          return nextPhase;
            }

            public void ResetTemplate()
            {
                          Recycle();
            }

            public void ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            {
                // nextPhase stays -1 on every path, so the list never schedules another phase for
                // this template.
                nextPhase = -1;
                // The data root is replaced and the DataContextChanged handler is detached only on
                // phase 0. The list then supplies the item directly, so a DataContextChanged on
                // the recycled container does not apply a second update.
                if (phase == 0)
                {
                    nextPhase = -1;
                    this.SetDataRoot(item);
                    // The handler is removed once per bindings object. The Grid is held through a
                    // weak reference, so if it has already been collected there is nothing left to
                    // detach.
                    if (!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.Grid element = obj295.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                        if (element != null)
                        {
                            element.DataContextChanged -= this.DataContextChangedHandler;
                        }
                    }
                    this.initialized = true;
                }
                // Phase 0 maps to bit 1 (1 << 0), which is the only bit every setter below tests,
                // so all bindings in this template are applied on the first container pass. A
                // later phase yields a bit that matches no setter and changes nothing.
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.PaymentMethodRow>(item), (1 << (int)phase));
            }

            public void Recycle()
            {
                this.bindingsTracking.ReleaseAllListeners();
            }
            
            // Update the entire structure of the data template. Included for x:Load support.
            public void Initialize()
            {
                   if (!this.initialized)
                   {
                          this.Update();
                   }
            }
            
            // Update all of the Compiled Bindings in the template.
            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                this.initialized = true;
            }
            
            public void StopTracking()
            {
                this.bindingsTracking.ReleaseAllListeners();
                this.initialized = false;
            }
            
            /// <summary>
            /// No element in this template uses x:Load, so any disconnect request is treated as an
            /// invalid argument.
            /// </summary>
            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }
            
            public bool SetDataRoot(object newDataRoot)
            {
                // Listeners are released before the null check, so they are released even when
                // null is passed. In that case the old dataRoot is kept and false is returned, and
                // callers skip Update.
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    // WinRT's As<T> cast is used rather than a plain C# cast so projected WinRT
                    // objects are handled as well. An item of the wrong type therefore fails here
                    // instead of being silently treated as null.
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.PaymentMethodRow>(newDataRoot);
                    return true;
                }
                return false;
            }
            
            /// <summary>
            /// When there is no row, this returns false and leaves val at false. The colour binding
            /// then returns without touching the Foreground, so the TextBlock keeps whatever brush
            /// it had.
            /// </summary>
            private bool TryGet_IsOff(out bool val)
            {
                global::Ixvinix.Windows.ViewModels.PaymentMethodRow obj;
                if ((this.TryGet_(out obj) && (obj != null)))
                {
                    val = obj.IsOff;
                    return true;
                }
                val = default(bool);
                return false;
            }
            
            /// <summary>
            /// This always reports success, even when dataRoot is null. Callers therefore check for
            /// null themselves before reading a property.
            /// </summary>
            private bool TryGet_(out global::Ixvinix.Windows.ViewModels.PaymentMethodRow val)
            {
                val = this.dataRoot;
                return true;
            }
            
            /// <summary>
            /// The status TextBlock shares its Text binding with StateText and gets its Foreground
            /// from ShortBrush(IsOff), so the text and its colour change together.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_ShortBrush_3248731797(int phase)
            {
                bool isOff;
                if (!this.TryGet_IsOff(out isOff))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Media.Brush result = global::Ixvinix.Windows.Format.ShortBrush(isOff);
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(this.obj297, result, null);
                }
            }
            
            /// <summary>
            /// The visibility depends only on the permission string and not on the row. The toggle
            /// and edit buttons share one result, so they are always shown or hidden together.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_Allowed1_2514424760(int phase)
            {
                // The permission is read each time bindings are applied, not cached. A recycled
                // row therefore reflects the permissions held at the moment it is rebound.
                global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.Allowed("UPDATE_PAYMENTMETHODS");
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj299, result);
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj300, result);
                }
            }
            
            /// <summary>
            /// The delete button is gated separately from toggle and edit, so a user can be allowed
            /// to edit without being allowed to delete.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_Allowed1_2239978102(int phase)
            {
                global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.Allowed("DELETE_PAYMENTMETHODS");
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj301, result);
                }
            }
            
            /// <summary>
            /// The pending dictionary is swapped for a fresh one before any delegate runs. A
            /// delegate that queues more work during the loop adds it to the new dictionary, which
            /// avoids modifying the collection being enumerated; that work waits for the next
            /// CompleteUpdate.
            /// </summary>
            private void CompleteUpdate(int phase)
            {
                // Pending function bindings are keyed by name, so a function queued by several
                // property updates in one pass runs only once. For example, Update_IsOff and the
                // direct ShortBrush call in Update_ both queue the same key.
                global::System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate> _tmp = PendingFunctionBindings;
                PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate>();
                
                foreach (InvokeFunctionDelegate fn in _tmp.Values)
                {
                    fn(phase);
                }
            }
            
            /// <summary>
            /// The plain property setters run only when a row is present. The function bindings are
            /// queued regardless, so permission-based visibility is still applied when obj is null.
            /// ShortBrush then finds no row and leaves the colour alone.
            /// </summary>
            private void Update_(global::Ixvinix.Windows.ViewModels.PaymentMethodRow obj, int phase)
            {
                if (((obj != null)
                            && ((phase & ((1 << 0) | NOT_PHASED)) != 0)))
                {
                                      this.Update_Name(obj.Name, phase);
                                      this.Update_StateText(obj.StateText, phase);
                                      this.Update_IsOff(obj.IsOff, phase);
                                      this.Update_PaymentsText(obj.PaymentsText, phase);
                                      this.Update_ToggleText(obj.ToggleText, phase);
                }
                // The function bindings are queued after the property setters, and CompleteUpdate
                // runs last, so the brush and visibility are computed once all text on the row has
                // been set.
                this.Update_Ixvinix_Windows_Format_M_ShortBrush_3248731797(phase);
                this.Update_Ixvinix_Windows_Format_M_Allowed1_2514424760(phase);
                this.Update_Ixvinix_Windows_Format_M_Allowed1_2239978102(phase);
                this.CompleteUpdate(phase);
            }

            private void Update_Name(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             // The row Grid is held weakly. The check skips setting the automation
                             // name once the Grid has been collected, while the name TextBlock,
                             // which is held strongly, is still updated.
                             if(this.obj295.Target as global::Microsoft.UI.Xaml.Controls.Grid != null)
                             {
                                           // The row's automation name is set to the item name so
                                           // a screen reader announces the row by that name.
                                           MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj295.Target as global::Microsoft.UI.Xaml.Controls.Grid, obj, null);
                             }
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj296, obj, null);
                }
            }
            private void Update_StateText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj297, obj, null);
                }
            }
            /// <summary>
            /// The bool value itself is not used here; it only queues the brush recalculation,
            /// which reads IsOff again through TryGet_IsOff.
            /// </summary>
            private void Update_IsOff(bool obj, int phase)
            {
                this.Update_Ixvinix_Windows_Format_M_ShortBrush_3248731797(phase);
            }

            private void Update_Ixvinix_Windows_Format_M_ShortBrush_3248731797(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             PendingFunctionBindings["Ixvinix_Windows_Format_M_ShortBrush_3248731797"] = this.Invoke_Ixvinix_Windows_Format_M_ShortBrush_3248731797;
                }
            }
            private void Update_PaymentsText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj298, obj, null);
                }
            }
            private void Update_ToggleText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj299, obj, null);
                }
            }

            private void Update_Ixvinix_Windows_Format_M_Allowed1_2514424760(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             // The second assignment stores the same delegate under the same key,
                             // so it has no further effect; the toggle and edit visibilities are
                             // still applied once.
                             PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed1_2514424760"] = this.Invoke_Ixvinix_Windows_Format_M_Allowed1_2514424760;
                             PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed1_2514424760"] = this.Invoke_Ixvinix_Windows_Format_M_Allowed1_2514424760;
                }
            }

            private void Update_Ixvinix_Windows_Format_M_Allowed1_2239978102(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed1_2239978102"] = this.Invoke_Ixvinix_Windows_Format_M_Allowed1_2239978102;
                }
            }
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class MainWindow_obj295_BindingsTracking
            {
                /// <summary>
                /// The bindings object is held weakly here, so this tracker keeps nothing alive
                /// after the template is discarded.
                /// </summary>
                private global::System.WeakReference<MainWindow_obj295_Bindings> weakRefToBindingObj; 
                
                public MainWindow_obj295_BindingsTracking(MainWindow_obj295_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj295_Bindings>(obj);
                }

                public MainWindow_obj295_Bindings TryGetBindingObject()
                {
                    MainWindow_obj295_Bindings bindingObj = null;
                    if (weakRefToBindingObj != null)
                    {
                        weakRefToBindingObj.TryGetTarget(out bindingObj);
                        // Once the target is gone, the reference is cleared. Later calls return
                        // null at once without probing the dead reference again.
                        if (bindingObj == null)
                        {
                            weakRefToBindingObj = null;
                            ReleaseAllListeners();
                        }
                    }
                    return bindingObj;
                }

                /// <summary>
                /// This template has no property-change subscriptions, so releasing listeners does
                /// nothing. Recycle and StopTracking rely on it only for the shape of the
                /// interface.
                /// </summary>
                public void ReleaseAllListeners( )
                {
                }

            }
            private delegate void InvokeFunctionDelegate(int phase);
        }    
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        class MainWindow_obj314_Bindings :
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            MainWindow.IMainWindow_Bindings
        {
            
            
            private global::Ixvinix.Windows.ViewModels.TaxRow dataRoot;
            
            private bool initialized = false;
            
            /// <summary>
            /// NOT_PHASED is the top bit, kept apart from the per-phase bits. Every setter tests (1
            /// &lt;&lt; 0) | NOT_PHASED, so it fires both on a full Update and on phase 0 from the
            /// list.
            /// </summary>
            private const int NOT_PHASED = (1 << 31);
            
            private const int DATA_CHANGED = (1 << 30);
            
            private bool removedDataContextHandler = false;
            
            /// <summary>
            /// Only the root Grid is referenced weakly. The child controls are held strongly
            /// because the Grid, not this object, owns their lifetime.
            /// </summary>
            private global::System.WeakReference obj314;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj315;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj316;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj317;
            private global::Microsoft.UI.Xaml.Controls.Button obj318;
            private global::Microsoft.UI.Xaml.Controls.Button obj319;
            private global::Microsoft.UI.Xaml.Controls.Button obj320;
            private MainWindow_obj314_BindingsTracking bindingsTracking;
            
            private System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate> PendingFunctionBindings = new System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate>();
            
            public MainWindow_obj314_Bindings()
            {
                this.bindingsTracking = new MainWindow_obj314_BindingsTracking(this);
            }
            /// <summary>
            /// Connection ids come from the markup. Ids outside 314–320 are ignored, so an unknown
            /// element leaves the fields unchanged.
            /// </summary>
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 314:
                        this.obj314 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                        break;
                    case 315:
                        this.obj315 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 316:
                        this.obj316 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 317:
                        this.obj317 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 318:
                        this.obj318 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 319:
                        this.obj319 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 320:
                        this.obj320 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    default:
                        break;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object  target)
            {
                global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
                return returnValue;
            }
            
            /// <summary>
            /// This handler is used only until the list first calls ProcessBindings; after that it
            /// is detached. A null DataContext keeps the previous row and its displayed values.
            /// </summary>
            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }
            /// <summary>
            /// Only the ContainerContentChanging path is supported for this template; the
            /// uint-phase entry point always throws.
            /// </summary>
            public bool ProcessBinding(uint phase)
            {
                throw new global::System.NotSupportedException();
            }
            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                          int nextPhase = -1;
                          ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
                          return nextPhase;
            }

            public void ResetTemplate()
            {
                          Recycle();
            }

            public void ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == 0)
                {
                    nextPhase = -1;
                    this.SetDataRoot(item);
                    if (!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.Grid element = obj314.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                        if (element != null)
                        {
                            element.DataContextChanged -= this.DataContextChangedHandler;
                        }
                    }
                    this.initialized = true;
                }
                // This mirrors the payment-method template: phase 0 sets every binding at once,
                // and the later bits match no setter.
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.TaxRow>(item), (1 << (int)phase));
            }

            public void Recycle()
            {
                this.bindingsTracking.ReleaseAllListeners();
            }
            
            // Update the entire structure of the data template. Included for x:Load support.
            public void Initialize()
            {
                   if (!this.initialized)
                   {
                          this.Update();
                   }
            }
            
            // Update all of the Compiled Bindings in the template.
            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                this.initialized = true;
            }
            
            public void StopTracking()
            {
                this.bindingsTracking.ReleaseAllListeners();
                this.initialized = false;
            }
            
            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }
            
            public bool SetDataRoot(object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.TaxRow>(newDataRoot);
                    return true;
                }
                return false;
            }
            
            private bool TryGet_IsOff(out bool val)
            {
                global::Ixvinix.Windows.ViewModels.TaxRow obj;
                if ((this.TryGet_(out obj) && (obj != null)))
                {
                    val = obj.IsOff;
                    return true;
                }
                val = default(bool);
                return false;
            }
            
            private bool TryGet_(out global::Ixvinix.Windows.ViewModels.TaxRow val)
            {
                val = this.dataRoot;
                return true;
            }
            
            private void Invoke_Ixvinix_Windows_Format_M_ShortBrush_3248731797(int phase)
            {
                bool isOff;
                if (!this.TryGet_IsOff(out isOff))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Media.Brush result = global::Ixvinix.Windows.Format.ShortBrush(isOff);
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(this.obj317, result, null);
                }
            }
            
            private void Invoke_Ixvinix_Windows_Format_M_Allowed1_1657828865(int phase)
            {
                // The UPDATE_TAXES permission controls both the toggle and the edit button of a
                // tax row.
                global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.Allowed("UPDATE_TAXES");
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj318, result);
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj319, result);
                }
            }
            
            private void Invoke_Ixvinix_Windows_Format_M_Allowed1_1231857693(int phase)
            {
                // DELETE_TAXES alone decides whether the delete button of a tax row is shown.
                global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.Allowed("DELETE_TAXES");
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj320, result);
                }
            }
            
            private void CompleteUpdate(int phase)
            {
                global::System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate> _tmp = PendingFunctionBindings;
                PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate>();
                
                foreach (InvokeFunctionDelegate fn in _tmp.Values)
                {
                    fn(phase);
                }
            }
            
            private void Update_(global::Ixvinix.Windows.ViewModels.TaxRow obj, int phase)
            {
                if (((obj != null)
                            && ((phase & ((1 << 0) | NOT_PHASED)) != 0)))
                {
                                      this.Update_Name(obj.Name, phase);
                                      // RateText is set before StateText, in the same order as the
                                      // columns. The status colour still waits for CompleteUpdate.
                                      this.Update_RateText(obj.RateText, phase);
                                      this.Update_StateText(obj.StateText, phase);
                                      this.Update_IsOff(obj.IsOff, phase);
                                      this.Update_ToggleText(obj.ToggleText, phase);
                }
                this.Update_Ixvinix_Windows_Format_M_ShortBrush_3248731797(phase);
                this.Update_Ixvinix_Windows_Format_M_Allowed1_1657828865(phase);
                this.Update_Ixvinix_Windows_Format_M_Allowed1_1231857693(phase);
                this.CompleteUpdate(phase);
            }

            private void Update_Name(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             if(this.obj314.Target as global::Microsoft.UI.Xaml.Controls.Grid != null)
                             {
                                           MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj314.Target as global::Microsoft.UI.Xaml.Controls.Grid, obj, null);
                             }
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj315, obj, null);
                }
            }
            private void Update_RateText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj316, obj, null);
                }
            }
            private void Update_StateText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj317, obj, null);
                }
            }
            private void Update_IsOff(bool obj, int phase)
            {
                this.Update_Ixvinix_Windows_Format_M_ShortBrush_3248731797(phase);
            }

            private void Update_Ixvinix_Windows_Format_M_ShortBrush_3248731797(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             PendingFunctionBindings["Ixvinix_Windows_Format_M_ShortBrush_3248731797"] = this.Invoke_Ixvinix_Windows_Format_M_ShortBrush_3248731797;
                }
            }
            private void Update_ToggleText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj318, obj, null);
                }
            }

            private void Update_Ixvinix_Windows_Format_M_Allowed1_1657828865(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed1_1657828865"] = this.Invoke_Ixvinix_Windows_Format_M_Allowed1_1657828865;
                             // As in the payment-method template, the repeated assignment
                             // overwrites the key with the identical delegate.
                             PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed1_1657828865"] = this.Invoke_Ixvinix_Windows_Format_M_Allowed1_1657828865;
                }
            }

            private void Update_Ixvinix_Windows_Format_M_Allowed1_1231857693(int phase)
            {
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed1_1231857693"] = this.Invoke_Ixvinix_Windows_Format_M_Allowed1_1231857693;
                }
            }
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class MainWindow_obj314_BindingsTracking
            {
                private global::System.WeakReference<MainWindow_obj314_Bindings> weakRefToBindingObj; 
                
                public MainWindow_obj314_BindingsTracking(MainWindow_obj314_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj314_Bindings>(obj);
                }

                public MainWindow_obj314_Bindings TryGetBindingObject()
                {
                    MainWindow_obj314_Bindings bindingObj = null;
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

                public void ReleaseAllListeners( )
                {
                }

            }
            private delegate void InvokeFunctionDelegate(int phase);
        }    
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        partial class MainWindow_obj335_Bindings :
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            MainWindow.IMainWindow_Bindings
        {
            
            
            private global::Ixvinix.Windows.ViewModels.CustomerRow dataRoot;
            
            private bool initialized = false;
            
            private const int NOT_PHASED = (1 << 31);
            
            private const int DATA_CHANGED = (1 << 30);
            
            private bool removedDataContextHandler = false;
            
            /// <summary>
            /// A customer row has nine text fields and two buttons, and the root Grid again is held
            /// only weakly.
            /// </summary>
            private global::System.WeakReference obj335;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj336;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj337;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj338;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj339;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj340;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj341;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj342;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj343;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj344;
            private global::Microsoft.UI.Xaml.Controls.Button obj345;
            private global::Microsoft.UI.Xaml.Controls.Button obj346;
            private MainWindow_obj335_BindingsTracking bindingsTracking;
            
            private System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate> PendingFunctionBindings = new System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate>();
            
            public MainWindow_obj335_Bindings()
            {
                this.bindingsTracking = new MainWindow_obj335_BindingsTracking(this);
            }
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 335:
                        this.obj335 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                        break;
                    case 336:
                        this.obj336 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 337:
                        this.obj337 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 338:
                        this.obj338 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 339:
                        this.obj339 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 340:
                        this.obj340 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 341:
                        this.obj341 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 342:
                        this.obj342 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 343:
                        this.obj343 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 344:
                        this.obj344 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 345:
                        this.obj345 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 346:
                        this.obj346 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    default:
                        break;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object  target)
            {
                global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
                return returnValue;
            }
            
            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }
            public bool ProcessBinding(uint phase)
            {
                throw new global::System.NotSupportedException();
            }
            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                          int nextPhase = -1;
                          ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
                          return nextPhase;
            }

            public void ResetTemplate()
            {
                          Recycle();
            }

            public void ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == 0)
                {
                    nextPhase = -1;
                    this.SetDataRoot(item);
                    if (!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.Grid element = obj335.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                        if (element != null)
                        {
                            element.DataContextChanged -= this.DataContextChangedHandler;
                        }
                    }
                    this.initialized = true;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.CustomerRow>(item), (1 << (int)phase));
            }

            public void Recycle()
            {
                this.bindingsTracking.ReleaseAllListeners();
            }
            
            // Update the entire structure of the data template. Included for x:Load support.
            public void Initialize()
            {
                   if (!this.initialized)
                   {
                          this.Update();
                   }
            }
            
            // Update all of the Compiled Bindings in the template.
            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                this.initialized = true;
            }
            
            public void StopTracking()
            {
                this.bindingsTracking.ReleaseAllListeners();
                this.initialized = false;
            }
            
            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }
            
            public bool SetDataRoot(object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.CustomerRow>(newDataRoot);
                    return true;
                }
                return false;
            }
            
            /// <summary>
            /// Owes drives the status colour for customers, in the place IsOff has for payment
            /// methods and taxes. The same ShortBrush mapping is reused, so an owing customer gets
            /// the colour of a switched-off item.
            /// </summary>
            private bool TryGet_Owes(out bool val)
            {
                global::Ixvinix.Windows.ViewModels.CustomerRow obj;
                if ((this.TryGet_(out obj) && (obj != null)))
                {
                    val = obj.Owes;
                    return true;
                }
                val = default(bool);
                return false;
            }
            
            private bool TryGet_(out global::Ixvinix.Windows.ViewModels.CustomerRow val)
            {
                val = this.dataRoot;
                return true;
            }
            
            /// <summary>
            /// When there is no row, IsEditable reads as false, and the binding that uses it does
            /// nothing rather than change the control.
            /// </summary>
            private bool TryGet_IsEditable(out bool val)
            {
                global::Ixvinix.Windows.ViewModels.CustomerRow obj;
                if ((this.TryGet_(out obj) && (obj != null)))
                {
                    val = obj.IsEditable;
                    return true;
                }
                val = default(bool);
                return false;
            }
            
            /// <summary>
            /// If no customer is bound, the method returns early, and the debt TextBlock keeps its
            /// current Foreground.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_ShortBrush_2449437844(int phase)
            {
                bool owes;
                if (!this.TryGet_Owes(out owes))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Media.Brush result = global::Ixvinix.Windows.Format.ShortBrush(owes);
                if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                             MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(this.obj341, result, null);
                }
            }
        }    }
}
