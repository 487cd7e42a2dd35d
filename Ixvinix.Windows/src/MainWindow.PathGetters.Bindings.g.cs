using System.Collections.ObjectModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Markup;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    private partial class MainWindow_obj1_Bindings : IComponentConnector, IMainWindow_Bindings
    {
        /// <summary>
        /// No element in this window needs its own binding connector, so every connection id gets
        /// null.
        /// </summary>
        public IComponentConnector? GetBindingConnector(int connectionId, object target)
            => null;

        public void Initialize()
        {
            // Initialize is idempotent: once Update has run it does nothing until StopTracking
            // clears the flag. Activated and Loading can both fire, and only the first of them
            // triggers a refresh.
            if (!initialized)
                Update();
        }

        public void Update()
        {
            // Every path is re-read on each call; NOT_PHASED is passed through unchanged, so this
            // refresh does not split work across render phases.
            Update_(dataRoot, NOT_PHASED);
            // The flag is set only after the refresh has run, so a throw while reading any path
            // leaves the bindings uninitialized and the next Activated or Loading call tries
            // again.
            initialized = true;
        }

        public void StopTracking()
        {
            bindingsTracking.ReleaseAllListeners();
            // Clearing the flag after releasing listeners means the next Initialize, from either
            // Activated or Loading, performs a full refresh instead of being skipped.
            initialized = false;
        }

        public void DisconnectUnloadedObject(int connectionId)
            => throw new ArgumentException("No unloadable elements to disconnect.");

        public bool SetDataRoot(object newDataRoot)
        {
            // Listeners are released before the null check, so passing null still detaches
            // tracking from the old root while keeping the old dataRoot reference in place.
            bindingsTracking.ReleaseAllListeners();
            // A null root is refused with false and leaves dataRoot unchanged, so the TryGet
            // helpers keep reading the previous window.
            if (newDataRoot is null)
                return false;
            // The WinRT cast is used instead of a plain C# cast because the root may arrive as a
            // projected WinRT object rather than a managed MainWindow.
            dataRoot = WinRT.CastExtensions.As<MainWindow>(newDataRoot);
            return true;
        }

        public void Activated(object obj, WindowActivatedEventArgs data)
        {
            Initialize();
        }

        public void Loading(FrameworkElement src, object data)
        {
            Initialize();
        }

        // Resolves one step of a binding path: succeeds only when the
        // previous step succeeded and produced a non-null source.
        private static bool Read<TSource, TValue>(
            bool found,
            TSource? source,
            Func<TSource, TValue> read,
            out TValue val)
            where TSource : class
        {
            // The found flag is threaded through each step, so a null anywhere earlier in the path
            // makes every later step fail without evaluating read. For example, a null Purchases
            // makes TotalAmount report false rather than throwing.
            if (found && source is not null)
            {
                // The read delegate may itself return null, for example a null message string;
                // that still counts as success, and only the next step in the path turns a null
                // source into failure.
                val = read(source);
                return true;
            }
            // On failure the out value is the type's default (false, 0, null or the first enum
            // value); callers must check the return value before using it.
            val = default!;
            return false;
        }

        private bool TryGet_Shift_IsOpen(out bool val)
            => Read(TryGet_Shift(out var source), source, x => x.IsOpen, out val);

        private bool TryGet_Shift(out ShiftViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Shift, out val);

        private bool TryGet_(out MainWindow val)
        {
            // The root step always reports success, even before SetDataRoot has assigned a window;
            // a null dataRoot is caught by the next Read because its source is null.
            val = dataRoot;
            return true;
        }

        private bool TryGet_Welcome_InfoMessage(out string? val)
            => Read(TryGet_Welcome(out var source), source, x => x.InfoMessage, out val);

        private bool TryGet_Welcome(out WelcomeViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Welcome, out val);

        private bool TryGet_Welcome_ErrorMessage(out string? val)
            => Read(TryGet_Welcome(out var source), source, x => x.ErrorMessage, out val);

        private bool TryGet_Login_ErrorMessage(out string? val)
            => Read(TryGet_Login(out var source), source, x => x.ErrorMessage, out val);

        private bool TryGet_Login(out LoginViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Login, out val);

        private bool TryGet_Welcome_HasLocalBusiness(out bool val)
            => Read(TryGet_Welcome(out var source), source, x => x.HasLocalBusiness, out val);

        private bool TryGet_History_HasSelection(out bool val)
            => Read(TryGet_History(out var source), source, x => x.HasSelection, out val);

        private bool TryGet_History(out SaleHistoryViewModel? val)
            => Read(TryGet_(out var root), root, x => x.History, out val);

        private bool TryGet_History_LockedText(out string? val)
            => Read(TryGet_History(out var source), source, x => x.LockedText, out val);

        private bool TryGet_History_SortBy(out SaleSortBy val)
            => Read(TryGet_History(out var source), source, x => x.SortBy, out val);

        private bool TryGet_History_Status(out SaleStatusFilter val)
            => Read(TryGet_History(out var source), source, x => x.Status, out val);

        private bool TryGet_History_Period(out SalePeriod val)
            => Read(TryGet_History(out var source), source, x => x.Period, out val);

        private bool TryGet_Units_IsAdding(out bool val)
            => Read(TryGet_Units(out var source), source, x => x.IsAdding, out val);

        private bool TryGet_Units(out UnitsViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Units, out val);

        private bool TryGet_Access_Session(out SessionState? val)
            => Read(TryGet_Access(out var source), source, x => x.Session, out val);

        private bool TryGet_Access(out Access? val)
            => Read(TryGet_(out var root), root, x => x.Access, out val);

        private bool TryGet_Inventory_SelectedStockFilter(out StockStatus val)
            => Read(TryGet_Inventory(out var source), source, x => x.SelectedStockFilter, out val);

        private bool TryGet_Inventory(out InventoryViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Inventory, out val);

        private bool TryGet_Purchases_OwedNotice(out string? val)
            => Read(TryGet_Purchases(out var source), source, x => x.OwedNotice, out val);

        private bool TryGet_Purchases(out PurchasesViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Purchases, out val);

        private bool TryGet_Purchases_TotalAmount(out decimal val)
            => Read(TryGet_Purchases(out var source), source, x => x.TotalAmount, out val);

        private bool TryGet_Purchases_TaxAmount(out decimal val)
            => Read(TryGet_Purchases(out var source), source, x => x.TaxAmount, out val);

        private bool TryGet_Purchases_Subtotal(out decimal val)
            => Read(TryGet_Purchases(out var source), source, x => x.Subtotal, out val);

        private bool TryGet_Purchases_HasLines(out bool val)
            => Read(TryGet_Purchases(out var source), source, x => x.HasLines, out val);

        private bool TryGet_Purchases_StatusMessage(out string? val)
            => Read(TryGet_Purchases(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_Reports_StatusMessage(out string? val)
            => Read(TryGet_Reports(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_Reports(out ReportsViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Reports, out val);

        private bool TryGet_Reports_ReportTitle(out string? val)
            => Read(TryGet_Reports(out var source), source, x => x.ReportTitle, out val);

        private bool TryGet_Reports_ReportMessage(out string? val)
            => Read(TryGet_Reports(out var source), source, x => x.ReportMessage, out val);

        private bool TryGet_Reports_ReportPlanNote(out string? val)
            => Read(TryGet_Reports(out var source), source, x => x.ReportPlanNote, out val);

        private bool TryGet_Expenses_Period(out SalePeriod val)
            => Read(TryGet_Expenses(out var source), source, x => x.Period, out val);

        private bool TryGet_Expenses(out ExpensesViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Expenses, out val);

        private bool TryGet_Returns_LinesTotal(out decimal val)
            => Read(TryGet_Returns(out var source), source, x => x.LinesTotal, out val);

        private bool TryGet_Returns(out ReturnsViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Returns, out val);

        private bool TryGet_Returns_HasLines(out bool val)
            => Read(TryGet_Returns(out var source), source, x => x.HasLines, out val);

        private bool TryGet_Returns_StatusMessage(out string? val)
            => Read(TryGet_Returns(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_Settings_PrinterHint(out string? val)
            => Read(TryGet_Settings(out var source), source, x => x.PrinterHint, out val);

        private bool TryGet_Settings(out SettingsViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Settings, out val);

        private bool TryGet_Settings_PrinterStatus(out string? val)
            => Read(TryGet_Settings(out var source), source, x => x.PrinterStatus, out val);

        private bool TryGet_Account_ServerMessage(out string? val)
            => Read(TryGet_Account(out var source), source, x => x.ServerMessage, out val);

        private bool TryGet_Account(out AccountViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Account, out val);

        private bool TryGet_Account_StatusMessage(out string? val)
            => Read(TryGet_Account(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_Devices_Message(out string? val)
            => Read(TryGet_Devices(out var source), source, x => x.Message, out val);

        private bool TryGet_Devices(out DevicesViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Devices, out val);

        private bool TryGet_Plans_StatusMessage(out string? val)
            => Read(TryGet_Plans(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_Plans(out PlansViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Plans, out val);

        private bool TryGet_Shops_BrandingAllowed(out bool val)
            => Read(TryGet_Shops(out var source), source, x => x.BrandingAllowed, out val);

        private bool TryGet_Shops(out ShopsViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Shops, out val);

        private bool TryGet_Shops_FormError(out string? val)
            => Read(TryGet_Shops(out var source), source, x => x.FormError, out val);

        private bool TryGet_Shops_StatusMessage(out string? val)
            => Read(TryGet_Shops(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_Account_CanEditCompany(out bool val)
            => Read(TryGet_Account(out var source), source, x => x.CanEditCompany, out val);

        private bool TryGet_Backup_StatusMessage(out string? val)
            => Read(TryGet_Backup(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_Backup(out BackupViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Backup, out val);

        private bool TryGet_Shell_SyncShops_Count(out int val)
            => Read(TryGet_Shell_SyncShops(out var source), source, x => x.Count, out val);

        private bool TryGet_Shell_SyncShops(out ObservableCollection<SyncShopGroup>? val)
            => Read(TryGet_Shell(out var source), source, x => x.SyncShops, out val);

        private bool TryGet_Shell(out ShellViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Shell, out val);

        private bool TryGet_Backup_History_Count(out int val)
            => Read(TryGet_Backup_History(out var source), source, x => x.Count, out val);

        private bool TryGet_Backup_History(out ObservableCollection<SyncRunRow>? val)
            => Read(TryGet_Backup(out var source), source, x => x.History, out val);

        private bool TryGet_Shell_SyncPercent(out int? val)
            => Read(TryGet_Shell(out var source), source, x => x.SyncPercent, out val);

        private bool TryGet_Trash_StatusMessage(out string? val)
            => Read(TryGet_Trash(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_Trash(out TrashViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Trash, out val);

        private bool TryGet_Wakala_WalletMoves_Count(out int val)
            => Read(TryGet_Wakala_WalletMoves(out var source), source, x => x.Count, out val);

        private bool TryGet_Wakala_WalletMoves(out ObservableCollection<WakalaReportLine>? val)
            => Read(TryGet_Wakala(out var source), source, x => x.WalletMoves, out val);

        private bool TryGet_Wakala(out WakalaViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Wakala, out val);

        private bool TryGet_Wakala_ErrorMessage(out string? val)
            => Read(TryGet_Wakala(out var source), source, x => x.ErrorMessage, out val);

        private bool TryGet_Wakala_StatusMessage(out string? val)
            => Read(TryGet_Wakala(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_Wakala_HasNoShift(out bool val)
            => Read(TryGet_Wakala(out var source), source, x => x.HasNoShift, out val);

        private bool TryGet_Wakala_Movements_Count(out int val)
            => Read(TryGet_Wakala_Movements(out var source), source, x => x.Count, out val);

        private bool TryGet_Wakala_Movements(out ObservableCollection<WakalaMovementRow>? val)
            => Read(TryGet_Wakala(out var source), source, x => x.Movements, out val);

        private bool TryGet_Notifications_HasAttached(out bool val)
            => Read(TryGet_Notifications(out var source), source, x => x.HasAttached, out val);

        private bool TryGet_Notifications(out NotificationsViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Notifications, out val);

        private bool TryGet_Notifications_MessageError(out string? val)
            => Read(TryGet_Notifications(out var source), source, x => x.MessageError, out val);

        private bool TryGet_Notifications_StatusMessage(out string? val)
            => Read(TryGet_Notifications(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_Loyalty_StatusMessage(out string? val)
            => Read(TryGet_Loyalty(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_Loyalty(out LoyaltyViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Loyalty, out val);

        private bool TryGet_Loyalty_FormError(out string? val)
            => Read(TryGet_Loyalty(out var source), source, x => x.FormError, out val);

        private bool TryGet_ShiftHistory_StatusMessage(out string? val)
            => Read(TryGet_ShiftHistory(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_ShiftHistory(out ShiftHistoryViewModel? val)
            => Read(TryGet_(out var root), root, x => x.ShiftHistory, out val);

        private bool TryGet_ShiftHistory_VarianceText(out string? val)
            => Read(TryGet_ShiftHistory(out var source), source, x => x.VarianceText, out val);

        private bool TryGet_ExpenseCategories_StatusMessage(out string? val)
            => Read(TryGet_ExpenseCategories(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_ExpenseCategories(out ExpenseCategoriesViewModel? val)
            => Read(TryGet_(out var root), root, x => x.ExpenseCategories, out val);

        private bool TryGet_ExpenseCategories_FormError(out string? val)
            => Read(TryGet_ExpenseCategories(out var source), source, x => x.FormError, out val);

        private bool TryGet_Transfers_HasLines(out bool val)
            => Read(TryGet_Transfers(out var source), source, x => x.HasLines, out val);

        private bool TryGet_Transfers(out TransfersViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Transfers, out val);

        private bool TryGet_Transfers_StatusMessage(out string? val)
            => Read(TryGet_Transfers(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_Debts_StatusMessage(out string? val)
            => Read(TryGet_Debts(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_Debts(out DebtsViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Debts, out val);

        private bool TryGet_Debts_PaymentError(out string? val)
            => Read(TryGet_Debts(out var source), source, x => x.PaymentError, out val);

        private bool TryGet_Quotations_HasLines(out bool val)
            => Read(TryGet_Quotations(out var source), source, x => x.HasLines, out val);

        private bool TryGet_Quotations(out QuotationsViewModel? val)
            => Read(TryGet_(out var root), root, x => x.Quotations, out val);

        private bool TryGet_Quotations_StatusMessage(out string? val)
            => Read(TryGet_Quotations(out var source), source, x => x.StatusMessage, out val);

        private bool TryGet_PurchaseReturns_PurchaseHint(out string? val)
            => Read(TryGet_PurchaseReturns(out var source), source, x => x.PurchaseHint, out val);

        private bool TryGet_PurchaseReturns(out PurchaseReturnsViewModel? val)
            => Read(TryGet_(out var root), root, x => x.PurchaseReturns, out val);

        private bool TryGet_PurchaseReturns_LinesTotal(out decimal val)
            => Read(TryGet_PurchaseReturns(out var source), source, x => x.LinesTotal, out val);
    }
}
