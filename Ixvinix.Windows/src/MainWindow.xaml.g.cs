#pragma warning disable 1591

namespace Ixvinix.Windows
{
    /// <summary>
    /// MainWindow
    /// </summary>
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class MainWindow_obj447_Bindings:
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            IMainWindow_Bindings
        {
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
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
                throw new global::System.NotImplementedException();
            }
            
            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)(args.Phase), out nextPhase);
                return nextPhase;
            }
            
            public void ResetTemplate()
            {
                Recycle();
            }
            
            public void ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == (0))
                {
                    nextPhase = -1;
                    SetDataRoot(item);
                    if (!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.TextBlock element447 = obj447.Target as global::Microsoft.UI.Xaml.Controls.TextBlock;
                        if (element447 != null)
                        {
                            element447.DataContextChanged -= DataContextChangedHandler;
                        }
                    }
                    initialized = true;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Application.Purchasing.SupplierRecord>(item), 1 << (int)phase);
            }
            
            public void Recycle()
            {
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
                Update_(this.dataRoot, NOT_PHASED);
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
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Application.Purchasing.SupplierRecord>(newDataRoot);
                    return true;
                }
                return false;
            }
            
            // Update methods for each path node used in binding steps.
            private void Update_(global::Ixvinix.Application.Purchasing.SupplierRecord obj, int phase)
            {
                if (obj != null)
                {
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        Update_Name((global::System.String)obj.Name, phase);
                    }
                }
            }
            private void Update_Name(global::System.String obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    if (obj447.Target as global::Microsoft.UI.Xaml.Controls.TextBlock != null)
                    {
                        global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text((global::Microsoft.UI.Xaml.Controls.TextBlock) obj447.Target, obj, null);
                    }
                }
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private class MainWindow_obj451_Bindings:
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            IMainWindow_Bindings
        {
            private global::Ixvinix.Windows.ViewModels.PurchaseLineEditor dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            
            private bool removedDataContextHandler = false;
            
            private global::System.WeakReference obj451;
            private global::Microsoft.UI.Xaml.Controls.TextBox obj452;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj453;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj455;
            private global::Microsoft.UI.Xaml.Controls.TextBox obj456;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj457;
            private global::Microsoft.UI.Xaml.Controls.TextBox obj458;
            private global::Microsoft.UI.Xaml.Controls.TextBox obj460;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj462;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj463;
            
            private MainWindow_obj451_BindingsTracking bindingsTracking;
            
            public MainWindow_obj451_Bindings()
            {
                bindingsTracking = new MainWindow_obj451_BindingsTracking(this);
            }
            
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                case 451:
                    obj451 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                    break;
                case 452:
                    this.obj452 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBox>(target);
                    bindingsTracking.RegisterTwoWayListener_452(this.obj452);
                    break;
                case 453:
                    this.obj453 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 455:
                    this.obj455 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 456:
                    this.obj456 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBox>(target);
                    bindingsTracking.RegisterTwoWayListener_456(this.obj456);
                    break;
                case 457:
                    this.obj457 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 458:
                    this.obj458 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBox>(target);
                    bindingsTracking.RegisterTwoWayListener_458(this.obj458);
                    break;
                case 460:
                    this.obj460 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBox>(target);
                    bindingsTracking.RegisterTwoWayListener_460(this.obj460);
                    break;
                case 462:
                    this.obj462 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 463:
                    this.obj463 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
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
                throw new global::System.NotImplementedException();
            }
            
            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)(args.Phase), out nextPhase);
                return nextPhase;
            }
            
            public void ResetTemplate()
            {
                Recycle();
            }
            
            public void ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == (0))
                {
                    nextPhase = -1;
                    SetDataRoot(item);
                    if (!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.Grid element451 = obj451.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                        if (element451 != null)
                        {
                            element451.DataContextChanged -= DataContextChangedHandler;
                        }
                    }
                    initialized = true;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.PurchaseLineEditor>(item), 1 << (int)phase);
            }
            
            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }
            
            // MainWindow_obj451_Bindings
            public void Initialize()
            {
                if (!initialized)
                {
                    Update();
                }
            }
            
            public void Update()
            {
                Update_(this.dataRoot, NOT_PHASED);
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
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.PurchaseLineEditor>(newDataRoot);
                    return true;
                }
                return false;
            }
            
            // Update methods for each path node used in binding steps.
            private void Update_(global::Ixvinix.Windows.ViewModels.PurchaseLineEditor obj, int phase)
            {
                bindingsTracking.UpdateChildListeners_(obj);
                if (obj != null)
                {
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        Update_UnitCostText((global::System.String)obj.UnitCostText, phase);
                        Update_LineCostText((global::System.String)obj.LineCostText, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        Update_SellsAtText((global::System.String)obj.SellsAtText, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        Update_RetailPriceText((global::System.String)obj.RetailPriceText, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        Update_WholesaleAtText((global::System.String)obj.WholesaleAtText, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                    {
                        Update_WholesalePriceText((global::System.String)obj.WholesalePriceText, phase);
                        Update_QuantityText((global::System.String)obj.QuantityText, phase);
                    }
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        Update_Name((global::System.String)obj.Name, phase);
                        Update_StockText((global::System.String)obj.StockText, phase);
                    }
                }
            }
            private void Update_UnitCostText(global::System.String obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(this.obj452, obj, null);
                }
            }
            private void Update_LineCostText(global::System.String obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj453, obj, null);
                }
            }
            private void Update_SellsAtText(global::System.String obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj455, obj, null);
                }
            }
            private void Update_RetailPriceText(global::System.String obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(this.obj456, obj, null);
                }
            }
            private void Update_WholesaleAtText(global::System.String obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj457, obj, null);
                }
            }
            private void Update_WholesalePriceText(global::System.String obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(this.obj458, obj, null);
                }
            }
            private void Update_QuantityText(global::System.String obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 30) | (1 << 0))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(this.obj460, obj, null);
                }
            }
            private void Update_Name(global::System.String obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj462, obj, null);
                }
            }
            private void Update_StockText(global::System.String obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj463, obj, null);
                }
            }

            // Update methods for each path node used in binding steps.
            private void UpdateTwoWay_452_Text()
            {
                if (initialized)
                {
                    if (dataRoot != null)
                    {
                        dataRoot.UnitCostText = obj452.Text;
                    }
                }
            }
            private void UpdateTwoWay_456_Text()
            {
                if (initialized)
                {
                    if (dataRoot != null)
                    {
                        dataRoot.RetailPriceText = obj456.Text;
                    }
                }
            }
            private void UpdateTwoWay_458_Text()
            {
                if (initialized)
                {
                    if (dataRoot != null)
                    {
                        dataRoot.WholesalePriceText = obj458.Text;
                    }
                }
            }
            private void UpdateTwoWay_460_Text()
            {
                if (initialized)
                {
                    if (dataRoot != null)
                    {
                        dataRoot.QuantityText = obj460.Text;
                    }
                }
            }


            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            private class MainWindow_obj451_BindingsTracking
            {
                private global::System.WeakReference<MainWindow_obj451_Bindings> weakRefToBindingObj;
                
                public MainWindow_obj451_BindingsTracking(MainWindow_obj451_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj451_Bindings>(obj);
                }
                
                public MainWindow_obj451_Bindings TryGetBindingObject()
                {
                    MainWindow_obj451_Bindings bindingObj = null;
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
                    MainWindow_obj451_Bindings bindings = TryGetBindingObject();
                    if(bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Ixvinix.Windows.ViewModels.PurchaseLineEditor dataSource = sender as global::Ixvinix.Windows.ViewModels.PurchaseLineEditor;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (dataSource != null)
                            {
                                bindings.Update_UnitCostText(dataSource.UnitCostText, DATA_CHANGED);
                                bindings.Update_LineCostText(dataSource.LineCostText, DATA_CHANGED);
                                bindings.Update_RetailPriceText(dataSource.RetailPriceText, DATA_CHANGED);
                                bindings.Update_WholesalePriceText(dataSource.WholesalePriceText, DATA_CHANGED);
                                bindings.Update_QuantityText(dataSource.QuantityText, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            switch(propName)
                                {
                                case "UnitCostText":
                                    if (dataSource != null)
                                    {
                                        bindings.Update_UnitCostText(dataSource.UnitCostText, DATA_CHANGED);
                                    }
                                    break;
                                case "LineCostText":
                                    if (dataSource != null)
                                    {
                                        bindings.Update_LineCostText(dataSource.LineCostText, DATA_CHANGED);
                                    }
                                    break;
                                case "RetailPriceText":
                                    if (dataSource != null)
                                    {
                                        bindings.Update_RetailPriceText(dataSource.RetailPriceText, DATA_CHANGED);
                                    }
                                    break;
                                case "WholesalePriceText":
                                    if (dataSource != null)
                                    {
                                        bindings.Update_WholesalePriceText(dataSource.WholesalePriceText, DATA_CHANGED);
                                    }
                                    break;
                                case "QuantityText":
                                    if (dataSource != null)
                                    {
                                        bindings.Update_QuantityText(dataSource.QuantityText, DATA_CHANGED);
                                    }
                                    break;
                            }
                        }
                    }
                }
                
                public void UpdateChildListeners_(global::Ixvinix.Windows.ViewModels.PurchaseLineEditor obj)
                {
                    MainWindow_obj451_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        if (bindings.dataRoot != null)
                        {
                            bindings.dataRoot.PropertyChanged -= PropertyChanged_;
                        }
                        if (obj != null)
                        {
                            bindings.dataRoot = obj;
                            obj.PropertyChanged += PropertyChanged_;
                        }
                    }
                }
                
                public void RegisterTwoWayListener_452(global::Microsoft.UI.Xaml.Controls.TextBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.TextBox.TextProperty, (sender, prop) => {
                        MainWindow_obj451_Bindings bindings = TryGetBindingObject();
                        if (bindings != null)
                        {
                            bindings.UpdateTwoWay_452_Text();
                        }
                    }
                    );
                }
                
                public void RegisterTwoWayListener_456(global::Microsoft.UI.Xaml.Controls.TextBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.TextBox.TextProperty, (sender, prop) => {
                        MainWindow_obj451_Bindings bindings = TryGetBindingObject();
                        if (bindings != null)
                        {
                            bindings.UpdateTwoWay_456_Text();
                        }
                    }
                    );
                }
                
                public void RegisterTwoWayListener_458(global::Microsoft.UI.Xaml.Controls.TextBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.TextBox.TextProperty, (sender, prop) => {
                        MainWindow_obj451_Bindings bindings = TryGetBindingObject();
                        if (bindings != null)
                        {
                            bindings.UpdateTwoWay_458_Text();
                        }
                    }
                    );
                }
                
                public void RegisterTwoWayListener_460(global::Microsoft.UI.Xaml.Controls.TextBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.TextBox.TextProperty, (sender, prop) => {
                        MainWindow_obj451_Bindings bindings = TryGetBindingObject();
                        if (bindings != null)
                        {
                            bindings.UpdateTwoWay_460_Text();
                        }
                    }
                    );
                }
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private class MainWindow_obj467_Bindings:
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            IMainWindow_Bindings
        {
            private global::Ixvinix.Application.Catalog.ProductSummary dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            
            private bool removedDataContextHandler = false;
            
            private global::System.WeakReference obj467;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj468;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj469;
            
            private MainWindow_obj467_BindingsTracking bindingsTracking;
            private delegate void InvokeFunctionDelegate(int phase);
            private System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
            
            public MainWindow_obj467_Bindings()
            {
                bindingsTracking = new MainWindow_obj467_BindingsTracking(this);
            }
            
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                case 467:
                    obj467 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                    break;
                case 468:
                    this.obj468 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                case 469:
                    this.obj469 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    break;
                }
            }
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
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
                throw new global::System.NotImplementedException();
            }
            
            public int ProcessBindings(global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs args)
            {
                int nextPhase = -1;
                ProcessBindings(args.Item, args.ItemIndex, (int)(args.Phase), out nextPhase);
                return nextPhase;
            }
            
            public void ResetTemplate()
            {
                Recycle();
            }
            
            public void ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == (0))
                {
                    nextPhase = -1;
                    SetDataRoot(item);
                    if (!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.Grid element467 = obj467.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                        if (element467 != null)
                        {
                            element467.DataContextChanged -= DataContextChangedHandler;
                        }
                    }
                    initialized = true;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Application.Catalog.ProductSummary>(item), 1 << (int)phase);
            }
            
            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }
            
            // MainWindow_obj467_Bindings
            public void Initialize()
            {
                if (!initialized)
                {
                    Update();
                }
            }
            
            public void Update()
            {
                Update_(this.dataRoot, NOT_PHASED);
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
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Application.Catalog.ProductSummary>(newDataRoot);
                    return true;
                }
                return false;
            }
            
            // Update methods for each path node used in binding steps.
            private bool TryGet_Stock(out global::System.Decimal val)
            {
                global::Ixvinix.Application.Catalog.ProductSummary root;
                if (!TryGet_(out root))
                {
                    val = default(global::System.Decimal);
                    return false;
                }
                if (root != null)
                {
                    val =  root.Stock;
                    return true;
                }
                val = default(global::System.Decimal);
                return false;
            }
            private bool TryGet_(out global::Ixvinix.Application.Catalog.ProductSummary val)
            {
                val = dataRoot;
                return true;
            }
            private bool TryGet_UnitSymbol(out global::System.String val)
            {
                global::Ixvinix.Application.Catalog.ProductSummary root;
                if (!TryGet_(out root))
                {
                    val = default(global::System.String);
                    return false;
                }
                if (root != null)
                {
                    val =  root.UnitSymbol;
                    return true;
                }
                val = default(global::System.String);
                return false;
            }
            private bool TryGet_TracksStock(out global::System.Boolean val)
            {
                global::Ixvinix.Application.Catalog.ProductSummary root;
                if (!TryGet_(out root))
                {
                    val = default(global::System.Boolean);
                    return false;
                }
                if (root != null)
                {
                    val =  root.TracksStock;
                    return true;
                }
                val = default(global::System.Boolean);
                return false;
            }
            private void Invoke_Ixvinix_Windows_Format_M_Stock1_1266148760(int phase)
            {
                global::System.Decimal qty;
                if (!TryGet_Stock(out qty))
                {
                    return;
                }
                global::System.String unitSymbol;
                if (!TryGet_UnitSymbol(out unitSymbol))
                {
                    return;
                }
                global::System.Boolean tracksStock;
                if (!TryGet_TracksStock(out tracksStock))
                {
                    return;
                }
                global::System.String result = global::Ixvinix.Windows.Format.Stock((global::System.Decimal) qty, unitSymbol, tracksStock);
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj469, result, null);
                }
            }
            
            private void CompleteUpdate(int phase)
            {
                System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> pendingCache = PendingFunctionBindings;
                PendingFunctionBindings = new System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                foreach (InvokeFunctionDelegate pendingFunc in pendingCache.Values)
                {
                    pendingFunc(phase);
                }
            }
            private void Update_(global::Ixvinix.Application.Catalog.ProductSummary obj, int phase)
            {
                if (obj != null)
                {
                    if((phase & ((1 << 31) | (1 << 0))) != 0)
                    {
                        Update_Name((global::System.String)obj.Name, phase);
                        Update_Stock((global::System.Decimal)obj.Stock, phase);
                        Update_UnitSymbol((global::System.String)obj.UnitSymbol, phase);
                        Update_TracksStock((global::System.Boolean)obj.TracksStock, phase);
                    }
                }
                Update_Ixvinix_Windows_Format_M_Stock1_1266148760(phase);
                CompleteUpdate(phase);
            }
            private void Update_Name(global::System.String obj, int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj468, obj, null);
                }
            }
            private void Update_Stock(global::System.Decimal obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_Stock1_1266148760(phase);
            }
            private void Update_UnitSymbol(global::System.String obj, int phase)
            {
                if (obj != null)
                {
                    Update_Ixvinix_Windows_Format_M_Stock1_1266148760(phase);
                }
            }
            private void Update_TracksStock(global::System.Boolean obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_Stock1_1266148760(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_Stock1_1266148760(int phase)
            {
                if((phase & ((1 << 31) | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Stock1_1266148760"] = Invoke_Ixvinix_Windows_Format_M_Stock1_1266148760;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            private class MainWindow_obj467_BindingsTracking
            {
                private global::System.WeakReference<MainWindow_obj467_Bindings> weakRefToBindingObj;
                
                public MainWindow_obj467_BindingsTracking(MainWindow_obj467_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj467_Bindings>(obj);
                }
                
                public MainWindow_obj467_Bindings TryGetBindingObject()
                {
                    MainWindow_obj467_Bindings bindingObj = null;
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
    }
}

#pragma warning restore 1591
