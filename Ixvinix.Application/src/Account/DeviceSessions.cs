namespace Ixvinix.Application.Account;
/// <summary>
/// How a revoke ended, named rather than inferred from the token: a signed-
/// out device looks exactly like every other one once its session is gone,
/// and only one of them should be swept away.
/// </summary>
public enum DeviceSessionOutcome
{
    /// <summary>Gone from the server.</summary>
    Done,
    /// <summary>The server could not be reached: not tried, so a row left on the
    /// screen settles nothing.</summary>
    Offline,
    /// <summary>Already gone — a double tap, or another device had revoked
    /// it first.</summary>
    AlreadyGone,
    /// <summary>This device's own session, which is refused rather than
    /// revoked.</summary>
    ThisDevice,
    /// <summary>
    /// Any other refusal from the server, as distinct from Offline: the request was made and did
    /// not succeed, so the row should stay.
    /// </summary>
    Failed,
}
/// <summary>
/// <c>/device-sessions</c>, through the same refresh-and-replay an ordinary
/// request makes.
/// </summary>
public interface IDeviceSessions
{
    /// <summary>
    /// Goes through the same refresh-and-replay as other requests, so an expired access token is
    /// renewed before the list is given up as unavailable.
    /// </summary>
    Task<DeviceSessionList> ListAsync(CancellationToken cancellationToken = default);

    /// <summary>Signs out one session. The server drops both of that session's
    /// tokens, so the device can do nothing further as that user even inside
    /// an unexpired access token.</summary>
    Task<DeviceSessionResult> RevokeAsync(string id, CancellationToken cancellationToken = default);

    /// <summary>Signs out every session except the one that asked.</summary>
    Task<DeviceSessionResult> RevokeOthersAsync(CancellationToken cancellationToken = default);
}
