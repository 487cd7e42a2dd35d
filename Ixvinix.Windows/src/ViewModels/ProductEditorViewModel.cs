using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>The product page: add one, or edit one, with its unit, category,
/// stock settings and the amounts it sells in.</summary>
public sealed partial class ProductEditorViewModel : ObservableObject
{
    private readonly IProductWriter _writer;
    private readonly IProductUnits _units;
    private readonly IProductCategories? _categories;

    /// <summary>What the operator asked for, written down when it is loaded, so
    /// Save can tell a switch they flipped from one they flipped back.
    /// Three, because three settings come as one: the switch, and the two
    /// numbers it is about.</summary>
    private (bool TracksStock, string Level, string Order) _settingsAtLoad = (true, string.Empty, string.Empty);

    /// <summary>What the database holds for this product, written down when it is
    /// loaded, so Save can tell a figure the operator never asked to move;
    /// null for a new product, which has none.</summary>
    private decimal? _stockAtLoad;

    [ObservableProperty]
    public partial string Title { get; set; } = "New product";

    [ObservableProperty]
    public partial string Name { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string Barcode { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string BuyingPrice { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string RetailPrice { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string WholesalePrice { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string Stock { get; set; } = "0";

    [ObservableProperty]
    public partial string Description { get; set; } = string.Empty;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(StockHint))]
    public partial UnitChoice? SelectedUnit { get; set; } = UnitChoice.None;

    /// <summary>The chosen unit, or "no unit" when nothing is chosen.</summary>
    public UnitChoice Chosen => SelectedUnit ?? UnitChoice.None;

    /// <summary>Whether the form for a new unit is open.</summary>
    [ObservableProperty]
    public partial bool IsNamingUnit { get; set; }

    /// <summary>The unit names the operator can offer: the system's own, then
    /// <see cref="CustomUnitName"/> for a name of their own.</summary>
    public ObservableCollection<string> UnitNameChoices { get; } =
        [.. IProductUnits.Defaults.Select(unit => unit.Name), CustomUnitName];

    /// <summary>The choice that lets the operator type a unit name of their own.</summary>
    public const string CustomUnitName = "Something else…";

    /// <summary>The name picked from <see cref="UnitNameChoices"/>.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsNamingCustomUnit))]
    public partial string? NewUnitNameChoice { get; set; }

    /// <summary>The unit's name for the shelf, in the usual case.</summary>
    [ObservableProperty]
    public partial string NewUnitName { get; set; } = string.Empty;

    /// <summary>The short name folded into amounts: "2.5 kg".</summary>
    [ObservableProperty]
    public partial string NewUnitSymbol { get; set; } = string.Empty;

    /// <summary>Which kind of amount this is — and so which amounts are allowed.</summary>
    [ObservableProperty]
    public partial string NewUnitType { get; set; } = "quantity";

    /// <summary>Whether amounts between whole values can be sold; tracks <see cref="NewUnitType"/>
    /// until the operator says otherwise.</summary>
    [ObservableProperty]
    public partial bool NewUnitSplits { get; set; }

    /// <summary>Why the new unit could not be created.</summary>
    [ObservableProperty]
    public partial string? NewUnitError { get; set; }

    /// <summary>Whether the operator is typing a unit name of their own.</summary>
    public bool IsNamingCustomUnit => NewUnitNameChoice == CustomUnitName;

    /// <summary>The kinds of unit the operator can choose from.</summary>
    public IReadOnlyList<string> UnitTypeChoices { get; } = UnitTypes.All;

    [ObservableProperty]
    public partial DateTimeOffset? ExpiryDate { get; set; }

    /// <summary>Whether the shop keeps count of this product's stock.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(ProductTypeIndex))]
    public partial bool TracksStock { get; set; } = true;

    /// <summary>The product type as the index the type selector uses:
    /// 0 is a product whose stock is counted, 1 one whose stock is not.</summary>
    public int ProductTypeIndex
    {
        get => TracksStock ? 0 : 1;
        // Any index other than 1 counts as tracked, including -1 when nothing is selected.
        set => TracksStock = value != 1;
    }

    /// <summary>The stock level at which the product should be reordered, as the operator
    /// typed it: empty until they have decided, then 0 or more.</summary>
    [ObservableProperty]
    public partial string ReorderLevel { get; set; } = string.Empty;

    /// <summary>How much each order is for, empty until the operator decides.</summary>
    [ObservableProperty]
    public partial string ReorderQuantity { get; set; } = string.Empty;

    /// <summary>How stock is counted for the chosen unit.</summary>
    public string StockHint
    {
        // Units that cannot be split, and "no unit", take whole numbers only.
        get => Chosen.Unit is not { DecimalAllowed: true } unit
            ? "Whole units only."
            : Strings.T("In {0}. Half of one is 0.5.", unit.Name.ToLowerInvariant());
    }

    /// <summary>Off when only the additional information is being edited, which
    /// hides the price fields and the portions.</summary>
    [ObservableProperty]
    public partial bool ShowPricingFields { get; set; } = true;

    /// <summary>Why the save could not happen, or null when it can.</summary>
    [ObservableProperty]
    public partial string? ErrorMessage { get; set; }

    public ProductEditorViewModel(IProductWriter writer, IProductUnits units, IProductCategories? categories = null)
    {
        _writer = writer;
        _units = units;
        _categories = categories;
        // The category picker keeps a standing "No category" choice above the
        // shop's own list — the operator can always leave the product uncategorised.
        Categories = new ObservableCollection<CategoryOption>([CategoryOption.None]);
        SelectedCategory = CategoryOption.None;
        Units = new ObservableCollection<UnitChoice>([UnitChoice.None]);
        Categories.CollectionChanged += CategoriesChanged;
        Units.CollectionChanged += UnitsChanged;
    }

    private void CategoriesChanged(object? sender, NotifyCollectionChangedEventArgs e) =>
        OnPropertyChanged(nameof(HasNoCategories));

    private void UnitsChanged(object? sender, NotifyCollectionChangedEventArgs e) =>
        OnPropertyChanged(nameof(HasNoUnits));

    public ObservableCollection<CategoryOption> Categories { get; }

    [ObservableProperty]
    public partial CategoryOption? SelectedCategory { get; set; }

    /// <summary>The chosen category, or "No category" when nothing is chosen.</summary>
    public CategoryOption ChosenCategory => SelectedCategory ?? CategoryOption.None;

    /// <summary>Whether the picker offers anything worth picking: the standing
    /// "No category" choice alone means the shop has no categories yet.</summary>
    public bool HasNoCategories => Categories.Count <= 1;

    /// <summary>Shown while the shop has no categories.</summary>
    public static string NoCategoriesHint =>
        "This shop has no categories yet. Add them on the Categories screen, or they arrive with the next sync.";

    /// <summary>Fills the category picker from the shop's categories, keeping the
    /// chosen one; leaves the list alone when nothing has changed.</summary>
    public async Task LoadCategoriesAsync(CancellationToken cancellationToken = default)
    {
        if (_categories is null || ShopUuid is not { Length: > 0 } shop)
            return;

        var categories = await _categories.ListAsync(shop, cancellationToken).ConfigureAwait(true);
        // The list is one longer than the shop's because of the standing "No category" entry; when
        // every category is already there under the same name, the list is not rebuilt, which
        // keeps the picker's selection steady.
        if (Categories.Count == categories.Count + 1
            && categories.All(category => Categories.Any(choice => choice.Uuid == category.Uuid && choice.Label == category.Name)))
            return;

        var chosen = ChosenCategory;
        Categories.Clear();
        Categories.Add(CategoryOption.None);
        foreach (var category in categories)
            Categories.Add(new CategoryOption(category.Uuid, category.Name));
        // A chosen category the shop no longer lists is added back rather than dropped; "No
        // category" has no id and falls back to itself.
        SelectedCategory = Categories.FirstOrDefault(choice => choice.Uuid == chosen.Uuid) ?? KeepUnlisted(chosen);
    }

    private void SelectCategory(string? uuid, string? name)
    {
        var choice = Categories.FirstOrDefault(choice => choice.Uuid == uuid)
            ?? KeepUnlisted(new CategoryOption(uuid, name ?? "Category no longer listed"));
        SelectedCategory = choice;
    }

    /// <summary>Keeps a category the list does not carry, so the product does not lose it.</summary>
    private CategoryOption KeepUnlisted(CategoryOption choice)
    {
        // "No category" needs no extra entry: it is always first in the list.
        if (choice.Uuid is null)
            return CategoryOption.None;
        Categories.Add(choice);
        return choice;
    }

    /// <summary>The portions as the editor works with them: loaded from the product,
    /// edited here, and encoded into the draft on save.</summary>
    private List<ProductPortion> _portions = [];

    /// <summary>Whether the operator has changed the portions: until then the table
    /// shows what the product holds, or the defaults.</summary>
    private bool _portionsTouched;

    /// <summary>Whether the defaults are shown: nothing is recorded for the product
    /// and nothing has been changed here.</summary>
    private bool UsesDefaults =>
        !_portionsTouched && ProductPortions.Decode(_storedPortions).Count == 0;

    /// <summary>The portions as they were loaded; null for a new product.</summary>
    private string? _storedPortions;

    public ObservableCollection<PortionRow> PortionRows { get; } = [];

    /// <summary>Portions are offered only where prices show and the unit can be split.</summary>
    public bool ShowsPortions => ShowPricingFields && Chosen.DecimalAllowed;

    public IReadOnlyList<PortionChoice> PortionChoices { get; } =
        [.. ProductPortions.Presets.Select(preset => new PortionChoice(preset)), PortionChoice.Other];

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsCustomPortion))]
    public partial PortionChoice? SelectedPortionChoice { get; set; }

    /// <summary>Whether the operator types the amount themselves.</summary>
    public bool IsCustomPortion => SelectedPortionChoice is { Preset: null };

    [ObservableProperty]
    public partial string PortionAmount { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string PortionPrice { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string? PortionError { get; set; }

    public string PortionsNote => UsesDefaults
        ? "Not set yet — these follow the selling price. Small amounts usually cost more; change any to what you charge."
        : "Choose an amount to change its price, or add another.";

    [RelayCommand]
    public void AddPortion()
    {
        PortionError = null;
        if (SelectedPortionChoice is null)
        {
            PortionError = "Choose an amount.";
            return;
        }

        decimal amount;
        if (SelectedPortionChoice.Preset is { } preset)
        {
            amount = preset.Quantity;
        }
        else if (!TryParse(PortionAmount, out amount) || amount <= 0m)
        {
            PortionError = "Type the amount as a number, like 0.5.";
            return;
        }

        // Unlike other amounts, an empty price is refused here rather than read as zero.
        if (string.IsNullOrWhiteSpace(PortionPrice) || !TryParse(PortionPrice, out var price))
        {
            PortionError = "Give it a price.";
            return;
        }

        // Amounts are kept to three places, so 0.2504 and 0.25 land on the same row and the later
        // one replaces the earlier.
        amount = Math.Round(amount, 3, MidpointRounding.AwayFromZero);
        TakeOwnershipOfPortions();
        // One row per amount: adding an amount that is already listed replaces its price.
        _portions.RemoveAll(portion => portion.Quantity == amount);
        _portions.Add(new ProductPortion(ProductPortions.LabelFor(amount, null), amount, price));
        // Kept in ascending amount order, smallest first.
        _portions.Sort((a, b) => a.Quantity.CompareTo(b.Quantity));
        SelectedPortionChoice = null;
        PortionAmount = string.Empty;
        PortionPrice = string.Empty;
        RefreshPortionRows();
    }

    public void EditPortion(PortionRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        var preset = ProductPortions.PresetFor(row.Portion.Quantity);
        SelectedPortionChoice = preset is null
            ? PortionChoice.Other
            : PortionChoices.First(choice => choice.Preset == preset);
        // Prefills the form so Add replaces this row, since rows are matched by amount.
        PortionAmount = Text(row.Portion.Quantity);
        PortionPrice = Text(row.Portion.Price);
        PortionError = null;
    }

    public void RemovePortion(PortionRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        TakeOwnershipOfPortions();
        // Every row with this amount goes, which is at most one after AddPortion.
        _portions.RemoveAll(portion => portion.Quantity == row.Portion.Quantity);
        RefreshPortionRows();
    }

    /// <summary>From the first change on, the list is what the table shows.</summary>
    private void TakeOwnershipOfPortions()
    {
        if (_portionsTouched)
            return;
        // The first change starts from what the table shows, which may be the defaults priced from
        // the selling price, so editing one default keeps the others as shown.
        _portions = PortionRows.Select(row => row.Portion).ToList();
        _portionsTouched = true;
    }

    private void ResetPortions(string? stored)
    {
        _storedPortions = stored;
        _portions = ProductPortions.Decode(stored).ToList();
        _portionsTouched = false;
        SelectedPortionChoice = null;
        PortionAmount = string.Empty;
        PortionPrice = string.Empty;
        PortionError = null;
        RefreshPortionRows();
    }

    /// <summary>Rebuilds the table: the defaults priced from the selling price while
    /// <see cref="UsesDefaults"/>, the edited list once there is one.</summary>
    private void RefreshPortionRows()
    {
        // While defaults show, they are priced from the selling price; an unreadable price reads
        // as zero, and zero-priced defaults are left out of the table.
        IReadOnlyList<ProductPortion> portions = UsesDefaults
            ? ProductPortions.Defaults(TryParse(RetailPrice, out var retail) ? retail : 0m)
            : _portions;

        PortionRows.Clear();
        // UsesDefaults is read again for each portion, but nothing in the loop changes it.
        foreach (var portion in portions.Where(portion => !UsesDefaults || portion.Price > 0m))
            PortionRows.Add(new PortionRow(portion, Format.Quantity(portion.Quantity, Chosen.Unit?.Symbol)));
        OnPropertyChanged(nameof(PortionsNote));
    }

    /// <summary>Whether the shop has no units yet besides "no unit".</summary>
    public bool HasNoUnits => Units.Count <= 1;

    public static string NoUnitsHint =>
        "This shop has no units yet — they arrive with its first sync. Press Sync, or add one with +.";

    public string? ShopUuid { get; set; }

    public ObservableCollection<UnitChoice> Units { get; }

    /// <summary>The product being edited; null for a new one.</summary>
    public string? Uuid { get; private set; }

    public void StartNew()
    {
        Uuid = null;
        Title = "New product";
        Name = Barcode = BuyingPrice = RetailPrice = WholesalePrice = Description = string.Empty;
        Stock = "0";
        _stockAtLoad = null;
        SelectedUnit = UnitChoice.None;
        SelectedCategory = CategoryOption.None;
        TracksStock = true;
        ReorderLevel = ReorderQuantity = string.Empty;
        // Matches the fields just set, so a new product that leaves them alone asks for no stock
        // settings.
        _settingsAtLoad = (true, string.Empty, string.Empty);
        ExpiryDate = null;
        ShowPricingFields = true;
        ErrorMessage = null;
        ResetPortions(null);
    }

    public async Task LoadUnitsAsync(CancellationToken cancellationToken = default)
    {
        if (ShopUuid is not { Length: > 0 } shop)
            return;
        // Defaults are seeded before listing, so a shop that has never synced still gets its
        // system units.
        await _units.SeedDefaultsAsync(shop, cancellationToken).ConfigureAwait(true);
        await ReloadUnitsAsync(cancellationToken).ConfigureAwait(true);
    }

    private async Task ReloadUnitsAsync(CancellationToken cancellationToken)
    {
        if (ShopUuid is not { Length: > 0 } shop)
            return;

        var units = await _units.ListAsync(shop, cancellationToken).ConfigureAwait(true);
        // Units are compared by id only, so a renamed unit does not rebuild the list.
        if (Units.Count == units.Count + 1 && units.All(unit => Units.Any(choice => choice.Uuid == unit.Uuid)))
            return;

        // The choice is remembered by id, since the rebuilt list holds new objects; a unit that
        // disappeared falls back to "no unit".
        var chosen = Chosen.Uuid;
        Units.Clear();
        Units.Add(UnitChoice.None);
        foreach (var unit in units)
            Units.Add(new UnitChoice(unit));
        SelectedUnit = Units.FirstOrDefault(choice => choice.Uuid == chosen) ?? UnitChoice.None;
    }

    public void StartEdit(ProductSummary product, bool additionalInfoOnly = false)
    {
        ArgumentNullException.ThrowIfNull(product);
        Uuid = product.Uuid;
        Title = additionalInfoOnly ? "Additional information" : "Edit product";
        ShowPricingFields = !additionalInfoOnly;
        Name = product.Name;
        Barcode = product.Barcode ?? string.Empty;
        RetailPrice = Text(product.RetailPrice);
        WholesalePrice = product.WholesalePrice is { } wholesale ? Text(wholesale) : string.Empty;
        Stock = Text(product.Stock);
        _stockAtLoad = product.Stock;
        // Units must be loaded before this, or the product's unit is not found and shows as "no
        // unit".
        SelectedUnit = Units.FirstOrDefault(choice => choice.Uuid == product.UnitUuid) ?? UnitChoice.None;
        SelectCategory(product.CategoryUuid, product.CategoryName);
        // Portions are reset after the unit is set, so the unit change does not refresh the table
        // from the previous product's portions.
        ResetPortions(product.Portions);
        TracksStock = product.TracksStock;
        ReorderLevel = product.ReorderLevel is { } level ? Text(level) : string.Empty;
        ReorderQuantity = product.ReorderQuantity is { } quantity ? Text(quantity) : string.Empty;
        // Recorded after the fields are filled, in the same text form Save compares against.
        _settingsAtLoad = (TracksStock, ReorderLevel, ReorderQuantity);
        // These fields are not carried by the summary, so they start empty; SetBuyingPrice and
        // SetDescription fill them from elsewhere.
        BuyingPrice = string.Empty;
        Description = string.Empty;
        ExpiryDate = null;
        ErrorMessage = null;
    }

    [RelayCommand]
    public void BeginNamingUnit()
    {
        NewUnitNameChoice = null;
        NewUnitName = string.Empty;
        NewUnitSymbol = string.Empty;
        NewUnitType = "quantity";
        NewUnitSplits = false;
        NewUnitError = null;
        IsNamingUnit = true;
    }

    [RelayCommand]
    public void CancelNamingUnit()
    {
        IsNamingUnit = false;
        NewUnitError = null;
    }

    [RelayCommand]
    public async Task SaveNewUnitAsync()
    {
        if (ShopUuid is not { Length: > 0 } shop)
        {
            NewUnitError = "No shop is selected.";
            return;
        }

        var name = (IsNamingCustomUnit ? NewUnitName : NewUnitNameChoice ?? string.Empty).Trim();
        if (name.Length == 0)
        {
            NewUnitError = "Give the unit a name.";
            return;
        }

        if (NewUnitSymbol.Trim().Length == 0)
        {
            NewUnitError = "Give the unit a short symbol, like kg.";
            return;
        }

        var unit = await _units.CreateAsync(shop, name, NewUnitSymbol, NewUnitType, NewUnitSplits, CancellationToken.None).ConfigureAwait(true);
        await ReloadUnitsAsync(CancellationToken.None).ConfigureAwait(true);
        // The new unit is looked up after the reload so the picker holds the same object the list
        // does.
        SelectedUnit = Units.FirstOrDefault(choice => choice.Uuid == unit.Uuid) ?? UnitChoice.None;
        IsNamingUnit = false;
    }

    public void SetBuyingPrice(decimal value) => BuyingPrice = Text(value);

    public void SetDescription(string? value) => Description = value ?? string.Empty;

    /// <summary>Checks the form and saves it; returns the product's id, or null with
    /// <see cref="ErrorMessage"/> saying why not.</summary>
    public async Task<string?> SaveAsync(string shopUuid, CancellationToken cancellationToken = default)
    {
        ErrorMessage = null;
        if (string.IsNullOrWhiteSpace(Name))
        {
            ErrorMessage = "Enter a name.";
            return null;
        }

        if (!TryParse(RetailPrice, out var retail))
        {
            ErrorMessage = "Selling price must be a number.";
            return null;
        }

        if (!TryParse(BuyingPrice, out var buying))
        {
            ErrorMessage = "Cost price must be a number.";
            return null;
        }

        decimal? wholesale = null;
        if (!string.IsNullOrWhiteSpace(WholesalePrice))
        {
            if (!TryParse(WholesalePrice, out var parsedWholesale))
            {
                ErrorMessage = "Wholesale price must be a number.";
                return null;
            }
            wholesale = parsedWholesale;
        }

        decimal stock = 0m;
        if (TracksStock && !TryParseStock(out stock))
            return null;

        // A figure the operator left as it was loaded is not written back.
        decimal? stockToWrite = _stockAtLoad is { } loaded && loaded == stock ? null : stock;
        if (!TracksStock)
            stockToWrite = _stockAtLoad.HasValue ? null : 0m;

        decimal? reorderLevel = null;
        decimal? reorderQuantity = null;
        if (ReorderLevel.Trim().Length > 0)
        {
            // A level of zero is allowed, but an order quantity must be above zero.
            if (!TryParse(ReorderLevel, out var level) || level < 0m)
            {
                ErrorMessage = "The reorder level must be a number, zero or more.";
                return null;
            }
            reorderLevel = level;
        }

        if (ReorderQuantity.Trim().Length > 0)
        {
            if (!TryParse(ReorderQuantity, out var quantity) || quantity <= 0m)
            {
                ErrorMessage = "The order quantity must be a number above zero.";
                return null;
            }
            reorderQuantity = quantity;
        }

        var draft = new ProductDraft
        {
            Uuid = Uuid,
            Name = Name,
            BuyingPrice = buying,
            RetailPrice = retail,
            WholesalePrice = wholesale,
            Stock = stockToWrite,
            Barcode = Barcode,
            Description = Description,
            UnitUuid = Chosen.Uuid,
            CategoryUuid = ChosenCategory.Uuid,
            ExpiryDate = ExpiryDate is { } expiry ? DateOnly.FromDateTime(expiry.Date) : null,
            Portions = ProductPortions.Encode(_portions),
            SetPortions = _portionsTouched && Chosen.DecimalAllowed,
            TracksStock = TracksStock,
            ReorderLevel = reorderLevel,
            ReorderQuantity = reorderQuantity,
            SetStockSettings = TracksStock != _settingsAtLoad.TracksStock
                || ReorderLevel.Trim() != _settingsAtLoad.Level.Trim()
                || ReorderQuantity.Trim() != _settingsAtLoad.Order.Trim(),
        };

        var result = await _writer.SaveAsync(draft, shopUuid, cancellationToken).ConfigureAwait(true);
        if (!result.Succeeded)
        {
            ErrorMessage = result.Error;
            return null;
        }
        return result.Uuid;
    }

    /// <summary>Reads a typed amount; an empty field reads as zero, and a negative one fails.</summary>
    private static bool TryParse(string? text, out decimal value)
    {
        // An empty field reads as zero, so an empty selling or cost price saves as 0 rather than
        // failing.
        if (string.IsNullOrWhiteSpace(text))
        {
            value = 0m;
            return true;
        }
        // Commas are taken as thousands separators and dropped, so "1,250.5" reads 1250.5; a
        // decimal comma is not understood, and "2,5" reads as 25.
        return decimal.TryParse(text.Replace(",", string.Empty, StringComparison.Ordinal).Trim(),
                   NumberStyles.Number, CultureInfo.InvariantCulture, out value)
               && value >= 0m;
    }

    private bool TryParseStock(out decimal stock)
    {
        // Stock does not go through TryParse: an empty field fails here instead of reading as
        // zero.
        if (!decimal.TryParse(Stock.Replace(",", string.Empty, StringComparison.Ordinal).Trim(),
                NumberStyles.Number, CultureInfo.InvariantCulture, out stock))
        {
            ErrorMessage = Chosen.DecimalAllowed ? "Stock must be a number." : "Stock must be a whole number.";
            return false;
        }

        if (stock < 0m)
        {
            ErrorMessage = "Stock cannot be negative.";
            return false;
        }

        // Checked before rounding, so 3.0004 is refused for a whole-unit product rather than
        // rounded to 3.
        if (!Chosen.DecimalAllowed && stock != decimal.Truncate(stock))
        {
            ErrorMessage = Strings.T("{0} is counted in whole units, so stock cannot be {1}.", Chosen.Label, Text(stock));
            return false;
        }

        // Three places, matching the "0.###" text form, so a loaded figure round-trips and
        // compares equal when left alone.
        stock = Math.Round(stock, 3, MidpointRounding.AwayFromZero);
        return true;
    }

    private static string Text(decimal value) => value.ToString("0.###", CultureInfo.InvariantCulture);

    partial void OnRetailPriceChanged(string value)
    {
        // Only the defaults follow the selling price; edited or stored portions keep their own
        // prices.
        if (UsesDefaults)
            RefreshPortionRows();
    }

    partial void OnSelectedUnitChanged(UnitChoice? value)
    {
        OnPropertyChanged(nameof(ShowsPortions));
        RefreshPortionRows();
    }

    /// <summary>A name from the system's own list fills in the rest of that unit.</summary>
    partial void OnNewUnitNameChoiceChanged(string? value)
    {
        // A custom name leaves the other fields for the operator to fill.
        if (value is null || value == CustomUnitName)
            return;

        var unit = IProductUnits.Defaults.FirstOrDefault(unit => unit.Name == value);
        if (unit is null)
            return;

        NewUnitName = unit.Name;
        NewUnitSymbol = unit.Symbol;
        NewUnitType = unit.Type;
        NewUnitSplits = unit.DecimalAllowed;
    }

    /// <summary>
    /// Changing the kind resets splitting to that kind's usual setting, also when a preset name
    /// sets both; the preset's own setting is written last and wins.
    /// </summary>
    partial void OnNewUnitTypeChanged(string value) => NewUnitSplits = UnitTypes.SplitsByDefault(value);

    partial void OnShowPricingFieldsChanged(bool value) => OnPropertyChanged(nameof(ShowsPortions));
}
