// The stand-in for the Ixvinix API server (not the real server): the account page's calls — the
// profile, password and two-factor sign-in, the company's members, roles and permissions, and the
// company's letterhead details.
using Ixvinix.Contracts.Generated;
using QRCoder;

namespace IxvinixApi;

internal static class AccountEndpoints
{
    private static readonly string[] Roles = ["admin", "manager", "cashier", "inventory_clerk", "accountant", "viewer"];

    public static void Map(IEndpointRouteBuilder api)
    {
        api.Authed("account/overview", call => Envelope.Ok(new
        {
            profile = Profile(call.User),
            subscription = Subscription(call.Company),
        }));
        api.Authed("account/profile/update", call =>
        {
            var name = call.Body.Str("name")?.Trim() ?? string.Empty;
            if (name.Length < 2) return Envelope.Invalid("name", "A name needs at least 2 characters.");
            call.User.Name = name;
            return Envelope.Ok(new { profile = Profile(call.User) });
        });
        api.Authed("account/password/change", ChangePassword);
        api.Authed("account/two-factor/enable", EnableTwoFactor);
        api.Authed("account/two-factor/confirm", ConfirmTwoFactor);
        api.Authed("account/two-factor/recovery-codes", call =>
        {
            if (call.User.TwoFactorSecret is null) return Envelope.Invalid("regenerate", "Two-factor sign-in is off.");
            if (call.Body.Bool("regenerate")) call.User.RecoveryCodes = NewRecoveryCodes();
            return Envelope.Ok(new { recovery_codes = call.User.RecoveryCodes });
        });
        api.Authed("account/two-factor/disable", call =>
        {
            if (!call.User.Checks(call.Body.Str("password"))) return WrongPassword();
            (call.User.TwoFactorSecret, call.User.PendingTwoFactorSecret, call.User.RecoveryCodes) = (null, null, []);
            return Envelope.Ok(message: "Two-factor sign-in is off.");
        });
        api.Authed("account/members/list", call => Need(call, "VIEW_USERS") ?? Envelope.Ok(new
        {
            members = call.State.Users.Where(user => user.CompanyUuid == call.Company.Uuid).Select(user => Member(call.State, user)),
        }));
        api.Authed("account/members/create", AddMember);
        api.Authed("account/members/role", call => ChangeMember(call, "UPDATE_USERS", member =>
        {
            var role = call.Body.Str("role");
            if (!Roles.Contains(role)) return Envelope.Invalid("role", "Choose one of the roles offered.");
            (member.Role, member.Permissions) = (role!, Permissions.For(role!));
            return null;
        }));
        api.Authed("account/members/toggle-active", call => ChangeMember(call, "ACTIVATE_USERS", member =>
        {
            member.IsActive = !member.IsActive;
            return null;
        }));
        api.Authed("account/permissions/assignable", call => Need(call, "ASSIGN_PERMISSIONS") ?? Envelope.Ok(new
        {
            permissions = Permissions.All.Select((name, index) => new { id = index + 1, name, group = Permissions.Group(name) }),
        }));
        api.Authed("account/members/permissions", call => ChangeMember(call, "ASSIGN_PERMISSIONS", member =>
        {
            var ids = call.Body.Arr("permission_ids").Select(id => id?.GetValue<int>() ?? 0).ToList();
            if (ids.Any(id => id < 1 || id > Permissions.All.Count)) return Envelope.Invalid("permission_ids", "One of those permissions does not exist.");
            member.Permissions = new HashSet<string>(ids.Select(id => Permissions.All[id - 1]), StringComparer.Ordinal);
            return null;
        }));
        api.Authed("account/company/update", UpdateCompany);
    }

    private static object Profile(User user) => new
    {
        name = user.Name,
        email = user.Email,
        phone = user.Phone,
        role = user.Role,
        two_factor_enabled = user.TwoFactorSecret is not null,
        avatar_url = (string?)null,
    };

    private static object Subscription(Company company)
    {
        var plan = BillingEndpoints.Plans.FirstOrDefault(offer => offer.Name == (company.Plan?.Name ?? "Free"));
        var features = company.Plan?.Features ?? [];
        return new
        {
            plan_name = company.Plan?.Name ?? "Free",
            status = "active",
            price = plan?.Price ?? 0,
            interval = "month",
            trial_ends_at = (string?)null,
            current_period_end = (string?)null,
            on_grace_period = false,
            grace_period_ends_at = (string?)null,
            features = features.Select(feature => new
            {
                name = feature.Key,
                value = feature.Value?.GetValueKind() switch
                {
                    System.Text.Json.JsonValueKind.True => "Yes",
                    System.Text.Json.JsonValueKind.False => "No",
                    _ => feature.Value?.ToString() ?? string.Empty,
                },
            }),
        };
    }

    private static object Member(StandInState state, User user) => new
    {
        id = user.Id,
        name = user.Name,
        email = user.Email,
        role = user.Role,
        is_active = user.IsActive,
        is_owner = user.IsOwner,
        shop_names = state.ShopsOf(user.CompanyUuid)
            .Where(shop => user.IsOwner || user.ShopUuids.Contains(shop.Uuid))
            .Select(shop => shop.Data.Str("name")),
        permissions = user.Permissions.Order(StringComparer.Ordinal),
    };

    private static IResult ChangePassword(Call call)
    {
        var replacement = call.Body.Str("password") ?? string.Empty;
        if (!call.User.Checks(call.Body.Str("current_password")))
        {
            return Envelope.Fail(StatusCodes.Status422UnprocessableEntity, ApiCode.InvalidCredentials, "The current password is not right.");
        }

        if (replacement.Length < 8) return Envelope.Invalid("password", "The new password needs at least 8 characters.");
        if (call.User.Checks(replacement))
        {
            return Envelope.Fail(StatusCodes.Status422UnprocessableEntity, ApiCode.SamePassword, "The new password is the same as the current one.");
        }

        call.User.SetPassword(replacement);
        call.User.MustChangePassword = false;
        return Envelope.Ok(message: "Password changed.");
    }

    private static IResult EnableTwoFactor(Call call)
    {
        if (!call.User.Checks(call.Body.Str("password"))) return WrongPassword();
        var secret = call.User.PendingTwoFactorSecret = Totp.NewSecret();
        var uri = $"otpauth://totp/Ixvinix:{Uri.EscapeDataString(call.User.Email)}?secret={secret}&issuer=Ixvinix";
        using var generator = new QRCodeGenerator();
        using var data = generator.CreateQrCode(uri, QRCodeGenerator.ECCLevel.M);
        return Envelope.Ok(new { secret, qr_code_svg = new SvgQRCode(data).GetGraphic(4) });
    }

    private static IResult ConfirmTwoFactor(Call call)
    {
        var user = call.User;
        if (user.PendingTwoFactorSecret is not { } secret) return Envelope.Invalid("code", "Start turning two-factor sign-in on first.");
        if (!Totp.Checks(secret, call.Body.Str("code"), DateTimeOffset.UtcNow))
        {
            return Envelope.Fail(StatusCodes.Status422UnprocessableEntity, ApiCode.TwoFactorInvalid, "That code is not right.");
        }

        (user.TwoFactorSecret, user.PendingTwoFactorSecret, user.RecoveryCodes) = (secret, null, NewRecoveryCodes());
        return Envelope.Ok(new { recovery_codes = user.RecoveryCodes }, "Two-factor sign-in is on.");
    }

    private static IResult AddMember(Call call)
    {
        if (Need(call, "CREATE_USERS") is { } refusal) return refusal;
        var body = call.Body;
        var (name, email, role) = (body.Str("name")?.Trim() ?? string.Empty, body.Str("email")?.Trim(), body.Str("role"));
        var shops = body.Arr("shop_uuids").Select(uuid => uuid?.GetValue<string>()).OfType<string>().ToList();
        if (name.Length < 2) return Envelope.Invalid("name", "Enter their name.");
        if (email is null || !email.Contains('@')) return Envelope.Invalid("email", "Enter their email.");
        if (call.State.UserByEmail(email) is not null) return Envelope.Invalid("email", "That email already has an account.");
        if (!Roles.Contains(role)) return Envelope.Invalid("role", "Choose one of the roles offered.");
        if (shops.Count == 0 || !shops.All(shop => call.State.HasShop(call.Company.Uuid, shop)))
        {
            return Envelope.Invalid("shop_uuids", "Choose at least one of the company's shops.");
        }

        var member = new User
        {
            Id = call.State.Users.Count + 1,
            CompanyUuid = call.Company.Uuid,
            Name = name,
            Email = email,
            Phone = body.Str("phone"),
            Role = role!,
            Permissions = Permissions.For(role!),
            ShopUuids = shops,
            EmailVerified = true,
            MustChangePassword = true,
        };
        var password = StandInState.NewToken()[..12];
        member.SetPassword(password);
        call.State.Users.Add(member);
        return Envelope.Ok(new { member = Member(call.State, member), temporary_password = password }, "Member added.");
    }

    /// <summary>A change to another, non-owner member of the same company; the reply is the whole member.</summary>
    private static IResult ChangeMember(Call call, string permission, Func<User, IResult?> change)
    {
        if (Need(call, permission) is { } refusal) return refusal;
        var id = (int?)call.Body.Num("user_id");
        var member = call.State.Users.FirstOrDefault(user => user.Id == id && user.CompanyUuid == call.Company.Uuid);
        if (member is null) return Envelope.NotFound("That member is not in this company.");
        if (member.IsOwner || member == call.User) return Envelope.Forbidden("The owner and your own account cannot be changed here.");
        return change(member) ?? Envelope.Ok(new { member = Member(call.State, member) });
    }

    private static IResult UpdateCompany(Call call)
    {
        if (Need(call, "UPDATE_COMPANIES") is { } refusal) return refusal;
        var (body, company) = (call.Body, call.Company);
        var name = body.Str("name")?.Trim();
        if (string.IsNullOrEmpty(name)) return Envelope.Invalid("name", "The company needs a name.");
        company.Name = name;
        company.PhoneNumber = body.Str("phone_number");
        company.Email = body.Str("email");
        company.Address = body.Str("address");
        company.TaxNumber = body.Str("tax_number");
        company.ReceiptFooter = body.Str("receipt_footer");
        return Envelope.Ok(new
        {
            company = new
            {
                name = company.Name,
                phone_number = company.PhoneNumber,
                email = company.Email,
                address = company.Address,
                tax_number = company.TaxNumber,
                receipt_footer = company.ReceiptFooter,
            },
        }, "Company saved.");
    }

    internal static IResult? Need(Call call, string permission) =>
        call.User.Permissions.Contains(permission) ? null : Envelope.Forbidden("You do not have permission to do that.");

    private static IResult WrongPassword() =>
        Envelope.Fail(StatusCodes.Status422UnprocessableEntity, ApiCode.InvalidCredentials, "That password is not right.");

    private static List<string> NewRecoveryCodes() =>
        [.. Enumerable.Range(0, 8).Select(_ => StandInState.Digits(4) + "-" + StandInState.Digits(4))];
}

/// <summary>
/// The permissions the server knows: create, view, update and delete on every synced kind and on
/// users, companies, reports, trash and sync state, plus a few single ones.
/// </summary>
internal static class Permissions
{
    public static IReadOnlyList<string> All { get; } =
    [
        .. SyncRegistry.PushOrder.Select(name => name.ToUpperInvariant())
            .Concat(["USERS", "COMPANIES", "REPORTS", "TRASH", "SYNCMETADATA"])
            .SelectMany(resource => new[] { "CREATE", "VIEW", "UPDATE", "DELETE" }.Select(verb => verb + "_" + resource)),
        "VIEW_ALL_SHIFTS", "MANAGE_APP_SUBSCRIPTION", "RESTORE_TRASH", "ACTIVATE_USERS", "ASSIGN_PERMISSIONS", "CANCEL_PENDING",
    ];

    /// <summary>What the tick boxes are grouped under: the part after the verb, e.g. "products".</summary>
    public static string Group(string permission) => permission.Split('_', 2)[1].ToLowerInvariant();

    /// <summary>A role's starting permissions: the owner all, an admin all but billing, others view only.</summary>
    public static HashSet<string> For(string role) => new(role switch
    {
        "owner" => All,
        "admin" => All.Where(permission => permission != "MANAGE_APP_SUBSCRIPTION"),
        _ => All.Where(permission => permission.StartsWith("VIEW_", StringComparison.Ordinal)),
    }, StringComparer.Ordinal);
}
