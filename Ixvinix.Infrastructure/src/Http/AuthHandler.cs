using System.Net;
using System.Net.Http.Headers;
using System.Text.Json;
using Ixvinix.Application.Abstractions;
using Ixvinix.Contracts.Api;
using Ixvinix.Contracts.Auth;
using Ixvinix.Infrastructure.Auth;

namespace Ixvinix.Infrastructure.Http;

/// <summary>
/// Signs each API request with the stored bearer token. A 401 gets one refresh through
/// <see cref="ITokenRefresher"/> and one replay; when that still ends in 401 the session is marked
/// lost. A 402 lock hands the plan the server sent to <see cref="SessionPlanNotifier"/>.
/// </summary>
public sealed class AuthHandler : DelegatingHandler
{
    private readonly ITokenStore _tokens;
    private readonly ITokenRefresher _refresher;
    private readonly SessionHealth _health;
    private readonly SessionPlanNotifier _plans;

    public AuthHandler(ITokenStore tokens, ITokenRefresher refresher, SessionHealth health, SessionPlanNotifier plans)
    {
        _tokens = tokens;
        _refresher = refresher;
        _health = health;
        _plans = plans;
    }

    protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
    {
        // Signed-out calls (sign-in, registration, the status ping) travel without a header.
        var token = await _tokens.ReadAsync(cancellationToken).ConfigureAwait(false);
        if (token is not null)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
        }

        var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        if (response.StatusCode == HttpStatusCode.Unauthorized && token is not null)
        {
            // Another request may already have refreshed while this one was out; its token is
            // replayed without a second refresh.
            var current = await _tokens.ReadAsync(cancellationToken).ConfigureAwait(false);
            if (current is not null && (current != token || await _refresher.TryRefreshAsync(cancellationToken).ConfigureAwait(false)))
            {
                response.Dispose();
                request.Headers.Authorization = new AuthenticationHeaderValue(
                    "Bearer", await _tokens.ReadAsync(cancellationToken).ConfigureAwait(false));
                response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }

            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                _health.MarkLost();
            }
        }
        else if (response.StatusCode == HttpStatusCode.PaymentRequired)
        {
            await NotifyPlanAsync(response, cancellationToken).ConfigureAwait(false);
        }

        return response;
    }

    /// <summary>Reads <c>data.subscription</c> from the 402 envelope; the body stays readable for the caller.</summary>
    private async Task NotifyPlanAsync(HttpResponseMessage response, CancellationToken cancellationToken)
    {
        await response.Content.LoadIntoBufferAsync(cancellationToken).ConfigureAwait(false);
        try
        {
            var envelope = JsonSerializer.Deserialize<ApiEnvelope<JsonElement>>(
                await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false), IxvinixApiClient.JsonOptions);
            if (envelope?.Data is { ValueKind: JsonValueKind.Object } data
                && data.TryGetProperty("subscription", out var subscription) && subscription.ValueKind == JsonValueKind.Object)
            {
                _plans.Publish(SessionPlans.From(subscription.Deserialize<SubscriptionDto>(IxvinixApiClient.JsonOptions)));
            }
        }
        catch (JsonException)
        {
            // A 402 without a readable plan leaves the stored plan in force.
        }
    }
}
