/*
 * Exercises ISyncStore and IOutbox on a migrated temporary database: applying pulled customer
 * pages, including cursor and soft-delete handling, and the order in which the outbox offers
 * pending entities and forgets acknowledged ones.
 */
using System.Text.Json;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Purchasing;
using Ixvinix.Contracts.Generated;
using Ixvinix.Contracts.Sync;

namespace Ixvinix.Tests.Infrastructure;

public sealed class SyncStoreTests : IDisposable
{
    private const string Shop = "shop-a";
    private readonly InfrastructureHost _host = new();

    public void Dispose() => _host.Dispose();

    /// <summary>
    /// Builds a single Customers page with nothing more to follow; each record's root element is
    /// cloned so it stays usable independently of its JsonDocument.
    /// </summary>
    private static PullPage Page(int cursor, params string[] records) => new()
    {
        Entity = "Customers",
        Cursor = cursor,
        HasMore = false,
        Records = [.. records.Select(record => JsonDocument.Parse(record).RootElement.Clone())],
    };

    [Fact]
    public async Task A_pulled_page_inserts_updates_and_soft_deletes_rows_and_keeps_the_cursor()
    {
        var store = _host.Get<ISyncStore>();
        var customers = SyncRegistry.Get("Customers");

        await store.ApplyPullPageAsync(customers, Shop, Page(7,
            """{"uuid":"c1","name":"Amina","phone":"0712","isDeleted":false,"createdAt":"2025-01-01T08:00:00Z","updatedAt":"2025-01-01T08:00:00Z"}""",
            """{"uuid":"c2","name":"Baraka","shopUuid":"shop-b","isDeleted":false,"createdAt":"2025-01-01T08:00:00Z","updatedAt":"2025-01-01T08:00:00Z"}"""));
        await store.ApplyPullPageAsync(customers, Shop, Page(9,
            """{"uuid":"c1","name":"Amina Juma","phone":"0712","isDeleted":false,"createdAt":"2025-01-01T08:00:00Z","updatedAt":"2025-01-02T08:00:00Z"}""",
            """{"uuid":"c2","name":"Baraka","shopUuid":"shop-b","isDeleted":true,"createdAt":"2025-01-01T08:00:00Z","updatedAt":"2025-01-02T08:00:00Z"}"""));

        // c1 has no shopUuid in its record and takes the shop the page was applied for, shop-a;
        // the second page replaced its name, and pulled rows are marked synced.
        Assert.Equal("Amina Juma|shop-a|0|synced", _host.Scalar("SELECT name || '|' || shop_uuid || '|' || is_deleted || '|' || sync_status FROM customers WHERE uuid = 'c1';"));
        // c2 keeps its own shopUuid, shop-b, and isDeleted true becomes is_deleted 1 instead of
        // removing the row.
        Assert.Equal("shop-b|1", _host.Scalar("SELECT shop_uuid || '|' || is_deleted FROM customers WHERE uuid = 'c2';"));
        // The cursor stored is the last page's, 9.
        Assert.Equal(9, await store.ReadCursorAsync("Customers", Shop));
    }

    [Fact]
    public async Task The_outbox_hands_entities_over_in_push_order_and_forgets_what_was_acknowledged()
    {
        var shop = (await _host.Get<ILocalBusiness>().CreateAsync(
            new NewBusiness { CompanyName = "Duka", BusinessType = "retail", ShopName = "Duka" })).ShopUuid;
        var outbox = _host.Get<IOutbox>();

        // Written child first: the product, then the supplier it will be bought from.
        await _host.Get<IProductWriter>().SaveAsync(new ProductDraft { Name = "Sugar", BuyingPrice = 2, RetailPrice = 3 }, shop);
        var supplier = (await _host.Get<ISuppliers>().CreateAsync(shop, new SupplierDraft("Mama Ntilie", "", "", ""))).Uuid!;

        // Suppliers is offered before Products even though it was written second, so push order
        // follows the entity order and not the write order.
        Assert.Equal(["Suppliers", "Products"], (await outbox.PendingEntitiesAsync(shop)).Take(2));

        // What a push does once the server accepts the batch.
        var sent = await outbox.TakeAsync("Suppliers", shop, 100);
        // Acknowledging what TakeAsync returned removes Suppliers from the pending list and marks
        // the supplier row synced.
        await outbox.AcknowledgeAsync("Suppliers", sent);

        Assert.DoesNotContain("Suppliers", await outbox.PendingEntitiesAsync(shop));
        Assert.Equal("synced", _host.Scalar("SELECT sync_status FROM suppliers WHERE uuid = $uuid;", ("$uuid", supplier)));
    }
}
