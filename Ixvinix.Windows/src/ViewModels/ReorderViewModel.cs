/*
 * Builds and checks the reorder sheet. LoadAsync fetches the shop's reorder items and rebuilds one
 * ticked row per item, with its suggested amount as editable text, then sets the count, status and
 * has-rows values from the same list. After that the rows change only through ticks, typed
 * amounts, ChooseAll or ChooseNone. Chosen is read last: it returns the ticked rows only when at
 * least one row is ticked and every ticked row has a positive amount, and otherwise it puts the
 * reason in the status message.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>One selectable line in the reorder sheet.</summary>
public sealed partial class ReorderRow : ObservableObject
{
    public required ReorderItem Item { get; init; }

    public string Name => Item.Product.Name;

    /// <summary>
    /// A stock of zero or below counts as out, the same test IsOut and the out-of-stock count in
    /// LoadAsync use; otherwise the text gives both the stock and the reorder level in the
    /// product's unit.
    /// </summary>
    public string StockText => Item.Product.Stock <= 0
        ? "Out of stock"
        : Strings.T("{0} left · reorder at {1}",
            Format.Quantity(Item.Product.Stock, Item.Product.UnitSymbol),
            Format.Quantity(Item.Level, Item.Product.UnitSymbol));

    public string? SupplierText => Item.LastSupplier is { } last
        ? Strings.T("Last from {0}", last)
        : null;

    public bool IsOut => Item.Product.Stock <= 0;

    public string InStockText => Format.Quantity(Item.Product.Stock, Item.Product.UnitSymbol);
    public string LevelText => Format.Quantity(Item.Level, Item.Product.UnitSymbol);
    public string LastSupplierText => Item.LastSupplier ?? "—";

    /// <summary>
    /// Rows start ticked, so a fresh load proposes ordering everything listed.
    /// </summary>
    [ObservableProperty]
    public partial bool IsChosen { get; set; } = true;

    [ObservableProperty]
    public partial string OrderText { get; set; } = string.Empty;

    /// <summary>
    /// Parsed again on every read, so it always follows the latest typed text; Chosen rejects a
    /// ticked row when this is zero or less.
    /// </summary>
    public decimal Order => PurchaseLineEditor.Parse(OrderText);
}

/// <summary>
/// Opens on every product that is out or under its reorder level, each ticked and filled in
/// with its suggested amount, and only changes when the owner does.
/// </summary>
public sealed partial class ReorderViewModel(IReorderList reorder) : ObservableObject
{
    public ObservableCollection<ReorderRow> Rows { get; } = [];

    public string? ShopUuid { get; set; }

    [ObservableProperty] public partial string? StatusMessage { get; set; }
    [ObservableProperty] public partial string CountText { get; set; } = string.Empty;
    [ObservableProperty] public partial bool HasRows { get; set; }

    /// <summary>
    /// A load requested while one runs is folded into one more pass of the running load's delegate,
    /// which reads ShopUuid afresh but keeps the first caller's cancellation token.
    /// </summary>
    private readonly ReloadGate _reloads = new();

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => _reloads.RunAsync(async () =>
    {
        // With no shop set, the load does nothing and leaves the rows as they were.
        if (ShopUuid is not { Length: > 0 })
            return;

        var items = await reorder.ListAsync(ShopUuid, cancellationToken);
        // Rows are cleared only after the list arrives, so a fetch that throws leaves the old rows
        // in place.
        Rows.Clear();
        foreach (var item in items)
        {
            Rows.Add(new ReorderRow
            {
                Item = item,
                OrderText = PurchaseLineEditor.Text(item.Suggested),
            });
        }
        HasRows = Rows.Count > 0;

        var outOfStock = items.Count(item => item.Product.Stock <= 0);
        // For example, three items with one out of stock give "3 to reorder · 1 out of stock"; an
        // empty list gives empty text.
        CountText = items.Count == 0
            ? string.Empty
            : $"{items.Count.ToString(CultureInfo.InvariantCulture)} to reorder"
              + (outOfStock > 0 ? $" · {outOfStock.ToString(CultureInfo.InvariantCulture)} out of stock" : string.Empty);
        StatusMessage = items.Count == 0 ? "Nothing is at or under its reorder level." : null;
    });

    [RelayCommand]
    public void ChooseAll()
    {
        foreach (var row in Rows)
            row.IsChosen = true;
    }

    [RelayCommand]
    public void ChooseNone()
    {
        foreach (var row in Rows)
            row.IsChosen = false;
    }

    /// <summary>The products, with amounts, that the shop will buy.</summary>
    public IReadOnlyList<ReorderRow> Chosen(out string? problem)
    {
        var chosen = Rows.Where(row => row.IsChosen).ToList();
        // The empty-selection check comes first, so the amount check only runs over a non-empty
        // selection and reports the first offending ticked row in sheet order.
        problem = chosen.Count == 0 ? "Tick at least one product to order." : null;

        if (problem is null)
        {
            var withoutAmount = chosen.FirstOrDefault(row => row.Order <= 0);
            if (withoutAmount is not null)
                problem = Strings.T("Say how many {0} to order, or untick it.", withoutAmount.Name);
        }

        // Setting the status on every call also clears an earlier problem once the selection is
        // valid.
        StatusMessage = problem;
        // On any problem the caller gets an empty list, never a partial selection.
        return problem is null ? chosen : [];
    }
}
