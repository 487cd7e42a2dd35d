namespace Ixvinix.Application.Auth;

/// <summary>
/// Everything needed to register a brand-new business from scratch: the company
/// plus its first (main) shop. Field rules:
///
/// <list type="bullet">
/// <item><term>CompanyName</term><description>Required, unique business name.</description></item>
/// <item><term>BusinessType</term><description>Required — the business's industry/type (restaurant, retail store, wholesale, bar, etc.).</description></item>
/// <item><term>Currency</term><description>Company-wide ISO 4217 code (TZS, USD, KES, …); defaults to <c>TZS</c>.</description></item>
/// <item><term>CompanyAddress</term><description>Company's physical/office address; optional.</description></item>
/// <item><term>CompanyPhone</term><description>Company's office phone / contact number; optional.</description></item>
/// <item><term>CompanyEmail</term><description>Company's office email address; optional.</description></item>
/// <item><term>ShopName</term><description>Required — the first/main shop's own name.</description></item>
/// <item><term>ShopType</term><description>Optional — each shop's own "main business type"
/// (the one business type it sells); falls back to the company's
/// <c>BusinessType</c> when empty.</description></item>
/// <item><term>Location</term><description>Required — shop's geo location (address / lat-lng).</description></item>
/// <item><term>Phone</term><description>Optional — shop's contact number.</description></item>
/// </list>
/// </summary>
public sealed record NewBusiness
{
    /// <summary>
    /// The compiler enforces `required` at construction, but empty or blank strings still get
    /// through. Uniqueness is not checked in this record.
    /// </summary>
    public required string CompanyName { get; init; }
    public required string BusinessType { get; init; }
    /// <summary>
    /// "TZS" applies only when the initializer omits Currency. An explicit null or empty value is
    /// kept as given.
    /// </summary>
    public string Currency { get; init; } = "TZS";
    public string? CompanyAddress { get; init; }
    public string? CompanyPhone { get; init; }
    public string? CompanyEmail { get; init; }
    public required string ShopName { get; init; }
    /// <summary>
    /// Left null here. Falling back to BusinessType is for whoever consumes this record.
    /// </summary>
    public string? ShopType { get; init; }
    /// <summary>
    /// Nullable with no `required`, so construction never guarantees a location.
    /// </summary>
    public string? Location { get; init; }
    public string? Phone { get; init; }
}
