/*
 * Keeps a shop's Wakala data in local SQLite tables (wallets, shifts, per-shift wallet balances
 * and money movements) and pairs each row write with a JSON change queued through
 * LocalWrite.Enqueue inside the same transaction. A shift moves from active to closed to
 * reconciled: StartAsync opens it with one balance row per active wallet, RecordAsync and the
 * movement edits only work while it is active, CloseAsync writes the closing counts, and
 * ReconcileAsync finishes it. CurrentAsync treats any shift not yet reconciled as current, so a
 * closed but unreconciled shift still blocks a new start. Reads rebuild a shift through Load,
 * turning stored doubles into two-place decimals and stored text into dates. Validation failures
 * return a WakalaResult before any commit, so the disposed transaction leaves nothing written.
 */
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Wakala;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>The local store behind Wakala.</summary>
/// <remarks>
/// Adding a wallet or switching it on or off queues a <c>WakalaWallets</c> change.
/// A shift is queued at every step, the balance rows beneath it with it, and each money movement as
/// its own change.
/// </remarks>
public sealed class SqliteWakala : IWakala
{
    /// <summary>
    /// Upper bound on a trimmed wallet name, checked in AddWalletAsync after the empty-name check;
    /// a name of exactly 60 characters passes.
    /// </summary>
    private const int MaxName = 60;

    /// <summary>
    /// Supplies a fresh connection for each operation; no connection is kept between calls, so
    /// every method reads the committed state.
    /// </summary>
    private readonly ISqliteConnectionFactory _connectionFactory;
    /// <summary>
    /// Source of the ISO timestamps stamped on rows and queued changes. Created's fallback is the
    /// one place that reads the system clock instead.
    /// </summary>
    private readonly IClock _clock;

    public SqliteWakala(ISqliteConnectionFactory connectionFactory, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _clock = clock;
    }

    public Task<bool> IsWakalaAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        // The shop's own type wins unless it is null, empty or only spaces. In those cases NULLIF
        // turns it into NULL and COALESCE falls back to the company's business_type through the
        // left join. When the shop row is missing no row comes back, and the value reaching
        // IsWakala is null.
        var type = LocalWrite.Scalar(connection, null,
            """
            SELECT COALESCE(NULLIF(TRIM(s.type), ''), c.business_type)
            FROM shops s LEFT JOIN companies c ON c.uuid = s.company_uuid WHERE s.uuid = $shop;
            """, ("$shop", shopUuid)) as string;
        return Task.FromResult(WakalaDefaults.IsWakala(type));
    }

    public Task<string?> ShopTypeAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        // Returns the raw stored type, untrimmed and with no company fallback, unlike
        // IsWakalaAsync.
        var type = LocalWrite.Scalar(connection, null, "SELECT type FROM shops WHERE uuid = $shop;",
            ("$shop", shopUuid)) as string;
        return Task.FromResult(type);
    }

    public Task SetShopTypeAsync(string shopUuid, string type, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        // Both lookups run before the null check so they share the transaction. A missing shop, or
        // a shop with a null company_uuid, makes company null and the method returns without
        // writing or committing.
        var company = LocalWrite.Scalar(connection, transaction,
            "SELECT company_uuid FROM shops WHERE uuid = $shop;", ("$shop", shopUuid)) as string;
        var createdAt = LocalWrite.Scalar(connection, transaction,
            "SELECT created_at FROM shops WHERE uuid = $shop;", ("$shop", shopUuid)) as string;
        if (company is null) return Task.CompletedTask;

        var now = LocalWrite.Iso(_clock.Now);
        LocalWrite.Execute(connection, transaction,
            "UPDATE shops SET type = $type, updated_at = $at, sync_status = 'pending' WHERE uuid = $shop;",
            ("$type", type.Trim()), ("$at", now), ("$shop", shopUuid));

        // The queued record needs the shop's original creation time. If created_at is null it uses
        // the same now as updated_at.
        var shop = LocalWrite.Record("Shops", shopUuid, company, createdAt ?? now, now, false);
        // Trimmed again so the queued value matches what the UPDATE stored.
        shop["type"] = type.Trim();
        LocalWrite.Enqueue(connection, transaction, "Shops", shopUuid, shop);
        transaction.Commit();
        return Task.CompletedTask;
    }

    public Task<IReadOnlyList<WakalaWallet>> WalletsAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // Only non-deleted wallets are returned, inactive ones included. Any wallet named Cash in
        // any casing sorts first, then the rest by creation time with name as the tie-breaker. For
        // example Mpesa (created first), cash and Bank (created together) come back as cash,
        // Mpesa, Bank.
        command.CommandText =
            """
            SELECT uuid, name, active FROM wakala_wallets
            WHERE shop_uuid = $shop AND is_deleted = 0
            ORDER BY CASE WHEN name = 'Cash' COLLATE NOCASE THEN 0 ELSE 1 END, created_at, name;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);

        using var reader = command.ExecuteReader();
        var wallets = new List<WakalaWallet>();
        while (reader.Read()) wallets.Add(new WakalaWallet(reader.GetString(0), reader.GetString(1), reader.GetInt64(2) != 0));
        return Task.FromResult<IReadOnlyList<WakalaWallet>>(wallets);
    }

    public async Task SeedCashAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        // The check counts inactive wallets too, so a shop whose only wallet was switched off is
        // not seeded again.
        if ((await WalletsAsync(shopUuid, cancellationToken).ConfigureAwait(false)).Count > 0) return;
        await AddWalletAsync(shopUuid, "Cash", cancellationToken).ConfigureAwait(false);
    }

    public Task<WakalaResult> AddWalletAsync(string shopUuid, string name, CancellationToken cancellationToken = default)
    {
        var trimmed = name.Trim();
        // Order of checks: an empty or blank name fails first, then an overlong one. Both fail
        // before any connection is opened.
        if (trimmed.Length == 0) return Task.FromResult(WakalaResult.Failed("Give the wallet a name."));
        if (trimmed.Length > MaxName) return Task.FromResult(WakalaResult.Failed("Keep the wallet name to 60 characters."));

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        // Names are compared ignoring case, so a shopkeeper keeps a single "Cash"
        // rather than a list of near-duplicates.
        if (LocalWrite.Scalar(connection, transaction,
            "SELECT 1 FROM wakala_wallets WHERE shop_uuid = $shop AND is_deleted = 0 AND name = $name COLLATE NOCASE;",
            ("$shop", shopUuid), ("$name", trimmed)) is not null)
        {
            // Returning here disposes the uncommitted transaction, so the failed check writes
            // nothing.
            return Task.FromResult(WakalaResult.Failed($"There is already a wallet called {trimmed}."));
        }

        var now = LocalWrite.Iso(_clock.Now);
        var uuid = Guid.NewGuid().ToString();

        LocalWrite.Execute(connection, transaction,
            """
            INSERT INTO wakala_wallets (uuid, shop_uuid, name, active, created_at, updated_at, sync_status)
            VALUES ($uuid, $shop, $name, 1, $at, $at, 'pending');
            """,
            ("$uuid", uuid), ("$shop", shopUuid), ("$name", trimmed), ("$at", now));

        // A new wallet starts active, and creation and update times are the same instant.
        QueueWallet(connection, transaction, shopUuid, uuid, trimmed, true, now, now);
        transaction.Commit();
        return Task.FromResult(WakalaResult.Ok);
    }

    public Task SetWalletActiveAsync(string shopUuid, string walletUuid, bool active, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        var now = LocalWrite.Iso(_clock.Now);

        // Filtering on shop_uuid limits the flag change to the caller's shop. A wallet uuid not
        // found there updates no row.
        LocalWrite.Execute(connection, transaction,
            "UPDATE wakala_wallets SET active = $active, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid AND shop_uuid = $shop;",
            ("$active", active ? 1 : 0), ("$at", now), ("$uuid", walletUuid), ("$shop", shopUuid));

        using (var command = connection.CreateCommand())
        {
            command.Transaction = transaction;
            // The name and creation time are read back so the queued record carries the full
            // wallet, not just the flag.
            command.CommandText = "SELECT name, created_at FROM wakala_wallets WHERE uuid = $uuid;";
            command.Parameters.AddWithValue("$uuid", walletUuid);
            using var reader = command.ExecuteReader();
            if (reader.Read())
            {
                var name = reader.GetString(0);
                var createdAt = reader.GetString(1);
                // Closed once both values are copied out, before QueueWallet issues its own
                // commands on the same connection and transaction.
                reader.Close();
                // Uses the stored created_at so the queued record keeps the wallet's original
                // creation time. When no row is found nothing is queued, but the transaction is
                // still committed.
                QueueWallet(connection, transaction, shopUuid, walletUuid, name, active, createdAt, now);
            }
        }

        transaction.Commit();
        return Task.CompletedTask;
    }

    public Task<WakalaShift?> CurrentAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        // Picks the newest non-deleted shift whose status is anything but reconciled, so both
        // active and closed shifts count as current. For example, with a reconciled shift from
        // Monday and a closed one from Tuesday, Tuesday's is returned.
        var uuid = LocalWrite.Scalar(connection, null,
            """
            SELECT uuid FROM wakala_shifts
            WHERE shop_uuid = $shop AND is_deleted = 0 AND status <> 'reconciled'
            ORDER BY started_at DESC LIMIT 1;
            """, ("$shop", shopUuid)) as string;
        // Load runs on the same connection after the scalar query has finished; it can still
        // return null.
        return Task.FromResult(uuid is null ? null : Load(connection, uuid));
    }

    public Task<IReadOnlyList<WakalaShift>> HistoryAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        var shifts = new List<string>();
        using (var command = connection.CreateCommand())
        {
            // History holds only reconciled shifts, newest first, capped at the latest 200.
            command.CommandText =
                """
                SELECT uuid FROM wakala_shifts
                WHERE shop_uuid = $shop AND is_deleted = 0 AND status = 'reconciled'
                ORDER BY started_at DESC LIMIT 200;
                """;
            command.Parameters.AddWithValue("$shop", shopUuid);
            using var reader = command.ExecuteReader();
            while (reader.Read()) shifts.Add(reader.GetString(0));
        }

        // Already in date order, so the statement order is the order the shopkeeper sees.
        IReadOnlyList<WakalaShift> loaded = [.. shifts.Select(uuid => Load(connection, uuid)).OfType<WakalaShift>()];
        return Task.FromResult(loaded);
    }

    public Task<IReadOnlyDictionary<string, decimal>> LastClosingAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // Offered as the starting balance, so the shop that never reconciles still opens a shift
        // at the truth: what was physically counted last closing is what is there now.
        command.CommandText =
            """
            SELECT b.wallet_uuid, COALESCE(b.closing, b.opening)
            FROM wakala_shift_wallet_balances b
            WHERE b.is_deleted = 0 AND b.shift_uuid = (
                SELECT uuid FROM wakala_shifts
                WHERE shop_uuid = $shop AND is_deleted = 0 AND status IN ('closed', 'reconciled')
                ORDER BY started_at DESC LIMIT 1);
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);

        using var reader = command.ExecuteReader();
        var amounts = new Dictionary<string, decimal>(StringComparer.Ordinal);
        while (reader.Read()) amounts[reader.GetString(0)] = Money(reader.GetDouble(1));
        return Task.FromResult<IReadOnlyDictionary<string, decimal>>(amounts);
    }

    public async Task<WakalaResult> StartAsync(string shopUuid, string employeeName, string shiftLabel,
                                               IReadOnlyDictionary<string, decimal> openings, CancellationToken cancellationToken = default)
    {
        // A null dictionary throws, while a blank employee or a negative amount returns a failed
        // result.
        ArgumentNullException.ThrowIfNull(openings);
        if (employeeName.Trim().Length == 0) return WakalaResult.Failed("Enter who is working this shift.");
        if (openings.Values.Any(amount => amount < 0)) return WakalaResult.Failed("An opening balance cannot be negative.");

        // Any shift not yet reconciled blocks a new one, including a closed shift still waiting
        // for reconciliation.
        if (await CurrentAsync(shopUuid, cancellationToken).ConfigureAwait(false) is not null)
        {
            return WakalaResult.Failed("A shift is already open. Close and reconcile it first.");
        }

        // Only active wallets get a balance row. Openings given for inactive or unknown wallets
        // are ignored.
        var wallets = (await WalletsAsync(shopUuid, cancellationToken).ConfigureAwait(false)).Where(wallet => wallet.Active).ToList();
        if (wallets.Count == 0) return WakalaResult.Failed("Switch on at least one wallet first.");

        var now = LocalWrite.Iso(_clock.Now);
        var shiftUuid = Guid.NewGuid().ToString();
        // A blank label becomes Shift; otherwise the trimmed label is stored.
        var label = shiftLabel.Trim().Length == 0 ? "Shift" : shiftLabel.Trim();

        // The checks above use their own connections. This connection and transaction cover only
        // the shift insert, the balance inserts and their queued changes.
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        LocalWrite.Execute(connection, transaction,
            """
            INSERT INTO wakala_shifts (uuid, shop_uuid, employee_name, shift_label, started_at, status, created_at, updated_at, sync_status)
            VALUES ($uuid, $shop, $employee, $label, $at, 'active', $at, $at, 'pending');
            """,
            ("$uuid", shiftUuid), ("$shop", shopUuid), ("$employee", employeeName.Trim()), ("$label", label), ("$at", now));

        // The shift is queued before its balances, with no end time yet and creation, start and
        // update all at the same instant.
        QueueShift(connection, transaction, shopUuid, shiftUuid, employeeName.Trim(), label, "active", now, null, now, now);

        foreach (var wallet in wallets)
        {
            var balanceUuid = Guid.NewGuid().ToString();
            // A wallet missing from openings starts at zero.
            var opening = openings.GetValueOrDefault(wallet.Uuid);

            LocalWrite.Execute(connection, transaction,
                """
                INSERT INTO wakala_shift_wallet_balances (uuid, shift_uuid, wallet_uuid, shop_uuid, wallet_name, opening, created_at, updated_at, sync_status)
                VALUES ($uuid, $shift, $wallet, $shop, $name, $opening, $at, $at, 'pending');
                """,
                ("$uuid", balanceUuid), ("$shift", shiftUuid), ("$wallet", wallet.Uuid), ("$shop", shopUuid),
                ("$name", wallet.Name), ("$opening", (double)opening), ("$at", now));

            // The closing is null until CloseAsync writes it.
            QueueBalance(connection, transaction, shopUuid, balanceUuid, shiftUuid, wallet.Uuid, wallet.Name, opening, null, now, now);
        }

        transaction.Commit();
        return WakalaResult.Ok;
    }

    public Task<WakalaResult> RecordAsync(string shopUuid, string shiftUuid, string direction, decimal amount, string category, string paymentSource, string? description, CancellationToken cancellationToken = default)
    {
        // Zero and negative amounts are refused. Direction carries the sign, so the amount is
        // always positive.
        if (amount <= 0) return Task.FromResult(WakalaResult.Failed("Enter an amount above zero."));
        if (category.Trim().Length == 0) return Task.FromResult(WakalaResult.Failed("Choose what it was for."));
        if (paymentSource.Trim().Length == 0) return Task.FromResult(WakalaResult.Failed("Choose the wallet it came from or went to."));

        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();
        // A shift that is no longer active must not keep accepting money — the balance it would
        // change is no longer the one the tally agrees to count.
        var status = LocalWrite.Scalar(connection, transaction,
            "SELECT status FROM wakala_shifts WHERE uuid = $uuid AND shop_uuid = $shop;",
            ("$uuid", shiftUuid), ("$shop", shopUuid)) as string;
        // A shift that does not exist, belongs to another shop or is closed or reconciled yields a
        // status other than active and is refused before anything is written.
        if (status != "active") return Task.FromResult(WakalaResult.Failed("Money can only be recorded on an open shift."));

        var now = LocalWrite.Iso(_clock.Now);
        var uuid = Guid.NewGuid().ToString();
        // Only the exact lowercase string income is kept. Anything else, including Income, is
        // stored as expense.
        var kind = direction == "income" ? "income" : "expense";

        LocalWrite.Execute(connection, transaction,
            """
            INSERT INTO wakala_shift_expenses (uuid, shift_uuid, shop_uuid, amount, category, payment_source, description, direction, at, created_at, updated_at, sync_status)
            VALUES ($uuid, $shift, $shop, $amount, $category, $source, $about, $direction, $at, $at, $at, 'pending');
            """,
            ("$uuid", uuid), ("$shift", shiftUuid), ("$shop", shopUuid), ("$amount", (double)amount),
            ("$category", category.Trim()), ("$source", paymentSource.Trim()), ("$about", LocalWrite.Blank(description)),
            ("$direction", kind), ("$at", now));

        // The movement's event time, creation time and update time are all the same now.
        var node = LocalWrite.Record("WakalaShiftExpenses", uuid, shopUuid, now, now, false);
        node["shiftUuid"] = shiftUuid;
        node["description"] = LocalWrite.Blank(description);
        node["category"] = category.Trim();
        node["direction"] = kind;
        node["paymentSource"] = paymentSource.Trim();
        // The queued amount keeps the decimal value, while the column above received it as a
        // double.
        node["amount"] = amount;
        node["at"] = now;
        LocalWrite.Enqueue(connection, transaction, "WakalaShiftExpenses", shopUuid, node);
        transaction.Commit();
        return Task.FromResult(WakalaResult.Ok);
    }

    /// <summary>
    /// Changes what a movement was, without recording a second one.
    /// </summary>
    /// <remarks>
    /// The count itself never touches this: expected and counted are tallied independently, so
    /// correcting a recorded amount moves <em>expected</em>, which is exactly the position it was
    /// held against. A closed or reconciled shift refuses, for the same reason recording does:
    /// the balance it changed is one the tally already agreed to count.
    /// </remarks>
    public Task<WakalaResult> UpdateMovementAsync(string shopUuid, string movementUuid, decimal amount,
                                                  string category, string paymentSource, string? description,
                                                  CancellationToken cancellationToken = default)
    {
        if (amount <= 0) return Task.FromResult(WakalaResult.Failed("Enter an amount above zero."));
        if (category.Trim().Length == 0 || paymentSource.Trim().Length == 0)
        {
            return Task.FromResult(WakalaResult.Failed("Choose what it was for and the wallet."));
        }

        // The same now string is passed in as at and used for both the row's updated_at and the
        // queued record, so the two cannot disagree.
        return Change(shopUuid, movementUuid, (connection, transaction, movement, at) =>
        {
            LocalWrite.Execute(connection, transaction,
                """
                UPDATE wakala_shift_expenses SET amount = $amount, category = $category, payment_source = $source, description = $about,
                                 updated_at = $at, sync_status = 'pending'
                WHERE uuid = $uuid;
                """,
                ("$amount", (double)amount), ("$category", category.Trim()), ("$source", paymentSource.Trim()),
                ("$about", LocalWrite.Blank(description)), ("$at", at), ("$uuid", movementUuid));

            // The with expression keeps the stored uuid, shift, direction, event time and creation
            // time. Direction cannot be changed here: an income stays income.
            QueueMovement(connection, transaction, shopUuid, movement with
            {
                Amount = amount,
                Category = category.Trim(),
                PaymentSource = paymentSource.Trim(),
                Description = LocalWrite.Blank(description),
            }, at, deleted: false);
        });
    }

    public Task<WakalaResult> DeleteMovementAsync(string shopUuid, string movementUuid, CancellationToken cancellationToken = default)
    {
        return Change(shopUuid, movementUuid, (connection, transaction, movement, at) =>
        {
            // A soft delete: the row stays with is_deleted set, so Load and LastClosingAsync stop
            // seeing it, and Change will report it as gone next time.
            LocalWrite.Execute(connection, transaction,
                "UPDATE wakala_shift_expenses SET is_deleted = 1, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;",
                ("$at", at), ("$uuid", movementUuid));
            // The queued change is sent with the deleted flag and carries only the fields
            // LocalWrite.Record sets.
            QueueMovement(connection, transaction, shopUuid, movement, at, deleted: true);
        });
    }

    /// <summary>
    /// Reads the movement, refuses it unless its shift is still open, then applies the change
    /// and re-queues the movement.
    /// </summary>
    private Task<WakalaResult> Change(string shopUuid, string movementUuid,
                                      Action<SqliteConnection, SqliteTransaction, StoredMovement, string> apply)
    {
        using var connection = _connectionFactory.Open();
        using var transaction = connection.BeginTransaction();

        StoredMovement? movement = null;
        string? status = null;
        using (var command = connection.CreateCommand())
        {
            command.Transaction = transaction;
            // Joining the shift gives its status in the same read. A deleted movement, or one from
            // another shop, returns no row.
            command.CommandText =
                """
                SELECT e.uuid, e.shift_uuid, e.direction, e.amount, e.category, e.payment_source, e.description, e.at, e.created_at, s.status
                FROM wakala_shift_expenses e JOIN wakala_shifts s ON s.uuid = e.shift_uuid
                WHERE e.uuid = $uuid AND e.shop_uuid = $shop AND e.is_deleted = 0;
                """;
            command.Parameters.AddWithValue("$uuid", movementUuid);
            command.Parameters.AddWithValue("$shop", shopUuid);
            using var reader = command.ExecuteReader();
            if (reader.Read())
            {
                movement = new StoredMovement(reader.GetString(0), reader.GetString(1), reader.GetString(2),
                    Money(reader.GetDouble(3)), reader.GetString(4), reader.GetString(5),
                    reader.IsDBNull(6) ? null : reader.GetString(6), reader.GetString(7), reader.GetString(8));
                status = reader.GetString(9);
            }
        }

        // Both refusals return before apply runs, so the uncommitted transaction writes nothing.
        if (movement is null) return Task.FromResult(WakalaResult.Failed("That movement is no longer here."));
        if (status != "active") return Task.FromResult(WakalaResult.Failed("Only movements on an open shift can be changed."));

        // The timestamp is taken once so the row update and the queued change share it.
        apply(connection, transaction, movement, LocalWrite.Iso(_clock.Now));
        transaction.Commit();
        return Task.FromResult(WakalaResult.Ok);
    }

    private static void QueueMovement(SqliteConnection connection, SqliteTransaction transaction, string shopUuid,
                                      StoredMovement movement, string updatedAt, bool deleted)
    {
        var node = LocalWrite.Record("WakalaShiftExpenses", movement.Uuid, shopUuid, movement.CreatedAt, updatedAt, deleted);
        // A deletion carries only the envelope fields, and the payload is left out.
        if (!deleted)
        {
            node["shiftUuid"] = movement.ShiftUuid;
            node["description"] = movement.Description;
            node["category"] = movement.Category;
            node["direction"] = movement.Direction;
            node["paymentSource"] = movement.PaymentSource;
            node["amount"] = movement.Amount;
            node["at"] = movement.At;
        }
        LocalWrite.Enqueue(connection, transaction, "WakalaShiftExpenses", shopUuid, node);
    }

    public Task<WakalaResult> CloseAsync(string shopUuid, string shiftUuid, IReadOnlyDictionary<string, decimal> closings, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(closings);
        // Checked before the shift is loaded, so a negative count is refused even for a shift that
        // is not open.
        if (closings.Values.Any(amount => amount < 0)) return Task.FromResult(WakalaResult.Failed("A closing balance cannot be negative."));

        using var connection = _connectionFactory.Open();
        // Loaded on the connection before the transaction begins. Its balances and movements feed
        // the fallback closing below.
        var shift = Load(connection, shiftUuid);
        if (shift is null || !shift.IsActive) return Task.FromResult(WakalaResult.Failed("Only an open shift can be closed."));

        using var transaction = connection.BeginTransaction();
        var now = LocalWrite.Iso(_clock.Now);

        foreach (var balance in shift.Balances)
        {
            // A wallet without a count falls back to what was expected, so a rushed
            // close records zero difference rather than a tally never made.
            var closing = closings.TryGetValue(balance.WalletUuid, out var counted) ? counted : shift.ExpectedByRecords(balance);

            LocalWrite.Execute(connection, transaction,
                "UPDATE wakala_shift_wallet_balances SET closing = $closing, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;",
                ("$closing", (double)closing), ("$at", now), ("$uuid", balance.Uuid));

            // The balance's creation time is read back from its row so the queued record keeps it.
            QueueBalance(connection, transaction, shopUuid, balance.Uuid, shift.Uuid, balance.WalletUuid,
                balance.WalletName, balance.Opening, closing, Created(connection, transaction, "wakala_shift_wallet_balances", balance.Uuid), now);
        }

        // Closing fixes ended_at, and ReconcileAsync keeps it when it re-queues the shift.
        LocalWrite.Execute(connection, transaction,
            "UPDATE wakala_shifts SET status = 'closed', ended_at = $at, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;",
            ("$at", now), ("$uuid", shift.Uuid));

        QueueShift(connection, transaction, shopUuid, shift.Uuid, shift.EmployeeName, shift.ShiftLabel, "closed",
            LocalWrite.Iso(shift.StartedAt), now, Created(connection, transaction, "wakala_shifts", shift.Uuid), now);

        transaction.Commit();
        return Task.FromResult(WakalaResult.Ok);
    }

    public Task<WakalaResult> ReconcileAsync(string shopUuid, string shiftUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        var shift = Load(connection, shiftUuid);
        // Only a closed shift passes: active, reconciled, missing or deleted shifts are refused.
        if (shift is null || !shift.IsClosed) return Task.FromResult(WakalaResult.Failed("Close the shift and count the wallets first."));

        using var transaction = connection.BeginTransaction();
        var now = LocalWrite.Iso(_clock.Now);

        LocalWrite.Execute(connection, transaction,
            "UPDATE wakala_shifts SET status = 'reconciled', updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;",
            ("$at", now), ("$uuid", shift.Uuid));

        QueueShift(connection, transaction, shopUuid, shift.Uuid, shift.EmployeeName, shift.ShiftLabel, "reconciled",
            LocalWrite.Iso(shift.StartedAt), shift.EndedAt is { } ended ? LocalWrite.Iso(ended) : now,
            Created(connection, transaction, "wakala_shifts", shift.Uuid), now);

        transaction.Commit();
        return Task.FromResult(WakalaResult.Ok);
    }

    /// <summary>
    /// Rebuilds a shift from three queries run outside any transaction. It returns null when the
    /// shift row is missing or deleted; balances and movements may be empty lists.
    /// </summary>
    private static WakalaShift? Load(SqliteConnection connection, string uuid)
    {
        string employee, label, status;
        DateTimeOffset startedAt;
        DateTimeOffset? endedAt;
        using (var command = connection.CreateCommand())
        {
            command.CommandText = "SELECT employee_name, shift_label, status, started_at, ended_at FROM wakala_shifts WHERE uuid = $uuid AND is_deleted = 0;";
            command.Parameters.AddWithValue("$uuid", uuid);
            using var reader = command.ExecuteReader();
            if (!reader.Read()) return null;
            employee = reader.GetString(0);
            label = reader.GetString(1);
            status = reader.GetString(2);
            startedAt = Date(reader.GetString(3));
            endedAt = reader.IsDBNull(4) ? null : Date(reader.GetString(4));
        }

        var balances = new List<WakalaBalance>();
        using (var command = connection.CreateCommand())
        {
            // Balances come back in creation order with wallet name as the tie-breaker. Since
            // StartAsync inserts them all with the same timestamp, the name usually decides the
            // order.
            command.CommandText = "SELECT uuid, wallet_uuid, wallet_name, opening, closing FROM wakala_shift_wallet_balances WHERE shift_uuid = $uuid AND is_deleted = 0 ORDER BY created_at, wallet_name;";
            command.Parameters.AddWithValue("$uuid", uuid);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                // Wallet name may be null; closing is null until the shift is closed.
                balances.Add(new WakalaBalance(reader.GetString(0), reader.GetString(1), reader.IsDBNull(2) ? null : reader.GetString(2),
                    Money(reader.GetDouble(3)), reader.IsDBNull(4) ? null : Money(reader.GetDouble(4))));
            }
        }

        var movements = new List<WakalaMovement>();
        using (var command = connection.CreateCommand())
        {
            // Newest movement first, ordered by the stored at text.
            command.CommandText = "SELECT uuid, direction, amount, category, payment_source, description, at FROM wakala_shift_expenses WHERE shift_uuid = $uuid AND is_deleted = 0 ORDER BY at DESC;";
            command.Parameters.AddWithValue("$uuid", uuid);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                movements.Add(new WakalaMovement(reader.GetString(0), reader.GetString(1), Money(reader.GetDouble(2)),
                    reader.GetString(3), reader.GetString(4), reader.IsDBNull(5) ? null : reader.GetString(5),
                    Date(reader.GetString(6))));
            }
        }

        return new WakalaShift(uuid, employee, label, status, startedAt, endedAt, balances, movements);
    }

    private static void QueueWallet(SqliteConnection connection, SqliteTransaction transaction,
                                    string shopUuid, string uuid, string name, bool active,
                                    string createdAt, string updatedAt)
    {
        var node = LocalWrite.Record("WakalaWallets", uuid, shopUuid, createdAt, updatedAt, false);
        node["name"] = name;
        node["active"] = active;
        LocalWrite.Enqueue(connection, transaction, "WakalaWallets", shopUuid, node);
    }

    private static void QueueShift(SqliteConnection connection, SqliteTransaction transaction,
                                   string shopUuid, string uuid, string employee, string label,
                                   string status, string startedAt, string? endedAt, string createdAt, string updatedAt)
    {
        var node = LocalWrite.Record("WakalaShifts", uuid, shopUuid, createdAt, updatedAt, false);
        node["employeeName"] = employee;
        node["shiftLabel"] = label;
        node["status"] = status;
        node["startedAt"] = startedAt;
        // Null until the shift closes, written as a JSON null.
        node["endedAt"] = endedAt;
        LocalWrite.Enqueue(connection, transaction, "WakalaShifts", shopUuid, node);
    }

    private static void QueueBalance(SqliteConnection connection, SqliteTransaction transaction,
                                     string shopUuid, string uuid, string shift, string wallet,
                                     string name, decimal opening, decimal? closing,
                                     string createdAt, string updatedAt)
    {
        var node = LocalWrite.Record("WakalaShiftWalletBalances", uuid, shopUuid, createdAt, updatedAt, false);
        node["walletName"] = name;
        node["opening"] = opening;
        // Null while the shift is active, written as a JSON null.
        node["closing"] = closing;
        node["shiftUuid"] = shift;
        node["walletUuid"] = wallet;
        LocalWrite.Enqueue(connection, transaction, "WakalaShiftWalletBalances", shopUuid, node);
    }

    /// <summary>
    /// The table name is interpolated, so callers pass only fixed table names. A missing row falls
    /// back to the current UTC time from the system clock, not the injected clock.
    /// </summary>
    private static string Created(SqliteConnection connection, SqliteTransaction transaction, string table, string uuid) =>
        LocalWrite.Scalar(connection, transaction, $"SELECT created_at FROM {table} WHERE uuid = $uuid;",
            ("$uuid", uuid)) as string ?? LocalWrite.Iso(DateTimeOffset.UtcNow);

    /// <summary>
    /// The cast keeps about 15 significant digits before rounding to cents, away from zero on a
    /// midpoint. A stored 12.345 becomes 12.35, and 0.1 + 0.2 stored as 0.30000000000000004 becomes
    /// 0.30.
    /// </summary>
    private static decimal Money(double value) => Math.Round((decimal)value, 2, MidpointRounding.AwayFromZero);

    /// <summary>
    /// Text without an offset is read as UTC. Anything unparsable becomes the Unix epoch instead of
    /// throwing.
    /// </summary>
    private static DateTimeOffset Date(string value) =>
        DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out var date)
            ? date : DateTimeOffset.UnixEpoch;

    /// <summary>
    /// The stored form of a movement as Change reads it. At and CreatedAt stay as the stored
    /// strings so a re-queued movement repeats them exactly.
    /// </summary>
    private sealed record StoredMovement(string Uuid, string ShiftUuid, string Direction, decimal Amount,
        string Category, string PaymentSource, string? Description, string At, string CreatedAt);
}
