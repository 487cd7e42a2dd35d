namespace Ixvinix.Application.Wakala;

/// <summary>Outcome of a wakala shift or movement write.</summary>
/// <param name="Succeeded">Whether the write committed.</param>
/// <param name="Error">Why it failed — user-safe text, <c>null</c> on success.</param>
public sealed record WakalaResult(bool Succeeded, string? Error = null)
{
    /// <summary>A successful result.</summary>
    public static WakalaResult Ok { get; } = new(true);

    /// <summary>A failed result carrying the reason.</summary>
    public static WakalaResult Failed(string error) => new(false, error);
}
