/*
 * Holds the fixed list of reports and decides which of them a till lists. For keeps only reports
 * marked OnTill, drops reports about goods when the business is a wakala, and drops any report
 * whose tier is above the plan's rank. It then sorts what is left by category. Rank turns a
 * session plan into that number, and Find looks a report up by its exact key. CategoryLabel gives
 * the group heading and falls back to the supplier label for any category it does not name.
 */
using Ixvinix.Application.Auth;

namespace Ixvinix.Application.Reports;

/// <summary>Every report the till can run, grouped the way a shopkeeper asks questions.</summary>
public static class ReportCatalog
{
    /// <summary>The label for one report category, shown at the top of a group.</summary>
    public static string CategoryLabel(ReportCategory category) => category switch
    {
        ReportCategory.Financial => "Financial Reports",
        ReportCategory.Sales => "Sales Reports",
        ReportCategory.Product => "Product Reports",
        ReportCategory.Customer => "Customer Reports",
        ReportCategory.Inventory => "Inventory Reports",
        ReportCategory.Staff => "Staff Reports",
        _ => "Supplier Reports",
    };

    /// <summary>Every report, in the catalogue's order.</summary>
    public static IReadOnlyList<ReportDefinition> All { get; } =
    [
        new("income_statement", ReportCategory.Financial, "Income Statement (P&L)", ReportTier.Basic, OnTill: true),
        new("tax_summary", ReportCategory.Financial, "Tax Summary", ReportTier.Basic),
        new("expense_summary", ReportCategory.Financial, "Expense Summary", ReportTier.Free, OnTill: false),
        new("sales_summary", ReportCategory.Sales, "Sales Summary", ReportTier.Free),
        new("sales_by_shop", ReportCategory.Sales, "Sales by Shop", ReportTier.Free),
        new("sales_by_hour", ReportCategory.Sales, "Sales by Hour", ReportTier.Basic),
        new("sales_by_payment", ReportCategory.Sales, "Sales by Payment Method", ReportTier.Basic),
        new("sales_detailed", ReportCategory.Sales, "Detailed Sales Report", ReportTier.Basic),
        new("discount_promotion", ReportCategory.Sales, "Discount & Promotion Report", ReportTier.Basic),
        new("returns_detailed", ReportCategory.Sales, "Detailed Returns Report", ReportTier.Basic),
        new("product_summary", ReportCategory.Product, "Product Summary", ReportTier.Free),
        new("category_summary", ReportCategory.Product, "Category Summary", ReportTier.Basic),
        new("product_performance", ReportCategory.Product, "Product Performance", ReportTier.Basic),
        new("product_profitability", ReportCategory.Product, "Product Profitability", ReportTier.Premium),
        new("customer_summary", ReportCategory.Customer, "Customer Summary", ReportTier.Free),
        new("customer_purchases", ReportCategory.Customer, "Customer Purchase History", ReportTier.Free),
        new("customer_debt", ReportCategory.Customer, "Customer Debt / Receivables", ReportTier.Free),
        new("loyalty_points", ReportCategory.Customer, "Loyalty Points Report", ReportTier.Basic),
        new("customer_growth", ReportCategory.Customer, "Customer Growth Analysis", ReportTier.Premium),
        new("customer_frequency", ReportCategory.Customer, "Customer Purchase Frequency", ReportTier.Premium),
        new("customer_segments", ReportCategory.Customer, "Customer Segmentation", ReportTier.Premium),
        new("stock_levels", ReportCategory.Inventory, "Current Stock Levels", ReportTier.Free),
        new("low_stock_alerts", ReportCategory.Inventory, "Low Stock Alerts", ReportTier.Free),
        new("expiry_report", ReportCategory.Inventory, "Expiring Stock", ReportTier.Free),
        new("stock_transfer", ReportCategory.Inventory, "Stock Transfer Report", ReportTier.Basic),
        new("stock_adjustment", ReportCategory.Inventory, "Stock Adjustment Report", ReportTier.Free),
        new("dead_stock", ReportCategory.Inventory, "Dead Stock Analysis", ReportTier.Premium),
        new("inventory_valuation", ReportCategory.Inventory, "Inventory Valuation", ReportTier.Premium),
        new("shrinkage_analysis", ReportCategory.Inventory, "Shrinkage & Wastage Analysis", ReportTier.Premium),
        new("staff_sales_leaderboard", ReportCategory.Staff, "Staff Sales Leaderboard", ReportTier.Basic, Goods: false),
        new("sales_by_staff", ReportCategory.Staff, "Sales by Staff", ReportTier.Basic, Goods: false),
        new("shift_summary", ReportCategory.Staff, "Shift Summary Report", ReportTier.Basic),
        new("staff_activity_log", ReportCategory.Staff, "Staff Activity Log", ReportTier.Basic, OnTill: false, Goods: false),
        new("supplier_purchases", ReportCategory.Supplier, "Purchases by Supplier", ReportTier.Basic),
        new("supplier_debt", ReportCategory.Supplier, "Supplier Debt / Payables", ReportTier.Basic),
        new("purchase_returns", ReportCategory.Supplier, "Purchase Returns to Suppliers", ReportTier.Basic),
        new("purchases_detailed", ReportCategory.Supplier, "Detailed Purchases Report", ReportTier.Basic),
    ];

    /// <summary>The report for a key, if the catalogue holds one.</summary>
    public static ReportDefinition? Find(string key) =>
        All.FirstOrDefault(report => string.Equals(report.Key, key, StringComparison.Ordinal));

    /// <summary>Whether the business is a wakala, which keeps no goods to report on.</summary>
    public static bool IsWakala(string? businessType) =>
        string.Equals(businessType?.Trim(), "wakala", StringComparison.OrdinalIgnoreCase);

    /// <summary>The reports a till shows, grouped by category: but never one its plan cannot read.
    /// Without a plan every tier is shown.</summary>
    public static IReadOnlyList<ReportDefinition> For(string? businessType, SessionPlan? plan = null)
    {
        // The business type is trimmed and compared without regard to case, so " Wakala " counts
        // as a wakala; a null type never does.
        var wakala = IsWakala(businessType);
        // Only a missing plan means every tier is shown. A plan with no subscription ranks -1,
        // which is below every tier, so the list comes back empty.
        var rank = plan is null ? 2 : Rank(plan);
        var reports = new List<ReportDefinition>();
        // The tier cast works because ReportTier is declared Free, Basic, Premium, giving 0, 1, 2,
        // the same scale Rank uses. For example, a basic plan ranks 1, so Tax Summary (Basic, 1)
        // is shown but Product Profitability (Premium, 2) is not. A wakala still sees the staff
        // reports marked Goods: false. Staff Activity Log is OnTill: false, so it is never listed.
        // OrderBy is stable: groups follow ReportCategory's declaration order, and each group
        // keeps the catalogue's own order.
        reports.AddRange(All.Where(report => report.OnTill && !(wakala && report.Goods) && rank >= (int)report.Tier)
                            .OrderBy(report => report.Category));
        // Callers get a read-only wrapper over the new list, so they cannot change the result
        // through the returned interface.
        return reports.AsReadOnly();
    }

    /// <summary>How much of the reporting a plan reads: 2 premium, 1 basic, 0 free, -1 none (no subscription).</summary>
    public static int Rank(SessionPlan plan)
    {
        // A plan without a subscription ranks below Free, whatever its Reports text says.
        if (!plan.HasSubscription)
        {
            return -1;
        }

        // Trimming and lower-casing let " Premium " match. "advanced" ranks the same as premium. A
        // null or unrecognised Reports value falls to 0, so such a plan reads only the free
        // reports.
        return plan.Reports?.Trim().ToLowerInvariant() switch
        {
            "premium" or "advanced" => 2,
            "basic" => 1,
            _ => 0,
        };
    }
}
