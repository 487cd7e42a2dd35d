#pragma warning disable 1591

namespace Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal partial class XamlTypeInfoProvider
    {
        private global::Microsoft.UI.Xaml.Markup.IXamlMember CreateXamlMember(string longMemberName) 
        {
            global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember xamlMember = null;

            switch (longMemberName)
            {
                case "Microsoft.UI.Xaml.Controls.XamlControlsResources.UseCompactResources":
                    global::Microsoft.UI.Xaml.Markup.IXamlType xamlType_Microsoft_UI_Xaml_Controls_XamlControlsResources =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.XamlControlsResources");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "UseCompactResources", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_0_XamlControlsResources_UseCompactResources);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_0_XamlControlsResources_UseCompactResources);
                    break;
                case "Windows.UI.Color.A":
                    global::Microsoft.UI.Xaml.Markup.IXamlType xamlType_Windows_UI_Color =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "A", "Byte");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_1_Color_A);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_1_Color_A);
                    break;
                case "Windows.UI.Color.R":
                    xamlType_Windows_UI_Color =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "R", "Byte");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_2_Color_R);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_2_Color_R);
                    break;
                case "Windows.UI.Color.G":
                    xamlType_Windows_UI_Color =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "G", "Byte");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_3_Color_G);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_3_Color_G);
                    break;
                case "Windows.UI.Color.B":
                    xamlType_Windows_UI_Color =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Windows.UI.Color");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "B", "Byte");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_4_Color_B);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_4_Color_B);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.IsBackButtonVisible":
                    global::Microsoft.UI.Xaml.Markup.IXamlType xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsBackButtonVisible", "Microsoft.UI.Xaml.Controls.NavigationViewBackButtonVisible");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_5_NavigationView_IsBackButtonVisible);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_5_NavigationView_IsBackButtonVisible);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.IsSettingsVisible":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsSettingsVisible", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_6_NavigationView_IsSettingsVisible);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_6_NavigationView_IsSettingsVisible);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.PaneDisplayMode":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "PaneDisplayMode", "Microsoft.UI.Xaml.Controls.NavigationViewPaneDisplayMode");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_7_NavigationView_PaneDisplayMode);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_7_NavigationView_PaneDisplayMode);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.IsPaneOpen":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsPaneOpen", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_8_NavigationView_IsPaneOpen);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_8_NavigationView_IsPaneOpen);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.MenuItems":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "MenuItems", "System.Collections.Generic.IList`1<Object>");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_9_NavigationView_MenuItems);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.AlwaysShowHeader":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "AlwaysShowHeader", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_10_NavigationView_AlwaysShowHeader);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_10_NavigationView_AlwaysShowHeader);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.AutoSuggestBox":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "AutoSuggestBox", "Microsoft.UI.Xaml.Controls.AutoSuggestBox");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_11_NavigationView_AutoSuggestBox);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_11_NavigationView_AutoSuggestBox);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.CompactModeThresholdWidth":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "CompactModeThresholdWidth", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_12_NavigationView_CompactModeThresholdWidth);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_12_NavigationView_CompactModeThresholdWidth);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.CompactPaneLength":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "CompactPaneLength", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_13_NavigationView_CompactPaneLength);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_13_NavigationView_CompactPaneLength);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.ContentOverlay":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ContentOverlay", "Microsoft.UI.Xaml.UIElement");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_14_NavigationView_ContentOverlay);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_14_NavigationView_ContentOverlay);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.DisplayMode":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "DisplayMode", "Microsoft.UI.Xaml.Controls.NavigationViewDisplayMode");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_15_NavigationView_DisplayMode);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.ExpandedModeThresholdWidth":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ExpandedModeThresholdWidth", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_16_NavigationView_ExpandedModeThresholdWidth);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_16_NavigationView_ExpandedModeThresholdWidth);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.FooterMenuItems":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "FooterMenuItems", "System.Collections.Generic.IList`1<Object>");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_17_NavigationView_FooterMenuItems);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.FooterMenuItemsSource":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "FooterMenuItemsSource", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_18_NavigationView_FooterMenuItemsSource);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_18_NavigationView_FooterMenuItemsSource);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.Header":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Header", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_19_NavigationView_Header);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_19_NavigationView_Header);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.HeaderTemplate":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "HeaderTemplate", "Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_20_NavigationView_HeaderTemplate);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_20_NavigationView_HeaderTemplate);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.IsBackEnabled":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsBackEnabled", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_21_NavigationView_IsBackEnabled);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_21_NavigationView_IsBackEnabled);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.IsPaneToggleButtonVisible":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsPaneToggleButtonVisible", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_22_NavigationView_IsPaneToggleButtonVisible);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_22_NavigationView_IsPaneToggleButtonVisible);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.IsPaneVisible":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsPaneVisible", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_23_NavigationView_IsPaneVisible);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_23_NavigationView_IsPaneVisible);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.IsTitleBarAutoPaddingEnabled":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsTitleBarAutoPaddingEnabled", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_24_NavigationView_IsTitleBarAutoPaddingEnabled);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_24_NavigationView_IsTitleBarAutoPaddingEnabled);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.MenuItemContainerStyle":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "MenuItemContainerStyle", "Microsoft.UI.Xaml.Style");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_25_NavigationView_MenuItemContainerStyle);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_25_NavigationView_MenuItemContainerStyle);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.MenuItemContainerStyleSelector":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "MenuItemContainerStyleSelector", "Microsoft.UI.Xaml.Controls.StyleSelector");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_26_NavigationView_MenuItemContainerStyleSelector);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_26_NavigationView_MenuItemContainerStyleSelector);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.MenuItemTemplate":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "MenuItemTemplate", "Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_27_NavigationView_MenuItemTemplate);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_27_NavigationView_MenuItemTemplate);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.MenuItemTemplateSelector":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "MenuItemTemplateSelector", "Microsoft.UI.Xaml.Controls.DataTemplateSelector");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_28_NavigationView_MenuItemTemplateSelector);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_28_NavigationView_MenuItemTemplateSelector);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.MenuItemsSource":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "MenuItemsSource", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_29_NavigationView_MenuItemsSource);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_29_NavigationView_MenuItemsSource);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.OpenPaneLength":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "OpenPaneLength", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_30_NavigationView_OpenPaneLength);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_30_NavigationView_OpenPaneLength);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.OverflowLabelMode":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "OverflowLabelMode", "Microsoft.UI.Xaml.Controls.NavigationViewOverflowLabelMode");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_31_NavigationView_OverflowLabelMode);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_31_NavigationView_OverflowLabelMode);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.PaneCustomContent":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "PaneCustomContent", "Microsoft.UI.Xaml.UIElement");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_32_NavigationView_PaneCustomContent);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_32_NavigationView_PaneCustomContent);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.PaneFooter":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "PaneFooter", "Microsoft.UI.Xaml.UIElement");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_33_NavigationView_PaneFooter);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_33_NavigationView_PaneFooter);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.PaneHeader":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "PaneHeader", "Microsoft.UI.Xaml.UIElement");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_34_NavigationView_PaneHeader);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_34_NavigationView_PaneHeader);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.PaneTitle":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "PaneTitle", "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_35_NavigationView_PaneTitle);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_35_NavigationView_PaneTitle);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.PaneToggleButtonStyle":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "PaneToggleButtonStyle", "Microsoft.UI.Xaml.Style");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_36_NavigationView_PaneToggleButtonStyle);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_36_NavigationView_PaneToggleButtonStyle);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.SelectedItem":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "SelectedItem", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_37_NavigationView_SelectedItem);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_37_NavigationView_SelectedItem);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.SelectionFollowsFocus":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "SelectionFollowsFocus", "Microsoft.UI.Xaml.Controls.NavigationViewSelectionFollowsFocus");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_38_NavigationView_SelectionFollowsFocus);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_38_NavigationView_SelectionFollowsFocus);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.SettingsItem":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "SettingsItem", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_39_NavigationView_SettingsItem);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.ShoulderNavigationEnabled":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ShoulderNavigationEnabled", "Microsoft.UI.Xaml.Controls.NavigationViewShoulderNavigationEnabled");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_40_NavigationView_ShoulderNavigationEnabled);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_40_NavigationView_ShoulderNavigationEnabled);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationView.TemplateSettings":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationView");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.NavigationViewTemplateSettings");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_41_NavigationView_TemplateSettings);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.Content":
                    global::Microsoft.UI.Xaml.Markup.IXamlType xamlType_Microsoft_UI_Xaml_Controls_InfoBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Content", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_42_InfoBar_Content);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_42_InfoBar_Content);
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.IsOpen":
                    xamlType_Microsoft_UI_Xaml_Controls_InfoBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsOpen", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_43_InfoBar_IsOpen);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_43_InfoBar_IsOpen);
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.IsClosable":
                    xamlType_Microsoft_UI_Xaml_Controls_InfoBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsClosable", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_44_InfoBar_IsClosable);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_44_InfoBar_IsClosable);
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.Severity":
                    xamlType_Microsoft_UI_Xaml_Controls_InfoBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Severity", "Microsoft.UI.Xaml.Controls.InfoBarSeverity");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_45_InfoBar_Severity);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_45_InfoBar_Severity);
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.Title":
                    xamlType_Microsoft_UI_Xaml_Controls_InfoBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Title", "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_46_InfoBar_Title);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_46_InfoBar_Title);
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.Message":
                    xamlType_Microsoft_UI_Xaml_Controls_InfoBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Message", "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_47_InfoBar_Message);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_47_InfoBar_Message);
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.ActionButton":
                    xamlType_Microsoft_UI_Xaml_Controls_InfoBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ActionButton", "Microsoft.UI.Xaml.Controls.Primitives.ButtonBase");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_48_InfoBar_ActionButton);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_48_InfoBar_ActionButton);
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.CloseButtonCommand":
                    xamlType_Microsoft_UI_Xaml_Controls_InfoBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "CloseButtonCommand", "System.Windows.Input.ICommand");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_49_InfoBar_CloseButtonCommand);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_49_InfoBar_CloseButtonCommand);
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.CloseButtonCommandParameter":
                    xamlType_Microsoft_UI_Xaml_Controls_InfoBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "CloseButtonCommandParameter", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_50_InfoBar_CloseButtonCommandParameter);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_50_InfoBar_CloseButtonCommandParameter);
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.CloseButtonStyle":
                    xamlType_Microsoft_UI_Xaml_Controls_InfoBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "CloseButtonStyle", "Microsoft.UI.Xaml.Style");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_51_InfoBar_CloseButtonStyle);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_51_InfoBar_CloseButtonStyle);
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.ContentTemplate":
                    xamlType_Microsoft_UI_Xaml_Controls_InfoBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ContentTemplate", "Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_52_InfoBar_ContentTemplate);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_52_InfoBar_ContentTemplate);
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.IconSource":
                    xamlType_Microsoft_UI_Xaml_Controls_InfoBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IconSource", "Microsoft.UI.Xaml.Controls.IconSource");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_53_InfoBar_IconSource);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_53_InfoBar_IconSource);
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.IsIconVisible":
                    xamlType_Microsoft_UI_Xaml_Controls_InfoBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsIconVisible", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_54_InfoBar_IsIconVisible);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_54_InfoBar_IsIconVisible);
                    break;
                case "Microsoft.UI.Xaml.Controls.InfoBar.TemplateSettings":
                    xamlType_Microsoft_UI_Xaml_Controls_InfoBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.InfoBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.InfoBarTemplateSettings");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_55_InfoBar_TemplateSettings);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressBar.IsIndeterminate":
                    global::Microsoft.UI.Xaml.Markup.IXamlType xamlType_Microsoft_UI_Xaml_Controls_ProgressBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsIndeterminate", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_56_ProgressBar_IsIndeterminate);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_56_ProgressBar_IsIndeterminate);
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowError":
                    xamlType_Microsoft_UI_Xaml_Controls_ProgressBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ShowError", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_57_ProgressBar_ShowError);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_57_ProgressBar_ShowError);
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressBar.ShowPaused":
                    xamlType_Microsoft_UI_Xaml_Controls_ProgressBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ShowPaused", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_58_ProgressBar_ShowPaused);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_58_ProgressBar_ShowPaused);
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressBar.TemplateSettings":
                    xamlType_Microsoft_UI_Xaml_Controls_ProgressBar =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressBar");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.ProgressBarTemplateSettings");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_59_ProgressBar_TemplateSettings);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.Icon":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Icon", "Microsoft.UI.Xaml.Controls.IconElement");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_60_NavigationViewItem_Icon);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_60_NavigationViewItem_Icon);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItemBase.IsSelected":
                    global::Microsoft.UI.Xaml.Markup.IXamlType xamlType_Microsoft_UI_Xaml_Controls_NavigationViewItemBase =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItemBase");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsSelected", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_61_NavigationViewItemBase_IsSelected);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_61_NavigationViewItemBase_IsSelected);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.SelectsOnInvoked":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "SelectsOnInvoked", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_62_NavigationViewItem_SelectsOnInvoked);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_62_NavigationViewItem_SelectsOnInvoked);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.MenuItems":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "MenuItems", "System.Collections.Generic.IList`1<Object>");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_63_NavigationViewItem_MenuItems);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.CompactPaneLength":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "CompactPaneLength", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_64_NavigationViewItem_CompactPaneLength);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.HasUnrealizedChildren":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "HasUnrealizedChildren", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_65_NavigationViewItem_HasUnrealizedChildren);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_65_NavigationViewItem_HasUnrealizedChildren);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.InfoBadge":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "InfoBadge", "Microsoft.UI.Xaml.Controls.InfoBadge");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_66_NavigationViewItem_InfoBadge);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_66_NavigationViewItem_InfoBadge);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.IsChildSelected":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsChildSelected", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_67_NavigationViewItem_IsChildSelected);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_67_NavigationViewItem_IsChildSelected);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.IsExpanded":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsExpanded", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_68_NavigationViewItem_IsExpanded);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_68_NavigationViewItem_IsExpanded);
                    break;
                case "Microsoft.UI.Xaml.Controls.NavigationViewItem.MenuItemsSource":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NavigationViewItem");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "MenuItemsSource", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_69_NavigationViewItem_MenuItemsSource);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_69_NavigationViewItem_MenuItemsSource);
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemTemplate":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ItemTemplate", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_70_ItemsRepeater_ItemTemplate);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_70_ItemsRepeater_ItemTemplate);
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemsSource":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ItemsSource", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_71_ItemsRepeater_ItemsSource);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_71_ItemsRepeater_ItemsSource);
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.Layout":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Layout", "Microsoft.UI.Xaml.Controls.Layout");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_72_ItemsRepeater_Layout);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_72_ItemsRepeater_Layout);
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.Background":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Background", "Microsoft.UI.Xaml.Media.Brush");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_73_ItemsRepeater_Background);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_73_ItemsRepeater_Background);
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.HorizontalCacheLength":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "HorizontalCacheLength", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_74_ItemsRepeater_HorizontalCacheLength);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_74_ItemsRepeater_HorizontalCacheLength);
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemTransitionProvider":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ItemTransitionProvider", "Microsoft.UI.Xaml.Controls.ItemCollectionTransitionProvider");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_75_ItemsRepeater_ItemTransitionProvider);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_75_ItemsRepeater_ItemTransitionProvider);
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.ItemsSourceView":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ItemsSourceView", "Microsoft.UI.Xaml.Controls.ItemsSourceView");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_76_ItemsRepeater_ItemsSourceView);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.ItemsRepeater.VerticalCacheLength":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ItemsRepeater");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "VerticalCacheLength", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_77_ItemsRepeater_VerticalCacheLength);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_77_ItemsRepeater_VerticalCacheLength);
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.MinItemWidth":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "MinItemWidth", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_78_UniformGridLayout_MinItemWidth);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_78_UniformGridLayout_MinItemWidth);
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.MinItemHeight":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "MinItemHeight", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_79_UniformGridLayout_MinItemHeight);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_79_UniformGridLayout_MinItemHeight);
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.MinColumnSpacing":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "MinColumnSpacing", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_80_UniformGridLayout_MinColumnSpacing);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_80_UniformGridLayout_MinColumnSpacing);
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.MinRowSpacing":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "MinRowSpacing", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_81_UniformGridLayout_MinRowSpacing);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_81_UniformGridLayout_MinRowSpacing);
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.ItemsStretch":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ItemsStretch", "Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsStretch");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_82_UniformGridLayout_ItemsStretch);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_82_UniformGridLayout_ItemsStretch);
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.ItemsJustification":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ItemsJustification", "Microsoft.UI.Xaml.Controls.UniformGridLayoutItemsJustification");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_83_UniformGridLayout_ItemsJustification);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_83_UniformGridLayout_ItemsJustification);
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.MaximumRowsOrColumns":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "MaximumRowsOrColumns", "Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_84_UniformGridLayout_MaximumRowsOrColumns);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_84_UniformGridLayout_MaximumRowsOrColumns);
                    break;
                case "Microsoft.UI.Xaml.Controls.UniformGridLayout.Orientation":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.UniformGridLayout");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Orientation", "Microsoft.UI.Xaml.Controls.Orientation");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_85_UniformGridLayout_Orientation);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_85_UniformGridLayout_Orientation);
                    break;
                case "Microsoft.UI.Xaml.Controls.Layout.IndexBasedLayoutOrientation":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Layout");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IndexBasedLayoutOrientation", "Microsoft.UI.Xaml.Controls.IndexBasedLayoutOrientation");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_86_Layout_IndexBasedLayoutOrientation);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.PersonPicture.DisplayName":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.PersonPicture");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "DisplayName", "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_87_PersonPicture_DisplayName);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_87_PersonPicture_DisplayName);
                    break;
                case "Microsoft.UI.Xaml.Controls.PersonPicture.BadgeGlyph":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.PersonPicture");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "BadgeGlyph", "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_88_PersonPicture_BadgeGlyph);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_88_PersonPicture_BadgeGlyph);
                    break;
                case "Microsoft.UI.Xaml.Controls.PersonPicture.BadgeImageSource":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.PersonPicture");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "BadgeImageSource", "Microsoft.UI.Xaml.Media.ImageSource");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_89_PersonPicture_BadgeImageSource);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_89_PersonPicture_BadgeImageSource);
                    break;
                case "Microsoft.UI.Xaml.Controls.PersonPicture.BadgeNumber":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.PersonPicture");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "BadgeNumber", "Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_90_PersonPicture_BadgeNumber);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_90_PersonPicture_BadgeNumber);
                    break;
                case "Microsoft.UI.Xaml.Controls.PersonPicture.BadgeText":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.PersonPicture");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "BadgeText", "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_91_PersonPicture_BadgeText);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_91_PersonPicture_BadgeText);
                    break;
                case "Microsoft.UI.Xaml.Controls.PersonPicture.Contact":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.PersonPicture");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Contact", "Windows.ApplicationModel.Contacts.Contact");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_92_PersonPicture_Contact);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_92_PersonPicture_Contact);
                    break;
                case "Microsoft.UI.Xaml.Controls.PersonPicture.Initials":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.PersonPicture");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Initials", "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_93_PersonPicture_Initials);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_93_PersonPicture_Initials);
                    break;
                case "Microsoft.UI.Xaml.Controls.PersonPicture.IsGroup":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.PersonPicture");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsGroup", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_94_PersonPicture_IsGroup);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_94_PersonPicture_IsGroup);
                    break;
                case "Microsoft.UI.Xaml.Controls.PersonPicture.PreferSmallImage":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.PersonPicture");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "PreferSmallImage", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_95_PersonPicture_PreferSmallImage);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_95_PersonPicture_PreferSmallImage);
                    break;
                case "Microsoft.UI.Xaml.Controls.PersonPicture.ProfilePicture":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.PersonPicture");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ProfilePicture", "Microsoft.UI.Xaml.Media.ImageSource");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_96_PersonPicture_ProfilePicture);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_96_PersonPicture_ProfilePicture);
                    break;
                case "Microsoft.UI.Xaml.Controls.PersonPicture.TemplateSettings":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.PersonPicture");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.PersonPictureTemplateSettings");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_97_PersonPicture_TemplateSettings);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.Expander.Header":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Expander");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Header", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_98_Expander_Header);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_98_Expander_Header);
                    break;
                case "Microsoft.UI.Xaml.Controls.Expander.ExpandDirection":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Expander");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ExpandDirection", "Microsoft.UI.Xaml.Controls.ExpandDirection");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_99_Expander_ExpandDirection);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_99_Expander_ExpandDirection);
                    break;
                case "Microsoft.UI.Xaml.Controls.Expander.HeaderTemplate":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Expander");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "HeaderTemplate", "Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_100_Expander_HeaderTemplate);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_100_Expander_HeaderTemplate);
                    break;
                case "Microsoft.UI.Xaml.Controls.Expander.HeaderTemplateSelector":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Expander");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "HeaderTemplateSelector", "Microsoft.UI.Xaml.Controls.DataTemplateSelector");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_101_Expander_HeaderTemplateSelector);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_101_Expander_HeaderTemplateSelector);
                    break;
                case "Microsoft.UI.Xaml.Controls.Expander.IsExpanded":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Expander");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsExpanded", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_102_Expander_IsExpanded);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_102_Expander_IsExpanded);
                    break;
                case "Microsoft.UI.Xaml.Controls.Expander.TemplateSettings":
                    xamlType_Microsoft_UI_Xaml_Controls_NavigationView =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.Expander");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.ExpanderTemplateSettings");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_103_Expander_TemplateSettings);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.IsActive":
                    global::Microsoft.UI.Xaml.Markup.IXamlType xamlType_Microsoft_UI_Xaml_Controls_ProgressRing =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsActive", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_104_ProgressRing_IsActive);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_104_ProgressRing_IsActive);
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.IsIndeterminate":
                    xamlType_Microsoft_UI_Xaml_Controls_ProgressRing =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsIndeterminate", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_105_ProgressRing_IsIndeterminate);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_105_ProgressRing_IsIndeterminate);
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.Maximum":
                    xamlType_Microsoft_UI_Xaml_Controls_ProgressRing =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Maximum", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_106_ProgressRing_Maximum);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_106_ProgressRing_Maximum);
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.Minimum":
                    xamlType_Microsoft_UI_Xaml_Controls_ProgressRing =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Minimum", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_107_ProgressRing_Minimum);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_107_ProgressRing_Minimum);
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.TemplateSettings":
                    xamlType_Microsoft_UI_Xaml_Controls_ProgressRing =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "TemplateSettings", "Microsoft.UI.Xaml.Controls.ProgressRingTemplateSettings");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_108_ProgressRing_TemplateSettings);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.ProgressRing.Value":
                    xamlType_Microsoft_UI_Xaml_Controls_ProgressRing =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.ProgressRing");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Value", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_109_ProgressRing_Value);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_109_ProgressRing_Value);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.Header":
                    global::Microsoft.UI.Xaml.Markup.IXamlType xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Header", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_110_NumberBox_Header);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_110_NumberBox_Header);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.Description":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Description", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_111_NumberBox_Description);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_111_NumberBox_Description);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.SpinButtonPlacementMode":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "SpinButtonPlacementMode", "Microsoft.UI.Xaml.Controls.NumberBoxSpinButtonPlacementMode");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_112_NumberBox_SpinButtonPlacementMode);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_112_NumberBox_SpinButtonPlacementMode);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.Minimum":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Minimum", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_113_NumberBox_Minimum);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_113_NumberBox_Minimum);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.Value":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Value", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_114_NumberBox_Value);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_114_NumberBox_Value);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.AcceptsExpression":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "AcceptsExpression", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_115_NumberBox_AcceptsExpression);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_115_NumberBox_AcceptsExpression);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.HeaderTemplate":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "HeaderTemplate", "Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_116_NumberBox_HeaderTemplate);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_116_NumberBox_HeaderTemplate);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.IsWrapEnabled":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsWrapEnabled", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_117_NumberBox_IsWrapEnabled);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_117_NumberBox_IsWrapEnabled);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.LargeChange":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "LargeChange", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_118_NumberBox_LargeChange);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_118_NumberBox_LargeChange);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.Maximum":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Maximum", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_119_NumberBox_Maximum);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_119_NumberBox_Maximum);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.NumberFormatter":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "NumberFormatter", "Windows.Globalization.NumberFormatting.INumberFormatter2");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_120_NumberBox_NumberFormatter);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_120_NumberBox_NumberFormatter);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.PlaceholderText":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "PlaceholderText", "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_121_NumberBox_PlaceholderText);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_121_NumberBox_PlaceholderText);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.PreventKeyboardDisplayOnProgrammaticFocus":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "PreventKeyboardDisplayOnProgrammaticFocus", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_122_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_122_NumberBox_PreventKeyboardDisplayOnProgrammaticFocus);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.SelectionFlyout":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "SelectionFlyout", "Microsoft.UI.Xaml.Controls.Primitives.FlyoutBase");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_123_NumberBox_SelectionFlyout);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_123_NumberBox_SelectionFlyout);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.SelectionHighlightColor":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "SelectionHighlightColor", "Microsoft.UI.Xaml.Media.SolidColorBrush");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_124_NumberBox_SelectionHighlightColor);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_124_NumberBox_SelectionHighlightColor);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.SmallChange":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "SmallChange", "Double");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_125_NumberBox_SmallChange);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_125_NumberBox_SmallChange);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.Text":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Text", "String");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_126_NumberBox_Text);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_126_NumberBox_Text);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.TextReadingOrder":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "TextReadingOrder", "Microsoft.UI.Xaml.TextReadingOrder");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_127_NumberBox_TextReadingOrder);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_127_NumberBox_TextReadingOrder);
                    break;
                case "Microsoft.UI.Xaml.Controls.NumberBox.ValidationMode":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.NumberBox");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ValidationMode", "Microsoft.UI.Xaml.Controls.NumberBoxValidationMode");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_128_NumberBox_ValidationMode);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_128_NumberBox_ValidationMode);
                    break;
                case "Microsoft.UI.Xaml.Controls.RadioButtons.Items":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Items", "System.Collections.Generic.IList`1<Object>");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_129_RadioButtons_Items);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.RadioButtons.MaxColumns":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "MaxColumns", "Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_130_RadioButtons_MaxColumns);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_130_RadioButtons_MaxColumns);
                    break;
                case "Microsoft.UI.Xaml.Controls.RadioButtons.SelectedIndex":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "SelectedIndex", "Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_131_RadioButtons_SelectedIndex);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_131_RadioButtons_SelectedIndex);
                    break;
                case "Microsoft.UI.Xaml.Controls.RadioButtons.Header":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Header", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_132_RadioButtons_Header);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_132_RadioButtons_Header);
                    break;
                case "Microsoft.UI.Xaml.Controls.RadioButtons.HeaderTemplate":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "HeaderTemplate", "Microsoft.UI.Xaml.DataTemplate");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_133_RadioButtons_HeaderTemplate);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_133_RadioButtons_HeaderTemplate);
                    break;
                case "Microsoft.UI.Xaml.Controls.RadioButtons.ItemTemplate":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ItemTemplate", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_134_RadioButtons_ItemTemplate);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_134_RadioButtons_ItemTemplate);
                    break;
                case "Microsoft.UI.Xaml.Controls.RadioButtons.ItemsSource":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ItemsSource", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_135_RadioButtons_ItemsSource);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_135_RadioButtons_ItemsSource);
                    break;
                case "Microsoft.UI.Xaml.Controls.RadioButtons.SelectedItem":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.RadioButtons");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "SelectedItem", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_136_RadioButtons_SelectedItem);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_136_RadioButtons_SelectedItem);
                    break;
                case "Ixvinix.Windows.MainWindow.Account":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Account", "Ixvinix.Windows.ViewModels.AccountViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_137_MainWindow_Account);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Backup":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Backup", "Ixvinix.Windows.ViewModels.BackupViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_138_MainWindow_Backup);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.BarcodeLabels":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "BarcodeLabels", "Ixvinix.Windows.ViewModels.BarcodeLabelsViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_139_MainWindow_BarcodeLabels);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Categories":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Categories", "Ixvinix.Windows.ViewModels.CategoriesViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_140_MainWindow_Categories);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Units":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Units", "Ixvinix.Windows.ViewModels.UnitsViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_141_MainWindow_Units);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Debts":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Debts", "Ixvinix.Windows.ViewModels.DebtsViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_142_MainWindow_Debts);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Devices":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Devices", "Ixvinix.Windows.ViewModels.DevicesViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_143_MainWindow_Devices);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.ExpenseCategories":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ExpenseCategories", "Ixvinix.Windows.ViewModels.ExpenseCategoriesViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_144_MainWindow_ExpenseCategories);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Expenses":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Expenses", "Ixvinix.Windows.ViewModels.ExpensesViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_145_MainWindow_Expenses);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Inventory":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Inventory", "Ixvinix.Windows.ViewModels.InventoryViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_146_MainWindow_Inventory);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Loyalty":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Loyalty", "Ixvinix.Windows.ViewModels.LoyaltyViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_147_MainWindow_Loyalty);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Notifications":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Notifications", "Ixvinix.Windows.ViewModels.NotificationsViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_148_MainWindow_Notifications);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Plans":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Plans", "Ixvinix.Windows.ViewModels.PlansViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_149_MainWindow_Plans);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.ProductImport":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ProductImport", "Ixvinix.Windows.ViewModels.ProductImportViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_150_MainWindow_ProductImport);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.PurchaseReturns":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "PurchaseReturns", "Ixvinix.Windows.ViewModels.PurchaseReturnsViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_151_MainWindow_PurchaseReturns);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Suppliers":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Suppliers", "Ixvinix.Windows.ViewModels.SuppliersViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_152_MainWindow_Suppliers);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Purchases":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Purchases", "Ixvinix.Windows.ViewModels.PurchasesViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_153_MainWindow_Purchases);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Reports":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Reports", "Ixvinix.Windows.ViewModels.ReportsViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_154_MainWindow_Reports);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Quotations":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Quotations", "Ixvinix.Windows.ViewModels.QuotationsViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_155_MainWindow_Quotations);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Reorder":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Reorder", "Ixvinix.Windows.ViewModels.ReorderViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_156_MainWindow_Reorder);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.StockAdjustments":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "StockAdjustments", "Ixvinix.Windows.ViewModels.StockAdjustmentsViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_157_MainWindow_StockAdjustments);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Returns":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Returns", "Ixvinix.Windows.ViewModels.ReturnsViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_158_MainWindow_Returns);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Settings":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Settings", "Ixvinix.Windows.ViewModels.SettingsViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_159_MainWindow_Settings);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.ShiftHistory":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "ShiftHistory", "Ixvinix.Windows.ViewModels.ShiftHistoryViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_160_MainWindow_ShiftHistory);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Customers":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Customers", "Ixvinix.Windows.ViewModels.CustomersViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_161_MainWindow_Customers);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Taxes":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Taxes", "Ixvinix.Windows.ViewModels.TaxesViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_162_MainWindow_Taxes);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.PaymentMethods":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "PaymentMethods", "Ixvinix.Windows.ViewModels.PaymentMethodsViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_163_MainWindow_PaymentMethods);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Shops":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Shops", "Ixvinix.Windows.ViewModels.ShopsViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_164_MainWindow_Shops);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.StockCounts":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "StockCounts", "Ixvinix.Windows.ViewModels.StockCountsViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_165_MainWindow_StockCounts);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Toasts":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Toasts", "Ixvinix.Windows.ViewModels.Toasts");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_166_MainWindow_Toasts);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Transfers":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Transfers", "Ixvinix.Windows.ViewModels.TransfersViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_167_MainWindow_Transfers);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Trash":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Trash", "Ixvinix.Windows.ViewModels.TrashViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_168_MainWindow_Trash);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Wakala":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Wakala", "Ixvinix.Windows.ViewModels.WakalaViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_169_MainWindow_Wakala);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Welcome":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Welcome", "Ixvinix.Windows.ViewModels.WelcomeViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_170_MainWindow_Welcome);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Shell":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Shell", "Ixvinix.Windows.ViewModels.ShellViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_171_MainWindow_Shell);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Access":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Access", "Ixvinix.Windows.ViewModels.Access");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_172_MainWindow_Access);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Updates":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Updates", "Ixvinix.Windows.ViewModels.UpdatesViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_173_MainWindow_Updates);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Catalogue":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Catalogue", "Ixvinix.Windows.ViewModels.CatalogueViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_174_MainWindow_Catalogue);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Dashboard":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Dashboard", "Ixvinix.Windows.ViewModels.DashboardViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_175_MainWindow_Dashboard);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Login":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Login", "Ixvinix.Windows.ViewModels.LoginViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_176_MainWindow_Login);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Editor":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Editor", "Ixvinix.Windows.ViewModels.ProductEditorViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_177_MainWindow_Editor);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Sell":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Sell", "Ixvinix.Windows.ViewModels.SellViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_178_MainWindow_Sell);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.Shift":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Shift", "Ixvinix.Windows.ViewModels.ShiftViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_179_MainWindow_Shift);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Ixvinix.Windows.MainWindow.History":
                    xamlType_Microsoft_UI_Xaml_Controls_NumberBox =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Ixvinix.Windows.MainWindow");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "History", "Ixvinix.Windows.ViewModels.SaleHistoryViewModel");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_180_MainWindow_History);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Children":
                    global::Microsoft.UI.Xaml.Markup.IXamlType xamlType_Microsoft_UI_Xaml_Controls_TreeViewNode =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Children", "System.Collections.Generic.IList`1<Microsoft.UI.Xaml.Controls.TreeViewNode>");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_181_TreeViewNode_Children);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Content":
                    xamlType_Microsoft_UI_Xaml_Controls_TreeViewNode =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Content", "Object");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_182_TreeViewNode_Content);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_182_TreeViewNode_Content);
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Depth":
                    xamlType_Microsoft_UI_Xaml_Controls_TreeViewNode =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Depth", "Int32");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_183_TreeViewNode_Depth);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasChildren":
                    xamlType_Microsoft_UI_Xaml_Controls_TreeViewNode =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "HasChildren", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_184_TreeViewNode_HasChildren);
                    xamlMember.SetIsReadOnly();
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.HasUnrealizedChildren":
                    xamlType_Microsoft_UI_Xaml_Controls_TreeViewNode =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "HasUnrealizedChildren", "Boolean");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_185_TreeViewNode_HasUnrealizedChildren);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_185_TreeViewNode_HasUnrealizedChildren);
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.IsExpanded":
                    xamlType_Microsoft_UI_Xaml_Controls_TreeViewNode =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "IsExpanded", "Boolean");
                    xamlMember.SetIsDependencyProperty();
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_186_TreeViewNode_IsExpanded);
                    xamlMember.Setter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Setter(set_186_TreeViewNode_IsExpanded);
                    break;
                case "Microsoft.UI.Xaml.Controls.TreeViewNode.Parent":
                    xamlType_Microsoft_UI_Xaml_Controls_TreeViewNode =  (global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlUserType)GetXamlTypeByName("Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.XamlMember(this, "Parent", "Microsoft.UI.Xaml.Controls.TreeViewNode");
                    xamlMember.Getter = new global::Ixvinix.Windows.Ixvinix_Windows_XamlTypeInfo.Getter(get_187_TreeViewNode_Parent);
                    xamlMember.SetIsReadOnly();
                    break;
            }
            return xamlMember;
        }
    }
}

#pragma warning restore 1591
