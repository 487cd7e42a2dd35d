namespace Ixvinix.Application.Catalog;

/// <summary>A grouping for a business's products.</summary>
public sealed record ProductCategory
{
    /// <summary>The category's UUID.</summary>
    public required string Uuid { get; init; }

    /// <summary>The category's display name.</summary>
    public required string Name { get; init; }

    /// <summary>An optional free-text description.</summary>
    public string? Description { get; init; }
}

/// <summary>A category's product count, for the categories table.</summary>
public sealed record CategoryTally(string Uuid, string Name, int ProductCount);
