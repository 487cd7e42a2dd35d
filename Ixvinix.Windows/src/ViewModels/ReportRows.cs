using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Ixvinix.Windows.ViewModels;

/// <summary>One line of a statement: a label, an amount, maybe a note.</summary>
/// <remarks>
/// A statement is a column of these, so the view can bind one list and lay every report out
/// the same way.
/// </remarks>
public sealed record StatementLine(string Label, string Amount, bool IsTotal = false, string? Note = null)
{
    /// <summary>Whether the line carries a note.</summary>
    public bool HasNote => Note is not null;
}

/// <summary>One row of a group-and-total report (takings by payment method, by category, and so on).</summary>
public sealed record ShareRow(string Name, string Amount, string Share, string? Detail = null);

/// <summary>One product's run through the till, for the product reports.</summary>
public sealed record ProductReportRow(Application.Reports.ProductPerformance Product)
{
    public string Name => Product.Name;
    public string Sold => Format.Quantity(Product.Quantity, Product.UnitSymbol) + " sold";
    public string Revenue => Format.Money(Product.Revenue);
    public string Profit => Format.Money(Product.Profit);
    /// <summary>
    /// Margin is a fraction: 0.25 shows as "25%"; a product with no margin shows a dash.
    /// </summary>
    public string Margin => Product.Margin is { } margin ? margin.ToString("0%", CultureInfo.InvariantCulture) : "—";

    /// <summary>Below cost: revenue did not cover what was paid for the goods.</summary>
    public bool IsLoss => Product.Profit < 0;
}

/// <summary>A product that has sat unsold since the cutoff, and the room it is tying up.</summary>
public sealed record DeadStockRow(Application.Reports.DeadStockItem Item)
{
    public string Name => Item.Name;
    /// <summary>
    /// Uses Format.Stock rather than Format.Quantity, which the reorder rows use for their stock.
    /// </summary>
    public string Stock => Format.Stock(Item.Stock, Item.UnitSymbol);
    public string TiedUp => Format.Money(Item.CostValue) + " at cost";
}

/// <summary>A report you can run, with the group it is listed under.</summary>
public sealed record ReportChoice(Application.Reports.ReportDefinition Definition)
{
    public string Category => Application.Reports.ReportCatalog.CategoryLabel(Definition.Category);

    public string Label => Definition.Label;

    /// <summary>
    /// Gives a readable text such as "Category · Label" wherever the choice is shown without a
    /// template.
    /// </summary>
    public override string ToString() => Category + " · " + Label;
}
