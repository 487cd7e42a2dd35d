#pragma warning disable CS1591

using WinRT;

namespace Ixvinix.Windows
{
    /// <summary>
    /// MainWindow.
    /// </summary>
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        /// <summary>
        /// MainWindow_obj1193_Bindings.
        /// </summary>
        private partial class MainWindow_obj1193_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            private delegate void InvokeFunctionDelegate(int phase);
            private const int NOT_PHASED = (1 << 31);
            
            /// <summary>
            /// StopTracking()
            /// </summary>
            public void StopTracking()
            {
                bindingsTracking.ReleaseAllListeners();
                initialized = false;
            }
            
            /// <summary>
            /// DisconnectUnloadedObject(int connectionId)
            /// </summary>
            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }
            
            /// <summary>
            /// SetDataRoot(object newDataRoot)
            /// </summary>
            public bool SetDataRoot(object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    dataRoot = newDataRoot.As<global::Ixvinix.Windows.ViewModels.QuoteRow>();
                    return true;
                }
                return false;
            }
            
            private bool TryGet_IsOpen(out bool val)
            {
                global::Ixvinix.Windows.ViewModels.QuoteRow obj;
                if (TryGet_(out obj) && obj != null)
                {
                    val = obj.IsOpen;
                    return true;
                }
                val = default(bool);
                return false;
            }
            
            private bool TryGet_(out global::Ixvinix.Windows.ViewModels.QuoteRow val)
            {
                val = dataRoot;
                return true;
            }
            
            private bool TryGet_CanMarkSent(out bool val)
            {
                global::Ixvinix.Windows.ViewModels.QuoteRow obj;
                if (TryGet_(out obj) && obj != null)
                {
                    val = obj.CanMarkSent;
                    return true;
                }
                val = default(bool);
                return false;
            }
            
            private bool TryGet_CanDelete(out bool val)
            {
                global::Ixvinix.Windows.ViewModels.QuoteRow obj;
                if (TryGet_(out obj) && obj != null)
                {
                    val = obj.CanDelete;
                    return true;
                }
                val = default(bool);
                return false;
            }
            
            private void Invoke_Ixvinix_Windows_Format_M_AllowedAnd_1793345001(int phase)
            {
                string p1 = "CREATE_SALES";
                bool v0;
                if (!TryGet_IsOpen(out v0))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Visibility f = global::Ixvinix.Windows.Format.AllowedAnd(v0, p1);
                
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1200, f);
                }
            }
            
            private void Invoke_Ixvinix_Windows_Format_M_AllowedAnd_1423573545(int phase)
            {
                string p1 = "UPDATE_QUOTATIONS";
                bool v0;
                if (!TryGet_IsOpen(out v0))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Visibility f = global::Ixvinix.Windows.Format.AllowedAnd(v0, p1);
                
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1201, f);
                }
            }
            
            private void Invoke_Ixvinix_Windows_Format_M_AllowedAnd_767232392(int phase)
            {
                string p1 = "UPDATE_QUOTATIONS";
                bool v0;
                if (!TryGet_CanMarkSent(out v0))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Visibility f = global::Ixvinix.Windows.Format.AllowedAnd(v0, p1);
                
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1202, f);
                }
            }
            
            private void Invoke_Ixvinix_Windows_Format_M_AllowedAnd_1946751146(int phase)
            {
                string p1 = "DELETE_QUOTATIONS";
                bool v0;
                if (!TryGet_CanDelete(out v0))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Visibility f = global::Ixvinix.Windows.Format.AllowedAnd(v0, p1);
                
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1204, f);
                }
            }
            
            private void CompleteUpdate(int phase)
            {
                global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> funcs = PendingFunctionBindings;
                PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                foreach (InvokeFunctionDelegate func in funcs.Values)
                {
                    func(phase);
                }
            }
            
            // Update methods
            // Ixvinix_Windows_MainWindow
            private void Update_(global::Ixvinix.Windows.ViewModels.QuoteRow obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                    {
                        this.Update_Reference(obj.Reference, phase);
                        this.Update_DateText(obj.DateText, phase);
                        this.Update_Who(obj.Who, phase);
                        this.Update_LinesText(obj.LinesText, phase);
                        this.Update_ValidText(obj.ValidText, phase);
                        this.Update_Total(obj.Total, phase);
                        this.Update_IsOpen(obj.IsOpen, phase);
                        this.Update_CanMarkSent(obj.CanMarkSent, phase);
                        this.Update_CanDelete(obj.CanDelete, phase);
                        this.Update_Status(obj.Status, phase);
                        this.Update_IsPending(obj.IsPending, phase);
                    }
                }
                this.Update_Ixvinix_Windows_Format_M_AllowedAnd_1793345001(phase);
                this.Update_Ixvinix_Windows_Format_M_AllowedAnd_1423573545(phase);
                this.Update_Ixvinix_Windows_Format_M_AllowedAnd_767232392(phase);
                this.Update_Ixvinix_Windows_Format_M_AllowedAnd_1946751146(phase);
                CompleteUpdate(phase);
            }
            // Ixvinix_Windows_MainWindow
            private void Update_Reference(global::System.String obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    if (((global::Microsoft.UI.Xaml.Controls.Grid)obj1193.Target) != null)
                    {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name((global::Microsoft.UI.Xaml.Controls.Grid)obj1193.Target, (global::System.String)obj, null);
                    }
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1195, obj, null);
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_DateText(global::System.String obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1194, obj, null);
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_Who(global::System.String obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1196, obj, null);
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_LinesText(global::System.String obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1197, obj, null);
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_ValidText(global::System.String obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1198, obj, null);
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_Total(global::System.String obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1199, obj, null);
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_IsOpen(global::System.Boolean obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    Update_IsOpen_Cast_IsOpen_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
                Update_Ixvinix_Windows_Format_M_AllowedAnd_1793345001(phase);
                Update_Ixvinix_Windows_Format_M_AllowedAnd_1423573545(phase);
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_Ixvinix_Windows_Format_M_AllowedAnd_1793345001(int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_AllowedAnd_1793345001"] = Invoke_Ixvinix_Windows_Format_M_AllowedAnd_1793345001;
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_Ixvinix_Windows_Format_M_AllowedAnd_1423573545(int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_AllowedAnd_1423573545"] = Invoke_Ixvinix_Windows_Format_M_AllowedAnd_1423573545;
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_CanMarkSent(global::System.Boolean obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_AllowedAnd_767232392(phase);
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_Ixvinix_Windows_Format_M_AllowedAnd_767232392(int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_AllowedAnd_767232392"] = Invoke_Ixvinix_Windows_Format_M_AllowedAnd_767232392;
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_IsOpen_Cast_IsOpen_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1203, obj);
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_CanDelete(global::System.Boolean obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_AllowedAnd_1946751146(phase);
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_Ixvinix_Windows_Format_M_AllowedAnd_1946751146(int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_AllowedAnd_1946751146"] = Invoke_Ixvinix_Windows_Format_M_AllowedAnd_1946751146;
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_Status(global::System.String obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1205, obj, null);
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_IsPending(global::System.Boolean obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    Update_IsPending_Cast_IsPending_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_IsPending_Cast_IsPending_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1206, obj);
                }
            }
            /// <summary>
            /// MainWindow_obj1193_BindingsTracking
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class MainWindow_obj1193_BindingsTracking
            {
                
                private global::System.WeakReference<MainWindow_obj1193_Bindings> weakRefToBindingObj;
                
                public MainWindow_obj1193_BindingsTracking(MainWindow_obj1193_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj1193_Bindings>(obj);
                }
                
                public MainWindow_obj1193_Bindings TryGetBindingObject()
                {
                    MainWindow_obj1193_Bindings bindingObject = null;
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
        /// <summary>
        /// MainWindow_obj1226_Bindings.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        [WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private class MainWindow_obj1226_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            private global::Ixvinix.Application.Purchasing.SupplierRecord dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;
            private global::System.WeakReference obj1226;
            /// <summary>
            /// MainWindow_obj1226_Bindings 
            /// </summary>
            public MainWindow_obj1226_Bindings()
            {
            }
            /// <summary>
            /// Connect(int connectionId, object target)
            /// </summary>
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 1226: // Microsoft\UI\Xaml\Controls\TextBlock
                    {
                        this.obj1226 = new global::System.WeakReference(target.As<global::Microsoft.UI.Xaml.Controls.TextBlock>());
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
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                return null;
            }
            
            /// <summary>
            /// DataContextChangedHandler(Microsoft.UI.Xaml.FrameworkElement sender, Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            /// </summary>
            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    this.Update();
                }
            }
            
            /// <summary>
            /// ProcessBindings(Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            /// </summary>
            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)(args.Phase), out nextPhase);
                return nextPhase;
            }
            
            /// <summary>
            /// ResetTemplate()
            /// </summary>
            public void ResetTemplate()
            {
                this.Recycle();
            }
            
            /// <summary>
            /// ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            /// </summary>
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
                        var element = obj1226.Target as Microsoft.UI.Xaml.Controls.TextBlock;
                        if (element != null)
                        {
                            element.DataContextChanged -= DataContextChangedHandler;
                        }
                    }
                    
                    initialized = true;
                    break;
                }
                Update_(item.As<global::Ixvinix.Application.Purchasing.SupplierRecord>(), 1 << (int)phase);
            }
            
            /// <summary>
            /// Recycle()
            /// </summary>
            public void Recycle()
            {
            }
            
            /// <summary>
            /// Initialize()
            /// </summary>
            public void Initialize()
            {
                if (!initialized)
                {
                    Update();
                }
            }
            
            /// <summary>
            /// Update()
            /// </summary>
            public void Update()
            {
                this.Update_(dataRoot, NOT_PHASED);
                initialized = true;
            }
            
            /// <summary>
            /// StopTracking()
            /// </summary>
            public void StopTracking()
            {
            }
            
            /// <summary>
            /// DisconnectUnloadedObject(int connectionId)
            /// </summary>
            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }
            
            /// <summary>
            /// SetDataRoot(object newDataRoot)
            /// </summary>
            public bool SetDataRoot(object newDataRoot)
            {
                if (newDataRoot != null)
                {
                    dataRoot = newDataRoot.As<global::Ixvinix.Application.Purchasing.SupplierRecord>();
                    return true;
                }
                return false;
            }
            
            // Update methods.
            // Ixvinix_Windows_MainWindow
            private void Update_(global::Ixvinix.Application.Purchasing.SupplierRecord obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                    {
                        this.Update_Name(obj.Name, phase);
                    }
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_Name(global::System.String obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    if (((global::Microsoft.UI.Xaml.Controls.TextBlock)obj1226.Target) != null)
                    {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text((global::Microsoft.UI.Xaml.Controls.TextBlock)obj1226.Target, (global::System.String)obj, null);
                    }
                }
            }
        }
        /// <summary>
        /// MainWindow_obj1230_Bindings.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        [WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private class MainWindow_obj1230_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            private global::Ixvinix.Windows.ViewModels.PurchaseReturnLineEditor dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;
            private global::System.WeakReference obj1230;
            private global::Microsoft.UI.Xaml.Controls.TextBox obj1231;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1232;
            private global::Microsoft.UI.Xaml.Controls.TextBox obj1235;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1237;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1238;
            
            private MainWindow_obj1230_BindingsTracking bindingsTracking;
            /// <summary>
            /// MainWindow_obj1230_Bindings 
            /// </summary>
            public MainWindow_obj1230_Bindings()
            {
                bindingsTracking = new MainWindow_obj1230_BindingsTracking(this);
            }
            /// <summary>
            /// Connect(int connectionId, object target)
            /// </summary>
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 1230: // Microsoft\UI\Xaml\Controls\Grid
                    {
                        this.obj1230 = new global::System.WeakReference(target.As<global::Microsoft.UI.Xaml.Controls.Grid>());
                    }
                    break;
                    case 1231: // Microsoft\UI\Xaml\Controls\TextBox
                    {
                        this.obj1231 = target.As<global::Microsoft.UI.Xaml.Controls.TextBox>();
                        bindingsTracking.RegisterTwoWayListener_1231(obj1231);
                    }
                    break;
                    case 1232: // Microsoft\UI\Xaml\Controls\TextBlock
                    {
                        this.obj1232 = target.As<global::Microsoft.UI.Xaml.Controls.TextBlock>();
                    }
                    break;
                    case 1233: // Microsoft\UI\Xaml\Controls\TextBlock
                    {
                    }
                    break;
                    case 1234: // Microsoft\UI\Xaml\Controls\TextBlock
                    {
                    }
                    break;
                    case 1235: // Microsoft\UI\Xaml\Controls\TextBox
                    {
                        this.obj1235 = target.As<global::Microsoft.UI.Xaml.Controls.TextBox>();
                        bindingsTracking.RegisterTwoWayListener_1235(obj1235);
                    }
                    break;
                    case 1236: // Microsoft\UI\Xaml\Controls\TextBlock
                    {
                    }
                    break;
                    case 1237: // Microsoft\UI\Xaml\Controls\TextBlock
                    {
                        this.obj1237 = target.As<global::Microsoft.UI.Xaml.Controls.TextBlock>();
                    }
                    break;
                    case 1238: // Microsoft\UI\Xaml\Controls\TextBlock
                    {
                        this.obj1238 = target.As<global::Microsoft.UI.Xaml.Controls.TextBlock>();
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
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                return null;
            }
            
            /// <summary>
            /// DataContextChangedHandler(Microsoft.UI.Xaml.FrameworkElement sender, Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            /// </summary>
            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    this.Update();
                }
            }
            
            /// <summary>
            /// ProcessBindings(Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            /// </summary>
            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)(args.Phase), out nextPhase);
                return nextPhase;
            }
            
            /// <summary>
            /// ResetTemplate()
            /// </summary>
            public void ResetTemplate()
            {
                this.Recycle();
            }
            
            /// <summary>
            /// ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            /// </summary>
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
                        var element = obj1230.Target as Microsoft.UI.Xaml.Controls.Grid;
                        if (element != null)
                        {
                            element.DataContextChanged -= DataContextChangedHandler;
                        }
                    }
                    
                    initialized = true;
                    break;
                }
                Update_(item.As<global::Ixvinix.Windows.ViewModels.PurchaseReturnLineEditor>(), 1 << (int)phase);
            }
            
            /// <summary>
            /// Recycle()
            /// </summary>
            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }
            
            /// <summary>
            /// Initialize()
            /// </summary>
            public void Initialize()
            {
                if (!initialized)
                {
                    Update();
                }
            }
            
            /// <summary>
            /// Update()
            /// </summary>
            public void Update()
            {
                this.Update_(dataRoot, NOT_PHASED);
                initialized = true;
            }
            
            /// <summary>
            /// StopTracking()
            /// </summary>
            public void StopTracking()
            {
                bindingsTracking.ReleaseAllListeners();
                initialized = false;
            }
            
            /// <summary>
            /// DisconnectUnloadedObject(int connectionId)
            /// </summary>
            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }
            
            /// <summary>
            /// SetDataRoot(object newDataRoot)
            /// </summary>
            public bool SetDataRoot(object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    dataRoot = newDataRoot.As<global::Ixvinix.Windows.ViewModels.PurchaseReturnLineEditor>();
                    return true;
                }
                return false;
            }
            
            // Update methods.
            // Ixvinix_Windows_MainWindow
            private void Update_(global::Ixvinix.Windows.ViewModels.PurchaseReturnLineEditor obj, int phase)
            {
                this.bindingsTracking.UpdateChildListeners_(obj);
                if (obj != null)
                {
                    if ((phase & ((global::System.Int32)NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        this.Update_UnitCostText(obj.UnitCostText, phase);
                        this.Update_RefundText(obj.RefundText, phase);
                        this.Update_QuantityText(obj.QuantityText, phase);
                    }
                    if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                    {
                        this.Update_Name(obj.Name, phase);
                        this.Update_StockText(obj.StockText, phase);
                    }
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_UnitCostText(global::System.String obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj1231, obj, null);
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_RefundText(global::System.String obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1232, obj, null);
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_QuantityText(global::System.String obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj1235, obj, null);
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_Name(global::System.String obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1237, obj, null);
                }
            }
            
            // Ixvinix_Windows_MainWindow
            private void Update_StockText(global::System.String obj, int phase)
            {
                if ((phase & ((global::System.Int32)NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1238, obj, null);
                }
            }
            
            // Two-Way Bindings

            private void UpdateTwoWay_1231_Text()
            {
                if (initialized && dataRoot != null)
                {
                    dataRoot.UnitCostText = obj1231.Text;
                }
            }
            
            private void UpdateTwoWay_1235_Text()
            {
                if (initialized && dataRoot != null)
                {
                    dataRoot.QuantityText = obj1235.Text;
                }
            }
            /// <summary>
            /// MainWindow_obj1230_BindingsTracking
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class MainWindow_obj1230_BindingsTracking
            {
                private global::System.WeakReference<MainWindow_obj1230_Bindings> weakRefToBindingObj;
                public MainWindow_obj1230_BindingsTracking(MainWindow_obj1230_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj1230_Bindings>(obj);
                }
                public MainWindow_obj1230_Bindings TryGetBindingObject()
                {
                    MainWindow_obj1230_Bindings bindingObject = null;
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
                    UpdateChildListeners_(null);
                }
                
                public void PropertyChanged_(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    MainWindow_obj1230_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Ixvinix.Windows.ViewModels.PurchaseReturnLineEditor dataRoot = sender as global::Ixvinix.Windows.ViewModels.PurchaseReturnLineEditor;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (dataRoot != null)
                            {
                                bindings.Update_UnitCostText(dataRoot.UnitCostText, DATA_CHANGED);
                                bindings.Update_RefundText(dataRoot.RefundText, DATA_CHANGED);
                                bindings.Update_QuantityText(dataRoot.QuantityText, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            switch(propName)
                            {
                                case "UnitCostText":
                                {
                                    if (dataRoot != null)
                                    {
                                        bindings.Update_UnitCostText(dataRoot.UnitCostText, DATA_CHANGED);
                                    }
                                }
                                break;
                                case "RefundText":
                                {
                                    if (dataRoot != null)
                                    {
                                        bindings.Update_RefundText(dataRoot.RefundText, DATA_CHANGED);
                                    }
                                }
                                break;
                                case "QuantityText":
                                {
                                    if (dataRoot != null)
                                    {
                                        bindings.Update_QuantityText(dataRoot.QuantityText, DATA_CHANGED);
                                    }
                                }
                                break;
                            }
                        }
                    }
                }
                public void UpdateChildListeners_(global::Ixvinix.Windows.ViewModels.PurchaseReturnLineEditor obj)
                {
                    var bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        if (bindings.dataRoot != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)bindings.dataRoot).PropertyChanged -= PropertyChanged_;
                        }
                        if (obj != null)
                        {
                            bindings.dataRoot = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_;
                        }
                    }
                }
                public void RegisterTwoWayListener_1231(global::Microsoft.UI.Xaml.Controls.TextBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.TextBox.TextProperty, (s,p) => {
                        MainWindow_obj1230_Bindings bindings = TryGetBindingObject();
                        if (bindings != null)
                        {
                            bindings.UpdateTwoWay_1231_Text();
                        }
                    });
                }
                
                public void RegisterTwoWayListener_1235(global::Microsoft.UI.Xaml.Controls.TextBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.TextBox.TextProperty, (s,p) => {
                        MainWindow_obj1230_Bindings bindings = TryGetBindingObject();
                        if (bindings != null)
                        {
                            bindings.UpdateTwoWay_1235_Text();
                        }
                    });
                }
            }
        }
        /// <summary>
        /// MainWindow_obj1242_Bindings.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        [WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private partial class MainWindow_obj1242_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            private global::Ixvinix.Application.Catalog.ProductSummary dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;
            private global::System.WeakReference obj1242;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1243;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1244;
            
            private MainWindow_obj1242_BindingsTracking bindingsTracking;
        }
    }
}

#pragma warning restore CS1591
