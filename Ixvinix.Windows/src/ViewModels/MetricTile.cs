namespace Ixvinix.Windows.ViewModels;

/// <summary>A metric card on the dashboard. Equality is value-based.</summary>
public sealed record MetricTile(string Label, string Value, string Change, bool IsUp, bool HasComparison);
