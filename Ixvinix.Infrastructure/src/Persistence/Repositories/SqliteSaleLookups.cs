/*
 * Provides the option lists that sale entry can offer: the payment methods and taxes a shop may
 * use. Each list is read from its own table through a freshly opened connection and returned as a
 * completed task.
 */
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Sales;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>Local-first payment-method and tax option queries.</summary>
public sealed class SqliteSaleLookups : ISaleLookups
{
    private readonly ISqliteConnectionFactory _connectionFactory;

    public SqliteSaleLookups(ISqliteConnectionFactory connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }

    public Task<IReadOnlyList<PaymentMethodOption>> PaymentMethodsAsync(
        string shopUuid,
        CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // Rows with a NULL shop_uuid are shared by every shop and appear alongside the shop's own
        // rows. Only rows with status 1 are listed, sorted by name.
        command.CommandText = """
            SELECT uuid, name FROM payment_methods
            WHERE (shop_uuid = $shop OR shop_uuid IS NULL)
              AND is_deleted = 0 AND status = 1
            ORDER BY name;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        using var reader = command.ExecuteReader();
        var methods = new List<PaymentMethodOption>();
        while (reader.Read())
        {
            methods.Add(new PaymentMethodOption(reader.GetString(0), reader.GetString(1)));
        }

        return Task.FromResult<IReadOnlyList<PaymentMethodOption>>(methods);
    }

    public Task<IReadOnlyList<TaxOption>> ActiveTaxesAsync(
        string shopUuid,
        CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        // Returns only the shop's own active, non-deleted taxes, sorted by name. Rate is read
        // directly with GetDecimal rather than through a double conversion.
        command.CommandText = """
            SELECT uuid, name, rate FROM taxes
            WHERE shop_uuid = $shop AND is_deleted = 0 AND is_active = 1
            ORDER BY name;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);
        using var reader = command.ExecuteReader();
        var taxes = new List<TaxOption>();
        while (reader.Read())
        {
            taxes.Add(new TaxOption(reader.GetString(0), reader.GetString(1), reader.GetDecimal(2)));
        }

        return Task.FromResult<IReadOnlyList<TaxOption>>(taxes);
    }
}
