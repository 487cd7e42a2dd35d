namespace Ixvinix.Application.Sync;

/// <summary>The recorded sync runs, newest first.</summary>
public interface ISyncHistory
{
    /// <summary>Every run ever recorded, newest first.</summary>
    Task<IReadOnlyList<SyncRun>> ListAsync(CancellationToken cancellationToken = default);

    /// <summary>Records one run as if it had just finished.</summary>
    Task AddAsync(SyncRun run, CancellationToken cancellationToken = default);

    /// <summary>Empties the history but keeps the newest row, which is what the next run measures from.</summary>
    Task ClearAsync(CancellationToken cancellationToken = default);
}
