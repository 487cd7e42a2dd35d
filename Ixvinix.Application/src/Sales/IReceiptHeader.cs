namespace Ixvinix.Application.Sales;

/// <summary>The shop's name and logo, for drawing above a printed receipt's tagline.</summary>
public interface IReceiptHeader
{
    /// <summary>
    /// The name and logo to draw above the receipt.
    /// </summary>
    Task<ReceiptBranding> ForShopAsync(string shopUuid, CancellationToken cancellationToken = default);
}
