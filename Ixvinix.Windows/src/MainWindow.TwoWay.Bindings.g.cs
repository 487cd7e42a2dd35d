#pragma warning disable 1591

namespace Ixvinix.Windows
{
    partial class MainWindow : 
        global::Microsoft.UI.Xaml.Window, 
        global::Microsoft.UI.Xaml.Markup.IComponentConnector
    {

        private partial class MainWindow_obj1_Bindings :
            global::Microsoft.UI.Xaml.Markup.IComponentConnector,
            IMainWindow_Bindings
        {
            private void UpdateTwoWay_645_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Returns is null)
                    {
                        return;
                    }
                    this.dataRoot.Returns.OtherReasonText = this.obj645.Text;
                }
            }
            private void UpdateTwoWay_646_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Returns is null)
                    {
                        return;
                    }
                    this.dataRoot.Returns.RefundText = this.obj646.Text;
                }
            }
            private void UpdateTwoWay_647_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Returns is null)
                    {
                        return;
                    }
                    this.dataRoot.Returns.SelectedPaymentMethod = (string)(object)this.obj647.SelectedItem;
                }
            }
            private void UpdateTwoWay_668_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Returns is null)
                    {
                        return;
                    }
                    this.dataRoot.Returns.SearchTerm = this.obj668.Text;
                }
            }
            private void UpdateTwoWay_689_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Returns is null)
                    {
                        return;
                    }
                    this.dataRoot.Returns.ListSearch = this.obj689.Text;
                }
            }
            private void UpdateTwoWay_690_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Returns is null)
                    {
                        return;
                    }
                    this.dataRoot.Returns.ListPeriod = (string)(object)this.obj690.SelectedItem;
                }
            }
            private void UpdateTwoWay_691_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Returns is null)
                    {
                        return;
                    }
                    this.dataRoot.Returns.ListStatus = (string)(object)this.obj691.SelectedItem;
                }
            }
            private void UpdateTwoWay_692_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Returns is null)
                    {
                        return;
                    }
                    this.dataRoot.Returns.ListSort = (string)(object)this.obj692.SelectedItem;
                }
            }
            private void UpdateTwoWay_704_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Settings is null)
                    {
                        return;
                    }
                    this.dataRoot.Settings.SelectedTheme = (string)(object)this.obj704.SelectedItem;
                }
            }
            private void UpdateTwoWay_705_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Settings is null)
                    {
                        return;
                    }
                    this.dataRoot.Settings.SelectedLanguage = (string)(object)this.obj705.SelectedItem;
                }
            }
            private void UpdateTwoWay_706_IsOn()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Settings is null)
                    {
                        return;
                    }
                    this.dataRoot.Settings.ShortNumbers = this.obj706.IsOn;
                }
            }
            private void UpdateTwoWay_707_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Settings is null)
                    {
                        return;
                    }
                    this.dataRoot.Settings.SelectedPrinter = (string)(object)this.obj707.SelectedItem;
                }
            }
            private void UpdateTwoWay_709_IsChecked()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Settings is null)
                    {
                        return;
                    }
                    this.dataRoot.Settings.OpenDrawerWithReceipt = this.obj709.IsChecked.Value;
                }
            }
            private void UpdateTwoWay_714_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Settings is null)
                    {
                        return;
                    }
                    this.dataRoot.Settings.SelectedPaperWidth = (string)(object)this.obj714.SelectedItem;
                }
            }
            private void UpdateTwoWay_715_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Settings is null)
                    {
                        return;
                    }
                    this.dataRoot.Settings.SelectedDrawerPin = (string)(object)this.obj715.SelectedItem;
                }
            }
            private void UpdateTwoWay_716_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Settings is null)
                    {
                        return;
                    }
                    this.dataRoot.Settings.NetworkAddress = this.obj716.Text;
                }
            }
            private void UpdateTwoWay_726_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Account is null)
                    {
                        return;
                    }
                    this.dataRoot.Account.SelectedPermissionMember = (global::Ixvinix.Windows.ViewModels.MemberRow)(object)this.obj726.SelectedItem;
                }
            }
            private void UpdateTwoWay_788_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Account is null)
                    {
                        return;
                    }
                    this.dataRoot.Account.ProfileName = this.obj788.Text;
                }
            }
            private void UpdateTwoWay_802_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Shops is null)
                    {
                        return;
                    }
                    this.dataRoot.Shops.Name = this.obj802.Text;
                }
            }
            private void UpdateTwoWay_803_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Shops is null)
                    {
                        return;
                    }
                    this.dataRoot.Shops.Type = (string)(object)this.obj803.SelectedItem;
                }
            }
            private void UpdateTwoWay_804_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Shops is null)
                    {
                        return;
                    }
                    this.dataRoot.Shops.Location = this.obj804.Text;
                }
            }
            private void UpdateTwoWay_805_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Shops is null)
                    {
                        return;
                    }
                    this.dataRoot.Shops.PhoneNumber = this.obj805.Text;
                }
            }
            private void UpdateTwoWay_806_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Shops is null)
                    {
                        return;
                    }
                    this.dataRoot.Shops.Currency = (string)(object)this.obj806.SelectedItem;
                }
            }
            private void UpdateTwoWay_807_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Shops is null)
                    {
                        return;
                    }
                    this.dataRoot.Shops.Email = this.obj807.Text;
                }
            }
            private void UpdateTwoWay_808_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Shops is null)
                    {
                        return;
                    }
                    this.dataRoot.Shops.TaxNumber = this.obj808.Text;
                }
            }
            private void UpdateTwoWay_809_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Shops is null)
                    {
                        return;
                    }
                    this.dataRoot.Shops.ReceiptFooter = this.obj809.Text;
                }
            }
            private void UpdateTwoWay_829_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Account is null)
                    {
                        return;
                    }
                    this.dataRoot.Account.CompanyName = this.obj829.Text;
                }
            }
            private void UpdateTwoWay_830_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Account is null)
                    {
                        return;
                    }
                    this.dataRoot.Account.CompanyPhone = this.obj830.Text;
                }
            }
            private void UpdateTwoWay_831_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Account is null)
                    {
                        return;
                    }
                    this.dataRoot.Account.CompanyEmail = this.obj831.Text;
                }
            }
            private void UpdateTwoWay_832_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Account is null)
                    {
                        return;
                    }
                    this.dataRoot.Account.CompanyAddress = this.obj832.Text;
                }
            }
            private void UpdateTwoWay_833_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Account is null)
                    {
                        return;
                    }
                    this.dataRoot.Account.CompanyTaxNumber = this.obj833.Text;
                }
            }
            private void UpdateTwoWay_834_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Account is null)
                    {
                        return;
                    }
                    this.dataRoot.Account.CompanyReceiptFooter = this.obj834.Text;
                }
            }
            private void UpdateTwoWay_853_IsOn()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Backup is null)
                    {
                        return;
                    }
                    this.dataRoot.Backup.ProblemsOnly = this.obj853.IsOn;
                }
            }
            private void UpdateTwoWay_871_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Backup is null)
                    {
                        return;
                    }
                    this.dataRoot.Backup.SelectedInterval = (string)(object)this.obj871.SelectedItem;
                }
            }
            private void UpdateTwoWay_892_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Trash is null)
                    {
                        return;
                    }
                    this.dataRoot.Trash.SelectedType = (string)(object)this.obj892.SelectedItem;
                }
            }
            private void UpdateTwoWay_902_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Wakala is null)
                    {
                        return;
                    }
                    this.dataRoot.Wakala.SelectedPeriod = (string)(object)this.obj902.SelectedItem;
                }
            }
            private void UpdateTwoWay_924_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Wakala is null)
                    {
                        return;
                    }
                    this.dataRoot.Wakala.SelectedPeriod = (string)(object)this.obj924.SelectedItem;
                }
            }
            private void UpdateTwoWay_928_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Wakala is null)
                    {
                        return;
                    }
                    this.dataRoot.Wakala.NewWalletName = this.obj928.Text;
                }
            }
            private void UpdateTwoWay_962_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Wakala is null)
                    {
                        return;
                    }
                    this.dataRoot.Wakala.EmployeeName = this.obj962.Text;
                }
            }
            private void UpdateTwoWay_963_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Wakala is null)
                    {
                        return;
                    }
                    this.dataRoot.Wakala.ShiftLabel = this.obj963.Text;
                }
            }
            private void UpdateTwoWay_993_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Notifications is null)
                    {
                        return;
                    }
                    this.dataRoot.Notifications.MessageTitle = this.obj993.Text;
                }
            }
            private void UpdateTwoWay_994_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Notifications is null)
                    {
                        return;
                    }
                    this.dataRoot.Notifications.MessageBody = this.obj994.Text;
                }
            }
            private void UpdateTwoWay_1021_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Loyalty is null)
                    {
                        return;
                    }
                    this.dataRoot.Loyalty.SearchTerm = this.obj1021.Text;
                }
            }
            private void UpdateTwoWay_1022_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Loyalty is null)
                    {
                        return;
                    }
                    this.dataRoot.Loyalty.Selected = (global::Ixvinix.Windows.ViewModels.LoyaltyMemberRow)(object)this.obj1022.SelectedItem;
                }
            }
            private void UpdateTwoWay_1031_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Loyalty is null)
                    {
                        return;
                    }
                    this.dataRoot.Loyalty.Kind = (string)(object)this.obj1031.SelectedItem;
                }
            }
            private void UpdateTwoWay_1032_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Loyalty is null)
                    {
                        return;
                    }
                    this.dataRoot.Loyalty.PointsText = this.obj1032.Text;
                }
            }
            private void UpdateTwoWay_1033_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Loyalty is null)
                    {
                        return;
                    }
                    this.dataRoot.Loyalty.Note = this.obj1033.Text;
                }
            }
            private void UpdateTwoWay_1043_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.ShiftHistory is null)
                    {
                        return;
                    }
                    this.dataRoot.ShiftHistory.Selected = (global::Ixvinix.Windows.ViewModels.ShiftHistoryRow)(object)this.obj1043.SelectedItem;
                }
            }
            private void UpdateTwoWay_1068_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.ExpenseCategories is null)
                    {
                        return;
                    }
                    this.dataRoot.ExpenseCategories.Selected = (global::Ixvinix.Windows.ViewModels.ExpenseCategoryRow)(object)this.obj1068.SelectedItem;
                }
            }
            private void UpdateTwoWay_1070_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.ExpenseCategories is null)
                    {
                        return;
                    }
                    this.dataRoot.ExpenseCategories.Name = this.obj1070.Text;
                }
            }
            private void UpdateTwoWay_1071_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.ExpenseCategories is null)
                    {
                        return;
                    }
                    this.dataRoot.ExpenseCategories.Description = this.obj1071.Text;
                }
            }
            private void UpdateTwoWay_1086_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Transfers is null)
                    {
                        return;
                    }
                    this.dataRoot.Transfers.SelectedDestination = (global::Ixvinix.Application.Auth.SessionShop)(object)this.obj1086.SelectedItem;
                }
            }
            private void UpdateTwoWay_1087_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Transfers is null)
                    {
                        return;
                    }
                    this.dataRoot.Transfers.Note = this.obj1087.Text;
                }
            }
            private void UpdateTwoWay_1104_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Transfers is null)
                    {
                        return;
                    }
                    this.dataRoot.Transfers.SearchTerm = this.obj1104.Text;
                }
            }
            private void UpdateTwoWay_1122_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Debts is null)
                    {
                        return;
                    }
                    this.dataRoot.Debts.SelectedDebtor = (global::Ixvinix.Windows.ViewModels.DebtorRow)(object)this.obj1122.SelectedItem;
                }
            }
            private void UpdateTwoWay_1143_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Debts is null)
                    {
                        return;
                    }
                    this.dataRoot.Debts.AmountText = this.obj1143.Text;
                }
            }
            private void UpdateTwoWay_1144_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Debts is null)
                    {
                        return;
                    }
                    this.dataRoot.Debts.SelectedPaymentMethod = (global::Ixvinix.Application.Sales.PaymentMethodOption)(object)this.obj1144.SelectedItem;
                }
            }
            private void UpdateTwoWay_1157_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Debts is null)
                    {
                        return;
                    }
                    this.dataRoot.Debts.SelectedView = (string)(object)this.obj1157.SelectedItem;
                }
            }
            private void UpdateTwoWay_1161_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Quotations is null)
                    {
                        return;
                    }
                    this.dataRoot.Quotations.SelectedCustomer = (global::Ixvinix.Application.Sales.CustomerRecord)(object)this.obj1161.SelectedItem;
                }
            }
            private void UpdateTwoWay_1162_Date()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Quotations is null)
                    {
                        return;
                    }
                    this.dataRoot.Quotations.ValidUntil = this.obj1162.Date;
                }
            }
            private void UpdateTwoWay_1163_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Quotations is null)
                    {
                        return;
                    }
                    this.dataRoot.Quotations.DiscountText = this.obj1163.Text;
                }
            }
            private void UpdateTwoWay_1164_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Quotations is null)
                    {
                        return;
                    }
                    this.dataRoot.Quotations.Note = this.obj1164.Text;
                }
            }
            private void UpdateTwoWay_1184_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Quotations is null)
                    {
                        return;
                    }
                    this.dataRoot.Quotations.SearchTerm = this.obj1184.Text;
                }
            }
            private void UpdateTwoWay_1212_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.PurchaseReturns is null)
                    {
                        return;
                    }
                    this.dataRoot.PurchaseReturns.SelectedSupplier = (global::Ixvinix.Application.Purchasing.SupplierRecord)(object)this.obj1212.SelectedItem;
                }
            }
            private void UpdateTwoWay_1213_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.PurchaseReturns is null)
                    {
                        return;
                    }
                    this.dataRoot.PurchaseReturns.SelectedPurchase = (string)(object)this.obj1213.SelectedItem;
                }
            }
            private void UpdateTwoWay_1215_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.PurchaseReturns is null)
                    {
                        return;
                    }
                    this.dataRoot.PurchaseReturns.SelectedReason = (string)(object)this.obj1215.SelectedItem;
                }
            }
            private void UpdateTwoWay_1216_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.PurchaseReturns is null)
                    {
                        return;
                    }
                    this.dataRoot.PurchaseReturns.OtherReasonText = this.obj1216.Text;
                }
            }
            private void UpdateTwoWay_1217_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.PurchaseReturns is null)
                    {
                        return;
                    }
                    this.dataRoot.PurchaseReturns.RefundText = this.obj1217.Text;
                }
            }
            private void UpdateTwoWay_1218_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.PurchaseReturns is null)
                    {
                        return;
                    }
                    this.dataRoot.PurchaseReturns.SelectedPaymentMethod = (string)(object)this.obj1218.SelectedItem;
                }
            }
            private void UpdateTwoWay_1239_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.PurchaseReturns is null)
                    {
                        return;
                    }
                    this.dataRoot.PurchaseReturns.SearchTerm = this.obj1239.Text;
                }
            }
            private void UpdateTwoWay_1260_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.PurchaseReturns is null)
                    {
                        return;
                    }
                    this.dataRoot.PurchaseReturns.ListSearch = this.obj1260.Text;
                }
            }
            private void UpdateTwoWay_1261_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.PurchaseReturns is null)
                    {
                        return;
                    }
                    this.dataRoot.PurchaseReturns.ListPeriod = (string)(object)this.obj1261.SelectedItem;
                }
            }
            private void UpdateTwoWay_1262_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.PurchaseReturns is null)
                    {
                        return;
                    }
                    this.dataRoot.PurchaseReturns.ListStatus = (string)(object)this.obj1262.SelectedItem;
                }
            }
            private void UpdateTwoWay_1263_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.PurchaseReturns is null)
                    {
                        return;
                    }
                    this.dataRoot.PurchaseReturns.ListSort = (string)(object)this.obj1263.SelectedItem;
                }
            }
            private void UpdateTwoWay_1273_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.StockCounts is null)
                    {
                        return;
                    }
                    this.dataRoot.StockCounts.Note = this.obj1273.Text;
                }
            }
            private void UpdateTwoWay_1289_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.StockCounts is null)
                    {
                        return;
                    }
                    this.dataRoot.StockCounts.SearchTerm = this.obj1289.Text;
                }
            }
            private void UpdateTwoWay_1347_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.StockAdjustments is null)
                    {
                        return;
                    }
                    this.dataRoot.StockAdjustments.ListSearch = this.obj1347.Text;
                }
            }
            private void UpdateTwoWay_1348_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.StockAdjustments is null)
                    {
                        return;
                    }
                    this.dataRoot.StockAdjustments.ListPeriod = (string)(object)this.obj1348.SelectedItem;
                }
            }
            private void UpdateTwoWay_1349_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.StockAdjustments is null)
                    {
                        return;
                    }
                    this.dataRoot.StockAdjustments.ListReason = (global::Ixvinix.Windows.ViewModels.StockReasonChoice)(object)this.obj1349.SelectedItem;
                }
            }
            private void UpdateTwoWay_1350_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.StockAdjustments is null)
                    {
                        return;
                    }
                    this.dataRoot.StockAdjustments.ListDirection = (string)(object)this.obj1350.SelectedItem;
                }
            }
            private void UpdateTwoWay_1358_SelectedItem()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.BarcodeLabels is null)
                    {
                        return;
                    }
                    this.dataRoot.BarcodeLabels.SelectedSize = (global::Ixvinix.Application.Catalog.LabelSize)(object)this.obj1358.SelectedItem;
                }
            }
            private void UpdateTwoWay_1359_IsChecked()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.BarcodeLabels is null)
                    {
                        return;
                    }
                    this.dataRoot.BarcodeLabels.ShowName = this.obj1359.IsChecked.Value;
                }
            }
            private void UpdateTwoWay_1360_IsChecked()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.BarcodeLabels is null)
                    {
                        return;
                    }
                    this.dataRoot.BarcodeLabels.ShowPrice = this.obj1360.IsChecked.Value;
                }
            }
            private void UpdateTwoWay_1375_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.BarcodeLabels is null)
                    {
                        return;
                    }
                    this.dataRoot.BarcodeLabels.SearchTerm = this.obj1375.Text;
                }
            }
            private void UpdateTwoWay_1395_IsChecked()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.ProductImport is null)
                    {
                        return;
                    }
                    this.dataRoot.ProductImport.ShowSkippedOnly = this.obj1395.IsChecked.Value;
                }
            }
            private void UpdateTwoWay_1415_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Categories is null)
                    {
                        return;
                    }
                    this.dataRoot.Categories.SearchTerm = this.obj1415.Text;
                }
            }
            private void UpdateTwoWay_1418_Text()
            {
                if (this.initialized)
                {
                    if (this.dataRoot is null || this.dataRoot.Categories is null)
                    {
                        return;
                    }
                    this.dataRoot.Categories.FormName = this.obj1418.Text;
                }
            }
        }
    }
}

#pragma warning restore 1591
