namespace Ixvinix.Windows.ViewModels;

/// <summary>The topbar sync-status enum.</summary>
public enum SyncState
{
    /// <summary>The device is offline.</summary>
    Offline,

    /// <summary>Everything is saved and synced.</summary>
    Synced,

    /// <summary>A sync pass is in flight.</summary>
    Syncing,

    /// <summary>Local writes are queued, awaiting sync.</summary>
    Pending,

    /// <summary>The last sync pass failed.</summary>
    Failed,
}

/// <summary>The sync state of a single table.</summary>
public enum SyncTableState
{
    /// <summary>The table has not been fetched yet.</summary>
    Waiting,

    /// <summary>The table is being fetched.</summary>
    Fetching,

    /// <summary>The table has been fetched.</summary>
    Fetched,

    /// <summary>The table is already up to date.</summary>
    UpToDate,

    /// <summary>Fetching the table failed.</summary>
    Failed,
}
