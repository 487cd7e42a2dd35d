namespace Ixvinix.Application.Notifications;

/// <summary>Notifications the user can see, and the attachments they point at.</summary>
public interface INotifications
{
    /// <summary>One page, newest first, with an unread count that ignores the page.</summary>
    Task<NotificationResult<NotificationPage>> ListAsync(int page, CancellationToken cancellationToken = default);

    /// <summary>How many are still unread, which is what the bell shows.</summary>
    Task<NotificationResult<int>> UnreadAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Marks one notification as read, so the bell's unread count drops by one.
    /// </summary>
    Task<NotificationResult<bool>> MarkReadAsync(string uuid, CancellationToken cancellationToken = default);

    /// <summary>Every unread one, and nothing that was already read.</summary>
    Task<NotificationResult<bool>> MarkAllReadAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Clears the user's notifications. The bool reports whether the server accepted the request,
    /// and a failure comes back in the result.
    /// </summary>
    Task<NotificationResult<bool>> ClearAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Sends one titled message to every member of the team. Posted once, to the shop's
    /// own channel, so it is one row rather than one per staff account. Requires a reachable
    /// server and an authorised account — neither gate can be read from the local database.
    /// </summary>
    Task<NotificationResult<int>> BroadcastAsync(TeamMessage message, CancellationToken cancellationToken = default);

    /// <summary>
    /// The shop's own staff, for the message form's recipient dropdown. A server read —
    /// staff only sync into the local database by a migration, never through sync_push,
    /// so the directory is unreadable offline.
    /// </summary>
    Task<NotificationResult<IReadOnlyList<TeamMember>>> TeamAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Records found by type and search term, for the picker. Always the owner's own scope,
    /// not the signed-in staff's access level.
    /// </summary>
    Task<NotificationResult<IReadOnlyList<AttachmentChoice>>> FindAttachableAsync(string type, string term, CancellationToken cancellationToken = default);

    /// <summary>
    /// The record an attachment points at, in owner's scope. A sale is resolved through
    /// its holding shop rather than its visible one, so an uninvoiced sale is still
    /// reachable from a notification that named it.
    /// </summary>
    Task<NotificationResult<AttachedRecord>> OpenAttachmentAsync(Attachment attachment, CancellationToken cancellationToken = default);
}
