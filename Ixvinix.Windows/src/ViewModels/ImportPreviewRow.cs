/*
 * Turns one parsed import row into the text and flags the preview list shows, recomputing each
 * value from the wrapped row on every read.
 */
using System.Globalization;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>One parsed row in the import preview, with display text.</summary>
public sealed record ImportPreviewRow(ImportRow Row)
{
    public string LineText => "Line " + Row.Line.ToString(CultureInfo.InvariantCulture);
    public string Name => Row.Name.Length == 0 ? "(no name)" : Row.Name;
    /// <summary>
    /// The "(new)" mark appears only on ready rows that create a category; skipped rows show just
    /// the category name.
    /// </summary>
    public string CategoryText => Row.Category is null ? "No category"
        : Row.IsReady && Row.CreatesCategory ? Row.Category + " (new)" : Row.Category;
    /// <summary>
    /// The wholesale part is added only when a wholesale price is set.
    /// </summary>
    public string PriceText => Row.WholesalePrice is { } w
        ? Strings.T("Buy {0} · Sell {1} · Wholesale {2}", Format.Money(Row.BuyingPrice), Format.Money(Row.RetailPrice), Format.Money(w))
        : Strings.T("Buy {0} · Sell {1}", Format.Money(Row.BuyingPrice), Format.Money(Row.RetailPrice));
    public string StockText => "Stock " + Format.Quantity(Row.Stock, Row.Unit)
        + (Row.IsReady && Row.NewUnit is not null ? " " + Strings.T("(new unit)") : string.Empty);
    public bool IsReady => Row.IsReady;
    public bool IsSkipped => !Row.IsReady;
    /// <summary>
    /// Reason takes precedence over Note, so a row with both shows only Reason.
    /// </summary>
    public string Detail => Row.Reason ?? Row.Note ?? string.Empty;
    public bool HasDetail => Detail.Length > 0;
    /// <summary>
    /// Skipped rows never report a note, even when Note is set.
    /// </summary>
    public bool HasNote => Row.IsReady && Row.Note is not null;
}
