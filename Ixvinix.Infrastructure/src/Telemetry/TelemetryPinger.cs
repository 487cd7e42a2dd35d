/*
 * Collects a status ping and posts it to the API. The ping holds the device identifier, the OS
 * label, the BIOS manufacturer and model from the registry, the oldest non-deleted company from
 * SQLite, and the sign-in state. When the server answers with a different device_uuid, that value
 * is adopted through the device provider, so later pings and support copies use it. The method
 * returns whether the envelope reported success. Failures become false unless cancellation was
 * requested.
 */
using System.Data.Common;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Win32;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Auth;
using Ixvinix.Infrastructure.Persistence;

namespace Ixvinix.Infrastructure.Telemetry;

/// <summary>Posts the built-in status ping.</summary>
public sealed class TelemetryPinger
{
    private const string PingPath = "telemetry/ping";

    private readonly IIxvinixApiClient _api;
    private readonly IDeviceIdProvider _deviceId;
    private readonly ISqliteConnectionFactory _connections;

    public TelemetryPinger(
        IIxvinixApiClient api, IDeviceIdProvider deviceId, ISqliteConnectionFactory connections)
    {
        _api = api;
        _deviceId = deviceId;
        _connections = connections;
    }

    /// <summary>
    /// Sends the ping and returns whether it was delivered. Never throws.
    /// </summary>
    public async Task<bool> PingAsync(
        SessionState session, string appVersion, string buildNumber,
        CancellationToken cancellationToken = default)
    {
        // A null session throws here, before the try, so it is not turned into false.
        ArgumentNullException.ThrowIfNull(session);

        try
        {
            // The database and registry reads run inside the try. Any exception they throw makes
            // the ping return false.
            var (companyUuid, companyName) = Company();
            var (manufacturer, machineModel) = Machine();

            // Every optional string passes through Clip: blank becomes null, and values are
            // trimmed and cut to the server's field lengths.
            var ping = new Ping
            {
                DeviceUuid = _deviceId.DeviceId,
                Platform = "windows",
                OsVersion = Clip(OsVersion(), 40),
                DeviceModel = Clip(machineModel, 80),
                Manufacturer = Clip(manufacturer, 60),
                AppVersion = Clip(appVersion, 20),
                BuildNumber = Clip(buildNumber, 20),
                Authenticated = session.IsSignedIn,
                UserId = session.IsSignedIn ? session.UserId : null,
                CompanyUuid = Clip(companyUuid, 36),
                CompanyName = Clip(companyName, 120),
            };

            var envelope = await _api
                .PostEnvelopeAsync<JsonElement>(PingPath, ping, cancellationToken)
                .ConfigureAwait(false);

            // The device ID is corrected only when the response is a successful object carrying a
            // string device_uuid.
            if (envelope.IsSuccess && envelope.Data.ValueKind == JsonValueKind.Object
                && envelope.Data.TryGetProperty("device_uuid", out var echoed)
                && echoed.ValueKind == JsonValueKind.String)
            {
                // Keep the central UUID authoritative.
                var uuid = echoed.GetString();
                if (!string.IsNullOrEmpty(uuid)
                    && !string.Equals(uuid, ping.DeviceUuid, StringComparison.OrdinalIgnoreCase))
                {
                    // Adopt ignores values that are not GUIDs and persists valid ones to the
                    // device-id file.
                    _deviceId.Adopt(uuid);
                }
            }

            // Success is reported even when the response carries no device_uuid.
            return envelope.IsSuccess;
        }
        catch (Exception) when (!cancellationToken.IsCancellationRequested)
        {
            // When cancellation was requested, the exception propagates instead of being mapped to
            // false.
            return false;
        }
    }

    private (string? Uuid, string? Name) Company()
    {
        using var connection = _connections.Open();
        using var command = connection.CreateCommand();
        // Selects the earliest created non-deleted company. With no rows, both values are null.
        command.CommandText =
            "SELECT uuid, name FROM companies WHERE is_deleted = 0 ORDER BY created_at LIMIT 1;";
        using var reader = command.ExecuteReader();
        return reader.Read()
            ? (reader.GetString(0), reader.GetString(1))
            : (null, null);
    }

    internal static string? OsVersion()
    {
        using var key = Registry.LocalMachine.OpenSubKey(
            @"SOFTWARE\Microsoft\Windows NT\CurrentVersion");

        var build = Environment.OSVersion.Version.Build;
        // Build 22631 gives "Windows 11" and 19045 gives "Windows 10". Any build below 22000 is
        // labelled Windows 10.
        var family = build >= 22000 ? "Windows 11" : "Windows 10";
        // DisplayVersion is preferred, with ReleaseId as a fallback. If both are missing, or the
        // key is absent, the result is "Windows 11 (build 22631)" style.
        var release = key?.GetValue("DisplayVersion") as string
            ?? key?.GetValue("ReleaseId") as string;

        return string.IsNullOrWhiteSpace(release) ? $"{family} (build {build})" : $"{family} {release}";
    }

    private static (string? Manufacturer, string? Model) Machine()
    {
        using var key = Registry.LocalMachine.OpenSubKey(
            @"HARDWARE\DESCRIPTION\System\BIOS");
        // A missing key or value gives null for that field. Present values are trimmed.
        return ((key?.GetValue("SystemManufacturer") as string)?.Trim(),
                (key?.GetValue("SystemProductName") as string)?.Trim());
    }

    /// <summary>
    /// Example: "  abcdefgh  " with max 5 trims to "abcdefgh", which is over 5 characters, so it
    /// becomes "abcde".
    /// </summary>
    private static string? Clip(string? text, int max) =>
        string.IsNullOrWhiteSpace(text) ? null :
        text.Trim().Length > max ? text.Trim()[..max] : text.Trim();

    /// <summary>
    /// Request body for the ping. The JsonPropertyName attributes fix the snake_case names the
    /// endpoint reads.
    /// </summary>
    private sealed record Ping
    {
        [JsonPropertyName("device_uuid")]
        public required string DeviceUuid { get; init; }

        [JsonPropertyName("platform")]
        public required string Platform { get; init; }

        [JsonPropertyName("os_version")]
        public string? OsVersion { get; init; }

        [JsonPropertyName("device_model")]
        public string? DeviceModel { get; init; }

        [JsonPropertyName("manufacturer")]
        public string? Manufacturer { get; init; }

        [JsonPropertyName("app_version")]
        public string? AppVersion { get; init; }

        [JsonPropertyName("build_number")]
        public string? BuildNumber { get; init; }

        [JsonPropertyName("authenticated")]
        public bool Authenticated { get; init; }

        [JsonPropertyName("user_id")]
        public int? UserId { get; init; }

        [JsonPropertyName("company_uuid")]
        public string? CompanyUuid { get; init; }

        [JsonPropertyName("company_name")]
        public string? CompanyName { get; init; }
    }
}
