/*
 * Holds small state objects that back the two-factor, recovery-code, wakala close and wakala count
 * dialogs of MainWindow. Each object keeps the window plus the controls its handler reads or
 * writes. The async button handlers take a deferral, await an account or wakala call, show any
 * error, and set args.Cancel so the dialog stays open while there is no result. The deferral is
 * completed in finally, so the dialog is released even if the awaited call throws.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Application.Debts;
using Ixvinix.Application.Account;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    /// <summary>
    /// Two-step state: setup is filled by the start click and codes by the confirm click; each
    /// stays null until its call returns a value.
    /// </summary>
    private sealed class EnableTwoFactorState
    {
        public MainWindow owner;
        public Microsoft.UI.Xaml.Controls.PasswordBox password;
        public Ixvinix.Application.Account.TwoFactorSetup setup;
        public Microsoft.UI.Xaml.Controls.TextBlock error;
        public Microsoft.UI.Xaml.Controls.TextBox code;
        public System.Collections.Generic.IReadOnlyList<string> codes;
        public Microsoft.UI.Xaml.Controls.TextBlock confirmError;

        internal async void OnStartClicked(Microsoft.UI.Xaml.Controls.ContentDialog sender, Microsoft.UI.Xaml.Controls.ContentDialogButtonClickEventArgs args)
        {
            var deferral = args.GetDeferral();
            // With no setup returned, the click is cancelled so the dialog stays open showing the
            // error; a null error clears any earlier message.
            try { var result = await owner.Account.StartTwoFactorAsync(password.Password); setup = result.Value; error.Text = result.Error ?? string.Empty; args.Cancel = setup is null; }
            finally { deferral.Complete(); }
        }

        internal async void OnConfirmClicked(Microsoft.UI.Xaml.Controls.ContentDialog sender, Microsoft.UI.Xaml.Controls.ContentDialogButtonClickEventArgs args)
        {
            var deferral = args.GetDeferral();
            // A null codes value means confirmation failed, so the dialog stays open with
            // confirmError shown.
            try { var result = await owner.Account.ConfirmTwoFactorAsync(code.Text); codes = result.Value; confirmError.Text = result.Error ?? string.Empty; args.Cancel = codes is null; }
            finally { deferral.Complete(); }
        }
    }

    private sealed class RecoveryCodesState
    {
        public Microsoft.UI.Xaml.Controls.TextBox list;
        public MainWindow owner;

        internal void OnCopyClicked(Microsoft.UI.Xaml.Controls.ContentDialog sender, Microsoft.UI.Xaml.Controls.ContentDialogButtonClickEventArgs args)
        {
            // Copies the whole text box to the clipboard and cancels the click, so copying never
            // closes the dialog.
            var package = new global::Windows.ApplicationModel.DataTransfer.DataPackage(); package.SetText(list.Text); global::Windows.ApplicationModel.DataTransfer.Clipboard.SetContent(package); args.Cancel = true;
        }

        internal async void OnRegenerateClicked(Microsoft.UI.Xaml.Controls.ContentDialog sender, Microsoft.UI.Xaml.Controls.ContentDialogButtonClickEventArgs args)
        {
            var deferral = args.GetDeferral();
            try
            {
                var result = await owner.Account.RecoveryCodesAsync(true);
                // Joins the returned codes with Environment.NewLine, so three codes become three
                // lines; a null value keeps the old list shown.
                if (result.Value is { } regenerated) { list.Text = string.Join(global::System.Environment.NewLine, regenerated); }
                args.Cancel = true; // stays open so the codes can be copied
            }
            finally { deferral.Complete(); }
        }
    }

    private sealed class DisableTwoFactorState
    {
        public MainWindow owner;
        public Microsoft.UI.Xaml.Controls.PasswordBox password;
        public Microsoft.UI.Xaml.Controls.TextBlock error;

        internal async void OnDisableClicked(Microsoft.UI.Xaml.Controls.ContentDialog sender, Microsoft.UI.Xaml.Controls.ContentDialogButtonClickEventArgs args)
        {
            var deferral = args.GetDeferral();
            // The call returns only an error string: null lets the dialog close, and any other
            // value is shown and keeps it open.
            try { var failure = await owner.Account.DisableTwoFactorAsync(password.Password); error.Text = failure ?? string.Empty; args.Cancel = failure is not null; }
            finally { deferral.Complete(); }
        }
    }

    private sealed class WakalaCloseState
    {
        public MainWindow owner;
        public Microsoft.UI.Xaml.Controls.TextBlock error;

        internal async void OnCloseClicked(Microsoft.UI.Xaml.Controls.ContentDialog sender, Microsoft.UI.Xaml.Controls.ContentDialogButtonClickEventArgs args)
        {
            var deferral = args.GetDeferral();
            // The failure goes through Strings.T before display, and an empty string is passed
            // when the close succeeds.
            try { var failure = await owner.Wakala.CloseAsync(); error.Text = Strings.T(failure ?? string.Empty); args.Cancel = failure is not null; }
            finally { deferral.Complete(); }
        }
    }

    private sealed class WakalaCountState
    {
        public Ixvinix.Windows.ViewModels.WakalaBalanceRow row;

        /// <summary>
        /// Writes each new NumberBox value straight into the row's CountAmount.
        /// </summary>
        internal void OnCountChanged(Microsoft.UI.Xaml.Controls.NumberBox sender, Microsoft.UI.Xaml.Controls.NumberBoxValueChangedEventArgs args) => row.CountAmount = args.NewValue;
    }
}
