/*
 * Creates, edits and deletes shop rows in SQLite, using one transaction per call. Each change is
 * queued as a JSON record through LocalWrite.Enqueue, filed under the till's current shop.
 * SaveAsync treats a null Uuid as a new shop: it joins the current shop's company, inserts the row
 * and seeds defaults through ShopDefaults.Seed. Otherwise SaveAsync updates the live row.
 * EnsureDefaultsAsync seeds only the missing default kinds for a set of shops, and DeleteAsync
 * soft-deletes a shop unless it is the open one or its company's last.
 */
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Account;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// The SQLite store for shops — creates, edits and deletes the rows in the
/// Shops entity and queues each change for upload.
/// </summary>
public sealed class SqliteShopEditor : IShopEditor
{
    private const string Entity = "Shops";
    /// <summary>
    /// This is the upper bound on the trimmed name; exactly 255 characters is accepted.
    /// </summary>
    private const int MaxName = 255;

    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IClock _clock;

    public SqliteShopEditor(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    public Task<ShopEditResult> SaveAsync(
        ShopEdit edit,
        string currentShopUuid,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(edit);

        // Every input check runs before a connection opens. A null or whitespace-only name trims
        // to empty and fails the first check.
        string name = edit.Name?.Trim() ?? string.Empty;
        if (name.Length == 0)
            return Task.FromResult(ShopEditResult.Failed("The shop needs a name."));
        if (name.Length > MaxName)
            return Task.FromResult(ShopEditResult.Failed("That name is too long."));
        if (string.IsNullOrWhiteSpace(edit.Currency))
            return Task.FromResult(ShopEditResult.Failed("Choose the shop's currency."));

        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();

        string now = LocalWrite.Iso(_clock.Now);
        string? uuid = edit.Uuid;
        string companyUuid;
        string createdAt;

        // A null Uuid selects creation. Any non-null value, even one matching no row, takes the
        // update path and fails there unless a live shop has it.
        if (uuid is null)
        {
            // A new shop joins the company of the shop this till serves.
            var company = LocalWrite.Scalar(
                connection, transaction,
                "SELECT company_uuid FROM shops WHERE uuid = $shop;",
                ("$shop", currentShopUuid)) as string;
            // This company lookup has no is_deleted filter, so a soft-deleted current shop still
            // supplies its company.
            if (company is null)
            {
                // Nothing has been written yet, and the explicit rollback ends the transaction
                // before the early return.
                transaction.Rollback();
                return Task.FromResult(ShopEditResult.Failed(
                    "This till's shop is not here, so the new shop has no company to join."));
            }

            companyUuid = company;
            uuid = Guid.NewGuid().ToString();
            createdAt = now;

            LocalWrite.Execute(
                connection, transaction,
                """
                INSERT INTO shops (uuid, name, type, location, phone_number, email, tax_number, receipt_footer, currency,
                                   company_uuid, created_at, updated_at, sync_status, is_deleted)
                VALUES ($uuid, $name, $type, $location, $phone, $email, $tax, $footer, $currency, $company, $at, $at, 'pending', 0);
                """,
                ("$uuid", uuid), ("$name", name),
                ("$type", LocalWrite.Blank(edit.Type)), ("$location", LocalWrite.Blank(edit.Location)),
                ("$phone", LocalWrite.Blank(edit.PhoneNumber)), ("$email", LocalWrite.Blank(edit.Email)),
                ("$tax", LocalWrite.Blank(edit.TaxNumber)), ("$footer", LocalWrite.Blank(edit.ReceiptFooter)),
                ("$currency", edit.Currency.Trim()),
                ("$company", companyUuid), ("$at", now));
        }
        else
        {
            var existing = LocalWrite.Scalar(
                connection, transaction,
                "SELECT company_uuid FROM shops WHERE uuid = $shop AND is_deleted = 0;",
                ("$shop", uuid)) as string;
            if (existing is null)
            {
                transaction.Rollback();
                return Task.FromResult(ShopEditResult.Failed("That shop is no longer here."));
            }

            companyUuid = existing;
            // Falls back to now only if created_at comes back null or not as a string.
            createdAt = LocalWrite.Scalar(connection, transaction, "SELECT created_at FROM shops WHERE uuid = $shop;",
                ("$shop", uuid)) as string ?? now;

            // The WHERE omits is_deleted because the lookup above has just confirmed, within this
            // transaction, that the row is live.
            LocalWrite.Execute(
                connection, transaction,
                """
                UPDATE shops
                SET name = $name, type = $type, location = $location, phone_number = $phone, email = $email,
                    tax_number = $tax, receipt_footer = $footer, currency = $currency, updated_at = $at, sync_status = 'pending'
                WHERE uuid = $uuid;
                """,
                ("$uuid", uuid), ("$name", name),
                ("$type", LocalWrite.Blank(edit.Type)), ("$location", LocalWrite.Blank(edit.Location)),
                ("$phone", LocalWrite.Blank(edit.PhoneNumber)), ("$email", LocalWrite.Blank(edit.Email)),
                ("$tax", LocalWrite.Blank(edit.TaxNumber)), ("$footer", LocalWrite.Blank(edit.ReceiptFooter)),
                ("$currency", edit.Currency.Trim()), ("$at", now));
        }

        // The record is scoped by the company uuid, while Enqueue below files it under
        // currentShopUuid rather than the edited shop.
        var data = LocalWrite.Record(Entity, uuid, companyUuid, createdAt, now);
        data["name"] = name;
        data["type"] = LocalWrite.Blank(edit.Type);
        data["location"] = LocalWrite.Blank(edit.Location);
        data["phoneNumber"] = LocalWrite.Blank(edit.PhoneNumber);
        data["email"] = LocalWrite.Blank(edit.Email);
        data["taxNumber"] = LocalWrite.Blank(edit.TaxNumber);
        data["receiptFooter"] = LocalWrite.Blank(edit.ReceiptFooter);
        data["currency"] = edit.Currency.Trim();
        LocalWrite.Enqueue(connection, transaction, Entity, currentShopUuid, data);

        // This tests edit.Uuid because uuid has been filled in by now. Seeding shares the
        // transaction, so a seed that throws leaves no new shop behind.
        if (edit.Uuid is null)
            ShopDefaults.Seed(connection, transaction, uuid, now, ShopDefaults.Kinds.All);

        transaction.Commit();
        return Task.FromResult(new ShopEditResult(true, uuid, null));
    }

    public Task<int> EnsureDefaultsAsync(
        IEnumerable<string> shopUuids,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(shopUuids);

        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();

        string now = LocalWrite.Iso(_clock.Now);
        int seeded = 0;
        // The ordinal Distinct handles a repeated uuid once, though "ABC" and "abc" both stay. An
        // empty list commits an empty transaction and returns 0.
        foreach (string shop in shopUuids.Distinct(StringComparer.Ordinal))
        {
            // An assigned shop that no longer exists contributes no rows.
            if (LocalWrite.Scalar(
                connection, transaction,
                "SELECT 1 FROM shops WHERE uuid = $shop AND is_deleted = 0;",
                ("$shop", shop)) is null) continue;

            // Only the kinds that ShopDefaults.Missing reports are passed to Seed, and the result
            // adds up what Seed returns for each shop.
            seeded += ShopDefaults.Seed(connection, transaction, shop, now,
                ShopDefaults.Missing(connection, transaction, shop));
        }

        transaction.Commit();
        return Task.FromResult(seeded);
    }

    public Task<ShopEditResult> DeleteAsync(
        string shopUuid, string currentShopUuid,
        CancellationToken cancellationToken = default)
    {
        // This is checked by exact ordinal match before any connection opens.
        if (string.Equals(shopUuid, currentShopUuid, StringComparison.Ordinal))
            return Task.FromResult(ShopEditResult.Failed(
                "This till has that shop open. Switch to another shop first."));

        using SqliteConnection connection = _connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();

        var company = LocalWrite.Scalar(
            connection, transaction,
            "SELECT company_uuid FROM shops WHERE uuid = $shop AND is_deleted = 0;",
            ("$shop", shopUuid)) as string;
        if (company is null)
        {
            transaction.Rollback();
            return Task.FromResult(ShopEditResult.Failed("That shop is no longer here."));
        }

        // Counts the company's other live shops. With shops A and B in one company, deleting B
        // leaves 1, so the delete goes ahead; with B alone the count is 0, so it is refused.
        // Convert.ToInt64 turns the boxed scalar into a number.
        long remaining = Convert.ToInt64(LocalWrite.Scalar(
            connection, transaction,
            "SELECT COUNT(*) FROM shops WHERE company_uuid = $company AND is_deleted = 0 AND uuid <> $shop;",
            ("$company", company), ("$shop", shopUuid)), System.Globalization.CultureInfo.InvariantCulture);
        if (remaining == 0)
        {
            transaction.Rollback();
            return Task.FromResult(ShopEditResult.Failed(
                "A business keeps at least one shop."));
        }

        string now = LocalWrite.Iso(_clock.Now);
        string createdAt = LocalWrite.Scalar(connection, transaction,
            "SELECT created_at FROM shops WHERE uuid = $shop;", ("$shop", shopUuid)) as string ?? now;

        // The row stays in the table, flagged as deleted and marked pending.
        LocalWrite.Execute(
            connection, transaction,
            "UPDATE shops SET is_deleted = 1, updated_at = $at, sync_status = 'pending' WHERE uuid = $shop;",
            ("$at", now), ("$shop", shopUuid));

        // The delete record reuses the stored created_at and the company found above, and is filed
        // under the till's current shop.
        LocalWrite.Enqueue(connection, transaction, Entity, currentShopUuid,
            LocalWrite.Record(Entity, shopUuid, company, createdAt, now, deleted: true));

        transaction.Commit();
        return Task.FromResult(new ShopEditResult(true, shopUuid, null));
    }
}
