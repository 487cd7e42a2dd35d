using System.Globalization;
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Sales;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// A customer's or supplier's sales and purchases, most recent first — the
/// detail screen's ledger, read from the local database. Deleted documents
/// are left out, the document types are kept apart as the screen reads them,
/// and the list is capped so a busy shop cannot stall the screen.
/// </summary>
public sealed class SqlitePartyHistory : IPartyHistory
{
    /// <summary>
    /// Each list is capped separately, so a customer can show up to 300 sales and 300 returns at
    /// once; anything older is simply not shown.
    /// </summary>
    private const int Limit = 300;
    private readonly ISqliteConnectionFactory _connectionFactory;
    public SqlitePartyHistory(ISqliteConnectionFactory connectionFactory) => _connectionFactory = connectionFactory;

    public Task<PartyHistory> CustomerAsync(string shopUuid, string customerUuid, bool isWalkIn, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        // A walk-in customer also collects documents saved with no customer at all, because
        // counter sales often carry a null customer_uuid.
        var party = isWalkIn ? "(customer_uuid = $party OR customer_uuid IS NULL)" : "customer_uuid = $party";
        var sales = Read(connection, shopUuid, customerUuid,
            $"SELECT uuid, COALESCE(sale_name, ''), created_at, COALESCE(total_amount, 0), COALESCE(amount_due, 0),\n       COALESCE(sale_status, 'completed'), payment_method\nFROM sales\nWHERE shop_uuid = $shop AND is_deleted = 0 AND {party}\nORDER BY datetime(created_at) DESC LIMIT {Limit};");
        var returns = Read(connection, shopUuid, customerUuid,
            $"SELECT uuid, COALESCE(return_name, ''), created_at, COALESCE(total_refund, 0), 0,\n       COALESCE(return_status, 'completed'), payment_method\nFROM sale_returns\nWHERE shop_uuid = $shop AND is_deleted = 0 AND {party}\nORDER BY datetime(created_at) DESC LIMIT {Limit};");
        return Task.FromResult(new PartyHistory(sales, returns));
    }

    public Task<PartyHistory> SupplierAsync(string shopUuid, string supplierUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        var purchases = Read(connection, shopUuid, supplierUuid,
            $"SELECT uuid, COALESCE(purchase_name, ''), created_at, COALESCE(total_amount, 0),\n       MAX(0, COALESCE(total_amount, 0) - COALESCE(paid_amount, 0)),\n       COALESCE(purchase_status, 'completed'), payment_method\nFROM purchases\nWHERE shop_uuid = $shop AND is_deleted = 0 AND supplier_uuid = $party\nORDER BY datetime(created_at) DESC LIMIT {Limit};");
        var returns = Read(connection, shopUuid, supplierUuid,
            $"SELECT uuid, COALESCE(return_name, ''), created_at, COALESCE(total_refund, 0), 0,\n       COALESCE(return_status, 'completed'), payment_method\nFROM purchase_returns\nWHERE shop_uuid = $shop AND is_deleted = 0 AND supplier_uuid = $party\nORDER BY datetime(created_at) DESC LIMIT {Limit};");
        return Task.FromResult(new PartyHistory(purchases, returns));
    }

    /// <summary>Seven columns per document: id, name, moment, total, balance, status, and method.</summary>
    private static List<PartyDocument> Read(SqliteConnection connection, string shopUuid, string partyUuid, string sql)
    {
        // A single command serves both shop and party, so every query passed in must use both
        // $shop and $party.
        using var command = connection.CreateCommand();
        command.CommandText = sql;
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$party", partyUuid);
        using var reader = command.ExecuteReader();
        var documents = new List<PartyDocument>();
        while (reader.Read())
        {
            documents.Add(new PartyDocument(
                reader.GetString(0),
                reader.GetString(1),
                LocalRead.When(reader, 2) ?? DateTimeOffset.MinValue,
                (decimal)reader.GetDouble(3),
                // The balance may come back as a whole number or a fraction, so it
                // is read as the database reported it and converted.
                (decimal)Convert.ToDouble(reader.GetValue(4), CultureInfo.InvariantCulture),
                reader.GetString(5),
                reader.IsDBNull(6) ? null : reader.GetString(6)));
        }
        return documents;
    }
}
