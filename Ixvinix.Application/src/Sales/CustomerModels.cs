namespace Ixvinix.Application.Sales;

/// <summary>
/// Uuid and Name must be set on creation; every other field may be left at its default.
/// </summary>
public sealed record CustomerRecord
{
    public required string Uuid { get; init; }

    public required string Name { get; init; }

    public string? Phone { get; init; }

    public string? Email { get; init; }

    public string? Address { get; init; }

    public int LoyaltyPoints { get; init; }

    public int SaleCount { get; init; }

    public decimal TotalSpent { get; init; }

    public decimal AmountOwed { get; init; }

    /// <summary>
    /// Both timestamps are nullable, so a record may lack them and callers must handle null.
    /// </summary>
    public DateTimeOffset? CreatedAt { get; init; }

    public DateTimeOffset? UpdatedAt { get; init; }

    /// <summary>The shared anonymous walk-in account, recognised by its name.</summary>
    public bool IsWalkIn => CustomerRules.IsWalkIn(Name);
}

/// <summary>
/// Values for creating or updating a customer.
/// </summary>
public sealed record CustomerDraft(string Name, string? Phone, string? Email, string? Address);
