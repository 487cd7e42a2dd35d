// The stand-in for the Ixvinix API server (not the real server): sync push, preflight and pull over
// the merged records, with one global write counter as every device's cursor.
using System.Text.Json.Nodes;
using Ixvinix.Contracts.Generated;
using Ixvinix.Contracts.Sync;

namespace IxvinixApi;

internal static class SyncEndpoints
{
    public static void Map(IEndpointRouteBuilder api)
    {
        api.Authed("sync/push", Push);
        api.Authed("sync/preflight", call =>
        {
            var (refusal, versions) = Scoped(call, (_, records) => records.Count == 0 ? 0 : records.Max(record => record.Seq));
            return refusal ?? Envelope.Ok(new { entities = versions });
        });
        api.Authed("sync/pull", Pull);
    }

    private static IResult Push(Call call)
    {
        if (BillingEndpoints.NeedPlan(call) is { } unpaid) return unpaid;
        var (body, company) = (call.Body, call.Company);
        var entity = SyncRegistry.All.FirstOrDefault(candidate => candidate.Name == body.Str("entity"));
        if (entity is null) return Envelope.Invalid("entity", "No such record kind.");
        if (!call.State.HasShop(company.Uuid, body.Str("shopUuid"))) return Envelope.Forbidden("That shop is not in this company.");
        if (AccountEndpoints.Need(call, entity.PushPermission) is { } refusal) return refusal;

        // One verdict per uuid, the last one standing: the client cannot take two for one record.
        var results = new Dictionary<string, string>(StringComparer.Ordinal);
        foreach (var record in body.Arr("records").OfType<JsonObject>())
        {
            if (record.Str(SyncFields.Uuid) is not { } uuid) continue;
            var stored = call.State.Find(entity.Name, uuid);
            var scope = record.Str(entity.ScopeDeviceKey) ?? stored?.Scope ?? (entity.IsCompanyScoped ? company.Uuid : body.Str("shopUuid")!);
            var allowed = (stored is null || stored.CompanyUuid == company.Uuid)
                && (entity.IsCompanyScoped ? scope == company.Uuid : call.State.HasShop(company.Uuid, scope));
            results[uuid] = allowed ? call.State.Merge(entity.Name, record, company.Uuid, scope) : "error";
        }

        return Envelope.Ok(new
        {
            entity = entity.Name,
            summary = new
            {
                total = results.Count,
                created = results.Values.Count(result => result == "created"),
                updated = results.Values.Count(result => result == "updated"),
                deleted = results.Values.Count(result => result == "deleted"),
                conflicts = 0,
                errors = results.Values.Count(result => result == "error"),
            },
            results = results.Select(pair => new
            {
                uuid = pair.Key,
                result = pair.Value,
                syncVersion = call.State.Find(entity.Name, pair.Key)?.Seq ?? 0,
            }),
        });
    }

    private static IResult Pull(Call call)
    {
        var body = call.Body;
        var entity = SyncRegistry.All.FirstOrDefault(candidate => candidate.Name == body.Str("entity"));
        if (entity is null) return Envelope.Invalid("entity", "No such record kind.");
        var cursor = (int)(body.Num("cursor") ?? 0);
        var limit = Math.Clamp((int)(body.Num("limit") ?? 200), 1, 500);
        var (refusal, pages) = Scoped(call, (name, records) => name == entity.Name
            ? records.Where(record => record.Seq > cursor).OrderBy(record => record.Seq).ToList()
            : null);
        if (refusal is not null) return refusal;

        var waiting = pages[entity.Name]!;
        var page = waiting.Take(limit).ToList();
        return Envelope.Ok(new
        {
            entity = entity.Name,
            records = page.Select(record => record.Wire()),
            cursor = page.Count > 0 ? page[^1].Seq : cursor,
            hasMore = waiting.Count > limit,
        });
    }

    /// <summary>
    /// Runs <paramref name="read"/> over each kind's records in the asking shop's scope: the shop's
    /// own, every shop of the company for Shops, and for StockTransfers also those sent to the shop.
    /// </summary>
    private static (IResult? Refusal, Dictionary<string, T> Values) Scoped<T>(Call call, Func<string, List<StoredRecord>, T> read)
    {
        if (BillingEndpoints.NeedPlan(call) is { } unpaid) return (unpaid, []);
        var shop = call.Body.Str("shopUuid");
        if (!call.State.HasShop(call.Company.Uuid, shop)) return (Envelope.Forbidden("That shop is not in this company."), []);

        var values = new Dictionary<string, T>(StringComparer.Ordinal);
        foreach (var entity in SyncRegistry.All)
        {
            var records = call.State.Of(entity.Name).Where(record => record.CompanyUuid == call.Company.Uuid
                && (entity.IsCompanyScoped || record.Scope == shop
                    || (entity.Name == "StockTransfers" && record.Data.Str("toShopUuid") == shop))).ToList();
            values[entity.Name] = read(entity.Name, records);
        }

        return (null, values);
    }
}
