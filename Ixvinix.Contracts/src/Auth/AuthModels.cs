/*
 * Holds the JSON shapes for login, token refresh and current-user calls, read and written with
 * System.Text.Json. LoginRequest carries credentials plus optional second-factor and device
 * fields. LoginResponse, RefreshResponse and MeResponse all embed UserDto and SubscriptionDto.
 * Top-level keys are snake_case while UserDto keys are camelCase, so every key is fixed by an
 * attribute and not by a naming policy.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Ixvinix.Contracts.Auth;

public sealed record LoginRequest
{
    /// <summary>
    /// Members marked required make deserialization throw when their key is absent; the nullable
    /// optional ones simply stay null.
    /// </summary>
    [JsonPropertyName("email")]            public required string Email { get; init; }
    [JsonPropertyName("password")]         public required string Password { get; init; }
    [JsonPropertyName("two_factor_code")]  public string? TwoFactorCode { get; init; }
    [JsonPropertyName("recovery_code")]    public string? RecoveryCode { get; init; }
    [JsonPropertyName("device_uuid")]      public string? DeviceUuid { get; init; }
}

public sealed record LoginResponse
{
    [JsonPropertyName("user")]                public required UserDto User { get; init; }
    [JsonPropertyName("token")]               public required string Token { get; init; }
    /// <summary>
    /// Both lists default to empty arrays, so a missing key yields an empty list instead of null.
    /// </summary>
    [JsonPropertyName("shops")]               public IReadOnlyList<ShopSummaryDto> Shops { get; init; } = Array.Empty<ShopSummaryDto>();
    [JsonPropertyName("allowed_shop_uuids")]  public IReadOnlyList<string> AllowedShopUuids { get; init; } = Array.Empty<string>();
    [JsonPropertyName("subscription")]        public SubscriptionDto? Subscription { get; init; }
}

public sealed record RefreshResponse
{
    [JsonPropertyName("token")]        public required string Token { get; init; }
    /// <summary>
    /// User is optional here, unlike in LoginResponse and MeResponse, so only Token must be
    /// present.
    /// </summary>
    [JsonPropertyName("user")]         public UserDto? User { get; init; }
    [JsonPropertyName("subscription")] public SubscriptionDto? Subscription { get; init; }
}

public sealed record MeResponse
{
    [JsonPropertyName("user")]         public required UserDto User { get; init; }
    [JsonPropertyName("subscription")] public SubscriptionDto? Subscription { get; init; }
}

public sealed record SubscriptionDto
{
    [JsonPropertyName("status")]  public string? Status { get; init; }
    [JsonPropertyName("plan")]    public SubscriptionPlanDto? Plan { get; init; }
}

public sealed record SubscriptionPlanDto
{
    [JsonPropertyName("name")]     public string? Name { get; init; }
    /// <summary>
    /// Features is kept as an unparsed JsonElement, so any JSON shape is accepted; it is null when
    /// the key is missing.
    /// </summary>
    [JsonPropertyName("features")] public JsonElement? Features { get; init; }
}

public sealed record UserDto
{
    /// <summary>
    /// Id and the bool flags are not required, so a missing key leaves them at 0 or false.
    /// </summary>
    [JsonPropertyName("id")]                 public int Id { get; init; }
    [JsonPropertyName("name")]               public string? Name { get; init; }
    [JsonPropertyName("email")]              public string? Email { get; init; }
    [JsonPropertyName("role")]               public string? Role { get; init; }
    [JsonPropertyName("permissions")]        public IReadOnlyList<string> Permissions { get; init; } = Array.Empty<string>();
    [JsonPropertyName("isActive")]           public bool IsActive { get; init; }
    [JsonPropertyName("twoFactorEnabled")]   public bool TwoFactorEnabled { get; init; }
    [JsonPropertyName("mustChangePassword")] public bool MustChangePassword { get; init; }
}
