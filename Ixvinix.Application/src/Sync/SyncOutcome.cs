namespace Ixvinix.Application.Sync;

/// <summary>How a sync run ended.</summary>
public enum SyncOutcome
{
    /// <summary>
    /// Partly means the run finished with only part of its work done. Offline means the server
    /// could not be reached.
    /// </summary>
    Done,
    Partly,
    Offline,
    Failed,
}
