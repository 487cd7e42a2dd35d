using Ixvinix.Contracts.Generated;

namespace Ixvinix.Application.Auth;

/// <summary>Raw outcome of the Google exchange: an id token on success, an error otherwise.</summary>
public sealed record GoogleToken(string? IdToken, string? Error)
{
    /// <summary>
    /// An empty id token counts as failure even when Error is null.
    /// </summary>
    public bool Succeeded => !string.IsNullOrEmpty(IdToken);
}

/// <summary>One shop out of <c>SessionState.Shops</c>.</summary>
public sealed record SessionShop(string Uuid, string Name, bool IsWritable);

/// <summary>What's known about who is signed in and what they may do. Immutable.</summary>
public sealed record SessionState
{
    /// <summary>Nobody signed in.</summary>
    public static SessionState SignedOut { get; } = new();

    /// <summary>A local owner session that isn't backed by a server sign-in.</summary>
    public static SessionState LocalOwner { get; } = new()
    {
        IsLocal = true,
        UserName = "Owner",
        Role = "owner"
    };

    /// <summary>
    /// IsLocal does not set IsSignedIn, so LocalOwner can use every permission through Can yet
    /// CanSync stays false.
    /// </summary>
    public bool IsLocal { get; init; }

    /// <summary>
    /// True when signed in and the plan, if one is known, isn't free.
    /// </summary>
    public bool CanSync => IsSignedIn && Plan?.IsFree != true;

    public bool IsSignedIn { get; init; }
    public int? UserId { get; init; }
    public string? UserName { get; init; }
    public string? Email { get; init; }
    public string? Role { get; init; }
    /// <summary>
    /// Both lists default to empty rather than null, so callers may enumerate them on SignedOut
    /// without checks.
    /// </summary>
    public IReadOnlyList<string> Permissions { get; init; } = Array.Empty<string>();
    public bool MustChangePassword { get; init; }
    public IReadOnlyList<SessionShop> Shops { get; init; } = Array.Empty<SessionShop>();

    /// <summary>When the server last agreed the session was good; null when that isn't known.</summary>
    public DateTimeOffset? LastVerifiedAt { get; init; }

    /// <summary>True when the session was restored without a fresh server read.</summary>
    public bool RestoredOffline { get; init; }

    /// <summary>The account's subscription plan; null until it has been read.</summary>
    public SessionPlan? Plan { get; init; }

    /// <summary>
    /// A local session passes every permission check regardless of the Permissions list; otherwise
    /// matching ignores case, so "Sales.Edit" and "sales.edit" are the same permission.
    /// </summary>
    public bool Can(string permission) => IsLocal || Permissions.Contains(permission, StringComparer.OrdinalIgnoreCase);
}

/// <summary>The signed-in account's billing standing, kept as the server sent it.</summary>
public sealed record SessionPlan
{
    public bool HasSubscription { get; init; } = true;
    public string? Name { get; init; }
    public string? Status { get; init; }
    public string? Reports { get; init; }
    public IReadOnlyDictionary<string, bool> Flags { get; init; }
        = new Dictionary<string, bool>(StringComparer.Ordinal);

    /// <summary>
    /// HasSubscription defaults to true, so a plan built from server data counts as a subscription
    /// unless it says otherwise; None is the one that reports no subscription and is therefore
    /// free.
    /// </summary>
    public static SessionPlan None { get; } = new() { HasSubscription = false };

    /// <summary>True when there is no subscription, the plan name reads "free", or the status is
    /// "expired".</summary>
    public bool IsFree => !HasSubscription
        || string.Equals(Name?.Trim(), "free", StringComparison.OrdinalIgnoreCase)
        || string.Equals(Status, "expired", StringComparison.OrdinalIgnoreCase);

    /// <summary>Whether a feature switch is on. False when the flag is off, wasn't sent, or the plan
    /// is free.</summary>
    public bool Allows(string flag) => !IsFree && Flags.TryGetValue(flag, out bool on) && on;
}

/// <summary>Where a sign-in attempt ended up.</summary>
public enum SignInResult
{
    Succeeded,
    MissingCredentials,
    InvalidCredentials,
    TwoFactorRequired,
    AccountLocked,
    AccountInactive,
    // Kept apart from a refusal, so a missing connection is never shown as a wrong password.
    NoConnection,
    Failed,
    Cancelled,
}

/// <summary>What came back after trying to sign in — the result, plus the server's message and code when there are any.</summary>
public sealed record SignInOutcome(SignInResult Result, string? Message = null, ApiCode? Code = null)
{
    /// <summary>
    /// Only Succeeded is success; Cancelled is reported separately from Failed.
    /// </summary>
    public bool Succeeded => Result == SignInResult.Succeeded;
}
