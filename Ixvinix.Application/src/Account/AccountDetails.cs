namespace Ixvinix.Application.Account;

/// <summary>What the account page loads first: whose account it is and the plan it is on.</summary>
public sealed record AccountOverview(AccountProfile Profile, SubscriptionInfo? Subscription);

/// <summary>The signed-in person's own profile.</summary>
public sealed record AccountProfile
{
    public required string Name { get; init; }
    public string? Email { get; init; }
    public string? Phone { get; init; }
    public required string Role { get; init; }
    public string? AvatarUrl { get; init; }
    public bool TwoFactorEnabled { get; init; }
}

/// <summary>The company's plan as the account page shows it.</summary>
public sealed record SubscriptionInfo
{
    public string? PlanName { get; init; }
    public required string Status { get; init; }
    public decimal Price { get; init; }
    /// <summary>The billing cycle, such as "month"; null when the plan states none.</summary>
    public string? Interval { get; init; }
    public DateTimeOffset? TrialEndsAt { get; init; }
    public DateTimeOffset? CurrentPeriodEnd { get; init; }
    public bool OnGracePeriod { get; init; }
    public DateTimeOffset? GracePeriodEndsAt { get; init; }
    /// <summary>What the plan includes, each as a name and its display value.</summary>
    public IReadOnlyList<(string Name, string Value)> Features { get; init; } = [];
}

/// <summary>One person in the company's roster, as the server holds them.</summary>
public sealed record Member
{
    public required int Id { get; init; }
    public required string Name { get; init; }
    public string? Email { get; init; }
    /// <summary>The backend role code, such as "cashier" (see <see cref="MemberRoles"/>).</summary>
    public required string Role { get; init; }
    public bool IsActive { get; init; }
    public bool IsOwner { get; init; }
    /// <summary>Permission names such as <c>CREATE_SALES</c>.</summary>
    public IReadOnlyList<string> Permissions { get; init; } = [];
    public IReadOnlyList<string> ShopNames { get; init; } = [];
}

/// <summary>A permission a member may be given, in the group the tick boxes are shown under.</summary>
public sealed record PermissionOption(int Id, string Name, string Group);

/// <summary>
/// What turning two-factor sign-in on hands the authenticator app: the shared secret, and the
/// same secret as a QR code in SVG.
/// </summary>
public sealed record TwoFactorSetup(string Secret, string QrCodeSvg);

/// <summary>The company's letterhead details.</summary>
public sealed record CompanyDetails
{
    public required string Name { get; init; }
    public string? Email { get; init; }
    public string? PhoneNumber { get; init; }
    public string? Address { get; init; }
    public string? TaxNumber { get; init; }
    public string? ReceiptFooter { get; init; }
}

/// <summary>One of the company's shops.</summary>
public sealed record ShopDetails
{
    public required string Uuid { get; init; }
    public required string Name { get; init; }
    public string? Type { get; init; }
    public string? Location { get; init; }
    public string? PhoneNumber { get; init; }
    public string? Email { get; init; }
    public string? TaxNumber { get; init; }
    public string? ReceiptFooter { get; init; }
    public string? Currency { get; init; }
    /// <summary>Whether this is the company's default shop.</summary>
    public bool IsDefault { get; init; }
}

/// <summary>The business behind this computer: its company, when known, and its shops.</summary>
public sealed record BusinessDetails(CompanyDetails? Company, IReadOnlyList<ShopDetails> Shops);

/// <summary>
/// How a revoke ended, with how many sessions the server signed out and its message when it
/// refused.
/// </summary>
public sealed record DeviceSessionResult(DeviceSessionOutcome Outcome, int Revoked = 0, string? Error = null);
