using Microsoft.UI.Xaml;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Auth;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

// What happens when the session cannot be refreshed. The cashier keeps the
// till: finished sales stay, and the recovery is signing in again — not
// starting up, which would set everything aside first.
public sealed partial class MainWindow
{
    private void AttachSessionHealth(SessionHealth health)
    {
        _health = health;
        // Health changes may arrive off the UI thread, so reflecting them is queued onto the
        // window's dispatcher.
        _health.Changed += (_, _) => DispatcherQueue.TryEnqueue(ReflectSessionHealth);
        ReflectSessionHealth();
    }

    private void ReflectSessionHealth()
    {
        // The lost-session banner shows only while someone is signed in; a signed-out till has
        // nothing to recover.
        Shell.IsSessionLost = _health.IsLost && _session.Current.IsSignedIn;

        // Signing in again puts the cashier straight back into trading: the upload
        // that gave up is what the sign-in was for, and without it the work just
        // done would sit waiting for any other reason to send it.
        if (!_health.IsLost && _signingInAgain)
        {
            // The flag is cleared before syncing, so a later recovery that was not a sign-in again
            // does not start another sync.
            _signingInAgain = false;
            _ = Shell.SyncCommand.ExecuteAsync(null);
        }
    }

    private void OnSignInAgainClick(object sender, RoutedEventArgs e)
    {
        // A member of this shop, so the only address taken is the one they log
        // in with; showing it saves typing what was already given once.
        _signingInAgain = true;
        // A missing session email keeps whatever was already typed.
        Login.Email = Shell.Session.Email ?? Login.Email;
        ShowWelcome(WelcomeStep.SignIn);
    }

    private void OnKeepWorkingClick(object sender, RoutedEventArgs e)
    {
        // Dismissing clears the flag, so a later recovery does not trigger a sync the cashier did
        // not ask for.
        _signingInAgain = false;
        LoginOverlay.Visibility = Visibility.Collapsed;
    }
}
