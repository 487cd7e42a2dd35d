/*
 * Defines the JSON shape of a sync push reply: an optional entity name and summary counts, plus
 * one result per pushed record keyed by uuid. Callers can read Accepted or IsConflict on each
 * result instead of comparing result strings themselves.
 */
namespace Ixvinix.Contracts.Sync;

public sealed record PushResponse
{
    [System.Text.Json.Serialization.JsonPropertyName("entity")]
    public string? Entity { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("summary")]
    public PushSummary? Summary { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("results")]
    public IReadOnlyList<PushRecordResult> Results { get; init; } = [];
}

public sealed record PushRecordResult
{
    [System.Text.Json.Serialization.JsonPropertyName("uuid")]
    public required string Uuid { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("result")]
    public required string Result { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("syncVersion")]
    public int SyncVersion { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("serverRecord")]
    public System.Text.Json.JsonElement? ServerRecord { get; init; }

    /// <summary>
    /// Any other result, including "conflict" or an unrecognised string, counts as not accepted.
    /// </summary>
    public bool Accepted => Result is "created" or "updated" or "deleted";

    public bool IsConflict => Result == "conflict";
}

public sealed record PushSummary
{
    [System.Text.Json.Serialization.JsonPropertyName("total")]
    public int Total { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("created")]
    public int Created { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("updated")]
    public int Updated { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("deleted")]
    public int Deleted { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("conflicts")]
    public int Conflicts { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("errors")]
    public int Errors { get; init; }
}
