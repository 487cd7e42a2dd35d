// The stand-in for the Ixvinix API server (not the real server): hosting, the response envelope and
// the request plumbing that every endpoint shares.
using System.Globalization;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;
using Ixvinix.Contracts.Generated;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

namespace IxvinixApi;

/// <summary>
/// A running stand-in: the in-memory state it serves and the base address the client points
/// <c>Api:BaseUrl</c> at. It listens on the loopback interface only.
/// </summary>
public sealed class StandIn : IAsyncDisposable
{
    private readonly WebApplication _app;

    private StandIn(WebApplication app, Uri baseAddress)
    {
        _app = app;
        BaseAddress = baseAddress;
        State = app.Services.GetRequiredService<StandInState>();
    }

    /// <summary>Everything the stand-in holds, with the calls only a test can make.</summary>
    public StandInState State { get; }

    /// <summary>The API's base address, ending in <c>/api/v1/</c>.</summary>
    public Uri BaseAddress { get; }

    /// <summary>
    /// Starts the stand-in on <paramref name="url"/>; port 0 takes a free port, for example
    /// <c>http://127.0.0.1:0</c>.
    /// </summary>
    public static async Task<StandIn> StartAsync(string url = "http://127.0.0.1:0")
    {
        var app = Build([], url);
        await app.StartAsync().ConfigureAwait(false);
        var address = app.Services.GetRequiredService<IServer>().Features
            .Get<IServerAddressesFeature>()!.Addresses.First();
        return new StandIn(app, new Uri(address.TrimEnd('/') + "/api/v1/"));
    }

    /// <summary>
    /// Builds the program: the address comes from <paramref name="url"/>, else from
    /// <c>--urls</c>, else <c>http://127.0.0.1:5080</c>; anything but a loopback address is refused.
    /// </summary>
    public static WebApplication Build(string[] args, string? url = null)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ApplicationName = typeof(StandIn).Assembly.GetName().Name,
        });
        builder.Logging.AddFilter("Microsoft", LogLevel.Warning);
        builder.Services.AddSingleton<StandInState>();

        var app = builder.Build();
        var urls = (url ?? builder.Configuration["urls"] ?? "http://127.0.0.1:5080")
            .Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        foreach (var address in urls)
        {
            var host = new Uri(address).Host;
            if (host != "localhost" && !(IPAddress.TryParse(host.Trim('[', ']'), out var ip) && IPAddress.IsLoopback(ip)))
            {
                throw new InvalidOperationException($"The API stand-in listens on loopback only, not on {address}.");
            }

            app.Urls.Add(address);
        }

        var api = app.MapGroup("/api/v1");
        AuthEndpoints.Map(api);
        AccountEndpoints.Map(api);
        BillingEndpoints.Map(api);
        SyncEndpoints.Map(api);
        RecordEndpoints.Map(api);
        NotificationEndpoints.Map(api);
        DeviceEndpoints.Map(api);
        GoogleEndpoints.Map(app);
        return app;
    }

    public async ValueTask DisposeAsync()
    {
        await _app.StopAsync().ConfigureAwait(false);
        await _app.DisposeAsync().ConfigureAwait(false);
    }
}

/// <summary>One request as a handler sees it: the body, the state and, when signed in, who asks.</summary>
internal sealed record Call(HttpContext Http, JsonObject Body, StandInState State, Session? Session)
{
    public User User => State.UserById(Session!.UserId);

    public Company Company => State.Companies[User.CompanyUuid];
}

internal delegate IResult Handler(Call call);

internal static class Wire
{
    /// <summary>An endpoint anyone may call.</summary>
    public static void Open(this IEndpointRouteBuilder api, string path, Handler handler) =>
        api.MapPost(path, async (HttpContext http, StandInState state) =>
        {
            var body = await ReadBodyAsync(http).ConfigureAwait(false);
            lock (state.Gate)
            {
                return handler(new Call(http, body, state, null));
            }
        });

    /// <summary>An endpoint that needs a live bearer token; any other answers 401.</summary>
    public static void Authed(this IEndpointRouteBuilder api, string path, Handler handler) =>
        api.MapPost(path, async (HttpContext http, StandInState state) =>
        {
            var body = await ReadBodyAsync(http).ConfigureAwait(false);
            lock (state.Gate)
            {
                var (session, refusal) = state.Authenticate(http.Request.Headers.Authorization.ToString());
                return refusal ?? handler(new Call(http, body, state, session));
            }
        });

    private static async Task<JsonObject> ReadBodyAsync(HttpContext http)
    {
        if (http.Request.HasFormContentType)
        {
            return [];
        }

        using var reader = new StreamReader(http.Request.Body);
        var text = await reader.ReadToEndAsync().ConfigureAwait(false);
        return string.IsNullOrWhiteSpace(text) ? [] : JsonNode.Parse(text) as JsonObject ?? [];
    }
}

/// <summary>The response envelope <c>{status, statusCode, message, data, errors}</c>.</summary>
internal static class Envelope
{
    private static readonly JsonSerializerOptions Options = new(JsonSerializerDefaults.Web)
    {
        PropertyNamingPolicy = null,
        DictionaryKeyPolicy = null,
    };

    public static IResult Ok(object? data = null, string message = "OK") =>
        Write(StatusCodes.Status200OK, ApiCode.Success, message, data, null);

    public static IResult Fail(int http, ApiCode code, string message, object? errors = null, object? data = null) =>
        Write(http, code, message, data, errors);

    /// <summary>A 422 with one field-keyed error.</summary>
    public static IResult Invalid(string field, string message) =>
        Fail(StatusCodes.Status422UnprocessableEntity, ApiCode.ValidationError, message,
            new Dictionary<string, string[]> { [field] = [message] });

    public static IResult Forbidden(string message) =>
        Fail(StatusCodes.Status403Forbidden, ApiCode.Forbidden, message);

    public static IResult NotFound(string message) =>
        Fail(StatusCodes.Status404NotFound, ApiCode.NotFound, message);

    private static IResult Write(int http, ApiCode code, string message, object? data, object? errors) =>
        Results.Json(new Dictionary<string, object?>
        {
            ["status"] = http < 400 ? "success" : "error",
            ["statusCode"] = (int)code,
            ["message"] = message,
            ["data"] = data,
            ["errors"] = errors,
        }, Options, statusCode: http);
}

/// <summary>Reads request fields whichever way they are spelled: <c>shop_uuid</c> and <c>shopUuid</c> alike.</summary>
internal static class Fields
{
    public static JsonNode? Get(this JsonObject body, string name)
    {
        if (body.TryGetPropertyValue(name, out var exact))
        {
            return exact;
        }

        var key = Key(name);
        return body.FirstOrDefault(pair => Key(pair.Key) == key).Value;
    }

    public static string? Str(this JsonObject body, string name) =>
        body.Get(name) is JsonValue value && value.TryGetValue<string>(out var text) ? text : null;

    public static decimal? Num(this JsonObject body, string name) => body.Get(name) switch
    {
        JsonValue value when value.TryGetValue<decimal>(out var number) => number,
        JsonValue value when value.TryGetValue<string>(out var text)
            && decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var parsed) => parsed,
        _ => null,
    };

    public static bool Bool(this JsonObject body, string name) =>
        body.Get(name) is JsonValue value && value.TryGetValue<bool>(out var flag) && flag;

    public static JsonArray Arr(this JsonObject body, string name) => body.Get(name) as JsonArray ?? [];

    public static JsonObject? Obj(this JsonObject body, string name) => body.Get(name) as JsonObject;

    /// <summary>Now, written the way the client writes its own times.</summary>
    public static string Stamp(DateTimeOffset at) => at.UtcDateTime.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture);

    private static string Key(string name) => name.Replace("_", string.Empty, StringComparison.Ordinal).ToLowerInvariant();
}
