using Ixvinix.Application.Auth;

namespace Ixvinix.Windows.ViewModels;

/// <summary>Which screen is reachable given the admission profile and the resolved access.</summary>
/// <remarks>
/// A wakala cashier's rail is the wakala board. Goods screens stay shut there, and the gate
/// is pinned here rather than left to the back end: even with every goods permission
/// granted, this posture is narrower than the permission set.
///
/// A goods cashier never sees the wakala screens either: goods shifts do not record
/// wakala movements.
///
/// Past that, the screen requires the permission its reads and its writes are both gated on.
///
/// Trash and Transfers sit further out: both need a signed-in account, so neither opens
/// while the device has never signed in.
/// </remarks>
public static class ScreenPermissions
{
    /// <summary>
    /// Screens a goods cashier is turned away from.
    /// </summary>
    private static readonly HashSet<string> WakalaScreens = new(StringComparer.Ordinal)
    {
        "Wakala", "WakalaWallets", "WakalaHistory", "WakalaReports",
    };

    /// <summary>
    /// Screens a wakala cashier is turned away from. Trash and Transfers are here as well as in
    /// NeedsAccount, so on the wakala board they stay shut whatever the sign-in state.
    /// </summary>
    private static readonly HashSet<string> Goods = new(StringComparer.Ordinal)
    {
        "Sell", "Sales", "Quotations", "Returns", "Customers", "Debts", "Loyalty",
        "Catalogue", "Categories", "Units", "Import", "BarcodeLabels",
        "Inventory", "StockCounts", "StockAdjustments", "Reorder", "Transfers",
        "Purchases", "PurchaseReturns", "Suppliers",
        "Expenses", "ExpenseCategories", "ShiftHistory", "Taxes", "PaymentMethods",
        "Reports", "Backup", "Trash",
    };

    // The queue behind Transfers would present as "nothing to receive" while the device
    // has never signed in, when the truth is that nothing has been looked at yet.
    private static readonly HashSet<string> NeedsAccount = new(StringComparer.Ordinal)
    {
        "Trash", "Transfers",
    };

    /// <summary>
    /// The permission each screen requires. A screen not listed here needs none.
    /// </summary>
    private static readonly Dictionary<string, string> Required = new(StringComparer.Ordinal)
    {
        ["Sell"]          = "CREATE_SALES",
        ["Sales"]         = "VIEW_SALES",
        ["Quotations"]    = "VIEW_QUOTATIONS",
        ["Returns"]       = "VIEW_SALERETURNS",
        ["Customers"]     = "VIEW_CUSTOMERS",
        ["Debts"]         = "VIEW_SALES",
        ["Loyalty"]       = "VIEW_LOYALTYTRANSACTIONS",
        ["Catalogue"]     = "VIEW_PRODUCTS",
        ["Categories"]    = "VIEW_PRODUCTCATEGORIES",
        ["Units"]         = "VIEW_PRODUCTUNITS",
        ["Import"]        = "CREATE_PRODUCTS",
        ["BarcodeLabels"] = "VIEW_PRODUCTS",
        ["Inventory"]     = "VIEW_STOCKADJUSTMENTS",
        ["StockCounts"]   = "VIEW_STOCKCOUNTS",
        ["StockAdjustments"] = "VIEW_STOCKADJUSTMENTS",
        //  Reorder's Create is gated on CREATE_PURCHASES and is the whole point of
        //  the screen — writing the purchases the low stock asks for.
        ["Reorder"]       = "CREATE_PURCHASES",
        ["Transfers"]     = "VIEW_STOCKTRANSFERS",
        ["Purchases"]        = "VIEW_PURCHASES",
        ["PurchaseReturns"]  = "VIEW_PURCHASERETURNS",
        ["Suppliers"]        = "VIEW_SUPPLIERS",
        ["Expenses"]         = "VIEW_EXPENSES",
        ["ExpenseCategories"]= "VIEW_EXPENSECATEGORIES",
        //  "Was taken at this till" — ShiftsController is permission-gated by its surface
        //  and has no goods-location scope at all, so the screen needs this permission.
        ["ShiftHistory"]     = "VIEW_SHIFTS",
        ["Taxes"]            = "VIEW_TAXES",
        ["PaymentMethods"]   = "VIEW_PAYMENTMETHODS",
        ["Reports"]          = "VIEW_REPORTS",
        ["Backup"]           = "VIEW_SYNCMETADATA",
        ["Trash"]            = "VIEW_TRASH",

        //  The account is the only authority here. Listed so that this table and the
        //  gate see a complete account surface.
        ["Company"]          = "VIEW_COMPANIES",
        ["Shops"]            = "VIEW_SHOPS",

        //  The wakala board's screens, each gated on the permission its writes need.
        ["Wakala"]           = "CREATE_WAKALASHIFTS",
        ["WakalaWallets"]    = "CREATE_WAKALAWALLETS",
        ["WakalaHistory"]    = "CREATE_WAKALASHIFTS",
        ["WakalaReports"]    = "CREATE_WAKALASHIFTS",
    };

    /// <summary>
    /// Shorthand for the goods side: a caller that passes no flag is treated as the till, so wakala
    /// screens return false.
    /// </summary>
    public static bool MayOpen(SessionState session, string tag) => MayOpen(session, tag, false);

    /// <summary>
    /// One gate per side. The till only asks goods questions, the wakala board only wakala
    /// ones: a wakala cashier holding CREATE_SALES must not be able to reach Sell merely
    /// because the permission allows it.
    /// </summary>
    public static bool MayOpen(SessionState session, string tag, bool wakala)
    {
        // A null session throws rather than reading as "no permissions", so a wiring slip surfaces
        // instead of quietly shutting every screen.
        ArgumentNullException.ThrowIfNull(session);

        // The side check runs first, so no permission and no sign-in state can reopen a screen
        // belonging to the other side. A tag in neither set, such as Company, passes on to the
        // later checks on both sides.
        if (wakala ? Goods.Contains(tag) : WakalaScreens.Contains(tag))
        {
            return false;
        }

        // A cached webToken may outlive the account behind it (role deleted, or
        // membership pulled, while the device never signed in).
        if (!session.IsSignedIn && NeedsAccount.Contains(tag))
        {
            // This sits before the permission lookup because a cached session may still report
            // VIEW_TRASH or VIEW_STOCKTRANSFERS for an account that no longer holds them.
            return false;
        }

        // An unlisted tag, including a misspelt one, opens for everyone, since matching is ordinal
        // and case-sensitive. For example, "sell" opens while "Sell" needs CREATE_SALES.
        return !Required.TryGetValue(tag, out var permission) || session.Can(permission);
    }
}
