namespace Ixvinix.Application.Reports;

/// <summary>How much of the reporting a plan reads.</summary>
public enum ReportTier
{
    /// <summary>Every plan: the summaries.</summary>
    Free,
    /// <summary>The breakdowns a shop reads to run itself.</summary>
    Basic,
    /// <summary>Premium only.</summary>
    Premium,
}

/// <summary>One report the till can run: what it is called, who groups it, which plan reads it.</summary>
/// <param name="Key">The stable name a report is asked for by.</param>
/// <param name="Category">The grouping the till shows it under.</param>
/// <param name="Title">Shown above the report's table or bars.</param>
/// <param name="Tier">The plan that first reads it.</param>
/// <param name="OnTill">false for what the till has no screen for yet.</param>
/// <param name="Goods">true for what a business that keeps no goods, such as a wakala, is not shown.</param>
public sealed record ReportDefinition(string Key, ReportCategory Category, string Title, ReportTier Tier,
    bool OnTill = true, bool Goods = true);

/// <summary>The groups of reports, in the order a till lists them.</summary>
public enum ReportCategory
{
    /// <summary>
    /// The order of these values sets the order of groups on the till, because For sorts by them.
    /// Reordering them moves the groups. CategoryLabel labels any value it does not name, including
    /// Supplier, as "Supplier Reports".
    /// </summary>
    Financial,
    Sales,
    Product,
    Customer,
    Inventory,
    Staff,
    Supplier,
}
