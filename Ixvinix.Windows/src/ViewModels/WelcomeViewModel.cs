using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Auth;
using EventArgs = System.EventArgs;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// Starting a business, when the computer has no account: the business, its
/// first shop, and then the owner's account, confirmed with an emailed code.
/// </summary>
public sealed partial class WelcomeViewModel : ObservableObject
{
    private readonly ILocalBusiness _business;
    private readonly IRegistration _registration;

    public WelcomeViewModel(ILocalBusiness business, IRegistration registration)
    {
        _business = business;
        _registration = registration;
    }

    /// <summary>The business and the shop are written. Continue.</summary>
    public event EventHandler? BusinessCreated;

    /// <summary>
    /// The owner's account is verified. Carries what was typed, so sign-in can
    /// carry on from it rather than sending them off to type the same email and
    /// password a second time.
    /// </summary>
    public event EventHandler<(string Email, string Password)>? AccountReady;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsChoosing), nameof(IsSigningIn), nameof(IsMakingBusiness), nameof(IsMakingShop), nameof(IsMakingAccount), nameof(IsVerifying))]
    public partial WelcomeStep Step { get; set; }

    public bool IsChoosing => Step == WelcomeStep.Choose;
    public bool IsSigningIn => Step == WelcomeStep.SignIn;
    public bool IsMakingBusiness => Step == WelcomeStep.Business;
    public bool IsMakingShop => Step == WelcomeStep.Shop;
    public bool IsMakingAccount => Step == WelcomeStep.Account;
    public bool IsVerifying => Step == WelcomeStep.Verify;

    /// <summary>
    /// Already have an account? — but only when this computer has a business.
    /// Without one there is nothing to sign in to: it would open a screen that
    /// leads nowhere.
    /// </summary>
    [ObservableProperty] public partial bool HasLocalBusiness { get; set; }

    public async Task RefreshAsync()
    {
        // The sign-in choice is shown only when the business is local-only. The value is fetched
        // again on each refresh rather than remembered from the last screen.
        HasLocalBusiness = await _business.IsLocalOnlyAsync();
    }

    [ObservableProperty] public partial string CompanyName { get; set; } = string.Empty;
    [ObservableProperty] public partial string BusinessType { get; set; } = "Retail Store";

    /// <summary>
    /// The kinds of business to choose from.
    /// </summary>
    public static IReadOnlyList<string> BusinessTypes { get; } =
    [
        "Wakala", "Retail Store", "Supermarket", "Grocery Store", "Convenience Store",
        "Wholesale Shop", "Restaurant", "Café", "Bar / Pub", "Fast Food", "Food Truck",
        "Bakery", "Pharmacy", "Clinic", "Hospital", "Health & Beauty Shop", "Electronics Store",
        "Mobile Phone Shop", "Computer Store", "Fashion Store", "Clothing Store", "Shoe Store",
        "Boutique", "Hardware Store", "Construction Supplies", "Bookstore", "Stationery Shop",
        "Printing Services", "Salon / Barbershop", "Spa", "Event Planner", "Agribusiness",
        "Livestock Shop", "Fuel Station", "Car Wash", "Auto Parts Store", "Liquor Store",
        "Mini Mart", "Online Store (E-commerce)", "Service Business",

        "Other"
    ];

    /// <summary>
    /// What the shop could be — the words that only ever mean a shop, followed
    /// by everything a business could be.
    /// </summary>
    public static IReadOnlyList<string> ShopTypes { get; } =
        ["Main Store", "Branch", "Outlet", "Kiosk", "Warehouse", "Depot", "Online Store", "Pop-up", "Franchise", "Counter", .. BusinessTypes];

    [ObservableProperty]
    public partial string ShopType { get; set; } = "Retail Store";

    /// <summary>
    /// Runs only when the kind actually changes. The check compares with the old kind, so a shop
    /// type the user picked keeps its value; a shop type that still equals the previous business
    /// kind moves along with it.
    /// </summary>
    partial void OnBusinessTypeChanged(string? oldValue, string newValue)
    {
        // Follow the business's kind while the shop is still the default —
        // once it has been given its own, it is left alone.
        if (ShopType == oldValue) ShopType = newValue;
    }

    /// <summary>
    /// The currencies a business can keep its money in, so that amounts never
    /// wear the wrong symbol.
    /// </summary>
    public static IReadOnlyList<string> Currencies { get; } =
        ["TZS", "KES", "UGX", "RWF", "BIF", "USD", "EUR", "GBP", "NGN", "GHS", "ZAR", "EGP", "MAD", "ETB", "XOF", "XAF", "INR", "CNY", "JPY", "AED", "SAR", "CAD", "AUD", "BRL"];

    [ObservableProperty] public partial string Currency { get; set; } = "TZS";
    [ObservableProperty] public partial string CompanyAddress { get; set; } = string.Empty;
    [ObservableProperty] public partial string CompanyPhone { get; set; } = string.Empty;
    [ObservableProperty] public partial string CompanyEmail { get; set; } = string.Empty;
    [ObservableProperty] public partial string ShopName { get; set; } = string.Empty;
    [ObservableProperty] public partial string Location { get; set; } = string.Empty;
    [ObservableProperty] public partial string Phone { get; set; } = string.Empty;

    [ObservableProperty] public partial string OwnerName { get; set; } = string.Empty;
    [ObservableProperty] public partial string OwnerPhone { get; set; } = string.Empty;
    [ObservableProperty] public partial string Email { get; set; } = string.Empty;
    [ObservableProperty] public partial string Password { get; set; } = string.Empty;
    [ObservableProperty] public partial string ConfirmPassword { get; set; } = string.Empty;
    [ObservableProperty] public partial string Code { get; set; } = string.Empty;
    [ObservableProperty] public partial string? ErrorMessage { get; set; }
    [ObservableProperty] public partial string? InfoMessage { get; set; }
    [ObservableProperty] public partial bool IsBusy { get; set; }

    [RelayCommand]
    public void Go(string step)
    {
        ErrorMessage = null;
        InfoMessage = null;
        // The step arrives as text from the view's command parameter. A name that isn't a
        // WelcomeStep member throws here instead of leaving the screen on no step.
        Step = System.Enum.Parse<WelcomeStep>(step);
    }

    [RelayCommand]
    public void NextToShop()
    {
        ErrorMessage = null;
        if (CompanyName.Trim().Length < 2) { ErrorMessage = "Give the business a name of at least 2 characters."; return; }
        if (string.IsNullOrWhiteSpace(BusinessType)) { ErrorMessage = "Choose what kind of business it is."; return; }

        // Nearly every shop has the name of its business — asking twice is the
        // thing being avoided.
        if (ShopName.Trim().Length == 0) ShopName = CompanyName.Trim();

        Step = WelcomeStep.Shop;
    }

    [RelayCommand]
    public async Task CreateBusinessAsync()
    {
        ErrorMessage = null;
        if (ShopName.Trim().Length < 2) { ErrorMessage = "Give the shop a name of at least 2 characters."; return; }

        // The earlier step, checked again: a business with nothing in it is
        // easier to make than to undo.
        if (CompanyName.Trim().Length < 2) { ErrorMessage = "Give the business a name of at least 2 characters."; return; }
        if (string.IsNullOrWhiteSpace(BusinessType)) { ErrorMessage = "Choose what kind of business it is."; return; }

        IsBusy = true;
        try
        {
            await _business.CreateAsync(new NewBusiness
            {
                CompanyName = CompanyName,
                BusinessType = BusinessType,
                Currency = Currency ?? "TZS",
                CompanyAddress = CompanyAddress,
                CompanyPhone = CompanyPhone,
                CompanyEmail = CompanyEmail,
                ShopName = ShopName,
                ShopType = ShopType,
                Location = Location,
                Phone = Phone,
            });

            // This is set before the event is raised, so anything handling BusinessCreated already
            // sees that a business exists.
            HasLocalBusiness = true;
            // The event is raised only when CreateAsync completes. If it throws, the exception
            // passes through, IsBusy is still reset by the finally, and no step changes.
            BusinessCreated?.Invoke(this, EventArgs.Empty);
        }
        finally
        {
            // Any busy indicator bound to this is cleared on both success and failure.
            IsBusy = false;
        }
    }

    [RelayCommand]
    public async Task RegisterAsync()
    {
        ErrorMessage = null;

        if (OwnerName.Trim().Length < 2) { ErrorMessage = "Enter your name."; return; }
        // This is a shape check only. The service decides whether the address is real.
        if (!Email.Contains('@')) { ErrorMessage = "Enter the email address the code should go to."; return; }
        if (Password.Length < 8) { ErrorMessage = "Choose a password of at least 8 characters."; return; }
        if (Password != ConfirmPassword) { ErrorMessage = "The two passwords are not the same."; return; }

        // The business is read before IsBusy is set, so a missing business reports its error
        // without the busy state flashing on.
        var business = await _business.CurrentAsync();
        if (business is null) { ErrorMessage = "There is no business on this computer to register. Start one first."; return; }

        IsBusy = true;
        try
        {
            var result = await _registration.RegisterAsync(OwnerName, Email, OwnerPhone, Password, business);
            // A failed registration stays on the account step and shows the service's own message.
            if (!result.Succeeded) { ErrorMessage = result.Error; return; }

            // Old digits are cleared so a code from an earlier try is not sent against the new
            // one.
            Code = string.Empty;
            InfoMessage = Localization.Strings.T("We emailed a 6-digit code to {0}. Enter it to finish.", Email.Trim());
            Step = WelcomeStep.Verify;
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    public async Task VerifyAsync()
    {
        ErrorMessage = null;
        // The length is counted after trimming, so " 123456 " passes. The digits themselves are
        // left for the service to judge.
        if (Code.Trim().Length != 6) { ErrorMessage = "The code is 6 digits."; return; }

        IsBusy = true;
        try
        {
            // Email is passed untrimmed here as it was to RegisterAsync, but the text shown to the
            // user and the AccountReady payload are trimmed.
            var result = await _registration.VerifyEmailAsync(Email, Code.Trim());
            if (!result.Succeeded) { ErrorMessage = result.Error; return; }

            // The password is passed exactly as typed, with no trim, because spaces may belong to
            // it.
            AccountReady?.Invoke(this, (Email.Trim(), Password));
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    public async Task ResendAsync()
    {
        ErrorMessage = null;
        // Resend does not set IsBusy, so the user can press it again while a request is still
        // running.
        var result = await _registration.ResendCodeAsync(Email);
        if (result.Succeeded) InfoMessage = Localization.Strings.T("A new code is on its way to {0}.", Email.Trim());
        else ErrorMessage = result.Error;
    }

    /// <summary>
    /// This drops the secrets and messages but keeps the business, shop and owner details, so
    /// coming back to the screen does not mean typing them again.
    /// </summary>
    public void Clear()
    {
        Password = string.Empty;
        ConfirmPassword = string.Empty;
        Code = string.Empty;
        ErrorMessage = null;
        InfoMessage = null;
    }
}
