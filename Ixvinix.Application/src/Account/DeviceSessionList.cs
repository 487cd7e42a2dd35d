namespace Ixvinix.Application.Account;


/// <summary>
/// Result of listing the device-wide sessions on one device. The
/// endpoint does not say which session is the caller's own — deciding which
/// row is <see cref="DeviceSession.IsCurrent"/> is the caller's job.
/// </summary>
public sealed record DeviceSessionList(
    DeviceSessionOutcome Outcome,
    IReadOnlyList<DeviceSession> Sessions,
    string? Error = null);
