/*
 * Stores, lists and soft-deletes a shop's expense categories in SQLite, and records each change
 * for sync. Each write opens its own connection and transaction. It runs its checks, changes the
 * row, queues a sync payload built by LocalWrite in that same transaction, and then commits.
 * CreateAsync and UpdateAsync validate the name with Check and reject duplicates with Taken.
 * UpdateAsync and DeleteAsync first use CreatedAt to confirm the row is still live in this shop.
 * All work runs synchronously, and each method hands back an already completed task.
 */
using System.Globalization;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Expenses;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// <c>ExpenseCategory</c> for the local shop — how things the shop spends on are grouped.
/// Names are unique per shop, case-insensitively.
/// </summary>
public sealed class SqliteExpenseCategories : IExpenseCategories
{
    /// <summary>
    /// Entity name written into each sync payload and queue entry; it has the same value as
    /// CategoryEntity in SqliteExpenses, so categories created there sync under the same name.
    /// </summary>
    private const string Entity = "ExpenseCategories";
    /// <summary>
    /// Longest allowed trimmed name: Check accepts exactly 100 characters and rejects 101.
    /// </summary>
    private const int MaxName = 100;

    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IClock _clock;

    public SqliteExpenseCategories(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    public Task<IReadOnlyList<ExpenseCategorySummary>> ListAsync(
        string shopUuid,
        CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // The LEFT JOIN keeps categories that have no live expenses; for them COUNT gives 0 and
        // SUM gives NULL, which COALESCE turns into 0. Deleted expenses are filtered in the join
        // condition, not in WHERE, so they do not remove the category row itself.
        command.CommandText =
            """
            SELECT c.uuid, c.name, c.description, COUNT(e.uuid), COALESCE(SUM(e.amount), 0)
            FROM expense_categories c
            LEFT JOIN expenses e ON e.category_uuid = c.uuid AND e.is_deleted = 0
            WHERE c.shop_uuid = $shop AND c.is_deleted = 0
            GROUP BY c.uuid
            ORDER BY c.name COLLATE NOCASE;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);

        using var reader = command.ExecuteReader();
        var rows = new List<ExpenseCategorySummary>();
        // Spent is summed in SQLite as a floating-point value and rounded back to two decimals
        // away from zero, so a total such as 30.2999… comes back as 30.3.
        while (reader.Read())
            rows.Add(new ExpenseCategorySummary(
                Uuid: reader.GetString(0),
                Name: reader.GetString(1),
                Description: reader.IsDBNull(2) ? null : reader.GetString(2),
                ExpenseCount: reader.GetInt32(3),
                Spent: Math.Round((decimal)reader.GetDouble(4), 2, MidpointRounding.AwayFromZero)));
        return Task.FromResult<IReadOnlyList<ExpenseCategorySummary>>(rows);
    }

    public Task<CatalogueChangeResult> CreateAsync(
        string shopUuid, string name, string? description,
        CancellationToken cancellationToken = default)
    {
        // Validation runs before a connection is opened, so an empty or overlong name costs no
        // database work.
        if (Check(name) is { } problem)
            return Task.FromResult(CatalogueChangeResult.Failed(problem));

        // One timestamp serves as both created_at and updated_at, in the row and in the payload.
        var at = LocalWrite.Iso(_clock.Now);
        var uuid = Guid.NewGuid().ToString();
        var trimmedName = name.Trim();
        var blank = LocalWrite.Blank(description);

        using var connection = _connectionFactory.Open();
        // The duplicate check, the insert and the queue entry share this transaction; an early
        // return disposes it uncommitted, so nothing is written.
        using var transaction = connection.BeginTransaction();

        // Compared on the trimmed name with no excluded row, so any live category of this shop
        // with the same name in other letter case blocks creation.
        if (Taken(connection, transaction, shopUuid, trimmedName, exceptUuid: null))
            return Task.FromResult(CatalogueChangeResult.Failed(
                $"There is already a category called {trimmedName}."));

        LocalWrite.Execute(connection, transaction,
            """
            INSERT INTO expense_categories (uuid, name, description, shop_uuid, created_at, updated_at, sync_status, is_deleted)
            VALUES ($uuid, $name, $description, $shop, $at, $at, 'pending', 0);
            """,
            ("$uuid", uuid), ("$name", trimmedName),
            ("$description", blank), ("$shop", shopUuid), ("$at", at));

        // The payload carries the same trimmed name and description that were written to the row.
        var payload = LocalWrite.Record(Entity, uuid, shopUuid, at, at, deleted: false);
        payload["name"] = trimmedName;
        payload["description"] = blank;
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, payload);

        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    public Task<CatalogueChangeResult> UpdateAsync(
        string shopUuid, string uuid, string name, string? description,
        CancellationToken cancellationToken = default)
    {
        if (Check(name) is { } problem)
            return Task.FromResult(CatalogueChangeResult.Failed(problem));

        var at = LocalWrite.Iso(_clock.Now);
        var trimmedName = name.Trim();
        var blank = LocalWrite.Blank(description);

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        // Confirms the category is live and belongs to this shop, and supplies its created_at,
        // which the payload must carry unchanged.
        var createdAt = CreatedAt(connection, transaction, shopUuid, uuid);
        if (createdAt is null)
            return Task.FromResult(CatalogueChangeResult.Failed("That category is no longer here."));

        // exceptUuid skips this category's own row, so changing only the letter case of its name
        // is allowed.
        if (Taken(connection, transaction, shopUuid, trimmedName, exceptUuid: uuid))
            return Task.FromResult(CatalogueChangeResult.Failed(
                $"There is already a category called {trimmedName}."));

        // sync_status goes back to 'pending' so the change is picked up again even if the row had
        // already synced.
        LocalWrite.Execute(connection, transaction,
            "UPDATE expense_categories SET name = $name, description = $description, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;",
            ("$name", trimmedName), ("$description", blank), ("$at", at), ("$uuid", uuid));

        var payload = LocalWrite.Record(Entity, uuid, shopUuid, createdAt, at, deleted: false);
        payload["name"] = trimmedName;
        payload["description"] = blank;
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, payload);

        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    public Task<CatalogueChangeResult> DeleteAsync(
        string shopUuid, string uuid,
        CancellationToken cancellationToken = default)
    {
        var at = LocalWrite.Iso(_clock.Now);

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        var createdAt = CreatedAt(connection, transaction, shopUuid, uuid);
        if (createdAt is null)
            return Task.FromResult(CatalogueChangeResult.Failed("That category is no longer here."));

        // Soft delete: the row stays with is_deleted = 1, so listing and name checks skip it and
        // its name becomes free again. Expenses pointing at it keep their category_uuid.
        LocalWrite.Execute(connection, transaction,
            "UPDATE expense_categories SET is_deleted = 1, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;",
            ("$at", at), ("$uuid", uuid));
        // The delete payload is the bare record with deleted set and no name or description.
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid,
            LocalWrite.Record(Entity, uuid, shopUuid, createdAt, at, deleted: true));

        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    /// <summary>
    /// Returns a user-facing message for the first failed rule, or null when the name is usable;
    /// lengths are measured after trimming, so "  Rent  " counts as 4.
    /// </summary>
    private static string? Check(string name)
    {
        if (name.Trim().Length == 0) return "Give the category a name.";
        if (name.Trim().Length > MaxName)
            return string.Create(CultureInfo.InvariantCulture, $"Keep the name under {MaxName} characters.");
        return null;
    }

    /// <summary>
    /// Returns null when the row is missing, deleted or in another shop, which callers report as
    /// the category being gone.
    /// </summary>
    private static string? CreatedAt(
        SqliteConnection connection,
        SqliteTransaction transaction,
        string shopUuid,
        string uuid) => LocalWrite.Scalar(connection, transaction,
        "SELECT created_at FROM expense_categories WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;",
        ("$uuid", uuid), ("$shop", shopUuid)) as string;

    /// <summary>
    /// The stored name is trimmed and both sides are lowercased in SQLite; lower() folds only ASCII
    /// letters, so names whose case differs in other letters count as distinct.
    /// </summary>
    private static bool Taken(
        SqliteConnection connection,
        SqliteTransaction transaction,
        string shopUuid,
        string name,
        string? exceptUuid) => LocalWrite.Scalar(connection, transaction,
        "SELECT 1 FROM expense_categories WHERE shop_uuid = $shop AND is_deleted = 0 AND lower(trim(name)) = lower($name) AND uuid <> COALESCE($except, '');",
        ("$shop", shopUuid), ("$name", name), ("$except", exceptUuid)) is not null;
}
