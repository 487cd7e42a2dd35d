// The stand-in for Google's sign-in service (not Google, and nothing of Google's): the two calls a
// desktop program makes, served under /google/ beside the Ixvinix API's stand-in. authorize gives a
// loopback redirect with a PKCE challenge a one-time code for the Google account a test names
// (StandInState.ChooseGoogleAccount) or, run by hand, the one the Google:Email setting names (with
// Google:Name); token trades that code, with the verifier, for an id token in JWT form.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.WebUtilities;

namespace IxvinixApi;

internal static class GoogleEndpoints
{
    public static void Map(IEndpointRouteBuilder app)
    {
        var google = app.MapGroup("/google");
        google.MapGet("authorize", Authorize);
        google.MapPost("token", Token);
    }

    /// <summary>
    /// The browser's visit: sends it back to the loopback <c>redirect_uri</c> with a new code and the
    /// state it was given, or with <c>error</c>; a missing client or a redirect elsewhere is answered here.
    /// </summary>
    private static IResult Authorize(HttpContext http, StandInState state, IConfiguration configuration)
    {
        var query = http.Request.Query;
        string? clientId = query["client_id"], redirect = query["redirect_uri"], challenge = query["code_challenge"];
        if (string.IsNullOrEmpty(clientId)
            || !Uri.TryCreate(redirect, UriKind.Absolute, out var back) || back.Scheme != Uri.UriSchemeHttp || !back.IsLoopback)
        {
            return Results.BadRequest("invalid_request: a client_id and a loopback redirect_uri are needed.");
        }

        var answer = new Dictionary<string, string?> { ["state"] = query["state"] };
        lock (state.Gate)
        {
            var account = state.GoogleAccount
                ?? (configuration["Google:Email"] is { Length: > 0 } email ? new GoogleAccount(email, configuration["Google:Name"] ?? email) : null);
            if (query["response_type"] != "code")
            {
                answer["error"] = "unsupported_response_type";
            }
            else if (query["code_challenge_method"] != "S256" || string.IsNullOrEmpty(challenge))
            {
                answer["error"] = "invalid_request";
            }
            else if (account is null)
            {
                answer["error"] = "access_denied";
            }
            else
            {
                var code = StandInState.NewToken();
                state.GoogleCodes[code] = new GoogleGrant(clientId, redirect!, challenge, account);
                answer["code"] = code;
            }
        }

        return Results.Redirect(QueryHelpers.AddQueryString(redirect!, answer));
    }

    /// <summary>
    /// Trades a code issued and not used before, for the client and redirect it was issued to and a
    /// verifier that hashes to its challenge, for the account's id token; anything else is a 400.
    /// </summary>
    private static async Task<IResult> Token(HttpContext http, StandInState state)
    {
        var form = http.Request.HasFormContentType ? await http.Request.ReadFormAsync().ConfigureAwait(false) : FormCollection.Empty;
        if (form["grant_type"] != "authorization_code")
        {
            return Refuse("unsupported_grant_type", "Only an authorization code is traded here.");
        }

        GoogleGrant? grant;
        lock (state.Gate)
        {
            state.GoogleCodes.Remove(form["code"].ToString(), out grant);
        }

        if (grant is null)
        {
            return Refuse("invalid_grant", "The code is unknown or was used before.");
        }

        if (form["client_id"] != grant.ClientId || form["redirect_uri"] != grant.RedirectUri)
        {
            return Refuse("invalid_grant", "The code was issued to another client or redirect.");
        }

        if (Base64Url(SHA256.HashData(Encoding.ASCII.GetBytes(form["code_verifier"].ToString()))) != grant.Challenge)
        {
            return Refuse("invalid_grant", "The code verifier does not match the challenge.");
        }

        var payload = new JsonObject { ["aud"] = grant.ClientId, ["email"] = grant.Account.Email, ["name"] = grant.Account.Name };
        return Results.Json(new Dictionary<string, string>
        {
            ["id_token"] = $"{Base64Url(Encoding.UTF8.GetBytes("""{"alg":"none","typ":"JWT"}"""))}.{Base64Url(Encoding.UTF8.GetBytes(payload.ToJsonString()))}.",
        });
    }

    private static IResult Refuse(string error, string description) =>
        Results.Json(new Dictionary<string, string> { ["error"] = error, ["error_description"] = description }, statusCode: 400);

    private static string Base64Url(byte[] bytes) =>
        Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
}

/// <summary>The Google side of the state: the account that signs in and the codes not yet traded.</summary>
public sealed partial class StandInState
{
    internal GoogleAccount? GoogleAccount { get; private set; }

    internal Dictionary<string, GoogleGrant> GoogleCodes { get; } = new(StringComparer.Ordinal);

    /// <summary>Names the Google account that the Google stand-in signs in from now on.</summary>
    public void ChooseGoogleAccount(string email, string name)
    {
        lock (Gate)
        {
            GoogleAccount = new GoogleAccount(email, name);
        }
    }
}

internal sealed record GoogleAccount(string Email, string Name);

internal sealed record GoogleGrant(string ClientId, string RedirectUri, string Challenge, GoogleAccount Account);
