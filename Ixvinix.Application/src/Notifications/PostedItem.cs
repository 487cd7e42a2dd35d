namespace Ixvinix.Application.Notifications;

/// <summary>One entry in the notification feed — posted by a transaction, or broadcast by the business.</summary>
public sealed record NotificationItem(
    string Uuid,
    string Type,
    string Title,
    string Body,
    DateTimeOffset? At,
    bool IsRead,
    string ActionLabel,
    string? ActionUrl = null)
{
    /// <summary>The record this entry is about, when its action links to one.</summary>
    public Attachment? Attachment => Notifications.Attachment.FromActionUrl(ActionUrl);
}

/// <summary>A page of the staff member's notifications and the unread count.</summary>
public sealed record NotificationPage(IReadOnlyList<NotificationItem> Items, int Unread, bool HasMore);

/// <summary>The outcome of acting on the feed — no error on success, otherwise why it failed.</summary>
public sealed record NotificationResult<T>(T? Value, string? Error)
{
    /// <summary>
    /// Value may be null even on success, so callers test this rather than Value.
    /// </summary>
    public bool Succeeded => Error is null;
}
