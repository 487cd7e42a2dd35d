namespace Ixvinix.Application.Sync;

/// <summary>The local backup, restore and pending-entity inspection the sync page drives.</summary>
public interface IBackups
{
    /// <summary>The shop's pending outgoing entities, grouped by type, oldest first within each group.</summary>
    Task<IReadOnlyList<PendingEntity>> PendingAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>The shop's recorded push and pull times, for the page's last-activity readout.</summary>
    Task<SyncTimes> TimesAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>Forgets the shop's pull position so the next pull re-fetches everything from the beginning.</summary>
    Task ForgetPullPositionAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Copies every database file into a new timestamped folder under <paramref name="destination"/>.
    ///
    /// Copied and never cut, so a failure here cannot leave the app without its data.
    /// </summary>
    Task<BackupResult> BackupAsync(string? destination, CancellationToken cancellationToken = default);

    /// <summary>
    /// Puts a previously taken backup folder back into the app's data directory.
    ///
    /// Copied onto the existing files rather than swapped in, because the live pool holds
    /// them open; the caller reconnects afterwards so the data screens see what is restored.
    /// The existing files are copied aside first, under a name SQLite does not treat as one
    /// of its own — leaving copies beside themselves would hand the next connection a stale
    /// write-ahead log to replay over the restored file.
    ///
    /// Null or blank means the standard local backup folder; anything else is taken as a
    /// folder someone already has, which may or may not exist.
    /// </summary>
    Task<BackupResult> RestoreAsync(string? source, CancellationToken cancellationToken = default);
}
