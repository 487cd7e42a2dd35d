/*
 * Keeps a shop's expenses in SQLite: a filtered list, the category choices, and create, update and
 * soft delete, with each write queued for sync in the same transaction as the row change.
 * CreateAsync and UpdateAsync both go through Save. Save validates the draft and confirms that an
 * edited expense is still live. It then resolves the category, reusing or creating one by name or
 * checking a given id, and finally writes the row and its payload. StoredDate stores an expense
 * date either as a plain day or as a full moment, and ToDate turns either form back into a day
 * when reading.
 */
using System.Globalization;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Expenses;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// <c>Expense</c>s and their categories for the local shop. Every save is queued for sync.
/// </summary>
public sealed class SqliteExpenses : IExpenses
{
    /// <summary>
    /// Entity name for expense payloads; CategoryEntity is used for categories that Save creates on
    /// the fly.
    /// </summary>
    private const string Entity = "Expenses";
    private const string CategoryEntity = "ExpenseCategories";

    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IClock _clock;

    public SqliteExpenses(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    public Task<IReadOnlyList<ExpenseRecord>> ListAsync(
        string shopUuid,
        ExpenseFilter filter,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(filter);

        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // Each filter is optional, and a NULL parameter switches its clause off. From is inclusive
        // and To exclusive; both sides pass through datetime() so plain days and full moments
        // compare as moments. Rows sort newest date first, then higher rowid first within the same
        // moment.
        command.CommandText =
            """
            SELECT e.uuid, e.name, e.amount, e.category_uuid, c.name, e.expense_date, e.notes,
                   e.payment_method, e.sync_status, e.created_at
            FROM expenses e
            LEFT JOIN expense_categories c ON c.uuid = e.category_uuid AND c.is_deleted = 0
            WHERE e.shop_uuid = $shop AND e.is_deleted = 0
              AND ($from IS NULL OR datetime(e.expense_date) >= datetime($from))
              AND ($to IS NULL OR datetime(e.expense_date) < datetime($to))
              AND ($category IS NULL OR e.category_uuid = $category)
              AND ($term IS NULL OR e.name LIKE $term OR e.notes LIKE $term)
            ORDER BY datetime(e.expense_date) DESC, e.rowid DESC;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        // Bounds are written in the same ISO form that stored moments use.
        command.Parameters.AddWithValue("$from", filter.From is { } from ? LocalWrite.Iso(from) : DBNull.Value);
        command.Parameters.AddWithValue("$to", filter.To is { } to ? LocalWrite.Iso(to) : DBNull.Value);
        // A null result from LocalWrite.Blank becomes DBNull, which turns the category filter off.
        command.Parameters.AddWithValue("$category", LocalWrite.Blank(filter.CategoryUuid) ?? (object)DBNull.Value);
        var term = LocalWrite.Blank(filter.SearchTerm);
        // The term is wrapped in % for a substring match on name or notes; SQLite LIKE ignores
        // case for ASCII letters.
        command.Parameters.AddWithValue("$term", term is null ? DBNull.Value : "%" + term + "%");

        using var reader = command.ExecuteReader();
        var rows = new List<ExpenseRecord>();
        // CategoryName is null when the expense has no category or its category was deleted,
        // because the join matches only live categories; CategoryUuid is still returned in that
        // case. Amount comes back through double because it is written as double. Any sync_status
        // other than 'synced' shows as pending.
        while (reader.Read())
            rows.Add(new ExpenseRecord
            {
                Uuid = reader.GetString(0),
                Name = reader.GetString(1),
                Amount = (decimal)reader.GetDouble(2),
                CategoryUuid = reader.IsDBNull(3) ? null : reader.GetString(3),
                CategoryName = reader.IsDBNull(4) ? null : reader.GetString(4),
                Date = ToDate(reader.GetString(5)),
                Notes = reader.IsDBNull(6) ? null : reader.GetString(6),
                PaymentMethod = reader.GetString(7),
                IsPending = reader.GetString(8) != "synced",
                CreatedAt = DateTimeOffset.Parse(
                    reader.GetString(9), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal),
            });
        return Task.FromResult<IReadOnlyList<ExpenseRecord>>(rows);
    }

    public Task<IReadOnlyList<ExpenseCategoryRecord>> CategoriesAsync(
        string shopUuid,
        CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // Live categories only, sorted case-insensitively, in the same order
        // SqliteExpenseCategories lists them.
        command.CommandText =
            """
            SELECT uuid, name, description FROM expense_categories
            WHERE shop_uuid = $shop AND is_deleted = 0
            ORDER BY name COLLATE NOCASE;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);

        using var reader = command.ExecuteReader();
        var rows = new List<ExpenseCategoryRecord>();
        while (reader.Read())
            rows.Add(new ExpenseCategoryRecord(
                reader.GetString(0), reader.GetString(1),
                reader.IsDBNull(2) ? null : reader.GetString(2)));
        return Task.FromResult<IReadOnlyList<ExpenseCategoryRecord>>(rows);
    }

    /// <summary>
    /// A null uuid tells Save to insert under a fresh id instead of updating.
    /// </summary>
    public Task<CatalogueChangeResult> CreateAsync(
        string shopUuid, ExpenseDraft draft,
        CancellationToken cancellationToken = default) =>
        Save(shopUuid, uuid: null, draft);

    public Task<CatalogueChangeResult> UpdateAsync(
        string shopUuid, string uuid, ExpenseDraft draft,
        CancellationToken cancellationToken = default) =>
        Save(shopUuid, uuid, draft);

    public Task<CatalogueChangeResult> DeleteAsync(
        string shopUuid, string uuid,
        CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        // Only a live expense of this shop can be deleted; its created_at goes into the payload.
        var createdAt = LocalWrite.Scalar(connection, transaction,
            "SELECT created_at FROM expenses WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;",
            ("$uuid", uuid), ("$shop", shopUuid)) as string;
        if (createdAt is null)
            return Task.FromResult(CatalogueChangeResult.Failed("That expense is no longer here."));

        var at = LocalWrite.Iso(_clock.Now);
        // Soft delete; the queued record has deleted set and none of the expense fields.
        LocalWrite.Execute(connection, transaction,
            "UPDATE expenses SET is_deleted = 1, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid AND shop_uuid = $shop;",
            ("$at", at), ("$uuid", uuid), ("$shop", shopUuid));
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid,
            LocalWrite.Record(Entity, uuid, shopUuid, createdAt, at, deleted: true));

        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(uuid));
    }

    // ---- writing ------------------------------------------------------------

    private Task<CatalogueChangeResult> Save(string shopUuid, string? uuid, ExpenseDraft draft)
    {
        ArgumentNullException.ThrowIfNull(draft);

        var name = (draft.Name ?? string.Empty).Trim();
        var method = (draft.PaymentMethod ?? string.Empty).Trim();
        var notes = LocalWrite.Blank(draft.Notes);
        // The amount is rounded before validation, so 0.004 becomes 0.00 and is refused, while
        // 0.005 becomes 0.01 and is accepted.
        var amount = Math.Round(draft.Amount, 2, MidpointRounding.AwayFromZero);

        // Rules are checked in this order and only the first failure is reported; an overlong name
        // is reported before an empty one.
        string? problem = null;
        if (name.Length > 255) problem = "Keep the name under 255 characters.";
        else if (name.Length == 0) problem = "Give the expense a name.";
        else if (amount <= 0m) problem = "Give the expense an amount.";
        else if (method.Length == 0) problem = "Choose how it was paid.";
        else if (notes is not null && notes.Length > 1000) problem = "Keep the notes under 1000 characters.";
        if (problem is not null)
            return Task.FromResult(CatalogueChangeResult.Failed(problem));

        var now = _clock.Now;
        var at = LocalWrite.Iso(now);

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        string? createdAt = null;
        // On update the expense must still be live in this shop, and its created_at is kept for
        // the payload; on create the payload uses the current timestamp instead.
        if (uuid is not null)
        {
            createdAt = LocalWrite.Scalar(connection, transaction,
                "SELECT created_at FROM expenses WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;",
                ("$uuid", uuid), ("$shop", shopUuid)) as string;
            if (createdAt is null)
                return Task.FromResult(CatalogueChangeResult.Failed("That expense is no longer here."));
        }

        string? categoryUuid;
        // A typed new category name wins over a selected CategoryUuid; it is matched against
        // existing categories before one is created, all inside this transaction.
        if (LocalWrite.Blank(draft.NewCategoryName) is { } categoryName)
        {
            if (categoryName.Length > 255)
                return Task.FromResult(CatalogueChangeResult.Failed(
                    "Keep the category name under 255 characters."));
            categoryUuid = FindOrCreateCategory(connection, transaction, shopUuid, categoryName, at);
        }
        else
        {
            // A selected category must be live in this shop. Choosing no category is allowed and
            // stores NULL.
            categoryUuid = LocalWrite.Blank(draft.CategoryUuid);
            if (categoryUuid is not null && LocalWrite.Scalar(connection, transaction,
                    "SELECT 1 FROM expense_categories WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;",
                    ("$uuid", categoryUuid), ("$shop", shopUuid)) is null)
                return Task.FromResult(CatalogueChangeResult.Failed("That category is no longer here."));
        }

        var id = uuid ?? Guid.NewGuid().ToString();
        // Today's date keeps the moment of saving; any other day is stored as just the day.
        var expenseDate = StoredDate(draft.Date, now);

        // The amount is sent to SQLite as double, while the payload below keeps the rounded
        // decimal.
        LocalWrite.Execute(connection, transaction,
            uuid is null
                ? """
                  INSERT INTO expenses (uuid, name, amount, category_uuid, expense_date, notes, payment_method,
                                        shop_uuid, created_at, updated_at, sync_status, is_deleted)
                  VALUES ($uuid, $name, $amount, $category, $date, $notes, $method, $shop, $at, $at, 'pending', 0);
                  """
                : """
                  UPDATE expenses
                  SET name = $name, amount = $amount, category_uuid = $category, expense_date = $date,
                      notes = $notes, payment_method = $method, updated_at = $at, sync_status = 'pending'
                  WHERE uuid = $uuid AND shop_uuid = $shop;
                  """,
            ("$uuid", id), ("$name", name), ("$amount", (double)amount), ("$category", categoryUuid),
            ("$date", expenseDate), ("$notes", notes), ("$method", method), ("$shop", shopUuid), ("$at", at));

        // New expenses use the current timestamp for both created and updated; edits keep the
        // original created_at.
        var payload = LocalWrite.Record(Entity, id, shopUuid,
            createdAt: createdAt ?? at, updatedAt: at, deleted: false);
        payload["name"] = name;
        payload["amount"] = amount;
        // The payload's expenseDate is always the plain day, even when the row stores a full
        // moment.
        payload["expenseDate"] = draft.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        payload["notes"] = notes;
        payload["paymentMethod"] = method;
        payload["categoryUuid"] = categoryUuid;
        // Queued in the same transaction as the row, and after the entry of any category created
        // above, so the row and both queue entries commit together.
        LocalWrite.Enqueue(connection, transaction, Entity, shopUuid, payload);

        transaction.Commit();
        return Task.FromResult(CatalogueChangeResult.Ok(id));
    }

    /// <summary>One category per name, case-insensitive; re-used rather than duplicated.</summary>
    private static string FindOrCreateCategory(
        SqliteConnection connection,
        SqliteTransaction transaction,
        string shopUuid,
        string name,
        string at)
    {
        // The stored name is trimmed and both sides are lowercased with SQLite lower(), which
        // folds only ASCII; a live match returns the existing uuid and writes nothing.
        if (LocalWrite.Scalar(connection, transaction,
                "SELECT uuid FROM expense_categories WHERE shop_uuid = $shop AND is_deleted = 0 AND lower(trim(name)) = lower($name) LIMIT 1;",
                ("$shop", shopUuid), ("$name", name)) is string existing)
            return existing;

        var uuid = Guid.NewGuid().ToString();
        // A new category gets no description and the same timestamp as the expense that created
        // it.
        LocalWrite.Execute(connection, transaction,
            """
            INSERT INTO expense_categories (uuid, name, description, shop_uuid, created_at, updated_at, sync_status, is_deleted)
            VALUES ($uuid, $name, NULL, $shop, $at, $at, 'pending', 0);
            """,
            ("$uuid", uuid), ("$name", name), ("$shop", shopUuid), ("$at", at));

        // The category gets its own sync entry under CategoryEntity, queued before the expense's
        // entry.
        var payload = LocalWrite.Record(CategoryEntity, uuid, shopUuid, at, at, deleted: false);
        payload["name"] = name;
        payload["description"] = null;
        LocalWrite.Enqueue(connection, transaction, CategoryEntity, shopUuid, payload);
        return uuid;
    }

    // ---- dates --------------------------------------------------------------

    /// <summary>
    /// A date picked for today (in local time) keeps the moment it was saved;
    /// any other day is stored as just the day.
    /// </summary>
    private static string StoredDate(DateOnly date, DateTimeOffset now)
    {
        // Today is judged in the machine's local time zone, so near midnight the same instant can
        // count as today or not, depending on the zone.
        var local = now.ToLocalTime();
        // Saving with today's date stores the full ISO moment of now; picking any other day stores
        // a ten-character day, which ToDate recognises by its length.
        return date == DateOnly.FromDateTime(local.Date)
            ? LocalWrite.Iso(now)
            : date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The day a stored expense date means — a plain day stays itself; a moment at UTC
    /// midnight keeps its UTC day; any other moment is read in local time.
    /// </summary>
    public static DateOnly ToDate(string stored)
    {
        // A ten-character string is the plain day form that StoredDate writes.
        if (stored.Length == 10) return DateOnly.ParseExact(stored, "yyyy-MM-dd", CultureInfo.InvariantCulture);

        // Moments without an offset are taken as UTC.
        var asSaved = DateTimeOffset.Parse(stored, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);
        var inUtc = asSaved.ToUniversalTime();
        // A moment exactly at UTC midnight keeps its UTC day, so a day stored that way is not
        // shifted back in zones west of UTC. Any other moment uses the local day: 23:30 UTC read
        // at UTC+2 is 01:30 and counts as the next day.
        return inUtc.TimeOfDay == TimeSpan.Zero
            ? DateOnly.FromDateTime(inUtc.Date)
            : DateOnly.FromDateTime(asSaved.ToLocalTime().Date);
    }
}
