using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using Ixvinix.Contracts.Generated;

namespace Ixvinix.Contracts.Api;

/// <summary>
/// Mirrors the response body:
/// <code>{ "status": "success", "statusCode": 4101, "message": "...", "data": {...} }</code>.
/// <para>
/// <c>"errors"</c> is left as a raw <see cref="JsonElement"/> because its shape varies
/// (flat array vs. field-keyed object). Read business state off <see cref="Code"/> /
/// <see cref="IsSuccess"/>.
/// </para>
/// </summary>
public sealed record ApiEnvelope<T>
{
    [JsonPropertyName("status")]
    public string Status { get; init; }

    [JsonPropertyName("statusCode")]
    public int StatusCode { get; init; }

    [JsonPropertyName("message")]
    public string Message { get; init; }

    [JsonPropertyName("data")]
    public T? Data { get; init; }

    [JsonPropertyName("errors")]
    public JsonElement? Errors { get; init; }

    /// <summary>
    /// <see cref="StatusCode"/> as the strongly-typed enum. Unknown/future codes come
    /// back as the raw casted value.
    /// </summary>
    public ApiCode Code => (ApiCode)StatusCode;

    public bool IsSuccess => StatusCode == (int)ApiCode.Success;

    /// <summary>
    /// Reads <see cref="Errors"/> as a field-keyed bag when the server sent one. Returns
    /// false when <see cref="Errors"/> is null or not an object, or when a field value is
    /// neither an array nor a string. Field values that arrive as a bare string instead of
    /// an array are normalized into a single-item list.
    /// </summary>
    public bool TryGetFieldErrors(
        out IReadOnlyDictionary<string, IReadOnlyList<string>> errors)
    {
        // Set before any early return so callers always get a non-null, empty bag on false.
        errors = ErrorBag.Empty;
        if (Errors is not { ValueKind: JsonValueKind.Object } element) return false;

        // Ordinal keys keep field names exactly as the server sent them; "Email" and "email" stay
        // separate entries.
        var bag = new Dictionary<string, IReadOnlyList<string>>(StringComparer.Ordinal);
        foreach (var field in element.EnumerateObject())
        {
            switch (field.Value.ValueKind)
            {
                case JsonValueKind.Array:
                    // Non-string array items are dropped, so an array of only numbers gives an
                    // empty list for that field.
                    bag[field.Name] = field.Value.EnumerateArray()
                        .Where(item => item.ValueKind == JsonValueKind.String)
                        .Select(item => item.GetString()!)
                        .ToList();
                    break;
                case JsonValueKind.String:
                    bag[field.Name] = [field.Value.GetString()!];
                    break;
                default:
                    // One unexpected field shape fails the whole read, so a partly parsed bag is
                    // never returned.
                    return false;
            }
        }
        errors = bag;
        // An empty object returns false although errors now holds the new, empty bag.
        return bag.Count > 0;
    }
}

public static class ErrorBag
{
    /// <summary>
    /// One shared instance; it is typed read-only so callers cannot add to it.
    /// </summary>
    public static IReadOnlyDictionary<string, IReadOnlyList<string>> Empty { get; } =
        new Dictionary<string, IReadOnlyList<string>>(StringComparer.Ordinal);
}
