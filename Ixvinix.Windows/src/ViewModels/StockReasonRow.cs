using System.Globalization;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// A "Movement types" row shaped for the list: the type reads as its label,
/// and the net carries the sign the total already has.
/// </summary>
public sealed record StockReasonRow(StockReasonTotal Total)
{
    public string Reason => Strings.T(AdjustmentTypes.Name(Total.Type));

    /// <summary>
    /// The count is grouped in the current culture before translation, e.g. 1234 becomes "1,234
    /// movements".
    /// </summary>
    public string Detail => Strings.T("{0} movements", Total.Count.ToString("N0", CultureInfo.CurrentCulture));

    /// <summary>
    /// Only a positive net gets "+" added; zero gets no sign, and the minus of a negative net is
    /// assumed to come from Format.Quantity.
    /// </summary>
    public string Net => (Total.Net > 0m ? "+" : string.Empty) + Format.Quantity(Total.Net);
}
