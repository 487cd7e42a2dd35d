/*
 * Builds one shop's reorder list with a single SQLite query and maps each result row to a
 * ReorderItem. The stock-level expression and the reorder condition are SQL fragments from
 * StockRules, bound to the products alias "p". The query runs synchronously, and the finished list
 * is returned as an already completed task.
 */
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Catalog;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// The "time to buy again" list, read from the local database.
/// Most urgent first (furthest below level).
/// </summary>
public sealed class SqliteReorderList : IReorderList
{
    private readonly ISqliteConnectionFactory _connectionFactory;

    public SqliteReorderList(ISqliteConnectionFactory connectionFactory)
        => _connectionFactory = connectionFactory;

    public Task<IReadOnlyList<ReorderItem>> ListAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // Sorting by stock minus level puts stock 2 at level 10 (-8) before stock 5 at level 6
        // (-1). The subquery returns the supplier on the newest non-deleted purchase of the
        // product, skipping names containing "walk-in", or NULL if there is none. The LEFT JOIN
        // keeps products that have no unit.
        command.CommandText = $"""
            SELECT p.uuid, p.name, p.barcode, p.retail_price, p.stock, u.symbol, COALESCE(u.decimal_allowed, 0),
                   {StockRules.Level("p")}, p.reorder_quantity,
                   (SELECT s.name FROM purchase_items i
                      JOIN purchases pu ON pu.uuid = i.purchase_uuid
                      JOIN suppliers s ON s.uuid = pu.supplier_uuid
                    WHERE i.product_uuid = p.uuid AND i.is_deleted = 0 AND pu.is_deleted = 0
                      AND s.name NOT LIKE '%walk-in%'
                    ORDER BY datetime(pu.created_at) DESC LIMIT 1)
            FROM products p
            LEFT JOIN product_units u ON u.uuid = p.unit_uuid
            WHERE p.shop_uuid = $shop AND p.is_deleted = 0 AND {StockRules.Reorder("p")}
            ORDER BY p.stock - {StockRules.Level("p")}, p.name;
            """;
        // Only the shop id is bound as a parameter; the StockRules fragments are interpolated into
        // the SQL text.
        command.Parameters.AddWithValue("$shop", shopUuid);

        using var reader = command.ExecuteReader();
        var items = new List<ReorderItem>();
        while (reader.Read())
        {
            // Ordinals follow the SELECT column order. Numeric columns are read as double, then
            // cast to decimal.
            items.Add(new ReorderItem
            {
                Product = new ProductSummary
                {
                    Uuid = reader.GetString(0),
                    Name = reader.GetString(1),
                    Barcode = reader.IsDBNull(2) ? null : reader.GetString(2),
                    RetailPrice = (decimal)reader.GetDouble(3),
                    Stock = (decimal)reader.GetDouble(4),
                    UnitSymbol = reader.IsDBNull(5) ? null : reader.GetString(5),
                    DecimalAllowed = reader.GetInt64(6) != 0,
                },
                Level = (decimal)reader.GetDouble(7),
                ReorderQuantity = reader.IsDBNull(8) ? null : (decimal)reader.GetDouble(8),
                LastSupplier = reader.IsDBNull(9) ? null : reader.GetString(9),
            });
        }
        // All rows are read before the connection is disposed at the end of the method.
        return Task.FromResult<IReadOnlyList<ReorderItem>>(items);
    }
}
