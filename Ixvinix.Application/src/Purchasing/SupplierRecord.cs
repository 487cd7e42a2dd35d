
namespace Ixvinix.Application.Purchasing;

/// <summary>One supplier as it is listed in Suppliers: identity, contact, what has been bought, and what is owed.</summary>
public sealed record SupplierRecord
{
    public required string Uuid { get; init; }
    public required string Name { get; init; }
    public string? Phone { get; init; }
    public string? Email { get; init; }
    public string? Address { get; init; }
    public int PurchaseCount { get; init; }
    public decimal TotalBought { get; init; }
    /// <summary>
    /// Kept apart from TotalBought, which counts all purchases whether or not they have been paid.
    /// </summary>
    public decimal AmountOwed { get; init; }
    public DateTimeOffset? CreatedAt { get; init; }

    /// <summary>When the record was last changed.</summary>
    public DateTimeOffset? UpdatedAt { get; init; }

    /// <summary>Whether this is the walk-in supplier rather than a real one.</summary>
    public bool IsWalkIn => SupplierRules.IsWalkIn(Name);
}
