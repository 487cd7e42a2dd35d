namespace Ixvinix.Application.Auth;

/// <summary>Logs the owner in or out and keeps the rest of the app pointed at the right shop.</summary>
public interface ISessionService
{
    /// <summary>The account that is logged in, a fixed local account, or no one.</summary>
    SessionState Current { get; }

    /// <summary>
    /// Signs in with a password. The two-factor code is passed only on the second attempt, after
    /// the first returned TwoFactorRequired.
    /// </summary>
    Task<SignInOutcome> SignInAsync(string email, string password, string? twoFactorCode = null, CancellationToken cancellationToken = default);

    /// <summary>Signs in with an identity token Google returned to the browser.</summary>
    /// <param name="business">The company this computer is registered for — only needed to register a first account.</param>
    Task<SignInOutcome> SignInWithGoogleAsync(
        string idToken, LocalCompanyShop? business = null, CancellationToken cancellationToken = default);

    /// <summary>Logs in on the offline account when this computer was set up that way.</summary>
    Task<SessionState> RestoreAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Ends the session. Current then reports either no one or the fixed local account.
    /// </summary>
    Task SignOutAsync(CancellationToken cancellationToken = default);
}
