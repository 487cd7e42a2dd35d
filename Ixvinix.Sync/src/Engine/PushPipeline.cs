using System.Text.Json;
using Ixvinix.Application.Abstractions;
using Ixvinix.Contracts.Generated;
using Ixvinix.Contracts.Sync;
using SyncEntity = Ixvinix.Contracts.Sync.SyncEntity;

namespace Ixvinix.Sync.Engine;

/// <summary>
/// Pushes locally-modified rows to the cloud.
///
/// The outbox already holds each entity's rows in the order they must travel. The only job left is
/// dependency: a delivery cannot be pushed before the item and the supplier that exist only in
/// this device until they leave it. So every entity that still has something waiting is pushed, in
/// <see cref="SyncRegistry.PushOrder"/>.
/// A row the cloud cannot place yet is kept for the next connection.
/// </summary>
public sealed class PushPipeline
{
    private const string PushPath = "sync/push";

    /// <summary>
    /// Each request carries at most this many outbox rows. An entity with 250 pending rows takes
    /// three posts if every batch settles something.
    /// </summary>
    private const int BatchSize = 100;

    private readonly IIxvinixApiClient _apiClient;
    private readonly IOutbox _outbox;
    private readonly ISyncStore _store;
    private readonly IDeviceIdProvider _deviceIdProvider;

    public PushPipeline(IIxvinixApiClient apiClient, IOutbox outbox, ISyncStore store, IDeviceIdProvider deviceIdProvider)
    {
        _apiClient = apiClient;
        _outbox = outbox;
        _store = store;
        _deviceIdProvider = deviceIdProvider;
    }

    /// <summary>Pushes every entity that has something waiting, in dependency order.</summary>
    public async Task<PushSummaryResult> PushAllAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        // The comparison is ordinal, so entity names must match PushOrder exactly, including case.
        var waiting = new HashSet<string>(await _outbox.PendingEntitiesAsync(shopUuid, cancellationToken).ConfigureAwait(false), StringComparer.Ordinal);
        var accepted = 0;
        var conflicted = 0;
        var failed = 0;
        var touched = new List<string>();

        // Entities are visited in PushOrder, not in the order the outbox reports them. A pending
        // entity absent from PushOrder is never pushed here.
        foreach (string entity in SyncRegistry.PushOrder.Where(waiting.Contains))
        {
            PushSummaryResult result = await PushEntityAsync(entity, shopUuid, cancellationToken).ConfigureAwait(false);
            // Only entities that produced a verdict or a failure are reported as touched, even
            // though PushEntityAsync always names its entity.
            if (result.Accepted + result.Conflicted + result.Failed > 0)
            {
                touched.Add(entity);
            }

            accepted += result.Accepted;
            conflicted += result.Conflicted;
            failed += result.Failed;
        }

        return new PushSummaryResult(accepted, conflicted, failed, touched);
    }

    /// <summary>Pushes every outbox batch for one entity until the queue is empty.</summary>
    public async Task<PushSummaryResult> PushEntityAsync(string entityName, string shopUuid, CancellationToken cancellationToken = default)
    {
        SyncEntity entity = SyncRegistry.Get(entityName);
        var accepted = 0;
        var conflicted = 0;
        var failed = 0;

        while (true)
        {
            // Cancellation is checked between batches. A batch already posted is still applied
            // before the next check.
            cancellationToken.ThrowIfCancellationRequested();

            // TakeAsync must return the same unsettled rows again. That is why the loop stops when
            // nothing settles instead of taking them again.
            var batch = await _outbox.TakeAsync(entityName, shopUuid, BatchSize, cancellationToken).ConfigureAwait(false);
            if (batch.Count == 0)
            {
                break;
            }

            // The payload is already a JSON object. The request adds the device and the shop.
            var records = batch.Select(item => JsonDocument.Parse(item.PayloadJson).RootElement.Clone()).ToList();

            PushResponse response;
            try
            {
                response = await _apiClient.PostAsync<PushResponse>(
                    PushPath,
                    new PushRequest { DeviceUuid = _deviceIdProvider.DeviceId, ShopUuid = shopUuid, Entity = entityName, Records = records },
                    cancellationToken).ConfigureAwait(false);
            }
            catch (Exception ex) when (ex is not OperationCanceledException)
            {
                // A transport failure is the whole batch, and the entity is not advancing. The
                // batch is recorded as failed and the push moves on to the entity behind it.
                await _outbox.RecordFailureAsync(batch.Select(b => b.Id).ToArray(), ex.Message, cancellationToken).ConfigureAwait(false);
                failed += batch.Count;
                break;
            }

            PushSummaryResult result = await ApplyAsync(entity, shopUuid, batch, response, cancellationToken).ConfigureAwait(false);
            accepted += result.Accepted;
            conflicted += result.Conflicted;
            failed += result.Failed;

            // Nothing left the device. Taking the same rows again would loop — the next cycle
            // retries them.
            if (result.Accepted + result.Conflicted == 0)
            {
                break;
            }
        }

        return new PushSummaryResult(accepted, conflicted, failed, [entityName]);
    }

    private async Task<PushSummaryResult> ApplyAsync(
        SyncEntity entity,
        string shopUuid,
        IReadOnlyList<OutboxItem> batch,
        PushResponse response,
        CancellationToken cancellationToken)
    {
        // ToDictionary throws on a duplicate Uuid in the results. That exception is raised outside
        // the transport try block, so it escapes PushEntityAsync with nothing acknowledged or
        // recorded.
        Dictionary<string, PushRecordResult> byUuid = response.Results.ToDictionary(r => r.Uuid, StringComparer.Ordinal);

        var settled = new List<OutboxItem>();
        var retry = new List<string>();
        var conflicts = new List<JsonElement>();

        foreach (OutboxItem item in batch)
        {
            // Verdicts are matched by EntityUuid rather than outbox Id, so two queued rows for the
            // same record share one verdict.
            if (!byUuid.TryGetValue(item.EntityUuid, out PushRecordResult result))
            {
                // The server sent no verdict for this record — keep it for a retry.
                retry.Add(item.Id);
                continue;
            }

            if (result.Accepted)
            {
                settled.Add(item);
            }
            else if (result.IsConflict)
            {
                // Last-write-wins resolved in the cloud's favour — the rejection carries the row.
                // The device adopts it, and counts as done.
                settled.Add(item);
                if (result.ServerRecord is { } server)
                {
                    conflicts.Add(server);
                }
            }
            else
            {
                retry.Add(item.Id);
            }
        }

        if (settled.Count > 0)
        {
            // Conflicted items are acknowledged together with accepted ones, because the server's
            // row replaces the local change.
            await _outbox.AcknowledgeAsync(entity.Name, settled, cancellationToken).ConfigureAwait(false);
        }

        if (conflicts.Count > 0)
        {
            await _store.ApplyRecordsAsync(entity, shopUuid, conflicts, cancellationToken).ConfigureAwait(false);
        }

        if (retry.Count > 0)
        {
            // Both records with no verdict and rejected records get the same failure message.
            await _outbox.RecordFailureAsync(retry, "The server rejected this record.", cancellationToken).ConfigureAwait(false);
        }

        // Conflicts count only when the server sent a row to adopt; a conflict without one is
        // counted as accepted. For example, 10 settled items with 3 server rows give 7 accepted
        // and 3 conflicted.
        return new PushSummaryResult(settled.Count - conflicts.Count, conflicts.Count, retry.Count, [entity.Name]);
    }
}
