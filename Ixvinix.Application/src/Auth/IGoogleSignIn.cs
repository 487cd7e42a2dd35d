namespace Ixvinix.Application.Auth;

/// <summary>Asks the user's browser for a Google identity token.</summary>
public interface IGoogleSignIn
{
    /// <summary>Whether the client id has been configured for this build.</summary>
    bool IsConfigured { get; }

    /// <summary>Opens the browser, waits for the redirect and returns the token it came with.</summary>
    Task<GoogleToken> SignInAsync(CancellationToken cancellationToken = default);
}
