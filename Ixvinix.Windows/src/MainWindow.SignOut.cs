/*
 * Signs the till out in one of two ways. A business kept only on this computer goes through
 * ForgetLocalBusinessAsync, which offers either creating an account or a confirmed delete. Any
 * other business first asks for confirmation, waits out a running sync, runs one more pass when
 * the session may sync, and then re-reads the pending count. The local copy is wiped only when
 * nothing is pending or the business is deleted. Both of those paths end in FinishSignOutAsync,
 * and every cancel returns with the session untouched.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

/// <summary>
/// The till window.
/// </summary>
public sealed partial class MainWindow : Window
{
    private async Task SignOutAsync()
    {
        // A business kept only on this computer signs out its own way.
        if (Shell.Session.IsLocal)
        {
            await ForgetLocalBusinessAsync();
            return;
        }

        // ContentDialog in WinUI needs a XamlRoot to show, so each dialog here takes the window
        // content's root. Close is the default, so pressing Enter keeps the user signed in.
        var signOutDialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = "Sign out of Ixvinix?",
            Content = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                Text = "Anything waiting is sent first. Then this computer's copy of the business is cleared; signing in again brings it back from the server.",
            },
            PrimaryButtonText = "Sign out",
            CloseButtonText = "Stay signed in",
            DefaultButton = ContentDialogButton.Close,
        };

        // Any result other than Sign out, including dismissing the dialog, leaves the session as
        // it is.
        if (await signOutDialog.ShowAsync() != ContentDialogResult.Primary)
        {
            return;
        }

        // A pass already running is waited out; then one more is run so that anything waiting is sent.
        while (Shell.SyncState == SyncState.Syncing) await Task.Delay(250);
        // When the session cannot sync, no pass is run, so every pending change counts as unsent
        // below.
        if (Shell.Session.CanSync) await Shell.SyncCommand.ExecuteAsync(null);

        // The count is re-read after the pass so the warning reflects only what that pass could
        // not send.
        await Shell.RefreshPendingAsync();
        // This becomes true only when changes are pending and the user picks Sign out anyway, and
        // it then keeps the wipe below from running.
        var confirmed = false;
        if (Shell.PendingCount > 0)
        {
            // For example, 3 pending changes on a session that can sync read "3 changes have not
            // reached the server and could not be sent just now"; a single one reads "1 change
            // has".
            var warning = new ContentDialog
            {
                XamlRoot = Content.XamlRoot,
                Title = "Some changes have not been sent",
                Content = new TextBlock
                {
                    TextWrapping = TextWrapping.Wrap,
                    Text = $"{Shell.PendingCount} change{(Shell.PendingCount == 1 ? " has" : "s have")} not reached the server"
                         + (Shell.Session.CanSync ? " and could not be sent just now." : " — the Free plan keeps data on this computer.")
                         + " If you sign out they stay safely on this computer, out of sight, and are sent the next time this account signs in here.",
                },
                PrimaryButtonText = "Sign out anyway",
                CloseButtonText = "Cancel",
                DefaultButton = ContentDialogButton.Close,
            };

            confirmed = await warning.ShowAsync() == ContentDialogResult.Primary;
            if (!confirmed)
            {
                return;
            }
        }

        // Changes that have not reached the server stay on this computer; otherwise its copy is cleared.
        if (!confirmed)
        {
            // For example, a pending count of 0 leaves confirmed false, so the copy is wiped; 3
            // pending plus Sign out anyway skips the wipe.
            await _localBusiness.WipeAsync();
        }

        // The wiped path and the kept path finish the same way.
        await FinishSignOutAsync();
    }

    private async Task ForgetLocalBusinessAsync()
    {
        // Primary is the default here, so Enter leads to creating an account rather than deleting.
        var sure = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = "This business has no account",
            Content = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                Text = "It lives only on this computer, so leaving it deletes it for good. Create an account to keep it backed up online.",
            },
            PrimaryButtonText = "Create an account",
            SecondaryButtonText = "Delete the business",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Primary,
        };

        switch (await sure.ShowAsync())
        {
            case ContentDialogResult.Primary:
                // Creating an account opens the welcome flow at its account step and does not sign
                // out.
                ShowWelcome(WelcomeStep.Account);
                return;
            case ContentDialogResult.Secondary:
            {
                // Deleting takes a second confirmation whose default is Cancel.
                var confirm = new ContentDialog
                {
                    XamlRoot = Content.XamlRoot,
                    Title = "Delete the business and everything in it?",
                    Content = new TextBlock
                    {
                        TextWrapping = TextWrapping.Wrap,
                        Text = "Products, sales, customers — all of it. This cannot be undone.",
                    },
                    PrimaryButtonText = "Delete",
                    CloseButtonText = "Cancel",
                    DefaultButton = ContentDialogButton.Close,
                };

                if (await confirm.ShowAsync() != ContentDialogResult.Primary)
                {
                    return;
                }

                // The local business is wiped only after both confirmations; break then leads on
                // to FinishSignOutAsync.
                await _localBusiness.WipeAsync();
                break;
            }
            default:
                // Cancelling or dismissing the first dialog changes nothing.
                return;
        }

        await FinishSignOutAsync();
    }

}
