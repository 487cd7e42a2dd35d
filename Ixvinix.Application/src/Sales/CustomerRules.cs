/*
 * Detects the walk-in account by name, ignoring case and surrounding spaces; null never matches.
 */
namespace Ixvinix.Application.Sales;

public static class CustomerRules
{
    public const string WalkInName = "Walk-in Customer";

    public static bool IsWalkIn(string? name) =>
        string.Equals((name ?? string.Empty).Trim(), WalkInName, StringComparison.OrdinalIgnoreCase);
}
