namespace Ixvinix.Application.Reports;

/// <summary>The group a report is listed under.</summary>
public enum ReportCategory
{
    /// <summary>
    /// The group a report is listed under on the reports page.
    /// </summary>
    Financial,
    Sales,
    Product,
    Customer,
    Inventory,
    Staff,
    Supplier,
}

/// <summary>The plan level a report belongs to.</summary>
public enum ReportTier
{
    /// <summary>
    /// Reports in a tier above the account's plan are left out when AvailableAsync is given that
    /// plan.
    /// </summary>
    Free,
    Basic,
    Premium,
}

/// <summary>How a report column's values are shown.</summary>
public enum ReportValueKind
{
    /// <summary>
    /// Decides how each column's values are formatted.
    /// </summary>
    Text,
    Money,
    Quantity,
    Count,
    Percent,
}
