using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// A category offered for choosing, with whether it is chosen.
/// </summary>
public sealed partial class CategoryChoice : ObservableObject
{
    /// <summary>
    /// The category this entry stands for, with its product count.
    /// </summary>
    public required CategoryTally Tally { get; init; }

    /// <summary>
    /// Passes through from Tally; these never raise change notifications, so a new tally needs a
    /// new choice.
    /// </summary>
    public string Uuid => Tally.Uuid;

    public string Name => Tally.Name;

    public int ProductCount => Tally.ProductCount;

    /// <summary>
    /// The only value here that tells the screen when it changes.
    /// </summary>
    [ObservableProperty]
    public partial bool IsSelected { get; set; }
}
