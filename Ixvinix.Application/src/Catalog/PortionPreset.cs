
namespace Ixvinix.Application.Catalog;

/// <summary>
/// A fraction of a unit offered as a one-tap suggestion on the portion form,
/// because a shop selling by weight would otherwise have to name each one —
/// Half, 1/4, 750g — by hand.
/// </summary>
public sealed record PortionPreset(string Label, string Word, decimal Quantity);
