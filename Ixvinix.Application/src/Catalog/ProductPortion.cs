
namespace Ixvinix.Application.Catalog;

/// <summary>
/// One way a product can be sold by weight — Half, 1/4, 750g — priced.
/// </summary>
public sealed record ProductPortion(string Label, decimal Quantity, decimal Price);
