/*
 * Fixed return-reason labels, kept as string constants and gathered in one ordered list.
 */
namespace Ixvinix.Application.Returns;

public static class ReturnReasons
{
    public const string Damaged = "Damaged";
    public const string Expired = "Expired";
    public const string WrongItem = "Wrong item";
    public const string NotAsDescribed = "Not as described";
    public const string ChangedMind = "Customer changed mind";
    public const string Overstocked = "Too many / overstocked";

    /// <summary>
    /// Lists all six labels in declaration order; a new constant must be added here too.
    /// </summary>
    public static IReadOnlyList<string> Known { get; } =
        [Damaged, Expired, WrongItem, NotAsDescribed, ChangedMind, Overstocked];
}
