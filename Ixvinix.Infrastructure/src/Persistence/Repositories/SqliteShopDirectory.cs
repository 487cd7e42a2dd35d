/*
 * Reads every shop not marked deleted and returns them as summaries ordered by name. It uses one
 * query on a connection that is opened and disposed within the call, and it hands back a task that
 * is already complete.
 */
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;
using Microsoft.Data.Sqlite;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

public sealed class SqliteShopDirectory(ISqliteConnectionFactory connectionFactory) : IShopDirectory
{
    public Task<IReadOnlyList<ShopSummary>> ListAsync(CancellationToken cancellationToken = default)
    {
        using var connection = connectionFactory.Open();
        using var command = connection.CreateCommand();
        command.CommandText = """
            SELECT uuid, name, currency, company_uuid FROM shops
            WHERE is_deleted = 0
            ORDER BY name;
            """;

        using var reader = command.ExecuteReader();
        var shops = new List<ShopSummary>();
        while (reader.Read())
        {
            // The name column must be non-NULL for GetString to succeed; currency and company uuid
            // map a SQL NULL to a null property.
            shops.Add(new ShopSummary
            {
                Uuid = reader.GetString(0),
                Name = reader.GetString(1),
                Currency = reader.IsDBNull(2) ? null : reader.GetString(2),
                CompanyUuid = reader.IsDBNull(3) ? null : reader.GetString(3)
            });
        }

        return Task.FromResult<IReadOnlyList<ShopSummary>>(shops);
    }
}
