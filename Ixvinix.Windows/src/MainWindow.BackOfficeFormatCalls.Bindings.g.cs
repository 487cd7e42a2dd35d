using System.CodeDom.Compiler;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using System;
using Windows.Foundation;
using static WinRT.Interop.WindowNative;

namespace Ixvinix.Windows
{
    public sealed partial class MainWindow : Window, IComponentConnector
    {
        private partial class MainWindow_obj1_Bindings :
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            IMainWindow_Bindings
        {
            /// <summary>
            /// Every update method below checks the incoming phase against this mask before it
            /// touches an element. A phase that shares no bit with it still runs the getters and
            /// the Format call, but the result is dropped and no element changes. Keep one shared
            /// constant so all bindings agree on which phases apply.
            /// </summary>
            private const global::System.Int32 NotifyPhaseMask = -1073741823;

            /// <summary>
            /// Each of these message rows reads one string and shows its element only when WhenText
            /// accepts the text. If the getter fails, for example because part of the path is not
            /// yet available, the method returns and the element keeps its previous Visibility
            /// instead of being hidden.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenText_4257810521(global::System.Int32 phase)
            {
                if (!TryGet_Reports_StatusMessage(out global::System.String? __f0))
                {
                    return;
                }

                // The Visibility is computed before the phase check, so WhenText runs even on
                // phases that apply nothing. It must not have side effects that depend on being
                // applied.
                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_4257810521 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj503, __projection_M_WhenText_4257810521);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_4033352014(global::System.Int32 phase)
            {
                if (!TryGet_Reports_ReportTitle(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_4033352014 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj554, __projection_M_WhenText_4033352014);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_1246081699(global::System.Int32 phase)
            {
                if (!TryGet_Reports_ReportMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_1246081699 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj557, __projection_M_WhenText_1246081699);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_3812191991(global::System.Int32 phase)
            {
                if (!TryGet_Reports_ReportPlanNote(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_3812191991 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj578, __projection_M_WhenText_3812191991);
                }
            }

            /// <summary>
            /// Each period button has its own method with a fixed period name, compared by Chosen
            /// against the current Expenses period. Every one of these methods reads
            /// Expenses_Period on its own, so a change of period has to reach all five to move the
            /// highlight. The literal must match a name Chosen accepts for SalePeriod. A typo
            /// leaves that button never highlighted, with no error.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_Chosen_3068593998(global::System.Int32 phase)
            {
                global::System.String __f0 = "Today";

                if (!TryGet_Expenses_Period(out global::Ixvinix.Application.Sales.SalePeriod __f1))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Style? __projection_M_Chosen_3068593998 = global::Ixvinix.Windows.Format.Chosen(__f1, __f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    // The third argument passed here and to the other Style and Text setters is
                    // null. Style is nullable, so whatever Chosen returns, including null, is set
                    // on the element as it stands.
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Style(obj628, __projection_M_Chosen_3068593998, null);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_Chosen_3053984283(global::System.Int32 phase)
            {
                global::System.String __f0 = "ThisWeek";

                if (!TryGet_Expenses_Period(out global::Ixvinix.Application.Sales.SalePeriod __f1))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Style? __projection_M_Chosen_3053984283 = global::Ixvinix.Windows.Format.Chosen(__f1, __f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Style(obj629, __projection_M_Chosen_3053984283, null);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_Chosen_4011576827(global::System.Int32 phase)
            {
                global::System.String __f0 = "ThisMonth";

                if (!TryGet_Expenses_Period(out global::Ixvinix.Application.Sales.SalePeriod __f1))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Style? __projection_M_Chosen_4011576827 = global::Ixvinix.Windows.Format.Chosen(__f1, __f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Style(obj630, __projection_M_Chosen_4011576827, null);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_Chosen_3815125191(global::System.Int32 phase)
            {
                global::System.String __f0 = "LastMonth";

                if (!TryGet_Expenses_Period(out global::Ixvinix.Application.Sales.SalePeriod __f1))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Style? __projection_M_Chosen_3815125191 = global::Ixvinix.Windows.Format.Chosen(__f1, __f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Style(obj631, __projection_M_Chosen_3815125191, null);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_Chosen_1437341976(global::System.Int32 phase)
            {
                global::System.String __f0 = "All";

                if (!TryGet_Expenses_Period(out global::Ixvinix.Application.Sales.SalePeriod __f1))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Style? __projection_M_Chosen_1437341976 = global::Ixvinix.Windows.Format.Chosen(__f1, __f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_FrameworkElement_Style(obj632, __projection_M_Chosen_1437341976, null);
                }
            }

            /// <summary>
            /// Permission-gated buttons pass a fixed permission string plus the current session to
            /// Allowed. If the session cannot be read, the method returns and the button keeps its
            /// last visibility, so an earlier Visible state can outlive a session change until the
            /// getter succeeds. The string must match the permission name exactly as Allowed
            /// compares it.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_Allowed_3267068221(global::System.Int32 phase)
            {
                global::System.String __f0 = "CREATE_EXPENSES";

                // The session type is nullable. A successful read can still hand Allowed a null
                // session, and the visibility then depends entirely on how Allowed treats null.
                if (!TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState? __f1))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_Allowed_3267068221 = global::Ixvinix.Windows.Format.Allowed(__f1, __f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj633, __projection_M_Allowed_3267068221);
                }
            }

            /// <summary>
            /// The total is a decimal passed to Money, which returns a nullable string. A null
            /// result is written to TextBlock.Text as it is.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_Money_907935377(global::System.Int32 phase)
            {
                if (!TryGet_Returns_LinesTotal(out global::System.Decimal __f0))
                {
                    return;
                }

                global::System.String? __projection_M_Money_907935377 = global::Ixvinix.Windows.Format.Money(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj653, __projection_M_Money_907935377, null);
                }
            }

            /// <summary>
            /// WhenFalse on HasLines shows this element only on the no-lines side. It reads a flag
            /// rather than a count, so the flag and the line list must be kept in step where
            /// HasLines is defined.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_1698461849(global::System.Int32 phase)
            {
                if (!TryGet_Returns_HasLines(out global::System.Boolean __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenFalse_1698461849 = global::Ixvinix.Windows.Format.WhenFalse(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj657, __projection_M_WhenFalse_1698461849);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_2367969437(global::System.Int32 phase)
            {
                if (!TryGet_Returns_StatusMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_2367969437 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj688, __projection_M_WhenText_2367969437);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_Allowed_2381521570(global::System.Int32 phase)
            {
                global::System.String __f0 = "CREATE_SALERETURNS";

                if (!TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState? __f1))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_Allowed_2381521570 = global::Ixvinix.Windows.Format.Allowed(__f1, __f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj698, __projection_M_Allowed_2381521570);
                }
            }

            /// <summary>
            /// Printer hint and printer status below are separate strings, each controlling its own
            /// element.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenText_2537356035(global::System.Int32 phase)
            {
                if (!TryGet_Settings_PrinterHint(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_2537356035 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj708, __projection_M_WhenText_2537356035);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_769304486(global::System.Int32 phase)
            {
                if (!TryGet_Settings_PrinterStatus(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_769304486 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj710, __projection_M_WhenText_769304486);
                }
            }

            /// <summary>
            /// An InfoBar is opened through IsOpen, a boolean, so HasText is used here instead of
            /// WhenText, which yields a Visibility. Both must judge text the same way, or an
            /// InfoBar and a message row for the same text could disagree.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_HasText_1158967424(global::System.Int32 phase)
            {
                if (!TryGet_Account_ServerMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::System.Boolean __projection_M_HasText_1158967424 = global::Ixvinix.Windows.Format.HasText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_InfoBar_IsOpen(obj718, __projection_M_HasText_1158967424);
                }
            }

            /// <summary>
            /// One status message drives two elements, obj719 and obj827, so they always share a
            /// visibility.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenText_2010889341(global::System.Int32 phase)
            {
                if (!TryGet_Account_StatusMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_2010889341 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj719, __projection_M_WhenText_2010889341);
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj827, __projection_M_WhenText_2010889341);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_1146904583(global::System.Int32 phase)
            {
                if (!TryGet_Devices_Message(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_1146904583 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj754, __projection_M_WhenText_1146904583);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_2436893212(global::System.Int32 phase)
            {
                if (!TryGet_Plans_StatusMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_2436893212 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj759, __projection_M_WhenText_2436893212);
                }
            }

            /// <summary>
            /// BrandingAllowed is shown through WhenFalse, so this element appears only when
            /// branding is not allowed.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_1436183947(global::System.Int32 phase)
            {
                if (!TryGet_Shops_BrandingAllowed(out global::System.Boolean __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenFalse_1436183947 = global::Ixvinix.Windows.Format.WhenFalse(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj810, __projection_M_WhenFalse_1436183947);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_4135587180(global::System.Int32 phase)
            {
                if (!TryGet_Shops_FormError(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_4135587180 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj811, __projection_M_WhenText_4135587180);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_99775799(global::System.Int32 phase)
            {
                if (!TryGet_Shops_StatusMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_99775799 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj814, __projection_M_WhenText_99775799);
                }
            }

            /// <summary>
            /// The hint element is visible only when the user may not edit the company, which is
            /// the WhenFalse side of CanEditCompany.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_3783878233(global::System.Int32 phase)
            {
                if (!TryGet_Account_CanEditCompany(out global::System.Boolean __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenFalse_3783878233 = global::Ixvinix.Windows.Format.WhenFalse(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj828, __projection_M_WhenFalse_3783878233);
                }
            }

            /// <summary>
            /// This reads the same CanEditCompany value as the method above, but feeds it through
            /// Not into IsReadOnly on six text boxes. The read-only state and the hint shown by
            /// WhenFalse therefore come from one value. A change to the company fields must keep
            /// both methods in step, or the fields could unlock while the hint still shows.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_Not_3783878233(global::System.Int32 phase)
            {
                if (!TryGet_Account_CanEditCompany(out global::System.Boolean __f0))
                {
                    return;
                }

                global::System.Boolean __projection_M_Not_3783878233 = global::Ixvinix.Windows.Format.Not(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    // All six text boxes get the same negated value in one pass. Adding a company
                    // field means adding its setter here, or that field stays editable for users
                    // who may not edit the company.
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_IsReadOnly(obj829, __projection_M_Not_3783878233);
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_IsReadOnly(obj830, __projection_M_Not_3783878233);
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_IsReadOnly(obj831, __projection_M_Not_3783878233);
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_IsReadOnly(obj832, __projection_M_Not_3783878233);
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_IsReadOnly(obj833, __projection_M_Not_3783878233);
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBox_IsReadOnly(obj834, __projection_M_Not_3783878233);
                }
            }

            /// <summary>
            /// Same pattern for the backup InfoBar, which opens only when HasText accepts the
            /// backup status message.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_HasText_2381353014(global::System.Int32 phase)
            {
                if (!TryGet_Backup_StatusMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::System.Boolean __projection_M_HasText_2381353014 = global::Ixvinix.Windows.Format.HasText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_InfoBar_IsOpen(obj837, __projection_M_HasText_2381353014);
                }
            }

            /// <summary>
            /// The sync area follows the number of shops being synced through WhenAny, so it reacts
            /// to Count rather than to items. It updates only when a Count change is notified along
            /// the SyncShops path.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenAny_3715037657(global::System.Int32 phase)
            {
                if (!TryGet_Shell_SyncShops_Count(out global::System.Int32 __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenAny_3715037657 = global::Ixvinix.Windows.Format.WhenAny(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj838, __projection_M_WhenAny_3715037657);
                }
            }

            /// <summary>
            /// One UPDATE_SYNCMETADATA check drives two elements, so both show or hide together.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_Allowed_1184627657(global::System.Int32 phase)
            {
                global::System.String __f0 = "UPDATE_SYNCMETADATA";

                if (!TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState? __f1))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_Allowed_1184627657 = global::Ixvinix.Windows.Format.Allowed(__f1, __f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj841, __projection_M_Allowed_1184627657);
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj842, __projection_M_Allowed_1184627657);
                }
            }

            /// <summary>
            /// The empty-history hint follows the Count of Backup history, passed to WhenEmpty. If
            /// the collection is replaced rather than changed in place, the new Count is picked up
            /// only once the getter resolves the new path.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenEmpty_2912979887(global::System.Int32 phase)
            {
                if (!TryGet_Backup_History_Count(out global::System.Int32 __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenEmpty_2912979887 = global::Ixvinix.Windows.Format.WhenEmpty(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj843, __projection_M_WhenEmpty_2912979887);
                }
            }

            /// <summary>
            /// SyncPercent is a nullable int. WhenSet decides whether the progress area shows, and
            /// the next method turns the same value into the bar's Value through Progress. Both
            /// methods read it separately, so the container and the bar update on their own
            /// notifications.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenSet_2518166093(global::System.Int32 phase)
            {
                if (!TryGet_Shell_SyncPercent(out global::System.Int32? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenSet_2518166093 = global::Ixvinix.Windows.Format.WhenSet(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj869, __projection_M_WhenSet_2518166093);
                }
            }

            /// <summary>
            /// RangeBase.Value takes a double, so Progress turns the nullable percent into one.
            /// What a null percent becomes is up to Progress. The bar's Minimum and Maximum must
            /// fit the range Progress produces, for example 0 to 100 if it passes the percent
            /// through.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_Progress_2518166093(global::System.Int32 phase)
            {
                if (!TryGet_Shell_SyncPercent(out global::System.Int32? __f0))
                {
                    return;
                }

                global::System.Double __projection_M_Progress_2518166093 = global::Ixvinix.Windows.Format.Progress(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_Primitives_RangeBase_Value(obj877, __projection_M_Progress_2518166093);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_4054554082(global::System.Int32 phase)
            {
                if (!TryGet_Trash_StatusMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_4054554082 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj891, __projection_M_WhenText_4054554082);
                }
            }

            /// <summary>
            /// WhenEmpty on the wallet moves Count shows this element only when the list is empty,
            /// going by WhenEmpty's own test on the count.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenEmpty_1147602487(global::System.Int32 phase)
            {
                if (!TryGet_Wakala_WalletMoves_Count(out global::System.Int32 __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenEmpty_1147602487 = global::Ixvinix.Windows.Format.WhenEmpty(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj906, __projection_M_WhenEmpty_1147602487);
                }
            }

            /// <summary>
            /// One Wakala error message drives two elements together, so both show or hide on the
            /// same text.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenText_3465884189(global::System.Int32 phase)
            {
                if (!TryGet_Wakala_ErrorMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_3465884189 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj927, __projection_M_WhenText_3465884189);
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj933, __projection_M_WhenText_3465884189);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_2573157285(global::System.Int32 phase)
            {
                if (!TryGet_Wakala_StatusMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_2573157285 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj932, __projection_M_WhenText_2573157285);
                }
            }

            /// <summary>
            /// HasNoShift goes through WhenFalse, so these three elements show only while a shift
            /// exists. All three share one computed value.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_1944810369(global::System.Int32 phase)
            {
                if (!TryGet_Wakala_HasNoShift(out global::System.Boolean __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenFalse_1944810369 = global::Ixvinix.Windows.Format.WhenFalse(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj935, __projection_M_WhenFalse_1944810369);
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj969, __projection_M_WhenFalse_1944810369);
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj970, __projection_M_WhenFalse_1944810369);
                }
            }

            /// <summary>
            /// Same empty-list rule for Wakala movements. This is a separate count from the wallet
            /// moves above.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenEmpty_3330811120(global::System.Int32 phase)
            {
                if (!TryGet_Wakala_Movements_Count(out global::System.Int32 __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenEmpty_3330811120 = global::Ixvinix.Windows.Format.WhenEmpty(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj941, __projection_M_WhenEmpty_3330811120);
                }
            }

            /// <summary>
            /// HasAttached goes through WhenFalse, so this element appears only while nothing is
            /// attached.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_2759177077(global::System.Int32 phase)
            {
                if (!TryGet_Notifications_HasAttached(out global::System.Boolean __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenFalse_2759177077 = global::Ixvinix.Windows.Format.WhenFalse(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj995, __projection_M_WhenFalse_2759177077);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_2394265880(global::System.Int32 phase)
            {
                if (!TryGet_Notifications_MessageError(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_2394265880 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj997, __projection_M_WhenText_2394265880);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_2948284804(global::System.Int32 phase)
            {
                if (!TryGet_Notifications_StatusMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_2948284804 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1016, __projection_M_WhenText_2948284804);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_3522505890(global::System.Int32 phase)
            {
                if (!TryGet_Loyalty_StatusMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_3522505890 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1020, __projection_M_WhenText_3522505890);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_1100463823(global::System.Int32 phase)
            {
                if (!TryGet_Loyalty_FormError(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_1100463823 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1034, __projection_M_WhenText_1100463823);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_Allowed_2767910187(global::System.Int32 phase)
            {
                global::System.String __f0 = "CREATE_LOYALTYTRANSACTIONS";

                if (!TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState? __f1))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_Allowed_2767910187 = global::Ixvinix.Windows.Format.Allowed(__f1, __f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1035, __projection_M_Allowed_2767910187);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_3977221888(global::System.Int32 phase)
            {
                if (!TryGet_ShiftHistory_StatusMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_3977221888 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1042, __projection_M_WhenText_3977221888);
                }
            }

            /// <summary>
            /// The variance row shows only when WhenText accepts the variance text. An empty
            /// variance hides the whole row rather than showing a blank.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenText_3985858533(global::System.Int32 phase)
            {
                if (!TryGet_ShiftHistory_VarianceText(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_3985858533 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1053, __projection_M_WhenText_3985858533);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_2854858636(global::System.Int32 phase)
            {
                if (!TryGet_ExpenseCategories_StatusMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_2854858636 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1067, __projection_M_WhenText_2854858636);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_2051020823(global::System.Int32 phase)
            {
                if (!TryGet_ExpenseCategories_FormError(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_2051020823 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1072, __projection_M_WhenText_2051020823);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_Allowed_999248124(global::System.Int32 phase)
            {
                global::System.String __f0 = "CREATE_EXPENSECATEGORIES";

                if (!TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState? __f1))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_Allowed_999248124 = global::Ixvinix.Windows.Format.Allowed(__f1, __f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1075, __projection_M_Allowed_999248124);
                }
            }

            /// <summary>
            /// Delete and create for expense categories are checked separately, so a user may see
            /// one button without the other.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_Allowed_117261545(global::System.Int32 phase)
            {
                global::System.String __f0 = "DELETE_EXPENSECATEGORIES";

                if (!TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState? __f1))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_Allowed_117261545 = global::Ixvinix.Windows.Format.Allowed(__f1, __f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1076, __projection_M_Allowed_117261545);
                }
            }

            /// <summary>
            /// With WhenFalse, this element shows only while the transfer has no lines.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_2837718156(global::System.Int32 phase)
            {
                if (!TryGet_Transfers_HasLines(out global::System.Boolean __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenFalse_2837718156 = global::Ixvinix.Windows.Format.WhenFalse(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1095, __projection_M_WhenFalse_2837718156);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_2846418168(global::System.Int32 phase)
            {
                if (!TryGet_Transfers_StatusMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_2846418168 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1110, __projection_M_WhenText_2846418168);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_Allowed_2741985902(global::System.Int32 phase)
            {
                global::System.String __f0 = "CREATE_STOCKTRANSFERS";

                if (!TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState? __f1))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_Allowed_2741985902 = global::Ixvinix.Windows.Format.Allowed(__f1, __f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1120, __projection_M_Allowed_2741985902);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_2267570906(global::System.Int32 phase)
            {
                if (!TryGet_Debts_StatusMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_2267570906 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1121, __projection_M_WhenText_2267570906);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_3542893137(global::System.Int32 phase)
            {
                if (!TryGet_Debts_PaymentError(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_3542893137 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1141, __projection_M_WhenText_3542893137);
                }
            }

            /// <summary>
            /// This method and the next read the same permission and the same shift flag into two
            /// separate elements, one through AllowedWhen and one through AllowedUnless. If either
            /// getter fails, the method returns early and leaves its element as it was. The two
            /// elements can then disagree until both values resolve, so edit the pair together.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_AllowedWhen_1170931533(global::System.Int32 phase)
            {
                global::System.String __f0 = "CREATE_SALEPAYMENTS";

                if (!TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState? __f1))
                {
                    return;
                }

                // The session is read before the shift flag. A session that cannot be resolved
                // returns before the shift flag is read at all. Swapping the order changes nothing
                // visible, because both reads must succeed before anything is set.
                if (!TryGet_Shift_IsOpen(out global::System.Boolean __f2))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_AllowedWhen_1170931533 = global::Ixvinix.Windows.Format.AllowedWhen(__f1, __f0, __f2);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1145, __projection_M_AllowedWhen_1170931533);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_AllowedUnless_1170931533(global::System.Int32 phase)
            {
                global::System.String __f0 = "CREATE_SALEPAYMENTS";

                if (!TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState? __f1))
                {
                    return;
                }

                if (!TryGet_Shift_IsOpen(out global::System.Boolean __f2))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_AllowedUnless_1170931533 = global::Ixvinix.Windows.Format.AllowedUnless(__f1, __f0, __f2);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1146, __projection_M_AllowedUnless_1170931533);
                }
            }

            /// <summary>
            /// With WhenFalse, this element shows only while the quotation has no lines.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_3647265753(global::System.Int32 phase)
            {
                if (!TryGet_Quotations_HasLines(out global::System.Boolean __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenFalse_3647265753 = global::Ixvinix.Windows.Format.WhenFalse(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1173, __projection_M_WhenFalse_3647265753);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_484110485(global::System.Int32 phase)
            {
                if (!TryGet_Quotations_StatusMessage(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_484110485 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1190, __projection_M_WhenText_484110485);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_Allowed_1700507603(global::System.Int32 phase)
            {
                global::System.String __f0 = "CREATE_QUOTATIONS";

                if (!TryGet_Access_Session(out global::Ixvinix.Application.Auth.SessionState? __f1))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_Allowed_1700507603 = global::Ixvinix.Windows.Format.Allowed(__f1, __f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1208, __projection_M_Allowed_1700507603);
                }
            }

            private void Invoke_Ixvinix_Windows_Format_M_WhenText_2273848833(global::System.Int32 phase)
            {
                if (!TryGet_PurchaseReturns_PurchaseHint(out global::System.String? __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenText_2273848833 = global::Ixvinix.Windows.Format.WhenText(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1214, __projection_M_WhenText_2273848833);
                }
            }

            /// <summary>
            /// The purchase-return total is formatted by the same Money call as the sale-return
            /// total, so both screens show amounts the same way.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_Money_364759506(global::System.Int32 phase)
            {
                if (!TryGet_PurchaseReturns_LinesTotal(out global::System.Decimal __f0))
                {
                    return;
                }

                global::System.String? __projection_M_Money_364759506 = global::Ixvinix.Windows.Format.Money(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_Controls_TextBlock_Text(obj1224, __projection_M_Money_364759506, null);
                }
            }

            /// <summary>
            /// With WhenFalse, this element shows only while the purchase return has no lines.
            /// </summary>
            private void Invoke_Ixvinix_Windows_Format_M_WhenFalse_2200357226(global::System.Int32 phase)
            {
                if (!TryGet_PurchaseReturns_HasLines(out global::System.Boolean __f0))
                {
                    return;
                }

                global::Microsoft.UI.Xaml.Visibility __projection_M_WhenFalse_2200357226 = global::Ixvinix.Windows.Format.WhenFalse(__f0);
                if ((phase & NotifyPhaseMask) != 0)
                {
                    global::Ixvinix.Windows.MainWindow.XamlBindingSetters.Set_Microsoft_UI_Xaml_UIElement_Visibility(obj1228, __projection_M_WhenFalse_2200357226);
                }
            }

        }
    }

}
