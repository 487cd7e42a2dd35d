namespace Ixvinix.Application.Notifications;

/// <summary>
/// An "attached record": a plain-text card describing a sale (or any record) — shop header, a title,
/// label/value rows, an item list and payments. Immutable.
/// </summary>
public sealed record AttachedRecord(
    string Title,
    string Shop,
    string CreatedAt,
    IReadOnlyList<(string Label, string Value)> Rows,
    IReadOnlyList<(string Name, decimal Qty, string Value)> Items,
    IReadOnlyList<(string Label, string Value)> Payments);
