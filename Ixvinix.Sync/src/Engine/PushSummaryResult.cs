/*
 * Immutable record of accepted, conflicted and failed counts, plus a list of entity names.
 */
namespace Ixvinix.Sync.Engine;

public sealed record PushSummaryResult(
    int Accepted,
    int Conflicted,
    int Failed,
    IReadOnlyList<string> Entities);
