namespace Ixvinix.Application.Dashboard;

/// <summary>A period laid out as income runs: revenue, the goods sold against it, then what the business kept.</summary>
public sealed record IncomeStatement
{
    /// <summary>Gross sales - the value of what was sold before anything is taken away.</summary>
    public decimal GrossSales { get; init; }

    /// <summary>Discounts given - taken off gross sales to reach what was actually asked.</summary>
    public decimal Discounts { get; init; }

    /// <summary>Tax - money collected on the sales and passed on to the authorities, not earned by the shop.</summary>
    public decimal Tax { get; init; }

    /// <summary>Refunds - money taken back out of those sales.</summary>
    public decimal Refunds { get; init; }

    /// <summary>Net revenue - what the sales earned.</summary>
    public decimal NetRevenue { get; init; }

    /// <summary>Cost of goods - what was paid for what was sold.</summary>
    public decimal CostOfGoods { get; init; }

    /// <summary>Gross profit - net revenue less cost of goods. What was left before the business's running costs.</summary>
    public decimal GrossProfit { get; init; }

    /// <summary>Expenses - what the business spent on overheads in the period.</summary>
    public decimal Expenses { get; init; }

    /// <summary>Net profit - gross profit less expenses. What the business actually kept.</summary>
    public decimal NetProfit { get; init; }

    /// <summary>The sales this covers.</summary>
    public int Orders { get; init; }

    /// <summary>Gross profit as a share of net revenue - <c>null</c> with nothing to measure it against.</summary>
    public decimal? GrossMargin => NetRevenue > 0m ? GrossProfit / NetRevenue : null;

    /// <summary>Net profit as a share of net revenue - <c>null</c> with nothing to measure it against.</summary>
    public decimal? NetMargin => NetRevenue > 0m ? NetProfit / NetRevenue : null;
}
