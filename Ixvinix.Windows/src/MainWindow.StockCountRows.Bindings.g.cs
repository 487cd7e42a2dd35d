#pragma warning disable 1591

namespace Ixvinix.Windows
{
    /// <summary>
    /// MainWindow.
    /// </summary>
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        private partial class MainWindow_obj1282_Bindings :
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            IMainWindow_Bindings
        {
            public void Update_(global::Ixvinix.Windows.ViewModels.CountLineEditor obj, int phase)
            {
                bindingsTracking.UpdateChildListeners_(obj);

                if (obj != null)
                {
                    if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.DataChangedPhase | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                    {
                        Update_CountedText(obj.CountedText, phase);
                        Update_VarianceText(obj.VarianceText, phase);
                        Update_Differs(obj.Differs, phase);
                        Update_ReasonLabel(obj.ReasonLabel, phase);
                    }
                    if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                    {
                        Update_Name(obj.Name, phase);
                        Update_ExpectedText(obj.ExpectedText, phase);
                    }
                }
                Update_Ixvinix_Windows_ViewModels_CountLineEditor_Reasons(global::Ixvinix.Windows.ViewModels.CountLineEditor.Reasons, phase);
            }

            private void Update_CountedText(string obj, int phase)
            {
                if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.DataChangedPhase | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_Text(obj1283, obj, null);
                }
            }
            private void Update_VarianceText(string obj, int phase)
            {
                if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.DataChangedPhase | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1284, obj, null);
                }
            }
            private void Update_Differs(bool obj, int phase)
            {
                if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.DataChangedPhase | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Control_IsEnabled(obj1285, obj);
                }
            }
            private void Update_Ixvinix_Windows_ViewModels_CountLineEditor_Reasons(global::System.Collections.Generic.IReadOnlyList<string> obj, int phase)
            {
                if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(obj1285, obj, null);
                }
            }
            private void Update_ReasonLabel(string obj, int phase)
            {
                if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.DataChangedPhase | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_Selector_SelectedItem(obj1285, obj, null);
                }
            }
            private void Update_Name(string obj, int phase)
            {
                if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1287, obj, null);
                }
            }
            private void Update_ExpectedText(string obj, int phase)
            {
                if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1288, obj, null);
                }
            }
            private void UpdateTwoWay_1283_Text()
            {
                if(initialized && dataRoot!=null)
                {
                    dataRoot.CountedText = obj1283.Text;
                }
            }
            private void UpdateTwoWay_1285_SelectedItem()
            {
                if(initialized && dataRoot!=null)
                {
                    dataRoot.ReasonLabel = (string)obj1285.SelectedItem;
                }
            }
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            private class MainWindow_obj1282_BindingsTracking
            {
                private global::System.WeakReference<MainWindow_obj1282_Bindings> weakRefToBindingObj; 

                public MainWindow_obj1282_BindingsTracking(MainWindow_obj1282_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj1282_Bindings>(obj);
                }

                public MainWindow_obj1282_Bindings TryGetBindingObject()
                {
                    MainWindow_obj1282_Bindings bindingObj = null;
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
                    MainWindow_obj1282_Bindings bindingObj = TryGetBindingObject();
                    if (bindingObj != null)
                    {
                        string propName = e.PropertyName;
                        var tDataRoot = sender as global::Ixvinix.Windows.ViewModels.CountLineEditor;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (tDataRoot != null)
                            {
                                bindingObj.Update_CountedText(tDataRoot.CountedText, DATA_CHANGED);
                                bindingObj.Update_VarianceText(tDataRoot.VarianceText, DATA_CHANGED);
                                bindingObj.Update_Differs(tDataRoot.Differs, DATA_CHANGED);
                                bindingObj.Update_ReasonLabel(tDataRoot.ReasonLabel, DATA_CHANGED);
                            }
                            return;
                        }
                        switch (propName)
                        {
                            case  "CountedText":
                            {
                                if (tDataRoot != null)
                                {
                                    bindingObj.Update_CountedText(tDataRoot.CountedText, DATA_CHANGED);
                                }
                            }
                            break;
                            case  "VarianceText":
                            {
                                if (tDataRoot != null)
                                {
                                    bindingObj.Update_VarianceText(tDataRoot.VarianceText, DATA_CHANGED);
                                }
                            }
                            break;
                            case  "Differs":
                            {
                                if (tDataRoot != null)
                                {
                                    bindingObj.Update_Differs(tDataRoot.Differs, DATA_CHANGED);
                                }
                            }
                            break;
                            case  "ReasonLabel":
                            {
                                if (tDataRoot != null)
                                {
                                    bindingObj.Update_ReasonLabel(tDataRoot.ReasonLabel, DATA_CHANGED);
                                }
                            }
                            break;
                        }
                    }
                }
                public void UpdateChildListeners_(global::Ixvinix.Windows.ViewModels.CountLineEditor obj)
                {
                    MainWindow_obj1282_Bindings bindingObj = TryGetBindingObject();
                    if (bindingObj != null)
                    {
                        if( bindingObj.dataRoot != null)
                        {
                            bindingObj.dataRoot.PropertyChanged -= PropertyChanged_;
                        }
                        if (obj != null)
                        {
                            bindingObj.dataRoot = obj;
                            obj.PropertyChanged += PropertyChanged_;
                        }
                    }
                }
                public void RegisterTwoWayListener_1283(global::Microsoft.UI.Xaml.Controls.TextBox sourceObject) 
                {   
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.TextBox.TextProperty, (sender, prop) => 
                    {
                        MainWindow_obj1282_Bindings bindingObj = TryGetBindingObject();
                        if (bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_1283_Text();
                        }
                    });
                }
                public void RegisterTwoWayListener_1285(global::Microsoft.UI.Xaml.Controls.ComboBox sourceObject) 
                {   
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.Primitives.Selector.SelectedItemProperty, (sender, prop) => 
                    {
                        MainWindow_obj1282_Bindings bindingObj = TryGetBindingObject();
                        if (bindingObj != null)
                        {
                            bindingObj.UpdateTwoWay_1285_SelectedItem();
                        }
                    });
                }
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private class MainWindow_obj1292_Bindings :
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
            
            private global::System.WeakReference obj1292;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1293;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1294;

            private MainWindow_obj1292_BindingsTracking bindingsTracking;
            private delegate void InvokeFunctionDelegate(int phase);
            private global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();

            public MainWindow_obj1292_Bindings()
            {
                bindingsTracking = new MainWindow_obj1292_BindingsTracking(this);
            }
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 1292:
                    {
                        obj1292 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.StackPanel>(target));
                    }
                    break;
                    case 1293:
                    {
                        obj1293 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 1294:
                    {
                        obj1294 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    default:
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
                if(SetDataRoot(args.NewValue))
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
                if(phase ==  0)
                {
                    nextPhase = -1;
                    SetDataRoot(item);

                    if(!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        if (obj1292.Target is global::Microsoft.UI.Xaml.Controls.StackPanel element1292)
                        {
                            element1292.DataContextChanged -= DataContextChangedHandler;
                        }
                    }
                    initialized = true;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Application.Catalog.ProductSummary>(item), 1 << phase);
            }

            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }

            public void Initialize()
            {
                if(!initialized)
                {
                    Update();
                }
            }
            public void Update()
            {
                Update_(dataRoot, NOT_PHASED);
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
                    dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Application.Catalog.ProductSummary>(newDataRoot);
                    return true;
                }
                return false;
            }

            private bool TryGet_Stock(out decimal val)
            {
                if(TryGet_(out global::Ixvinix.Application.Catalog.ProductSummary _root) && _root!=null)
                {
                    val = _root.Stock;
                    return true;
                }
                val = default(decimal);
                return false;
            }

            private bool TryGet_(out global::Ixvinix.Application.Catalog.ProductSummary val)
            {
                val = this.dataRoot;
                return true;
            }
            private bool TryGet_UnitSymbol(out string val)
            {
                if(TryGet_(out global::Ixvinix.Application.Catalog.ProductSummary _root) && _root!=null)
                {
                    val = _root.UnitSymbol;
                    return true;
                }
                val = null;
                return false;
            }

            private bool TryGet_TracksStock(out bool val)
            {
                if(TryGet_(out global::Ixvinix.Application.Catalog.ProductSummary _root) && _root!=null)
                {
                    val = _root.TracksStock;
                    return true;
                }
                val = false;
                return false;
            }

            private void Invoke_Ixvinix_Windows_Format_M_Stock1_1266148760(int phase)
            {
                if (!TryGet_Stock(out decimal xBindNonNullParameter0))
                {
                    return;
                }
                if (!TryGet_UnitSymbol(out string xBindNonNullParameter1))
                {
                    return;
                }
                if (!TryGet_TracksStock(out bool xBindNonNullParameter2))
                {
                    return;
                }
                var obj = global::Ixvinix.Windows.Format.Stock(xBindNonNullParameter0, xBindNonNullParameter1, xBindNonNullParameter2);
                if((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1294, obj, null);
                }
            }
            private void CompleteUpdate(int phase)
            {
                var functionsToUpdate = PendingFunctionBindings;
                PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                foreach (var function in functionsToUpdate.Values)
                {
                    function(phase);
                }
            }

            private void Update_(global::Ixvinix.Application.Catalog.ProductSummary obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                    {
                        Update_Name(obj.Name, phase);
                        Update_Stock(obj.Stock, phase);
                        Update_UnitSymbol(obj.UnitSymbol, phase);
                        Update_TracksStock(obj.TracksStock, phase);
                    }
                }
                Update_Ixvinix_Windows_Format_M_Stock1_1266148760(phase);
                CompleteUpdate(phase);
            }
            private void Update_Name(string obj, int phase)
            {
                if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1293, obj, null);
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
                    return;
                }
            }
            private void Update_TracksStock(bool obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_Stock1_1266148760(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_Stock1_1266148760(int phase)
            {
                if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_Stock1_1266148760"] = Invoke_Ixvinix_Windows_Format_M_Stock1_1266148760;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            private class MainWindow_obj1292_BindingsTracking
            {
                private global::System.WeakReference<MainWindow_obj1292_Bindings> weakRefToBindingObj; 

                public MainWindow_obj1292_BindingsTracking(MainWindow_obj1292_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj1292_Bindings>(obj);
                }

                public MainWindow_obj1292_Bindings TryGetBindingObject()
                {
                    MainWindow_obj1292_Bindings bindingObj = null;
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
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private partial class MainWindow_obj1298_Bindings :
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            IMainWindow_Bindings
        {
            private global::Ixvinix.Windows.ViewModels.CountRow dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);

            private bool removedDataContextHandler = false;
            
            private global::System.WeakReference obj1298;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1299;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1300;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1301;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1302;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1303;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1304;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1305;
            private global::Microsoft.UI.Xaml.Controls.Button obj1306;
            private global::Microsoft.UI.Xaml.Controls.Button obj1307;
            private global::Microsoft.UI.Xaml.Controls.Button obj1308;
            private global::Microsoft.UI.Xaml.Controls.Button obj1309;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1310;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj1311;

            private MainWindow_obj1298_BindingsTracking bindingsTracking;
            private delegate void InvokeFunctionDelegate(int phase);
            private global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();

            public MainWindow_obj1298_Bindings()
            {
                bindingsTracking = new MainWindow_obj1298_BindingsTracking(this);
            }
            public void Connect(int connectionId, object target)
            {
                switch(connectionId)
                {
                    case 1298:
                    {
                        obj1298 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                    }
                    break;
                    case 1299:
                    {
                        obj1299 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 1300:
                    {
                        obj1300 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 1301:
                    {
                        obj1301 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 1302:
                    {
                        obj1302 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 1303:
                    {
                        obj1303 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 1304:
                    {
                        obj1304 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 1305:
                    {
                        obj1305 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 1306:
                    {
                        obj1306 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    }
                    break;
                    case 1307:
                    {
                        obj1307 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    }
                    break;
                    case 1308:
                    {
                        obj1308 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    }
                    break;
                    case 1309:
                    {
                        obj1309 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                    }
                    break;
                    case 1310:
                    {
                        obj1310 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    case 1311:
                    {
                        obj1311 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                    }
                    break;
                    default:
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
                if(SetDataRoot(args.NewValue))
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
                if(phase ==  0)
                {
                    nextPhase = -1;
                    SetDataRoot(item);

                    if(!removedDataContextHandler)
                    {
                        removedDataContextHandler = true;
                        if (obj1298.Target is global::Microsoft.UI.Xaml.Controls.Grid element1298)
                        {
                            element1298.DataContextChanged -= DataContextChangedHandler;
                        }
                    }
                    initialized = true;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.CountRow>(item), 1 << phase);
            }

            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }

            public void Initialize()
            {
                if(!initialized)
                {
                    Update();
                }
            }
            public void Update()
            {
                Update_(dataRoot, NOT_PHASED);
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
                    dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.CountRow>(newDataRoot);
                    return true;
                }
                return false;
            }

            private bool TryGet_IsDraft(out bool val)
            {
                if(TryGet_(out global::Ixvinix.Windows.ViewModels.CountRow _root) && _root!=null)
                {
                    val = _root.IsDraft;
                    return true;
                }
                val = false;
                return false;
            }

            private bool TryGet_(out global::Ixvinix.Windows.ViewModels.CountRow val)
            {
                val = this.dataRoot;
                return true;
            }
            private bool TryGet_CanDelete(out bool val)
            {
                if(TryGet_(out global::Ixvinix.Windows.ViewModels.CountRow _root) && _root!=null)
                {
                    val = _root.CanDelete;
                    return true;
                }
                val = false;
                return false;
            }

            private void Invoke_Ixvinix_Windows_Format_M_AllowedAnd_2032996493(int phase)
            {
                string p = "UPDATE_STOCKCOUNTS";
                if (!TryGet_IsDraft(out bool p1))
                {
                    return;
                }
                var obj = global::Ixvinix.Windows.Format.AllowedAnd(p1, p);
                if((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1307, obj);
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1308, obj);
                }
            }
            private void Invoke_Ixvinix_Windows_Format_M_AllowedAnd_427920627(int phase)
            {
                string p = "DELETE_STOCKCOUNTS";
                if (!TryGet_CanDelete(out bool p1))
                {
                    return;
                }
                var obj = global::Ixvinix.Windows.Format.AllowedAnd(p1, p);
                if((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1309, obj);
                }
            }
            private void CompleteUpdate(int phase)
            {
                var functionsToUpdate = PendingFunctionBindings;
                PendingFunctionBindings = new global::System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                foreach (var function in functionsToUpdate.Values)
                {
                    function(phase);
                }
            }

            private void Update_(global::Ixvinix.Windows.ViewModels.CountRow obj, int phase)
            {
                if (obj != null)
                {
                    if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                    {
                        Update_Reference(obj.Reference, phase);
                        Update_StartedText(obj.StartedText, phase);
                        Update_AppliedText(obj.AppliedText, phase);
                        Update_ProductsText(obj.ProductsText, phase);
                        Update_DifferText(obj.DifferText, phase);
                        Update_ValueText(obj.ValueText, phase);
                        Update_NoteText(obj.NoteText, phase);
                        Update_IsDraft(obj.IsDraft, phase);
                        Update_CanDelete(obj.CanDelete, phase);
                        Update_Status(obj.Status, phase);
                        Update_IsPending(obj.IsPending, phase);
                    }
                }
                Update_Ixvinix_Windows_Format_M_AllowedAnd_2032996493(phase);
                Update_Ixvinix_Windows_Format_M_AllowedAnd_427920627(phase);
                CompleteUpdate(phase);
            }
            private void Update_Reference(string obj, int phase)
            {
                if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    if ((obj1298.Target as global::Microsoft.UI.Xaml.Controls.Grid) != null)
                    {
                        global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name(obj1298.Target as global::Microsoft.UI.Xaml.Controls.Grid, obj, null);
                    }
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1299, obj, null);
                }
            }
            private void Update_StartedText(string obj, int phase)
            {
                if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1300, obj, null);
                }
            }
            private void Update_AppliedText(string obj, int phase)
            {
                if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1301, obj, null);
                }
            }
            private void Update_ProductsText(string obj, int phase)
            {
                if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1302, obj, null);
                }
            }
            private void Update_DifferText(string obj, int phase)
            {
                if ((phase & (global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.NotPhased | global::Microsoft.UI.Xaml.Controls.ContainerContentChangingEventArgs.InvalidPhase)) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1303, obj, null);
                }
            }
        }
    }
}
#pragma warning restore 1591
