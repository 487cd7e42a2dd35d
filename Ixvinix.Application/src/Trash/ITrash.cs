namespace Ixvinix.Application.Trash;

/// <summary>Everything hidden from its owner's screens, and the act of bringing one back.</summary>
public interface ITrash
{
    /// <summary>Reads every group at once, each one a single round trip.</summary>
    Task<TrashListing> ListAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Puts one row back into view by clearing just its own deletion flag.
    ///
    /// A product is refused when its category has been permanently removed, because
    /// restoring it would leave the shelf naming a category that no longer exists.
    /// </summary>
    Task<TrashRestoreResult> RestoreAsync(string type, string uuid, CancellationToken cancellationToken = default);
}
