using System.Text.Json.Serialization;

namespace Ixvinix.Contracts.Auth;

/// <summary>
/// A handle onto a tenant the signed-in user can access.
/// </summary>
public sealed record ShopSummaryDto
{
    /// <summary>
    /// Required, so object initializers must set Uuid; Name may be null.
    /// </summary>
    [JsonPropertyName("uuid")] public required string Uuid { get; init; }
    [JsonPropertyName("name")] public string? Name { get; init; }
}
