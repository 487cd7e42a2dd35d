using System.Text.Json;
using Ixvinix.Application.Abstractions;

namespace Ixvinix.Application.Sync;

/// <summary>One sync run, as the terminal remembered it.</summary>
/// <param name="At">When it ran.</param>
/// <param name="Automatic">Whether it ran on its own.</param>
/// <param name="Outcome">What happened.</param>
/// <param name="Summary">What was sent and received.</param>
/// <param name="Problems">What needs attention from the office.</param>
/// <param name="Seconds">How long it took.</param>
public sealed record SyncRun(
    DateTimeOffset At,
    bool Automatic,
    SyncOutcome Outcome,
    string Summary,
    IReadOnlyList<string> Problems,
    double Seconds);

/// <summary>Where past sync runs are remembered, so the history survives a restart.</summary>
public interface ISyncHistory
{
    /// <summary>The runs remembered, newest first.</summary>
    Task<IReadOnlyList<SyncRun>> ListAsync(CancellationToken cancellationToken = default);

    /// <summary>Remembers a run, dropping the oldest once the list is full.</summary>
    Task AddAsync(SyncRun run, CancellationToken cancellationToken = default);

    /// <summary>Forgets every run.</summary>
    Task ClearAsync(CancellationToken cancellationToken = default);
}

/// <summary>Remembers sync runs in the terminal's own key-value store — small, device-local, and enough for a glance at what happened.</summary>
public sealed class SettingsSyncHistory : ISyncHistory
{
    /// <summary>
    /// Web defaults give camelCase names, matched without regard to case, so stored JSON must keep
    /// to that shape.
    /// </summary>
    private static readonly JsonSerializerOptions Json =
        new(JsonSerializerDefaults.Web);

    /// <summary>
    /// Changing this key orphans every history already saved on a device.
    /// </summary>
    public const string Key = "sync.history";
    public const int Kept = 40;

    private readonly IDeviceSettings _settings;

    public SettingsSyncHistory(IDeviceSettings settings)
    {
        _settings = settings;
    }

    public async Task<IReadOnlyList<SyncRun>> ListAsync(CancellationToken cancellationToken = default)
    {
        var raw = await _settings.GetAsync(Key, cancellationToken).ConfigureAwait(false);
        // Nothing stored yet, or an empty value, means no runs rather than an error.
        if (string.IsNullOrEmpty(raw))
            return [];

        try
        {
            // A stored literal "null" deserializes to null and reads as an empty history.
            return JsonSerializer.Deserialize<List<SyncRun>>(raw, Json) ?? [];
        }
        catch (JsonException)
        {
            // An older build's leftovers — start fresh rather than fail to open.
            return [];
        }
    }

    public async Task AddAsync(SyncRun run, CancellationToken cancellationToken = default)
    {
        // The new run goes first and the list is cut to Kept, so with 40 stored the 41st add drops
        // the oldest. Load, prepend and save are separate steps, so two adds at once can lose one.
        var runs = (await ListAsync(cancellationToken).ConfigureAwait(false)).Prepend(run).Take(Kept).ToList();
        await _settings.SetAsync(Key, JsonSerializer.Serialize(runs, Json), cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// Removing the key leaves the same empty list that a fresh device reads.
    /// </summary>
    public Task ClearAsync(CancellationToken cancellationToken = default)
        => _settings.RemoveAsync(Key, cancellationToken);
}
