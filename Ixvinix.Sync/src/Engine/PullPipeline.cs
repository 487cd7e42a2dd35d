using Ixvinix.Application.Abstractions;
using Ixvinix.Contracts.Generated;
using Ixvinix.Contracts.Sync;

namespace Ixvinix.Sync.Engine;

/// <summary>
/// The pull engine: fetch a cursor-paginated page, hand it to the store to
/// apply under the tombstone / dirty-row invariants, persist the new cursor —
/// and repeat until the server reports no more writes.
///
/// The direction the desktop app consumes, and always safe to run: it never
/// overwrites an unsynced local change and never resurrects a deletion. Sound
/// regardless of API state, which is exactly why it can ship before the API
/// rewrite — the old pack-a-blob API is iterated in pages of up to 200 until it
/// runs dry.
/// </summary>
public sealed class PullPipeline {
  private const string PullPath = "sync/pull";

  /// <summary>
  /// Preflight. Lets reconnect become proportional to what changed
  /// instead of re-reading the whole shop.
  /// </summary>
  private const string PreflightPath = "sync/preflight";

  private readonly IIxvinixApiClient _apiClient;
  private readonly ISyncStore _store;
  private readonly IDeviceIdProvider _deviceIdProvider;

  public PullPipeline(
      IIxvinixApiClient apiClient,
      ISyncStore store,
      IDeviceIdProvider deviceIdProvider) {
    _apiClient = apiClient;
    _store = store;
    _deviceIdProvider = deviceIdProvider;
  }

  /// <summary>Pull one entity to exhaustion, starting from the stored cursor.</summary>
  public async Task<PullSummary> PullEntityAsync(
      string entityName,
      string shopUuid,
      CancellationToken cancellationToken = default) {
    // Resolved once, so every page of this entity is applied with the same descriptor.
    var entity = SyncRegistry.Get(entityName);

    int written = 0;
    int skipped = 0;
    int pages = 0;

    // Only this local copy advances below; this method never writes the cursor back itself.
    int cursor = await _store.ReadCursorAsync(entityName, shopUuid, cancellationToken)
        .ConfigureAwait(false);

    while (true) {
      cancellationToken.ThrowIfCancellationRequested();

      // The page size is fixed at 200 per request whatever the entity.
      PullPage page = await _apiClient.PostAsync<PullPage>(
          PullPath,
          new PullRequest {
            DeviceUuid = _deviceIdProvider.DeviceId,
            ShopUuid = shopUuid,
            Entity = entityName,
            Cursor = cursor,
            Limit = 200,
          },
          cancellationToken).ConfigureAwait(false);

      // Applied before the HasMore check, so the final page's rows land too.
      PageResult result = await _store.ApplyPullPageAsync(entity, shopUuid, page, cancellationToken)
          .ConfigureAwait(false);

      written += result.Written;
      skipped += result.SkippedPendingLocal;
      pages++;

      // The summary carries the server's last cursor, not the one this request was sent with.
      if (!page.HasMore) {
        return new PullSummary(entityName, pages, written, skipped, page.Cursor);
      }

      // A cursor that fails to advance while claiming more writes would spin
      // forever — trip instead of hanging the sync worker.
      if (page.Cursor <= cursor) {
        throw new InvalidOperationException(
            $"'{entityName}' reported more records but did not advance the cursor " +
            $"past {cursor}. Refusing to loop.");
      }

      // Advanced only after the page was applied, so a throw above leaves the next request unsent.
      // E.g. cursor 400 with a page at 600 and more to come requests 600 next; a page back at 400
      // trips the check above.
      cursor = page.Cursor;
    }
  }

  /// <summary>
  /// Pull every registered entity in <see cref="SyncRegistry.PushOrder"/>.
  ///
  /// Parents before children on purpose: a line item references its sale and
  /// product and customer, and the schema enforces those even on a snapshot.
  /// Pulling in any other order lands the child first and the whole page rolls
  /// back. The same reasoning the tiers encode for the push side, applied again
  /// here because the desktop takes one server's worth at a time.
  ///
  /// One entity failing does not stop the rest — a 404 on <c>webhook_event</c>
  /// should not hold back a grocery order's sales — but the failure is recorded
  /// and the service reports which ones did not land, so silence never reads as
  /// "everything's fine". Per-entity, not per-page: a page that fails midway has
  /// still committed every page before it.
  /// </summary>
  public Task<IReadOnlyList<PullSummary>> PullAllAsync(
      string shopUuid,
      CancellationToken cancellationToken = default) =>
      PullAllAsync(shopUuid, progress: null, finished: null, cancellationToken);

  public Task<IReadOnlyList<PullSummary>> PullAllAsync(
      string shopUuid,
      IProgress<SyncProgress>? progress,
      CancellationToken cancellationToken = default) =>
      PullAllAsync(shopUuid, progress, finished: null, cancellationToken);

  /// <param name="finished">
  /// Reported once per entity, the moment it lands — as opposed to
  /// <paramref name="progress"/>, which reports a *position* and so names the
  /// entity one step ahead. The UI puts a completed entity's inventory count on
  /// its pill; it needs the entity it just finished, not the one now in flight.
  /// </param>
  public async Task<IReadOnlyList<PullSummary>> PullAllAsync(
      string shopUuid,
      IProgress<SyncProgress>? progress,
      IProgress<PullSummary>? finished,
      CancellationToken cancellationToken = default) {
    var summaries = new List<PullSummary>(SyncRegistry.PushOrder.Count);
    int total = SyncRegistry.PushOrder.Count;

    // Preflight is the reconnect fast path: one cheap call that says which
    // entities have anything new, so a deploy reconciling a grocery order's
    // sales does not also re-read its products, customers, stock, lots.
    //
    // Advisory, never authoritative — an entity omitted is pulled anyway and
    // the cursor is the source of truth — so a preflight that misses an
    // entity costs nothing, because the entity still pulls below. The skip is
    // "current <= cursor" and nothing else.
    IReadOnlyDictionary<string, int>? serverVersions =
        await PreflightAsync(shopUuid, cancellationToken).ConfigureAwait(false);

    foreach (string entityName in SyncRegistry.PushOrder) {
      cancellationToken.ThrowIfCancellationRequested();

      // Read here only to decide the skip; PullEntityAsync reads it again itself.
      int held = await _store.ReadCursorAsync(entityName, shopUuid, cancellationToken).ConfigureAwait(false);

      PullSummary summary;

      // With no preflight every entity pulls. E.g. current 120 and held 120 skips; held 100 pulls.
      if (serverVersions is not null &&
          serverVersions.TryGetValue(entityName, out int current) &&
          current <= held) {
        // Up to date. An empty page at the held cursor still goes through the
        // store instead of a fetch.
        await _store
            .ApplyPullPageAsync(SyncRegistry.Get(entityName), shopUuid,
                new PullPage { Entity = entityName, Cursor = held, HasMore = false },
                cancellationToken)
            .ConfigureAwait(false);
        // Reports the held cursor, unchanged, because nothing was fetched.
        summary = new PullSummary(entityName, Pages: 0, Written: 0, SkippedPendingLocal: 0,
            held, Error: null) { UpToDate = true };
      }
      else {
        // Position is reported only for entities actually fetched. Done counts skipped ones too,
        // so after three skips the first fetch reports Done 3.
        progress?.Report(new SyncProgress(summaries.Count, total, entityName));

        try {
          summary = await PullEntityAsync(entityName, shopUuid, cancellationToken).ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is not OperationCanceledException) {
          // Cursor 0 here does not reflect the stored cursor; pages committed before the failure
          // stay committed.
          summary = new PullSummary(entityName, Pages: 0, Written: 0, SkippedPendingLocal: 0,
              Cursor: 0, Error: ex.Message);
        }
      }

      summaries.Add(summary);
      // Fires for skipped and failed entities as well, once each, in registry order.
      finished?.Report(summary);
    }

    // The end state, reported so a caller listening for position also learns
    // the entity name cleared — otherwise the last value observed says
    // "entity 17 of 17" with something still running and nothing to tell the
    // UI it finished, which reads as a hang rather than a summary.
    progress?.Report(new SyncProgress(total, total, null));

    // One summary per registered entity, in PushOrder; a cancelled run returns none.
    return summaries;
  }

  /// <summary>
  /// Null when the API cannot answer or reports no entities — and that is the
  /// whole contract of this method, not a degraded mode. A missing preflight
  /// just means the pull re-reads everything, which is what shipping before the
  /// API change produces; it must never become a reason for <i>not</i> reconciling.
  /// </summary>
  private async Task<IReadOnlyDictionary<string, int>?> PreflightAsync(
      string shopUuid,
      CancellationToken cancellationToken) {
    try {
      PreflightResponse? response = await _apiClient.PostAsync<PreflightResponse>(
          PreflightPath,
          new PreflightRequest { DeviceUuid = _deviceIdProvider.DeviceId, ShopUuid = shopUuid },
          cancellationToken).ConfigureAwait(false);

      // An empty map is treated like no answer, so every entity pulls.
      return response?.Entities is { Count: > 0 } entities ? entities : null;
    }
    catch (Exception ex) when (ex is not OperationCanceledException) {
      // Any non-cancellation failure degrades to a full pull; cancellation still propagates to the
      // caller.
      return null;
    }
  }
}

/// <param name="Entity">The entity about to be pulled.</param>
/// <param name="Done">How many have finished before this one.</param>
/// <param name="Total">Entities in the whole pull, so a consumer renders "11 of 17" without knowing the registry.</param>
public sealed record SyncProgress(int Done, int Total, string? Entity);

/// <summary>
/// UpToDate defaults to false and is set only on the preflight skip path.
/// </summary>
public sealed record PullSummary(
    string Entity,
    int Pages,
    int Written,
    int SkippedPendingLocal,
    int Cursor,
    string? Error = null) {
  /// <summary>
  /// True when the preflight said nothing changed and the pull was skipped.
  /// Distinguishable from "pulled zero new rows", because a run that quietly
  /// pulled nothing is the failure mode this engine exists to prevent.
  /// </summary>
  public bool UpToDate { get; init; }
}
