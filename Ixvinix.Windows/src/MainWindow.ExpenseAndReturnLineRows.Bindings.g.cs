#pragma warning disable CS0169, CS0649, CS1505
#pragma warning disable 1591

#pragma warning disable 0169

#pragma warning disable 0414

#pragma warning disable 1998

#nullable enable

using WinRT;

namespace Ixvinix.Windows
{
    /// <summary>
    /// MainWindow
    /// </summary>
    [global::WinRT.WinRTExposedType(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj1_BindingsWinRTTypeDetails))]
    [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.Markup.IComponentConnector")]
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class MainWindow_obj612_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            /// <summary>
            /// ProcessBindings(Object, Int32, Int32, Int32&amp;)
            /// </summary>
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
                        if (obj612.Target is global::Microsoft.UI.Xaml.Controls.Grid element) {
                            element.DataContextChanged -= DataContextChangedHandler; }
                    }

                    initialized = true;
                }
                
                Update_(item.As<global::Ixvinix.Windows.ViewModels.ExpenseRow>(), 1 << phase);
                
                ; 
            }
            
            /// <summary>
            /// Recycle()
            /// </summary>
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
                this.Update_(dataRoot, NOT_PHASED);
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
            
            public bool SetDataRoot(object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    dataRoot = newDataRoot.As<global::Ixvinix.Windows.ViewModels.ExpenseRow>();
                    return true;
                }
                return false;
            }

            private bool TryGet_CanEdit(out bool val)
            {
                if (TryGet_(out global::Ixvinix.Windows.ViewModels.ExpenseRow target) && target != null)
                {
                    val = (bool)target.CanEdit;
                    return true;
                }
                else
                {
                    val = default(bool);
                    return false;
                }
            }
            
            private bool TryGet_(out global::Ixvinix.Windows.ViewModels.ExpenseRow val) 
            {
                val = this.dataRoot;
                return true; 
            }
            
            private bool TryGet_CanDelete(out bool val)
            {
                if (TryGet_(out global::Ixvinix.Windows.ViewModels.ExpenseRow target) && target != null)
                {
                    val = (bool)target.CanDelete;
                    return true;
                }
                else
                {
                    val = default(bool);
                    return false;
                }
            }
            
            private delegate void InvokeFunctionDelegate(int phase);

            private void Invoke_Ixvinix_Windows_Format_M_AllowedAnd_2433865277(int phase)
            {
                global::System.String __p0 = "UPDATE_EXPENSES";
                bool __p1;
                
                if (!TryGet_CanEdit(out __p1))
                {
                    return; 
                }
                
                global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.AllowedAnd(__p1,__p0);
                
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj618, result);
                }
            }
            
            private void Invoke_Ixvinix_Windows_Format_M_AllowedAnd_2129327732(int phase)
            {
                global::System.String __p0 = "DELETE_EXPENSES";
                bool __p1;
                
                if (!TryGet_CanDelete(out __p1))
                {
                    return; 
                }
                
                global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.AllowedAnd(__p1,__p0);
                
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj619, result);
                }
            }
            
            /// <summary>
            /// CompleteUpdate()
            /// </summary>
            private void CompleteUpdate(int phase)
            {
                var bindings = PendingFunctionBindings;
                PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                
                foreach (var binding in bindings.Values)
                {
                    binding.Invoke(phase);
                }
                
            }
            
            private void Update_(global::Ixvinix.Windows.ViewModels.ExpenseRow obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Name((global::System.String)obj.Name, phase);
                        Update_DateText((global::System.String)obj.DateText, phase);
                        Update_CategoryText((global::System.String)obj.CategoryText, phase);
                        Update_MethodText((global::System.String)obj.MethodText, phase);
                        Update_NotesText((global::System.String)obj.NotesText, phase);
                        Update_Amount((global::System.String)obj.Amount, phase);
                        Update_CanEdit((bool)obj.CanEdit, phase);
                        Update_CanDelete((bool)obj.CanDelete, phase);
                        Update_IsPending((bool)obj.IsPending, phase);
                    }
                    
                }
                Update_Ixvinix_Windows_Format_M_AllowedAnd_2433865277(phase);
                Update_Ixvinix_Windows_Format_M_AllowedAnd_2129327732(phase);
                CompleteUpdate(phase);
            }
            
            private void Update_Name(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                        if (obj612.Target is global::Microsoft.UI.Xaml.Controls.Grid element0) {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(element0, obj, null); }
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj621, obj, null);
                }
                
            }
            
            private void Update_DateText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj613, obj, null);
                }
                
            }
            
            private void Update_CategoryText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj614, obj, null);
                }
                
            }
            
            private void Update_MethodText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj615, obj, null);
                }
                
            }
            
            private void Update_NotesText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj616, obj, null);
                }
                
            }
            
            private void Update_Amount(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj617, obj, null);
                }
                
            }
            
            private void Update_CanEdit(bool obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_AllowedAnd_2433865277(phase);
                
            }
            
            private void Update_Ixvinix_Windows_Format_M_AllowedAnd_2433865277(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_AllowedAnd_2433865277"] = Invoke_Ixvinix_Windows_Format_M_AllowedAnd_2433865277;
                }
            }
            
            private void Update_CanDelete(bool obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_AllowedAnd_2129327732(phase);
                
            }
            
            private void Update_Ixvinix_Windows_Format_M_AllowedAnd_2129327732(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_AllowedAnd_2129327732"] = Invoke_Ixvinix_Windows_Format_M_AllowedAnd_2129327732;
                }
            }
            
            private void Update_IsPending(bool obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Update_IsPending_Cast_IsPending_To_Visibility(obj?global::Microsoft.UI.Xaml.Visibility.Visible:global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
                
            }
            
            private void Update_IsPending_Cast_IsPending_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj622, obj);
                }
                
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            private class MainWindow_obj612_BindingsTracking
            {
                global::System.WeakReference<MainWindow_obj612_Bindings> weakRefToBindingObj; 
                
                public MainWindow_obj612_BindingsTracking(MainWindow_obj612_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj612_Bindings>(obj);
                }
            
                public MainWindow_obj612_Bindings TryGetBindingObject()
                {
                    MainWindow_obj612_Bindings bindingObject = null;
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
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::WinRT.WinRTExposedType(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IDataTemplateExtension")]
        private partial class MainWindow_obj655_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            
            
            private global::Ixvinix.Application.Sales.CustomerRecord dataRoot;
            
            private bool initialized = false;
            
            private const int NOT_PHASED = (1 << 31);
            
            private const int DATA_CHANGED = (1 << 30);
            
            private bool removedDataContextHandler = false;

            private global::System.WeakReference obj655;

            /// <summary>
            /// MainWindow_obj655_Bindings Constructor
            /// </summary>
            public MainWindow_obj655_Bindings()
            {
            }

            /// <summary>
            /// Connect(Int32, Object)
            /// </summary>
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 655:
                    obj655 = new global::System.WeakReference(target.As<global::Microsoft.UI.Xaml.Controls.TextBlock>());
                    break;
                }
            }

            /// <summary>
            /// GetBindingConnector(Int32, Object)
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                return null;
            }
            
            /// <summary>
            /// DataContextChangedHandler(FrameworkElement, DataContextChangedEventArgs)
            /// </summary>
            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }

            /// <summary>
            /// ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs)
            /// </summary>
            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
                return nextPhase;
            }

            /// <summary>
            /// ResetTemplate()
            /// </summary>
            public void ResetTemplate()
            {
                Recycle();
            }

            /// <summary>
            /// ProcessBindings(Object, Int32, Int32, Int32&amp;)
            /// </summary>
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
                        if (obj655.Target is global::Microsoft.UI.Xaml.Controls.TextBlock element) {
                            element.DataContextChanged -= DataContextChangedHandler; }
                    }

                    initialized = true;
                }
                
                Update_(item.As<global::Ixvinix.Application.Sales.CustomerRecord>(), 1 << phase);
                
                ; 
            }
            
            /// <summary>
            /// Recycle()
            /// </summary>
            public void Recycle()
            {
                
                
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
                this.Update_(dataRoot, NOT_PHASED);
                initialized = true;
            }
            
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
                    dataRoot = newDataRoot.As<global::Ixvinix.Application.Sales.CustomerRecord>();
                    return true;
                }
                return false;
            }

            private void Update_(global::Ixvinix.Application.Sales.CustomerRecord obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Name((global::System.String)obj.Name, phase);
                    }
                    
                }
            }
            
            private void Update_Name(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    if (obj655.Target as global::Microsoft.UI.Xaml.Controls.TextBlock != null)
                    {
                        XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj655.Target as global::Microsoft.UI.Xaml.Controls.TextBlock, obj, null);
                    }
                }
                
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::WinRT.WinRTExposedType(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IDataTemplateExtension")]
        private partial class MainWindow_obj659_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            
            
            private global::Ixvinix.Windows.ViewModels.ReturnLineEditor dataRoot;
            
            private bool initialized = false;
            
            private const int NOT_PHASED = (1 << 31);
            
            private const int DATA_CHANGED = (1 << 30);
            
            private bool removedDataContextHandler = false;

            private global::System.WeakReference obj659; 
            private global::Microsoft.UI.Xaml.Controls.TextBox obj660; 
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj661;
            private global::Microsoft.UI.Xaml.Controls.TextBox obj664;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj666;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj667;
            private MainWindow_obj659_BindingsTracking bindingsTracking;  

            /// <summary>
            /// MainWindow_obj659_Bindings Constructor
            /// </summary>
            public MainWindow_obj659_Bindings()
            {
                bindingsTracking = new MainWindow_obj659_BindingsTracking(this);
            }

            /// <summary>
            /// Connect(Int32, Object)
            /// </summary>
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 659:
                    obj659 = new global::System.WeakReference(target.As<global::Microsoft.UI.Xaml.Controls.Grid>());
                    break;
                    case 660:
                    obj660 = target.As<global::Microsoft.UI.Xaml.Controls.TextBox>();
                    bindingsTracking.RegisterTwoWayListener_660(obj660);
                    break;
                    case 661:
                    obj661 = target.As<global::Microsoft.UI.Xaml.Controls.TextBlock>();
                    break;
                    case 664:
                    obj664 = target.As<global::Microsoft.UI.Xaml.Controls.TextBox>();
                    bindingsTracking.RegisterTwoWayListener_664(obj664);
                    break;
                    case 666:
                    obj666 = target.As<global::Microsoft.UI.Xaml.Controls.TextBlock>();
                    break;
                    case 667:
                    obj667 = target.As<global::Microsoft.UI.Xaml.Controls.TextBlock>();
                    break;
                }
            }

            /// <summary>
            /// GetBindingConnector(Int32, Object)
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                return null;
            }
            
            /// <summary>
            /// DataContextChangedHandler(FrameworkElement, DataContextChangedEventArgs)
            /// </summary>
            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }

            /// <summary>
            /// ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs)
            /// </summary>
            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
                return nextPhase;
            }

            /// <summary>
            /// ResetTemplate()
            /// </summary>
            public void ResetTemplate()
            {
                Recycle();
            }

            /// <summary>
            /// ProcessBindings(Object, Int32, Int32, Int32&amp;)
            /// </summary>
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
                        if (obj659.Target is global::Microsoft.UI.Xaml.Controls.Grid element) {
                            element.DataContextChanged -= DataContextChangedHandler; }
                    }

                    initialized = true;
                }
                
                Update_(item.As<global::Ixvinix.Windows.ViewModels.ReturnLineEditor>(), 1 << phase);
                
                ; 
            }
            
            /// <summary>
            /// Recycle()
            /// </summary>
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
                this.Update_(dataRoot, NOT_PHASED);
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
            
            public bool SetDataRoot(object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    dataRoot = newDataRoot.As<global::Ixvinix.Windows.ViewModels.ReturnLineEditor>();
                    return true;
                }
                return false;
            }

            private void Update_(global::Ixvinix.Windows.ViewModels.ReturnLineEditor obj, int phase)
            {
                bindingsTracking.UpdateChildListeners_(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_UnitRefundText((global::System.String)obj.UnitRefundText, phase);
                        Update_RefundText((global::System.String)obj.RefundText, phase);
                        Update_QuantityText((global::System.String)obj.QuantityText, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Name((global::System.String)obj.Name, phase);
                        Update_SellsAtText((global::System.String)obj.SellsAtText, phase);
                    }
                }
            }
            
            private void Update_UnitRefundText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj660, obj, null);
                }
                
            }
            
            private void Update_RefundText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj661, obj, null);
                }
                
            }
            
            private void Update_QuantityText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj664, obj, null);
                }
                
            }
            
            private void Update_Name(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj666, obj, null);
                }
                
            }
            
            private void Update_SellsAtText(global::System.String obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj667, obj, null);
                }
                
            }
            
            private void UpdateTwoWay_660_Text() 
            {
                if (this.initialized && this.dataRoot != null)
                {
                    this.dataRoot.UnitRefundText = obj660.Text;
                }
            }
            
            private void UpdateTwoWay_664_Text() 
            {
                if (this.initialized && this.dataRoot != null)
                {
                    this.dataRoot.QuantityText = obj664.Text;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            private class MainWindow_obj659_BindingsTracking
            {
                global::System.WeakReference<MainWindow_obj659_Bindings> weakRefToBindingObj; 
                
                public MainWindow_obj659_BindingsTracking(MainWindow_obj659_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj659_Bindings>(obj);
                }
            
                public MainWindow_obj659_Bindings TryGetBindingObject()
                {
                    MainWindow_obj659_Bindings bindingObject = null;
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
                    if (TryGetBindingObject() is MainWindow_obj659_Bindings bindings)
                    {
                        global::System.String prop = e.PropertyName;
                        var data = sender as global::Ixvinix.Windows.ViewModels.ReturnLineEditor;
                        if (string.IsNullOrEmpty(prop))
                        {
                            if (data != null)
                            {
                                bindings.Update_UnitRefundText((global::System.String)data.UnitRefundText, DATA_CHANGED);
                                bindings.Update_RefundText((global::System.String)data.RefundText, DATA_CHANGED);
                                bindings.Update_QuantityText((global::System.String)data.QuantityText, DATA_CHANGED);
                                return;
                            }
                        }
                        else if (prop == "UnitRefundText")
                        {
                            if (data != null)
                            {
                                bindings.Update_UnitRefundText((global::System.String)data.UnitRefundText, DATA_CHANGED);
                                return;
                            }
                        }
                        else if (prop == "RefundText")
                        {
                            if (data != null)
                            {
                                bindings.Update_RefundText((global::System.String)data.RefundText, DATA_CHANGED);
                                return;
                            }
                        }
                        else if (prop == "QuantityText")
                        {
                            if (data != null)
                            {
                                bindings.Update_QuantityText((global::System.String)data.QuantityText, DATA_CHANGED);
                                return;
                            }
                        }
                        else
                        {
                        }
                    }
                }
                
                public void UpdateChildListeners_(global::Ixvinix.Windows.ViewModels.ReturnLineEditor obj)
                {
                    if (TryGetBindingObject() is MainWindow_obj659_Bindings bindings)
                    {
                        if(bindings.dataRoot != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)bindings.dataRoot).PropertyChanged -= PropertyChanged_;
                        }
                        
                        if(obj != null)
                        {
                            bindings.dataRoot = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_;
                        }
                    }
                }
                
                public void RegisterTwoWayListener_660(global::Microsoft.UI.Xaml.Controls.TextBox sourceObject) 
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Microsoft.UI.Xaml.Controls.TextBox.TextProperty,
                        (sender, prop) =>
                        {
                            if (TryGetBindingObject() is MainWindow_obj659_Bindings bindings)
                            {
                                bindings.UpdateTwoWay_660_Text();
                            }
                        });
                
                }
                public void RegisterTwoWayListener_664(global::Microsoft.UI.Xaml.Controls.TextBox sourceObject) 
                {
                    sourceObject.RegisterPropertyChangedCallback(
                        global::Microsoft.UI.Xaml.Controls.TextBox.TextProperty,
                        (sender, prop) =>
                        {
                            if (TryGetBindingObject() is MainWindow_obj659_Bindings bindings)
                            {
                                bindings.UpdateTwoWay_664_Text();
                            }
                        });
                
                }
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::WinRT.WinRTExposedType(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.IDataTemplateExtension")]
        private partial class MainWindow_obj671_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            
            
            private global::Ixvinix.Application.Catalog.ProductSummary dataRoot;
            
            private bool initialized = false;
            
            private const int NOT_PHASED = (1 << 31);
            
            private const int DATA_CHANGED = (1 << 30);
            
            private bool removedDataContextHandler = false;

            private global::System.WeakReference obj671; 
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj672; 
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj673;
            private MainWindow_obj671_BindingsTracking bindingsTracking;  
            private global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings
                = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();

            /// <summary>
            /// MainWindow_obj671_Bindings Constructor
            /// </summary>
            public MainWindow_obj671_Bindings()
            {
                bindingsTracking = new MainWindow_obj671_BindingsTracking(this);
            }

            /// <summary>
            /// Connect(Int32, Object)
            /// </summary>
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 671:
                    obj671 = new global::System.WeakReference(target.As<global::Microsoft.UI.Xaml.Controls.Grid>());
                    break;
                    case 672:
                    obj672 = target.As<global::Microsoft.UI.Xaml.Controls.TextBlock>();
                    break;
                    case 673:
                    obj673 = target.As<global::Microsoft.UI.Xaml.Controls.TextBlock>();
                    break;
                }
            }

            /// <summary>
            /// GetBindingConnector(Int32, Object)
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                return null;
            }
            
            /// <summary>
            /// DataContextChangedHandler(FrameworkElement, DataContextChangedEventArgs)
            /// </summary>
            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }

            /// <summary>
            /// ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs)
            /// </summary>
            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)args.Phase, out nextPhase);
                return nextPhase;
            }

            /// <summary>
            /// ResetTemplate()
            /// </summary>
            public void ResetTemplate()
            {
                Recycle();
            }
        }
    }
}
