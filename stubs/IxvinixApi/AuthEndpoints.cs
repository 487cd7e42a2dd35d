// The stand-in for the Ixvinix API server (not the real server): registration, sign-in (password,
// two-factor, Google), the session behind a bearer token, and the list of signed-in devices.
using System.Text;
using System.Text.Json.Nodes;
using Ixvinix.Contracts.Generated;

namespace IxvinixApi;

internal static class AuthEndpoints
{
    public static void Map(IEndpointRouteBuilder api)
    {
        api.Open("auth/register", Register);
        api.Open("auth/verify-email", VerifyEmail);
        api.Open("auth/resend-code", ResendCode);
        api.Open("auth/login", Login);
        api.Open("auth/google", Google);
        api.Open("auth/refresh", Refresh);
        api.Authed("auth/me", call => Envelope.Ok(new
        {
            user = UserDto(call.User),
            subscription = StandInState.Subscription(call.Company),
        }));
        api.Authed("auth/logout", call =>
        {
            call.Session!.Revoked = true;
            return Envelope.Ok(message: "Signed out.");
        });
        api.Authed("auth/sessions/list", Sessions);
        api.Authed("auth/sessions/revoke", Revoke);
        api.Authed("auth/sessions/revoke-others", call =>
        {
            var others = Live(call).Where(session => session != call.Session).ToList();
            others.ForEach(session => session.Revoked = true);
            return Envelope.Ok(new { revoked = others.Count });
        });
    }

    public static object UserDto(User user) => new
    {
        id = user.Id,
        name = user.Name,
        email = user.Email,
        role = user.Role,
        permissions = user.Permissions.Order(StringComparer.Ordinal).ToArray(),
        isActive = user.IsActive,
        twoFactorEnabled = user.TwoFactorSecret is not null,
        mustChangePassword = user.MustChangePassword,
    };

    private static IResult Register(Call call)
    {
        var body = call.Body;
        var (company, shop) = (body.Obj("company"), body.Obj("shop"));
        var email = body.Str("email")?.Trim();
        var password = body.Str("password") ?? string.Empty;
        if ((body.Str("name") ?? string.Empty).Trim().Length < 2) return Envelope.Invalid("name", "Enter your name.");
        if (email is null || !email.Contains('@')) return Envelope.Invalid("email", "Enter a valid email address.");
        if (password.Length < 8) return Envelope.Invalid("password", "The password needs at least 8 characters.");
        if (company?.Str("uuid") is null || company.Str("name") is null) return Envelope.Invalid("company", "The business is missing.");
        if (shop?.Str("uuid") is null || shop.Str("name") is null) return Envelope.Invalid("shop", "The shop is missing.");
        if (call.State.UserByEmail(email) is not null) return Envelope.Invalid("email", "That email already has an account.");
        if (call.State.Companies.ContainsKey(company.Str("uuid")!))
        {
            return Envelope.Fail(StatusCodes.Status409Conflict, ApiCode.Conflict, "This business is already registered.");
        }

        var owner = AddBusiness(call.State, company, shop, body.Str("name")!.Trim(), email, body.Str("phone"));
        owner.SetPassword(password);
        SendCode(call.State, owner);
        return Envelope.Ok(new { email = owner.Email, verification_required = true }, "Check your email for the code.");
    }

    private static IResult VerifyEmail(Call call)
    {
        var user = call.State.UserByEmail(call.Body.Str("email"));
        if (user is null) return Envelope.Invalid("email", "No account uses that email.");
        if (user.EmailVerified) return Envelope.Fail(StatusCodes.Status422UnprocessableEntity, ApiCode.OtpAlreadyVerified, "This email is already confirmed.");
        if (user.VerificationCode != call.Body.Str("code")?.Trim())
        {
            return Envelope.Fail(StatusCodes.Status422UnprocessableEntity, ApiCode.OtpInvalid, "That code is not right.");
        }

        user.EmailVerified = true;
        user.VerificationCode = null;
        return Envelope.Ok(new { verified = true }, "Email confirmed.");
    }

    private static IResult ResendCode(Call call)
    {
        var user = call.State.UserByEmail(call.Body.Str("email"));
        if (user is null) return Envelope.Invalid("email", "No account uses that email.");
        if (user.EmailVerified) return Envelope.Fail(StatusCodes.Status422UnprocessableEntity, ApiCode.OtpAlreadyVerified, "This email is already confirmed.");
        SendCode(call.State, user);
        return Envelope.Ok(new { email = user.Email }, "A new code is on its way.");
    }

    private static IResult Login(Call call)
    {
        var body = call.Body;
        var user = call.State.UserByEmail(body.Str("email"));
        if (user is null || !user.Checks(body.Str("password")))
        {
            return Envelope.Fail(StatusCodes.Status422UnprocessableEntity, ApiCode.AuthInvalid, "That email and password do not match.");
        }

        if (!user.IsActive) return Envelope.Fail(StatusCodes.Status403Forbidden, ApiCode.AuthInactive, "This account has been turned off.");
        if (!user.EmailVerified) return Envelope.Fail(StatusCodes.Status403Forbidden, ApiCode.EmailNotVerified, "Confirm your email with the code sent to it first.");
        if (user.TwoFactorSecret is { } secret)
        {
            var (code, recovery) = (body.Str("two_factor_code"), body.Str("recovery_code")?.Trim());
            if (code is null && recovery is null)
            {
                return Envelope.Fail(StatusCodes.Status422UnprocessableEntity, ApiCode.TwoFactorRequired, "Enter the code from your authenticator app.");
            }

            if (code is not null ? !Totp.Checks(secret, code, DateTimeOffset.UtcNow) : !user.RecoveryCodes.Remove(recovery!))
            {
                return Envelope.Fail(StatusCodes.Status422UnprocessableEntity, ApiCode.TwoFactorInvalid, "That code is not right.");
            }
        }

        return SignedIn(call, user);
    }

    /// <summary>
    /// Takes any id token and reads its email from the JWT payload (the signature is Google's to
    /// check, and Google is not here). An unknown address signs up only with a company and shop.
    /// </summary>
    private static IResult Google(Call call)
    {
        var claims = Payload(call.Body.Str("id_token"));
        var email = claims?.Str("email");
        if (email is null) return Envelope.Invalid("id_token", "The Google token could not be read.");

        var user = call.State.UserByEmail(email);
        if (user is null)
        {
            var (company, shop) = (call.Body.Obj("company"), call.Body.Obj("shop"));
            if (company?.Str("uuid") is null || shop?.Str("uuid") is null)
            {
                return Envelope.Fail(StatusCodes.Status403Forbidden, ApiCode.Forbidden, "AUTH_GOOGLE_NOT_LINKED: no Ixvinix account uses this Google address.");
            }

            if (call.State.Companies.ContainsKey(company.Str("uuid")!))
            {
                return Envelope.Fail(StatusCodes.Status409Conflict, ApiCode.Conflict, "This business is already registered.");
            }

            user = AddBusiness(call.State, company, shop, claims!.Str("name") ?? email, email, null);
            user.EmailVerified = true;
        }
        else if (!user.IsActive)
        {
            return Envelope.Fail(StatusCodes.Status403Forbidden, ApiCode.AuthInactive, "This account has been turned off.");
        }

        return SignedIn(call, user);
    }

    /// <summary>Exchanges a token that has not been revoked, expired or not, for a fresh one; the old one stops working.</summary>
    private static IResult Refresh(Call call)
    {
        var token = call.Body.Str("token");
        var session = call.State.Sessions.FirstOrDefault(candidate => candidate.Token == token);
        if (token is null || session is null || session.Revoked || !call.State.UserById(session.UserId).IsActive)
        {
            return Envelope.Fail(StatusCodes.Status401Unauthorized, ApiCode.TokenInvalid, "This session is no longer valid.");
        }

        session.Token = StandInState.NewToken();
        session.ExpiresAt = DateTimeOffset.UtcNow + call.State.TokenLifetime;
        var user = call.State.UserById(session.UserId);
        return Envelope.Ok(new
        {
            token = session.Token,
            user = UserDto(user),
            subscription = StandInState.Subscription(call.State.Companies[user.CompanyUuid]),
        });
    }

    private static IResult Sessions(Call call)
    {
        var sessions = Live(call).Select(session =>
        {
            var ping = call.State.Pings.LastOrDefault(candidate => candidate.Str("device_uuid") == session.DeviceUuid);
            return new
            {
                id = session.Id,
                kind = "desktop",
                platform = ping?.Str("platform") ?? "windows",
                name = ping?.Str("device_model") ?? "Windows device",
                detail = ping?.Str("os_version") ?? session.DeviceUuid,
                ip_address = session.IpAddress,
                last_active_at = Fields.Stamp(session.LastActiveAt),
                signed_in_at = Fields.Stamp(session.SignedInAt),
                is_current = session == call.Session,
            };
        });
        return Envelope.Ok(new { sessions });
    }

    private static IResult Revoke(Call call)
    {
        var session = Live(call).FirstOrDefault(candidate => candidate.Id == call.Body.Str("id"));
        if (session is null) return Envelope.Fail(StatusCodes.Status404NotFound, ApiCode.AuthSessionNotFound, "That session is already gone.");
        if (session == call.Session)
        {
            return Envelope.Fail(StatusCodes.Status403Forbidden, ApiCode.AuthSessionCurrentForbidden, "This is the session you are using; sign out instead.");
        }

        session.Revoked = true;
        return Envelope.Fail(StatusCodes.Status200OK, ApiCode.AuthSessionRevoked, "That device is signed out.");
    }

    private static IEnumerable<Session> Live(Call call) =>
        call.State.Sessions.Where(session => session.UserId == call.Session!.UserId && !session.Revoked);

    private static IResult SignedIn(Call call, User user)
    {
        var session = call.State.OpenSession(user, call.Body.Str("device_uuid"), call.Http);
        var company = call.State.Companies[user.CompanyUuid];
        return Envelope.Ok(new
        {
            user = UserDto(user),
            token = session.Token,
            shops = call.State.ShopsOf(company.Uuid).Select(shop => new { uuid = shop.Uuid, name = shop.Data.Str("name") }),
            allowed_shop_uuids = user.IsOwner ? new List<string>() : user.ShopUuids,
            subscription = StandInState.Subscription(company),
        }, "Signed in.");
    }

    /// <summary>A company with its first shop (under the client's uuids) and its owner.</summary>
    private static User AddBusiness(StandInState state, JsonObject company, JsonObject shop, string name, string email, string? phone)
    {
        var business = new Company
        {
            Uuid = company.Str("uuid")!,
            Name = company.Str("name")!,
            BusinessType = company.Str("business_type"),
            Currency = company.Str("currency") ?? "TZS",
            Address = company.Str("address"),
            PhoneNumber = company.Str("phone"),
            Email = company.Str("email"),
        };
        state.Companies[business.Uuid] = business;
        state.AddShop(business, shop);

        var owner = new User
        {
            Id = state.Users.Count + 1,
            CompanyUuid = business.Uuid,
            Name = name,
            Email = email,
            Phone = phone,
            Role = "owner",
            IsOwner = true,
            Permissions = Permissions.For("owner"),
        };
        state.Users.Add(owner);
        return owner;
    }

    /// <summary>"Emails" a six-digit code: here it is written to the log and kept for the test to read.</summary>
    private static void SendCode(StandInState state, User user)
    {
        user.VerificationCode = StandInState.Digits(6);
        state.Log.LogInformation("Verification code for {Email}: {Code}", user.Email, user.VerificationCode);
    }

    private static JsonObject? Payload(string? jwt)
    {
        var parts = jwt?.Split('.');
        if (parts is not { Length: 3 }) return null;
        try
        {
            var text = parts[1].Replace('-', '+').Replace('_', '/');
            text = text.PadRight(text.Length + (4 - text.Length % 4) % 4, '=');
            return JsonNode.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(text))) as JsonObject;
        }
        catch (Exception ex) when (ex is FormatException or System.Text.Json.JsonException)
        {
            return null;
        }
    }
}
