using System.Text.Json;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Auth;
using Ixvinix.Contracts.Api;
using Ixvinix.Contracts.Auth;
using Ixvinix.Contracts.Generated;

namespace Ixvinix.Infrastructure.Auth;

/// <summary>
/// Who is signed in to this device: a server-side session, re-verified against <c>auth/me</c>.
/// No credential is kept on this device beyond the bearer token, and signing out discards that
/// token together with the cached session.
/// </summary>
public sealed class SessionService : ISessionService
{
    private const string SessionKey = "session.current";
    private const string LoginPath = "auth/login";
    private const string GooglePath = "auth/google";
    private const string MePath = "auth/me";
    private const string LogoutPath = "auth/logout";

    private readonly IIxvinixApiClient _apiClient;
    private readonly ITokenStore _tokenStore;
    private readonly IDeviceSettings _deviceSettings;
    private readonly SessionHealth? _health;
    private readonly IDeviceIdProvider? _deviceId;

    public SessionService(
        IIxvinixApiClient apiClient,
        ITokenStore tokenStore,
        IDeviceSettings deviceSettings,
        SessionPlanNotifier? plans = null,
        SessionHealth? health = null,
        IDeviceIdProvider? deviceId = null)
    {
        _deviceId = deviceId;
        _apiClient = apiClient;
        _tokenStore = tokenStore;
        _deviceSettings = deviceSettings;
        _health = health;

        // The periodic re-check learns a freshly refreshed plan here; a failed check raises
        // nothing, so the stored plan still governs.
        plans?.Refreshed += OnPlanRefreshed;
    }

    /// <summary>
    /// This is async void because it handles an event, so any exception it let escape could not be
    /// observed by the raiser; every await is therefore wrapped.
    /// </summary>
    private async void OnPlanRefreshed(object? sender, SessionPlan plan)
    {
        // A plan arriving after sign-out is dropped, so it can neither revive a session nor write
        // a cache entry.
        if (!Current.IsSignedIn)
        {
            return;
        }

        Current = Current with { Plan = plan };
        try
        {
            // A failed cache write leaves the in-memory plan current and the stored plan stale
            // until the next successful write.
            await CacheAsync(Current, CancellationToken.None).ConfigureAwait(false);
        }
        catch (Exception)
        {
        }
    }

    public SessionState Current { get; private set; } = SessionState.SignedOut;

    public async Task<SignInOutcome> SignInAsync(
        string email,
        string password,
        string? twoFactorCode = null,
        CancellationToken cancellationToken = default)
    {
        ApiEnvelope<LoginResponse> envelope;
        try
        {
            envelope = await _apiClient
                .PostEnvelopeAsync<LoginResponse>(
                    LoginPath,
                    new LoginRequest { Email = email, Password = password, TwoFactorCode = twoFactorCode, DeviceUuid = _deviceId?.DeviceId },
                    cancellationToken)
                .ConfigureAwait(false);
        }
        catch (IxvinixApiException rejected)
        {
            // A server rejection carries the server's own message when it has one, otherwise the
            // exception message, and always the server's code.
            return new SignInOutcome(SignInResult.Failed, rejected.ServerMessage ?? rejected.Message, rejected.Code);
        }
        // The server was unreachable or slow — "no network": say so; keep the device signed out
        // unless it already holds a previously verified session.
        catch (Exception) when (!cancellationToken.IsCancellationRequested)
        {
            return new SignInOutcome(
                SignInResult.NoConnection,
                "Could not reach the Ixvinix server. Check the connection and try again.",
                null);
        }

        // Reaching this point means a response came back, though it may still be a refusal;
        // AdoptAsync sorts success from rejection.
        return await AdoptAsync(envelope, cancellationToken).ConfigureAwait(false);
    }

    public async Task<SignInOutcome> SignInWithGoogleAsync(
        string idToken,
        LocalCompanyShop? business = null,
        CancellationToken cancellationToken = default)
    {
        ApiEnvelope<LoginResponse> envelope;
        try
        {
            envelope = await _apiClient
                .PostEnvelopeAsync<LoginResponse>(GooglePath, GoogleBody(idToken, business, _deviceId?.DeviceId), cancellationToken)
                .ConfigureAwait(false);
        }
        catch (IxvinixApiException rejected)
        {
            // 403 AUTH_GOOGLE_NOT_LINKED — relayed verbatim; the caller shows the
            // sign-in page's own message.
            return new SignInOutcome(SignInResult.Failed, rejected.ServerMessage ?? rejected.Message, rejected.Code);
        }
        catch (Exception) when (!cancellationToken.IsCancellationRequested)
        {
            // The exchange needs the server; with no cached Google session it is unreachable.
            // A previously verified session is untouched.
            return new SignInOutcome(
                SignInResult.NoConnection,
                "Could not reach the Ixvinix server. Check the connection and try again.",
                null);
        }

        return await AdoptAsync(envelope, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// The Google exchange body — company and shop only on a create-business
    /// submission. Visibility for tests.
    /// </summary>
    public static Dictionary<string, object?> GoogleBody(
        string idToken,
        LocalCompanyShop? business,
        string? deviceUuid = null)
    {
        // Keys are written in snake_case by hand because this dictionary is serialized as it
        // stands, not as a typed request.
        var body = new Dictionary<string, object?> { ["id_token"] = idToken };

        // Additive: this build's device carries its identity explicitly. Absent above, so
        // no build that never sends it changes its behaviour.
        if (deviceUuid is not null)
        {
            body["device_uuid"] = deviceUuid;
        }

        // Company and shop are added together or not at all.
        if (business is not null)
        {
            body["company"] = ApiRegistration.Company(business);
            body["shop"] = ApiRegistration.Shop(business);
        }

        return body;
    }

    /// <summary>
    /// Adopts a successful login envelope (token + user + shops + signed subscription): the
    /// allowed-list join, the session plan, the cache, and the health clock. Shared by the
    /// password and Google paths — the identity layer behind them is one.
    /// </summary>
    private async Task<SignInOutcome> AdoptAsync(
        ApiEnvelope<LoginResponse> envelope,
        CancellationToken cancellationToken)
    {
        // A success flag without data is treated as a refusal, so no token is ever stored from an
        // empty payload.
        if (!envelope.IsSuccess || envelope.Data is null)
        {
            return Rejection(envelope);
        }

        // The token is saved before the session is built and cached, so a failure while caching
        // still leaves a stored bearer that the next restore will re-verify.
        await _tokenStore.SaveAsync(envelope.Data.Token, cancellationToken).ConfigureAwait(false);
        _health?.MarkRestored();

        // An empty allowed-list marks every shop writable; a non-empty one marks only the listed
        // uuids, compared ordinally, so case must match exactly.
        var writable = envelope.Data.AllowedShopUuids.ToHashSet(StringComparer.Ordinal);
        var state = new SessionState
        {
            IsSignedIn = true,
            UserId = envelope.Data.User.Id,
            UserName = envelope.Data.User.Name,
            Email = envelope.Data.User.Email,
            Role = envelope.Data.User.Role,
            Permissions = envelope.Data.User.Permissions,
            MustChangePassword = envelope.Data.User.MustChangePassword,
            Shops =
            [
                .. envelope.Data.Shops
                    .Select(shop => new SessionShop(shop.Uuid, shop.Name ?? shop.Uuid, writable.Count == 0 || writable.Contains(shop.Uuid))),
            ],
            // The signed envelope the server produced, read with this device's own portal
            // appearance — not a remembered state, so "Always" shares it while
            // "Device" does not.
            Plan = SessionPlans.From(envelope.Data.Subscription),
            LastVerifiedAt = DateTimeOffset.UtcNow,
        };

        // Current is set before the cache write, so if that write throws, the session in memory is
        // already signed in.
        Current = state;
        await CacheAsync(state, cancellationToken).ConfigureAwait(false);
        return new SignInOutcome(SignInResult.Succeeded);
    }

    public async Task<SessionState> RestoreAsync(CancellationToken cancellationToken = default)
    {
        // No token means no session, whatever the cache holds: a cached session without its bearer
        // is never shown.
        var token = await _tokenStore.ReadAsync(cancellationToken).ConfigureAwait(false);
        if (token is null)
        {
            Current = SessionState.SignedOut;
            return Current;
        }

        // Shown immediately, even when the server turns out unreachable — the device restarts
        // into the same session it had. The health clock is not marked: restoration with an
        // unverified cache asserts nothing about the server.
        var cached = await ReadCacheAsync(cancellationToken).ConfigureAwait(false);
        if (cached is not null)
        {
            // RestoredOffline marks the view as unverified; a successful re-check clears it, while
            // a failed one leaves it set.
            Current = cached with { RestoredOffline = true };
        }

        // Re-verify when the server is reachable; an authentication rejection revokes the
        // session, any other failure (unreachable, timeout) keeps the cached view.
        try
        {
            var envelope = await _apiClient.PostEnvelopeAsync<MeResponse>(MePath, cancellationToken: cancellationToken).ConfigureAwait(false);
            if (envelope.IsSuccess && envelope.Data is not null)
            {
                // With a token but no readable cache, the verified server view is laid over the
                // signed-out state, so the shop list stays empty until the next sign-in.
                Current = (cached ?? SessionState.SignedOut) with
                {
                    IsSignedIn = true,
                    UserId = envelope.Data.User.Id,
                    UserName = envelope.Data.User.Name,
                    Email = envelope.Data.User.Email,
                    Role = envelope.Data.User.Role,
                    Permissions = envelope.Data.User.Permissions,
                    MustChangePassword = envelope.Data.User.MustChangePassword,
                    // Re-read with this device's own appearance, whose signature the server
                    // recomputed against THIS device and served as current — a stored
                    // plan would stay stale, and could wear a foreign device's appearance. The
                    // re-check is what ends grace.
                    Plan = SessionPlans.From(envelope.Data.Subscription),
                    LastVerifiedAt = DateTimeOffset.UtcNow,
                    RestoredOffline = false,
                };
                await CacheAsync(Current, cancellationToken).ConfigureAwait(false);
            }
            else if (IxvinixAuthenticationException.Covers(envelope.Code))
            {
                // 401 reached the application (where the middleware did not handle it): the
                // bearer is revoked or gone. That revocation is the one signal that genuinely
                // lapses the grace clock — unlike a signature mismatch, which sits on a
                // 200 the transport never sees.
                _health?.MarkLost();
            }
        }
        catch (Exception) when (!cancellationToken.IsCancellationRequested)
        {
            // Unreachable, timeout, 5xx — the device stays as already shown: signed in, and the
            // unverified cache changes nothing. Task cancellation is excluded: a fired
            // shutdown token is not an unreachable server, and it must surface.
        }

        // After a 401 this still returns the cached signed-in view; the lost mark on the health
        // clock is the only change.
        return Current;
    }

    public async Task SignOutAsync(CancellationToken cancellationToken = default)
    {
        try
        {
            // The logout response body is ignored; only whether the call throws matters.
            await _apiClient.PostEnvelopeAsync<JsonElement>(LogoutPath, cancellationToken: cancellationToken).ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException or IxvinixApiException)
        {
            // Offline at sign-out still signs this device out: the bearer is discarded locally.
        }

        // The token is cleared before the cache, so an interruption between them leaves a cache
        // with no bearer, which restore already treats as signed out.
        await _tokenStore.ClearAsync(cancellationToken).ConfigureAwait(false);
        await _deviceSettings.RemoveAsync(SessionKey, cancellationToken).ConfigureAwait(false);
        // The in-memory state is reset last, only after both local stores are cleared.
        Current = SessionState.SignedOut;
    }

    /// <summary>Translates a rejected login envelope into the three-way outcome.</summary>
    private static SignInOutcome Rejection<T>(ApiEnvelope<T> envelope) => envelope.Code switch
    {
        ApiCode.AuthInvalid => new SignInOutcome(SignInResult.InvalidCredentials, "That email and password do not match.", envelope.Code),
        ApiCode.TwoFactorRequired => new SignInOutcome(SignInResult.TwoFactorRequired, envelope.Message, envelope.Code),
        ApiCode.AuthInactive or ApiCode.AccountInactive => new SignInOutcome(SignInResult.AccountInactive, envelope.Message, envelope.Code),
        _ => new SignInOutcome(SignInResult.Failed, envelope.Message ?? "Sign-in was refused.", envelope.Code),
    };

    private Task CacheAsync(SessionState state, CancellationToken cancellationToken) =>
        _deviceSettings.SetAsync(SessionKey, JsonSerializer.Serialize(state, JsonOptions), cancellationToken);

    private async Task<SessionState?> ReadCacheAsync(CancellationToken cancellationToken)
    {
        var cached = await _deviceSettings.GetAsync(SessionKey, cancellationToken).ConfigureAwait(false);
        if (string.IsNullOrWhiteSpace(cached))
        {
            return null;
        }

        try
        {
            // Corrupt or incompatible cached JSON is treated as no cache, so restore falls back to
            // server verification instead of throwing.
            return JsonSerializer.Deserialize<SessionState>(cached, JsonOptions);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    /// <summary>
    /// The session is stored with the API client's serializer options, so a cached session reads
    /// back with the same naming rules it was written with.
    /// </summary>
    private static JsonSerializerOptions JsonOptions => Ixvinix.Infrastructure.Http.IxvinixApiClient.JsonOptions;
}
