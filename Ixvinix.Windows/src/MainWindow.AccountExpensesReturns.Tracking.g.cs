#pragma warning disable 1591

namespace Ixvinix.Windows
{
    partial class MainWindow : 
        global::Microsoft.UI.Xaml.Window, 
        global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {

        /// <summary>
        /// MainWindow_obj1_Bindings. 
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        
        [global::WinRT.WinRTExposedTypeAttribute(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj1_BindingsWinRTTypeDetails))]
        [global::WinRT.WinRTRuntimeClassNameAttribute("Microsoft.UI.Xaml.Markup.IComponentConnector")]
        private partial class MainWindow_obj1_Bindings : 
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            IMainWindow_Bindings
        {
            /// <summary>
            /// MainWindow_obj1_BindingsTracking
            /// </summary>
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private partial class MainWindow_obj1_BindingsTracking
            {
                public void PropertyChanged_Expenses(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    MainWindow.MainWindow_obj1_Bindings bindings;
                    bindings = (MainWindow.MainWindow_obj1_Bindings)this.TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        Ixvinix.Windows.ViewModels.ExpensesViewModel s = null;
                        s = sender as Ixvinix.Windows.ViewModels.ExpensesViewModel;
                        
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (s != null)
                            {bindings.Update_Expenses_IsFormOpen(s.IsFormOpen, DATA_CHANGED );bindings.Update_Expenses_FormTitle(s.FormTitle, DATA_CHANGED );bindings.Update_Expenses_FormName(s.FormName, DATA_CHANGED );bindings.Update_Expenses_FormAmount(s.FormAmount, DATA_CHANGED );bindings.Update_Expenses_FormDate(s.FormDate, DATA_CHANGED );bindings.Update_Expenses_FormCategory(s.FormCategory, DATA_CHANGED );bindings.Update_Expenses_FormNewCategory(s.FormNewCategory, DATA_CHANGED );bindings.Update_Expenses_FormPaymentMethod(s.FormPaymentMethod, DATA_CHANGED );bindings.Update_Expenses_FormNotes(s.FormNotes, DATA_CHANGED );bindings.Update_Expenses_FormError(s.FormError, DATA_CHANGED );bindings.Update_Expenses_StatusMessage(s.StatusMessage, DATA_CHANGED );bindings.Update_Expenses_FilterCategory(s.FilterCategory, DATA_CHANGED );bindings.Update_Expenses_SearchTerm(s.SearchTerm, DATA_CHANGED );bindings.Update_Expenses_MinAmount(s.MinAmount, DATA_CHANGED );bindings.Update_Expenses_MaxAmount(s.MaxAmount, DATA_CHANGED );bindings.Update_Expenses_SortChoice(s.SortChoice, DATA_CHANGED );bindings.Update_Expenses_Period(s.Period, DATA_CHANGED );bindings.Update_Expenses_TotalText(s.TotalText, DATA_CHANGED );bindings.Update_Expenses_ChangeText(s.ChangeText, DATA_CHANGED );bindings.Update_Expenses_AverageText(s.AverageText, DATA_CHANGED );bindings.Update_Expenses_LargestText(s.LargestText, DATA_CHANGED );bindings.Update_Expenses_CountText(s.CountText, DATA_CHANGED );
                            }
                        }
                        else if (s != null)
                        {
                            switch(propName)
                            {
                                case "IsFormOpen":
                                    { bindings.Update_Expenses_IsFormOpen(s.IsFormOpen, DATA_CHANGED); }
                                    break;
                                case "FormTitle":
                                    { bindings.Update_Expenses_FormTitle(s.FormTitle, DATA_CHANGED); }
                                    break;
                                case "FormName":
                                    { bindings.Update_Expenses_FormName(s.FormName, DATA_CHANGED); }
                                    break;
                                case "FormAmount":
                                    { bindings.Update_Expenses_FormAmount(s.FormAmount, DATA_CHANGED); }
                                    break;
                                case "FormDate":
                                    { bindings.Update_Expenses_FormDate(s.FormDate, DATA_CHANGED); }
                                    break;
                                case "FormCategory":
                                    { bindings.Update_Expenses_FormCategory(s.FormCategory, DATA_CHANGED); }
                                    break;
                                case "FormNewCategory":
                                    { bindings.Update_Expenses_FormNewCategory(s.FormNewCategory, DATA_CHANGED); }
                                    break;
                                case "FormPaymentMethod":
                                    { bindings.Update_Expenses_FormPaymentMethod(s.FormPaymentMethod, DATA_CHANGED); }
                                    break;
                                case "FormNotes":
                                    { bindings.Update_Expenses_FormNotes(s.FormNotes, DATA_CHANGED); }
                                    break;
                                case "FormError":
                                    { bindings.Update_Expenses_FormError(s.FormError, DATA_CHANGED); }
                                    break;
                                case "StatusMessage":
                                    { bindings.Update_Expenses_StatusMessage(s.StatusMessage, DATA_CHANGED); }
                                    break;
                                case "FilterCategory":
                                    { bindings.Update_Expenses_FilterCategory(s.FilterCategory, DATA_CHANGED); }
                                    break;
                                case "SearchTerm":
                                    { bindings.Update_Expenses_SearchTerm(s.SearchTerm, DATA_CHANGED); }
                                    break;
                                case "MinAmount":
                                    { bindings.Update_Expenses_MinAmount(s.MinAmount, DATA_CHANGED); }
                                    break;
                                case "MaxAmount":
                                    { bindings.Update_Expenses_MaxAmount(s.MaxAmount, DATA_CHANGED); }
                                    break;
                                case "SortChoice":
                                    { bindings.Update_Expenses_SortChoice(s.SortChoice, DATA_CHANGED); }
                                    break;
                                case "Period":
                                    { bindings.Update_Expenses_Period(s.Period, DATA_CHANGED); }
                                    break;
                                case "TotalText":
                                    { bindings.Update_Expenses_TotalText(s.TotalText, DATA_CHANGED); }
                                    break;
                                case "ChangeText":
                                    { bindings.Update_Expenses_ChangeText(s.ChangeText, DATA_CHANGED); }
                                    break;
                                case "AverageText":
                                    { bindings.Update_Expenses_AverageText(s.AverageText, DATA_CHANGED); }
                                    break;
                                case "LargestText":
                                    { bindings.Update_Expenses_LargestText(s.LargestText, DATA_CHANGED); }
                                    break;
                                case "CountText":
                                    { bindings.Update_Expenses_CountText(s.CountText, DATA_CHANGED); }
                                    break;
                            }
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                public void UpdateChildListeners_Expenses(Ixvinix.Windows.ViewModels.ExpensesViewModel obj)
                {
                    if (obj != cache_Expenses)
                    {
                        if (cache_Expenses != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_Expenses).PropertyChanged -= PropertyChanged_Expenses;
                            cache_Expenses = null;
                        }
                        if (obj != null)
                        {
                            cache_Expenses = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Expenses;
                        }
                    }
                }
                public void PropertyChanged_Returns(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    MainWindow.MainWindow_obj1_Bindings bindings;
                    bindings = (MainWindow.MainWindow_obj1_Bindings)this.TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        Ixvinix.Windows.ViewModels.ReturnsViewModel s = null;
                        s = sender as Ixvinix.Windows.ViewModels.ReturnsViewModel;
                        
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (s != null)
                            {bindings.Update_Returns_IsListShown(s.IsListShown, DATA_CHANGED );bindings.Update_Returns_IsFormOpen(s.IsFormOpen, DATA_CHANGED );bindings.Update_Returns_SelectedCustomer(s.SelectedCustomer, DATA_CHANGED );bindings.Update_Returns_SelectedReason(s.SelectedReason, DATA_CHANGED );bindings.Update_Returns_IsOtherReason(s.IsOtherReason, DATA_CHANGED );bindings.Update_Returns_OtherReasonText(s.OtherReasonText, DATA_CHANGED );bindings.Update_Returns_RefundText(s.RefundText, DATA_CHANGED );bindings.Update_Returns_SelectedPaymentMethod(s.SelectedPaymentMethod, DATA_CHANGED );bindings.Update_Returns_FormError(s.FormError, DATA_CHANGED );bindings.Update_Returns_IsBusy(s.IsBusy, DATA_CHANGED );bindings.Update_Returns_LinesTotal(s.LinesTotal, DATA_CHANGED );bindings.Update_Returns_HasLines(s.HasLines, DATA_CHANGED );bindings.Update_Returns_SearchTerm(s.SearchTerm, DATA_CHANGED );bindings.Update_Returns_HasMore(s.HasMore, DATA_CHANGED );bindings.Update_Returns_StatusMessage(s.StatusMessage, DATA_CHANGED );bindings.Update_Returns_ListSearch(s.ListSearch, DATA_CHANGED );bindings.Update_Returns_ListPeriod(s.ListPeriod, DATA_CHANGED );bindings.Update_Returns_ListStatus(s.ListStatus, DATA_CHANGED );bindings.Update_Returns_ListSort(s.ListSort, DATA_CHANGED );bindings.Update_Returns_CountText(s.CountText, DATA_CHANGED );bindings.Update_Returns_SummaryLabel(s.SummaryLabel, DATA_CHANGED );bindings.Update_Returns_SummaryTotal(s.SummaryTotal, DATA_CHANGED );bindings.Update_Returns_SummaryChange(s.SummaryChange, DATA_CHANGED );
                            }
                        }
                        else if (s != null)
                        {
                            switch(propName)
                            {
                                case "IsListShown":
                                    { bindings.Update_Returns_IsListShown(s.IsListShown, DATA_CHANGED); }
                                    break;
                                case "IsFormOpen":
                                    { bindings.Update_Returns_IsFormOpen(s.IsFormOpen, DATA_CHANGED); }
                                    break;
                                case "SelectedCustomer":
                                    { bindings.Update_Returns_SelectedCustomer(s.SelectedCustomer, DATA_CHANGED); }
                                    break;
                                case "SelectedReason":
                                    { bindings.Update_Returns_SelectedReason(s.SelectedReason, DATA_CHANGED); }
                                    break;
                                case "IsOtherReason":
                                    { bindings.Update_Returns_IsOtherReason(s.IsOtherReason, DATA_CHANGED); }
                                    break;
                                case "OtherReasonText":
                                    { bindings.Update_Returns_OtherReasonText(s.OtherReasonText, DATA_CHANGED); }
                                    break;
                                case "RefundText":
                                    { bindings.Update_Returns_RefundText(s.RefundText, DATA_CHANGED); }
                                    break;
                                case "SelectedPaymentMethod":
                                    { bindings.Update_Returns_SelectedPaymentMethod(s.SelectedPaymentMethod, DATA_CHANGED); }
                                    break;
                                case "FormError":
                                    { bindings.Update_Returns_FormError(s.FormError, DATA_CHANGED); }
                                    break;
                                case "IsBusy":
                                    { bindings.Update_Returns_IsBusy(s.IsBusy, DATA_CHANGED); }
                                    break;
                                case "LinesTotal":
                                    { bindings.Update_Returns_LinesTotal(s.LinesTotal, DATA_CHANGED); }
                                    break;
                                case "HasLines":
                                    { bindings.Update_Returns_HasLines(s.HasLines, DATA_CHANGED); }
                                    break;
                                case "SearchTerm":
                                    { bindings.Update_Returns_SearchTerm(s.SearchTerm, DATA_CHANGED); }
                                    break;
                                case "HasMore":
                                    { bindings.Update_Returns_HasMore(s.HasMore, DATA_CHANGED); }
                                    break;
                                case "StatusMessage":
                                    { bindings.Update_Returns_StatusMessage(s.StatusMessage, DATA_CHANGED); }
                                    break;
                                case "ListSearch":
                                    { bindings.Update_Returns_ListSearch(s.ListSearch, DATA_CHANGED); }
                                    break;
                                case "ListPeriod":
                                    { bindings.Update_Returns_ListPeriod(s.ListPeriod, DATA_CHANGED); }
                                    break;
                                case "ListStatus":
                                    { bindings.Update_Returns_ListStatus(s.ListStatus, DATA_CHANGED); }
                                    break;
                                case "ListSort":
                                    { bindings.Update_Returns_ListSort(s.ListSort, DATA_CHANGED); }
                                    break;
                                case "CountText":
                                    { bindings.Update_Returns_CountText(s.CountText, DATA_CHANGED); }
                                    break;
                                case "SummaryLabel":
                                    { bindings.Update_Returns_SummaryLabel(s.SummaryLabel, DATA_CHANGED); }
                                    break;
                                case "SummaryTotal":
                                    { bindings.Update_Returns_SummaryTotal(s.SummaryTotal, DATA_CHANGED); }
                                    break;
                                case "SummaryChange":
                                    { bindings.Update_Returns_SummaryChange(s.SummaryChange, DATA_CHANGED); }
                                    break;
                            }
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                public void UpdateChildListeners_Returns(Ixvinix.Windows.ViewModels.ReturnsViewModel obj)
                {
                    if (obj != cache_Returns)
                    {
                        if (cache_Returns != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_Returns).PropertyChanged -= PropertyChanged_Returns;
                            cache_Returns = null;
                        }
                        if (obj != null)
                        {
                            cache_Returns = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Returns;
                        }
                    }
                }
                public void PropertyChanged_Settings(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    MainWindow.MainWindow_obj1_Bindings bindings;
                    bindings = (MainWindow.MainWindow_obj1_Bindings)this.TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        Ixvinix.Windows.ViewModels.SettingsViewModel s = null;
                        s = sender as Ixvinix.Windows.ViewModels.SettingsViewModel;
                        
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (s != null)
                            {bindings.Update_Settings_SelectedTheme(s.SelectedTheme, DATA_CHANGED );bindings.Update_Settings_SelectedLanguage(s.SelectedLanguage, DATA_CHANGED );bindings.Update_Settings_ShortNumbers(s.ShortNumbers, DATA_CHANGED );bindings.Update_Settings_SelectedPrinter(s.SelectedPrinter, DATA_CHANGED );bindings.Update_Settings_PrinterHint(s.PrinterHint, DATA_CHANGED );bindings.Update_Settings_OpenDrawerWithReceipt(s.OpenDrawerWithReceipt, DATA_CHANGED );bindings.Update_Settings_PrinterStatus(s.PrinterStatus, DATA_CHANGED );bindings.Update_Settings_SelectedPaperWidth(s.SelectedPaperWidth, DATA_CHANGED );bindings.Update_Settings_SelectedDrawerPin(s.SelectedDrawerPin, DATA_CHANGED );bindings.Update_Settings_NetworkAddress(s.NetworkAddress, DATA_CHANGED );
                            }
                        }
                        else if (s != null)
                        {
                            switch(propName)
                            {
                                case "SelectedTheme":
                                    { bindings.Update_Settings_SelectedTheme(s.SelectedTheme, DATA_CHANGED); }
                                    break;
                                case "SelectedLanguage":
                                    { bindings.Update_Settings_SelectedLanguage(s.SelectedLanguage, DATA_CHANGED); }
                                    break;
                                case "ShortNumbers":
                                    { bindings.Update_Settings_ShortNumbers(s.ShortNumbers, DATA_CHANGED); }
                                    break;
                                case "SelectedPrinter":
                                    { bindings.Update_Settings_SelectedPrinter(s.SelectedPrinter, DATA_CHANGED); }
                                    break;
                                case "PrinterHint":
                                    { bindings.Update_Settings_PrinterHint(s.PrinterHint, DATA_CHANGED); }
                                    break;
                                case "OpenDrawerWithReceipt":
                                    { bindings.Update_Settings_OpenDrawerWithReceipt(s.OpenDrawerWithReceipt, DATA_CHANGED); }
                                    break;
                                case "PrinterStatus":
                                    { bindings.Update_Settings_PrinterStatus(s.PrinterStatus, DATA_CHANGED); }
                                    break;
                                case "SelectedPaperWidth":
                                    { bindings.Update_Settings_SelectedPaperWidth(s.SelectedPaperWidth, DATA_CHANGED); }
                                    break;
                                case "SelectedDrawerPin":
                                    { bindings.Update_Settings_SelectedDrawerPin(s.SelectedDrawerPin, DATA_CHANGED); }
                                    break;
                                case "NetworkAddress":
                                    { bindings.Update_Settings_NetworkAddress(s.NetworkAddress, DATA_CHANGED); }
                                    break;
                            }
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                public void UpdateChildListeners_Settings(Ixvinix.Windows.ViewModels.SettingsViewModel obj)
                {
                    if (obj != cache_Settings)
                    {
                        if (cache_Settings != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_Settings).PropertyChanged -= PropertyChanged_Settings;
                            cache_Settings = null;
                        }
                        if (obj != null)
                        {
                            cache_Settings = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Settings;
                        }
                    }
                }
                public void PropertyChanged_Account(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    MainWindow.MainWindow_obj1_Bindings bindings;
                    bindings = (MainWindow.MainWindow_obj1_Bindings)this.TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        Ixvinix.Windows.ViewModels.AccountViewModel s = null;
                        s = sender as Ixvinix.Windows.ViewModels.AccountViewModel;
                        
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (s != null)
                            {bindings.Update_Account_ServerMessage(s.ServerMessage, DATA_CHANGED );bindings.Update_Account_StatusMessage(s.StatusMessage, DATA_CHANGED );bindings.Update_Account_HasAccount(s.HasAccount, DATA_CHANGED );bindings.Update_Account_CanSeeSubscription(s.CanSeeSubscription, DATA_CHANGED );bindings.Update_Account_CanSeeMembers(s.CanSeeMembers, DATA_CHANGED );bindings.Update_Account_CanSeePermissions(s.CanSeePermissions, DATA_CHANGED );bindings.Update_Account_SelectedPermissionMember(s.SelectedPermissionMember, DATA_CHANGED );bindings.Update_Account_CanEditPermissions(s.CanEditPermissions, DATA_CHANGED );bindings.Update_Account_CanAddMembers(s.CanAddMembers, DATA_CHANGED );bindings.Update_Account_HasProfile(s.HasProfile, DATA_CHANGED );bindings.Update_Account_ProfileName(s.ProfileName, DATA_CHANGED );bindings.Update_Account_Email(s.Email, DATA_CHANGED );bindings.Update_Account_Phone(s.Phone, DATA_CHANGED );bindings.Update_Account_Role(s.Role, DATA_CHANGED );bindings.Update_Account_TwoFactor(s.TwoFactor, DATA_CHANGED );bindings.Update_Account_IsTwoFactorOff(s.IsTwoFactorOff, DATA_CHANGED );bindings.Update_Account_IsTwoFactorOn(s.IsTwoFactorOn, DATA_CHANGED );bindings.Update_Account_CanEditCompany(s.CanEditCompany, DATA_CHANGED );bindings.Update_Account_CompanyName(s.CompanyName, DATA_CHANGED );bindings.Update_Account_CompanyPhone(s.CompanyPhone, DATA_CHANGED );bindings.Update_Account_CompanyEmail(s.CompanyEmail, DATA_CHANGED );bindings.Update_Account_CompanyAddress(s.CompanyAddress, DATA_CHANGED );bindings.Update_Account_CompanyTaxNumber(s.CompanyTaxNumber, DATA_CHANGED );bindings.Update_Account_CompanyReceiptFooter(s.CompanyReceiptFooter, DATA_CHANGED );
                            }
                        }
                        else if (s != null)
                        {
                            switch(propName)
                            {
                                case "ServerMessage":
                                    { bindings.Update_Account_ServerMessage(s.ServerMessage, DATA_CHANGED); }
                                    break;
                                case "StatusMessage":
                                    { bindings.Update_Account_StatusMessage(s.StatusMessage, DATA_CHANGED); }
                                    break;
                                case "HasAccount":
                                    { bindings.Update_Account_HasAccount(s.HasAccount, DATA_CHANGED); }
                                    break;
                                case "CanSeeSubscription":
                                    { bindings.Update_Account_CanSeeSubscription(s.CanSeeSubscription, DATA_CHANGED); }
                                    break;
                                case "CanSeeMembers":
                                    { bindings.Update_Account_CanSeeMembers(s.CanSeeMembers, DATA_CHANGED); }
                                    break;
                                case "CanSeePermissions":
                                    { bindings.Update_Account_CanSeePermissions(s.CanSeePermissions, DATA_CHANGED); }
                                    break;
                                case "SelectedPermissionMember":
                                    { bindings.Update_Account_SelectedPermissionMember(s.SelectedPermissionMember, DATA_CHANGED); }
                                    break;
                                case "CanEditPermissions":
                                    { bindings.Update_Account_CanEditPermissions(s.CanEditPermissions, DATA_CHANGED); }
                                    break;
                                case "CanAddMembers":
                                    { bindings.Update_Account_CanAddMembers(s.CanAddMembers, DATA_CHANGED); }
                                    break;
                                case "HasProfile":
                                    { bindings.Update_Account_HasProfile(s.HasProfile, DATA_CHANGED); }
                                    break;
                                case "ProfileName":
                                    { bindings.Update_Account_ProfileName(s.ProfileName, DATA_CHANGED); }
                                    break;
                                case "Email":
                                    { bindings.Update_Account_Email(s.Email, DATA_CHANGED); }
                                    break;
                                case "Phone":
                                    { bindings.Update_Account_Phone(s.Phone, DATA_CHANGED); }
                                    break;
                                case "Role":
                                    { bindings.Update_Account_Role(s.Role, DATA_CHANGED); }
                                    break;
                                case "TwoFactor":
                                    { bindings.Update_Account_TwoFactor(s.TwoFactor, DATA_CHANGED); }
                                    break;
                                case "IsTwoFactorOff":
                                    { bindings.Update_Account_IsTwoFactorOff(s.IsTwoFactorOff, DATA_CHANGED); }
                                    break;
                                case "IsTwoFactorOn":
                                    { bindings.Update_Account_IsTwoFactorOn(s.IsTwoFactorOn, DATA_CHANGED); }
                                    break;
                                case "CanEditCompany":
                                    { bindings.Update_Account_CanEditCompany(s.CanEditCompany, DATA_CHANGED); }
                                    break;
                                case "CompanyName":
                                    { bindings.Update_Account_CompanyName(s.CompanyName, DATA_CHANGED); }
                                    break;
                                case "CompanyPhone":
                                    { bindings.Update_Account_CompanyPhone(s.CompanyPhone, DATA_CHANGED); }
                                    break;
                                case "CompanyEmail":
                                    { bindings.Update_Account_CompanyEmail(s.CompanyEmail, DATA_CHANGED); }
                                    break;
                                case "CompanyAddress":
                                    { bindings.Update_Account_CompanyAddress(s.CompanyAddress, DATA_CHANGED); }
                                    break;
                                case "CompanyTaxNumber":
                                    { bindings.Update_Account_CompanyTaxNumber(s.CompanyTaxNumber, DATA_CHANGED); }
                                    break;
                                case "CompanyReceiptFooter":
                                    { bindings.Update_Account_CompanyReceiptFooter(s.CompanyReceiptFooter, DATA_CHANGED); }
                                    break;
                            }
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }

                public void UpdateChildListeners_Account(Ixvinix.Windows.ViewModels.AccountViewModel obj)
                {
                    if (obj != cache_Account)
                    {
                        if (cache_Account != null)
                        {
                            ((global::System.ComponentModel.INotifyPropertyChanged)cache_Account).PropertyChanged -= PropertyChanged_Account;
                            cache_Account = null;
                        }
                        if (obj != null)
                        {
                            cache_Account = obj;
                            ((global::System.ComponentModel.INotifyPropertyChanged)obj).PropertyChanged += PropertyChanged_Account;
                        }
                    }
                }
                public void PropertyChanged_Devices(object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    MainWindow.MainWindow_obj1_Bindings bindings;
                    bindings = (MainWindow.MainWindow_obj1_Bindings)this.TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propName = e.PropertyName;
                        Ixvinix.Windows.ViewModels.DevicesViewModel s = null;
                        s = sender as Ixvinix.Windows.ViewModels.DevicesViewModel;
                        
                        if (string.IsNullOrEmpty(propName))
                        {
                            if (s != null)
                            {bindings.Update_Devices_IsBusy(s.IsBusy, DATA_CHANGED );bindings.Update_Devices_Message(s.Message, DATA_CHANGED );bindings.Update_Devices_HasOthers(s.HasOthers, DATA_CHANGED );
                            }
                        }
                        else if (s != null)
                        {
                            switch(propName)
                            {
                                case "IsBusy":
                                    { bindings.Update_Devices_IsBusy(s.IsBusy, DATA_CHANGED); }
                                    break;
                                case "Message":
                                    { bindings.Update_Devices_Message(s.Message, DATA_CHANGED); }
                                    break;
                                case "HasOthers":
                                    { bindings.Update_Devices_HasOthers(s.HasOthers, DATA_CHANGED); }
                                    break;
                            }
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }
            }
        }
    }
}

#pragma warning restore 1591
