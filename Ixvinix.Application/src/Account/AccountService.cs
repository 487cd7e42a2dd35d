namespace Ixvinix.Application.Account;

public sealed record NewMember(
    string Name, string Email, string Phone, string Role,
    IReadOnlyList<string> ShopUuids);

/// <summary>A member as created, together with its temporary password.</summary>
public sealed record AddedMember(Member Member, string TemporaryPassword);

/// <summary>Role vocabulary used in the Users form — the backend role codes.</summary>
public static class MemberRoles
{
    public static IReadOnlyList<string> Assignable { get; } = ["admin", "manager", "cashier", "inventory_clerk", "accountant", "viewer"];

    /// <summary>
    /// Blank or whitespace roles show as a dash; otherwise the first letter is capitalised and
    /// underscores become spaces, e.g. "inventory_clerk" becomes "Inventory clerk".
    /// </summary>
    public static string Label(string role) =>
        string.IsNullOrWhiteSpace(role) ? "—" : char.ToUpperInvariant(role[0]) + role[1..].Replace('_', ' ');
}

/// <summary>A shop's editable details, for the Edit Shop form.</summary>
public sealed record ShopEdit
{
    public string? Uuid { get; init; }
    public required string Name { get; init; }
    public string? Type { get; init; }
    public string? Location { get; init; }
    public string? PhoneNumber { get; init; }
    public string? Email { get; init; }
    public string? TaxNumber { get; init; }
    public string? ReceiptFooter { get; init; }
    public required string Currency { get; init; }
}

/// <summary>Result of a shop edit — the uuid after an attempted create.</summary>
public sealed record ShopEditResult(bool Succeeded, string? Uuid = null, string? Error = null)
{
    /// <summary>
    /// Leaves Uuid null, since no shop exists after a failed edit.
    /// </summary>
    public static ShopEditResult Failed(string error) => new(false, Error: error);
}

/// <summary>A subscription product — the public catalogue read model.</summary>
public sealed record PlanOffer
{
    public required string Uuid { get; init; }
    public required string Name { get; init; }
    public decimal Price { get; init; }
    /// <summary>Effective per-cycle price after any active discount; null when the product has no offer.</summary>
    public decimal? DiscountedPrice { get; init; }
    /// <summary>Promotion badge text (e.g. "20% off"); null when the product has no offer.</summary>
    public string? OfferLabel { get; init; }
    public string Currency { get; init; } = "TZS";
    public string Interval { get; init; } = "month";
    public int TrialDays { get; init; }
    /// <summary>
    /// Limits are display text, so the dash default stands for no stated limit.
    /// </summary>
    public string MaxShops { get; init; } = "—";
    public string MaxUsers { get; init; } = "—";
    public string MaxProducts { get; init; } = "—";

    /// <summary>
    /// Uses the list price, not Payable, so a plan discounted to zero still counts as not free.
    /// </summary>
    public bool IsFree => Price <= 0;
    /// <summary>
    /// Falls back to Price when DiscountedPrice is null, zero or negative, so a zero discount never
    /// makes a paid plan payable at 0. Example: Price 20000, DiscountedPrice 16000 gives 16000;
    /// DiscountedPrice 0 gives 20000.
    /// </summary>
    public decimal Payable => DiscountedPrice is > 0 ? DiscountedPrice.Value : Price;
}
