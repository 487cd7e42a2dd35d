namespace Ixvinix.Windows
{
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::WinRT.WinRTExposedType(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private partial class MainWindow_obj1523_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            public MainWindow_obj1523_Bindings()
            {
                bindingsTracking = new MainWindow_obj1523_BindingsTracking(this);
            }

            /// <summary>
            /// Connect(int,object)
            /// </summary>
            /// <param name="connectionId">The unique binding connection id of the target element.</param>
            /// <param name="target">The target element to be connected by the data binding engine.</param>
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 1523:
                        obj1523
                            = new global::System.WeakReference((global::Microsoft.UI.Xaml.Controls.Grid)global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                        break;
                    case 1524:
                        this.obj1524
                            = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 1525:
                        this.obj1525
                            = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 1526:
                        this.obj1526
                            = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 1527:
                        this.obj1527
                            = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 1528:
                        this.obj1528
                            = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 1529:
                        this.obj1529
                            = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 1530:
                        this.obj1530
                            = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 1531:
                        this.obj1531
                            = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    default:
                        break;
                }
            }

            /// <summary>
            /// GetBindingConnector(int,object)
            /// </summary>
            /// <param name="connectionId">The unique binding connection id of the target element.</param>
            /// <param name="target">The target element to be connected by the data binding engine.</param>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                return null;
            }

            /// <summary>
            /// MainWindow_obj1523_Bindings.DataContextChangedHandler(FrameworkElement, DataContextChangedEventArgs) -> void
            /// </summary>
            /// <param name="sender">The FrameworkElement instance whose DataContext changed.</param>
            /// <param name="args">The DataContextChangedEventArgs value that contains the event data.</param>
            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }

            /// <summary>
            /// ProcessBinding(uint)
            /// </summary>
            /// <param name="phase">The phase of the operation.</param>
            public bool ProcessBinding(uint phase)
            {
                throw new global::System.NotSupportedException();
            }

            /// <summary>
            /// ProcessBindings(ContainerContentChangingEventArgs)
            /// </summary>
            /// <param name="args">The ContainerContentChangingEventArgs instance containing the event data.</param>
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
            /// ProcessBindings(object,int,int,out int)
            /// </summary>
            /// <param name="item">The System.Object item from the ItemsControl.ItemsSource being bound to</param>
            /// <param name="itemIndex">The index of the item from the ItemsControl.ItemsSource being bound to.</param>
            /// <param name="phase">The realization phase.</param>
            /// <param name="nextPhase">The next phase to realize.</param>
            public void ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == 0)
                {
                    nextPhase = -1;
                    SetDataRoot(item);
                    if (removedDataContextHandler == false)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.Grid element1 = obj1523.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                        if (element1 != null)
                        {
                           element1.DataContextChanged -= DataContextChangedHandler;
                        }
                    }
                    initialized = true;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.SellLine>(item), 1 << (int)phase);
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
                Update_(this.dataRoot, NOT_PHASED);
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
            /// DisconnectUnloadedObject(int)
            /// </summary>
            /// <param name="connectionId">The unique binding connection id of the target element.</param>
            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            public bool SetDataRoot(object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.SellLine>(newDataRoot);
                    return true;
                }
                return false;
            }
            private bool TryGet_LineTotal(out decimal val)
            {
                global::Ixvinix.Windows.ViewModels.SellLine obj;
                if (TryGet_(out obj) && obj != null)
                {
                    val = obj.LineTotal;
                    return true;
                }
                val = default;
                return false;
            }
        
            private bool TryGet_(out global::Ixvinix.Windows.ViewModels.SellLine val)
            {
                val = dataRoot;
                return true;
            }
            private void Invoke_Ixvinix_Windows_Format_M_Money_1877204174(int phase)
            {
                if (!TryGet_LineTotal(out decimal arg0))
                {
                    return;
                }
                // Format.Money((decimal)(LineTotal))
                string __result = global::Ixvinix.Windows.Format.Money(arg0);
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1524, __result, null);
                }
            }
            private void CompleteUpdate(int phase)
            {
                var functions = PendingFunctionBindings;
                PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                foreach (var func in functions.Values)
                {
                    func(phase);
                }
            }

            /// <summary>
            /// Update_(global::Ixvinix.Windows.ViewModels.SellLine, int)
            /// </summary>
            private void Update_(global::Ixvinix.Windows.ViewModels.SellLine obj, int phase)
            {
                bindingsTracking.UpdateChildListeners_(obj);
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_LineTotal(obj.LineTotal, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_IsCountable(obj.IsCountable, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_QuantityText(obj.QuantityText, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_IsMeasured(obj.IsMeasured, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Name(obj.Name, phase);
                    }
                    if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                    {
                        Update_PriceCaption(obj.PriceCaption, phase);
                    }
                }
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Tag(obj1525, obj, null);
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Tag(obj1526, obj, null);
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Tag(obj1528, obj, null);
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Tag(obj1529, obj, null);
                }
                Update_Ixvinix_Windows_Format_M_Money_1877204174(phase);
                CompleteUpdate(phase);
            }
            private void Update_LineTotal(decimal obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_Money_1877204174(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_Money_1877204174(int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Money_1877204174"] = Invoke_Ixvinix_Windows_Format_M_Money_1877204174;
                }
            }
            private void Update_IsCountable(bool obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Update_IsCountable_Cast_IsCountable_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_IsCountable_Cast_IsCountable_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1527, obj);
                }
            }
            private void Update_QuantityText(string obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1527, obj, null);
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content(obj1528, obj, null);
                }
            }
            private void Update_IsMeasured(bool obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    Update_IsMeasured_Cast_IsMeasured_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_IsMeasured_Cast_IsMeasured_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1528, obj);
                }
            }
            private void Update_Name(string obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1530, obj, null);
                }
            }
            private void Update_PriceCaption(string obj, int phase)
            {
                if ((phase & (NOT_PHASED | DATA_CHANGED | (1 << 0))) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1531, obj, null);
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            private partial class MainWindow_obj1523_BindingsTracking
            {
                global::System.WeakReference<MainWindow_obj1523_Bindings> weakRefToBindingObj;
                public MainWindow_obj1523_BindingsTracking(MainWindow_obj1523_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj1523_Bindings>(obj);
                }
                public MainWindow_obj1523_Bindings TryGetBindingObject()
                {
                    MainWindow_obj1523_Bindings bindingObject = null;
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
                    MainWindow_obj1523_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Ixvinix.Windows.ViewModels.SellLine obj = sender as global::Ixvinix.Windows.ViewModels.SellLine;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (obj != null)
                            {
                                bindings.Update_LineTotal(obj.LineTotal, DATA_CHANGED);
                                bindings.Update_QuantityText(obj.QuantityText, DATA_CHANGED);
                                bindings.Update_PriceCaption(obj.PriceCaption, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            switch (propName)
                            {
                                case "LineTotal":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_LineTotal(obj.LineTotal, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "QuantityText":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_QuantityText(obj.QuantityText, DATA_CHANGED);
                                    }
                                    break;
                                }
                                case "PriceCaption":
                                {
                                    if (obj != null)
                                    {
                                        bindings.Update_PriceCaption(obj.PriceCaption, DATA_CHANGED);
                                    }
                                    break;
                                }
                            }
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }
                public void UpdateChildListeners_(global::Ixvinix.Windows.ViewModels.SellLine obj)
                {
                    MainWindow_obj1523_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        if (bindings.dataRoot != null)
                        {
                            bindings.dataRoot.PropertyChanged -= (PropertyChanged_);
                        }
                        if (obj != null)
                        {
                            bindings.dataRoot = obj;
                            obj.PropertyChanged += PropertyChanged_;
                        }
                    }
                }
            }

            private global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
            private delegate void InvokeFunctionDelegate(int phase);
            private global::Ixvinix.Windows.ViewModels.SellLine dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;
            private global::System.WeakReference obj1523;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1524;
            private global::Microsoft.UI.Xaml.Controls.Button obj1525;
            private global::Microsoft.UI.Xaml.Controls.Button obj1526;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1527;
            private global::Microsoft.UI.Xaml.Controls.Button obj1528;
            private global::Microsoft.UI.Xaml.Controls.Button obj1529;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1530;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1531;
            private MainWindow_obj1523_BindingsTracking bindingsTracking;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::WinRT.WinRTExposedType(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private partial class MainWindow_obj1535_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            public MainWindow_obj1535_Bindings()
            {
                bindingsTracking = new MainWindow_obj1535_BindingsTracking(this);
            }

            /// <summary>
            /// Connect(int,object)
            /// </summary>
            /// <param name="connectionId">The unique binding connection id of the target element.</param>
            /// <param name="target">The target element to be connected by the data binding engine.</param>
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 1535:
                        obj1535
                            = new global::System.WeakReference((global::Microsoft.UI.Xaml.Controls.Grid)global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                        break;
                    case 1536:
                        this.obj1536
                            = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 1537:
                        this.obj1537
                            = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 1538:
                        this.obj1538
                            = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    default:
                        break;
                }
            }

            /// <summary>
            /// GetBindingConnector(int,object)
            /// </summary>
            /// <param name="connectionId">The unique binding connection id of the target element.</param>
            /// <param name="target">The target element to be connected by the data binding engine.</param>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                return null;
            }

            /// <summary>
            /// MainWindow_obj1535_Bindings.DataContextChangedHandler(FrameworkElement, DataContextChangedEventArgs) -> void
            /// </summary>
            /// <param name="sender">The FrameworkElement instance whose DataContext changed.</param>
            /// <param name="args">The DataContextChangedEventArgs value that contains the event data.</param>
            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }

            /// <summary>
            /// ProcessBinding(uint)
            /// </summary>
            /// <param name="phase">The phase of the operation.</param>
            public bool ProcessBinding(uint phase)
            {
                throw new global::System.NotSupportedException();
            }

            /// <summary>
            /// ProcessBindings(ContainerContentChangingEventArgs)
            /// </summary>
            /// <param name="args">The ContainerContentChangingEventArgs instance containing the event data.</param>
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
            /// ProcessBindings(object,int,int,out int)
            /// </summary>
            /// <param name="item">The System.Object item from the ItemsControl.ItemsSource being bound to</param>
            /// <param name="itemIndex">The index of the item from the ItemsControl.ItemsSource being bound to.</param>
            /// <param name="phase">The realization phase.</param>
            /// <param name="nextPhase">The next phase to realize.</param>
            public void ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == 0)
                {
                    nextPhase = -1;
                    SetDataRoot(item);
                    if (removedDataContextHandler == false)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.Grid element1 = obj1535.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                        if (element1 != null)
                        {
                           element1.DataContextChanged -= DataContextChangedHandler;
                        }
                    }
                    initialized = true;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Application.Catalog.ProductSummary>(item), 1 << (int)phase);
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
                Update_(this.dataRoot, NOT_PHASED);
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
            /// DisconnectUnloadedObject(int)
            /// </summary>
            /// <param name="connectionId">The unique binding connection id of the target element.</param>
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
                global::Ixvinix.Application.Catalog.ProductSummary obj;
                if (TryGet_(out obj) && obj != null)
                {
                    val = obj.RetailPrice;
                    return true;
                }
                val = default;
                return false;
            }
        
            private bool TryGet_(out global::Ixvinix.Application.Catalog.ProductSummary val)
            {
                val = dataRoot;
                return true;
            }
            private bool TryGet_Stock(out decimal val)
            {
                global::Ixvinix.Application.Catalog.ProductSummary obj;
                if (TryGet_(out obj) && obj != null)
                {
                    val = obj.Stock;
                    return true;
                }
                val = default;
                return false;
            }
            private bool TryGet_UnitSymbol(out string val)
            {
                global::Ixvinix.Application.Catalog.ProductSummary obj;
                if (TryGet_(out obj) && obj != null)
                {
                    val = obj.UnitSymbol;
                    return true;
                }
                val = default;
                return false;
            }
            private bool TryGet_TracksStock(out bool val)
            {
                global::Ixvinix.Application.Catalog.ProductSummary obj;
                if (TryGet_(out obj) && obj != null)
                {
                    val = obj.TracksStock;
                    return true;
                }
                val = default;
                return false;
            }
            private void Invoke_Ixvinix_Windows_Format_M_Money_3629269186(int phase)
            {
                if (!TryGet_RetailPrice(out decimal arg0))
                {
                    return;
                }
                // Format.Money((decimal)(RetailPrice))
                string __result = global::Ixvinix.Windows.Format.Money(arg0);
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1537, __result, null);
                }
            }
            private void Invoke_Ixvinix_Windows_Format_M_Stock1_1266148760(int phase)
            {
                if (!TryGet_Stock(out decimal arg0))
                {
                    return;
                }
                if (!TryGet_UnitSymbol(out string arg1))
                {
                    return;
                }
                if (!TryGet_TracksStock(out bool arg2))
                {
                    return;
                }
                // Format.Stock((decimal)(Stock), (string)(UnitSymbol), (bool)(TracksStock))
                string __result_0 = global::Ixvinix.Windows.Format.Stock(arg0, arg1, arg2);
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1538, __result_0, null);
                }
            }
            private void CompleteUpdate(int phase)
            {
                var functions = PendingFunctionBindings;
                PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                foreach (var func in functions.Values)
                {
                    func(phase);
                }
            }

            /// <summary>
            /// Update_(global::Ixvinix.Application.Catalog.ProductSummary, int)
            /// </summary>
            private void Update_(global::Ixvinix.Application.Catalog.ProductSummary obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Name(obj.Name, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_RetailPrice(obj.RetailPrice, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_Stock(obj.Stock, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_UnitSymbol(obj.UnitSymbol, phase);
                    }
                    if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                    {
                        Update_TracksStock(obj.TracksStock, phase);
                    }
                }
                Update_Ixvinix_Windows_Format_M_Money_3629269186(phase);
                Update_Ixvinix_Windows_Format_M_Stock1_1266148760(phase);
                CompleteUpdate(phase);
            }
            private void Update_Name(string obj, int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1536, obj, null);
                }
            }
            private void Update_RetailPrice(decimal obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_Money_3629269186(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_Money_3629269186(int phase)
            {
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Money_3629269186"] = Invoke_Ixvinix_Windows_Format_M_Money_3629269186;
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
                if ((phase & (NOT_PHASED | (1 << 0))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Stock1_1266148760"] = Invoke_Ixvinix_Windows_Format_M_Stock1_1266148760;
                }
            }
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            private partial class MainWindow_obj1535_BindingsTracking
            {
                global::System.WeakReference<MainWindow_obj1535_Bindings> weakRefToBindingObj;
                public MainWindow_obj1535_BindingsTracking(MainWindow_obj1535_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj1535_Bindings>(obj);
                }
                public MainWindow_obj1535_Bindings TryGetBindingObject()
                {
                    MainWindow_obj1535_Bindings bindingObject = null;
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

            private global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
            private delegate void InvokeFunctionDelegate(int phase);
            private global::Ixvinix.Application.Catalog.ProductSummary dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;
            private global::System.WeakReference obj1535;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1536;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1537;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1538;
            private MainWindow_obj1535_BindingsTracking bindingsTracking;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::WinRT.WinRTExposedType(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private partial class MainWindow_obj1551_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            public MainWindow_obj1551_Bindings()
            {
                bindingsTracking = new MainWindow_obj1551_BindingsTracking(this);
            }

            /// <summary>
            /// Connect(int,object)
            /// </summary>
            /// <param name="connectionId">The unique binding connection id of the target element.</param>
            /// <param name="target">The target element to be connected by the data binding engine.</param>
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 1551:
                        obj1551
                            = new global::System.WeakReference((global::Microsoft.UI.Xaml.Controls.Grid)global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                        break;
                    case 1552:
                        this.obj1552
                            = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 1553:
                        this.obj1553
                            = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    default:
                        break;
                }
            }

            /// <summary>
            /// GetBindingConnector(int,object)
            /// </summary>
            /// <param name="connectionId">The unique binding connection id of the target element.</param>
            /// <param name="target">The target element to be connected by the data binding engine.</param>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                return null;
            }

            /// <summary>
            /// MainWindow_obj1551_Bindings.DataContextChangedHandler(FrameworkElement, DataContextChangedEventArgs) -> void
            /// </summary>
            /// <param name="sender">The FrameworkElement instance whose DataContext changed.</param>
            /// <param name="args">The DataContextChangedEventArgs value that contains the event data.</param>
            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if (SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }

            /// <summary>
            /// ProcessBinding(uint)
            /// </summary>
            /// <param name="phase">The phase of the operation.</param>
            public bool ProcessBinding(uint phase)
            {
                throw new global::System.NotSupportedException();
            }

            /// <summary>
            /// ProcessBindings(ContainerContentChangingEventArgs)
            /// </summary>
            /// <param name="args">The ContainerContentChangingEventArgs instance containing the event data.</param>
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
            /// ProcessBindings(object,int,int,out int)
            /// </summary>
            /// <param name="item">The System.Object item from the ItemsControl.ItemsSource being bound to</param>
            /// <param name="itemIndex">The index of the item from the ItemsControl.ItemsSource being bound to.</param>
            /// <param name="phase">The realization phase.</param>
            /// <param name="nextPhase">The next phase to realize.</param>
            public void ProcessBindings(object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == 0)
                {
                    nextPhase = -1;
                    SetDataRoot(item);
                    if (removedDataContextHandler == false)
                    {
                        removedDataContextHandler = true;
                        global::Microsoft.UI.Xaml.Controls.Grid element1 = obj1551.Target as global::Microsoft.UI.Xaml.Controls.Grid;
                        if (element1 != null)
                        {
                           element1.DataContextChanged -= DataContextChangedHandler;
                        }
                    }
                    initialized = true;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Application.Dashboard.PaymentBreakdown>(item), 1 << (int)phase);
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
                Update_(this.dataRoot, NOT_PHASED);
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

            private global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
            private global::Ixvinix.Application.Dashboard.PaymentBreakdown dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;
            private global::System.WeakReference obj1551;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1552;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1553;
            private MainWindow_obj1551_BindingsTracking bindingsTracking;
        }
    }
}
