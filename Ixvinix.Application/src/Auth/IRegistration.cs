namespace Ixvinix.Application.Auth;

/// <summary>Registers a new account and sees a confirmation email through to the end.</summary>
public interface IRegistration
{
    /// <summary>
    /// Registers this computer's company and its owner as one account in the cloud, then
    /// signs in so the app opens into it. The company's own id comes back from the server
    /// and the holding shop takes it on, so no seed or migration is ever needed.
    /// </summary>
    Task<RegistrationResult> RegisterAsync(
        string name, string email, string phone, string password, LocalCompanyShop business,
        CancellationToken cancellationToken = default);

    /// <summary>Confirms the six-digit code and, when it matches, signs the company in.</summary>
    Task<RegistrationResult> VerifyEmailAsync(string email, string code, CancellationToken cancellationToken = default);

    /// <summary>Asks the server for a fresh code, for when the first one never arrived.</summary>
    Task<RegistrationResult> ResendCodeAsync(string email, CancellationToken cancellationToken = default);
}
