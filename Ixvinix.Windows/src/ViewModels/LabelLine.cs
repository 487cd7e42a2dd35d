using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// A product in the print list, with how many of its labels to print.
///
/// The quantity is a string while it is being typed, so that an empty box or a half-finished number is not
/// replaced under the owner's fingers before they have finished; anything that is not a number counts as none
/// when it is read.
/// </summary>
public sealed partial class LabelLine : ObservableObject
{
    public required ProductSummary Product { get; init; }

    public string Name => Product.Name;

    public string Code => LabelSheet.CodeFor(Product);

    /// <summary>Whether this product already carries its own code. New-coded ones say so on the card.</summary>
    public bool HasOwnBarcode => !string.IsNullOrWhiteSpace(Product.Barcode);

    /// <summary>The number under the name, with a plain label where the till has minted one for this product.</summary>
    public string CodeText => HasOwnBarcode ? Code : Strings.T("{0} · new code", Code);

    /// <summary>
    /// Starts at one label per product when added to the list.
    /// </summary>
    [ObservableProperty] private string _copiesText = "1";

    /// <summary>
    /// Empty or half-typed text counts as 0, so an unfinished box prints no labels; negative
    /// numbers parse and pass through as they are.
    /// </summary>
    public int Copies => int.TryParse(CopiesText.Trim(), System.Globalization.NumberStyles.Integer,
        System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : 0;

    /// <summary>
    /// Starting from unreadable text, one press gives "1", because the unreadable text counted as
    /// 0.
    /// </summary>
    public void AddOne() => CopiesText = (Copies + 1).ToString(System.Globalization.CultureInfo.InvariantCulture);

    public void RemoveOne()
    {
        // Never lowers below 1, so the minus button cannot reach 0; emptying the box is the only
        // way to get none.
        if (Copies > 1)
        {
            CopiesText = (Copies - 1).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
