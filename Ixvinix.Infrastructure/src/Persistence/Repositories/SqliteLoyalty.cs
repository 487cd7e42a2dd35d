/*
 * Reads and changes a shop's customer loyalty points in SQLite. Each call opens its own connection
 * from the factory and works synchronously before returning a completed task. MembersAsync ranks
 * the shop's customers, and HistoryAsync lists one customer's recent point entries. ChangeAsync
 * validates a requested change, checks it against the customer's balance inside a transaction, and
 * hands the write to LoyaltyLedger.Move before committing.
 */
using System.Globalization;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Loyalty;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

public sealed class SqliteLoyalty(ISqliteConnectionFactory connectionFactory, IClock clock) : ILoyalty
{
    /// <summary>
    /// Upper bound on the note's length, checked against the value LocalWrite.Blank returns; a note
    /// of exactly 255 characters passes.
    /// </summary>
    private const int MaxNote = 255;

    public Task<IReadOnlyList<LoyaltyMember>> MembersAsync(
        string shopUuid, CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        // Deleted customers are left out, as is any customer whose name contains "walk-in" in any
        // letter case; equal balances fall back to name order ignoring case.
        command.CommandText = """
            SELECT uuid, name, phone, loyalty_points FROM customers
            WHERE shop_uuid = $shop AND is_deleted = 0 AND lower(name) NOT LIKE '%walk-in%'
            ORDER BY loyalty_points DESC, name COLLATE NOCASE;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);

        using SqliteDataReader reader = command.ExecuteReader();
        List<LoyaltyMember> members = [];
        while (reader.Read())
        {
            // An empty phone string is returned as null, the same as a NULL column.
            members.Add(new LoyaltyMember(
                reader.GetString(0), reader.GetString(1),
                reader.IsDBNull(2) || reader.GetString(2).Length == 0 ? null : reader.GetString(2),
                reader.GetInt32(3)));
        }

        return Task.FromResult<IReadOnlyList<LoyaltyMember>>(members);
    }

    public Task<IReadOnlyList<LoyaltyEntry>> HistoryAsync(
        string customerUuid, CancellationToken cancellationToken = default)
    {
        using SqliteConnection connection = connectionFactory.Open();
        using SqliteCommand command = connection.CreateCommand();
        // datetime() brings the stored text into one comparable form before sorting, and rowid
        // keeps entries with the same timestamp newest-inserted first; only the latest 200 come
        // back.
        command.CommandText = """
            SELECT points, type, note, created_at FROM loyalty_transactions
            WHERE customer_uuid = $customer AND is_deleted = 0
            ORDER BY datetime(created_at) DESC, rowid DESC
            LIMIT 200;
            """;
        command.Parameters.AddWithValue("$customer", customerUuid);

        using SqliteDataReader reader = command.ExecuteReader();
        List<LoyaltyEntry> entries = [];
        while (reader.Read())
        {
            // A created_at value written without an offset is read as UTC.
            entries.Add(new LoyaltyEntry(
                reader.GetInt32(0),
                reader.GetString(1),
                reader.IsDBNull(2) ? null : reader.GetString(2),
                DateTimeOffset.Parse(reader.GetString(3), CultureInfo.InvariantCulture,
                    DateTimeStyles.AssumeUniversal)));
        }

        return Task.FromResult<IReadOnlyList<LoyaltyEntry>>(entries);
    }

    public Task<LoyaltyResult> ChangeAsync(
        string shopUuid, string customerUuid, int points, string type, string? note,
        CancellationToken cancellationToken = default)
    {
        // Turns the request into a signed change, or null when the amount is unusable. "earn" and
        // "redeem" need a positive amount and redeem negates it, so redeem 50 gives -50; "adjust"
        // accepts any non-zero amount with its own sign. Any other type throws instead of
        // returning a failure.
        int? signed = type switch
        {
            "earn" => points > 0 ? points : null,
            "redeem" => points > 0 ? -points : null,
            "adjust" => points == 0 ? null : points,
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, "earn, redeem or adjust"),
        };
        if (signed is not int change)
        {
            return Task.FromResult(LoyaltyResult.Failed(type == "adjust"
                ? "Enter how many points to add or take away."
                : "Enter how many points."));
        }

        string? trimmed = LocalWrite.Blank(note);
        if (trimmed is not null && trimmed.Length > MaxNote)
        {
            return Task.FromResult(LoyaltyResult.Failed(
                "Keep the note under " + MaxNote.ToString(CultureInfo.InvariantCulture) + " characters."));
        }

        using SqliteConnection connection = connectionFactory.Open();
        using SqliteTransaction transaction = connection.BeginTransaction();
        // The balance is read inside the same transaction as the write; a result that is not a
        // long, as when no live customer in this shop matches, ends the call.
        if (LocalWrite.Scalar(connection, transaction,
                "SELECT loyalty_points FROM customers WHERE uuid = $uuid AND shop_uuid = $shop AND is_deleted = 0;",
                ("$uuid", customerUuid), ("$shop", shopUuid)) is not long held)
        {
            // Returning here disposes the transaction without committing, so nothing is written.
            return Task.FromResult(LoyaltyResult.Failed("That customer is no longer here."));
        }

        // The balance may not drop below zero: holding 30 and redeeming 50 gives 30 - 50 = -20 and
        // fails with "They hold only 30 points.", while landing exactly on zero is allowed.
        if (held + change < 0)
        {
            return Task.FromResult(LoyaltyResult.Failed(
                "They hold only " + held.ToString("N0", CultureInfo.InvariantCulture) + " points."));
        }

        var written = LoyaltyLedger.Move(connection, transaction, shopUuid, customerUuid, change,
            type, trimmed, null, LocalWrite.Iso(clock.Now));
        transaction.Commit();

        // The third value is what Move returned, or its default when it returned nothing.
        return Task.FromResult(new LoyaltyResult(true, null, written.GetValueOrDefault()));
    }
}
