using System.Collections.ObjectModel;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.UI.Xaml.Data;
using Ixvinix.Application.Sales;
using Windows.Foundation;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// An observable list that loads sale-history pages on demand as the ListView scrolls.
/// The already-loaded entries stay in the collection; <see cref="LoadMoreItemsAsync"/> asks
/// for the next page.
/// </summary>
public sealed class IncrementalSaleHistory : ObservableCollection<SaleHistoryEntry>, ISupportIncrementalLoading
{
    private readonly Func<int, CancellationToken, Task<SaleHistoryPage>> _fetchPage;
    private readonly Action<SaleHistoryPage>? _onFirstPage;
    private bool _exhausted;
    private int _total;
    private bool _knowTotal;

    /// <summary><paramref name="onFirstPage"/> fires once, with the first page actually loaded, so
    /// the caller can refresh the summary (and the window title) from the same consistent snapshot.</summary>
    public IncrementalSaleHistory(Func<int, CancellationToken, Task<SaleHistoryPage>> fetchPage, Action<SaleHistoryPage>? onFirstPage = null)
    {
        _fetchPage = fetchPage;
        _onFirstPage = onFirstPage;
    }

    /// <summary>
    /// Stops once an empty page arrives, or once the reported total is reached; before any page has
    /// loaded, the total is unknown and loading is always offered.
    /// </summary>
    public bool HasMoreItems => !_exhausted && (!_knowTotal || Count < _total);

    public IAsyncOperation<LoadMoreItemsResult> LoadMoreItemsAsync(uint count) => AsyncInfo.Run(async (cancellationToken) =>
    {
        if (!HasMoreItems)
            return new LoadMoreItemsResult { Count = 0 };

        // Captured before the await and the adds, because Count grows as entries are appended.
        bool isFirstPage = Count == 0;
        // The current Count is the offset, so each page starts right after the entries already
        // shown. ConfigureAwait(true) resumes on the UI thread, where Add raises
        // collection-changed events.
        var page = await _fetchPage(Count, cancellationToken).ConfigureAwait(true);
        _total = page.TotalCount;
        _knowTotal = true;
        // An empty page ends loading even if the total promised more, so a shrinking total cannot
        // cause endless requests.
        if (page.Entries.Count == 0)
            _exhausted = true;
        foreach (var entry in page.Entries)
            Add(entry);
        if (isFirstPage)
            _onFirstPage?.Invoke(page);
        return new LoadMoreItemsResult { Count = (uint)page.Entries.Count };
    });
}
