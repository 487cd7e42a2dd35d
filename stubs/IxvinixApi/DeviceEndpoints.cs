// The stand-in for the Ixvinix API server (not the real server): what a till sends about itself —
// the status ping, a support copy of its database, and the question whether its version is current.
namespace IxvinixApi;

internal static class DeviceEndpoints
{
    public static void Map(IEndpointRouteBuilder api)
    {
        api.Open("telemetry/ping", call =>
        {
            call.State.Pings.Add(call.Body);
            return Envelope.Ok(new { device_uuid = call.Body.Str("device_uuid") });
        });
        // The notes of every release for the platform newer than the till's version, oldest first.
        api.Open("app/check-update", call =>
        {
            var current = Version.TryParse(call.Body.Str("current_version"), out var version) ? version : new Version(0, 0);
            var newer = call.State.Releases
                .Where(release => release.Platform == call.Body.Str("platform") && release.Version > current)
                .OrderBy(release => release.Version).ToList();
            return Envelope.Ok(new
            {
                release_notes = newer.Count == 0 ? null : string.Join("\n\n", newer.Select(release => release.Notes)),
                force_update = newer.Any(release => release.Forced),
            });
        });

        // Multipart: the form fields and the database copy under the field "file".
        api.MapPost("support/diagnostic", async (HttpContext http, StandInState state) =>
        {
            if (!http.Request.HasFormContentType) return Envelope.Invalid("file", "Send the copy as a multipart form.");
            var form = await http.Request.ReadFormAsync().ConfigureAwait(false);
            if (form.Files.GetFile("file") is not { Length: > 0 } file) return Envelope.Invalid("file", "Attach the database copy.");

            var reference = "SUP-" + StandInState.Digits(8);
            lock (state.Gate)
            {
                state.SupportUploads.Add(new SupportUpload(reference,
                    form.ToDictionary(field => field.Key, field => field.Value.ToString()), file.FileName, file.Length));
            }

            return Envelope.Ok(new { reference }, "The copy arrived.");
        });
    }
}
