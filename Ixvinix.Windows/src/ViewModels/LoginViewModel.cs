/*
 * Drives the sign-in screen along two paths: Google sign-in, and email and password with an
 * optional two-factor code. Both paths share IsBusy as a guard against overlapping runs and clear
 * ErrorMessage before they start. On success they raise SignedIn; on failure they put the
 * service's message in ErrorMessage. A password attempt that comes back as TwoFactorRequired turns
 * on the TwoFactorRequired flag, so the next attempt sends the code. The Google path first asks
 * the business service whether the business is local-only, and if so passes the current business
 * along with the token.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Auth;

namespace Ixvinix.Windows.ViewModels;

public sealed partial class LoginViewModel : ObservableObject
{
    private readonly ISessionService _session;
    private readonly IGoogleSignIn _google;
    private readonly ILocalBusiness _business;

    [ObservableProperty]
    private string email = string.Empty;

    [ObservableProperty]
    private string password = string.Empty;

    [ObservableProperty]
    private string twoFactorCode = string.Empty;

    [ObservableProperty]
    private bool twoFactorRequired;

    [ObservableProperty]
    private bool isBusy;

    [ObservableProperty]
    private string? errorMessage;

    /// <summary>Whether Google sign-in is configured.</summary>
    public bool CanUseGoogle => _google.IsConfigured;

    public LoginViewModel(ISessionService session, IGoogleSignIn google, ILocalBusiness business)
    {
        _session = session;
        _google = google;
        _business = business;
    }

    [RelayCommand]
    public async Task SignInWithGoogleAsync()
    {
        // A second invocation while a sign-in is still awaiting returns at once, so two sign-ins
        // never run in parallel from this view model.
        if (IsBusy) return;

        ErrorMessage = null;
        IsBusy = true;
        try
        {
            // ConfigureAwait(true) resumes on the captured context, so the property assignments
            // after each await run where the command started.
            var token = await _google.SignInAsync().ConfigureAwait(true);
            if (!token.Succeeded)
            {
                // The early return still passes through finally, so IsBusy is reset on this path
                // too.
                ErrorMessage = token.Error;
                return;
            }

            // A local-only business is handed along so it can be upgraded to cloud-backed.
            LocalCompanyShop? upgrade = null;
            if (await _business.IsLocalOnlyAsync().ConfigureAwait(true))
            {
                upgrade = await _business.CurrentAsync().ConfigureAwait(true);
            }

            // IdToken is assumed non-null whenever Succeeded is true; upgrade stays null unless
            // the business is local-only.
            var outcome = await _session.SignInWithGoogleAsync(token.IdToken!, upgrade)
                .ConfigureAwait(true);
            if (outcome.Succeeded)
                SignedIn?.Invoke(this, EventArgs.Empty);
            else
                ErrorMessage = outcome.Message;
        }
        finally
        {
            // Runs even when a call throws, so the screen never stays busy; the exception itself
            // still propagates to the caller.
            IsBusy = false;
        }
    }

    /// <summary>Raised once this shop's account is signed in.</summary>
    public event EventHandler? SignedIn;

    [RelayCommand]
    public async Task SignInAsync()
    {
        if (IsBusy) return;

        ErrorMessage = null;
        // Email is checked for whitespace and later trimmed, while Password is only checked for
        // emptiness and is sent untrimmed, so spaces inside it count.
        if (string.IsNullOrWhiteSpace(Email) || string.IsNullOrEmpty(Password))
        {
            ErrorMessage = "Enter your email and password.";
            return;
        }

        IsBusy = true;
        try
        {
            // The code goes out only once the flag is set and the field is non-empty, for example
            // "  123456 " becomes "123456"; otherwise null is sent.
            var outcome = await _session.SignInAsync(
                Email.Trim(),
                Password,
                TwoFactorRequired && TwoFactorCode.Length > 0 ? TwoFactorCode.Trim() : null);

            if (outcome.Succeeded)
            {
                // The secrets are cleared only on success, so a failed attempt leaves them in
                // place for a retry.
                Password = string.Empty;
                TwoFactorCode = string.Empty;
                SignedIn?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                // Nothing in this class sets the flag back to false, so once it is raised every
                // later attempt includes the code field.
                if (outcome.Result == SignInResult.TwoFactorRequired)
                    TwoFactorRequired = true;

                ErrorMessage = outcome.Message;
            }
        }
        finally
        {
            IsBusy = false;
        }
    }
}
