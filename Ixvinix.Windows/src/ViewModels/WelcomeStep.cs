namespace Ixvinix.Windows.ViewModels;

/// <summary>The state of the welcome wizard.</summary>
public enum WelcomeStep
{
    /// <summary>The "choose your path" step.</summary>
    Choose,

    /// <summary>The sign-in step.</summary>
    SignIn,

    /// <summary>The business-category selection step.</summary>
    Business,

    /// <summary>The shop-category selection step.</summary>
    Shop,

    /// <summary>The account/invitation step.</summary>
    Account,

    /// <summary>The phone-verification-code step.</summary>
    Verify,
}
