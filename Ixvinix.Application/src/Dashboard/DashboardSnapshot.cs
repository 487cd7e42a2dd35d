namespace Ixvinix.Application.Dashboard;

/// <summary>A product by units sold.</summary>
public sealed record TopProduct(string Uuid, string Name, decimal QuantitySold, decimal Revenue);

/// <summary>A product with its remaining stock.</summary>
public sealed record StockAlert(string Uuid, string Name, int Remaining);

/// <summary>One payment method's share of the payment mix.</summary>
public sealed record PaymentBreakdown(string Method, decimal Amount);

/// <summary>Money the business is owed by customers and owes to suppliers.</summary>
public sealed record DebtsOwed(
    decimal CustomerReceivables, int CustomersOwing,
    decimal SupplierPayables, int SuppliersOwed)
{
    /// <summary>The empty roll-up — nothing owed in either direction.</summary>
    public static DebtsOwed None { get; } = new(0, 0, 0, 0);
}

/// <summary>
/// Everything the dashboard page renders from.
/// </summary>
public sealed record DashboardSnapshot
{
    /// <summary>The current period's income statement.</summary>
    public required IncomeStatement Current { get; init; }

    /// <summary>The period just before <see cref="Current"/>, for trend deltas.</summary>
    public required IncomeStatement Previous { get; init; }

    /// <summary>The top products by units sold.</summary>
    public IReadOnlyList<TopProduct> TopProducts { get; init; } = [];

    /// <summary>Products running low on stock.</summary>
    public IReadOnlyList<StockAlert> LowStock { get; init; } = [];

    /// <summary>The payment mix.</summary>
    public IReadOnlyList<PaymentBreakdown> Payments { get; init; } = [];

    /// <summary>Money owed in each direction; <see cref="DebtsOwed.None"/> unless set.</summary>
    public DebtsOwed Debts { get; init; } = DebtsOwed.None;

    /// <summary>The business's type, if known.</summary>
    public string? BusinessType { get; init; }
}
