/*
 * Each account operation posts a JSON body to an account endpoint on the server through CallAsync.
 * CallAsync unwraps the reply envelope and passes its data to a small mapping lambda, which turns
 * the private snake_case reply records into the application's account records. Null strings from
 * the server become empty strings, and null lists become empty lists. A refusal, a lost connection
 * or an API exception each become a failed result carrying one message. SaveCompanyAsync copies
 * the server's saved company into the local companies row. BusinessAsync reads that same oldest
 * live row and its shops from the local database, without calling the server.
 */
using System.Text.Json.Serialization;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Account;
using Ixvinix.Contracts.Api;
using Ixvinix.Infrastructure.Persistence;
using Ixvinix.Infrastructure.Persistence.Repositories;
using Microsoft.Data.Sqlite;

namespace Ixvinix.Infrastructure.Account;

/// <summary>
/// The account page through the server API (<c>account/*</c>). Failures come back as AccountResult
/// messages rather than exceptions. The letterhead is read from this computer's own database, since
/// the page shows it even where there is no account.
/// </summary>
public sealed class ApiAccount : IAccount
{
    /// <summary>
    /// Returned for an HttpRequestException, or for a cancellation the caller's token did not ask
    /// for.
    /// </summary>
    private const string Offline = "No connection. The account is kept on the server, so this needs the internet.";

    /// <summary>
    /// All server calls go through this client; only SaveCompanyAsync and BusinessAsync use the
    /// local connection factory below.
    /// </summary>
    private readonly IIxvinixApiClient _api;
    private readonly ISqliteConnectionFactory _connections;

    public ApiAccount(IIxvinixApiClient api, ISqliteConnectionFactory connections)
    {
        _api = api;
        _connections = connections;
    }

    /// <summary>
    /// The overview endpoint takes no body. A reply with no subscription gives a null
    /// SubscriptionInfo, while the profile is always mapped.
    /// </summary>
    public Task<AccountResult<AccountOverview>> LoadAsync(CancellationToken cancellationToken = default) =>
        CallAsync<OverviewReply, AccountOverview>("account/overview", null,
            reply => new AccountOverview(reply.Profile.Read(), reply.Subscription?.Read()), cancellationToken);

    /// <summary>
    /// The reply's profile, not the name passed in, is what comes back, so the page shows what the
    /// server stored.
    /// </summary>
    public Task<AccountResult<AccountProfile>> RenameAsync(string name, CancellationToken cancellationToken = default) =>
        CallAsync<ProfileReply, AccountProfile>("account/profile/update", new() { ["name"] = name }, reply => reply.Profile.Read(), cancellationToken);

    /// <summary>
    /// Each member is mapped through MemberDto.Read, so a member with no shops or permissions gets
    /// empty lists rather than nulls.
    /// </summary>
    public Task<AccountResult<IReadOnlyList<Member>>> MembersAsync(CancellationToken cancellationToken = default) =>
        CallAsync<MembersReply, IReadOnlyList<Member>>("account/members/list", null,
            reply => [.. reply.Members.Select(member => member.Read())], cancellationToken);

    /// <summary>A wrong current password comes back as the server's own words for it.</summary>
    public Task<AccountResult<bool>> ChangePasswordAsync(string current, string replacement, CancellationToken cancellationToken = default) =>
        CallAsync<object, bool>("account/password/change", new() { ["current_password"] = current, ["password"] = replacement },
            _ => true, cancellationToken);

    /// <summary>
    /// This reply carries only the secret and its QR code; recovery codes arrive in the reply to
    /// ConfirmTwoFactorAsync.
    /// </summary>
    public Task<AccountResult<TwoFactorSetup>> StartTwoFactorAsync(string password, CancellationToken cancellationToken = default) =>
        CallAsync<SetupReply, TwoFactorSetup>("account/two-factor/enable", new() { ["password"] = password },
            reply => new TwoFactorSetup(reply.Secret, reply.QrCodeSvg), cancellationToken);

    /// <summary>
    /// The code from the authenticator app is sent as typed, and the reply is read as the list of
    /// recovery codes.
    /// </summary>
    public Task<AccountResult<IReadOnlyList<string>>> ConfirmTwoFactorAsync(string code, CancellationToken cancellationToken = default) =>
        CallAsync<CodesReply, IReadOnlyList<string>>("account/two-factor/confirm", new() { ["code"] = code }, reply => reply.RecoveryCodes, cancellationToken);

    /// <summary>
    /// The flag goes in the body as a JSON boolean, and the reply is read as the list of codes
    /// whatever its value.
    /// </summary>
    public Task<AccountResult<IReadOnlyList<string>>> RecoveryCodesAsync(bool regenerate, CancellationToken cancellationToken = default) =>
        CallAsync<CodesReply, IReadOnlyList<string>>("account/two-factor/recovery-codes", new() { ["regenerate"] = regenerate },
            reply => reply.RecoveryCodes, cancellationToken);

    /// <summary>
    /// With object as the reply type, CallAsync counts success even when the data is empty, so the
    /// result is just true.
    /// </summary>
    public Task<AccountResult<bool>> DisableTwoFactorAsync(string password, CancellationToken cancellationToken = default) =>
        CallAsync<object, bool>("account/two-factor/disable", new() { ["password"] = password }, _ => true, cancellationToken);

    /// <summary>
    /// Name and email are trimmed. A blank or whitespace phone is sent as null, so the server gets
    /// no empty phone number. The reply pairs the new member with the temporary password the server
    /// issued.
    /// </summary>
    public Task<AccountResult<AddedMember>> AddMemberAsync(NewMember member, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(member);
        return CallAsync<AddedReply, AddedMember>("account/members/create", new()
        {
            ["name"] = member.Name.Trim(),
            ["email"] = member.Email.Trim(),
            ["phone"] = string.IsNullOrWhiteSpace(member.Phone) ? null : member.Phone.Trim(),
            ["role"] = member.Role,
            ["shop_uuids"] = member.ShopUuids,
        }, reply => new AddedMember(reply.Member.Read(), reply.TemporaryPassword), cancellationToken);
    }

    /// <summary>
    /// The role string is sent as given, and the returned member reflects the role the server
    /// applied.
    /// </summary>
    public Task<AccountResult<Member>> ChangeRoleAsync(int memberId, string role, CancellationToken cancellationToken = default) =>
        CallAsync<MemberReply, Member>("account/members/role", new() { ["user_id"] = memberId, ["role"] = role },
            reply => reply.Member.Read(), cancellationToken);

    /// <summary>
    /// Only the id is sent, so the server decides the new state; the returned member shows whether
    /// they are now active.
    /// </summary>
    public Task<AccountResult<Member>> ToggleActiveAsync(int memberId, CancellationToken cancellationToken = default) =>
        CallAsync<MemberReply, Member>("account/members/toggle-active", new() { ["user_id"] = memberId },
            reply => reply.Member.Read(), cancellationToken);

    /// <summary>
    /// Each option keeps its group, which the permission tick boxes are grouped under.
    /// </summary>
    public Task<AccountResult<IReadOnlyList<PermissionOption>>> AssignablePermissionsAsync(CancellationToken cancellationToken = default) =>
        CallAsync<PermissionsReply, IReadOnlyList<PermissionOption>>("account/permissions/assignable", null,
            reply => [.. reply.Permissions.Select(option => new PermissionOption(option.Id, option.Name, option.Group))], cancellationToken);

    /// <summary>
    /// Permissions are sent as ids but come back on the member as names, through MemberDto.Read.
    /// </summary>
    public Task<AccountResult<Member>> AssignPermissionsAsync(int memberId, IReadOnlyList<int> permissionIds, CancellationToken cancellationToken = default) =>
        CallAsync<MemberReply, Member>("account/members/permissions", new() { ["user_id"] = memberId, ["permission_ids"] = permissionIds },
            reply => reply.Member.Read(), cancellationToken);

    /// <summary>What the server now holds is also written to this computer's company row, which the letterhead reads.</summary>
    public async Task<AccountResult<CompanyDetails>> SaveCompanyAsync(CompanyDetails company, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(company);
        // Only the name is trimmed; the other fields go as they are, nulls included.
        var result = await CallAsync<CompanyReply, CompanyDetails>("account/company/update", new()
        {
            ["name"] = company.Name.Trim(),
            ["phone_number"] = company.PhoneNumber,
            ["email"] = company.Email,
            ["address"] = company.Address,
            ["tax_number"] = company.TaxNumber,
            ["receipt_footer"] = company.ReceiptFooter,
        }, reply => reply.Company.Read(), cancellationToken).ConfigureAwait(false);

        // The local row is written only after a successful call. It takes the server's copy, so it
        // matches what the server stored rather than what was typed.
        if (result.Value is { } saved)
        {
            using var connection = _connections.Open();
            using var transaction = connection.BeginTransaction();
            // The subquery picks the oldest live company, the same row BusinessAsync reads. When
            // no such row exists, nothing is updated.
            LocalWrite.Execute(connection, transaction,
                "UPDATE companies SET name = $name, phone_number = $phone, email = $email, address = $address, " +
                "tax_number = $tax, receipt_footer = $footer " +
                "WHERE uuid = (SELECT uuid FROM companies WHERE is_deleted = 0 ORDER BY created_at LIMIT 1);",
                ("$name", saved.Name), ("$phone", saved.PhoneNumber), ("$email", saved.Email), ("$address", saved.Address),
                ("$tax", saved.TaxNumber), ("$footer", saved.ReceiptFooter));
            // Disposing an uncommitted transaction rolls it back, so a failed update leaves the
            // row untouched.
            transaction.Commit();
        }

        // The local write sits outside CallAsync's catch blocks, so a SQLite error reaches the
        // caller as an exception even though the server already saved.
        return result;
    }

    /// <summary>The company on this computer and its live shops, oldest first; the oldest is the default.</summary>
    public Task<BusinessDetails> BusinessAsync(CancellationToken cancellationToken = default)
    {
        // Both queries run synchronously on this thread, and the method hands back an already
        // completed task.
        using var connection = _connections.Open();
        string? companyUuid = null;
        CompanyDetails? company = null;
        using (var command = connection.CreateCommand())
        {
            command.CommandText = "SELECT uuid, name, email, phone_number, address, tax_number, receipt_footer FROM companies " +
                                  "WHERE is_deleted = 0 ORDER BY created_at LIMIT 1;";
            using var reader = command.ExecuteReader();
            // With no live company, companyUuid stays null, company stays null, and the shop query
            // below then matches every live shop.
            if (reader.Read())
            {
                companyUuid = reader.GetString(0);
                company = new CompanyDetails
                {
                    Name = Text(reader, 1) ?? string.Empty,
                    Email = Text(reader, 2),
                    PhoneNumber = Text(reader, 3),
                    Address = Text(reader, 4),
                    TaxNumber = Text(reader, 5),
                    ReceiptFooter = Text(reader, 6),
                };
            }
        }

        var shops = new List<ShopDetails>();
        using (var command = connection.CreateCommand())
        {
            // The $company IS NULL branch makes the company filter fall away when no company row
            // was found.
            command.CommandText = "SELECT uuid, name, type, location, phone_number, email, tax_number, receipt_footer, currency FROM shops " +
                                  "WHERE is_deleted = 0 AND ($company IS NULL OR company_uuid = $company) ORDER BY created_at;";
            // SQL NULL is bound as DBNull.Value, since the parameter must carry a value to bind.
            command.Parameters.AddWithValue("$company", (object?)companyUuid ?? DBNull.Value);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                shops.Add(new ShopDetails
                {
                    Uuid = reader.GetString(0),
                    Name = Text(reader, 1) ?? string.Empty,
                    Type = Text(reader, 2),
                    Location = Text(reader, 3),
                    PhoneNumber = Text(reader, 4),
                    Email = Text(reader, 5),
                    TaxNumber = Text(reader, 6),
                    ReceiptFooter = Text(reader, 7),
                    Currency = Text(reader, 8),
                    IsDefault = shops.Count == 0,
                });
            }
        }

        return Task.FromResult(new BusinessDetails(company, shops));
    }

    /// <summary>
    /// Returns null for SQL NULL, so optional columns map to nullable properties without throwing.
    /// </summary>
    private static string? Text(SqliteDataReader reader, int ordinal) => reader.IsDBNull(ordinal) ? null : reader.GetString(ordinal);

    /// <summary>
    /// Posts the body and reads the reply's data as <typeparamref name="TReply"/>; a refusal reads as
    /// its first field message, else the server's message.
    /// </summary>
    private async Task<AccountResult<T>> CallAsync<TReply, T>(
        string path, Dictionary<string, object?>? body, Func<TReply, T> read, CancellationToken cancellationToken)
    {
        try
        {
            // A null body is passed straight to the client for endpoints that take no input.
            var envelope = await _api.PostEnvelopeAsync<TReply>(path, body, cancellationToken).ConfigureAwait(false);
            if (!envelope.IsSuccess)
            {
                // Field messages from every field are flattened, and the first in dictionary order
                // is used. For example, {"email": ["taken"]} gives "taken".
                var field = envelope.TryGetFieldErrors(out var errors) ? errors.Values.SelectMany(messages => messages).FirstOrDefault() : null;
                // With no field message, the envelope's message is used. When that is also empty,
                // a generic refusal is used.
                return AccountResult.Failed<T>(field ?? (string.IsNullOrEmpty(envelope.Message) ? "The server refused this." : envelope.Message));
            }

            // For object replies the read lambda ignores its argument, so null data is allowed.
            // Any other reply type with null data becomes a failure instead of reaching read.
            return typeof(TReply) == typeof(object) || envelope.Data is not null
                ? AccountResult.Ok(read(envelope.Data!))
                : AccountResult.Failed<T>("The server's reply was empty.");
        }
        catch (Exception ex) when (ex is HttpRequestException || (ex is TaskCanceledException && !cancellationToken.IsCancellationRequested))
        {
            // A cancellation requested through the caller's token is not caught here, so it still
            // propagates as a cancellation.
            return AccountResult.Failed<T>(Offline);
        }
        catch (IxvinixApiException ex)
        {
            // An IxvinixApiException's own message is shown as the failure.
            return AccountResult.Failed<T>(ex.Message);
        }
    }

    /// <summary>
    /// Every field is nullable, so a partial profile still maps; Read turns a missing name or role
    /// into an empty string.
    /// </summary>
    private sealed record ProfileDto(
        [property: JsonPropertyName("name")] string? Name,
        [property: JsonPropertyName("email")] string? Email,
        [property: JsonPropertyName("phone")] string? Phone,
        [property: JsonPropertyName("role")] string? Role,
        [property: JsonPropertyName("two_factor_enabled")] bool TwoFactorEnabled,
        [property: JsonPropertyName("avatar_url")] string? AvatarUrl)
    {
        public AccountProfile Read() => new()
        {
            Name = Name ?? string.Empty,
            Email = Email,
            Phone = Phone,
            Role = Role ?? string.Empty,
            TwoFactorEnabled = TwoFactorEnabled,
            AvatarUrl = AvatarUrl,
        };
    }

    /// <summary>
    /// A missing status becomes an empty string. A missing feature list becomes empty, and null
    /// feature names or values become empty strings.
    /// </summary>
    private sealed record PlanDto(
        [property: JsonPropertyName("plan_name")] string? PlanName,
        [property: JsonPropertyName("status")] string? Status,
        [property: JsonPropertyName("price")] decimal Price,
        [property: JsonPropertyName("interval")] string? Interval,
        [property: JsonPropertyName("trial_ends_at")] DateTimeOffset? TrialEndsAt,
        [property: JsonPropertyName("current_period_end")] DateTimeOffset? CurrentPeriodEnd,
        [property: JsonPropertyName("on_grace_period")] bool OnGracePeriod,
        [property: JsonPropertyName("grace_period_ends_at")] DateTimeOffset? GracePeriodEndsAt,
        [property: JsonPropertyName("features")] IReadOnlyList<FeatureDto>? Features)
    {
        public SubscriptionInfo Read() => new()
        {
            PlanName = PlanName,
            Status = Status ?? string.Empty,
            Price = Price,
            Interval = Interval,
            TrialEndsAt = TrialEndsAt,
            CurrentPeriodEnd = CurrentPeriodEnd,
            OnGracePeriod = OnGracePeriod,
            GracePeriodEndsAt = GracePeriodEndsAt,
            Features = [.. (Features ?? []).Select(feature => (feature.Name ?? string.Empty, feature.Value ?? string.Empty))],
        };
    }

    private sealed record FeatureDto(
        [property: JsonPropertyName("name")] string? Name,
        [property: JsonPropertyName("value")] string? Value);

    /// <summary>
    /// A missing shop or permission list becomes an empty list, so callers never see a null list.
    /// </summary>
    private sealed record MemberDto(
        [property: JsonPropertyName("id")] int Id,
        [property: JsonPropertyName("name")] string? Name,
        [property: JsonPropertyName("email")] string? Email,
        [property: JsonPropertyName("role")] string? Role,
        [property: JsonPropertyName("is_active")] bool IsActive,
        [property: JsonPropertyName("is_owner")] bool IsOwner,
        [property: JsonPropertyName("shop_names")] IReadOnlyList<string>? ShopNames,
        [property: JsonPropertyName("permissions")] IReadOnlyList<string>? Permissions)
    {
        public Member Read() => new()
        {
            Id = Id,
            Name = Name ?? string.Empty,
            Email = Email,
            Role = Role ?? string.Empty,
            IsActive = IsActive,
            IsOwner = IsOwner,
            ShopNames = ShopNames ?? [],
            Permissions = Permissions ?? [],
        };
    }

    /// <summary>
    /// Only the name is defaulted; the other fields stay null when absent.
    /// </summary>
    private sealed record CompanyDto(
        [property: JsonPropertyName("name")] string? Name,
        [property: JsonPropertyName("phone_number")] string? PhoneNumber,
        [property: JsonPropertyName("email")] string? Email,
        [property: JsonPropertyName("address")] string? Address,
        [property: JsonPropertyName("tax_number")] string? TaxNumber,
        [property: JsonPropertyName("receipt_footer")] string? ReceiptFooter)
    {
        public CompanyDetails Read() => new()
        {
            Name = Name ?? string.Empty,
            PhoneNumber = PhoneNumber,
            Email = Email,
            Address = Address,
            TaxNumber = TaxNumber,
            ReceiptFooter = ReceiptFooter,
        };
    }

    /// <summary>
    /// Name and group are non-nullable and are passed to PermissionOption unchanged.
    /// </summary>
    private sealed record PermissionDto(
        [property: JsonPropertyName("id")] int Id,
        [property: JsonPropertyName("name")] string Name,
        [property: JsonPropertyName("group")] string Group);

    /// <summary>
    /// Each reply record mirrors the data object of one or more endpoints. Here the profile is
    /// non-nullable and the subscription is nullable.
    /// </summary>
    private sealed record OverviewReply(
        [property: JsonPropertyName("profile")] ProfileDto Profile,
        [property: JsonPropertyName("subscription")] PlanDto? Subscription);

    private sealed record ProfileReply([property: JsonPropertyName("profile")] ProfileDto Profile);

    private sealed record MembersReply([property: JsonPropertyName("members")] IReadOnlyList<MemberDto> Members);

    private sealed record MemberReply([property: JsonPropertyName("member")] MemberDto Member);

    /// <summary>
    /// The temporary password is passed through to AddedMember exactly as received.
    /// </summary>
    private sealed record AddedReply(
        [property: JsonPropertyName("member")] MemberDto Member,
        [property: JsonPropertyName("temporary_password")] string TemporaryPassword);

    private sealed record SetupReply(
        [property: JsonPropertyName("secret")] string Secret,
        [property: JsonPropertyName("qr_code_svg")] string QrCodeSvg);

    /// <summary>
    /// Shared by the confirm and recovery-codes endpoints, which both reply with a list of recovery
    /// codes.
    /// </summary>
    private sealed record CodesReply([property: JsonPropertyName("recovery_codes")] IReadOnlyList<string> RecoveryCodes);

    private sealed record PermissionsReply([property: JsonPropertyName("permissions")] IReadOnlyList<PermissionDto> Permissions);

    /// <summary>
    /// Read through CompanyDto.Read, whose result SaveCompanyAsync then writes to the local
    /// companies row.
    /// </summary>
    private sealed record CompanyReply([property: JsonPropertyName("company")] CompanyDto Company);
}
