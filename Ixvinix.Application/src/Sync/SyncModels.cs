namespace Ixvinix.Application.Sync;

/// <summary>One entity's place in the outbox — how many it owes, how many keep
/// failing, and why the last attempt was refused.</summary>
/// <param name="Entity">The entity type.</param>
/// <param name="Count">Every change still waiting to go.</param>
/// <param name="Retrying">The subset that has already been refused once.</param>
/// <param name="LastError">The most recent refusal, or null when none recorded.</param>
public sealed record PendingEntity(
    string Entity, int Count, int Retrying, string? LastError);

/// <summary>When each half of the last sync finished.</summary>
public sealed record SyncTimes(
    DateTimeOffset? LastPulled, DateTimeOffset? LastPushed);

/// <summary>What taking a backup came back with.</summary>
/// <param name="Succeeded">True when the operation worked.</param>
/// <param name="Error">Plain English, ready to show.</param>
/// <param name="SafetyCopy">The copy kept before a restore replaced the live
/// file.</param>
public sealed record BackupResult(bool Succeeded, string? Error = null, string? SafetyCopy = null)
{
    /// <summary>
    /// Leaves SafetyCopy null, so a failed result never names a copy.
    /// </summary>
    public static BackupResult Failed(string error) => new(false, error);
}
