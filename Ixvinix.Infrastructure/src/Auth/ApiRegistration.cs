using System.Globalization;
using System.Text.Json;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Auth;
using Ixvinix.Contracts.Api;

namespace Ixvinix.Infrastructure.Auth;

/// <summary>
/// Registration through the server API: <c>auth/register</c> creates the account with this
/// computer's company and shop under their own uuids, <c>auth/verify-email</c> confirms the
/// six-digit code, and <c>auth/resend-code</c> sends a new one. Signing in follows separately.
/// </summary>
public sealed class ApiRegistration : IRegistration
{
    private const string Offline = "No connection. Creating an account needs the internet.";

    private readonly IIxvinixApiClient _api;

    public ApiRegistration(IIxvinixApiClient api) => _api = api;

    public Task<RegistrationResult> RegisterAsync(
        string name, string email, string phone, string password, LocalCompanyShop business,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(business);
        return CallAsync("auth/register", new Dictionary<string, object?>
        {
            ["name"] = name.Trim(),
            ["email"] = email.Trim(),
            ["phone"] = string.IsNullOrWhiteSpace(phone) ? null : phone.Trim(),
            ["password"] = password,
            ["company"] = Company(business),
            ["shop"] = Shop(business),
        }, cancellationToken);
    }

    public Task<RegistrationResult> VerifyEmailAsync(string email, string code, CancellationToken cancellationToken = default) =>
        CallAsync("auth/verify-email", new Dictionary<string, object?> { ["email"] = email.Trim(), ["code"] = code.Trim() }, cancellationToken);

    public Task<RegistrationResult> ResendCodeAsync(string email, CancellationToken cancellationToken = default) =>
        CallAsync("auth/resend-code", new Dictionary<string, object?> { ["email"] = email.Trim() }, cancellationToken);

    /// <summary>The company as registration and the Google upgrade send it, under its local uuid.</summary>
    public static Dictionary<string, object?> Company(LocalCompanyShop business) => new()
    {
        ["uuid"] = business.CompanyUuid,
        ["name"] = business.CompanyName,
        ["business_type"] = business.BusinessType,
        ["currency"] = business.Currency,
        ["created_at"] = Stamp(business.CompanyCreatedAt),
    };

    /// <summary>The home shop as registration and the Google upgrade send it, under its local uuid.</summary>
    public static Dictionary<string, object?> Shop(LocalCompanyShop business) => new()
    {
        ["uuid"] = business.ShopUuid,
        ["name"] = business.ShopName,
        ["location"] = business.Location,
        ["phone"] = business.Phone,
        ["type"] = business.ShopType ?? business.BusinessType,
        ["currency"] = business.Currency,
        ["created_at"] = Stamp(business.ShopCreatedAt),
    };

    private static string Stamp(DateTimeOffset at) =>
        at.UtcDateTime.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

    /// <summary>A refusal reads as its first field message, else the server's own message.</summary>
    private async Task<RegistrationResult> CallAsync(string path, Dictionary<string, object?> body, CancellationToken cancellationToken)
    {
        try
        {
            var envelope = await _api.PostEnvelopeAsync<JsonElement>(path, body, cancellationToken).ConfigureAwait(false);
            if (envelope.IsSuccess)
            {
                return new RegistrationResult(true);
            }

            var field = envelope.TryGetFieldErrors(out var errors) ? errors.Values.SelectMany(messages => messages).FirstOrDefault() : null;
            return RegistrationResult.Failed(field ?? (string.IsNullOrEmpty(envelope.Message) ? "The server refused this." : envelope.Message));
        }
        catch (Exception ex) when (ex is HttpRequestException || (ex is TaskCanceledException && !cancellationToken.IsCancellationRequested))
        {
            return RegistrationResult.Failed(Offline);
        }
        catch (IxvinixApiException ex)
        {
            return RegistrationResult.Failed(ex.Message);
        }
    }
}
