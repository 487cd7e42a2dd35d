namespace Ixvinix.Application.Auth;


/// <summary>
/// Result of registering details — a validation gate, not an authentication check.
/// </summary>
public sealed record RegistrationResult(bool Succeeded, string? Error = null)
{
    /// <summary>
    /// Always pairs Succeeded false with the message. Success is built through the constructor,
    /// leaving Error null.
    /// </summary>
    public static RegistrationResult Failed(string error) => new(false, error);
}
