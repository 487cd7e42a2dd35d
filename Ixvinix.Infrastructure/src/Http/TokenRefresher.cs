using System.Net.Http.Json;
using System.Text.Json;
using Ixvinix.Application.Abstractions;
using Ixvinix.Contracts.Api;
using Ixvinix.Contracts.Auth;
using Ixvinix.Infrastructure.Auth;

namespace Ixvinix.Infrastructure.Http;

/// <summary>
/// Exchanges the stored token at <c>auth/refresh</c> for a fresh one, which replaces it; the old one
/// stops working, so this client is never retried. The plan the reply carries is passed on as the
/// periodic re-check's result.
/// </summary>
public sealed class TokenRefresher : ITokenRefresher
{
    private const string RefreshPath = "auth/refresh";

    private readonly HttpClient _http;
    private readonly ITokenStore _tokens;
    private readonly SessionPlanNotifier _plans;

    public TokenRefresher(HttpClient http, ITokenStore tokens, SessionPlanNotifier plans)
    {
        _http = http;
        _tokens = tokens;
        _plans = plans;
    }

    public async Task<bool> TryRefreshAsync(CancellationToken cancellationToken = default)
    {
        var token = await _tokens.ReadAsync(cancellationToken).ConfigureAwait(false);
        if (token is null)
        {
            return false;
        }

        try
        {
            using var response = await _http.PostAsJsonAsync(
                RefreshPath, new Dictionary<string, string> { ["token"] = token }, IxvinixApiClient.JsonOptions, cancellationToken).ConfigureAwait(false);
            var envelope = await response.Content
                .ReadFromJsonAsync<ApiEnvelope<RefreshResponse>>(IxvinixApiClient.JsonOptions, cancellationToken).ConfigureAwait(false);
            if (envelope is not { IsSuccess: true, Data: { } refreshed })
            {
                return false;
            }

            await _tokens.SaveAsync(refreshed.Token, cancellationToken).ConfigureAwait(false);
            if (refreshed.Subscription is not null)
            {
                _plans.Publish(SessionPlans.From(refreshed.Subscription));
            }

            return true;
        }
        catch (Exception ex) when (ex is HttpRequestException or JsonException
                                   || (ex is TaskCanceledException && !cancellationToken.IsCancellationRequested))
        {
            // Unreachable or unreadable: no fresh token, so the original request is not replayed.
            return false;
        }
    }
}
