/*
 * Reads one shop row and turns it into receipt branding: a ReceiptShop plus a footer. Empty or
 * whitespace-only columns become null, and other columns are trimmed. The address fills at most
 * one address line. A missing shop row yields null.
 */
using Microsoft.Data.Sqlite;
using Ixvinix.Application.Sales;
using Ixvinix.Domain.Receipts;

namespace Ixvinix.Infrastructure.Persistence.Repositories;

/// <summary>
/// The shop's own row as its receipt head. A blank column is no line at all rather than an empty one.
/// </summary>
public sealed class SqliteReceiptHeader : IReceiptHeader
{
    private readonly ISqliteConnectionFactory _connectionFactory;

    public SqliteReceiptHeader(ISqliteConnectionFactory connectionFactory)
    {
        _connectionFactory = connectionFactory;
    }

    public Task<ReceiptBranding?> ForShopAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        using var connection = _connectionFactory.Open();
        using var command = connection.CreateCommand();
        command.CommandText = """
            SELECT name, location, phone_number, email, tax_number, receipt_footer FROM shops WHERE uuid = $shop;
            """;
        command.Parameters.AddWithValue("$shop", shopUuid);

        using var reader = command.ExecuteReader();
        if (!reader.Read())
        {
            return Task.FromResult<ReceiptBranding?>(null);
        }

        var address = Blank(reader, 1);
        // Name is taken as stored, without trimming or blank handling, unlike the other fields.
        var shop = new ReceiptShop
        {
            Name = reader.GetString(0),
            AddressLines = address is null ? [] : [address],
            Phone = Blank(reader, 2),
            Email = Blank(reader, 3),
            TaxNumber = Blank(reader, 4),
        };

        return Task.FromResult<ReceiptBranding?>(new ReceiptBranding(shop, Blank(reader, 5)));

        // The column is read twice after the null check, once to test for whitespace and once to
        // trim.
        static string? Blank(SqliteDataReader reader, int ordinal) =>
            reader.IsDBNull(ordinal) || string.IsNullOrWhiteSpace(reader.GetString(ordinal)) ? null : reader.GetString(ordinal).Trim();
    }
}
