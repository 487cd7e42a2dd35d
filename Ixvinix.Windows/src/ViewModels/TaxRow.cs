using Ixvinix.Application.Sales;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// One tax rate for display, with the wording for its on/off state.
/// </summary>
public sealed record TaxRow(TaxRecord Tax)
{
    public string Name => Tax.Name;
    /// <summary>
    /// Up to two decimals with no trailing zeros and a dot separator in any culture: 7.50 shows as
    /// "7.5%", 20 as "20%".
    /// </summary>
    public string RateText => $"{Tax.Rate.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture)}%";

    public string StatusText => Tax.IsActive
        ? "On — offered on the sell screen"
        : "Off — not offered";

    public string ToggleText => Tax.IsActive ? "Switch off" : "Switch on";

    /// <summary>
    /// Unlike StatusText and ToggleText, this short label goes through localization.
    /// </summary>
    public string StateText => Tax.IsActive ? Localization.Strings.T("On") : Localization.Strings.T("Off");

    public bool IsOff => !Tax.IsActive;
}
