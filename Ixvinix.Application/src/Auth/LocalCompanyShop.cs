namespace Ixvinix.Application.Auth;

/// <summary>
/// A company + its home shop already known locally. Carried offline inside an
/// <see cref="Ixvinix.Contracts.Auth.UnlockedSession"/> so a returning owner can be
/// signed in — and their business-setup gate evaluated — without contacting the
/// Server. Hydrated from the local <c>Business</c> and a local main/shop
/// <c>Branch</c>; never sent over the wire.
/// </summary>
public sealed record LocalCompanyShop(
    string CompanyUuid,
    string CompanyName,
    string? BusinessType,
    string Currency,
    DateTimeOffset CompanyCreatedAt,
    string ShopUuid,
    string ShopName,
    string? Location,
    string? Phone,
    DateTimeOffset ShopCreatedAt,
    string? ShopType = null);
