/*
 * Copies values from view models into named XAML controls by hand, one Update method per screen or
 * area. Each method works from a view model it is given (login, welcome, sale history) or one it
 * reads from a property (Shell, Updates), and returns without changing anything when that view
 * model is null. It then sets text, passwords, commands, item lists and visibility on the
 * controls, turning flags into Visibility through ToVisibility. UpdateWelcomeBindings also runs
 * UpdateSigningInBindings, so the welcome model drives the signing-in overlay.
 */
using Microsoft.UI.Xaml;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{

    /// <summary>
    /// Shows or hides the signing-in overlay from one flag; UpdateWelcomeBindings passes it the
    /// welcome model's IsSigningIn.
    /// </summary>
    private void UpdateSigningInBindings(bool isSigningIn)
    {
        SigningInOverlay.Visibility = ToVisibility(isSigningIn);
    }

    private void UpdateLoginBindings(LoginViewModel? login)
    {
        // A null login leaves every login control holding whatever it last received, because
        // nothing is cleared on this path.
        if (login is null)
        {
            return;
        }

        LoginEmailBox.Text = login.Email;
        LoginPasswordBox.Password = login.Password;
        TwoFactorCodeBox.Visibility = ToVisibility(login.TwoFactorRequired);
        TwoFactorCodeBox.Text = login.TwoFactorCode;
        SignInButton.Command = login.SignInCommand;

        // One Visibility value is computed once and applied to four Google controls on the login,
        // register and license screens, so they stay in step: CanUseGoogle false hides all four.
        var googleVisibility = ToVisibility(login.CanUseGoogle);
        LoginGoogleButton.Visibility = googleVisibility;
        RegisterGoogleButton.Visibility = googleVisibility;
        RegisterGoogleDivider.Visibility = googleVisibility;
        LicenseGoogleButton.Visibility = googleVisibility;

        LoginGoogleButton.Command = login.SignInWithGoogleCommand;
        RegisterGoogleButton.Command = login.SignInWithGoogleCommand;
        LicenseGoogleButton.Command = login.SignInWithGoogleCommand;

        // The same error message is copied to the error text of all three screens.
        LoginErrorText.Text = login.ErrorMessage;
        RegisterErrorText.Text = login.ErrorMessage;
        LicenseErrorText.Text = login.ErrorMessage;

        // Both busy indicators follow the one IsBusy flag.
        var busyVisibility = ToVisibility(login.IsBusy);
        LoginBusyIndicator.Visibility = busyVisibility;
        LicenseBusyIndicator.Visibility = busyVisibility;
    }

    private void UpdateWelcomeBindings(WelcomeViewModel? welcome)
    {
        if (welcome is null)
        {
            return;
        }

        UpdateSigningInBindings(welcome.IsSigningIn);

        // Six buttons on different screens are all given the same GoCommand.
        CreateAccountButton.Command = welcome.GoCommand;
        ShopBackButton.Command = welcome.GoCommand;
        CompanyBackButton.Command = welcome.GoCommand;
        LocalBusinessGoButton.Command = welcome.GoCommand;
        LicenseBackButton.Command = welcome.GoCommand;
        LicenseAlternateButton.Command = welcome.GoCommand;

        VerificationCodeBox.Text = welcome.Code;
        VerifyButton.Command = welcome.VerifyCommand;
        ResendButton.Command = welcome.ResendCommand;

        OwnerNameBox.Text = welcome.OwnerName;
        RegisterEmailBox.Text = welcome.Email;
        OwnerPhoneBox.Text = welcome.OwnerPhone;
        RegisterPasswordBox.Password = welcome.Password;
        ConfirmPasswordBox.Password = welcome.ConfirmPassword;
        RegisterButton.Command = welcome.RegisterCommand;

        ShopNameBox.Text = welcome.ShopName;
        ShopLocationBox.Text = welcome.Location;
        ShopPhoneBox.Text = welcome.Phone;
        // ItemsSource is set before SelectedItem so the selected value is applied to a list that
        // already holds the choices.
        WelcomeShopTypeCombo.ItemsSource = WelcomeViewModel.ShopTypes;
        WelcomeShopTypeCombo.SelectedItem = welcome.ShopType;
        CreateBusinessButton.Command = welcome.CreateBusinessCommand;

        CompanyNameBox.Text = welcome.CompanyName;
        WelcomeBusinessTypeCombo.ItemsSource = WelcomeViewModel.BusinessTypes;
        WelcomeBusinessTypeCombo.SelectedItem = welcome.BusinessType;
        WelcomeCurrencyCombo.ItemsSource = WelcomeViewModel.Currencies;
        WelcomeCurrencyCombo.SelectedItem = welcome.Currency;
        CompanyAddressBox.Text = welcome.CompanyAddress;
        CompanyPhoneBox.Text = welcome.CompanyPhone;
        CompanyEmailBox.Text = welcome.CompanyEmail;
        NextToShopButton.Command = welcome.NextToShopCommand;

        // The local business panel is shown only when HasLocalBusiness is true.
        LocalBusinessPanel.Visibility = ToVisibility(welcome.HasLocalBusiness);
    }

    private void UpdateShellBindings()
    {
        // Shell is read once into a local, so the null check and the three reads below use the
        // same instance.
        var shell = Shell;
        if (shell is null)
        {
            return;
        }

        HardwareStatusText.Text = shell.HardwareStatus;
        SyncMessageText.Text = shell.LastSyncMessage;
        // The last sync message is shown in two places: the main sync text and the settings
        // screen.
        SettingsSyncMessageText.Text = shell.LastSyncMessage;
    }

    private void UpdateUpdatesBindings()
    {
        // Updates is read once into a local so the null check and all later reads see one
        // instance.
        var updates = Updates;
        if (updates is null)
        {
            return;
        }

        RestartToUpdateButton.Command = updates.RestartToUpdateCommand;
        // Each update button gets both its command and a visibility flag, so it can be hidden
        // without losing its command.
        RestartToUpdateButton.Visibility = ToVisibility(updates.CanRestart);
        UpdateNotesPanel.Visibility = ToVisibility(updates.HasNotes);
        UpdateLaterButton.Command = updates.LaterCommand;
        UpdateLaterButton.Visibility = ToVisibility(updates.CanPutOff);
    }

    private void UpdateHistoryBindings(SaleHistoryViewModel? history)
    {
        if (history is null)
        {
            return;
        }

        // Only the panel's visibility depends on HasSelection; every receipt field below is
        // assigned whether or not a sale is selected.
        HistoryReceiptPanel.Visibility = ToVisibility(history.HasSelection);
        HistoryLockedText.Text = history.LockedText;
        HistoryCancelledBadge.Visibility = ToVisibility(history.IsCancelled);
        HistoryReceiptLinesList.ItemsSource = history.ReceiptLines;
        // The discount, tax and balance rows are shown only when their flags are set, while their
        // texts are filled every time.
        HistoryDiscountRow.Visibility = ToVisibility(history.HasDiscount);
        HistoryTaxRow.Visibility = ToVisibility(history.HasTax);
        HistoryPaymentsList.ItemsSource = history.ReceiptPayments;
        HistoryBalanceRow.Visibility = ToVisibility(history.HasBalance);
        HistoryDueText.Text = history.ReceiptDue;
        HistoryPaidText.Text = history.ReceiptPaid;
        HistoryTotalText.Text = history.ReceiptTotal;
        HistoryTaxLabelText.Text = history.ReceiptTaxLabel;
        HistoryTaxText.Text = history.ReceiptTax;
        HistoryDiscountText.Text = history.ReceiptDiscount;
    }
}
