// The stand-in for the Ixvinix API server (not the real server): the in-memory state it keeps, and
// the few calls that only a test can make (giving a company a plan, publishing a release, reading a
// code it sent; choosing the Google account is in GoogleEndpoints.cs).
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using Ixvinix.Contracts.Generated;
using Ixvinix.Contracts.Sync;

namespace IxvinixApi;

/// <summary>
/// Companies, users, sessions, the synced records with their global write counter, notices and
/// billing. Every endpoint works on it under <see cref="Gate"/>.
/// </summary>
public sealed partial class StandInState(ILogger<StandInState> log)
{
    internal object Gate { get; } = new();

    internal Dictionary<string, Company> Companies { get; } = new(StringComparer.Ordinal);
    internal List<User> Users { get; } = [];
    internal List<Session> Sessions { get; } = [];
    internal Dictionary<string, Dictionary<string, StoredRecord>> Records { get; } = new(StringComparer.Ordinal);
    internal List<Notice> Notices { get; } = [];
    internal List<Payment> Payments { get; } = [];
    internal List<JsonObject> Pings { get; } = [];
    internal List<SupportUpload> SupportUploads { get; } = [];
    internal List<Release> Releases { get; } = [];

    /// <summary>The last write's sequence number; every write to a record takes the next one.</summary>
    internal int Seq { get; set; }

    /// <summary>How long a bearer token lives before it must be refreshed.</summary>
    public TimeSpan TokenLifetime { get; set; } = TimeSpan.FromHours(12);

    internal ILogger Log => log;

    // ---- The test's own calls: none of these is reachable over HTTP. ----

    /// <summary>Gives the company of <paramref name="email"/> an active plan with these features.</summary>
    public void GivePlan(string email, string planName, IReadOnlyDictionary<string, object> features)
    {
        lock (Gate)
        {
            var plan = new JsonObject();
            foreach (var (name, value) in features)
            {
                plan[name] = JsonValue.Create(value);
            }

            Companies[UserByEmail(email)!.CompanyUuid].Plan = new PlanGrant(planName, plan);
        }
    }

    /// <summary>Publishes a release that the update check answers about.</summary>
    public void AddRelease(string platform, string version, string notes, bool forced)
    {
        lock (Gate)
        {
            Releases.Add(new Release(platform, Version.Parse(version), notes, forced));
        }
    }

    /// <summary>The email-verification code last sent to <paramref name="email"/>.</summary>
    public string? VerificationCode(string email)
    {
        lock (Gate)
        {
            return UserByEmail(email)?.VerificationCode;
        }
    }

    /// <summary>The authenticator code that is valid now for <paramref name="email"/>'s two-factor secret.</summary>
    public string TwoFactorCode(string email)
    {
        lock (Gate)
        {
            var user = UserByEmail(email)!;
            return Totp.Code(user.TwoFactorSecret ?? user.PendingTwoFactorSecret!, DateTimeOffset.UtcNow);
        }
    }

    /// <summary>A copy of the stored record, or null.</summary>
    public JsonObject? Record(string entity, string uuid)
    {
        lock (Gate)
        {
            return Find(entity, uuid)?.Data.DeepClone().AsObject();
        }
    }

    // ---- Users and sessions. ----

    internal User? UserByEmail(string? email) =>
        Users.FirstOrDefault(user => string.Equals(user.Email, email?.Trim(), StringComparison.OrdinalIgnoreCase));

    internal User UserById(int id) => Users.First(user => user.Id == id);

    internal (Session? Session, IResult? Refusal) Authenticate(string header)
    {
        var token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header[7..].Trim() : null;
        if (string.IsNullOrEmpty(token))
        {
            return (null, Envelope.Fail(StatusCodes.Status401Unauthorized, ApiCode.TokenMissing, "Sign in first."));
        }

        var session = Sessions.FirstOrDefault(candidate => candidate.Token == token);
        if (session is null || session.Revoked || !UserById(session.UserId).IsActive)
        {
            return (null, Envelope.Fail(StatusCodes.Status401Unauthorized, ApiCode.TokenInvalid, "This session is no longer valid."));
        }

        if (session.ExpiresAt <= DateTimeOffset.UtcNow)
        {
            return (null, Envelope.Fail(StatusCodes.Status401Unauthorized, ApiCode.TokenExpired, "This session has expired."));
        }

        session.LastActiveAt = DateTimeOffset.UtcNow;
        return (session, null);
    }

    internal Session OpenSession(User user, string? deviceUuid, HttpContext http)
    {
        var session = new Session
        {
            Id = Guid.NewGuid().ToString("N")[..12],
            Token = NewToken(),
            UserId = user.Id,
            DeviceUuid = deviceUuid,
            IpAddress = http.Connection.RemoteIpAddress?.ToString(),
            SignedInAt = DateTimeOffset.UtcNow,
            LastActiveAt = DateTimeOffset.UtcNow,
            ExpiresAt = DateTimeOffset.UtcNow + TokenLifetime,
        };
        Sessions.Add(session);
        return session;
    }

    internal static string NewToken() => Convert.ToBase64String(RandomNumberGenerator.GetBytes(32))
        .TrimEnd('=').Replace('+', '-').Replace('/', '_');

    internal static string Digits(int count) =>
        string.Concat(Enumerable.Range(0, count).Select(_ => RandomNumberGenerator.GetInt32(10)));

    // ---- Companies, shops and records. ----

    /// <summary>The company's live shops, from its Shops records.</summary>
    internal IEnumerable<StoredRecord> ShopsOf(string companyUuid) =>
        Of("Shops").Where(shop => shop.CompanyUuid == companyUuid && !shop.IsDeleted);

    internal bool HasShop(string companyUuid, string? shopUuid) =>
        shopUuid is not null && ShopsOf(companyUuid).Any(shop => shop.Uuid == shopUuid);

    internal IEnumerable<StoredRecord> Of(string entity) =>
        Records.TryGetValue(entity, out var records) ? records.Values : [];

    internal StoredRecord? Find(string entity, string uuid) =>
        Records.TryGetValue(entity, out var records) && records.TryGetValue(uuid, out var record) ? record : null;

    /// <summary>
    /// Merges a (possibly partial) record into the stored one and gives it the next sequence number.
    /// A Products <c>stockDelta</c> is added to the stored stock rather than stored.
    /// </summary>
    internal string Merge(string entity, JsonObject incoming, string companyUuid, string scope)
    {
        var uuid = incoming.Str(SyncFields.Uuid)!;
        var stored = Find(entity, uuid);
        var isNew = stored is null;
        var data = stored?.Data ?? [];
        var delta = entity == "Products" ? incoming.Num("stockDelta") : null;

        foreach (var (key, value) in incoming)
        {
            // An edit's absolute count is the till's view; its movement is what applies here.
            if (key == "stockDelta" || (key == "stock" && !isNew && delta is not null))
            {
                continue;
            }

            data[key] = value?.DeepClone();
        }

        if (delta is { } movement && !(isNew && incoming.ContainsKey("stock")))
        {
            data["stock"] = (data.Num("stock") ?? 0) + movement;
        }

        var now = Fields.Stamp(DateTimeOffset.UtcNow);
        data[SyncRegistry.Get(entity).ScopeDeviceKey] = scope;
        data[SyncFields.IsDeleted] ??= false;
        data[SyncFields.CreatedAt] ??= now;
        data[SyncFields.UpdatedAt] ??= now;

        if (isNew)
        {
            stored = new StoredRecord(entity, uuid, companyUuid, data);
            if (!Records.TryGetValue(entity, out var records))
            {
                Records[entity] = records = new(StringComparer.Ordinal);
            }

            records[uuid] = stored;
        }

        Touch(stored!);
        return stored!.IsDeleted ? "deleted" : isNew ? "created" : "updated";
    }

    /// <summary>Gives the record the next sequence number, so every device pulls it again.</summary>
    internal void Touch(StoredRecord record)
    {
        record.Seq = ++Seq;
        record.DeletedAt = record.IsDeleted ? record.DeletedAt ?? DateTimeOffset.UtcNow : null;
    }

    /// <summary>Writes a record made here, with a new uuid, into a shop.</summary>
    internal string Create(string entity, string companyUuid, string shopUuid, JsonObject fields)
    {
        var uuid = Guid.NewGuid().ToString();
        fields[SyncFields.Uuid] = uuid;
        Merge(entity, fields, companyUuid, shopUuid);
        return uuid;
    }

    /// <summary>
    /// A shop the client made, written with the client's uuid, and the default rows every new shop
    /// starts with, under the stand-in's own uuids.
    /// </summary>
    internal void AddShop(Company company, JsonObject shop)
    {
        var shopUuid = shop.Str("uuid")!;
        Merge("Shops", new JsonObject
        {
            ["uuid"] = shopUuid,
            ["name"] = shop.Str("name"),
            ["type"] = shop.Str("type") ?? company.BusinessType,
            ["location"] = shop.Str("location"),
            ["phoneNumber"] = shop.Str("phone"),
            ["currency"] = shop.Str("currency") ?? company.Currency,
            ["createdAt"] = shop.Str("created_at"),
        }, company.Uuid, company.Uuid);

        foreach (var method in new[] { "Cash", "Card", "Mobile Money" })
        {
            Create("PaymentMethods", company.Uuid, shopUuid, new JsonObject { ["name"] = method, ["status"] = 1 });
        }

        foreach (var (name, rate, active) in new[] { ("VAT", 18, true), ("Zero-Rated", 0, false), ("Exempt", 0, false), ("Service Charge", 5, false) })
        {
            Create("Taxes", company.Uuid, shopUuid, new JsonObject { ["name"] = name, ["rate"] = rate, ["isActive"] = active });
        }

        Create("Customers", company.Uuid, shopUuid, new JsonObject
            { ["name"] = "Walk-in Customer", ["phone"] = "", ["email"] = "", ["address"] = "", ["loyaltyPoints"] = 0 });
        Create("Suppliers", company.Uuid, shopUuid, new JsonObject
            { ["name"] = "Walk-in Supplier", ["phone"] = "", ["email"] = "", ["address"] = "" });
    }

    /// <summary>The subscription as login, me and refresh carry it.</summary>
    internal static object Subscription(Company company) => company.Plan is { } plan
        ? new { status = "active", plan = new { name = plan.Name, features = plan.Features } }
        : new { status = "active", plan = new { name = "Free", features = new JsonObject { ["reports"] = "free" } } };
}

internal sealed class Company
{
    public required string Uuid { get; init; }
    public required string Name { get; set; }
    public string? BusinessType { get; init; }
    public string Currency { get; init; } = "TZS";
    public string? Address { get; set; }
    public string? PhoneNumber { get; set; }
    public string? Email { get; set; }
    public string? TaxNumber { get; set; }
    public string? ReceiptFooter { get; set; }

    /// <summary>Null is the free plan; only a test's own call sets one.</summary>
    public PlanGrant? Plan { get; set; }
}

internal sealed record PlanGrant(string Name, JsonObject Features);

internal sealed class User
{
    public required int Id { get; init; }
    public required string CompanyUuid { get; init; }
    public required string Name { get; set; }
    public required string Email { get; init; }
    public string? Phone { get; set; }
    public required string Role { get; set; }
    public bool IsOwner { get; init; }
    public HashSet<string> Permissions { get; set; } = new(StringComparer.Ordinal);
    public List<string> ShopUuids { get; init; } = [];
    public bool IsActive { get; set; } = true;
    public bool EmailVerified { get; set; }
    public string? VerificationCode { get; set; }
    public bool MustChangePassword { get; set; }
    public byte[] Salt { get; private set; } = [];
    public byte[] PasswordHash { get; private set; } = [];
    public string? TwoFactorSecret { get; set; }
    public string? PendingTwoFactorSecret { get; set; }
    public List<string> RecoveryCodes { get; set; } = [];

    public void SetPassword(string password)
    {
        Salt = RandomNumberGenerator.GetBytes(16);
        PasswordHash = Hash(password, Salt);
    }

    public bool Checks(string? password) =>
        password is not null && PasswordHash.Length > 0
        && CryptographicOperations.FixedTimeEquals(Hash(password, Salt), PasswordHash);

    private static byte[] Hash(string password, byte[] salt) =>
        Rfc2898DeriveBytes.Pbkdf2(password, salt, 10_000, HashAlgorithmName.SHA256, 32);
}

internal sealed class Session
{
    public required string Id { get; init; }
    public required string Token { get; set; }
    public required int UserId { get; init; }
    public string? DeviceUuid { get; init; }
    public string? IpAddress { get; init; }
    public DateTimeOffset SignedInAt { get; init; }
    public DateTimeOffset LastActiveAt { get; set; }
    public DateTimeOffset ExpiresAt { get; set; }
    public bool Revoked { get; set; }
}

/// <summary>One synced record, kept whole (the merge of every push) with the write that last touched it.</summary>
internal sealed class StoredRecord(string entity, string uuid, string companyUuid, JsonObject data)
{
    public string Entity { get; } = entity;
    public string Uuid { get; } = uuid;
    public string CompanyUuid { get; } = companyUuid;
    public JsonObject Data { get; } = data;
    public int Seq { get; set; }
    public DateTimeOffset? DeletedAt { get; set; }

    public bool IsDeleted => Data.Bool(SyncFields.IsDeleted);

    /// <summary>The shop (or, for Shops, the company) the record belongs to.</summary>
    public string? Scope => Data.Str(SyncRegistry.Get(Entity).ScopeDeviceKey);

    /// <summary>The record as a pull hands it out.</summary>
    public JsonObject Wire()
    {
        var copy = Data.DeepClone().AsObject();
        copy[SyncFields.SyncVersion] = Seq;
        return copy;
    }
}

internal sealed class Notice
{
    public required string Uuid { get; init; }
    public required int UserId { get; init; }
    public string Type { get; init; } = "team";
    public required string Title { get; init; }
    public string? Body { get; init; }
    public DateTimeOffset CreatedAt { get; init; } = DateTimeOffset.UtcNow;
    public DateTimeOffset? ReadAt { get; set; }
    public string? ActionLabel { get; init; }
    public string? ActionUrl { get; init; }
}

internal sealed record Payment(string CompanyUuid, string PlanUuid, string Reference, string Phone, decimal Amount,
    string Currency, string? Notes, DateTimeOffset CreatedAt)
{
    /// <summary>A submitted payment waits for someone at the far end to check it, which never happens here.</summary>
    public string Status => "pending";
}

internal sealed record Release(string Platform, Version Version, string Notes, bool Forced);

internal sealed record SupportUpload(string Reference, IReadOnlyDictionary<string, string> Fields, string FileName, long Length);
