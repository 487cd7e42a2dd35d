using Ixvinix.Application.Catalog;
using Ixvinix.Application.StockCounts;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Ixvinix.Windows.ViewModels;

/// <summary>One product being counted, with its expected quantity and the counted quantity being typed.</summary>
public sealed partial class CountLineEditor : ObservableObject
{
    /// <summary>Reasons offered when the count differs.</summary>
    public static IReadOnlyList<string> Reasons { get; } = [.. StockCountReasons.All.Select(reason => reason.Label)];

    /// <summary>The product being counted.</summary>
    public required ProductSummary Product { get; init; }

    /// <summary>Expected closing quantity on the store's books.</summary>
    public required decimal Expected { get; init; }

    /// <summary>The product name.</summary>
    public string Name => Product.Name;

    /// <summary>The expected quantity with the unit, read before the count in progress.</summary>
    public string ExpectedText => Ixvinix.Windows.Localization.Strings.T("Expected {0}", Format.Quantity(Expected, Product.UnitSymbol));

    /// <summary>The counted quantity as typed, empty until the product is counted.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(VarianceText)), NotifyPropertyChangedFor(nameof(Differs))]
    public partial string CountedText { get; set; } = string.Empty;

    /// <summary>Why the count differs from the expected quantity, empty when it does not.</summary>
    [ObservableProperty]
    public partial string ReasonLabel { get; set; }

    /// <summary>The counted quantity, zero while nothing has been typed.</summary>
    public decimal Counted => PurchaseLineEditor.Parse(CountedText);

    /// <summary>Counted minus expected, positive for an overage and negative for a shortage.</summary>
    public decimal Variance => Counted - Expected;

    /// <summary>True once the count is typed and no longer matches the expected quantity.</summary>
    public bool Differs => CountedText.Trim().Length > 0 && Math.Abs(Variance) >= 0.0005m;

    /// <summary>The variance with its unit, prefixed with its sign, or that the product has not been counted.</summary>
    public string VarianceText => CountedText.Trim().Length == 0
        ? "Not counted"
        : Differs
            ? (Variance > 0 ? "+" : "−") + Format.Quantity(Math.Abs(Variance), Product.UnitSymbol)
            : "As expected";

    /// <summary>The line to send, with the label of the chosen reason mapped back to its stored key.</summary>
    public CountLine ToLine() => new()
    {
        ProductUuid = Product.Uuid,
        ProductName = Product.Name,
        Expected = Expected,
        Counted = Counted,
        Reason = Differs
            ? StockCountReasons.All.FirstOrDefault(reason => reason.Label == ReasonLabel).Value
            : null,
        DecimalAllowed = Product.DecimalAllowed,
        UnitSymbol = Product.UnitSymbol,
    };
}
