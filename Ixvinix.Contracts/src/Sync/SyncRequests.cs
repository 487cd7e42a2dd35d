using System.Text.Json;

namespace Ixvinix.Contracts.Sync;

/// <summary>
/// One push batch: the outbox payloads of a single entity for one shop.
/// </summary>
public sealed record PushRequest
{
    [System.Text.Json.Serialization.JsonPropertyName("deviceUuid")]
    public required string DeviceUuid { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("shopUuid")]
    public required string ShopUuid { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("entity")]
    public required string Entity { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("records")]
    public List<JsonElement> Records { get; init; } = [];
}

/// <summary>
/// Asks for the records of one entity and shop written after the cursor.
/// </summary>
public sealed record PullRequest
{
    [System.Text.Json.Serialization.JsonPropertyName("deviceUuid")]
    public required string DeviceUuid { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("shopUuid")]
    public required string ShopUuid { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("entity")]
    public required string Entity { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("cursor")]
    public int Cursor { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("limit")]
    public int Limit { get; init; }
}

/// <summary>
/// One page of pulled records; Records defaults to an empty list so an empty page still carries
/// its cursor.
/// </summary>
public sealed record PullPage
{
    [System.Text.Json.Serialization.JsonPropertyName("entity")]
    public string? Entity { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("records")]
    public IReadOnlyList<JsonElement> Records { get; init; } = [];

    [System.Text.Json.Serialization.JsonPropertyName("cursor")]
    public int Cursor { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("hasMore")]
    public bool HasMore { get; init; }
}

public sealed record PreflightRequest
{
    [System.Text.Json.Serialization.JsonPropertyName("deviceUuid")]
    public required string DeviceUuid { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("shopUuid")]
    public required string ShopUuid { get; init; }
}

/// <summary>
/// The server's newest cursor per entity; null or empty means every entity is pulled.
/// </summary>
public sealed record PreflightResponse
{
    [System.Text.Json.Serialization.JsonPropertyName("entities")]
    public IReadOnlyDictionary<string, int>? Entities { get; init; }
}
