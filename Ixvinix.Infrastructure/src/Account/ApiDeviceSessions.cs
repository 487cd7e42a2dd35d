/*
 * Adapts the account's device-session endpoints to IDeviceSessions. Each public method POSTs to
 * one fixed path through the shared API client and turns the envelope into an outcome record
 * instead of letting the error escape. Server refusals become Failed with the server's message.
 * Other exceptions become Offline unless the caller's token was cancelled, in which case they
 * propagate. ListAsync reads the JSON through Text and When, so missing or mistyped fields become
 * null rather than throwing.
 */
using System.Text.Json;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Account;
using Ixvinix.Contracts.Api;

namespace Ixvinix.Infrastructure.Account;

public sealed class ApiDeviceSessions : IDeviceSessions
{
    /// <summary>
    /// Relative endpoint paths for the API client; all three calls go out as POST.
    /// </summary>
    private const string ListPath = "auth/sessions/list";
    private const string RevokePath = "auth/sessions/revoke";
    private const string RevokeOthersPath = "auth/sessions/revoke-others";

    private readonly IIxvinixApiClient _api;

    public ApiDeviceSessions(IIxvinixApiClient api) => _api = api;

    public async Task<DeviceSessionList> ListAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            // The list request has no body, and the payload is read as a raw JsonElement so each
            // field can be checked by its kind before use.
            var envelope = await _api.PostEnvelopeAsync<JsonElement>(ListPath, null, cancellationToken).ConfigureAwait(false);
            if (!envelope.IsSuccess)
            {
                return new DeviceSessionList(DeviceSessionOutcome.Failed, Array.Empty<DeviceSession>(), envelope.Message);
            }

            var sessions = new List<DeviceSession>();
            // A data payload that is not an object, or a sessions property that is missing or not
            // an array, gives an empty list with outcome Done, not Failed.
            if (envelope.Data.ValueKind == JsonValueKind.Object
                && envelope.Data.TryGetProperty("sessions", out var list)
                && list.ValueKind == JsonValueKind.Array)
            {
                foreach (var item in list.EnumerateArray())
                {
                    // Entries without a non-empty string id are skipped; the id is the value
                    // RevokeAsync later sends to the server.
                    var id = Text(item, "id");
                    if (id is null)
                    {
                        continue;
                    }

                    // Text treats empty strings as absent, so a blank name also falls back to
                    // Device; IsCurrent is true only for a JSON true, not for 1 or "true".
                    sessions.Add(new DeviceSession
                    {
                        Id = id,
                        Kind = Text(item, "kind"),
                        Platform = Text(item, "platform"),
                        Name = Text(item, "name") ?? "Device",
                        Detail = Text(item, "detail"),
                        IpAddress = Text(item, "ip_address"),
                        LastActiveAt = When(item, "last_active_at"),
                        SignedInAt = When(item, "signed_in_at"),
                        IsCurrent = item.TryGetProperty("is_current", out var current) && current.ValueKind == JsonValueKind.True,
                    });
                }
            }

            // The current device comes first, then the most recently active. A missing or
            // unparsable last_active_at sorts as MinValue, so it lands last. Example: current
            // (active yesterday), A (active today) and B (no time) order as current, A, B.
            var ordered = sessions
                .OrderByDescending(session => session.IsCurrent)
                .ThenByDescending(session => session.LastActiveAt ?? DateTimeOffset.MinValue)
                .ToList();
            return new DeviceSessionList(DeviceSessionOutcome.Done, ordered);
        }
        catch (IxvinixApiException ex)
        {
            // The server's message is preferred when present, otherwise the exception's own
            // message.
            return new DeviceSessionList(DeviceSessionOutcome.Failed, Array.Empty<DeviceSession>(), ex.ServerMessage ?? ex.Message);
        }
        catch (Exception ex) when (Offline(ex, cancellationToken))
        {
            // Reached only when the filter returns true; with a cancelled token the filter is
            // false, so the exception reaches the caller unchanged.
            return new DeviceSessionList(DeviceSessionOutcome.Offline, Array.Empty<DeviceSession>());
        }
    }

    public async Task<DeviceSessionResult> RevokeAsync(string id, CancellationToken cancellationToken = default)
    {
        try
        {
            // The id goes in the body as {"id": id}; the result is chosen from envelope.Code
            // alone, not from IsSuccess.
            var envelope = await _api.PostEnvelopeAsync<JsonElement>(
                RevokePath,
                new Dictionary<string, string> { ["id"] = id },
                cancellationToken).ConfigureAwait(false);
            // Revoked maps to Done with a count of one, the calling device's own session maps to
            // ThisDevice, an unknown id maps to AlreadyGone, and any other code is Failed with the
            // envelope's message.
            return envelope.Code switch
            {
                Contracts.Generated.ApiCode.AuthSessionRevoked => new DeviceSessionResult(DeviceSessionOutcome.Done, 1),
                Contracts.Generated.ApiCode.AuthSessionCurrentForbidden => new DeviceSessionResult(DeviceSessionOutcome.ThisDevice),
                Contracts.Generated.ApiCode.AuthSessionNotFound => new DeviceSessionResult(DeviceSessionOutcome.AlreadyGone),
                _ => new DeviceSessionResult(DeviceSessionOutcome.Failed, Error: envelope.Message),
            };
        }
        catch (IxvinixApiException ex)
        {
            return new DeviceSessionResult(DeviceSessionOutcome.Failed, Error: ex.ServerMessage ?? ex.Message);
        }
        catch (Exception ex) when (Offline(ex, cancellationToken))
        {
            return new DeviceSessionResult(DeviceSessionOutcome.Offline);
        }
    }

    public async Task<DeviceSessionResult> RevokeOthersAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            var envelope = await _api.PostEnvelopeAsync<JsonElement>(RevokeOthersPath, null, cancellationToken).ConfigureAwait(false);
            if (!envelope.IsSuccess)
            {
                return new DeviceSessionResult(DeviceSessionOutcome.Failed, Error: envelope.Message);
            }

            // The count is read only when data is an object whose revoked value fits in an Int32;
            // otherwise the call still reports Done with zero. For example, {"revoked": 3} gives 3
            // and {} gives 0.
            int count = envelope.Data.ValueKind == JsonValueKind.Object
                && envelope.Data.TryGetProperty("revoked", out var revoked)
                && revoked.TryGetInt32(out var value)
                    ? value
                    : 0;
            return new DeviceSessionResult(DeviceSessionOutcome.Done, count);
        }
        catch (IxvinixApiException ex)
        {
            return new DeviceSessionResult(DeviceSessionOutcome.Failed, Error: ex.ServerMessage ?? ex.Message);
        }
        catch (Exception ex) when (Offline(ex, cancellationToken))
        {
            return new DeviceSessionResult(DeviceSessionOutcome.Offline);
        }
    }

    /// <summary>
    /// True marks the failure as a connectivity problem: the caller has not cancelled and the error
    /// is not an API error. IxvinixApiException is already caught by the earlier clause in each
    /// method.
    /// </summary>
    private static bool Offline(Exception ex, CancellationToken cancellationToken)
        => !cancellationToken.IsCancellationRequested && ex is not IxvinixApiException;

    /// <summary>
    /// Returns the property only when it is a non-empty JSON string; numbers, null, empty strings
    /// and missing properties all give null.
    /// </summary>
    private static string? Text(JsonElement item, string name)
    {
        if (item.TryGetProperty(name, out var element) && element.ValueKind == JsonValueKind.String)
        {
            var value = element.GetString();
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
        }

        return null;
    }

    /// <summary>
    /// Parses with invariant culture and AssumeUniversal, so a timestamp without an offset is taken
    /// as UTC; absent or unparsable text yields null instead of an exception.
    /// </summary>
    private static DateTimeOffset? When(JsonElement item, string name)
    {
        var text = Text(item, name);
        return text is not null && DateTimeOffset.TryParse(text, System.Globalization.CultureInfo.InvariantCulture,
            System.Globalization.DateTimeStyles.AssumeUniversal, out var value)
            ? value
            : null;
    }
}
