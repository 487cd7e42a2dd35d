/*
 * Makes a database snapshot in a uniquely named temp file, uploads it with a note and device,
 * version and company fields as one multipart request, and reports either a server reference or an
 * error message. Backup, server and connection failures become a SupportCopyResult rather than an
 * exception. The finally block removes the snapshot on every path.
 */
using System.Reflection;
using System.Text.Json;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Sync;
using Ixvinix.Contracts.Api;

namespace Ixvinix.Infrastructure.Support;

/// <summary>
/// The real support copy. Snapshots the database, then sends the snapshot and
/// the tester's note to the Support Center as one multipart request.
/// </summary>
public sealed class ApiSupportCopy : ISupportCopy
{
    private readonly IIxvinixApiClient _api;
    private readonly IBackups _backups;
    private readonly IDeviceIdProvider _device;

    public ApiSupportCopy(IIxvinixApiClient api, IBackups backups, IDeviceIdProvider device)
    {
        _api = api;
        _backups = backups;
        _device = device;
    }

    public async Task<SupportCopyResult> SendAsync(
        string? note, string? companyUuid, string? companyName,
        CancellationToken cancellationToken = default)
    {
        // The "N" format gives 32 hex digits with no hyphens, so concurrent sends get different
        // file names.
        var snapshot = Path.Combine(Path.GetTempPath(), $"ixvinix-support-{Guid.NewGuid():N}.db");

        try
        {
            var backup = await _backups.BackupAsync(snapshot, cancellationToken).ConfigureAwait(false);
            if (!backup.Succeeded)
            {
                // A failed backup returns its error without contacting the server. The finally
                // block still runs.
                return new SupportCopyResult(null, backup.Error);
            }

            // Drops build metadata after '+', for example "1.4.0+a1b2" becomes "1.4.0". The result
            // is null if the attribute is absent.
            var version = typeof(ApiSupportCopy).Assembly
                .GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
                .Split('+')[0];

            ApiEnvelope<JsonElement> envelope;
            // The stream is disposed before the finally block, so the snapshot is closed when the
            // delete runs.
            await using (var file = File.OpenRead(snapshot))
            {
                // A blank note is sent as null, and a non-blank note is trimmed. The version is
                // cut to 20 characters and the company name to 120.
                envelope = await _api.PostFileAsync<JsonElement>(
                        "support/diagnostic",
                        fields: new Dictionary<string, string?>
                        {
                            ["note"] = string.IsNullOrWhiteSpace(note) ? null : note.Trim(),
                            ["device_uuid"] = _device.DeviceId,
                            ["app_version"] = version is { Length: > 20 } ? version[..20] : version,
                            ["platform"] = "windows",
                            ["company_uuid"] = companyUuid,
                            ["company_name"] = companyName is { Length: > 120 }
                                ? companyName[..120] : companyName,
                        },
                        fileName: "ixvinix.db",
                        file: file,
                        cancellationToken: cancellationToken)
                    .ConfigureAwait(false);
            }

            if (!envelope.IsSuccess)
            {
                // An empty server message falls back to a generic refusal text.
                var message = envelope.Message;
                return new SupportCopyResult(
                    null, string.IsNullOrEmpty(message) ? "The server refused the copy." : message);
            }

            // A reference is taken only when Data is a JSON object with a string "reference"
            // property. Any other shape yields null.
            var reference = envelope.Data is { ValueKind: JsonValueKind.Object } data
                && data.TryGetProperty("reference", out var value)
                && value.ValueKind == JsonValueKind.String
                    ? value.GetString()
                    : null;

            // With no reference, success returns an empty string rather than null. Every failure
            // path passes null as the reference.
            return new SupportCopyResult(reference ?? string.Empty, null);
        }
        catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException)
        {
            // TaskCanceledException covers both HttpClient timeouts and cancellation through the
            // token, and both are reported as no connection.
            return new SupportCopyResult(
                null, "No connection. Sending a copy needs the internet.");
        }
        catch (IxvinixApiException ex)
        {
            // Other exception types are not caught here and propagate to the caller.
            return new SupportCopyResult(null, ex.Message);
        }
        finally
        {
            try
            {
                // Only IOException is swallowed. File.Delete does not throw when the backup never
                // created the file.
                File.Delete(snapshot);
            }
            catch (IOException)
            {
                // A leftover temp snapshot is not worth a failure.
            }
        }
    }
}
