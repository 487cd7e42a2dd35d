/*
 * Writes barcodes onto a batch of existing products and queues each change for upload, all inside
 * one SQLite transaction so the batch lands whole or not at all. The map pairs product uuid with
 * the code to give it. For each entry the product's creation time is read first: a product missing
 * from this shop, or soft-deleted, is skipped. Its code is then checked against the shop's other
 * live products. Each accepted code updates the row, marks it pending, and adds an outbox document
 * with the new barcode. A clash or any SQLite error rolls the batch back and returns a failure
 * message.
 */
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Barcode generation for items that arrived without one, written in the main
/// database and queued for upload so the shop's other devices pick the codes
/// up as edits. A collision against an existing barcode leaves the batch
/// exactly as it was.
/// </summary>
public sealed class SqliteProductBarcodes : IProductBarcodes
{
    private const string Entity = "Products";
    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IClock _clock;
    public SqliteProductBarcodes(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    public Task<CatalogueChangeResult> AssignAsync(string shopUuid, IReadOnlyDictionary<string, string> codes, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(codes);
        // Taken once, so every product in the batch gets the same updated_at.
        var now = LocalWrite.Iso(_clock.Now);
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        try
        {
            foreach (var (uuid, code) in codes)
            {
                var createdAt = LocalWrite.Scalar(connection, transaction,
                    "SELECT created_at FROM products WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;",
                    ("$uuid", uuid), ("$shop", shopUuid)) as string;
                if (createdAt is null)
                    continue; // Gone from under the screen; nothing here to mend.

                // The product's own uuid is excluded, so giving an item the code it already has is
                // not a clash. Earlier entries in the batch have already been updated inside this
                // transaction, so two entries carrying the same code clash with each other.
                var taken = LocalWrite.Scalar(connection, transaction,
                    "SELECT name FROM products WHERE shop_uuid = $shop AND barcode = $code AND uuid <> $uuid AND is_deleted = 0;",
                    ("$shop", shopUuid), ("$code", code), ("$uuid", uuid)) as string;
                if (taken is not null)
                {
                    // Undoes the entries already written earlier in this batch.
                    transaction.Rollback();
                    return Task.FromResult(CatalogueChangeResult.Failed($"{taken} already has the code {code}. Nothing was changed."));
                }

                LocalWrite.Execute(connection, transaction,
                    "UPDATE products SET barcode = $code, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;",
                    ("$code", code), ("$at", now), ("$uuid", uuid));
                // The stored created_at is reused, so the uploaded document keeps the product's
                // original creation time.
                var record = LocalWrite.Record(Entity, uuid, shopUuid, createdAt, now, deleted: false);
                record["barcode"] = code;
                LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, record);
            }

            transaction.Commit();
            return Task.FromResult(CatalogueChangeResult.Ok(shopUuid));
        }
        catch (SqliteException exception)
        {
            // Only SQLite errors are caught; any other exception leaves this method uncaught.
            transaction.Rollback();
            return Task.FromResult(CatalogueChangeResult.Failed($"The codes could not be saved: {exception.Message}"));
        }
    }
}
