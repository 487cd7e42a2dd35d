// The stand-in for the Ixvinix API server (not the real server): calls that work on the synced
// records themselves — the trash (soft-deleted records and their restore) and stock transfers
// between two shops of a company.
using System.Text.Json.Nodes;
using Ixvinix.Contracts.Sync;

namespace IxvinixApi;

internal static class RecordEndpoints
{
    /// <summary>The trash's record types: the client's type, the synced kind, the group's label.</summary>
    private static readonly (string Type, string Entity, string Label)[] TrashTypes =
    [
        ("products", "Products", "Products"), ("customers", "Customers", "Customers"), ("sales", "Sales", "Sales"),
        ("purchases", "Purchases", "Purchases"), ("sale-returns", "SaleReturns", "Sale returns"),
        ("stock-adjustments", "StockAdjustments", "Stock adjustments"), ("product-categories", "ProductCategories", "Product categories"),
        ("expense-categories", "ExpenseCategories", "Expense categories"), ("expenses", "Expenses", "Expenses"),
        ("taxes", "Taxes", "Taxes"), ("payment-methods", "PaymentMethods", "Payment methods"), ("shops", "Shops", "Shops"),
    ];

    public static void Map(IEndpointRouteBuilder api)
    {
        api.Authed("trash/list", call => AccountEndpoints.Need(call, "VIEW_TRASH") ?? Envelope.Ok(new
        {
            can_restore = call.User.Permissions.Contains("RESTORE_TRASH"),
            groups = TrashTypes.Select(type => new
            {
                type = type.Type,
                label = type.Label,
                items = call.State.Of(type.Entity)
                    .Where(record => record.CompanyUuid == call.Company.Uuid && record.IsDeleted)
                    .OrderByDescending(record => record.DeletedAt)
                    .Select(record => new { uuid = record.Uuid, name = Label(record), deleted_at = Fields.Stamp(record.DeletedAt!.Value) }),
            }),
        }));
        api.Authed("trash/restore", call =>
        {
            if (AccountEndpoints.Need(call, "RESTORE_TRASH") is { } refusal) return refusal;
            var entity = TrashTypes.FirstOrDefault(type => type.Type == call.Body.Str("type")).Entity;
            var record = entity is null ? null : call.State.Find(entity, call.Body.Str("uuid") ?? string.Empty);
            if (record is null || record.CompanyUuid != call.Company.Uuid || !record.IsDeleted)
            {
                return Envelope.NotFound("That record is not in the trash.");
            }

            record.Data[SyncFields.IsDeleted] = false;
            record.Data[SyncFields.UpdatedAt] = Fields.Stamp(DateTimeOffset.UtcNow);
            call.State.Touch(record);
            return Envelope.Ok(message: "Restored.");
        });
        api.Authed("stock-transfers/create", Transfer);
    }

    /// <summary>What a record is called on screen: its name, or the name its kind gives it.</summary>
    internal static string Label(StoredRecord record) =>
        new[] { "name", "saleName", "purchaseName", "returnName", "transactionName", "staffName" }
            .Select(field => record.Data.Str(field)).FirstOrDefault(text => !string.IsNullOrWhiteSpace(text)) ?? record.Uuid;

    /// <summary>
    /// Moves stock from one shop to another: the source product loses it, the destination's product
    /// with the same barcode (else the same name) gains it — made from the source's when the shop
    /// has none — and one StockTransfers record per line tells both shops.
    /// </summary>
    private static IResult Transfer(Call call)
    {
        if (BillingEndpoints.NeedPlan(call, "stock_transfer") is { } unpaid) return unpaid;
        if (AccountEndpoints.Need(call, "CREATE_STOCKTRANSFERS") is { } refusal) return refusal;
        var (state, body, company) = (call.State, call.Body, call.Company);
        var (from, to) = (body.Str("shop_uuid"), body.Str("to_shop_uuid"));
        if (!state.HasShop(company.Uuid, from)) return Envelope.Invalid("shop_uuid", "Choose the shop the stock leaves.");
        if (!state.HasShop(company.Uuid, to) || to == from) return Envelope.Invalid("to_shop_uuid", "Choose another shop of this company.");

        var lines = new List<(StoredRecord Product, decimal Quantity)>();
        foreach (var item in body.Arr("items").OfType<JsonObject>())
        {
            var product = state.Find("Products", item.Str("product_uuid") ?? string.Empty);
            var quantity = item.Num("quantity") ?? 0;
            if (product is null || product.Scope != from || product.IsDeleted) return Envelope.Invalid("items", "A product is not in the sending shop.");
            if (quantity <= 0) return Envelope.Invalid("items", "Each quantity must be more than zero.");
            if ((product.Data.Num("stock") ?? 0) < quantity) return Envelope.Invalid("items", $"There is not enough {Label(product)} to send.");
            lines.Add((product, quantity));
        }

        if (lines.Count == 0) return Envelope.Invalid("items", "Add at least one product.");

        var now = Fields.Stamp(DateTimeOffset.UtcNow);
        var transfers = new List<string>();
        foreach (var (product, quantity) in lines)
        {
            var target = Counterpart(state, company.Uuid, product, to!);
            Move(state, product, -quantity, now);
            Move(state, target, quantity, now);
            transfers.Add(state.Create("StockTransfers", company.Uuid, from!, new JsonObject
            {
                ["toShopUuid"] = to,
                ["productUuid"] = product.Uuid,
                ["toProductUuid"] = target.Uuid,
                ["quantity"] = quantity,
                ["transferredAt"] = now,
                ["note"] = body.Str("note"),
            }));
        }

        return Envelope.Ok(new { transfers }, "Stock moved.");
    }

    private static StoredRecord Counterpart(StandInState state, string companyUuid, StoredRecord product, string shop)
    {
        var candidates = state.Of("Products").Where(record => record.Scope == shop && !record.IsDeleted).ToList();
        var barcode = product.Data.Str("barcode");
        var match = candidates.FirstOrDefault(record => !string.IsNullOrWhiteSpace(barcode) && record.Data.Str("barcode") == barcode)
            ?? candidates.FirstOrDefault(record => string.Equals(Label(record), Label(product), StringComparison.OrdinalIgnoreCase));
        if (match is not null)
        {
            return match;
        }

        // Category and unit belong to the sending shop, so the copy starts without them.
        var copy = product.Data.DeepClone().AsObject();
        foreach (var field in new[] { "uuid", "shopUuid", "categoryUuid", "unitUuid", "createdAt", "updatedAt", "syncVersion" })
        {
            copy.Remove(field);
        }

        copy["stock"] = 0;
        return state.Find("Products", state.Create("Products", companyUuid, shop, copy))!;
    }

    private static void Move(StandInState state, StoredRecord product, decimal change, string now)
    {
        product.Data["stock"] = (product.Data.Num("stock") ?? 0) + change;
        product.Data[SyncFields.UpdatedAt] = now;
        state.Touch(product);
    }
}
