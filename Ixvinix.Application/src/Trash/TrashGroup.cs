namespace Ixvinix.Application.Trash;

/// <summary>Deleted records of one restorable type, with their section title.</summary>
public sealed record TrashGroup(string Type, string Label, IReadOnlyList<TrashItem> Items);
