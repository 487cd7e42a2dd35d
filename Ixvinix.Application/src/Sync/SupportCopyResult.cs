using Ixvinix.Application.Abstractions;

namespace Ixvinix.Application.Sync;

/// <summary>The outcome of sending a diagnostics bundle for support.</summary>
/// <param name="Reference">The reference the server gave the file, or null.</param>
/// <param name="Error">Why it failed, or null when it succeeded.</param>
public sealed record SupportCopyResult(string? Reference, string? Error)
{
    /// <summary>
    /// Success is judged only by the absence of an error, so a result with neither a reference nor
    /// an error still counts as succeeded.
    /// </summary>
    public bool Succeeded => Error is null;
}
