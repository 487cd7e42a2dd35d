/*
 * Names the business status codes that ApiEnvelope casts its integer StatusCode into; values run
 * consecutively from 4101 to 4138, and any other number survives the cast as an unnamed enum
 * value.
 */
namespace Ixvinix.Contracts.Generated;

/// <summary>
/// Business status codes carried in the response envelope's <c>StatusCode</c>, which is
/// what clients must check — not the HTTP status.
/// </summary>
public enum ApiCode
{
    /// <summary>
    /// IsSuccess compares StatusCode against this value alone, so every other code counts as a
    /// failure.
    /// </summary>
    Success = 4101,
    /// <summary>
    /// Code given by the IxvinixApiException constructors that take no ApiCode argument.
    /// </summary>
    ServerError = 4102,
    AccountInactive = 4103,
    AccountLocked = 4104,
    EmailNotVerified = 4105,
    /// <summary>
    /// IxvinixAuthenticationException.Covers matches this code, TokenExpired, TokenMissing and
    /// Unauthorized.
    /// </summary>
    TokenInvalid = 4106,
    TokenExpired = 4107,
    TokenMissing = 4108,
    LogoutFailed = 4109,
    SamePassword = 4110,
    OtpInvalid = 4111,
    OtpExpired = 4112,
    OtpAlreadyVerified = 4113,
    OtpMaxAttempts = 4114,
    /// <summary>
    /// Code that IxvinixValidationException passes to its base in every constructor that takes a
    /// code.
    /// </summary>
    ValidationError = 4115,
    NotFound = 4116,
    Unauthorized = 4117,
    Forbidden = 4118,
    Conflict = 4119,
    RateLimited = 4120,
    InvalidCredentials = 4121,
    SubscriptionInactive = 4122,
    SubscriptionNotFound = 4123,
    SubscriptionRequired = 4124,
    SubscriptionExpired = 4125,
    SubscriptionLimitReached = 4126,
    AppVersionNotFound = 4127,
    AppVersionRequired = 4128,
    AppVersionExpired = 4129,
    AppVersionLimitReached = 4130,
    InvalidPlatform = 4131,
    TwoFactorRequired = 4132,
    TwoFactorInvalid = 4133,
    AuthInvalid = 4134,
    AuthInactive = 4135,
    AuthSessionRevoked = 4136,
    AuthSessionCurrentForbidden = 4137,
    AuthSessionNotFound = 4138,
}
