#pragma warning disable 1591

namespace Ixvinix.Windows
{
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class MainWindow_obj671_Bindings: global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            public void ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == 0)
                {
                    nextPhase = -1;
                    SetDataRoot(item);

                    // Remove the unneeded DataContextChanged handler after it is fired the first time.
                    if (!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.Grid element5 = this.obj671.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                        if (element5 is not null)
                        {
                            element5.DataContextChanged -= DataContextChangedHandler;
                        }
                    }             
                    
                    initialized = true;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Application.Catalog.ProductSummary>(item), 1<<phase);
            }
        
            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }
        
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
        
            public void StopTracking()
            {
                bindingsTracking.ReleaseAllListeners();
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
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Application.Catalog.ProductSummary>(newDataRoot);
                    return true;
                }
                return false;
            }

                private bool TryGet_RetailPrice(out decimal val)
                {
                        if (TryGet_(out global::Ixvinix.Application.Catalog.ProductSummary nobj) && nobj != null)
                        {
                            val = nobj.RetailPrice;
                            return true;
                        }
 
                        val = global::System.Decimal.Zero;
                    return false;
                }

                private bool TryGet_(out global::Ixvinix.Application.Catalog.ProductSummary val)
                {
                    val = dataRoot;
                    return true;
                }

                private void Invoke_Ixvinix_Windows_Format_M_Money_3629269186(int phase)
                {
                    if(!TryGet_RetailPrice(out global::System.Decimal nobj))
                    {
                        return;
                    }
                    global::System.String xbf0 = global::Ixvinix.Windows.Format.Money(nobj);
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj673, xbf0, null);
                    }
                }
                
                private void CompleteUpdate(int phase)
                {
                    global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> pending = PendingFunctionBindings;
                    PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                    foreach (global::System.Collections.Generic.KeyValuePair<string, InvokeFunctionDelegate> kvp in pending)
                    {
                        kvp.Value(phase);
                    }
                }
            
                // Update_ methods for updating one-time bindings.
                private void Update_(global::Ixvinix.Application.Catalog.ProductSummary obj, int phase)
                {
                    if (obj != null)
                    {
                        if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                        {
                            Update_Name(obj.Name, phase);
                            Update_RetailPrice(obj.RetailPrice, phase);
                        }
                    }

                    this.Update_Ixvinix_Windows_Format_M_Money_3629269186(phase);

                    CompleteUpdate(phase);
                }

                // Update*Property* methods
                private void Update_Name(global::System.String obj, int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj672, obj, null);
                    }
                }
                private void Update_RetailPrice(decimal obj, int phase)
                {
                    Update_Ixvinix_Windows_Format_M_Money_3629269186(phase);
                }

                // Update*Function* methods
                private void Update_Ixvinix_Windows_Format_M_Money_3629269186(int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        PendingFunctionBindings["Ixvinix_Windows_Format_M_Money_3629269186"] = Invoke_Ixvinix_Windows_Format_M_Money_3629269186;
                    }
                }

                [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
                [global::System.Diagnostics.DebuggerNonUserCode]
                private class MainWindow_obj671_BindingsTracking
                {
                    private global::System.WeakReference<MainWindow_obj671_Bindings> weakRefToBindingObj;
                    public MainWindow_obj671_BindingsTracking(MainWindow_obj671_Bindings obj)
                    {
                        weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj671_Bindings>(obj);
                    }

                    public MainWindow_obj671_Bindings TryGetBindingObject()
                    {
                        MainWindow_obj671_Bindings bindingObj = null;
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
                private delegate void InvokeFunctionDelegate(int phase);
                }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        private class MainWindow_obj677_Bindings: global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            private global::Ixvinix.Windows.ViewModels.ReturnRow dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;
            private global::System.WeakReference obj677;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj678;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj679;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj680;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj681;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj682;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj683;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj684;
            private global::Microsoft.UI.Xaml.Controls.Button obj685;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj686;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj687;
            private MainWindow_obj677_Bindings.MainWindow_obj677_BindingsTracking bindingsTracking;
            
            private global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
        
            public MainWindow_obj677_Bindings()
            {
                bindingsTracking = new MainWindow_obj677_Bindings.MainWindow_obj677_BindingsTracking(this);
            }
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 677:
                        this.obj677 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                        break;
                    case 678:
                        this.obj678 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 679:
                        this.obj679 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 680:
                        this.obj680 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 681:
                        this.obj681 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 682:
                        this.obj682 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 683:
                        this.obj683 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 684:
                        this.obj684 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 685:
                        this.obj685 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 686:
                        this.obj686 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 687:
                        this.obj687 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                }
            }
        
            [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                return null;
            }

            /// <summary>
            /// Handler for <see cref="global::Microsoft.UI.Xaml.FrameworkElement.DataContextChanged" />.
            /// </summary>
            /// <param name="sender"> Contains the associated <see cref="global::Microsoft.UI.Xaml.FrameworkElement" /> object.</param>
            /// <param name="args"> Contains the data context for the <see cref="global::Microsoft.UI.Xaml.FrameworkElement" /> object specified by the sender.</param>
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
                int __nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out __nextPhase);
                return __nextPhase;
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
                    SetDataRoot(item);

                    // Remove the unneeded DataContextChanged handler after it is fired the first time.
                    if (!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.Grid element5 = this.obj677.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                        if (element5 is not null)
                        {
                            element5.DataContextChanged -= DataContextChangedHandler;
                        }
                    }             
                    
                    initialized = true;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.ReturnRow>(item), 1<<phase);
            }
        
            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }
        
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
        
            public void StopTracking()
            {
                bindingsTracking.ReleaseAllListeners();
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
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.ReturnRow>(newDataRoot);
                    return true;
                }
                return false;
            }

                private bool TryGet_CanCancel(out bool val)
                {
                        if (TryGet_(out global::Ixvinix.Windows.ViewModels.ReturnRow nobj) && nobj != null)
                        {
                            val = nobj.CanCancel;
                            return true;
                        }
 
                        val = default(bool);
                    return false;
                }

                private bool TryGet_(out global::Ixvinix.Windows.ViewModels.ReturnRow val)
                {
                    val = dataRoot;
                    return true;
                }

                private bool TryGet_IsCancelled(out bool val)
                {
                        if (TryGet_(out global::Ixvinix.Windows.ViewModels.ReturnRow nobj) && nobj != null)
                        {
                            val = nobj.IsCancelled;
                            return true;
                        }
 
                        val = default(bool);
                    return false;
                }

                private void Invoke_Ixvinix_Windows_Format_M_AllowedAnd_1853924262(int phase)
                {
                    global::System.String nstr = "UPDATE_SALERETURNS";
                    if(!TryGet_CanCancel(out global::System.Boolean nobj))
                    {
                        return;
                    }
                    global::Microsoft.UI.Xaml.Visibility x443a = global::Ixvinix.Windows.Format.AllowedAnd(nobj, nstr);
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj685, x443a);
                    }
                }
                private void Invoke_Ixvinix_Windows_Format_M_ShortBrush_3550621565(int phase)
                {
                    if(!TryGet_IsCancelled(out global::System.Boolean nobj))
                    {
                        return;
                    }
                    global::Microsoft.UI.Xaml.Media.Brush x8c2e = global::Ixvinix.Windows.Format.ShortBrush(nobj);
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(obj686, x8c2e, null);
                    }
                }
                
                private void CompleteUpdate(int phase)
                {
                    global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> pending = PendingFunctionBindings;
                    PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                    foreach (global::System.Collections.Generic.KeyValuePair<string, InvokeFunctionDelegate> kvp in pending)
                    {
                        kvp.Value(phase);
                    }
                }
            
                // Update_ methods for updating one-time bindings.
                private void Update_(global::Ixvinix.Windows.ViewModels.ReturnRow obj, int phase)
                {
                    if (obj != null)
                    {
                        if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                        {
                            Update_Who(obj.Who, phase);
                            Update_When(obj.When, phase);
                            Update_ItemsText(obj.ItemsText, phase);
                            Update_UnitsText(obj.UnitsText, phase);
                            Update_MethodText(obj.MethodText, phase);
                            Update_ReasonText(obj.ReasonText, phase);
                            Update_Refund(obj.Refund, phase);
                            Update_CanCancel(obj.CanCancel, phase);
                            Update_StatusText(obj.StatusText, phase);
                            Update_IsCancelled(obj.IsCancelled, phase);
                            Update_IsPending(obj.IsPending, phase);
                        }
                    }

                    this.Update_Ixvinix_Windows_Format_M_AllowedAnd_1853924262(phase);

                    this.Update_Ixvinix_Windows_Format_M_ShortBrush_3550621565(phase);

                    CompleteUpdate(phase);
                }

                // Update*Property* methods
                private void Update_Who(global::System.String obj, int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        if(this.obj677.Target as global::Microsoft.UI.Xaml.Controls.Grid != null)
                        {
                            XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(this.obj677.Target as global::Microsoft.UI.Xaml.Controls.Grid, obj, null);
                        }
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj679, obj, null);
                    }
                }
                private void Update_When(global::System.String obj, int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj678, obj, null);
                    }
                }
                private void Update_ItemsText(global::System.String obj, int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj680, obj, null);
                    }
                }
                private void Update_UnitsText(global::System.String obj, int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj681, obj, null);
                    }
                }
                private void Update_MethodText(global::System.String obj, int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj682, obj, null);
                    }
                }
                private void Update_ReasonText(global::System.String obj, int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj683, obj, null);
                    }
                }
                private void Update_Refund(global::System.String obj, int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj684, obj, null);
                    }
                }
                private void Update_CanCancel(bool obj, int phase)
                {
                    Update_Ixvinix_Windows_Format_M_AllowedAnd_1853924262(phase);
                }
                private void Update_StatusText(global::System.String obj, int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj686, obj, null);
                    }
                }
                private void Update_IsCancelled(bool obj, int phase)
                {
                    Update_Ixvinix_Windows_Format_M_ShortBrush_3550621565(phase);
                }
                private void Update_IsPending(bool obj, int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_IsPending_Cast_IsPending_To_Visibility(obj == true ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                    }
                }
                private void Update_IsPending_Cast_IsPending_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj687, obj);
                    }
                }

                // Update*Function* methods
                private void Update_Ixvinix_Windows_Format_M_AllowedAnd_1853924262(int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        PendingFunctionBindings["Ixvinix_Windows_Format_M_AllowedAnd_1853924262"] = Invoke_Ixvinix_Windows_Format_M_AllowedAnd_1853924262;
                    }
                }
                private void Update_Ixvinix_Windows_Format_M_ShortBrush_3550621565(int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        PendingFunctionBindings["Ixvinix_Windows_Format_M_ShortBrush_3550621565"] = Invoke_Ixvinix_Windows_Format_M_ShortBrush_3550621565;
                    }
                }

                [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
                [global::System.Diagnostics.DebuggerNonUserCode]
                private class MainWindow_obj677_BindingsTracking
                {
                    private global::System.WeakReference<MainWindow_obj677_Bindings> weakRefToBindingObj;
                    public MainWindow_obj677_BindingsTracking(MainWindow_obj677_Bindings obj)
                    {
                        weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj677_Bindings>(obj);
                    }

                    public MainWindow_obj677_Bindings TryGetBindingObject()
                    {
                        MainWindow_obj677_Bindings bindingObj = null;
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
                private delegate void InvokeFunctionDelegate(int phase);
                }
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        private class MainWindow_obj734_Bindings: global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            private global::Ixvinix.Windows.ViewModels.PermissionChoice dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;
            private global::System.WeakReference obj734;
            private MainWindow_obj734_Bindings.MainWindow_obj734_BindingsTracking bindingsTracking;
        
            public MainWindow_obj734_Bindings()
            {
                bindingsTracking = new MainWindow_obj734_Bindings.MainWindow_obj734_BindingsTracking(this);
            }
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 734:
                        this.obj734 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.CheckBox>(target));
                        bindingsTracking.RegisterTwoWayListener_734(this.obj734.Target as global::Microsoft.UI.Xaml.Controls.CheckBox);
                        break;
                }
            }
        
            [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCode]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                return null;
            }

            /// <summary>
            /// Handler for <see cref="global::Microsoft.UI.Xaml.FrameworkElement.DataContextChanged" />.
            /// </summary>
            /// <param name="sender"> Contains the associated <see cref="global::Microsoft.UI.Xaml.FrameworkElement" /> object.</param>
            /// <param name="args"> Contains the data context for the <see cref="global::Microsoft.UI.Xaml.FrameworkElement" /> object specified by the sender.</param>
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
                int __nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out __nextPhase);
                return __nextPhase;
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
                    SetDataRoot(item);

                    // Remove the unneeded DataContextChanged handler after it is fired the first time.
                    if (!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.CheckBox element5 = this.obj734.Target as global::Microsoft.UI.Xaml.Controls.CheckBox;
                        if (element5 is not null)
                        {
                            element5.DataContextChanged -= DataContextChangedHandler;
                        }
                    }             
                    
                    initialized = true;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.PermissionChoice>(item), 1<<phase);
            }
        
            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }
        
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
        
            public void StopTracking()
            {
                bindingsTracking.ReleaseAllListeners();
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
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.PermissionChoice>(newDataRoot);
                    return true;
                }
                return false;
            }

                private void Update_(global::Ixvinix.Windows.ViewModels.PermissionChoice obj, int phase)
                {
                    bindingsTracking.UpdateChildListeners_(obj);
                    if (obj != null)
                    {
                        if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                        {
                            Update_Label(obj.Label, phase);
                            Update_Name(obj.Name, phase);
                        }
                        if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                        {
                            Update_IsChecked(obj.IsChecked, phase);
                        }
                    }
                }
            
                // Update* methods for updating one-time bindings, and to
                // handle when the data item is updated.
                private void Update_Label(global::System.String obj, int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        if(this.obj734.Target as global::Microsoft.UI.Xaml.Controls.CheckBox != null)
                        {
                            XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(this.obj734.Target as global::Microsoft.UI.Xaml.Controls.CheckBox, obj, null);
                        }
                    }
                }
                private void Update_Name(global::System.String obj, int phase)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        if(this.obj734.Target as global::Microsoft.UI.Xaml.Controls.CheckBox != null)
                        {
                            XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(this.obj734.Target as global::Microsoft.UI.Xaml.Controls.CheckBox, obj, null);
                        }
                    }
                }
                private void Update_IsChecked(bool obj, int phase)
                {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        if (this.obj734.Target as global::Microsoft.UI.Xaml.Controls.CheckBox != null)
                        {
                            XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj734.Target as global::Microsoft.UI.Xaml.Controls.CheckBox, obj, null);
                        }
                    }
                }

            private void UpdateTwoWay_734_IsChecked()
            {
                if (!initialized || dataRoot == null)
                {
                    return;
                }

                dataRoot.IsChecked = ((global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton)(this.obj734.Target as global::Microsoft.UI.Xaml.Controls.CheckBox)).IsChecked.Value;
            }
        
            [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCode]
            private class MainWindow_obj734_BindingsTracking
            {
                private global::System.WeakReference<MainWindow_obj734_Bindings> weakRefToBindingObj;
                public MainWindow_obj734_BindingsTracking(MainWindow_obj734_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj734_Bindings>(obj);
                }

                public MainWindow_obj734_Bindings TryGetBindingObject()
                {
                    MainWindow_obj734_Bindings bindingObj = null;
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
                    UpdateChildListeners_(null);
                }

                public void PropertyChanged_(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    var bindingObj = TryGetBindingObject();
                    if(bindingObj != null)
                    {
                        string propName = e.PropertyName;
                        global::Ixvinix.Windows.ViewModels.PermissionChoice caseObj2 = sender as global::Ixvinix.Windows.ViewModels.PermissionChoice;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if ((caseObj2 != null))
                            {
                                bindingObj.Update_IsChecked(caseObj2.IsChecked, DATA_CHANGED);
                            }
                        }
                        else if (propName == "IsChecked")
                        {
                            if ((caseObj2 != null) )
                            {
                                bindingObj.Update_IsChecked(caseObj2.IsChecked, DATA_CHANGED);
                            }
                        }
                    }
                    
                }
                public void UpdateChildListeners_(global::Ixvinix.Windows.ViewModels.PermissionChoice obj)
                {
                    var bindingObj = TryGetBindingObject();
                    if(bindingObj != null)
                    {
                        if (bindingObj.dataRoot != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)bindingObj.dataRoot).PropertyChanged -= PropertyChanged_;
                        }
 
                        if (obj != null)
                        {
                            bindingObj.dataRoot = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_;
                        }
                    }
                }
                public void RegisterTwoWayListener_734(global::Microsoft.UI.Xaml.Controls.CheckBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty, (s, prop) =>
                    {
                        var bindingObj = TryGetBindingObject();
                        if(bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_734_IsChecked();
                        }
                    });
                }
            }
        }
    }
}

#pragma warning restore 1591
