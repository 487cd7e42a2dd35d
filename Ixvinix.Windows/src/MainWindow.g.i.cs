#pragma warning disable 1591
namespace Ixvinix.Windows
{
    /// <summary>
    /// MainWindow. 
    /// </summary>
    [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.Markup.IComponentConnector")]
    [global::WinRT.WinRTExposedType(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj1_BindingsWinRTTypeDetails))]
    public sealed partial class MainWindow : global::Microsoft.UI.Xaml.Window, global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        /// <summary>
        /// MainWindow_obj1_Bindings. 
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::WinRT.WinRTRuntimeClassName("Microsoft.UI.Xaml.Markup.IComponentConnector")]
        [global::WinRT.WinRTExposedType(typeof(global::WinRT.Ixvinix_WindowsVtableClasses.Ixvinix_Windows_MainWindow_MainWindow_obj1_BindingsWinRTTypeDetails))]
        private partial class MainWindow_obj1_Bindings: global::Microsoft.UI.Xaml.Markup.IComponentConnector, IMainWindow_Bindings
        {
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.UI.Xaml.Markup.Compiler"," 3.0.0.2608")]
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]

            private partial class MainWindow_obj1_BindingsTracking
            {
                private global::Ixvinix.Windows.ViewModels.ProductEditorViewModel cache_Editor = null;
                private global::Ixvinix.Windows.ViewModels.WelcomeViewModel cache_Welcome = null;
                private global::Ixvinix.Windows.ViewModels.LoginViewModel cache_Login = null;

                public void PropertyChanged_Editor(global::System.Object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    global::Ixvinix.Windows.MainWindow.MainWindow_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propertyName = e.PropertyName;
                        global::Ixvinix.Windows.ViewModels.ProductEditorViewModel obj = sender as global::Ixvinix.Windows.ViewModels.ProductEditorViewModel;
                        if (string.IsNullOrEmpty(propertyName))
                        {
                            if (obj != null)
                            {
                                bindings.Update_Editor_IsNamingUnit(obj.IsNamingUnit, DATA_CHANGED);
                                bindings.Update_Editor_Title(obj.Title, DATA_CHANGED);
                                bindings.Update_Editor_Name(obj.Name, DATA_CHANGED);
                                bindings.Update_Editor_Description(obj.Description, DATA_CHANGED);
                                bindings.Update_Editor_ShowPricingFields(obj.ShowPricingFields, DATA_CHANGED);
                                bindings.Update_Editor_ShowsPortions(obj.ShowsPortions, DATA_CHANGED);
                                bindings.Update_Editor_ErrorMessage(obj.ErrorMessage, DATA_CHANGED);
                                bindings.Update_Editor_PortionsNote(obj.PortionsNote, DATA_CHANGED);
                                bindings.Update_Editor_IsCustomPortion(obj.IsCustomPortion, DATA_CHANGED);
                                bindings.Update_Editor_PortionAmount(obj.PortionAmount, DATA_CHANGED);
                                bindings.Update_Editor_PortionError(obj.PortionError, DATA_CHANGED);
                                bindings.Update_Editor_SelectedPortionChoice(obj.SelectedPortionChoice, DATA_CHANGED);
                                bindings.Update_Editor_PortionPrice(obj.PortionPrice, DATA_CHANGED);
                                bindings.Update_Editor_Barcode(obj.Barcode, DATA_CHANGED);
                                bindings.Update_Editor_ProductTypeIndex(obj.ProductTypeIndex, DATA_CHANGED);
                                bindings.Update_Editor_TracksStock(obj.TracksStock, DATA_CHANGED);
                                bindings.Update_Editor_Stock(obj.Stock, DATA_CHANGED);
                                bindings.Update_Editor_StockHint(obj.StockHint, DATA_CHANGED);
                                bindings.Update_Editor_SelectedUnit(obj.SelectedUnit, DATA_CHANGED);
                                bindings.Update_Editor_HasNoUnits(obj.HasNoUnits, DATA_CHANGED);
                                bindings.Update_Editor_SelectedCategory(obj.SelectedCategory, DATA_CHANGED);
                                bindings.Update_Editor_HasNoCategories(obj.HasNoCategories, DATA_CHANGED);
                                bindings.Update_Editor_ReorderLevel(obj.ReorderLevel, DATA_CHANGED);
                                bindings.Update_Editor_ReorderQuantity(obj.ReorderQuantity, DATA_CHANGED);
                                bindings.Update_Editor_WholesalePrice(obj.WholesalePrice, DATA_CHANGED);
                                bindings.Update_Editor_ExpiryDate(obj.ExpiryDate, DATA_CHANGED);
                                bindings.Update_Editor_BuyingPrice(obj.BuyingPrice, DATA_CHANGED);
                                bindings.Update_Editor_RetailPrice(obj.RetailPrice, DATA_CHANGED);
                                bindings.Update_Editor_NewUnitNameChoice(obj.NewUnitNameChoice, DATA_CHANGED);
                                bindings.Update_Editor_IsNamingCustomUnit(obj.IsNamingCustomUnit, DATA_CHANGED);
                                bindings.Update_Editor_NewUnitName(obj.NewUnitName, DATA_CHANGED);
                                bindings.Update_Editor_NewUnitSymbol(obj.NewUnitSymbol, DATA_CHANGED);
                                bindings.Update_Editor_NewUnitType(obj.NewUnitType, DATA_CHANGED);
                                bindings.Update_Editor_NewUnitSplits(obj.NewUnitSplits, DATA_CHANGED);
                                bindings.Update_Editor_NewUnitError(obj.NewUnitError, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            switch(propertyName)
                            {
                                case "IsNamingUnit":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_IsNamingUnit(obj.IsNamingUnit, DATA_CHANGED);
                                    }               
                                    break;
                                case "Title":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_Title(obj.Title, DATA_CHANGED);
                                    }               
                                    break;
                                case "Name":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_Name(obj.Name, DATA_CHANGED);
                                    }               
                                    break;
                                case "Description":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_Description(obj.Description, DATA_CHANGED);
                                    }               
                                    break;
                                case "ShowPricingFields":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_ShowPricingFields(obj.ShowPricingFields, DATA_CHANGED);
                                    }               
                                    break;
                                case "ShowsPortions":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_ShowsPortions(obj.ShowsPortions, DATA_CHANGED);
                                    }               
                                    break;
                                case "ErrorMessage":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_ErrorMessage(obj.ErrorMessage, DATA_CHANGED);
                                    }               
                                    break;
                                case "PortionsNote":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_PortionsNote(obj.PortionsNote, DATA_CHANGED);
                                    }               
                                    break;
                                case "IsCustomPortion":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_IsCustomPortion(obj.IsCustomPortion, DATA_CHANGED);
                                    }               
                                    break;
                                case "PortionAmount":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_PortionAmount(obj.PortionAmount, DATA_CHANGED);
                                    }               
                                    break;
                                case "PortionError":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_PortionError(obj.PortionError, DATA_CHANGED);
                                    }               
                                    break;
                                case "SelectedPortionChoice":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_SelectedPortionChoice(obj.SelectedPortionChoice, DATA_CHANGED);
                                    }               
                                    break;
                                case "PortionPrice":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_PortionPrice(obj.PortionPrice, DATA_CHANGED);
                                    }               
                                    break;
                                case "Barcode":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_Barcode(obj.Barcode, DATA_CHANGED);
                                    }               
                                    break;
                                case "ProductTypeIndex":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_ProductTypeIndex(obj.ProductTypeIndex, DATA_CHANGED);
                                    }               
                                    break;
                                case "TracksStock":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_TracksStock(obj.TracksStock, DATA_CHANGED);
                                    }               
                                    break;
                                case "Stock":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_Stock(obj.Stock, DATA_CHANGED);
                                    }               
                                    break;
                                case "StockHint":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_StockHint(obj.StockHint, DATA_CHANGED);
                                    }               
                                    break;
                                case "SelectedUnit":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_SelectedUnit(obj.SelectedUnit, DATA_CHANGED);
                                    }               
                                    break;
                                case "HasNoUnits":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_HasNoUnits(obj.HasNoUnits, DATA_CHANGED);
                                    }               
                                    break;
                                case "SelectedCategory":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_SelectedCategory(obj.SelectedCategory, DATA_CHANGED);
                                    }               
                                    break;
                                case "HasNoCategories":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_HasNoCategories(obj.HasNoCategories, DATA_CHANGED);
                                    }               
                                    break;
                                case "ReorderLevel":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_ReorderLevel(obj.ReorderLevel, DATA_CHANGED);
                                    }               
                                    break;
                                case "ReorderQuantity":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_ReorderQuantity(obj.ReorderQuantity, DATA_CHANGED);
                                    }               
                                    break;
                                case "WholesalePrice":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_WholesalePrice(obj.WholesalePrice, DATA_CHANGED);
                                    }               
                                    break;
                                case "ExpiryDate":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_ExpiryDate(obj.ExpiryDate, DATA_CHANGED);
                                    }               
                                    break;
                                case "BuyingPrice":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_BuyingPrice(obj.BuyingPrice, DATA_CHANGED);
                                    }               
                                    break;
                                case "RetailPrice":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_RetailPrice(obj.RetailPrice, DATA_CHANGED);
                                    }               
                                    break;
                                case "NewUnitNameChoice":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_NewUnitNameChoice(obj.NewUnitNameChoice, DATA_CHANGED);
                                    }               
                                    break;
                                case "IsNamingCustomUnit":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_IsNamingCustomUnit(obj.IsNamingCustomUnit, DATA_CHANGED);
                                    }               
                                    break;
                                case "NewUnitName":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_NewUnitName(obj.NewUnitName, DATA_CHANGED);
                                    }               
                                    break;
                                case "NewUnitSymbol":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_NewUnitSymbol(obj.NewUnitSymbol, DATA_CHANGED);
                                    }               
                                    break;
                                case "NewUnitType":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_NewUnitType(obj.NewUnitType, DATA_CHANGED);
                                    }               
                                    break;
                                case "NewUnitSplits":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_NewUnitSplits(obj.NewUnitSplits, DATA_CHANGED);
                                    }               
                                    break;
                                case "NewUnitError":
                                    if (obj != null)
                                    {
                                        bindings.Update_Editor_NewUnitError(obj.NewUnitError, DATA_CHANGED);
                                    }               
                                    break;
                            }
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }
                public void UpdateChildListeners_Editor(global::Ixvinix.Windows.ViewModels.ProductEditorViewModel obj)
                {
                    if (obj != cache_Editor)
                    {
                        if (cache_Editor != null)
                        {
                            cache_Editor.PropertyChanged -= PropertyChanged_Editor;
                            cache_Editor = null;
                        }
                        if (obj != null)
                        {
                            cache_Editor = obj;
                            obj.PropertyChanged += PropertyChanged_Editor;
                        }
                    }
                }
                public void PropertyChanged_Welcome(global::System.Object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    global::Ixvinix.Windows.MainWindow.MainWindow_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propertyName = e.PropertyName;
                        global::Ixvinix.Windows.ViewModels.WelcomeViewModel obj = sender as global::Ixvinix.Windows.ViewModels.WelcomeViewModel;
                        if (string.IsNullOrEmpty(propertyName))
                        {
                            if (obj != null)
                            {
                                bindings.Update_Welcome_IsChoosing(obj.IsChoosing, DATA_CHANGED);
                                bindings.Update_Welcome_IsMakingBusiness(obj.IsMakingBusiness, DATA_CHANGED);
                                bindings.Update_Welcome_IsMakingShop(obj.IsMakingShop, DATA_CHANGED);
                                bindings.Update_Welcome_IsMakingAccount(obj.IsMakingAccount, DATA_CHANGED);
                                bindings.Update_Welcome_IsVerifying(obj.IsVerifying, DATA_CHANGED);
                                bindings.Update_Welcome_InfoMessage(obj.InfoMessage, DATA_CHANGED);
                                bindings.Update_Welcome_ErrorMessage(obj.ErrorMessage, DATA_CHANGED);
                                bindings.Update_Welcome_IsBusy(obj.IsBusy, DATA_CHANGED);
                                bindings.Update_Welcome_IsSigningIn(obj.IsSigningIn, DATA_CHANGED);
                                bindings.Update_Welcome_Code(obj.Code, DATA_CHANGED);
                                bindings.Update_Welcome_OwnerName(obj.OwnerName, DATA_CHANGED);
                                bindings.Update_Welcome_Email(obj.Email, DATA_CHANGED);
                                bindings.Update_Welcome_OwnerPhone(obj.OwnerPhone, DATA_CHANGED);
                                bindings.Update_Welcome_Password(obj.Password, DATA_CHANGED);
                                bindings.Update_Welcome_ConfirmPassword(obj.ConfirmPassword, DATA_CHANGED);
                                bindings.Update_Welcome_ShopName(obj.ShopName, DATA_CHANGED);
                                bindings.Update_Welcome_Location(obj.Location, DATA_CHANGED);
                                bindings.Update_Welcome_Phone(obj.Phone, DATA_CHANGED);
                                bindings.Update_Welcome_ShopType(obj.ShopType, DATA_CHANGED);
                                bindings.Update_Welcome_CompanyName(obj.CompanyName, DATA_CHANGED);
                                bindings.Update_Welcome_BusinessType(obj.BusinessType, DATA_CHANGED);
                                bindings.Update_Welcome_Currency(obj.Currency, DATA_CHANGED);
                                bindings.Update_Welcome_CompanyAddress(obj.CompanyAddress, DATA_CHANGED);
                                bindings.Update_Welcome_CompanyPhone(obj.CompanyPhone, DATA_CHANGED);
                                bindings.Update_Welcome_CompanyEmail(obj.CompanyEmail, DATA_CHANGED);
                                bindings.Update_Welcome_HasLocalBusiness(obj.HasLocalBusiness, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            switch(propertyName)
                            {
                                case "IsChoosing":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_IsChoosing(obj.IsChoosing, DATA_CHANGED);
                                    }               
                                    break;
                                case "IsMakingBusiness":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_IsMakingBusiness(obj.IsMakingBusiness, DATA_CHANGED);
                                    }               
                                    break;
                                case "IsMakingShop":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_IsMakingShop(obj.IsMakingShop, DATA_CHANGED);
                                    }               
                                    break;
                                case "IsMakingAccount":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_IsMakingAccount(obj.IsMakingAccount, DATA_CHANGED);
                                    }               
                                    break;
                                case "IsVerifying":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_IsVerifying(obj.IsVerifying, DATA_CHANGED);
                                    }               
                                    break;
                                case "InfoMessage":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_InfoMessage(obj.InfoMessage, DATA_CHANGED);
                                    }               
                                    break;
                                case "ErrorMessage":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_ErrorMessage(obj.ErrorMessage, DATA_CHANGED);
                                    }               
                                    break;
                                case "IsBusy":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_IsBusy(obj.IsBusy, DATA_CHANGED);
                                    }               
                                    break;
                                case "IsSigningIn":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_IsSigningIn(obj.IsSigningIn, DATA_CHANGED);
                                    }               
                                    break;
                                case "Code":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_Code(obj.Code, DATA_CHANGED);
                                    }               
                                    break;
                                case "OwnerName":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_OwnerName(obj.OwnerName, DATA_CHANGED);
                                    }               
                                    break;
                                case "Email":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_Email(obj.Email, DATA_CHANGED);
                                    }               
                                    break;
                                case "OwnerPhone":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_OwnerPhone(obj.OwnerPhone, DATA_CHANGED);
                                    }               
                                    break;
                                case "Password":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_Password(obj.Password, DATA_CHANGED);
                                    }               
                                    break;
                                case "ConfirmPassword":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_ConfirmPassword(obj.ConfirmPassword, DATA_CHANGED);
                                    }               
                                    break;
                                case "ShopName":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_ShopName(obj.ShopName, DATA_CHANGED);
                                    }               
                                    break;
                                case "Location":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_Location(obj.Location, DATA_CHANGED);
                                    }               
                                    break;
                                case "Phone":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_Phone(obj.Phone, DATA_CHANGED);
                                    }               
                                    break;
                                case "ShopType":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_ShopType(obj.ShopType, DATA_CHANGED);
                                    }               
                                    break;
                                case "CompanyName":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_CompanyName(obj.CompanyName, DATA_CHANGED);
                                    }               
                                    break;
                                case "BusinessType":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_BusinessType(obj.BusinessType, DATA_CHANGED);
                                    }               
                                    break;
                                case "Currency":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_Currency(obj.Currency, DATA_CHANGED);
                                    }               
                                    break;
                                case "CompanyAddress":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_CompanyAddress(obj.CompanyAddress, DATA_CHANGED);
                                    }               
                                    break;
                                case "CompanyPhone":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_CompanyPhone(obj.CompanyPhone, DATA_CHANGED);
                                    }               
                                    break;
                                case "CompanyEmail":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_CompanyEmail(obj.CompanyEmail, DATA_CHANGED);
                                    }               
                                    break;
                                case "HasLocalBusiness":
                                    if (obj != null)
                                    {
                                        bindings.Update_Welcome_HasLocalBusiness(obj.HasLocalBusiness, DATA_CHANGED);
                                    }               
                                    break;
                            }
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }
                public void UpdateChildListeners_Welcome(global::Ixvinix.Windows.ViewModels.WelcomeViewModel obj)
                {
                    if (obj != cache_Welcome)
                    {
                        if (cache_Welcome != null)
                        {
                            cache_Welcome.PropertyChanged -= PropertyChanged_Welcome;
                            cache_Welcome = null;
                        }
                        if (obj != null)
                        {
                            cache_Welcome = obj;
                            obj.PropertyChanged += PropertyChanged_Welcome;
                        }
                    }
                }
                public void PropertyChanged_Login(global::System.Object sender, global::System.ComponentModel.PropertyChangedEventArgs e)
                {
                    global::Ixvinix.Windows.MainWindow.MainWindow_obj1_Bindings bindings = TryGetBindingObject();
                    if (bindings != null)
                    {
                        string propertyName = e.PropertyName;
                        global::Ixvinix.Windows.ViewModels.LoginViewModel obj = sender as global::Ixvinix.Windows.ViewModels.LoginViewModel;
                        if (string.IsNullOrEmpty(propertyName))
                        {
                            if (obj != null)
                            {
                                bindings.Update_Login_Email(obj.Email, DATA_CHANGED);
                                bindings.Update_Login_Password(obj.Password, DATA_CHANGED);
                                bindings.Update_Login_TwoFactorRequired(obj.TwoFactorRequired, DATA_CHANGED);
                                bindings.Update_Login_TwoFactorCode(obj.TwoFactorCode, DATA_CHANGED);
                                bindings.Update_Login_ErrorMessage(obj.ErrorMessage, DATA_CHANGED);
                                bindings.Update_Login_IsBusy(obj.IsBusy, DATA_CHANGED);
                            }
                        }
                        else
                        {
                            switch(propertyName)
                            {
                                case "Email":
                                    if (obj != null)
                                    {
                                        bindings.Update_Login_Email(obj.Email, DATA_CHANGED);
                                    }               
                                    break;
                                case "Password":
                                    if (obj != null)
                                    {
                                        bindings.Update_Login_Password(obj.Password, DATA_CHANGED);
                                    }               
                                    break;
                                case "TwoFactorRequired":
                                    if (obj != null)
                                    {
                                        bindings.Update_Login_TwoFactorRequired(obj.TwoFactorRequired, DATA_CHANGED);
                                    }               
                                    break;
                                case "TwoFactorCode":
                                    if (obj != null)
                                    {
                                        bindings.Update_Login_TwoFactorCode(obj.TwoFactorCode, DATA_CHANGED);
                                    }               
                                    break;
                                case "ErrorMessage":
                                    if (obj != null)
                                    {
                                        bindings.Update_Login_ErrorMessage(obj.ErrorMessage, DATA_CHANGED);
                                    }               
                                    break;
                                case "IsBusy":
                                    if (obj != null)
                                    {
                                        bindings.Update_Login_IsBusy(obj.IsBusy, DATA_CHANGED);
                                    }               
                                    break;
                            }
                        }
                        bindings.CompleteUpdate(DATA_CHANGED);
                    }
                }
                public void UpdateChildListeners_Login(global::Ixvinix.Windows.ViewModels.LoginViewModel obj)
                {
                    if (obj != cache_Login)
                    {
                        if (cache_Login != null)
                        {
                            cache_Login.PropertyChanged -= PropertyChanged_Login;
                            cache_Login = null;
                        }
                        if (obj != null)
                        {
                            cache_Login = obj;
                            obj.PropertyChanged += PropertyChanged_Login;
                        }
                    }
                }
            };
        };
    };
};



#pragma warning restore 1591
