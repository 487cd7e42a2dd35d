/*
 * Sets up a business that works offline by writing a company and shop straight into the local
 * SQLite database. It also seeds default payment methods, taxes, a walk-in customer and a walk-in
 * supplier, and records those seed rows as JSON in device settings. The device counts as
 * local-only when a settings flag is "1" and a company/shop pair can be read back. When server
 * data for a shop arrives, ReconcileSeedsAsync swaps each seeded uuid for the server row with the
 * same name, then deletes the seed. WipeAsync empties nearly every table and clears both settings.
 */
using System.Globalization;
using System.Text.Json;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Auth;

namespace Ixvinix.Infrastructure.Persistence.Repositories;
public sealed class SqliteLocalBusiness : ILocalBusiness, ISeedReconciler
{
    /// <summary>
    /// Tables that WipeAsync never empties. The comparer ignores case, so "Device_Settings" is kept
    /// as well.
    /// </summary>
    private static readonly HashSet<string> Kept = new(StringComparer.OrdinalIgnoreCase)
    {
        "schema_version",
        "device_settings"
    };

    /// <summary>
    /// Column names that reconciliation rewrites in every non-virtual table that has them. A column
    /// is matched by name only, ignoring case, not by which table it points at.
    /// </summary>
    private static readonly string[] SeedReferences = ["payment_method_uuid", "tax_uuid", "customer_uuid", "supplier_uuid"];

    /// <summary>
    /// Only the exact value "1" counts as set. MarkLinkedAsync and WipeAsync remove it.
    /// </summary>
    public const string LocalOnlyKey = "business.local_only";
    /// <summary>
    /// Holds the JSON list of Seed records still waiting for a matching server row.
    /// </summary>
    public const string SeedsKey = "business.seeds";
    private readonly ISqliteConnectionFactory _connectionFactory;
    private readonly IDeviceSettings _settings;
    private readonly IClock _clock;

    public SqliteLocalBusiness(ISqliteConnectionFactory connectionFactory, IDeviceSettings settings, IClock clock)
    {
        _connectionFactory = connectionFactory;
        _settings = settings;
        _clock = clock;
    }

    public async Task<bool> IsLocalOnlyAsync(CancellationToken cancellationToken = default)
    {
        // Both checks are needed: a set flag with no readable company and shop still gives false.
        var local = await _settings.GetAsync(LocalOnlyKey, cancellationToken).ConfigureAwait(false) == "1";
        return local && await CurrentAsync(cancellationToken).ConfigureAwait(false) is not null;
    }

    /// <summary>
    /// Picks the oldest live company together with its oldest live shop. The inner join skips a
    /// company that has no live shop. The work runs synchronously and is wrapped in
    /// Task.FromResult, so the token is never observed. Columns 7, 8 and 10 may be NULL, and
    /// columns 4 and 9 are parsed as timestamps.
    /// </summary>
    public Task<LocalCompanyShop?> CurrentAsync(CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        command.CommandText = """
SELECT c.uuid, c.name, c.business_type, c.currency, c.created_at,
       s.uuid, s.name, s.location, s.phone_number, s.created_at, s.type
FROM companies c
JOIN shops s ON s.company_uuid = c.uuid AND s.is_deleted = 0
WHERE c.is_deleted = 0
ORDER BY c.created_at, s.created_at
LIMIT 1;
""";
        using var reader = command.ExecuteReader();
        return Task.FromResult(reader.Read()
            ? new LocalCompanyShop(
                reader.GetString(0), reader.GetString(1), reader.GetString(2), reader.GetString(3), Parse(reader.GetString(4)),
                reader.GetString(5), reader.GetString(6), reader.IsDBNull(7) ? null : reader.GetString(7),
                reader.IsDBNull(8) ? null : reader.GetString(8), Parse(reader.GetString(9)),
                reader.IsDBNull(10) ? null : reader.GetString(10))
            : null);
    }

    /// <summary>
    /// All rows go in one transaction, and the settings are written only after it commits. If an
    /// older live company already exists, the result is that company, not the new one, because
    /// CurrentAsync returns the oldest.
    /// </summary>
    public async Task<LocalCompanyShop> CreateAsync(NewBusiness business, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(business);
        // One timestamp serves as created_at and updated_at for every row in this setup.
        var at = LocalWrite.Iso(_clock.Now);
        var company = Guid.NewGuid().ToString();
        var shop = Guid.NewGuid().ToString();
        var seeds = new List<Seed>();
        using (var connection = _connectionFactory.Open())
        using (var transaction = connection.BeginTransaction())
        {
            LocalWrite.Execute(
                connection, transaction,
                """
                INSERT INTO companies (uuid, name, business_type, currency, address, phone_number, email, created_at, updated_at, is_deleted, sync_status)
                VALUES ($uuid, $name, $type, $currency, $address, $companyPhone, $email, $at, $at, 0, 'synced');
                INSERT INTO shops (uuid, name, type, location, phone_number, currency, company_uuid, created_at, updated_at, sync_status, is_deleted)
                VALUES ($shop, $shopName, $shopType, $location, $phone, $currency, $uuid, $at, $at, 'synced', 0);
                """,
                ("$uuid", company), ("$name", business.CompanyName.Trim()),
                ("$type", business.BusinessType),
                ("$shopType", string.IsNullOrWhiteSpace(business.ShopType) ? business.BusinessType : business.ShopType.Trim()),
                ("$currency", business.Currency), ("$phone", LocalWrite.Blank(business.Phone)),
                ("$address", LocalWrite.Blank(business.CompanyAddress)), ("$companyPhone", LocalWrite.Blank(business.CompanyPhone)),
                ("$email", LocalWrite.Blank(business.CompanyEmail)), ("$shop", shop),
                ("$shopName", business.ShopName.Trim()), ("$location", LocalWrite.Blank(business.Location)),
                ("$at", at));

            // Each seed keeps its table, generated uuid and name, so reconciliation can later find
            // the server row with the same name.
            foreach (var method in new[] { "Cash", "Card", "Mobile Money" })
                seeds.Add(Insert(connection, transaction, "payment_methods", method,
                    "INSERT INTO payment_methods (uuid, name, status, shop_uuid, created_at, updated_at, sync_status, is_deleted) VALUES ($uuid, $name, 1, $shop, $at, $at, 'synced', 0);",
                    shop, at));

            // The rate is placed in the SQL text using the invariant culture, so a fractional rate
            // is written with a dot, never a comma. Only VAT starts active.
            foreach (var (name, rate, active) in new (string Name, double Rate, int Active)[]
                     { ("VAT", 18, 1), ("Zero-Rated", 0, 0), ("Exempt", 0, 0), ("Service Charge", 5, 0) })
                seeds.Add(Insert(connection, transaction, "taxes", name,
                    $"INSERT INTO taxes (uuid, name, rate, is_active, shop_uuid, created_at, updated_at, sync_status, is_deleted) VALUES ($uuid, $name, {rate.ToString(CultureInfo.InvariantCulture)}, {active}, $shop, $at, $at, 'synced', 0);",
                    shop, at));

            seeds.Add(Insert(connection, transaction, "customers", "Walk-in Customer",
                "INSERT INTO customers (uuid, name, phone, email, address, loyalty_points, shop_uuid, created_at, updated_at, sync_status, is_deleted) VALUES ($uuid, $name, '', '', '', 0, $shop, $at, $at, 'synced', 0);",
                shop, at));

            seeds.Add(Insert(connection, transaction, "suppliers", "Walk-in Supplier",
                "INSERT INTO suppliers (uuid, name, phone, email, address, shop_uuid, created_at, updated_at, sync_status, is_deleted) VALUES ($uuid, $name, '', '', '', $shop, $at, $at, 'synced', 0);",
                shop, at));

            // Commits before the settings writes, so the read-back below can see the new rows.
            transaction.Commit();
        }

        await _settings.SetAsync(LocalOnlyKey, "1", cancellationToken).ConfigureAwait(false);
        await _settings.SetAsync(SeedsKey, JsonSerializer.Serialize(seeds), cancellationToken).ConfigureAwait(false);
        return await CurrentAsync(cancellationToken).ConfigureAwait(false)
               ?? throw new InvalidOperationException("Local setup did not become visible.");
    }

    /// <summary>
    /// Removes only the flag. The seed list stays, so ReconcileSeedsAsync can still run after
    /// linking.
    /// </summary>
    public Task MarkLinkedAsync(CancellationToken cancellationToken = default) => _settings.RemoveAsync(LocalOnlyKey, cancellationToken);

    /// <summary>
    /// Runs the deletes and index rebuilds in one transaction, then clears both settings keys.
    /// </summary>
    public async Task WipeAsync(CancellationToken cancellationToken = default)
    {
        using (var connection = _connectionFactory.Open())
        using (var transaction = connection.BeginTransaction())
        {
            var tables = new List<string>();
            var virtualIndexes = new List<string>();
            using (var command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                // The second column is 1 for virtual tables and 0 for ordinary ones. It sorts each
                // name into one of the two lists.
                command.CommandText = "SELECT name, sql LIKE 'CREATE VIRTUAL TABLE%' " +
                    "FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%';";
                using var reader = command.ExecuteReader();
                while (reader.Read()) (reader.GetInt64(1) == 1 ? virtualIndexes : tables).Add(reader.GetString(0));
            }

            // Skips kept tables and the shadow tables of a virtual table. For example, with a
            // virtual table "items_fts", "items_fts_data" is left alone because it starts with
            // "items_fts_".
            foreach (var table in tables)
                if (!Kept.Contains(table) && !virtualIndexes.Any(index => table.StartsWith(index + "_", StringComparison.OrdinalIgnoreCase)))
                    LocalWrite.Execute(connection, transaction, $"DELETE FROM \"{table}\";");
            // Inserting 'rebuild' into the table's own name column is the full-text rebuild
            // command. It rebuilds the index from the current content instead of deleting the
            // virtual table's rows directly.
            foreach (var index in virtualIndexes)
                LocalWrite.Execute(connection, transaction, $"INSERT INTO \"{index}\" (\"{index}\") VALUES ('rebuild');");

            transaction.Commit();
        }

        await _settings.RemoveAsync(LocalOnlyKey, cancellationToken).ConfigureAwait(false);
        await _settings.RemoveAsync(SeedsKey, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// True while any seed is still unresolved.
    /// </summary>
    public async Task<bool> HasSeedsAsync(CancellationToken cancellationToken = default)
        => (await SeedsAsync(cancellationToken).ConfigureAwait(false)).Count > 0;

    /// <summary>
    /// Example: seed "Cash" has uuid A and a server "Cash" row for the shop has uuid B. Every
    /// payment_method_uuid (or other reference column) holding A becomes B, outbox payloads are
    /// rewritten, and row A is deleted.
    /// </summary>
    public async Task ReconcileSeedsAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        var seeds = await SeedsAsync(cancellationToken).ConfigureAwait(false);
        // Returns without opening a connection when nothing is pending.
        if (seeds.Count == 0) return;

        var unresolved = new List<Seed>();
        using (var connection = _connectionFactory.Open())
        {
            // The reference columns are read before the transaction opens. Those commands
            // therefore need no transaction.
            var references = References(connection);
            using var transaction = connection.BeginTransaction();
            foreach (var seed in seeds)
            {
                // Looks in the seed's own table for the oldest live row for this shop with the
                // same name, excluding the seed row itself.
                var server = LocalWrite.Scalar(connection, transaction,
                    $"SELECT uuid FROM \"{seed.Table}\" WHERE name = $name AND uuid <> $seed AND shop_uuid = $shop AND is_deleted = 0 ORDER BY created_at LIMIT 1;",
                    ("$name", seed.Name), ("$seed", seed.Uuid), ("$shop", shopUuid)) as string;
                // A seed with no match stays recorded so a later call can retry it.
                if (server is null)
                {
                    unresolved.Add(seed);
                    continue;
                }

                // Every listed column in every table is updated, whatever it refers to. This
                // relies on uuids being unique across tables.
                foreach (var (table, column) in references)
                    LocalWrite.Execute(connection, transaction,
                        $"UPDATE \"{table}\" SET \"{column}\" = $server WHERE \"{column}\" = $seed;",
                        ("$server", server), ("$seed", seed.Uuid));

                // Business documents reference these uuids too. Rewrite the pending copies before deleting the
                // replaced seed so the worker cannot resend the same duplicate under a different primary key.
                LocalWrite.Execute(connection, transaction,
                    "UPDATE outbox SET payload_json = REPLACE(payload_json, $from, $to) WHERE payload_json LIKE $like;",
                    ("$from", $"\"{seed.Uuid}\""), ("$to", $"\"{server}\""), ("$like", $"%{seed.Uuid}%"));

                // The seed row goes only after its references have moved. Unmatched seeds are
                // never deleted here.
                LocalWrite.Execute(connection, transaction,
                    $"DELETE FROM \"{seed.Table}\" WHERE uuid = $seed;", ("$seed", seed.Uuid));
            }

            // All matched seeds are reconciled together or not at all.
            transaction.Commit();
        }

        // Stores only the seeds still unresolved, or null when every seed matched. SeedsAsync
        // treats a missing or empty value as no seeds.
        await _settings.SetAsync(
            SeedsKey,
            unresolved.Count == 0 ? null : JsonSerializer.Serialize(unresolved),
            cancellationToken).ConfigureAwait(false);
    }

    private async Task<List<Seed>> SeedsAsync(CancellationToken cancellationToken)
    {
        var raw = await _settings.GetAsync(SeedsKey, cancellationToken).ConfigureAwait(false);
        // A stored JSON literal null deserializes to null and also yields an empty list.
        return string.IsNullOrEmpty(raw) ? [] : JsonSerializer.Deserialize<List<Seed>>(raw) ?? [];
    }

    private static List<(string Table, string Column)> References(SqliteConnection connection)
    {
        var tables = new List<string>();
        using (var command = connection.CreateCommand())
        {
            command.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%' AND sql NOT LIKE 'CREATE VIRTUAL TABLE%';";
            using var reader = command.ExecuteReader();
            while (reader.Read()) tables.Add(reader.GetString(0));
        }

        var result = new List<(string, string)>();
        foreach (var table in tables)
        {
            using var command = connection.CreateCommand();
            command.CommandText = "SELECT name FROM pragma_table_info($table);";
            command.Parameters.AddWithValue("$table", table);
            using var reader = command.ExecuteReader();
            while (reader.Read())
                if (Array.Exists(SeedReferences, name => string.Equals(name, reader.GetString(0), StringComparison.OrdinalIgnoreCase)))
                    result.Add((table, reader.GetString(0)));
        }
        return result;
    }

    /// <summary>
    /// Each call creates a fresh GUID. The SQL must use the $uuid, $name, $shop and $at parameters.
    /// </summary>
    private static Seed Insert(SqliteConnection connection, SqliteTransaction transaction, string table, string name, string sql, string shop, string at)
    {
        var uuid = Guid.NewGuid().ToString();
        LocalWrite.Execute(connection, transaction, sql, ("$uuid", uuid), ("$name", name), ("$shop", shop), ("$at", at));
        return new Seed(table, uuid, name);
    }

    /// <summary>
    /// Text with no offset is read as UTC. Text that cannot be parsed throws FormatException.
    /// </summary>
    private static DateTimeOffset Parse(string value) => DateTimeOffset.Parse(
        value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal);

    /// <summary>
    /// Stored as JSON under SeedsKey. The property names set that stored format, so renaming them
    /// changes how seed lists already saved are read back.
    /// </summary>
    internal sealed record Seed(string Table, string Uuid, string Name);
}
