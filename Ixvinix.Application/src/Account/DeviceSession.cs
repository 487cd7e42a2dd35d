namespace Ixvinix.Application.Account;

/// <summary>
/// One row of the "connected devices" list — a raw session the Library has no opinion on.
/// <para>
/// <b>Shared device, no per-account list.</b> Like the roster, there is no
/// "my sessions" endpoint; this is the single device-wide session list and the
/// caller marks its own row <see cref="IsCurrent"/> client-side (by the id it got
/// back at login), just as a signed-in device recognizes itself in the roster.
/// </para>
/// </summary>
public sealed record DeviceSession
{
    /// <summary>
    /// The caller compares this with the session id returned at login to set IsCurrent.
    /// </summary>
    public required string Id { get; init; }

    /// <summary>Which device record this is — <c>"user"</c> or <c>"employee"</c>.</summary>
    public string? Kind { get; init; }

    /// <summary>Desktop | Android | casher.</summary>
    public string? Platform { get; init; }

    /// <summary>
    /// Required for display. Detail and IpAddress are optional extras.
    /// </summary>
    public required string Name { get; init; }
    public string? Detail { get; init; }
    public string? IpAddress { get; init; }

    /// <summary>
    /// Either timestamp may be absent, so sorting or display must handle null.
    /// </summary>
    public DateTimeOffset? LastActiveAt { get; init; }
    public DateTimeOffset? SignedInAt { get; init; }

    /// <summary>
    /// True when this row is <i>this</i> device's own session. Decided locally by
    /// the caller, never by the Server (see the type-level note).
    /// </summary>
    public bool IsCurrent { get; init; }
}
