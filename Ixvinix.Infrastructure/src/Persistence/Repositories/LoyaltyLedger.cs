using System;
using Microsoft.Data.Sqlite;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// Customer loyalty points: a local ledger row for every move, and the customer's balance
/// updated from it.
/// </summary>
internal static class LoyaltyLedger
{
    /// <summary>
    /// Writes the ledger row for <paramref name="points"/> and queues it for the next push,
    /// then applies the points to the customer's balance, clamped at zero, and queues the
    /// customer too. Returns the new balance, or <c>null</c> for a customer that does not exist
    /// or is deleted — the ledger row is written in that case as well.
    /// </summary>
    public static int? Move(
        SqliteConnection connection, SqliteTransaction transaction, string shopUuid, string customerUuid, int points,
        string type, string? note, string? saleUuid, string at)
    {
        int? balance = null;
        string? createdAt = null;
        using (var command = connection.CreateCommand())
        {
            command.Transaction = transaction;
            // A deleted customer is treated as missing, so its balance is never changed.
            command.CommandText = "SELECT loyalty_points, created_at FROM customers WHERE uuid = $uuid AND is_deleted = 0;";
            command.Parameters.AddWithValue("$uuid", customerUuid);
            using var reader = command.ExecuteReader();
            if (reader.Read())
            {
                balance = reader.GetInt32(0);
                // A NULL created_at throws here and aborts the caller's move.
                createdAt = reader.GetString(1);
            }
        }

        var transactionUuid = Guid.NewGuid().ToString();
        // The ledger row is written and queued before the customer lookup result is checked, so a
        // move against a missing customer still leaves a pending ledger entry.
        LocalWrite.Execute(
            connection, transaction,
            """
                INSERT INTO loyalty_transactions (uuid, customer_uuid, shop_uuid, sale_uuid, points,
                                                  type, note, created_at, updated_at, sync_status, is_deleted)
                VALUES ($uuid, $customer, $shop, $sale, $points, $type, $note, $at, $at, 'pending', 0);
                """,
            ("$uuid", transactionUuid), ("$customer", customerUuid), ("$shop", shopUuid), ("$sale", saleUuid),
            ("$points", points), ("$type", type), ("$note", note), ("$at", at));

        var transactionRecord = LocalWrite.Record(
            "LoyaltyTransactions", transactionUuid, shopUuid, at, at);
        transactionRecord["customerUuid"] = customerUuid;
        transactionRecord["saleUuid"] = saleUuid;
        transactionRecord["points"] = points;
        transactionRecord["type"] = type;
        transactionRecord["note"] = note;
        LocalWrite.Enqueue(connection, transaction, "LoyaltyTransactions", shopUuid, transactionRecord);

        // For a missing customer nothing further is written, and null tells the caller no balance
        // changed.
        if (balance is not { } current || createdAt is null)
        {
            return null;
        }

        // The balance clamps at zero while the ledger keeps the full points, for example balance
        // 30 and -50 points gives 0, not -20, so the ledger sum can exceed the stored balance.
        var updated = Math.Max(0, current + points);
        LocalWrite.Execute(
            connection, transaction,
            "UPDATE customers SET loyalty_points = $points, updated_at = $at, sync_status = 'pending' WHERE uuid = $uuid;",
            ("$points", updated), ("$at", at), ("$uuid", customerUuid));

        // The queued customer record keeps its original createdAt and carries only the base fields
        // plus loyaltyPoints.
        var customerRecord = LocalWrite.Record("Customers", customerUuid, shopUuid, createdAt, at);
        customerRecord["loyaltyPoints"] = updated;
        LocalWrite.Enqueue(connection, transaction, "Customers", shopUuid, customerRecord);
        return updated;
    }
}
