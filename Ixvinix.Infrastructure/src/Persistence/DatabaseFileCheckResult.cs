namespace Ixvinix.Infrastructure.Persistence;

/// <summary>The result of checking a database file.</summary>
/// <param name="State">What kind of file the path holds.</param>
/// <param name="Detail">Explanation of the state, if any.</param>
/// <param name="Evidence">Supporting findings, for diagnostics.</param>
public sealed record DatabaseFileCheckResult(
    DatabaseFileState State,
    string? Detail = null,
    string? Evidence = null);
