#pragma warning disable 1591

namespace Ixvinix.Windows
{
    /// <summary>
    /// MainWindow.
    /// </summary>
    [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.Markup.IComponentConnector")]
    [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj1_BindingsWinRTTypeDetails))]
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private class MainWindow_obj846_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            private global::Ixvinix.Windows.ViewModels.SyncRunRow dataRoot = null;

            private bool initialized = false;

            private const int NOT_PHASED = (1 << 31);

            private bool removedDataContextHandler = false;

            private global::System.WeakReference obj846;
            private global::Microsoft.UI.Xaml.Controls.FontIcon obj847;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj848;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj849;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj850;
            private global::Microsoft.UI.Xaml.Documents.Run obj851;
            private global::Microsoft.UI.Xaml.Documents.Run obj852;

            public void Connect(int connectionId, global::System.Object target)
            {
                switch(connectionId)
                {
                    case 846:
                        obj846 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                        break;
                    case 847:
                        obj847 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.FontIcon>(target);
                        break;
                    case 848:
                        obj848 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 849:
                        obj849 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 850:
                        obj850 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 851:
                        obj851 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        break;
                    case 852:
                        obj852 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Documents.Run>(target);
                        break;
                    default:
                        break;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, global::System.Object target)
            {
                global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
                return returnValue;
            }

            /// <summary>
            /// Event handler for DataContextChanged events for each data template root.
            /// </summary>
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

            /// <summary>
            /// Process binding update requests.
            /// </summary>
            /// <param name="item">Data item to be bound to a container of the data template.</param>
            /// <param name="itemIndex">Index of the item in the item collection while taking into account the group index.</param>
            /// <param name="phase">Index of a rendering phase when this method should process bindings.</param>
            /// <param name="nextPhase">Index of the next rendering phase to be passed into next ProcessBindings call.</param>
            public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == 0)
                { // RunsPhase
                    nextPhase = -1;
                    SetDataRoot(item);

                    if (!this.removedDataContextHandler)
                    {
                        this.removedDataContextHandler = true;
                        if (obj846.Target is global::Microsoft.UI.Xaml.Controls.Grid element846)
                        {
                            element846.DataContextChanged -= this.DataContextChangedHandler;
                        }
                    }

                    this.initialized = true;
                }
                this.Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.SyncRunRow>(item), 1 << phase);
            }

            public void Recycle()
            {
            }

            /// <summary>
            /// Initial processing for the Phases of the data template.
            /// </summary>
            public void Initialize()
            {
                if(!initialized)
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
            }

            public void DisconnectUnloadedObject(int connectionId)
            {
                throw new global::System.ArgumentException("No unloadable elements to disconnect.");
            }

            public bool SetDataRoot(global::System.Object newDataRoot)
            {
                if (newDataRoot != null)
                {
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.SyncRunRow>(newDataRoot);
                    return true;
                }
                return false;
            }

            // Update methods for each path node used in binding steps.
            private void Update_(global::Ixvinix.Windows.ViewModels.SyncRunRow obj, int phase)
            {
                if (obj != null && (phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    Update_Glyph(obj.Glyph, phase);
                    Update_Title(obj.Title, phase);
                    Update_Summary(obj.Summary, phase);
                    Update_HasProblems(obj.HasProblems, phase);
                    Update_Problems(obj.Problems, phase);
                    Update_When(obj.When, phase);
                    Update_Detail(obj.Detail, phase);
                }
            }
            private void Update_Glyph(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_FontIcon_Glyph(this.obj847, obj, null);
                }
            }
            private void Update_Title(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj848, obj, null);
                }
            }
            private void Update_Summary(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj849, obj, null);
                }
            }
            private void Update_HasProblems(System.Boolean obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    Update_HasProblems_Cast_HasProblems_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
            }
            private void Update_HasProblems_Cast_HasProblems_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj850, obj);
                }
            }
            private void Update_Problems(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj850, obj, null);
                }
            }
            private void Update_When(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text(this.obj851, obj, null);
                }
            }
            private void Update_Detail(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Documents_Run_Text(this.obj852, obj, null);
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private class MainWindow_obj862_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            private class MainWindow_obj862_BindingsTracking 
            {
                private global::System.WeakReference<MainWindow_obj862_Bindings> weakRefToBindingObj;

                public MainWindow_obj862_BindingsTracking(MainWindow_obj862_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj862_Bindings>(obj);
                }

                public MainWindow_obj862_Bindings TryGetBindingObject()
                {
                    MainWindow_obj862_Bindings bindingObj = null;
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
                    var bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Ixvinix.Windows.ViewModels.SyncTableRow data_root = sender as global::Ixvinix.Windows.ViewModels.SyncTableRow;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (data_root != null)
                            {
                                bindings.Update_IsDone(data_root.IsDone, MainWindow.MainWindow_obj862_Bindings.DATA_CHANGED);
                                bindings.Update_IsFetching(data_root.IsFetching, MainWindow.MainWindow_obj862_Bindings.DATA_CHANGED);
                                bindings.Update_IsFailed(data_root.IsFailed, MainWindow.MainWindow_obj862_Bindings.DATA_CHANGED);
                                bindings.Update_Detail(data_root.Detail, MainWindow.MainWindow_obj862_Bindings.DATA_CHANGED);
                            }
                        }
                        else
                        {
                            switch (propName)
                            {
                                case "IsDone":
                                    if (data_root != null)
                                    {
                                        bindings.Update_IsDone(data_root.IsDone, MainWindow.MainWindow_obj862_Bindings.DATA_CHANGED);
                                    }
                                    break;
                                case "IsFetching":
                                    if (data_root != null)
                                    {
                                        bindings.Update_IsFetching(data_root.IsFetching, MainWindow.MainWindow_obj862_Bindings.DATA_CHANGED);
                                    }
                                    break;
                                case "IsFailed":
                                    if (data_root != null)
                                    {
                                        bindings.Update_IsFailed(data_root.IsFailed, MainWindow.MainWindow_obj862_Bindings.DATA_CHANGED);
                                    }
                                    break;
                                case "Detail":
                                    if (data_root != null)
                                    {
                                        bindings.Update_Detail(data_root.Detail, MainWindow.MainWindow_obj862_Bindings.DATA_CHANGED);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                        bindings.CompleteUpdate(MainWindow.MainWindow_obj862_Bindings.DATA_CHANGED);
                    }
                }

                public void UpdateChildListeners_(global::Ixvinix.Windows.ViewModels.SyncTableRow obj)
                {
                    var bindings = TryGetBindingObject();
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
                            return;
                        }
                    }
                }
            }

            private delegate void InvokeFunctionDelegate(int phase);

            private global::Ixvinix.Windows.ViewModels.SyncTableRow dataRoot = null;

            private bool initialized = false;

            private const int NOT_PHASED = (1 << 31);

            private const int DATA_CHANGED = (1 << 30);

            private bool removedDataContextHandler = false;

            private global::Ixvinix.Windows.MainWindow.MainWindow_obj862_Bindings.MainWindow_obj862_BindingsTracking bindingsTracking;

            private System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();

            private global::System.WeakReference obj862;
            private global::Microsoft.UI.Xaml.Controls.CheckBox obj863;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj864;
            private global::Microsoft.UI.Xaml.Controls.ProgressRing obj865;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj866;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj867;

            public MainWindow_obj862_Bindings()
            {
                bindingsTracking = new global::Ixvinix.Windows.MainWindow.MainWindow_obj862_Bindings.MainWindow_obj862_BindingsTracking(this);
            }

            public void Connect(int connectionId, global::System.Object target)
            {
                switch(connectionId)
                {
                    case 862:
                        obj862 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                        break;
                    case 863:
                        obj863 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.CheckBox>(target);
                        break;
                    case 864:
                        obj864 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 865:
                        obj865 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ProgressRing>(target);
                        break;
                    case 866:
                        obj866 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 867:
                        obj867 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    default:
                        break;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, global::System.Object target)
            {
                global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
                return returnValue;
            }

            /// <summary>
            /// Event handler for DataContextChanged events for each data template root.
            /// </summary>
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

            /// <summary>
            /// Process binding update requests.
            /// </summary>
            /// <param name="item">Data item to be bound to a container of the data template.</param>
            /// <param name="itemIndex">Index of the item in the item collection while taking into account the group index.</param>
            /// <param name="phase">Index of a rendering phase when this method should process bindings.</param>
            /// <param name="nextPhase">Index of the next rendering phase to be passed into next ProcessBindings call.</param>
            public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == 0)
                { // RunsPhase
                    nextPhase = -1;
                    SetDataRoot(item);

                    if (!this.removedDataContextHandler)
                    {
                        this.removedDataContextHandler = true;
                        if (obj862.Target is global::Microsoft.UI.Xaml.Controls.Grid element862)
                        {
                            element862.DataContextChanged -= this.DataContextChangedHandler;
                        }
                    }

                    this.initialized = true;
                }
                this.Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.SyncTableRow>(item), 1 << phase);
            }

            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }

            /// <summary>
            /// Initial processing for the Phases of the data template.
            /// </summary>
            public void Initialize()
            {
                if(!initialized)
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

            public bool SetDataRoot(global::System.Object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.SyncTableRow>(newDataRoot);
                    return true;
                }
                return false;
            }

            // Update methods for each path node used in binding steps.
            private bool TryGet_IsFailed(out global::System.Boolean val)
            {
                global::Ixvinix.Windows.ViewModels.SyncTableRow obj;
                if (TryGet_(out obj) && obj != null)
                {
                    val = obj.IsFailed;
                    return true;
                }
                val = default(System.Boolean);
                return false;
            }

            // Update methods for each path node used in binding steps.
            private bool TryGet_(out global::Ixvinix.Windows.ViewModels.SyncTableRow val)
            {
                val = this.dataRoot;
                return true;
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_1269776929(global::System.Int32 phase)
            {
                global::System.Boolean obj;
                if(!TryGet_IsFailed(out obj))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Visibility targetVal = Format.WhenFalse(obj);
                if((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj866, targetVal);
                }
            }

            private void CompleteUpdate(int phase)
            {
                var pendingFunctions = this.PendingFunctionBindings;
                this.PendingFunctionBindings = new System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                foreach (var fn in pendingFunctions.Values)
                {
                    fn(phase);
                }
            }

            // Update methods for each path node used in binding steps.
            private void Update_(global::Ixvinix.Windows.ViewModels.SyncTableRow obj, int phase)
            {
                bindingsTracking.UpdateChildListeners_(obj);
                if (obj != null)
                {
                    if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                    {
                        Update_IsDone(obj.IsDone, phase);
                    }
                    if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                    {
                        Update_Name(obj.Name, phase);
                    }
                    if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                    {
                        Update_IsFetching(obj.IsFetching, phase);
                    }
                    if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                    {
                        Update_IsFailed(obj.IsFailed, phase);
                    }
                    if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                    {
                        Update_Detail(obj.Detail, phase);
                    }
                }
                Update_Ixvinix_Windows_Format_M_WhenFalse_1269776929(phase);
                CompleteUpdate(phase);
            }
            private void Update_IsDone(System.Boolean obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked(this.obj863, obj, null);
                }
            }
            private void Update_Name(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj864, obj, null);
                }
            }
            private void Update_IsFetching(System.Boolean obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_IsFetching_Cast_IsFetching_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
                if((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ProgressRing_IsActive(this.obj865, obj);
                }
            }
            private void Update_IsFetching_Cast_IsFetching_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj865, obj);
                }
            }
            private void Update_IsFailed(System.Boolean obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    Update_IsFailed_Cast_IsFailed_To_Visibility(obj ? global::Microsoft.UI.Xaml.Visibility.Visible : global::Microsoft.UI.Xaml.Visibility.Collapsed, phase);
                }
                Update_Ixvinix_Windows_Format_M_WhenFalse_1269776929(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_WhenFalse_1269776929(int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    this.PendingFunctionBindings["Ixvinix_Windows_Format_M_WhenFalse_1269776929"] = this.Invoke_Ixvinix_Windows_Format_M_WhenFalse_1269776929;
                }
            }
            private void Update_Detail(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj866, obj, null);
                }
                if((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ToolTipService_ToolTip(this.obj867, obj, null);
                }
                if((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj867, obj, null);
                }
            }
            private void Update_IsFailed_Cast_IsFailed_To_Visibility(global::Microsoft.UI.Xaml.Visibility obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj867, obj);
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.IDataTemplateExtension")]
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private class MainWindow_obj857_Bindings : global::Microsoft.UI.Xaml.IDataTemplateExtension, global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent, global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            private class MainWindow_obj857_BindingsTracking 
            {
                private global::System.WeakReference<MainWindow_obj857_Bindings> weakRefToBindingObj;

                public MainWindow_obj857_BindingsTracking(MainWindow_obj857_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj857_Bindings>(obj);
                }

                public MainWindow_obj857_Bindings TryGetBindingObject()
                {
                    MainWindow_obj857_Bindings bindingObj = null;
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
                    var bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        global::Ixvinix.Windows.ViewModels.SyncShopGroup data_root = sender as global::Ixvinix.Windows.ViewModels.SyncShopGroup;
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (data_root != null)
                            {
                                bindings.Update_Summary(data_root.Summary, MainWindow.MainWindow_obj857_Bindings.DATA_CHANGED);
                            }
                        }
                        else
                        {
                            switch (propName)
                            {
                                case "Summary":
                                    if (data_root != null)
                                    {
                                        bindings.Update_Summary(data_root.Summary, MainWindow.MainWindow_obj857_Bindings.DATA_CHANGED);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }

                public void UpdateChildListeners_(global::Ixvinix.Windows.ViewModels.SyncShopGroup obj)
                {
                    var bindings = TryGetBindingObject();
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
                            return;
                        }
                    }
                }
            }

            private global::Ixvinix.Windows.ViewModels.SyncShopGroup dataRoot = null;

            private bool initialized = false;

            private const int NOT_PHASED = (1 << 31);

            private const int DATA_CHANGED = (1 << 30);

            private bool removedDataContextHandler = false;

            private global::Ixvinix.Windows.MainWindow.MainWindow_obj857_Bindings.MainWindow_obj857_BindingsTracking bindingsTracking;

            private global::System.WeakReference obj857;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj858;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj859;
            private global::Microsoft.UI.Xaml.Controls.ItemsControl obj860;

            public MainWindow_obj857_Bindings()
            {
                bindingsTracking = new global::Ixvinix.Windows.MainWindow.MainWindow_obj857_Bindings.MainWindow_obj857_BindingsTracking(this);
            }

            public void Connect(int connectionId, global::System.Object target)
            {
                switch(connectionId)
                {
                    case 857:
                        obj857 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Expander>(target));
                        break;
                    case 858:
                        obj858 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 859:
                        obj859 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 860:
                        obj860 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.ItemsControl>(target);
                        break;
                    default:
                        break;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, global::System.Object target)
            {
                global::Microsoft.UI.Xaml.Markup.IComponentConnector returnValue = null;
                return returnValue;
            }

            /// <summary>
            /// Event handler for DataContextChanged events for each data template root.
            /// </summary>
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

            /// <summary>
            /// Process binding update requests.
            /// </summary>
            /// <param name="item">Data item to be bound to a container of the data template.</param>
            /// <param name="itemIndex">Index of the item in the item collection while taking into account the group index.</param>
            /// <param name="phase">Index of a rendering phase when this method should process bindings.</param>
            /// <param name="nextPhase">Index of the next rendering phase to be passed into next ProcessBindings call.</param>
            public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                if (phase == 0)
                { // RunsPhase
                    nextPhase = -1;
                    SetDataRoot(item);

                    if (!this.removedDataContextHandler)
                    {
                        this.removedDataContextHandler = true;
                        if (obj857.Target is global::Microsoft.UI.Xaml.Controls.Expander element857)
                        {
                            element857.DataContextChanged -= this.DataContextChangedHandler;
                        }
                    }

                    this.initialized = true;
                }
                this.Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.SyncShopGroup>(item), 1 << phase);
            }

            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }

            /// <summary>
            /// Initial processing for the Phases of the data template.
            /// </summary>
            public void Initialize()
            {
                if(!initialized)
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

            public bool SetDataRoot(global::System.Object newDataRoot)
            {
                bindingsTracking.ReleaseAllListeners();
                if (newDataRoot != null)
                {
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.SyncShopGroup>(newDataRoot);
                    return true;
                }
                return false;
            }

            // Update methods for each path node used in binding steps.
            private void Update_(global::Ixvinix.Windows.ViewModels.SyncShopGroup obj, int phase)
            {
                bindingsTracking.UpdateChildListeners_(obj);
                if (obj != null)
                {
                    if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                    {
                        Update_Name(obj.Name, phase);
                    }
                    if ((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                    {
                        Update_Summary(obj.Summary, phase);
                    }
                    if ((phase & ((1 << 0) | NOT_PHASED)) != 0)
                    {
                        Update_Tables(obj.Tables, phase);
                    }
                }
            }
            private void Update_Name(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj858, obj, null);
                }
            }
            private void Update_Summary(global::System.String obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED | DATA_CHANGED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj859, obj, null);
                }
            }
            private void Update_Tables(global::System.Collections.ObjectModel.ObservableCollection<Ixvinix.Windows.ViewModels.SyncTableRow> obj, int phase)
            {
                if((phase & ((1 << 0) | NOT_PHASED)) != 0)
                {
                    MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ItemsControl_ItemsSource(this.obj860, obj, null);
                }
            }
        }
    }
}

#pragma warning restore 1591
