namespace Ixvinix.Application.Trash;

/// <summary>Everything in the trash, grouped by record type, for the trash list.</summary>
public sealed record TrashListing(
    bool Succeeded,
    IReadOnlyList<TrashGroup> Groups,
    bool CanRestore,
    string? Error = null)
{
    /// <summary>A listing that could not be produced.</summary>
    public static TrashListing Failed(string error) => new(
        false, Array.Empty<TrashGroup>(), false, error);
}
