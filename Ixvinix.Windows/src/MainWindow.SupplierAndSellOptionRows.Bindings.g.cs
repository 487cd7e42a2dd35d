#pragma warning disable 1591

#nullable enable

namespace Ixvinix.Windows
{
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private class MainWindow_obj410_Bindings :
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            MainWindow.IMainWindow_Bindings
        {
            private global::Ixvinix.Windows.ViewModels.SupplierRow dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;

            // Fields for each control that has Bindings.
            private global::System.WeakReference obj410;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj411;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj412;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj413;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj414;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj415;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj416;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj417;
            private global::Microsoft.UI.Xaml.Controls.TextBlock obj418;
            private global::Microsoft.UI.Xaml.Controls.Button obj419;
            private global::Microsoft.UI.Xaml.Controls.Button obj420;

            private MainWindow_obj410_BindingsTracking bindingsTracking;

            private System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate> PendingFunctionBindings = new System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();

            public MainWindow_obj410_Bindings()
            {
                this.bindingsTracking = new MainWindow_obj410_BindingsTracking(this);
            }

            // IComponentConnector
            public void Connect(int connectionId, object target)
            {
                switch (connectionId)
                {
                    case 410:
                        this.obj410 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Grid>(target));
                        break;
                    case 411:
                        this.obj411 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 412:
                        this.obj412 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 413:
                        this.obj413 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 414:
                        this.obj414 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 415:
                        this.obj415 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 416:
                        this.obj416 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 417:
                        this.obj417 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 418:
                        this.obj418 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target);
                        break;
                    case 419:
                        this.obj419 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    case 420:
                        this.obj420 = global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.Button>(target);
                        break;
                    default:
                        break;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                return null;
            }

            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if(SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }

            // IDataTemplateExtension

            public bool ProcessBinding(uint phase)
            {
                throw new global::System.NotImplementedException();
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

            /// <summary>
            /// Process binding update for a given phase.
            /// </summary>
            /// <param name="item">Data item.</param>
            /// <param name="itemIndex">Index of data item.</param>
            /// <param name="phase">Phase in which bindings should be updated.</param>
            /// <param name="nextPhase">Next phase of data item.</param>
            public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                switch(phase)
                {
                    case 0:
                        nextPhase = -1;
                        this.SetDataRoot(item);
                        if (!removedDataContextHandler)
                        {
                            removedDataContextHandler = true;
                            if(obj410.Target is global::Microsoft.UI.Xaml.Controls.Grid element410)
                            {
                                element410.DataContextChanged -= DataContextChangedHandler;
                            }
                        }
                        this.initialized = true;
                        break;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.SupplierRow>(item), 1 << (int)phase);
            }

            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }

            /// <summary>
            /// Initial binding.
            /// </summary>
            public void Initialize()
            {
                if(!this.initialized)
                {
                    Update();
                }
            }

            /// <summary>
            /// Update.
            /// </summary>
            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                this.initialized = true;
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
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.SupplierRow>(newDataRoot);
                    return true;
                }
                return false;
            }

            private bool TryGet_IsOwing(out global::System.Boolean val)
            {
                if(TryGet_(out var nonnull) && nonnull is not null)
                {
                    val = nonnull.IsOwing;
                    return true;
                }
                else
                {
                    val = default(global::System.Boolean);
                    return false;
                }
            }
            /// <summary>
            /// Try to get value of expression "dataRoot".
            /// </summary>
            /// <param name="val">Value of expression "dataRoot"</param>
            /// <returns>Returns true if function expression "dataRoot" validation is successful, false otherwise.</returns>
            private bool TryGet_(out global::Ixvinix.Windows.ViewModels.SupplierRow val)
            {
                val = this.dataRoot;
                return true;
            }
            private bool TryGet_IsEditable(out global::System.Boolean val)
            {
                if(TryGet_(out var nonnull) && nonnull is not null)
                {
                    val = nonnull.IsEditable;
                    return true;
                }
                else
                {
                    val = default(global::System.Boolean);
                    return false;
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_ShortBrush_2482038552(int phase)
            {
                if(!TryGet_IsOwing(out bool val1))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Media.Brush result = global::Ixvinix.Windows.Format.ShortBrush(val1);
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Foreground(this.obj416, result, null);
                }
                return;
            }

            private void Invoke_Ixvinix_Windows_Format_M_AllowedAnd_381001381(int phase)
            {
                string val1 = "UPDATE_SUPPLIERS";
                if(!TryGet_IsEditable(out bool val2))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.AllowedAnd(val2, val1);
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj419, result);
                }
                return;
            }

            private void Invoke_Ixvinix_Windows_Format_M_AllowedAnd_2562535265(int phase)
            {
                string val1 = "DELETE_SUPPLIERS";
                if(!TryGet_IsEditable(out bool val2))
                {
                    return;
                }
                global::Microsoft.UI.Xaml.Visibility result = global::Ixvinix.Windows.Format.AllowedAnd(val2, val1);
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(this.obj420, result);
                }
                return;
            }

            private void CompleteUpdate(int phase)
            {
                var pendingFunctionBindings = PendingFunctionBindings;
                PendingFunctionBindings = new System.Collections.Generic.Dictionary<string, InvokeFunctionDelegate>();
                foreach(var pendingBinding in pendingFunctionBindings.Values)
                {
                    pendingBinding(phase);
                }
            }

            // Update_ methods for each path node used in binding steps.
            private void Update_(global::Ixvinix.Windows.ViewModels.SupplierRow obj, int phase)
            {
                if(obj is not null)
                {
                    if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                    {
                        this.Update_Name(obj.Name, phase);
                        this.Update_PhoneText(obj.PhoneText, phase);
                        this.Update_EmailText(obj.EmailText, phase);
                        this.Update_PurchasesText(obj.PurchasesText, phase);
                        this.Update_BoughtText(obj.BoughtText, phase);
                        this.Update_OwedText(obj.OwedText, phase);
                        this.Update_IsOwing(obj.IsOwing, phase);
                        this.Update_AddedText(obj.AddedText, phase);
                        this.Update_UpdatedText(obj.UpdatedText, phase);
                        this.Update_IsEditable(obj.IsEditable, phase);
                    }
                }
                Update_Ixvinix_Windows_Format_M_ShortBrush_2482038552(phase);
                Update_Ixvinix_Windows_Format_M_AllowedAnd_381001381(phase);
                Update_Ixvinix_Windows_Format_M_AllowedAnd_2562535265(phase);
                CompleteUpdate(phase);
            }

            private void Update_Name(global::System.String obj, int phase)
            {
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    if(obj410.Target as global::Microsoft.UI.Xaml.Controls.Grid is not null)
                    {
                        global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Automation_AutomationProperties_Name((obj410.Target as global::Microsoft.UI.Xaml.Controls.Grid), obj, null);
                    }
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj411, obj, null);
                }
            }
            private void Update_PhoneText(global::System.String obj, int phase)
            {
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj412, obj, null);
                }
            }
            private void Update_EmailText(global::System.String obj, int phase)
            {
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj413, obj, null);
                }
            }
            private void Update_PurchasesText(global::System.String obj, int phase)
            {
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj414, obj, null);
                }
            }
            private void Update_BoughtText(global::System.String obj, int phase)
            {
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj415, obj, null);
                }
            }
            private void Update_OwedText(global::System.String obj, int phase)
            {
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj416, obj, null);
                }
            }
            private void Update_IsOwing(global::System.Boolean obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_ShortBrush_2482038552(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_ShortBrush_2482038552(int phase)
            {
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_ShortBrush_2482038552"] = Invoke_Ixvinix_Windows_Format_M_ShortBrush_2482038552;
                }
            }
            private void Update_AddedText(global::System.String obj, int phase)
            {
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj417, obj, null);
                }
            }
            private void Update_UpdatedText(global::System.String obj, int phase)
            {
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(this.obj418, obj, null);
                }
            }
            private void Update_IsEditable(global::System.Boolean obj, int phase)
            {
                Update_Ixvinix_Windows_Format_M_AllowedAnd_381001381(phase);
                Update_Ixvinix_Windows_Format_M_AllowedAnd_2562535265(phase);
            }
            private void Update_Ixvinix_Windows_Format_M_AllowedAnd_381001381(int phase)
            {
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_AllowedAnd_381001381"] = Invoke_Ixvinix_Windows_Format_M_AllowedAnd_381001381;
                }
            }
            private void Update_Ixvinix_Windows_Format_M_AllowedAnd_2562535265(int phase)
            {
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    PendingFunctionBindings["Ixvinix_Windows_Format_M_AllowedAnd_2562535265"] = Invoke_Ixvinix_Windows_Format_M_AllowedAnd_2562535265;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class MainWindow_obj410_BindingsTracking
            {
                private global::System.WeakReference<MainWindow_obj410_Bindings> weakRefToBindingObj;

                public MainWindow_obj410_BindingsTracking(MainWindow_obj410_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj410_Bindings>(obj);
                }

                public MainWindow_obj410_Bindings TryGetBindingObject()
                {
                    MainWindow_obj410_Bindings bindingObject = null;
                    if (weakRefToBindingObj != null)
                    {
                        weakRefToBindingObj.TryGetTarget(out bindingObject);
                        if (bindingObject == null)
                        {
                            weakRefToBindingObj = null;
                            this.ReleaseAllListeners();
                        }
                    }
                    return bindingObject;
                }

                public void ReleaseAllListeners()
                {
                }
            }

            private delegate void InvokeFunctionDelegate(int phase);
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private class MainWindow_obj440_Bindings :
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            MainWindow.IMainWindow_Bindings
        {
            private global::Ixvinix.Application.Sales.PaymentMethodOption dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;

            // Fields for each control that has Bindings.
            private global::System.WeakReference obj440;

            public MainWindow_obj440_Bindings()
            {
            }

            // IComponentConnector
            public void Connect(int connectionId, object target)
            {
                switch (connectionId)
                {
                    case 440:
                        this.obj440 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target));
                        break;
                    default:
                        break;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                return null;
            }

            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if(SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }

            // IDataTemplateExtension

            public bool ProcessBinding(uint phase)
            {
                throw new global::System.NotImplementedException();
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

            /// <summary>
            /// Process binding update for a given phase.
            /// </summary>
            /// <param name="item">Data item.</param>
            /// <param name="itemIndex">Index of data item.</param>
            /// <param name="phase">Phase in which bindings should be updated.</param>
            /// <param name="nextPhase">Next phase of data item.</param>
            public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                switch(phase)
                {
                    case 0:
                        nextPhase = -1;
                        this.SetDataRoot(item);
                        if (!removedDataContextHandler)
                        {
                            removedDataContextHandler = true;
                            if(obj440.Target is global::Microsoft.UI.Xaml.Controls.TextBlock element440)
                            {
                                element440.DataContextChanged -= DataContextChangedHandler;
                            }
                        }
                        this.initialized = true;
                        break;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Application.Sales.PaymentMethodOption>(item), 1 << (int)phase);
            }

            public void Recycle()
            {
            }

            /// <summary>
            /// Initial binding.
            /// </summary>
            public void Initialize()
            {
                if(!this.initialized)
                {
                    Update();
                }
            }

            /// <summary>
            /// Update.
            /// </summary>
            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                this.initialized = true;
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
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Application.Sales.PaymentMethodOption>(newDataRoot);
                    return true;
                }
                return false;
            }

            // Update_ methods for each path node used in binding steps.
            private void Update_(global::Ixvinix.Application.Sales.PaymentMethodOption obj, int phase)
            {
                if(obj is not null)
                {
                    if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                    {
                        this.Update_Name(obj.Name, phase);
                    }
                }
            }

            private void Update_Name(global::System.String obj, int phase)
            {
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    if(obj440.Target as global::Microsoft.UI.Xaml.Controls.TextBlock is not null)
                    {
                        global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text((obj440.Target as global::Microsoft.UI.Xaml.Controls.TextBlock), obj, null);
                    }
                }
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private class MainWindow_obj444_Bindings :
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            MainWindow.IMainWindow_Bindings
        {
            private global::Ixvinix.Windows.ViewModels.SellTaxChoice dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;

            // Fields for each control that has Bindings.
            private global::System.WeakReference obj444;

            private MainWindow_obj444_BindingsTracking bindingsTracking;

            public MainWindow_obj444_Bindings()
            {
                this.bindingsTracking = new MainWindow_obj444_BindingsTracking(this);
            }

            // IComponentConnector
            public void Connect(int connectionId, object target)
            {
                switch (connectionId)
                {
                    case 444:
                        this.obj444 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.CheckBox>(target));
                        this.bindingsTracking.RegisterTwoWayListener_444(this.obj444.Target as global::Microsoft.UI.Xaml.Controls.CheckBox);
                        break;
                    default:
                        break;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::Microsoft.UI.Xaml.Markup.IComponentConnector GetBindingConnector(int connectionId, object target)
            {
                return null;
            }

            public void DataContextChangedHandler(global::Microsoft.UI.Xaml.FrameworkElement sender, global::Microsoft.UI.Xaml.DataContextChangedEventArgs args)
            {
                if(SetDataRoot(args.NewValue))
                {
                    Update();
                }
            }

            // IDataTemplateExtension

            public bool ProcessBinding(uint phase)
            {
                throw new global::System.NotImplementedException();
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

            /// <summary>
            /// Process binding update for a given phase.
            /// </summary>
            /// <param name="item">Data item.</param>
            /// <param name="itemIndex">Index of data item.</param>
            /// <param name="phase">Phase in which bindings should be updated.</param>
            /// <param name="nextPhase">Next phase of data item.</param>
            public void ProcessBindings(global::System.Object item, int itemIndex, int phase, out int nextPhase)
            {
                nextPhase = -1;
                switch(phase)
                {
                    case 0:
                        nextPhase = -1;
                        this.SetDataRoot(item);
                        if (!removedDataContextHandler)
                        {
                            removedDataContextHandler = true;
                            if(obj444.Target is global::Microsoft.UI.Xaml.Controls.CheckBox element444)
                            {
                                element444.DataContextChanged -= DataContextChangedHandler;
                            }
                        }
                        this.initialized = true;
                        break;
                }
                Update_(global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.SellTaxChoice>(item), 1 << (int)phase);
            }

            public void Recycle()
            {
                bindingsTracking.ReleaseAllListeners();
            }

            /// <summary>
            /// Initial binding.
            /// </summary>
            public void Initialize()
            {
                if(!this.initialized)
                {
                    Update();
                }
            }

            /// <summary>
            /// Update.
            /// </summary>
            public void Update()
            {
                this.Update_(this.dataRoot, NOT_PHASED);
                this.initialized = true;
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
                    this.dataRoot = global::WinRT.CastExtensions.As<global::Ixvinix.Windows.ViewModels.SellTaxChoice>(newDataRoot);
                    return true;
                }
                return false;
            }

            // Update_ methods for each path node used in binding steps.
            private void Update_(global::Ixvinix.Windows.ViewModels.SellTaxChoice obj, int phase)
            {
                bindingsTracking.UpdateChildListeners_(obj);
                if (obj is not null)
                {
                    if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                    {
                        this.Update_Option(obj.Option, phase);
                    }
                    if(((phase & ((1 << 31) | (1 << 30) | (1 << 0)))) != 0)
                    {
                        this.Update_IsSelected(obj.IsSelected, phase);
                    }
                }
            }

            private void Update_Option(global::Ixvinix.Application.Sales.TaxOption obj, int phase)
            {
                if(obj is not null)
                {
                    if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                    {
                        this.Update_Option_Name(obj.Name, phase);
                    }
                }
            }

            private void Update_Option_Name(global::System.String obj, int phase)
            {
                if(((phase & ((1 << 31) | (1 << 0)))) != 0)
                {
                    if(obj444.Target as global::Microsoft.UI.Xaml.Controls.CheckBox is not null)
                    {
                        global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_ContentControl_Content((obj444.Target as global::Microsoft.UI.Xaml.Controls.CheckBox), obj, null);
                    }
                }
            }
            private void Update_IsSelected(global::System.Boolean obj, int phase)
            {
                if(((phase & ((1 << 31) | (1 << 30) | (1 << 0)))) != 0)
                {
                    if(obj444.Target as global::Microsoft.UI.Xaml.Controls.CheckBox is not null)
                    {
                        global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_ToggleButton_IsChecked((obj444.Target as global::Microsoft.UI.Xaml.Controls.CheckBox), obj, null);
                    }
                }
            }
            private void UpdateTwoWay_444_IsChecked()
            {
                if (initialized && dataRoot is not null)
                {
                    dataRoot.IsSelected = (obj444.Target as global::Microsoft.UI.Xaml.Controls.CheckBox).IsChecked.Value;
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private class MainWindow_obj444_BindingsTracking
            {
                private global::System.WeakReference<MainWindow_obj444_Bindings> weakRefToBindingObj;

                public MainWindow_obj444_BindingsTracking(MainWindow_obj444_Bindings obj)
                {
                    weakRefToBindingObj = new global::System.WeakReference<MainWindow_obj444_Bindings>(obj);
                }

                public MainWindow_obj444_Bindings TryGetBindingObject()
                {
                    MainWindow_obj444_Bindings bindingObject = null;
                    if (weakRefToBindingObj != null)
                    {
                        weakRefToBindingObj.TryGetTarget(out bindingObject);
                        if (bindingObject == null)
                        {
                            weakRefToBindingObj = null;
                            this.ReleaseAllListeners();
                        }
                    }
                    return bindingObject;
                }

                public void ReleaseAllListeners()
                {
                    this.UpdateChildListeners_(null);
                }

                public void PropertyChanged_(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    MainWindow_obj444_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        var tbl_SellTaxChoice_sender = sender as global::Ixvinix.Windows.ViewModels.SellTaxChoice;
                        if(string.IsNullOrEmpty(propName))
                        {
                            if (tbl_SellTaxChoice_sender != null)
                            {
                                bindings.Update_IsSelected(tbl_SellTaxChoice_sender.IsSelected, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            if (propName == "IsSelected")
                            {
                                if (tbl_SellTaxChoice_sender != null)
                                {
                                    bindings.Update_IsSelected(tbl_SellTaxChoice_sender.IsSelected, DATA_CHANGED);
                                }
                            }
                        }
                    }
                }

                public void UpdateChildListeners_(global::Ixvinix.Windows.ViewModels.SellTaxChoice obj)
                {
                    MainWindow_obj444_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        if (bindings.dataRoot is not null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)bindings.dataRoot).PropertyChanged -= PropertyChanged_;
                        }
                        if (obj is not null)
                        {
                            bindings.dataRoot = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_;
                        }
                    }
                }
                public void RegisterTwoWayListener_444(global::Microsoft.UI.Xaml.Controls.CheckBox sourceObject)
                {
                    sourceObject.RegisterPropertyChangedCallback(global::Microsoft.UI.Xaml.Controls.Primitives.ToggleButton.IsCheckedProperty, (sender, prop) =>
                    {
                        MainWindow_obj444_Bindings bindings = TryGetBindingObject();
                        if (bindings != null)
                        {
                            bindings.UpdateTwoWay_444_IsChecked();
                        }
                    });
                }
            }
        }
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj451_BindingsWinRTTypeDetails))]
        private partial class MainWindow_obj447_Bindings :
            global::Microsoft.UI.Xaml.IDataTemplateExtension,
            global::Microsoft.UI.Xaml.Markup.IDataTemplateComponent,
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            MainWindow.IMainWindow_Bindings
        {
            private global::Ixvinix.Application.Purchasing.SupplierRecord dataRoot;
            private bool initialized = false;
            private const int NOT_PHASED = (1 << 31);
            private const int DATA_CHANGED = (1 << 30);
            private bool removedDataContextHandler = false;

            // Fields for each control that has Bindings.
            private global::System.WeakReference obj447;

            public MainWindow_obj447_Bindings()
            {
            }

            // IComponentConnector
            public void Connect(int connectionId, object target)
            {
                switch (connectionId)
                {
                    case 447:
                        this.obj447 = new global::System.WeakReference(global::WinRT.CastExtensions.As<global::Microsoft.UI.Xaml.Controls.TextBlock>(target));
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
