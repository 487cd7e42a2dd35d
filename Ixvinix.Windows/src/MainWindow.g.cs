#pragma warning disable 1591

namespace Ixvinix.Windows
{
    public sealed partial class MainWindow : 
        global::Microsoft.UI.Xaml.Window, 
        global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class MainWindow_obj335_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            private delegate void InvokeFunctionDelegate(int phase);
            private void Invoke_Ixvinix_Windows_Format_M_AllowedAnd_2626121557(int phase)
            {
                string arg0 = "UPDATE_CUSTOMERS";
                
                bool val;
                if (!TryGet_IsEditable(out val))
                {
                    return;
                }
                
                
                global::Microsoft.UI.Xaml.Visibility __fmtVal_0 = global::Ixvinix.Windows.Format.AllowedAnd( val, arg0 );
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj345, (global::Microsoft.UI.Xaml.Visibility) ( __fmtVal_0 ));
                }
            }
            private void Invoke_Ixvinix_Windows_Format_M_AllowedAnd_3421934769(int phase)
            {
                string arg0 = "DELETE_CUSTOMERS";
                
                bool val;
                if (!TryGet_IsEditable(out val))
                {
                    return;
                }
                
                
                global::Microsoft.UI.Xaml.Visibility __fmtVal_1 = global::Ixvinix.Windows.Format.AllowedAnd( val, arg0 );
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj346, (global::Microsoft.UI.Xaml.Visibility) ( __fmtVal_1 ));
                }
            }
            private void CompleteUpdate(int phase)
            {
                var _local_copy = PendingFunctionBindings;
                PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate>();
                foreach(InvokeFunctionDelegate handler in _local_copy.Values)
                {
                    handler(phase);
                }
            }
            private void Update_(global::Ixvinix.Windows.ViewModels.CustomerRow obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & ((1 << 0) | 0x80000000)) != 0)
                    {
                        Update_Name(obj.Name, phase);
                        Update_PhoneText(obj.PhoneText, phase);
                        Update_EmailText(obj.EmailText, phase);
                        Update_SalesText(obj.SalesText, phase);
                        Update_SpentText(obj.SpentText, phase);
                        Update_OwesText(obj.OwesText, phase);
                        Update_Owes(obj.Owes, phase);
                        Update_PointsText(obj.PointsText, phase);
                        Update_AddedText(obj.AddedText, phase);
                        Update_UpdatedText(obj.UpdatedText, phase);
                        Update_IsEditable(obj.IsEditable, phase);
                    }
                }
                Update_Ixvinix_Windows_Format_M_ShortBrush_2449437844(phase);
                Update_Ixvinix_Windows_Format_M_AllowedAnd_2626121557(phase);
                Update_Ixvinix_Windows_Format_M_AllowedAnd_3421934769(phase);
                CompleteUpdate(phase);
            }
            private void Update_Name(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    if (obj335.Target as global::Microsoft.UI.Xaml.Controls.Grid != null)
                    {
                        global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj335.Target as global::Microsoft.UI.Xaml.Controls.Grid, obj, null);
                    }
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj336, obj, null);
                }
            }
            private void Update_PhoneText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj337, obj, null);
                }
            }
            private void Update_EmailText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj338, obj, null);
                }
            }
            private void Update_SalesText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj339, obj, null);
                }
            }
            private void Update_SpentText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj340, obj, null);
                }
            }
            private void Update_OwesText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj341, obj, null);
                }
            }
            private void Update_Owes(bool obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_ShortBrush_2449437844(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_ShortBrush_2449437844(int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_ShortBrush_2449437844"] = Invoke_Ixvinix_Windows_Format_M_ShortBrush_2449437844;
                    return;
                }
            }
            private void Update_PointsText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj342, obj, null);
                }
            }
            private void Update_AddedText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj343, obj, null);
                }
            }
            private void Update_UpdatedText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj344, obj, null);
                }
            }
            private void Update_IsEditable(bool obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_AllowedAnd_2626121557(phase);
                Update_Ixvinix_Windows_Format_M_AllowedAnd_3421934769(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_AllowedAnd_2626121557(int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_AllowedAnd_2626121557"] = Invoke_Ixvinix_Windows_Format_M_AllowedAnd_2626121557;
                    return;
                }
            }
            private void Update_Ixvinix_Windows_Format_M_AllowedAnd_3421934769(int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_AllowedAnd_3421934769"] = Invoke_Ixvinix_Windows_Format_M_AllowedAnd_3421934769;
                    return;
                }
            }
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class MainWindow_obj335_BindingsTracking
            {
                global::System.WeakReference<global::Ixvinix.Windows.MainWindow.MainWindow_obj335_Bindings> weakRefToBindingObj; 
                
                public MainWindow_obj335_BindingsTracking(global::Ixvinix.Windows.MainWindow.MainWindow_obj335_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow.MainWindow_obj335_Bindings>(obj);
                }
                
                public MainWindow_obj335_Bindings TryGetBindingObject()
                {
                    global::Ixvinix.Windows.MainWindow.MainWindow_obj335_Bindings bindingObject = null;
                    if (weakRefToBindingObj != null)
                    {
                        weakRefToBindingObj.TryGetTarget(out bindingObject);
                        if (bindingObject == null)
                        {
                            weakRefToBindingObj = null;
                            ReleaseAllListeners();
                        }
                    }
                    return bindingObject;
                }
                
                public void ReleaseAllListeners()
                {
                }
                
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private partial class MainWindow_obj356_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            private global::Ixvinix.Windows.ViewModels.AdjustmentRow dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;
            private global::System.WeakReference obj356;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj357;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj358;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj359;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj360;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj361;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj362;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj363;
            
            public MainWindow_obj356_Bindings()
            {
            }
            
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 356:
                        obj356 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                        break;
                    case 357:
                        obj357 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 358:
                        obj358 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 359:
                        obj359 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 360:
                        obj360 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 361:
                        obj361 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 362:
                        obj362 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 363:
                        obj363 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    default:
                        break;
                }
            }
            
            // Detach receives events that were attached using the x:Bind syntax, and
            // disconnects the object with the specified connectionId in the generated view.
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
                return returnValue;
            }
            
            // DataTemplates may be re-used to display different instances of an item.
            // This bindings processor can also be re-used, to display other instance,
            // so it must be able to remove handlers from a previous instance before setting
            // them on the new instance.
            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (this.SetDataRoot(args.NewValue))
                {
                    this.Update();
                }
            }
            
            // Resume binding will trigger the update.
            public bool ProcessBinding(uint phase)
            {
                return false;
            }
            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)(args.Phase), out nextPhase);
                return nextPhase;
            }
            
            // Recycle the template if needed.
            public void ResetTemplate()
            {
                this.Recycle();
            }
            
            public void ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                switch(phase)
                {
                    case 0:
                        nextPhase = -1;
                        SetDataRoot(item);
                        if (!removedDataContextHandler)
                        {
                            removedDataContextHandler = true;
                            global::Microsoft.UI.Xaml.Controls.Grid element356 = obj356.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                            if (element356!= null)
                            {
                                element356.DataContextChanged -= this.DataContextChangedHandler;
                            }
                        }
                        this.initialized = true;
                        break;
                    default:
                        break;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.AdjustmentRow>(item), 1 << phase);
            }
            
            public void Recycle()
            {
            }
            
            // Update all of the bindings.
            public void Initialize()
            {
                if (!initialized)
                {
                    Update();
                }
            }
            
            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                initialized = true;
            }
            
            // Stop tracking updates.
            public void StopTracking()
            {
            }
            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }
            
            public bool SetDataRoot(object newDataRoot)
            {
                if (newDataRoot != null)
                {
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.AdjustmentRow>(newDataRoot);
                    return true;
                }
                return false;
            }
            private void Update_(global::Ixvinix.Windows.ViewModels.AdjustmentRow obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & ((1 << 0) | 0x80000000)) != 0)
                    {
                        Update_ProductName(obj.ProductName, phase);
                        Update_IsIncrease(obj.IsIncrease, phase);
                        Update_ChangeText(obj.ChangeText, phase);
                        Update_IsDecrease(obj.IsDecrease, phase);
                        Update_BeforeAfterText(obj.BeforeAfterText, phase);
                        Update_IsPending(obj.IsPending, phase);
                        Update_TypeText(obj.TypeText, phase);
                        Update_When(obj.When, phase);
                    }
                }
            }
            private void Update_ProductName(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    if (obj356.Target as global::Microsoft.UI.Xaml.Controls.Grid != null)
                    {
                        global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj356.Target as global::Microsoft.UI.Xaml.Controls.Grid, obj, null);
                    }
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj361, obj, null);
                }
            }
            private void Update_IsIncrease(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    Update_IsIncrease_Cast_IsIncrease_To_Visibility(((global::Microsoft.UI.Xaml.Visibility)( obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed )), phase);
                }
            }
            private void Update_IsIncrease_Cast_IsIncrease_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj357, obj);
                }
            }
            private void Update_ChangeText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj357, obj, null);
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj358, obj, null);
                }
            }
            private void Update_IsDecrease(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    Update_IsDecrease_Cast_IsDecrease_To_Visibility(((global::Microsoft.UI.Xaml.Visibility)( obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed )), phase);
                }
            }
            private void Update_IsDecrease_Cast_IsDecrease_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj358, obj);
                }
            }
            private void Update_BeforeAfterText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj359, obj, null);
                }
            }
            private void Update_IsPending(bool obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    Update_IsPending_Cast_IsPending_To_Visibility(((global::Microsoft.UI.Xaml.Visibility)( obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed )), phase);
                }
            }
            private void Update_IsPending_Cast_IsPending_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj360, obj);
                }
            }
            private void Update_TypeText(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj362, obj, null);
                }
            }
            private void Update_When(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj363, obj, null);
                }
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private partial class MainWindow_obj376_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            private global::Ixvinix.Application.Catalog.ProductSummary dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;
            global::Ixvinix.Windows.MainWindow.MainWindow_obj376_Bindings.MainWindow_obj376_BindingsTracking bindingsTracking; 
            
            public MainWindow_obj376_Bindings()
            {
                bindingsTracking = new global::Ixvinix.Windows.MainWindow.MainWindow_obj376_Bindings.MainWindow_obj376_BindingsTracking(this);
            }
            
            private global::System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate> PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate>();
            private delegate void InvokeFunctionDelegate(int phase);
            private global::System.WeakReference obj376;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj377;
            private global::Microsoft.UI.Xaml.Controls.Button obj378;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj380;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj381;
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 376:
                        obj376 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                        break;
                    case 377:
                        obj377 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 378:
                        obj378 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 380:
                        obj380 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 381:
                        obj381 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    default:
                        break;
                }
            }
            
            // Detach receives events that were attached using the x:Bind syntax, and
            // disconnects the object with the specified connectionId in the generated view.
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
                return returnValue;
            }
            
            // DataTemplates may be re-used to display different instances of an item.
            // This bindings processor can also be re-used, to display other instance,
            // so it must be able to remove handlers from a previous instance before setting
            // them on the new instance.
            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (this.SetDataRoot(args.NewValue))
                {
                    this.Update();
                }
            }
            
            // Resume binding will trigger the update.
            public bool ProcessBinding(uint phase)
            {
                return false;
            }
            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)(args.Phase), out nextPhase);
                return nextPhase;
            }
            
            // Recycle the template if needed.
            public void ResetTemplate()
            {
                this.Recycle();
            }
            
            public void ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                switch(phase)
                {
                    case 0:
                        nextPhase = -1;
                        SetDataRoot(item);
                        if (!removedDataContextHandler)
                        {
                            removedDataContextHandler = true;
                            global::Microsoft.UI.Xaml.Controls.Grid element376 = obj376.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                            if (element376!= null)
                            {
                                element376.DataContextChanged -= this.DataContextChangedHandler;
                            }
                        }
                        this.initialized = true;
                        break;
                    default:
                        break;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Application.Catalog.ProductSummary>(item), 1 << phase);
            }
            
            public void Recycle()
            {
                this.bindingsTracking.ReleaseAllListeners();
            }
            
            // Update all of the bindings.
            public void Initialize()
            {
                if (!initialized)
                {
                    Update();
                }
            }
            
            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                initialized = true;
            }
            
            // Stop tracking updates.
            public void StopTracking()
            {
                this.bindingsTracking.ReleaseAllListeners();
                initialized = false;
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
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Application.Catalog.ProductSummary>(newDataRoot);
                    return true;
                }
                return false;
            }
            private bool TryGet_Stock(out decimal val)
            {
                global::Ixvinix.Application.Catalog.ProductSummary obj;
                if (TryGet_(out obj) && obj != null)
                {
                    val = obj.Stock;
                    return true;
                }
                else
                {
                    val = (decimal)default;
                    return false;
                }
            }
            
            private bool TryGet_(out global::Ixvinix.Application.Catalog.ProductSummary val)
            {
                val = dataRoot;
                return true;
            }
            
            private bool TryGet_UnitSymbol(out string val)
            {
                global::Ixvinix.Application.Catalog.ProductSummary obj;
                if (TryGet_(out obj) && obj != null)
                {
                    val = obj.UnitSymbol;
                    return true;
                }
                else
                {
                    val = (string)default;
                    return false;
                }
            }
            
            private bool TryGet_TracksStock(out bool val)
            {
                global::Ixvinix.Application.Catalog.ProductSummary obj;
                if (TryGet_(out obj) && obj != null)
                {
                    val = obj.TracksStock;
                    return true;
                }
                else
                {
                    val = (bool)default;
                    return false;
                }
            }
            
            private void Invoke_Ixvinix_Windows_Format_M_Stock1_1266148760(int phase)
            {
                decimal val;
                if (!TryGet_Stock(out val))
                {
                    return;
                }
                
                string arg0_1;
                if (!TryGet_UnitSymbol(out arg0_1))
                {
                    return;
                }
                
                bool arg1;
                if (!TryGet_TracksStock(out arg1))
                {
                    return;
                }
                
                
                string __fmtVal_2 = global::Ixvinix.Windows.Format.Stock( val, arg0_1, arg1 );
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj377, __fmtVal_2, null);
                }
            }
            private void Invoke_Ixvinix_Windows_Format_M_Allowed1_2642660423(int phase)
            {
                global::Microsoft.UI.Xaml.Visibility __fmtVal_3 = global::Ixvinix.Windows.Format.Allowed( "CREATE_STOCKADJUSTMENTS" );
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj378, (global::Microsoft.UI.Xaml.Visibility) ( __fmtVal_3 ));
                }
            }
            private void CompleteUpdate(int phase)
            {
                var _local_copy = PendingFunctionBindings;
                PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string,InvokeFunctionDelegate>();
                foreach(InvokeFunctionDelegate handler in _local_copy.Values)
                {
                    handler(phase);
                }
            }
            
            private void Update_(global::Ixvinix.Application.Catalog.ProductSummary obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & ((1 << 0) | 0x80000000)) != 0)
                    {
                        Update_Name(obj.Name, phase);
                        Update_Stock(obj.Stock, phase);
                        Update_UnitSymbol(obj.UnitSymbol, phase);
                        Update_TracksStock(obj.TracksStock, phase);
                        Update_CategoryName(obj.CategoryName, phase);
                    }
                }
                Update_Ixvinix_Windows_Format_M_Stock1_1266148760(phase);
                Update_Ixvinix_Windows_Format_M_Allowed1_2642660423(phase);
                CompleteUpdate(phase);
            }
            private void Update_Name(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    if (obj376.Target as global::Microsoft.UI.Xaml.Controls.Grid != null)
                    {
                        global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj376.Target as global::Microsoft.UI.Xaml.Controls.Grid, obj, null);
                    }
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj380, obj, null);
                }
            }
            private void Update_Stock(decimal obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_Stock1_1266148760(phase);
            }
            private void Update_UnitSymbol(string obj, int phase)
            {
                if (obj != null)
                {
                    Update_Ixvinix_Windows_Format_M_Stock1_1266148760(phase);
                }
            }
            private void Update_TracksStock(bool obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_Stock1_1266148760(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_Stock1_1266148760(int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Stock1_1266148760"] = Invoke_Ixvinix_Windows_Format_M_Stock1_1266148760;
                    return;
                }
            }
            private void Update_Ixvinix_Windows_Format_M_Allowed1_2642660423(int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Allowed1_2642660423"] = Invoke_Ixvinix_Windows_Format_M_Allowed1_2642660423;
                    return;
                }
            }
            private void Update_CategoryName(string obj, int phase)
            {
                if ((phase & ((1 << 0) | 0x80000000)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj381, obj, null);
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class MainWindow_obj376_BindingsTracking
            {
                global::System.WeakReference<global::Ixvinix.Windows.MainWindow.MainWindow_obj376_Bindings> weakRefToBindingObj; 
                
                public MainWindow_obj376_BindingsTracking(global::Ixvinix.Windows.MainWindow.MainWindow_obj376_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow.MainWindow_obj376_Bindings>(obj);
                }
                
                public MainWindow_obj376_Bindings TryGetBindingObject()
                {
                    global::Ixvinix.Windows.MainWindow.MainWindow_obj376_Bindings bindingObject = null;
                    if (weakRefToBindingObj != null)
                    {
                        weakRefToBindingObj.TryGetTarget(out bindingObject);
                        if (bindingObject == null)
                        {
                            weakRefToBindingObj = null;
                            ReleaseAllListeners();
                        }
                    }
                    return bindingObject;
                }
                
                public void ReleaseAllListeners()
                {
                }
                
            }
        }
    }
}

#pragma warning restore 1591
