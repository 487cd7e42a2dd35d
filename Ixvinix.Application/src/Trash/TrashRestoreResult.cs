namespace Ixvinix.Application.Trash;

/// <summary>Result of restoring a deleted record.</summary>
public sealed record TrashRestoreResult(bool Succeeded, string? Error = null)
{
    /// <summary>A failed restore carrying the reason.</summary>
    public static TrashRestoreResult Failed(string error) => new(false, error);
}
