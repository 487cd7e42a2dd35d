using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.StockCounts;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The staff count what is on the shelf and type it into a sheet; applying the sheet is what
/// actually corrects the records.
///
/// The list and the sheet are two parts of one screen: starting a count turns the page into
/// the sheet, and closing it brings the list back.
/// </summary>
public sealed partial class StockCountsViewModel : ObservableObject
{
    private const int BrowseLimit = 60;
    private readonly IStockCounts _counts;
    private readonly IProductSearch _search;

    public StockCountsViewModel(IStockCounts counts, IProductSearch search)
    {
        _counts = counts;
        _search = search;
        Lines.CollectionChanged += (_, _) => OnPropertyChanged(nameof(HasLines));
    }

    public ObservableCollection<CountRow> Rows { get; } = [];
    public ObservableCollection<CountLineEditor> Lines { get; } = [];
    public ObservableCollection<ProductSummary> SearchResults { get; } = [];

    /// <summary>Written before LoadCommand runs, like the other list pages.</summary>
    public string? ShopUuid { get; set; }

    /// <summary>
    /// The count just applied moved stock, so anything counting on it — the inventory list's
    /// value figure — should be re-read rather than left drawn from the old number.
    /// </summary>
    public event EventHandler? Changed;

    [ObservableProperty] private string? statusMessage;

    /// <summary>True while the sheet is open: the list steps aside so the sheet can take
    /// the whole width.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsListShown))]
    public partial bool IsFormOpen { get; set; }
    public bool IsListShown => !IsFormOpen;
    public bool HasLines => Lines.Count > 0;

    /// <summary>What the open sheet is: a new count, or the one being continued.</summary>
    [ObservableProperty]
    public partial string FormTitle { get; set; } = "New count";

    [ObservableProperty]
    public partial string SearchTerm { get; set; } = string.Empty;

    /// <summary>The note the staff write for themselves: which shelf was counted, where the
    /// container sits, why the figures keep moving. Shown with the entry afterwards.</summary>
    [ObservableProperty]
    public partial string Note { get; set; } = string.Empty;

    /// <summary>Why the last save was refused; null once it was accepted.</summary>
    [ObservableProperty]
    public partial string? FormError { get; set; }

    [ObservableProperty] public partial bool IsBusy { get; set; }

    /// <summary>Continuing an existing count saves back onto it rather than adding another,
    /// and the shelf is not booked until the count is applied on purpose afterwards.</summary>
    private string? EditingUuid { get; set; }

    private readonly ReloadGate _reloads = new();

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => _reloads.RunAsync(async () =>
    {
        // Without a shop there is nothing to list, and the current rows are left as they were.
        if (ShopUuid is not { Length: > 0 }) return;
        var all = await _counts.ListAsync(ShopUuid, cancellationToken).ConfigureAwait(true);
        Rows.Clear();
        foreach (var count in all) Rows.Add(new CountRow(count));
        // ??= leaves a message set by the action that triggered this reload in place; only an
        // empty status gets the "no counts" note.
        StatusMessage ??= all.Count == 0 ? "No counts yet." : null;
    });

    /// <summary>Opens the sheet on a new count. Nothing is kept until one is typed and
    /// draft-saved, so walking out of an empty sheet leaves no trace.</summary>
    [RelayCommand]
    public Task BeginCountAsync() => OpenFormAsync(null);

    /// <summary>Opens the sheet on a saved count again.</summary>
    public Task ContinueAsync(CountRow row) => OpenFormAsync(row);

    /// <summary>
    /// No confirmation: nothing is saved until the sheet is put away.
    /// </summary>
    [RelayCommand]
    public void CancelForm()
    {
        // Closing only hides the sheet; EditingUuid and Note are kept until the next open resets
        // them.
        IsFormOpen = false;
        Lines.Clear();
    }

    /// <summary>Adds a scanned or searched product to the sheet, or leaves the line already
    /// there with its entry intact. Services are refused here, not merely left off the
    /// picker: a product with no stock has no count.</summary>
    public void AddLine(ProductSummary? product)
    {
        // A product already on the sheet is matched by Uuid and ignored, so a second scan never
        // resets a figure already typed.
        if (product is null || Lines.Any(line => line.Product.Uuid == product.Uuid)) return;
        if (!product.TracksStock)
        {
            StatusMessage = Strings.T("{0} is a service: it has no stock to count.", product.Name);
            return;
        }
        Lines.Add(new CountLineEditor { Product = product, Expected = product.Stock, });
    }

    [RelayCommand]
    public void RemoveLine(CountLineEditor? line)
    {
        if (line is not null) Lines.Remove(line);
    }

    /// <summary>Saves the sheet without touching the shelf, so a count in progress survives
    /// an interruption and can be corrected before anyone is asked to believe it.</summary>
    [RelayCommand]
    public Task SaveDraftAsync() => SaveAsync(apply: false);

    /// <summary>Saves the sheet and corrects the shelf against it.</summary>
    public Task SaveAndApplyAsync() => SaveAsync(apply: true);

    /// <summary>Corrects the shelf against a saved count: every line whose reading differs
    /// from what the system believed becomes a stock adjustment.</summary>
    public async Task ApplyAsync(CountRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        if (ShopUuid is not { Length: > 0 } shopUuid) return;
        var result = await _counts.ApplyAsync(shopUuid, row.Count.Uuid).ConfigureAwait(true);
        await AfterAsync(result, Applied(row.Reference, result)).ConfigureAwait(true);
    }

    /// <summary>Abandons a sheet that was never applied. Stock never moved.</summary>
    public async Task CancelCountAsync(CountRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        if (ShopUuid is not { Length: > 0 } shopUuid) return;
        var result = await _counts.CancelAsync(shopUuid, row.Count.Uuid).ConfigureAwait(true);
        await AfterAsync(result, Strings.T("{0} cancelled. Stock was not touched.", row.Reference)).ConfigureAwait(true);
    }

    public async Task DeleteAsync(CountRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        if (ShopUuid is not { Length: > 0 } shopUuid) return;
        var result = await _counts.DeleteAsync(shopUuid, row.Count.Uuid).ConfigureAwait(true);
        await AfterAsync(result, row.Reference + " deleted.").ConfigureAwait(true);
    }

    private async Task SaveAsync(bool apply)
    {
        FormError = null;
        if (ShopUuid is not { Length: > 0 } shopUuid) return;

        // Applying waits until every product is counted or taken off the sheet; a draft may
        // be incomplete, and its uncounted lines are kept at the expected figure.
        if (apply)
        {
            // Blank or whitespace-only text counts as not counted; the first such line is named
            // and the whole apply is refused.
            var uncounted = Lines.FirstOrDefault(line => line.CountedText.Trim().Length == 0);
            if (uncounted is not null)
            {
                FormError = Strings.T("{0} has not been counted. Count it or take it off the sheet.", uncounted.Name);
                return;
            }
        }

        // IsBusy is cleared in finally so a failed save or apply never leaves the screen stuck
        // busy.
        IsBusy = true;
        try
        {
            var draft = new CountDraft
            {
                ShopUuid = shopUuid,
                Uuid = EditingUuid,
                Note = Note,
                Lines = [.. Lines.Select(line => line.CountedText.Trim().Length == 0
                    ? line.ToLine() with { Counted = line.Expected }
                    : line.ToLine())],
            };
            var result = await _counts.SaveAsync(draft).ConfigureAwait(true);
            if (!result.Succeeded)
            {
                FormError = result.Error;
                return;
            }

            // The sheet closes only after an accepted save; on a refusal it stays open with its
            // lines so the error can be corrected.
            IsFormOpen = false;
            Lines.Clear();

            if (!apply)
            {
                await AfterAsync(result,
                    "Count saved as a draft. Nothing on the shelf has changed yet.").ConfigureAwait(true);
                return;
            }

            // The save already succeeded and the sheet is closed, so a refused apply leaves a
            // saved draft behind; the refusal shows in the status line and the draft can be
            // applied again from the list.
            var applied = await _counts.ApplyAsync(shopUuid, result.Uuid!).ConfigureAwait(true);
            await AfterAsync(applied, Applied("The count", applied)).ConfigureAwait(true);
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>The outcome worth saying: everything having been as expected is itself news,
    /// since nothing changed.</summary>
    private static string Applied(string what, CountResult result) => result.Moved switch
    {
        0 => Strings.T("{0} applied. Everything was as expected, so no stock moved.", what),
        1 => Strings.T("{0} applied. 1 product's stock was corrected.", what),
        _ => Strings.T("{0} applied. {1} products' stock was corrected.", what,
            result.Moved.ToString(System.Globalization.CultureInfo.InvariantCulture)),
    };

    // A refusal from the database is shown, not thrown: a guard that fires is the system
    // refusing on purpose, and the list underneath may have gone out of date meanwhile.
    private async Task AfterAsync(CountResult result, string done)
    {
        // The list is re-read even after a refusal, since a failed action may mean another hand
        // changed the count meanwhile.
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        // This overwrites the status LoadAsync may have set, so the outcome of the action is what
        // stays on screen.
        StatusMessage = result.Succeeded ? done : result.Error;
        // Raised on every success, including cancel, delete and draft saves, not only when stock
        // moved.
        if (result.Succeeded) Changed?.Invoke(this, EventArgs.Empty);
    }

    private async Task OpenFormAsync(CountRow? row)
    {
        // Every field of the previous sheet is reset before filling, so a new count never inherits
        // the lines, note or error of the last one.
        Lines.Clear();
        FormError = null;
        SearchTerm = string.Empty;
        StatusMessage = null;
        // Null for a new count, so the save adds a count; a Uuid makes the save write back onto
        // that count.
        EditingUuid = row?.Count.Uuid;
        FormTitle = row is null ? "New count" : Strings.T("Continue {0}", row.Reference);
        Note = row?.Note ?? string.Empty;

        if (row is not null && ShopUuid is { Length: > 0 } shopUuid)
        {
            foreach (var line in await _counts.LinesAsync(shopUuid, row.Count.Uuid).ConfigureAwait(true))
            {
                Lines.Add(new CountLineEditor
                {
                    Product = new ProductSummary
                    {
                        Uuid = line.ProductUuid,
                        Name = line.ProductName,
                        Stock = line.Expected,
                        DecimalAllowed = line.DecimalAllowed,
                        UnitSymbol = line.UnitSymbol,
                    },
                    Expected = line.Expected,
                    CountedText = PurchaseLineEditor.Text(line.Counted),
                    ReasonLabel = StockCountReasons.Label(line.Reason),
                });
            }
        }

        // Opened before refreshing, because RefreshResultsAsync returns early while the sheet is
        // closed.
        IsFormOpen = true;
        await RefreshResultsAsync().ConfigureAwait(true);
    }

    partial void OnSearchTermChanged(string value) => _ = RefreshResultsAsync();

    /// <summary>Re-queries as the term changes, discarding a search the user has typed past.
    /// An exact barcode match goes straight onto the sheet.</summary>
    private async Task RefreshResultsAsync()
    {
        // Nothing is searched while the list is shown, so typing into a closed sheet costs no
        // query.
        if (ShopUuid is not { Length: > 0 } shopUuid || !IsFormOpen) return;

        var term = SearchTerm;
        IReadOnlyList<ProductSummary> products;
        if (string.IsNullOrWhiteSpace(term))
        {
            products = await _search.ListAsync(shopUuid, 0, BrowseLimit).ConfigureAwait(true);
        }
        else
        {
            var outcome = await _search.SearchAsync(shopUuid, term, 30, CancellationToken.None).ConfigureAwait(true);
            // The search awaited while the user kept typing; if the box no longer holds the term
            // this answer was for, it is dropped so a stale result never replaces a newer one or
            // adds a line by barcode.
            if (term != SearchTerm) return;
            if (outcome.Kind == ProductMatchKind.ExactBarcode)
            {
                // An exact barcode match is taken to carry at least one match; services are still
                // refused by AddLine.
                AddLine(outcome.Matches[0]);
                // Clearing the term re-enters this method through OnSearchTermChanged, which lists
                // the browse page again, ready for the next scan.
                SearchTerm = string.Empty;
                return;
            }
            products = outcome.Matches;
        }

        SearchResults.Clear();
        // Services are left off the picker as well as refused in AddLine.
        foreach (var product in products.Where(product => product.TracksStock)) SearchResults.Add(product);
    }
}
