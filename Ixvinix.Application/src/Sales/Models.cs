namespace Ixvinix.Application.Sales;

/// <summary>The period the sale history is narrowed to.</summary>
public enum SalePeriod
{
    /// <summary>
    /// CustomRange takes its bounds from the filter, and All applies no date bounds.
    /// </summary>
    All,
    Today,
    Yesterday,
    ThisWeek,
    LastWeek,
    ThisMonth,
    LastMonth,
    CustomRange,
}

/// <summary>The order the sale history is listed in.</summary>
public enum SaleSortBy
{
    /// <summary>
    /// CustomerName sorts by name, and the other options sort by date or amount.
    /// </summary>
    DateDesc,
    DateAsc,
    AmountDesc,
    AmountAsc,
    CustomerName,
}

/// <summary>Which sales the history shows by status.</summary>
public enum SaleStatusFilter
{
    /// <summary>
    /// All applies no status filter to the history.
    /// </summary>
    All,
    Completed,
    Cancelled,
}
