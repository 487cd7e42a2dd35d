using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Domain.Barcodes;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// What the labels page is doing: the products chosen, how many of each to print, and the
/// sheet's format.
///
/// Which code a label carries is <see cref="LabelSheet"/>'s choice; saving newly made codes
/// is left to <see cref="IProductBarcodes"/>.
/// </summary>
public sealed partial class BarcodeLabelsViewModel : ObservableObject
{
    private const int BrowseLimit = 60;

    private readonly IProductSearch _search;
    private readonly IProductBarcodes _barcodes;

    /// <summary>
    /// <param name="search">Finds what there is to put on a label.</param>
    /// <param name="barcodes">Saves the codes given to products that had none.</param>
    /// </summary>
    public BarcodeLabelsViewModel(IProductSearch search, IProductBarcodes barcodes)
    {
        _search = search;
        _barcodes = barcodes;
        // Adding, removing or replacing a line changes the totals; copy edits inside a line come
        // through OnLineChanged.
        Lines.CollectionChanged += (_, _) =>
        {
            Recount();
        };
    }

    // The lines build a set as people fill it, so they live in one collection of their own
    // rather than being replaced wholesale on every change.
    public ObservableCollection<LabelLine> Lines { get; } = new();

    /// <summary>What a search came back with.</summary>
    public ObservableCollection<ProductSummary> SearchResults { get; } = new();

    /// <summary>Set by the page once the shop is known.</summary>
    public string? ShopUuid { get; set; }

    /// <summary>The label sizes offered.</summary>
    public static IReadOnlyList<LabelSize> Sizes => LabelSize.All;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(SheetText))]
    public partial LabelSize SelectedSize { get; set; } = LabelSize.Medium;

    [ObservableProperty]
    public partial bool ShowName { get; set; } = true;

    /// <summary>Whether the selling price goes under each code.</summary>
    [ObservableProperty]
    public partial bool ShowPrice { get; set; } = true;

    [ObservableProperty]
    public partial string SearchTerm { get; set; } = string.Empty;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(SheetText))]
    public partial int LabelCount { get; set; }

    [ObservableProperty]
    public partial string? StatusMessage { get; set; }

    /// <summary>Whether there is a line to draw labels for.</summary>
    public bool HasLines => Lines.Count > 0;

    /// <summary>"42 labels on 3 sheets · 20 per sheet".</summary>
    public string SheetText
    {
        get
        {
            var perSheet = SelectedSize.PerPage;
            // Rounds up, so a part-filled sheet still counts: 42 labels at 20 per sheet is (42 +
            // 19) / 20 = 3 sheets. No labels means no sheets.
            var sheets = LabelCount == 0 ? 0 : (LabelCount + perSheet - 1) / perSheet;
            return
                $"{LabelCount.ToString(CultureInfo.InvariantCulture)} labels on "
                + $"{sheets.ToString(CultureInfo.InvariantCulture)} "
                + $"{(sheets == 1 ? "sheet" : "sheets")} · "
                + $"{perSheet.ToString(CultureInfo.InvariantCulture)} per sheet";
        }
    }

    /// <summary>The lines whose product has no code of its own.</summary>
    public IReadOnlyList<LabelLine> Uncoded =>
        [.. Lines.Where(static line => !line.HasOwnBarcode)];

    /// <summary>Fills the results for the current search term.</summary>
    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => RefreshResultsAsync();

    /// <summary>
    /// Puts a product on the sheet, or adds one more label to its line if it is already there.
    /// </summary>
    /// <param name="product">What to print a label for.</param>
    public void AddLine(ProductSummary? product)
    {
        if (product is null)
        {
            return;
        }

        // Matched by Uuid, not by reference, so the same product from a later search joins its
        // existing line.
        var existing = Lines.FirstOrDefault(line => line.Product.Uuid == product.Uuid);
        if (existing is not null)
        {
            existing.AddOne();
            return;
        }

        // A code the labels cannot print cannot be put on one. Name the product
        // in the warning so the cashier knows which one needs fixing.
        if (!Code128.CanEncode(LabelSheet.CodeFor(product)))
        {
            StatusMessage = Strings.T(
                "{0}'s barcode has characters a label cannot print. Change it on the product first.",
                product.Name);
            return;
        }

        var line = new LabelLine { Product = product };
        line.PropertyChanged += OnLineChanged;
        Lines.Add(line);
    }

    /// <summary>Takes a product off the sheet.</summary>
    /// <param name="line">The line to remove.</param>
    [RelayCommand]
    public void RemoveLine(LabelLine? line)
    {
        if (line is null)
        {
            return;
        }

        // Unhooked so a removed line that is still edited elsewhere no longer changes the count.
        line.PropertyChanged -= OnLineChanged;
        Lines.Remove(line);
    }

    /// <summary>Takes everything off the sheet.</summary>
    [RelayCommand]
    public void Clear()
    {
        // Unhooked one by one because Clear raises a reset that does not list the removed lines.
        foreach (var line in Lines)
        {
            line.PropertyChanged -= OnLineChanged;
        }

        Lines.Clear();
        StatusMessage = null;
    }

    /// <summary>
    /// Saves the code each line will print for every product on the sheet that did not have
    /// one, and replaces those lines with ones whose product carries that code.
    /// </summary>
    /// <returns>Whether the page has codes to print from; <c>false</c> keeps it on the sheet.</returns>
    public async Task<bool> SaveNewCodesAsync()
    {
        // Without a shop there is nowhere to save to.
        if (ShopUuid is not { Length: > 0 })
        {
            return false;
        }

        // What the lines already read as is what gets printed, so every one that reads as
        // an own barcode already has its barcode and only the rest are being given one.
        var uncoded = Uncoded;
        if (uncoded.Count == 0)
        {
            return true;
        }

        var result = await _barcodes
            .AssignAsync(
                ShopUuid,
                uncoded.ToDictionary(line => line.Product.Uuid, line => line.Code))
            .ConfigureAwait(true);
        if (!result.Succeeded)
        {
            StatusMessage = result.Error;
            return false;
        }

        // Relabel the products so their lines stop offering to number them again.
        for (var i = 0; i < Lines.Count; i++)
        {
            if (Lines[i].HasOwnBarcode)
            {
                continue;
            }

            // Only the lines that had no code are replaced, in their own slot so the order stays
            // put. The old line is unhooked first so it cannot go on recounting once it is off the
            // sheet.
            var line = Lines[i];
            line.PropertyChanged -= OnLineChanged;
            var numbered = new LabelLine
            {
                Product = line.Product with { Barcode = line.Code },
                CopiesText = line.CopiesText,
            };
            numbered.PropertyChanged += OnLineChanged;
            Lines[i] = numbered;
        }

        return true;
    }

    /// <summary>
    /// Lays the lines out onto sheets, in the order they were added.
    ///
    /// A line with no copies to give stops the sheet and is named in
    /// <see cref="StatusMessage"/> rather than skipped silently.
    /// </summary>
    /// <returns>The sheet text, or <c>null</c> when there is nothing to print yet.</returns>
    public string? BuildSheet()
    {
        if (Lines.Count == 0)
        {
            StatusMessage = "Add the products to print labels for.";
            return null;
        }

        // Stops at the first line with no copies so its name can go in the message.
        var uncounted = Lines.FirstOrDefault(line => line.Copies < 1);
        if (uncounted is not null)
        {
            StatusMessage = Strings.T(
                "Say how many labels of {0} to print, or take it off.",
                uncounted.Name);
            return null;
        }

        StatusMessage = null;
        return LabelSheet.Build(
            Lines.Select(line => new LabelJob(line.Product, line.Copies)).ToList(),
            SelectedSize,
            ShowName,
            ShowPrice,
            "TZS");
    }

    /// <summary>Opens the label sheet in the browser to print; nothing opens while there is nothing to print.</summary>
    public async Task PrintLocalAsync()
    {
        var page = BuildSheet();
        // A null sheet means there is nothing to print, so no file is written and the browser is
        // not opened.
        if (page is null)
        {
            return;
        }

        await BrowserPage.OpenAsync(page, "labels").ConfigureAwait(true);
        StatusMessage = "The sheet opened in your browser. Print it at 100% (actual size) on A4.";
    }

    private void OnLineChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e) =>
        Recount();

    /// <summary>Keeps the label count and the sheets line on what is actually on screen.</summary>
    private void Recount()
    {
        // Copies below zero count as none here, so the total never drops because of one line.
        // BuildSheet still refuses any line under one copy.
        LabelCount = Lines.Sum(static line => Math.Max(0, line.Copies));
        OnPropertyChanged(nameof(HasLines));
    }

    private async Task RefreshResultsAsync()
    {
        if (ShopUuid is not { Length: > 0 })
        {
            return;
        }

        // Captured so a search that lands after the cashier has moved on does not stomp
        // the list they are now looking at.
        var term = SearchTerm;
        IReadOnlyList<ProductSummary> found;
        if (string.IsNullOrWhiteSpace(term))
        {
            // An empty term lists the first BrowseLimit products instead of searching.
            found = await _search
                .ListAsync(ShopUuid, 0, BrowseLimit)
                .ConfigureAwait(true);
        }
        else
        {
            var result = await _search
                .SearchAsync(ShopUuid, term, 30, CancellationToken.None)
                .ConfigureAwait(true);
            // A search answer for a term that has since changed is dropped whole, so neither the
            // list nor the scanned-item shortcut acts on it.
            if (term != SearchTerm)
            {
                return;
            }

            // Exactly one answer is what a code scanner points this at: print it now.
            if (result.Kind == ProductMatchKind.ExactBarcode)
            {
                AddLine(result.Matches[0]);
                SearchTerm = string.Empty;
                return;
            }

            found = result.Matches;
        }

        // Cleared and refilled in place rather than swapped, so whatever is bound to the
        // collection keeps following it.
        SearchResults.Clear();
        foreach (var product in found)
        {
            SearchResults.Add(product);
        }
    }

    /// <summary>
    /// Not awaited: every keystroke starts a search, and the term check inside drops the stale
    /// ones.
    /// </summary>
    partial void OnSearchTermChanged(string value) => _ = RefreshResultsAsync();
}
