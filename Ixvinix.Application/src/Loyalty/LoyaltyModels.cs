namespace Ixvinix.Application.Loyalty;

/// <summary>A loyalty member with their current points balance.</summary>
public sealed record LoyaltyMember(string Uuid, string Name, string Phone, int Points);

/// <summary>A single row from the member's points history.</summary>
public sealed record LoyaltyEntry(int Points, string Type, string Note, DateTimeOffset At);

/// <summary>Result of a points operation.</summary>
public sealed record LoyaltyResult(bool Succeeded, string? Error = null, int Balance = 0)
{
    /// <summary>
    /// A failure always reports a zero balance, so callers must not read Balance as the member's
    /// real points when Succeeded is false.
    /// </summary>
    public static LoyaltyResult Failed(string error) => new(false, error, 0);
}
