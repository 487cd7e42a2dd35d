using Ixvinix.Application.Auth;

namespace Ixvinix.Windows.ViewModels;

/// <summary>The shops a transfer can go to, as the new-transfer dialog lists them.</summary>
public static class StockTransferShop
{
    /// <summary>Each shop's name, in the order given, so a label's place is the shop's place.</summary>
    public static IReadOnlyList<string> Labels(IEnumerable<SessionShop> shops) => [.. shops.Select(shop => shop.Name)];
}
