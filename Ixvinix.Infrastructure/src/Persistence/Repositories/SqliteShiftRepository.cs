// `shifts` is a synced table, so every method here obeys the engine's
// write rule: the change is written together with its outbox row, and
// a shift closes by updating the row that is there rather than opening
// another one.

using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Shifts;
using Microsoft.Data.Sqlite;
using System.Globalization;
using System.Linq;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Each method opens its own connection from the factory and disposes it before returning, so no
/// connection or transaction outlives a call. The work runs synchronously and returns tasks that
/// are already complete, and every timestamp comes from the injected clock rather than the system
/// time.
/// </summary>
public sealed class SqliteShiftRepository(
    ISqliteConnectionFactory connectionFactory,
    IClock clock) : IShiftRepository
{
    /// <summary>
    /// The column order here is the contract with Read below, which reads by position 0 to 9, so
    /// adding or reordering a column means changing both.
    /// </summary>
    private const string Projection =
        "uuid, shop_uuid, user_id, staff_name, opened_at, closed_at, " +
        "opening_float, closing_cash, status, note";

    /// <summary>
    /// Returns null when the user has no open, undeleted shift in that shop. If several are open,
    /// ORDER BY with LIMIT 1 returns the most recently opened one.
    /// </summary>
    public Task<ShiftInfo?> GetOpenShiftAsync(
        string shopUuid, int userId, CancellationToken cancellationToken = default)
    {
        using var connection = connectionFactory.Open();
        using var command = connection.CreateCommand();
        command.CommandText = $"""
            SELECT {Projection} FROM shifts
            WHERE shop_uuid = $shop AND user_id = $user AND status = 'open' AND is_deleted = 0
            ORDER BY opened_at DESC
            LIMIT 1;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$user", userId);

        using var reader = command.ExecuteReader();
        // Read runs only when a row exists, and the ShiftInfo is built before the reader and
        // connection are disposed.
        return Task.FromResult(reader.Read() ? Read(reader) : null);
    }

    /// <summary>
    /// Deleted shifts are left out and the newest opening comes first; a shop with no shifts gives
    /// an empty list, not null.
    /// </summary>
    public Task<IReadOnlyList<ShiftInfo>> GetShiftsAsync(
        string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = connectionFactory.Open();
        using var command = connection.CreateCommand();
        command.CommandText = $"""
            SELECT {Projection} FROM shifts
            WHERE shop_uuid = $shop AND is_deleted = 0
            ORDER BY opened_at DESC;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);

        using var reader = command.ExecuteReader();
        var shifts = new List<ShiftInfo>();
        while (reader.Read())
        {
            shifts.Add(Read(reader));
        }

        return Task.FromResult<IReadOnlyList<ShiftInfo>>(shifts);
    }

    /// <summary>
    /// The insert and its outbox entry share one transaction, so both land or neither does. An
    /// exception before Commit leaves the transaction disposed uncommitted, which rolls the insert
    /// back.
    /// </summary>
    public Task<ShiftInfo> OpenShiftAsync(
        string shopUuid,
        int userId,
        string? staffName,
        decimal openingFloat,
        string? note,
        CancellationToken cancellationToken = default)
    {
        // at is formatted once and reused for opened_at, created_at and updated_at, so the row and
        // the payload carry the identical second-precision UTC string.
        var uuid = Guid.NewGuid().ToString();
        var at = Iso(clock.Now);

        using var connection = connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        using (var command = connection.CreateCommand())
        {
            command.Transaction = transaction;
            command.CommandText = """
                INSERT INTO shifts (uuid, shop_uuid, user_id, staff_name, opened_at, opening_float,
                    status, note, created_at, updated_at, sync_status, is_deleted)
                VALUES ($uuid, $shop, $user, $staff, $at, $float, 'open', $note, $at, $at, 'pending', 0);
                """;
            command.Parameters.AddWithValue("$uuid", uuid);
            command.Parameters.AddWithValue("$shop", shopUuid);
            command.Parameters.AddWithValue("$user", userId);
            // Null optional values are sent as DBNull.Value so that the column receives SQL NULL.
            command.Parameters.AddWithValue("$staff", (object?)staffName ?? DBNull.Value);
            command.Parameters.AddWithValue("$at", at);
            // The column takes a double, so the decimal float is narrowed here and widened back to
            // decimal when read. The outbox payload below keeps the decimal itself.
            command.Parameters.AddWithValue("$float", (double)openingFloat);
            command.Parameters.AddWithValue("$note", (object?)note ?? DBNull.Value);
            command.ExecuteNonQuery();
        }

        // The payload mirrors the row under camelCase field names; a null staffName or note
        // becomes a JSON null.
        var payload = new System.Text.Json.Nodes.JsonObject
        {
            ["uuid"] = uuid,
            ["isDeleted"] = false,
            ["createdAt"] = at,
            ["updatedAt"] = at,
            ["shopUuid"] = shopUuid,
            ["userId"] = userId,
            ["staffName"] = staffName,
            ["openedAt"] = at,
            ["openingFloat"] = openingFloat,
            ["status"] = "open",
            ["note"] = note
        };

        // The entry is enqueued before Commit on the same transaction, so the outbox row commits
        // or rolls back together with the shift.
        SqliteOutbox.Enqueue(connection, transaction, "Shifts", uuid,
            payload.ToJsonString(), shopUuid);

        transaction.Commit();

        return Task.FromResult(new ShiftInfo
        {
            Uuid = uuid,
            ShopUuid = shopUuid,
            UserId = userId,
            StaffName = staffName,
            OpenedAt = clock.Now,
            OpeningFloat = openingFloat,
            Status = "open",
            Note = note
        });
    }

    /// <summary>
    /// Throws InvalidOperationException, after rolling back, when no row has the uuid. A null note
    /// keeps the note already stored, and a null closingCash stores SQL NULL.
    /// </summary>
    public Task CloseShiftAsync(
        string uuid,
        decimal? closingCash,
        string? note,
        CancellationToken cancellationToken = default)
    {
        var now = Iso(clock.Now);

        using var connection = connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        // The engine encodes the whole shift on the way out, so it
        // reads the row first: it needs the shop, who opened it, and
        // the envelope's createdAt.
        string shopUuid, createdAt;
        // These are declared as object? so that a NULL column stays null and a present value keeps
        // its boxed type, which the payload below tests with pattern matches.
        object? staffName, userId, openingFloat, openedAt;
        using (var command = connection.CreateCommand())
        {
            command.Transaction = transaction;
            command.CommandText =
                "SELECT shop_uuid, user_id, staff_name, opened_at, opening_float, created_at " +
                "FROM shifts WHERE uuid = $uuid;";
            command.Parameters.AddWithValue("$uuid", uuid);

            using var reader = command.ExecuteReader();
            if (!reader.Read())
            {
                transaction.Rollback();
                throw new InvalidOperationException($"No shift '{uuid}' to close.");
            }

            shopUuid = reader.GetString(0);
            // SQLite integers come back as Int64, so userId is a boxed long here, and the payload
            // tests for long rather than int.
            userId = reader.IsDBNull(1) ? null : reader.GetInt64(1);
            staffName = reader.IsDBNull(2) ? null : reader.GetString(2);
            openedAt = reader.IsDBNull(3) ? null : reader.GetString(3);
            openingFloat = reader.IsDBNull(4) ? null : (decimal)reader.GetDouble(4);
            createdAt = reader.GetString(5);
        }

        // A null note argument falls back to what the row already holds, so closing without a note
        // preserves the earlier one. An explicit note, even an empty string, replaces it.
        var effectiveNote = note ?? ReadCurrentNote(connection, transaction, uuid);

        using (var command = connection.CreateCommand())
        {
            command.Transaction = transaction;
            command.CommandText = """
                UPDATE shifts
                SET closed_at = $at, closing_cash = $cash, status = 'closed', note = $note,
                    updated_at = $at, sync_status = 'pending'
                WHERE uuid = $uuid;
                """;
            command.Parameters.AddWithValue("$uuid", uuid);
            command.Parameters.AddWithValue("$at", now);
            // A null closingCash writes SQL NULL, which later reads as no count and gives a null
            // Variance in GetMovementAsync.
            command.Parameters.AddWithValue("$cash",
                closingCash is { } cash ? (double)cash : DBNull.Value);
            command.Parameters.AddWithValue("$note", (object?)effectiveNote ?? DBNull.Value);
            command.ExecuteNonQuery();
        }

        // createdAt comes from the row, so the envelope keeps the original creation time, while
        // updatedAt and closedAt share the value now.
        var payload = new System.Text.Json.Nodes.JsonObject
        {
            ["uuid"] = uuid,
            ["isDeleted"] = false,
            ["createdAt"] = createdAt,
            ["updatedAt"] = now,
            ["shopUuid"] = shopUuid,
            ["closedAt"] = now,
            ["userId"] = userId is long u ? (System.Text.Json.Nodes.JsonNode?)u : null,
            ["staffName"] = staffName as string,
            ["openedAt"] = openedAt as string,
            ["openingFloat"] = openingFloat is decimal f ? (System.Text.Json.Nodes.JsonNode?)f : null,
            ["closingCash"] = closingCash,
            ["status"] = "closed",
            ["note"] = effectiveNote
        };

        // This runs on the same transaction as the UPDATE, so if it fails the shift stays open and
        // no outbox row is left behind.
        SqliteOutbox.Enqueue(connection, transaction, "Shifts", uuid,
            payload.ToJsonString(), shopUuid);

        transaction.Commit();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Rebuilds the till from the database without writing anything. It takes cash sale payments
    /// in, and cash refunds and cash expenses out, between the shift's opening and its close. The
    /// totals and the running balance of each entry all come from the same list.
    /// </summary>
    public Task<ShiftMovement> GetMovementAsync(
        ShiftInfo shift, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(shift);

        // An open shift is measured up to the current clock time, so repeated calls on an open
        // shift can return growing totals.
        var end = shift.ClosedAt ?? clock.Now;

        using var connection = connectionFactory.Open();

        // Cash payment methods are matched by name rather than carried
        // on the shift row.
        var cashMethods = CashPaymentMethodUuids(connection, shift.ShopUuid);

        // Out marks money leaving the till. Refund separates returns from expenses: both lower the
        // balance, but they are booked against different totals.
        var entries = new List<(string Reference, decimal Amount, bool Out, DateTimeOffset At, bool Refund)>();

        // Each query below gives a label, an amount and a time.
        void Read(SqliteCommand command, bool isOut, bool refund)
        {
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                entries.Add((
                    Reference: reader.GetString(0),
                    Amount: (decimal)reader.GetDouble(1),
                    Out: isOut,
                    At: DateTimeOffset.Parse(reader.GetString(2), CultureInfo.InvariantCulture),
                    Refund: refund));
            }
        }

        // Cash actually received through sales, stopping at the close. A cancelled sale counts
        // only what was kept of it: its fee, at most what it paid.
        if (cashMethods.Count > 0)
        {
            using var command = connection.CreateCommand();
            // Each cash method gets one numbered placeholder; for example, two methods give "$m0,
            // $m1". The loop below binds them, so the uuids never enter the SQL text.
            var placeholders = string.Join(", ",
                cashMethods.Select((_, i) => $"$m{i}"));
            // A payment with no matching sale row gets a NULL sale_status. NULL <> 'completed' is
            // not true, so the CASE falls to ELSE and the full amount counts. For a cancelled sale
            // that paid 50, a cancel_fee of 8 counts 8, a fee of 80 counts 50, and no fee counts
            // 0.
            command.CommandText = $"""
                SELECT COALESCE(s.sale_name, 'Cash sale'),
                       CASE WHEN s.sale_status <> 'completed' THEN MIN(sp.amount, COALESCE(s.cancel_fee, 0))
                            ELSE sp.amount END,
                       sp.created_at
                FROM sale_payments sp
                LEFT JOIN sales s ON s.uuid = sp.sale_uuid
                WHERE sp.payment_method_uuid IN ({placeholders})
                  AND sp.is_deleted = 0 AND sp.shop_uuid = $shop
                  AND datetime(sp.created_at) >= datetime($opened)
                  AND datetime(sp.created_at) <= datetime($end);
                """;
            for (var i = 0; i < cashMethods.Count; i++)
            {
                command.Parameters.AddWithValue($"$m{i}", cashMethods[i]);
            }
            command.Parameters.AddWithValue("$shop", shift.ShopUuid);
            // Both sides of each comparison go through datetime(), so stored strings and Iso
            // strings are normalised before they are compared. A payment stamped exactly at $end
            // is included.
            command.Parameters.AddWithValue("$opened", Iso(shift.OpenedAt));
            command.Parameters.AddWithValue("$end", Iso(end));

            Read(command, isOut: false, refund: false);
        }

        // Cash handed back to customers on returns that stand, matched by method name as the
        // expenses below are; they come off the cash sales.
        using (var command = connection.CreateCommand())
        {
            // return_status IS NOT 'cancelled' is also true when the status is NULL, so a return
            // with no status counts.
            command.CommandText = """
                SELECT COALESCE(return_name, 'Cash refund'), total_refund, created_at
                FROM sale_returns
                WHERE shop_uuid = $shop AND is_deleted = 0 AND return_status IS NOT 'cancelled'
                  AND LOWER(payment_method) LIKE '%cash%'
                  AND datetime(created_at) >= datetime($opened)
                  AND datetime(created_at) <= datetime($end);
                """;
            command.Parameters.AddWithValue("$shop", shift.ShopUuid);
            command.Parameters.AddWithValue("$opened", Iso(shift.OpenedAt));
            command.Parameters.AddWithValue("$end", Iso(end));

            // Both flags are true here, so the refund lowers the running balance and is subtracted
            // from cashSales rather than added to cashExpenses.
            Read(command, isOut: true, refund: true);
        }

        // Money taken out of the till.
        using (var command = connection.CreateCommand())
        {
            command.CommandText = """
                SELECT name, amount, expense_date
                FROM expenses
                WHERE shop_uuid = $shop AND is_deleted = 0
                  AND LOWER(payment_method) LIKE '%cash%'
                  AND (
                      (datetime(expense_date) >= datetime($opened) AND datetime(expense_date) <= datetime($end))
                      -- A date with no time: how the engine stores expense_date,
                      -- and how a pull brings one back (midnight UTC). Read as
                      -- an instant it would fall before any shift opened that
                      -- day and drop out of the cash count, so it counts when
                      -- its date is one of the shift's own days instead.
                      OR ((length(expense_date) = 10 OR time(expense_date) = '00:00:00')
                          AND date(expense_date) BETWEEN $openedDate AND $endDate));
                """;
            command.Parameters.AddWithValue("$shop", shift.ShopUuid);
            command.Parameters.AddWithValue("$opened", Iso(shift.OpenedAt));
            command.Parameters.AddWithValue("$end", Iso(end));
            // The day bounds are the local calendar dates of the opening and of the end, while the
            // instant bounds are UTC strings. An expense dated on either of those days, or on any
            // day between them, counts.
            command.Parameters.AddWithValue(
                "$openedDate", shift.OpenedAt.ToLocalTime().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            command.Parameters.AddWithValue(
                "$endDate", end.ToLocalTime().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));

            Read(command, isOut: true, refund: false);
        }

        // Chronological, stamping the running float as the day unfolds.
        entries.Sort((a, b) => a.At.CompareTo(b.At));

        // The running balance starts at the opening float. Example: with a float of 100, then a
        // cash sale of 50, a refund of 10 and an expense of 5 in that order, the balances are 150,
        // 140 and 135, cashSales is 40 and cashExpenses is 5.
        var running = shift.OpeningFloat;
        decimal cashSales = 0, cashExpenses = 0;
        var built = new List<ShiftMovementEntry>();

        foreach (var entry in entries)
        {
            running += entry.Out ? -entry.Amount : entry.Amount;
            if (entry.Refund) cashSales -= entry.Amount;
            else if (entry.Out) cashExpenses += entry.Amount; else cashSales += entry.Amount;

            built.Add(new ShiftMovementEntry(
                Label: entry.Reference,
                Amount: entry.Amount,
                IsOutflow: entry.Out,
                Balance: running,
                At: entry.At));
        }

        // expected always equals the last running balance, or the opening float when there are no
        // entries; in the example, 100 + 40 - 5 = 135.
        var expected = shift.OpeningFloat + cashSales - cashExpenses;

        return Task.FromResult(new ShiftMovement
        {
            OpeningFloat = shift.OpeningFloat,
            CashSales = cashSales,
            CashExpenses = cashExpenses,
            CashCollected = cashSales - cashExpenses,
            ExpectedCash = expected,
            ClosingCash = shift.ClosingCash,
            Variance = shift.ClosingCash is { } counted ? counted - expected : null,
            Entries = built
        });
    }

    /// <summary>The uuids of the active payment methods that are a Cash till.</summary>
    private static List<string> CashPaymentMethodUuids(SqliteConnection connection, string shopUuid)
    {
        // Matches any payment method whose name contains "cash" in any case. An empty result makes
        // GetMovementAsync skip the sales query.
        using var command = connection.CreateCommand();
        command.CommandText = """
            SELECT uuid FROM payment_methods
            WHERE shop_uuid = $shop AND is_deleted = 0 AND LOWER(name) LIKE '%cash%';
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);

        using var reader = command.ExecuteReader();
        var uuids = new List<string>();
        while (reader.Read())
        {
            uuids.Add(reader.GetString(0));
        }

        return uuids;
    }

    /// <summary>
    /// Returns null both when the note is NULL and when no row matches. It runs on the closing
    /// transaction, so it sees the same state as the update that follows.
    /// </summary>
    private static string? ReadCurrentNote(
        SqliteConnection connection, SqliteTransaction transaction, string uuid)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = "SELECT note FROM shifts WHERE uuid = $uuid;";
        command.Parameters.AddWithValue("$uuid", uuid);

        var value = command.ExecuteScalar();
        return value is null or DBNull ? null : (string)value;
    }

    /// <summary>
    /// Positions follow Projection. A NULL shop becomes an empty string and a NULL user becomes 0,
    /// while uuid, opened_at, opening_float and status must be non-NULL for their getters to
    /// succeed.
    /// </summary>
    private static ShiftInfo Read(SqliteDataReader reader)
    {
        return new ShiftInfo
        {
            Uuid = reader.GetString(0),
            ShopUuid = reader.IsDBNull(1) ? string.Empty : reader.GetString(1),
            UserId = reader.IsDBNull(2) ? 0 : reader.GetInt32(2),
            StaffName = reader.IsDBNull(3) ? null : reader.GetString(3),
            OpenedAt = DateTimeOffset.Parse(reader.GetString(4), CultureInfo.InvariantCulture),
            ClosedAt = reader.IsDBNull(5)
                ? null
                : DateTimeOffset.Parse(reader.GetString(5), CultureInfo.InvariantCulture),
            OpeningFloat = (decimal)reader.GetDouble(6),
            ClosingCash = reader.IsDBNull(7) ? null : (decimal)reader.GetDouble(7),
            Status = reader.GetString(8),
            Note = reader.IsDBNull(9) ? null : reader.GetString(9)
        };
    }

    /// <summary>
    /// Converts to UTC and drops the fractional seconds; for example, a local 09:30:15.7 at +02:00
    /// becomes 07:30:15Z. This class writes every timestamp in this form and uses it for every
    /// instant bound it compares against.
    /// </summary>
    private static string Iso(DateTimeOffset value) =>
        value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);
}
