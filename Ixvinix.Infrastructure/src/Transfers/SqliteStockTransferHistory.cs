/*
 * Lists a shop's transfer history from the local SQLite store, newest first, covering both the
 * transfers it sent and the ones it received. One query joins each transfer to its products and to
 * both shops, and each row is then mapped to a TransferEntry. The work runs synchronously, and the
 * finished list is wrapped in a completed task.
 */
using System.Globalization;
using Ixvinix.Application.Transfers;
using Ixvinix.Infrastructure.Persistence;

namespace Ixvinix.Infrastructure.Transfers;

/// <summary>
/// Reads the transfers this shop made and received. Not filtered by user: every operator of
/// the shop sees every transfer.
/// </summary>
public sealed class SqliteStockTransferHistory : IStockTransferHistory
{
    private readonly ISqliteConnectionFactory _connectionFactory;

    public SqliteStockTransferHistory(ISqliteConnectionFactory connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }

    public Task<IReadOnlyList<TransferEntry>> ListAsync(
        string shopUuid, int limit, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // Column 4 is 1 when this shop is the sender. The other-shop name picks the receiver for
        // outgoing rows and the sender for incoming ones, so when A sends to B, A sees B and B
        // sees A. The product name falls back from the source product to the destination product
        // and then to fixed text. Rows with a nonzero is_deleted are excluded, and ties on the
        // parsed timestamp are broken by rowid, with later inserts first.
        command.CommandText = """
            SELECT t.uuid, t.transferred_at, t.quantity, t.note,
                   t.shop_uuid = $shop,
                   COALESCE(p_from.name, p_to.name, 'Unknown product'),
                   COALESCE(CASE WHEN t.shop_uuid = $shop THEN s_to.name ELSE s_from.name END, 'Another shop')
            FROM stock_transfers t
            LEFT JOIN products p_from ON p_from.uuid = t.product_uuid
            LEFT JOIN products p_to ON p_to.uuid = t.to_product_uuid
            LEFT JOIN shops s_from ON s_from.uuid = t.shop_uuid
            LEFT JOIN shops s_to ON s_to.uuid = t.to_shop_uuid
            WHERE (t.shop_uuid = $shop OR t.to_shop_uuid = $shop) AND t.is_deleted = 0
            ORDER BY datetime(t.transferred_at) DESC, t.rowid DESC
            LIMIT $limit;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        command.Parameters.AddWithValue("$limit", limit);

        using var reader = command.ExecuteReader();
        var entries = new List<TransferEntry>();
        while (reader.Read())
        {
            // A transfer from this shop reads as outgoing; the other shop is the one on the far side.
            entries.Add(new TransferEntry
            {
                Uuid = reader.GetString(0),
                At = DateTimeOffset.Parse(
                    reader.GetString(1), CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal),
                Quantity = (decimal)reader.GetDouble(2),
                Note = reader.IsDBNull(3) ? null : reader.GetString(3),
                IsOutgoing = reader.GetInt64(4) == 1,
                ProductName = reader.GetString(5),
                OtherShopName = reader.GetString(6),
            });
        }

        return Task.FromResult<IReadOnlyList<TransferEntry>>(entries);
    }
}
