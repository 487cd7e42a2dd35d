/*
 * Adapts the server's notification endpoints to INotifications. Each public method names an
 * endpoint path, builds an optional request body and supplies a parser that turns the envelope's
 * JSON data into the result type. All of them go through CallAsync, which posts through the
 * injected API client and turns every outcome into a NotificationResult holding either the parsed
 * value or an error string for the user. The helpers String, Int, Decimal and Array read a named
 * property only when it has the expected JSON kind, and otherwise fall back to null, zero or
 * empty, so absent or wrongly typed fields become defaults. The only state is the API client set
 * in the constructor.
 */
using System.Globalization;
using System.Net.Http;
using System.Text.Json;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Notifications;
using Ixvinix.Contracts.Api;

namespace Ixvinix.Infrastructure.Notifications;

/// <summary>Notifications backed by the server's API.</summary>
public sealed class ApiNotifications : INotifications
{
    /// <summary>
    /// Returned for any transport failure or cancelled task caught in CallAsync.
    /// </summary>
    private const string Offline = "No connection. Notifications are kept on the server, so they need the internet.";
    /// <summary>
    /// Sent with every list request. Parse decides whether more pages exist from the server's
    /// pagination block, not from this size.
    /// </summary>
    private const int PerPage = 30;

    private readonly IIxvinixApiClient _api;

    public ApiNotifications(IIxvinixApiClient api)
    {
        _api = api;
    }

    public Task<NotificationResult<NotificationPage>> ListAsync(int page, CancellationToken cancellationToken = default)
        => CallAsync(
            "notifications/list",
            new Dictionary<string, object?> { ["page"] = page, ["per_page"] = PerPage },
            Parse,
            cancellationToken);

    /// <summary>
    /// A missing or non-numeric "unread" field reads as 0.
    /// </summary>
    public Task<NotificationResult<int>> UnreadAsync(CancellationToken cancellationToken = default)
        => CallAsync("notifications/unread-count", null, data => Int(data, "unread"), cancellationToken);

    /// <summary>
    /// The response data is ignored: any successful envelope reports true.
    /// </summary>
    public Task<NotificationResult<bool>> MarkReadAsync(string uuid, CancellationToken cancellationToken = default)
        => CallAsync(
            "notifications/read",
            new Dictionary<string, object?> { ["uuid"] = uuid },
            _ => true,
            cancellationToken);

    public Task<NotificationResult<bool>> MarkAllReadAsync(CancellationToken cancellationToken = default)
        => CallAsync("notifications/read-all", null, _ => true, cancellationToken);

    public Task<NotificationResult<bool>> ClearAsync(CancellationToken cancellationToken = default)
        => CallAsync("notifications/clear", null, _ => true, cancellationToken);

    public Task<NotificationResult<int>> BroadcastAsync(TeamMessage message, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(message);
        // True only when To is non-null and has at least one entry. A null or empty list sends
        // target "all" with user_ids null, so the message goes to everyone.
        var individual = message.To is { Count: > 0 };
        return CallAsync(
            "notifications/broadcast",
            new Dictionary<string, object?>
            {
                ["title"] = message.Title.Trim(),
                ["body"] = string.IsNullOrWhiteSpace(message.Body) ? null : message.Body.Trim(),
                ["target"] = individual ? "users" : "all",
                ["user_ids"] = individual ? message.To : null,
                ["action_url"] = message.Attachment?.ActionUrl,
                ["action_label"] = message.Attachment?.ActionLabel,
            },
            data => Int(data, "sent"),
            cancellationToken);
    }

    /// <summary>
    /// A missing "members" array yields an empty list. A member missing id reads as 0, and one
    /// missing name or email gets an empty string.
    /// </summary>
    public Task<NotificationResult<IReadOnlyList<TeamMember>>> TeamAsync(CancellationToken cancellationToken = default)
        => CallAsync<IReadOnlyList<TeamMember>>(
            "notifications/team-members",
            null,
            data => [.. Array(data, "members")
                .Select(member => new TeamMember(
                    Int(member, "id"),
                    String(member, "name") ?? string.Empty,
                    String(member, "email") ?? string.Empty))],
            cancellationToken);

    /// <summary>
    /// Searches the records of <paramref name="type"/> that a message can be tagged with. A blank term is
    /// sent as none, and results without a uuid are dropped.
    /// </summary>
    public Task<NotificationResult<IReadOnlyList<AttachmentChoice>>> FindAttachableAsync(
        string type,
        string? term,
        CancellationToken cancellationToken = default)
        => CallAsync<IReadOnlyList<AttachmentChoice>>(
            "notifications/taggable-search",
            new Dictionary<string, object?> { ["type"] = type, ["q"] = string.IsNullOrWhiteSpace(term) ? null : term.Trim() },
            data => [.. Array(data, "results")
                .Select(row => new AttachmentChoice(
                    String(row, "uuid") ?? string.Empty,
                    String(row, "label") ?? string.Empty,
                    String(row, "sub") ?? string.Empty))
                .Where(row => row.Uuid.Length > 0)],
            cancellationToken);

    /// <summary>
    /// Fetches one attached record from the server; fails when the server returns no record.
    /// </summary>
    public Task<NotificationResult<AttachedRecord>> OpenAttachmentAsync(Attachment attachment, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(attachment);
        return CallAsync(
            "notifications/taggable-view",
            new Dictionary<string, object?> { ["type"] = attachment.Type, ["uuid"] = attachment.Uuid },
            data =>
            {
                // Throwing here rather than returning a value lets CallAsync's IxvinixApiException
                // handler turn the message into the result's error.
                if (!data.TryGetProperty("record", out var record) || record.ValueKind != JsonValueKind.Object)
                {
                    throw new IxvinixApiException("That record is no longer there, or not in a shop you can see.");
                }

                return Record(record);
            },
            cancellationToken);
    }

    /// <summary>Parses one record the server built — factored out of <see cref="OpenAttachmentAsync"/> so a test can feed it one directly, without a network behind it.</summary>
    public static AttachedRecord Record(JsonElement record)
    {
        // Each of rows, items and payments becomes an empty list when absent. A missing title
        // becomes "Record", while shop and created_at stay null.
        var rows = Array(record, "rows")
            .Select(row => (String(row, "label") ?? string.Empty, String(row, "value") ?? string.Empty))
            .ToList();
        var items = Array(record, "items")
            .Select(item => (String(item, "name") ?? string.Empty, Decimal(item, "qty"), String(item, "amount") ?? string.Empty))
            .ToList();
        var payments = Array(record, "payments")
            .Select(payment => (String(payment, "label") ?? string.Empty, String(payment, "amount") ?? string.Empty))
            .ToList();
        return new AttachedRecord(
            String(record, "title") ?? "Record",
            String(record, "shop"),
            String(record, "created_at"),
            rows,
            items,
            payments);
    }

    /// <summary>Every element of an array property, or none when it isn't one.</summary>
    private static JsonElement[] Array(JsonElement element, string name)
        => element.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.Array
            ? [.. value.EnumerateArray()]
            : [];

    /// <summary>
    /// A missing or non-numeric quantity reads as 0.
    /// </summary>
    private static decimal Decimal(JsonElement element, string name)
        => element.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.Number
            ? value.GetDecimal()
            : 0m;

    /// <summary>Parses a list response, factored out so a test can feed it one directly without the network in between.</summary>
    public static NotificationPage Parse(JsonElement data)
    {
        // Unlike FindAttachableAsync, items without a uuid are kept with an empty one. A
        // created_at with no offset is taken as UTC, and one that is missing or unparseable gives
        // null. An item counts as read when read_at is a string, so a JSON null leaves it unread.
        var items = new List<NotificationItem>(
            data.TryGetProperty("notifications", out var list) && list.ValueKind == JsonValueKind.Array
                ? [.. list.EnumerateArray().Select(item => new NotificationItem(
                    String(item, "uuid") ?? string.Empty,
                    String(item, "type"),
                    String(item, "title") ?? "Notification",
                    String(item, "body"),
                    DateTimeOffset.TryParse(String(item, "created_at"), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var at) ? at : null,
                    IsRead: String(item, "read_at") is not null,
                    ActionLabel: String(item, "action_label"),
                    ActionUrl: String(item, "action_url")))]
                : []);
        // For example, current_page 2 with last_page 3 gives true. A missing pagination block, or
        // missing page numbers (both read as 0), gives false.
        var more = data.TryGetProperty("pagination", out var pagination)
            && Int(pagination, "current_page") < Int(pagination, "last_page");
        // A missing "unread" count reads as 0.
        return new NotificationPage(items, Int(data, "unread"), more);
    }

    /// <summary>
    /// Calls the parser inside the try, so an IxvinixApiException thrown by a parser is reported
    /// the same way as one thrown by the client.
    /// </summary>
    private async Task<NotificationResult<T>> CallAsync<T>(
        string path,
        object? body,
        Func<JsonElement, T> parse,
        CancellationToken cancellationToken)
    {
        try
        {
            var envelope = await _api.PostEnvelopeAsync<JsonElement>(path, body, cancellationToken).ConfigureAwait(false);
            if (envelope.IsSuccess)
            {
                return new NotificationResult<T>(parse(envelope.Data), Error: null);
            }

            // Field errors take precedence over the envelope message. The first message found
            // across all fields is used, in the dictionary's enumeration order.
            if (envelope.TryGetFieldErrors(out var fields))
            {
                var first = fields.Values.SelectMany(errors => errors).FirstOrDefault();
                // Field lists that are all empty fall through to the envelope message.
                if (first is not null)
                {
                    return new NotificationResult<T>(default, first);
                }
            }

            var message = envelope.Message;
            // A null or empty server message is replaced by a generic refusal.
            return new NotificationResult<T>(
                default,
                message is { Length: > 0 } ? message : "The server refused this.");
        }
        catch (Exception exception) when (exception is HttpRequestException or TaskCanceledException)
        {
            // A TaskCanceledException from the caller's own token also lands here, so cancellation
            // is reported with the offline message. Other exception types propagate to the caller.
            return new NotificationResult<T>(default, Offline);
        }
        catch (IxvinixApiException exception)
        {
            return new NotificationResult<T>(default, exception.Message);
        }
    }

    /// <summary>
    /// Returns null for an absent property and for any non-string kind, JSON null included.
    /// </summary>
    private static string? String(JsonElement element, string name)
        => element.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String
            ? value.GetString()
            : null;

    /// <summary>
    /// Any JSON number goes to GetInt32. A missing or non-number property gives 0.
    /// </summary>
    private static int Int(JsonElement element, string name)
        => element.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.Number
            ? value.GetInt32()
            : 0;
}
