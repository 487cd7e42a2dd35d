using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Quotations;
using Ixvinix.Application.Reports;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// A one-tap entry on the Home screen. The set shown is permission-gated
/// and plan-gated by <see cref="QuickActions"/>; <see cref="Target"/> is
/// the screen the tap opens.
/// </summary>
public sealed record QuickAction(string Id, string Label, string Target, string Glyph);

/// <summary>Which quick actions a role and plan show.</summary>
public static class QuickActions
{
    /// <summary>
    /// Builds the Home shortcuts in the order of Rules. An entry needs the rule's permission, must
    /// not be a goods entry for a wakala business, and must pass the plan gate.
    /// </summary>
    public static IReadOnlyList<QuickAction> For(SessionState session,
        string? businessType, bool shiftOpen)
    {
        // For a wakala business, every rule marked Goods is dropped whatever the permissions or
        // plan say.
        bool wakala = ReportCatalog.IsWakala(businessType);
        SessionPlan? plan = session.Plan;
        List<QuickAction> actions = [];
        actions.AddRange(
            Rules.Where(rule => session.Can(rule.Permission)
                                && (!wakala || !rule.Goods)
                                && Allowed(rule, plan))
                 .Select(rule => rule.Action.Id == "shift" && shiftOpen
                     ? rule.Action with { Label = "Close shift" }
                     : rule.Action));
        // Return a fresh collection on every call so no caller shares the list built here.
        return [.. actions];
    }

    /// <summary>The plan gate across a rule: a null plan is treated as full.</summary>
    private static bool Allowed(Rule rule, SessionPlan? plan) => plan is null
        || (rule.Action.Id == "reports"
            ? ReportCatalog.Rank(plan) >= 0
            : rule.PlanFlag is null || plan.Allows(rule.PlanFlag));

    /// <summary>
    /// PlanFlag null means the entry is gated by permission and business type only, not by plan.
    /// </summary>
    private sealed record Rule(QuickAction Action, string Permission, bool Goods,
        string? PlanFlag = null);

    /// <summary>
    /// Array order is display order. Moving an entry moves its tile.
    /// </summary>
    private static readonly Rule[] Rules =
    [
        new(new("sales", "New sale", "Sell", "\uE7BF"),
            "CREATE_SALES", true),
        new(new("products", "Add product", "NewProduct", "\uE710"),
            "CREATE_PRODUCTS", true),
        new(new("customers", "Customers", "Customers", "\uE716"),
            "VIEW_CUSTOMERS", true),
        new(new("purchases", "New purchase", "Purchases", "\uE896"),
            "CREATE_PURCHASES", true, "purchase_orders"),
        new(new("reports", "Reports", "Reports", "\uE9D2"),
            "VIEW_REPORTS", false),
        new(new("expenses", "Record expense", "Expenses", "\uE8C7"),
            "CREATE_EXPENSES", false),
        new(new("suppliers", "Suppliers", "Suppliers", "\uE77B"),
            "VIEW_SUPPLIERS", true, "supplier_management"),
        new(new("shift", "Start shift", "Shift", "\uE823"),
            "VIEW_SHIFTS", false),
        // The remaining screens join the launcher here rather than having
        // a bar of their own. Each carries its own plan and goods gating,
        // and appears only for someone with the matching permission.
        new(new("returns", "Returns", "Returns", "\uE7A7"),
            "VIEW_SALERETURNS", true),
        new(new("stock_transfer", "Stock transfer", "Transfers", "\uE8AB"),
            "VIEW_STOCKTRANSFERS", true, "stock_transfer"),
        new(new("debts", "Debts", "Debts", "\uE8C7"),
            "VIEW_SALES", true),
        new(new("taxes", "Taxes", "Taxes", "\uE8EF"),
            "VIEW_TAXES", false),
        new(new("barcode_print", "Print barcodes", "BarcodeLabels", "\uE749"),
            "VIEW_PRODUCTS", true, "receipt_printing"),
    ];
}

/// <summary>One quote in the list.</summary>
public sealed record QuoteRow(QuoteEntry Quote)
{
    public string Reference => Quote.Reference;
    /// <summary>
    /// A quote with no customer name is shown as the walk-in customer.
    /// </summary>
    public string Who => Quote.CustomerName ?? "Walk-in Customer";
    public string Total => Format.Money(Quote.Total);
    public string Status => QuoteStatuses.Label(Quote.Status);

    /// <summary>Date, line count, validity and sync state in one line.</summary>
    public string Detail => Format.DayAndTime(Quote.At) + " · "
        + (Quote.LineCount == 1 ? "1 line" : Quote.LineCount.ToString(CultureInfo.InvariantCulture) + " lines")
        + (Quote.ValidUntil is { } until ? " · valid until " + until.ToString("d MMM yyyy", CultureInfo.InvariantCulture) : string.Empty)
        + (Quote.IsPending ? " · not synced yet" : string.Empty);
    public bool IsOpen => Quote.IsOpen;

    /// <summary>Only a draft can be marked sent.</summary>
    public bool CanMarkSent => Quote.Status == "draft";

    /// <summary>Every quote except an accepted one can be deleted.</summary>
    public bool CanDelete => Quote.Status != "accepted";

    public string DateText => Format.DayAndTime(Quote.At);
    public string LinesText => Quote.LineCount.ToString("N0", CultureInfo.CurrentCulture);
    public string ValidText => Quote.ValidUntil is { } until
        ? until.ToString("d MMM yyyy", CultureInfo.CurrentCulture)
        : "—";
    public bool IsPending => Quote.IsPending;
}

/// <summary>One line of the quote cart, shaped like the purchase cart's editor.</summary>
public sealed partial class QuoteLineEditor : ObservableObject
{
    public required ProductSummary Product { get; init; }
    public string Name => Product.Name;

    /// <summary>The customer-facing note beside the line, so a figure the
    /// cashier overrode stays recognisable.</summary>
    public string ShelfText => Strings.T("Shelf price {0}", Format.Money(Product.RetailPrice));

    /// <summary>
    /// Editing the quantity or the price text also raises a change for the line total, so the shown
    /// total follows every keystroke.
    /// </summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(LineTotalText))]
    public partial string QuantityText { get; set; } = "1";

    [ObservableProperty, NotifyPropertyChangedFor(nameof(LineTotalText))]
    public partial string UnitPriceText { get; set; } = string.Empty;

    public decimal Quantity => PurchaseLineEditor.Parse(QuantityText);
    public decimal UnitPrice => PurchaseLineEditor.Parse(UnitPriceText);
    /// <summary>
    /// Derived on each read from the current texts. A quantity of 2 at 7.50 gives 15.00.
    /// </summary>
    public decimal LineTotal => Quantity * UnitPrice;
    public string LineTotalText => Format.Money(LineTotal);

    public void AddOne() => QuantityText = PurchaseLineEditor.Text(Quantity + 1m);

    public void RemoveOne()
    {
        // Steps down only while the quantity is above 1, so 1 stays 1 and 1.5 becomes 0.5.
        if (Quantity > 1m) QuantityText = PurchaseLineEditor.Text(Quantity - 1m);
    }

    /// <summary>
    /// Takes a snapshot of the texts as they stand now. The product's shelf price and stock travel
    /// with the line alongside the cashier's price.
    /// </summary>
    public QuoteLine ToLine() => new()
    {
        ProductUuid = Product.Uuid,
        ProductName = Product.Name,
        Quantity = Quantity,
        UnitPrice = UnitPrice,
        DecimalAllowed = Product.DecimalAllowed,
        UnitSymbol = Product.UnitSymbol,
        RetailPrice = Product.RetailPrice,
        Stock = Product.Stock,
    };
}
