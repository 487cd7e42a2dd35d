/*
 * Tests of the catalogue screens on one till: products saved and edited through the product
 * editor, found and filtered in the catalogue, categories and units managed, products imported
 * from the CSV template, and barcode labels written. Each test starts its own till, creates a
 * business kept only on this computer through the welcome screen, and drives the view models in
 * the order the screens' handlers call them. The helpers at the end make that shop, save products
 * straight through IProductWriter with a buying price of 800 and a retail price of 1000, and hand
 * out a catalogue bound to the shop. Membership of the JobTests.Name collection keeps these tests
 * from running in parallel with the rest of that collection.
 */
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Tests.Jobs;

/// <summary>The catalogue of a shop kept on this till.</summary>
[Collection(JobTests.Name)]
public sealed class CatalogueJobTests
{
    [Fact]
    public async Task A_new_product_is_saved_with_its_unit_category_portions_and_opening_stock_and_an_edit_changes_its_price()
    {
        await using var till = await Till.StartAsync();
        var shop = await LocalShopAsync(till);
        // The category must exist before LoadCategoriesAsync runs, or the editor's list would not
        // offer it.
        Assert.True((await till.Get<IProductCategories>().CreateAsync(shop, "Nafaka", null)).Succeeded);
        var editor = till.Get<ProductEditorViewModel>();
        var catalogue = Catalogue(till, shop);
        // Set before the load calls and StartNew, so they work on this shop.
        editor.ShopUuid = shop;

        // OnNewProduct, then the form filled in and OnSaveProduct.
        await editor.LoadUnitsAsync();
        await editor.LoadCategoriesAsync();
        editor.StartNew();
        editor.Name = "Mchele";
        (editor.BuyingPrice, editor.RetailPrice, editor.Stock) = ("2,000", "2500", "12.5");
        // A shop kept only here has no units until it syncs: the operator adds one with +.
        Assert.True(editor.HasNoUnits);
        // Naming "Kilogram" from the list gives the unit the symbol "kg", as the next assertion
        // checks.
        editor.BeginNamingUnitCommand.Execute(null);
        editor.NewUnitNameChoice = "Kilogram";
        await editor.SaveNewUnitCommand.ExecuteAsync(null);
        Assert.Equal("kg", editor.Chosen.Unit?.Symbol);
        // Kilogram named again under another symbol picks the unit already there.
        editor.BeginNamingUnitCommand.Execute(null);
        (editor.NewUnitNameChoice, editor.NewUnitName, editor.NewUnitSymbol) = (ProductEditorViewModel.CustomUnitName, "kilogram", "kgs");
        // The same name in lower case with the symbol "kgs" still selects the existing unit: the
        // count below stays 1 and the symbol stays "kg". COUNT(*) comes back from SQLite as a
        // long, hence 1L.
        await editor.SaveNewUnitCommand.ExecuteAsync(null);
        Assert.Equal(("kg", 1L), (editor.Chosen.Unit?.Symbol, till.Scalar("SELECT COUNT(*) FROM product_units WHERE shop_uuid = $s;", ("$s", shop))));
        editor.SelectedCategory = editor.Categories.Single(category => category.Label == "Nafaka");
        // Picks the half-portion preset; its price of 1300 is checked after saving.
        editor.SelectedPortionChoice = editor.PortionChoices.First(choice => choice.Preset?.Quantity == 0.5m);
        editor.PortionPrice = "1300";
        editor.AddPortionCommand.Execute(null);
        // The text fields are parsed on save: "2,000" becomes a buying price of 2000 and "12.5" a
        // stock of 12.5, both checked below.
        var uuid = await editor.SaveAsync(shop);
        Assert.NotNull(uuid);
        await catalogue.LoadAsync();

        var saved = Assert.Single(catalogue.Products);
        Assert.Equal(("Mchele", 2500m, 12.5m, "Nafaka", "kg"), (saved.Name, saved.RetailPrice, saved.Stock, saved.CategoryName, saved.UnitSymbol));
        Assert.Equal(1300m, ProductPortions.Decode(saved.Portions).Single(portion => portion.Quantity == 0.5m).Price);
        Assert.Equal(2000m, await catalogue.FindBuyingPriceAsync(uuid));
        // Opening stock is recorded as one stock adjustment whose next quantity is the stock
        // entered.
        Assert.Equal(12.5, Convert.ToDouble(till.Scalar(
            "SELECT next_quantity FROM stock_adjustments WHERE product_uuid = $p;", ("$p", uuid))));

        // OpenEditorAsync: the product as the catalogue holds it, its buying price and description fetched.
        await editor.LoadUnitsAsync();
        await editor.LoadCategoriesAsync();
        // StartEdit takes the catalogue row, which carries no buying price or description, so
        // those two are fetched and set separately.
        editor.StartEdit(saved);
        editor.SetBuyingPrice((await catalogue.FindBuyingPriceAsync(uuid))!.Value);
        editor.SetDescription(await catalogue.FindDescriptionAsync(uuid));
        editor.RetailPrice = "2600";
        Assert.Equal(uuid, await editor.SaveAsync(shop));
        await catalogue.LoadAsync();

        var edited = Assert.Single(catalogue.Products);
        Assert.Equal((2600m, 12.5m, "Nafaka"), (edited.RetailPrice, edited.Stock, edited.CategoryName));
        // Only the price changed, so the edit adds no second stock adjustment.
        Assert.Equal(1L, till.Scalar("SELECT COUNT(*) FROM stock_adjustments WHERE product_uuid = $p;", ("$p", uuid)));
    }

    [Fact]
    public async Task Products_are_found_by_name_and_barcode_narrowed_by_stock_and_category_and_a_delete_is_undone()
    {
        await using var till = await Till.StartAsync();
        var shop = await LocalShopAsync(till);
        var drinks = (await till.Get<IProductCategories>().CreateAsync(shop, "Vinywaji", null)).Uuid!;
        // Three products set up the filters: the juice has a barcode and a category, the bar soap
        // has no stock, and the liquid soap's stock of 3 is below its reorder level of 5.
        await ProductAsync(till, shop, "Azam Juice", 24, barcode: "6291041500213", category: drinks);
        await ProductAsync(till, shop, "Sabuni ya Kipande", 0);
        var soap = await ProductAsync(till, shop, "Sabuni ya Maji", 3, reorderLevel: 5);
        var catalogue = Catalogue(till, shop);
        await catalogue.LoadAsync();

        // The lower-case term matches both soaps. Order() is applied because the result order is
        // not part of what is checked.
        catalogue.SearchTerm = "sabuni";
        await catalogue.SearchAsync();
        Assert.Equal(["Sabuni ya Kipande", "Sabuni ya Maji"], catalogue.Products.Select(p => p.Name).Order());
        // A term equal to a whole barcode also sets ScannedProduct to the product it names.
        catalogue.SearchTerm = "6291041500213";
        await catalogue.SearchAsync();
        Assert.Equal("Azam Juice", catalogue.ScannedProduct?.Name);

        // The search is cleared first so the filters below act on the whole catalogue.
        catalogue.SearchTerm = string.Empty;
        await catalogue.SearchAsync();
        await catalogue.ToggleStockFilterCommand.ExecuteAsync(nameof(StockStatus.OutOfStock));
        Assert.Equal("Sabuni ya Kipande", Assert.Single(catalogue.Products).Name);
        // Choosing LowStock leaves only the liquid soap, so the OutOfStock filter is no longer
        // applied.
        await catalogue.ToggleStockFilterCommand.ExecuteAsync(nameof(StockStatus.LowStock));
        Assert.Equal("Sabuni ya Maji", Assert.Single(catalogue.Products).Name);
        // A second toggle of the same filter turns it off; the category filter then shows the
        // juice alone, so no stock filter remains.
        await catalogue.ToggleStockFilterCommand.ExecuteAsync(nameof(StockStatus.LowStock));
        await catalogue.ToggleCategoryCommand.ExecuteAsync(drinks);
        Assert.Equal("Azam Juice", Assert.Single(catalogue.Products).Name);
        await catalogue.ToggleCategoryCommand.ExecuteAsync(drinks);
        // With both filters off, all three products are counted again.
        Assert.Equal(3, catalogue.TotalCount);

        // ConfirmDeleteAsync: the delete, then the toast's Undo.
        Assert.True(await catalogue.DeleteAsync(catalogue.Products.Single(p => p.Uuid == soap), CancellationToken.None));
        Assert.DoesNotContain(catalogue.Products, p => p.Uuid == soap);
        Assert.Equal(2, catalogue.TotalProductCount);
        Assert.True(await catalogue.UndoDeleteAsync(CancellationToken.None));
        Assert.Contains(catalogue.Products, p => p.Uuid == soap);
        Assert.Equal(3, catalogue.TotalProductCount);
    }

    [Fact]
    public async Task The_stock_value_counts_only_products_whose_stock_is_tracked()
    {
        await using var till = await Till.StartAsync();
        var shop = await LocalShopAsync(till);
        await ProductAsync(till, shop, "Mchele", 10);
        // TracksStock = false keeps this product's stock of 5 out of the stock value.
        Assert.True((await till.Get<IProductWriter>().SaveAsync(
            new ProductDraft { Name = "Kusaga", BuyingPrice = 800, RetailPrice = 1000, Stock = 5, TracksStock = false }, shop)).Succeeded);
        var catalogue = Catalogue(till, shop);

        await catalogue.LoadAsync();

        // Value is stock times retail price over tracked products only: Mchele gives 10 × 1000 =
        // 10,000, and Kusaga's 5 × 1000 = 5,000 is left out.
        Assert.Equal(Format.Currency(10_000), catalogue.InventoryValue);
    }

    [Fact]
    public async Task The_uncategorised_card_lists_a_product_whose_category_was_deleted()
    {
        await using var till = await Till.StartAsync();
        var shop = await LocalShopAsync(till);
        var drinks = (await till.Get<IProductCategories>().CreateAsync(shop, "Vinywaji", null)).Uuid!;
        var juice = await ProductAsync(till, shop, "Azam Juice", 24, category: drinks);
        // Deleting with no successor leaves the product pointing at a category that no longer
        // exists.
        Assert.True((await till.Get<IProductCategories>().DeleteAsync(shop, drinks, null)).Succeeded);
        var catalogue = Catalogue(till, shop);
        await catalogue.LoadAsync();

        // The deleted category shows as no card of its own; the only card is the uncategorised
        // one, holding the orphaned product.
        var card = Assert.Single(catalogue.Categories).Tally;
        Assert.Equal(("Uncategorised", 1), (card.Name, card.ProductCount));
        // The uncategorised card's own Uuid works as a category filter.
        await catalogue.ToggleCategoryCommand.ExecuteAsync(card.Uuid);
        Assert.Equal(juice, Assert.Single(catalogue.Products).Uuid);
    }

    [Fact]
    public async Task A_category_is_added_renamed_and_deleted_moving_its_products_to_the_one_named_and_one_deleted_unnamed_leaves_them_uncategorised()
    {
        await using var till = await Till.StartAsync();
        var shop = await LocalShopAsync(till);
        var categories = till.Get<CategoriesViewModel>();
        categories.ShopUuid = shop;
        await categories.LoadAsync();

        categories.BeginAddCommand.Execute(null);
        (categories.FormName, categories.FormDescription) = ("Vinywaji", "Soda na juisi");
        await categories.SaveCommand.ExecuteAsync(null);
        var row = Assert.Single(categories.Rows);
        var juice = await ProductAsync(till, shop, "Azam Juice", 24, category: row.Uuid);
        await categories.LoadAsync();
        Assert.Equal(("Vinywaji", "Soda na juisi", 1), (categories.Rows[0].Name, categories.Rows[0].Description, categories.Rows[0].ProductCount));

        categories.BeginEditCommand.Execute(categories.Rows[0]);
        categories.FormName = "Vinywaji baridi";
        await categories.SaveCommand.ExecuteAsync(null);
        Assert.Equal("Vinywaji baridi", Assert.Single(categories.Rows).Name);
        // A count of one is written in the singular.
        Assert.Equal("1 category", categories.CountText);

        // OnCategoryDeleteClick: the user names the other category the products move to.
        var soda = (await till.Get<IProductCategories>().CreateAsync(shop, "Soda", null)).Uuid!;
        await categories.LoadAsync();
        var deleted = categories.Rows.Single(r => r.Name == "Vinywaji baridi");
        var others = categories.Rows.Where(c => c.Uuid != deleted.Uuid).Select(c => (c.Name, c.Uuid)).ToList();
        // IdOf turns the typed name into the id of the matching entry in the list; parsing it as a
        // Guid shows a category was found.
        Assert.True(Guid.TryParse(ApiItemAssignment.IdOf("Soda", others), out var successor));
        // Deleting with a successor moves the category's products to it, so Soda now counts one
        // product.
        Assert.True(await categories.DeleteAsync(deleted, successor));
        Assert.Equal(("Soda", 1), (Assert.Single(categories.Rows).Name, categories.Rows[0].ProductCount));
        var catalogue = Catalogue(till, shop);
        await catalogue.LoadAsync();
        Assert.Equal("Soda", catalogue.Products.Single(p => p.Uuid == juice).CategoryName);
        // The move is queued in the outbox as the product's JSON payload carrying the new category
        // id.
        Assert.Contains($"\"categoryUuid\":\"{soda}\"", (string)till.Scalar("SELECT payload_json FROM outbox WHERE entity_uuid = $p;", ("$p", juice))!);

        // A blank answer names none: the category goes and its products read as uncategorised.
        Assert.False(Guid.TryParse(ApiItemAssignment.IdOf("", []), out _));
        // Called with no successor, the category is removed and its products keep no category
        // name.
        Assert.True(await categories.DeleteAsync(categories.Rows[0]));
        Assert.Empty(categories.Rows);
        await catalogue.LoadAsync();
        Assert.Null(catalogue.Products.Single(p => p.Uuid == juice).CategoryName);
    }

    [Fact]
    public async Task A_unit_of_my_own_is_added_switched_off_and_deleted_its_products_moving_to_the_unit_named()
    {
        await using var till = await Till.StartAsync();
        var shop = await LocalShopAsync(till);
        var units = till.Get<UnitsViewModel>();
        units.ShopUuid = shop;
        await units.LoadAsync();
        // The shop may already list units, so later counts are taken relative to this one.
        var before = units.Rows.Count;

        units.BeginAddCommand.Execute(null);
        units.NameChoice = UnitsViewModel.CustomUnitName;
        (units.FormName, units.FormSymbol, units.FormType) = ("Fungu", "fg", "quantity");
        await units.SaveCommand.ExecuteAsync(null);
        Assert.Null(units.FormError);
        var bunch = Assert.Single(units.Rows, row => row.Unit.Name == "Fungu");
        // A custom unit of type "quantity" is saved without decimals and switched on.
        Assert.Equal(("fg", false, true), (bunch.Unit.Symbol, bunch.Unit.DecimalAllowed, bunch.Unit.IsActive));

        units.BeginAddCommand.Execute(null);
        units.NameChoice = UnitsViewModel.CustomUnitName;
        (units.FormName, units.FormSymbol) = ("Fungu dogo", "FG");
        await units.SaveCommand.ExecuteAsync(null);
        Assert.NotNull(units.FormError);
        units.CancelFormCommand.Execute(null);

        units.BeginEditCommand.Execute(bunch);
        units.FormActive = false;
        await units.SaveCommand.ExecuteAsync(null);
        // Switching a unit off keeps its row, marked inactive.
        Assert.False(units.Rows.Single(row => row.Uuid == bunch.Uuid).Unit.IsActive);

        // OnUnitDeleteClick: the user names, among the other units it lists, the one that replaces it.
        await till.Get<IProductUnits>().CreateAsync(shop, "Kilogram", "kg", UnitTypes.Weight, true);
        var greens = await ProductAsync(till, shop, "Mchicha", 10, unit: bunch.Uuid);
        await units.LoadAsync();
        // Each alternative is offered under its NameText, the text the user answers with.
        var others = units.Rows.Where(c => c.Uuid != bunch.Uuid).Select(c => (c.NameText, c.Uuid));
        Assert.True(Guid.TryParse(ApiItemAssignment.IdOf("Kilogram", others), out var successor));
        Assert.True(await units.DeleteAsync(units.Rows.Single(row => row.Uuid == bunch.Uuid), successor));
        // Fungu and Kilogram were added and Fungu deleted, leaving one row more than at the start.
        Assert.Equal(before + 1, units.Rows.Count);
        Assert.DoesNotContain(await till.Get<IProductUnits>().ListAsync(shop), unit => unit.Uuid == bunch.Uuid);
        var catalogue = Catalogue(till, shop);
        await catalogue.LoadAsync();
        Assert.Equal("kg", catalogue.Products.Single(p => p.Uuid == greens).UnitSymbol);
    }

    [Fact]
    public async Task The_saved_template_filled_in_imports_its_products_with_new_categories_and_units_and_skips_a_bad_row()
    {
        await using var till = await Till.StartAsync();
        var shop = await LocalShopAsync(till);
        var import = till.Get<ProductImportViewModel>();
        import.ShopUuid = shop;

        // OnSaveProductTemplateClick writes the template; the shopkeeper fills it in.
        var path = Path.Combine(till.Folder, "Ixvinix products.csv");
        // The template written by the save handler already holds a sample row, which is imported
        // along with the appended rows.
        await File.WriteAllTextAsync(path, ProductImportFormat.TemplateCsv);
        import.TemplateSaved(path);
        // The first appended row is complete; the second has "lots" where the first row has a
        // number, so it is the one skipped.
        await File.AppendAllTextAsync(path,
            "Unga wa Sembe,Nafaka,1400,1700,,30.5,,,Kilogram\r\n" +
            "Sabuni,Usafi,900,lots,,5,,,\r\n");

        await import.OpenAsync(path, CancellationToken.None);
        Assert.Null(import.Error);
        // Two ready means the template's sample row and the flour row; the soap row is the one
        // skipped.
        Assert.Equal("2 products ready to import · 1 skipped.", import.SummaryText);
        Assert.True(import.ImportCommand.CanExecute(null));
        await import.ImportCommand.ExecuteAsync(null);

        Assert.StartsWith("Imported 2 products.", import.ResultText);
        var catalogue = Catalogue(till, shop);
        await catalogue.LoadAsync();
        Assert.Equal(["Azam Juice 1L", "Unga wa Sembe"], catalogue.Products.Select(p => p.Name).Order());
        var flour = catalogue.Products.Single(p => p.Name == "Unga wa Sembe");
        Assert.Equal((1700m, 30.5m, "Nafaka", "kg"), (flour.RetailPrice, flour.Stock, flour.CategoryName, flour.UnitSymbol));
        Assert.Equal("6291041500213", catalogue.Products.Single(p => p.Name == "Azam Juice 1L").Barcode);
        // Both categories named in the file, Drinks from the sample row and Nafaka from the flour
        // row, are created on import.
        Assert.Equal(["Drinks", "Nafaka"], (await till.Get<IProductCategories>().ListAsync(shop)).Select(c => c.Name).Order());
    }

    [Fact]
    public async Task Labels_for_a_product_without_a_barcode_save_its_new_code_and_write_the_sheet_the_browser_cannot_open_here()
    {
        await using var till = await Till.StartAsync();
        var shop = await LocalShopAsync(till);
        await ProductAsync(till, shop, "Sabuni ya Maji", 3);
        await ProductAsync(till, shop, "Azam Juice", 24, barcode: "6291041500213");
        var labels = till.Get<BarcodeLabelsViewModel>();
        labels.ShopUuid = shop;
        await labels.LoadAsync();

        // OnLabelResultClick for each product, one more copy of the juice.
        labels.AddLine(labels.SearchResults.Single(p => p.Name == "Sabuni ya Maji"));
        labels.AddLine(labels.SearchResults.Single(p => p.Name == "Azam Juice"));
        // One extra copy of the juice makes three labels, which fit on one sheet of 24.
        labels.Lines.Single(line => line.Name == "Azam Juice").AddOne();
        // Only the soap lacks a barcode, so it alone is given a new code, kept here to search by
        // later.
        var code = Assert.Single(labels.Uncoded).Code;
        Assert.Equal("3 labels on 1 sheet · 24 per sheet", labels.SheetText);

        // OnPrintLabelsClick → PrintLabelsAsync: the offer's "Save codes and print" saves the new codes first.
        Assert.True(await labels.SaveNewCodesAsync());
        Assert.Empty(labels.Uncoded);
        var catalogue = Catalogue(till, shop);
        catalogue.SearchTerm = code;
        await catalogue.SearchAsync();
        // The saved code is now the product's barcode, so searching by it reports the soap as
        // scanned.
        Assert.Equal("Sabuni ya Maji", catalogue.ScannedProduct?.Name);

        var folder = Path.Combine(Path.GetTempPath(), "Ixvinix", "labels");
        // The labels folder lies under the system temp path, not the till's folder, and may hold
        // earlier sheets, so only the new file is taken.
        var earlier = Directory.Exists(folder) ? Directory.GetFiles(folder) : [];
        // Then PrintLocalAsync: the sheet is written, then the browser, opened through Windows, cannot open here.
        await Assert.ThrowsAsync<PlatformNotSupportedException>(labels.PrintLocalAsync);
        var written = Assert.Single(Directory.GetFiles(folder).Except(earlier));
        var sheet = await File.ReadAllTextAsync(written);
        // The sheet is removed here because nothing else clears that shared folder.
        File.Delete(written);
        Assert.Contains("<svg", sheet);
        Assert.Contains(code, sheet);
        // Splitting on the juice's barcode yields one piece more than its occurrences: two copies
        // give three pieces, so 3 − 1 = 2.
        Assert.Equal(2, sheet.Split("6291041500213").Length - 1);
    }

    /// <summary>A business on this computer only, made as the welcome screen makes it, and the shell entered on its shop.</summary>
    internal static async Task<string> LocalShopAsync(Till till)
    {
        var welcome = till.Get<WelcomeViewModel>();
        (welcome.CompanyName, welcome.BusinessType, welcome.ShopName) = ("Duka la Asha", "retail", "Kariakoo");
        await welcome.CreateBusinessCommand.ExecuteAsync(null);
        var shell = till.Get<ShellViewModel>();
        // The shell is adopted as the local owner before loading shops, so it lists the shop just
        // created.
        shell.Adopt(SessionState.LocalOwner);
        await shell.LoadShopsAsync();
        return shell.ShopUuid!;
    }

    internal static async Task<string> ProductAsync(Till till, string shop, string name, decimal stock,
        string? barcode = null, string? category = null, decimal? reorderLevel = null, string? unit = null)
    {
        // Given a reorder level of 5, the reorder quantity becomes 10; with no level both stay
        // null and SetStockSettings is false.
        var saved = await till.Get<IProductWriter>().SaveAsync(new ProductDraft
        {
            Name = name, BuyingPrice = 800, RetailPrice = 1000, Stock = stock, Barcode = barcode, CategoryUuid = category, UnitUuid = unit,
            ReorderLevel = reorderLevel, ReorderQuantity = reorderLevel * 2, SetStockSettings = reorderLevel is not null,
        }, shop);
        Assert.True(saved.Succeeded, saved.Error);
        return saved.Uuid!;
    }

    internal static CatalogueViewModel Catalogue(Till till, string shop)
    {
        var catalogue = till.Get<CatalogueViewModel>();
        catalogue.ShopUuid = shop;
        return catalogue;
    }
}
