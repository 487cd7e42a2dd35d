namespace Ixvinix.Application.Reports;

/// <summary>
/// One report in the catalogue.
/// </summary>
/// <param name="Goods">Whether the report prices goods.</param>
/// <param name="OnTill">Whether the report is reachable from the till.</param>
public sealed record ReportDefinition(
    string Key,
    ReportCategory Category,
    string Label,
    ReportTier Tier,
    bool Goods = true,
    bool OnTill = true);
