namespace Ixvinix.Application.Trash;

/// <summary>One deleted record shown in the trash list.</summary>
public sealed record TrashItem(string Uuid, string Name, DateTimeOffset? DeletedAt);
