using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Ixvinix.Application.Auth;

namespace Ixvinix.Infrastructure.Auth;

/// <summary>
/// Google sign-in the way a desktop program does it: the system browser opens Google's
/// authorization page with a PKCE challenge, Google sends the browser back to a one-shot listener
/// on 127.0.0.1, and the code it carries is exchanged for the id token the API checks.
/// </summary>
/// <remarks>
/// The OAuth client is configured under <c>Google:ClientId</c> (and <c>Google:ClientSecret</c> where
/// the desktop client was issued one); without a client id the option is hidden.
/// <c>Google:AuthorizationEndpoint</c> and <c>Google:TokenEndpoint</c> point it elsewhere than Google's own.
/// </remarks>
public sealed class GoogleDesktopSignIn : IGoogleSignIn
{
    private const string GoogleAuthorizationEndpoint = "https://accounts.google.com/o/oauth2/v2/auth";
    private const string GoogleTokenEndpoint = "https://oauth2.googleapis.com/token";
    private static readonly TimeSpan Patience = TimeSpan.FromMinutes(5);

    private readonly IConfiguration _configuration;
    private readonly IHttpClientFactory _httpClients;

    public GoogleDesktopSignIn(IConfiguration configuration, IHttpClientFactory httpClients)
    {
        _configuration = configuration;
        _httpClients = httpClients;
    }

    private string AuthorizationEndpoint => _configuration["Google:AuthorizationEndpoint"] ?? GoogleAuthorizationEndpoint;

    private string TokenEndpoint => _configuration["Google:TokenEndpoint"] ?? GoogleTokenEndpoint;

    /// <summary>
    /// A blank or whitespace-only client id counts as none, which hides the option; a real one is
    /// trimmed.
    /// </summary>
    private string? ClientId => _configuration["Google:ClientId"] is { } id && !string.IsNullOrWhiteSpace(id) ? id.Trim() : null;

    /// <inheritdoc />
    public bool IsConfigured => ClientId is not null;

    /// <inheritdoc />
    public async Task<GoogleToken> SignInAsync(CancellationToken cancellationToken = default)
    {
        if (ClientId is not { } clientId)
        {
            return new GoogleToken(null, "Google sign-in is not set up on this computer.");
        }

        // 32 random bytes give a 43-character verifier. Its SHA-256 hash, also 32 bytes, gives a
        // 43-character challenge. Only the challenge goes to the browser; the verifier is sent
        // later with the code.
        var verifier = Base64Url(RandomNumberGenerator.GetBytes(32));
        var challenge = Base64Url(SHA256.HashData(Encoding.ASCII.GetBytes(verifier)));
        // 16 random bytes give a 22-character state that ties the browser's answer to this
        // sign-in.
        var state = Base64Url(RandomNumberGenerator.GetBytes(16));
        // HttpListener prefixes must end in '/'. The same string is sent again at the exchange,
        // where it has to match the authorization request's.
        var redirect = $"http://127.0.0.1:{FreePort()}/";

        using var listener = new HttpListener();
        listener.Prefixes.Add(redirect);
        // The listener starts before the browser opens, so the redirect cannot arrive with nobody
        // listening.
        listener.Start();

        var query = string.Join('&', new Dictionary<string, string>
        {
            ["client_id"] = clientId,
            ["redirect_uri"] = redirect,
            ["response_type"] = "code",
            ["scope"] = "openid email profile",
            ["code_challenge"] = challenge,
            ["code_challenge_method"] = "S256",
            ["state"] = state,
        }.Select(pair => $"{pair.Key}={Uri.EscapeDataString(pair.Value)}"));
        try
        {
            Process.Start(new ProcessStartInfo($"{AuthorizationEndpoint}?{query}") { UseShellExecute = true });
        }
        catch (Exception failure) when (failure is System.ComponentModel.Win32Exception or InvalidOperationException)
        {
            return new GoogleToken(null, "The browser could not be opened for Google sign-in.");
        }

        using var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        // The user has five minutes in the browser. The linked source also ends the wait when the
        // caller cancels.
        timeout.CancelAfter(Patience);
        HttpListenerContext context;
        // Stopping the listener is the only way to end a pending GetContextAsync.
        using (timeout.Token.Register(listener.Stop))
        {
            try
            {
                context = await listener.GetContextAsync().ConfigureAwait(false);
            }
            catch (Exception) when (timeout.IsCancellationRequested)
            {
                // The caller's token tells a cancel apart from the timeout.
                return new GoogleToken(null, cancellationToken.IsCancellationRequested
                    ? "Google sign-in was cancelled."
                    : "Google sign-in took too long. Try again.");
            }
        }

        var answer = context.Request.QueryString;
        var code = answer["code"];
        // The state is checked first, so an answer meant for another sign-in is rejected even when
        // it carries an error or a code.
        var problem = answer["state"] != state ? "Google's answer did not match this sign-in."
            : answer["error"] is { } error ? (error == "access_denied" ? "Google sign-in was cancelled." : $"Google refused the sign-in ({error}).")
            : string.IsNullOrEmpty(code) ? "Google did not send a sign-in code."
            : null;
        // The tab is answered in every case before returning, so the browser shows the outcome
        // instead of waiting on the listener.
        await Reply(context.Response, problem is null
            ? "Google's answer reached Ixvinix. You can close this tab and go back to Ixvinix."
            : problem).ConfigureAwait(false);
        if (problem is not null)
        {
            return new GoogleToken(null, problem);
        }

        return await ExchangeAsync(clientId, code!, verifier, redirect, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>Trades the one-time code, with the PKCE verifier, for the id token.</summary>
    private async Task<GoogleToken> ExchangeAsync(
        string clientId, string code, string verifier, string redirect, CancellationToken cancellationToken)
    {
        var form = new Dictionary<string, string>
        {
            ["code"] = code,
            ["client_id"] = clientId,
            ["code_verifier"] = verifier,
            ["redirect_uri"] = redirect,
            ["grant_type"] = "authorization_code",
        };
        // The secret is added only where one is configured and non-empty.
        if (_configuration["Google:ClientSecret"] is { Length: > 0 } secret)
        {
            form["client_secret"] = secret;
        }

        try
        {
            using var client = _httpClients.CreateClient();
            using var response = await client.PostAsync(TokenEndpoint, new FormUrlEncodedContent(form), cancellationToken)
                .ConfigureAwait(false);
            using var body = JsonDocument.Parse(await response.Content.ReadAsStringAsync(cancellationToken).ConfigureAwait(false));
            if (response.IsSuccessStatusCode
                && body.RootElement.TryGetProperty("id_token", out var token) && token.GetString() is { Length: > 0 } idToken)
            {
                return new GoogleToken(idToken, null);
            }

            // A body that is not JSON raises JsonException and is reported below as unreachable.
            return new GoogleToken(null, body.RootElement.TryGetProperty("error_description", out var description)
                ? $"Google refused the sign-in: {description.GetString()}"
                : "Google did not return an identity.");
        }
        catch (Exception failure) when (failure is HttpRequestException or JsonException or TaskCanceledException)
        {
            return new GoogleToken(null, "Google could not be reached. Check the connection and try again.");
        }
    }

    private static async Task Reply(HttpListenerResponse response, string message)
    {
        // The message is HTML-encoded because error text can come from the query string.
        var page = Encoding.UTF8.GetBytes(
            $"<!doctype html><meta charset=\"utf-8\"><title>Ixvinix</title><p>{WebUtility.HtmlEncode(message)}</p>");
        response.ContentType = "text/html; charset=utf-8";
        response.ContentLength64 = page.Length;
        await response.OutputStream.WriteAsync(page).ConfigureAwait(false);
        response.Close();
    }

    /// <summary>A loopback port nobody holds right now, for the redirect.</summary>
    private static int FreePort()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        var port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    /// <summary>
    /// URL-safe alphabet with the padding dropped, as both the PKCE values and the query need.
    /// </summary>
    private static string Base64Url(byte[] bytes) =>
        Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
}
