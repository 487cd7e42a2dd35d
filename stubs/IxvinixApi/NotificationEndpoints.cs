// The stand-in for the Ixvinix API server (not the real server): each user's notices, team
// broadcasts, and the synced records a message can be tagged with.
using System.Globalization;
using System.Text.Json.Nodes;

namespace IxvinixApi;

internal static class NotificationEndpoints
{
    /// <summary>The tag types a message may point at, and the synced kind behind each.</summary>
    private static readonly Dictionary<string, string> Taggable = new(StringComparer.Ordinal)
    {
        ["sales"] = "Sales", ["purchases"] = "Purchases", ["returns"] = "SaleReturns", ["expenses"] = "Expenses",
        ["products"] = "Products", ["transfers"] = "StockTransfers", ["suppliers"] = "Suppliers",
        ["customers"] = "Customers", ["debts"] = "Sales", ["shifts"] = "Shifts",
    };

    public static void Map(IEndpointRouteBuilder api)
    {
        api.Authed("notifications/list", call =>
        {
            var mine = Mine(call).OrderByDescending(notice => notice.CreatedAt).ToList();
            var perPage = Math.Clamp((int)(call.Body.Num("per_page") ?? 30), 1, 100);
            var lastPage = Math.Max(1, (mine.Count + perPage - 1) / perPage);
            var page = Math.Clamp((int)(call.Body.Num("page") ?? 1), 1, lastPage);
            return Envelope.Ok(new
            {
                notifications = mine.Skip((page - 1) * perPage).Take(perPage).Select(notice => new
                {
                    uuid = notice.Uuid,
                    type = notice.Type,
                    title = notice.Title,
                    body = notice.Body,
                    created_at = Fields.Stamp(notice.CreatedAt),
                    read_at = notice.ReadAt is { } read ? Fields.Stamp(read) : null,
                    action_label = notice.ActionLabel,
                    action_url = notice.ActionUrl,
                }),
                unread = mine.Count(notice => notice.ReadAt is null),
                pagination = new { current_page = page, last_page = lastPage },
            });
        });
        api.Authed("notifications/unread-count", call => Envelope.Ok(new { unread = Mine(call).Count(notice => notice.ReadAt is null) }));
        api.Authed("notifications/read", call =>
        {
            var notice = Mine(call).FirstOrDefault(candidate => candidate.Uuid == call.Body.Str("uuid"));
            if (notice is null) return Envelope.NotFound("That notification is gone.");
            notice.ReadAt ??= DateTimeOffset.UtcNow;
            return Envelope.Ok();
        });
        api.Authed("notifications/read-all", call =>
        {
            foreach (var notice in Mine(call)) notice.ReadAt ??= DateTimeOffset.UtcNow;
            return Envelope.Ok();
        });
        api.Authed("notifications/clear", call =>
        {
            call.State.Notices.RemoveAll(notice => notice.UserId == call.User.Id);
            return Envelope.Ok();
        });
        api.Authed("notifications/broadcast", Broadcast);
        api.Authed("notifications/team-members", call => Envelope.Ok(new
        {
            members = Team(call).Select(user => new { id = user.Id, name = user.Name, email = user.Email }),
        }));
        api.Authed("notifications/taggable-search", call =>
        {
            var term = call.Body.Str("q");
            return Envelope.Ok(new
            {
                results = Records(call, call.Body.Str("type"))
                    .Where(record => term is null || RecordEndpoints.Label(record).Contains(term, StringComparison.OrdinalIgnoreCase))
                    .OrderByDescending(record => record.Seq).Take(20)
                    .Select(record => new { uuid = record.Uuid, label = RecordEndpoints.Label(record), sub = ShopName(call, record) }),
            });
        });
        api.Authed("notifications/taggable-view", View);
    }

    private static IEnumerable<Notice> Mine(Call call) => call.State.Notices.Where(notice => notice.UserId == call.User.Id);

    private static IEnumerable<User> Team(Call call) =>
        call.State.Users.Where(user => user.CompanyUuid == call.Company.Uuid && user.IsActive);

    private static IResult Broadcast(Call call)
    {
        var body = call.Body;
        var title = body.Str("title")?.Trim();
        if (string.IsNullOrEmpty(title)) return Envelope.Invalid("title", "Give the message a title.");
        var chosen = body.Arr("user_ids").Select(id => id?.GetValue<int>()).ToHashSet();
        var recipients = Team(call).Where(user => body.Str("target") != "users" || chosen.Contains(user.Id)).ToList();
        if (recipients.Count == 0) return Envelope.Invalid("user_ids", "Choose who gets the message.");

        foreach (var user in recipients)
        {
            call.State.Notices.Add(new Notice
            {
                Uuid = Guid.NewGuid().ToString(),
                UserId = user.Id,
                Title = title,
                Body = body.Str("body"),
                ActionLabel = body.Str("action_label"),
                ActionUrl = body.Str("action_url"),
            });
        }

        return Envelope.Ok(new { sent = recipients.Count }, "Sent.");
    }

    private static IResult View(Call call)
    {
        var record = Records(call, call.Body.Str("type")).FirstOrDefault(candidate => candidate.Uuid == call.Body.Str("uuid"));
        if (record is null) return Envelope.NotFound("That record is no longer there, or not in a shop you can see.");

        var framework = new HashSet<string>(StringComparer.Ordinal) { "uuid", "shopUuid", "companyUuid", "isDeleted", "createdAt", "updatedAt", "syncVersion" };
        var (parentKey, itemsKind) = record.Entity switch
        {
            "Sales" => ("saleUuid", "SaleItems"),
            "Purchases" => ("purchaseUuid", "PurchaseItems"),
            _ => ((string?)null, (string?)null),
        };
        var items = itemsKind is null ? [] : call.State.Of(itemsKind).Where(item => item.Data.Str(parentKey!) == record.Uuid && !item.IsDeleted).ToList();
        var payments = record.Entity == "Sales"
            ? call.State.Of("SalePayments").Where(payment => payment.Data.Str("saleUuid") == record.Uuid && !payment.IsDeleted).ToList()
            : [];
        return Envelope.Ok(new
        {
            record = new
            {
                title = RecordEndpoints.Label(record),
                shop = ShopName(call, record),
                created_at = record.Data.Str("createdAt"),
                rows = record.Data.Where(pair => !framework.Contains(pair.Key) && pair.Value is JsonValue)
                    .Select(pair => new { label = pair.Key, value = pair.Value!.ToString() }),
                items = items.Select(item =>
                {
                    var quantity = item.Data.Num("quantity") ?? 0;
                    var product = call.State.Find("Products", item.Data.Str("productUuid") ?? string.Empty);
                    return new
                    {
                        name = product is null ? item.Uuid : RecordEndpoints.Label(product),
                        qty = quantity,
                        amount = ((item.Data.Num("price") ?? item.Data.Num("unitCost") ?? 0) * quantity).ToString("0.##", CultureInfo.InvariantCulture),
                    };
                }),
                payments = payments.Select(payment => new
                {
                    label = call.State.Find("PaymentMethods", payment.Data.Str("paymentMethodUuid") ?? string.Empty) is { } method
                        ? RecordEndpoints.Label(method) : "Payment",
                    amount = (payment.Data.Num("amount") ?? 0).ToString("0.##", CultureInfo.InvariantCulture),
                }),
            },
        });
    }

    /// <summary>The company's live records of a tag type; "debts" are sales with something still owed.</summary>
    private static IEnumerable<StoredRecord> Records(Call call, string? type) =>
        type is not null && Taggable.TryGetValue(type, out var entity)
            ? call.State.Of(entity).Where(record => record.CompanyUuid == call.Company.Uuid && !record.IsDeleted
                && (type != "debts" || record.Data.Num("amountDue") > 0))
            : [];

    private static string? ShopName(Call call, StoredRecord record) =>
        call.State.Find("Shops", record.Scope ?? string.Empty)?.Data.Str("name");
}
