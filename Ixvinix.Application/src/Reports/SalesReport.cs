using Ixvinix.Application.Dashboard;

namespace Ixvinix.Application.Reports;

/// <summary>
/// The figures behind the sales analytics screen: the income statement plus
/// payments, categories, product performance, dead stock and stock valuation.
/// </summary>
public sealed record SalesReport
{
    /// <summary>The period's income statement.</summary>
    public required IncomeStatement Statement { get; init; }

    /// <summary>Takings by payment method.</summary>
    public IReadOnlyList<PaymentBreakdown> Payments { get; init; } = [];

    /// <summary>Sales by category.</summary>
    public IReadOnlyList<CategorySales> Categories { get; init; } = [];

    /// <summary>Products within the period, by revenue with margin.</summary>
    public IReadOnlyList<ProductPerformance> Products { get; init; } = [];

    /// <summary>Stock still held that sold nothing in the period.</summary>
    public IReadOnlyList<DeadStockItem> DeadStock { get; init; } = [];

    /// <summary>What the current stock is worth at cost and at retail.</summary>
    public required InventoryValuation Valuation { get; init; }
}

/// <summary>Sales of one category over the period.</summary>
public sealed record CategorySales(string Name, decimal Quantity, decimal Revenue);

/// <summary>
/// One product within the period: revenue, cost of goods → profit and margin.
/// </summary>
public sealed record ProductPerformance(
    string Uuid,
    string Name,
    string UnitSymbol,
    decimal Quantity,
    decimal Revenue,
    decimal Cost)
{
    /// <summary>
    /// Positive when revenue exceeds cost of goods and negative when sold below cost. For example,
    /// revenue 120 and cost 90 give 30.
    /// </summary>
    public decimal Profit => Revenue - Cost;

    /// <summary>
    /// Profit as a fraction of revenue; <c>null</c> when there is no positive
    /// revenue.
    /// </summary>
    public decimal? Margin => Revenue > 0 ? Profit / Revenue : null;
}

/// <summary>Stock that did not sell in the period, valued at cost.</summary>
public sealed record DeadStockItem(
    string Uuid,
    string Name,
    string UnitSymbol,
    decimal Stock,
    decimal CostValue);

/// <summary>
/// What the held stock is worth today — valuation, not sales.
/// </summary>
public sealed record InventoryValuation(
    int ProductsInStock,
    decimal AtCost,
    decimal AtRetail)
{
    /// <summary>
    /// What the held stock would earn if all of it sold at retail price. For example, 500 at cost
    /// and 800 at retail give 300. Unlike product profit, it comes from the current stock and not
    /// from the period's sales, so the two figures need not agree.
    /// </summary>
    public decimal PotentialProfit => AtRetail - AtCost;
}
