/*
 * Wires the supplier-return screen into the main window. The view model is stored and its Changed
 * event subscribed, so whenever it raises Changed the catalogue and the shell's pending count are
 * reloaded. Click handlers read the clicked row or line editor from the item click or the sender's
 * DataContext and pass it to the view model. They do nothing when the sender carries some other
 * type. Cancelling asks for a reason first and goes ahead only when the dialog returns one.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.ViewModels;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows;

/// <summary>
/// Returns of purchased stock to a supplier.
/// </summary>
public sealed partial class MainWindow
{
    public PurchaseReturnsViewModel PurchaseReturns { get; private set; } = null!;

    private void AttachPurchaseReturnsScreen(PurchaseReturnsViewModel purchaseReturns)
    {
        PurchaseReturns = purchaseReturns;
        PurchaseReturns.Changed += OnPurchaseReturnsChanged;
    }

    /// <summary>A return removes stock, so the stock and catalogue screens read new figures.</summary>
    private async void OnPurchaseReturnsChanged(object? sender, EventArgs e)
    {
        // The catalogue reload finishes before the pending count is refreshed, because each call
        // is awaited in turn rather than run in parallel.
        await Catalogue.LoadAsync();
        await Shell.RefreshPendingAsync();
    }

    private async void OnPurchaseReturnResultClick(object sender, ItemClickEventArgs e)
    {
        // A clicked item that is not a ProductSummary is passed on as null, so AddLineAsync
        // receives the null rather than this handler filtering it out.
        await PurchaseReturns.AddLineAsync(e.ClickedItem as ProductSummary);
    }

    private void OnIncrementPurchaseReturnLine(object sender, RoutedEventArgs e)
    {
        // The buttons live inside each line's item template, which is why the line editor is found
        // as the button's DataContext.
        if (sender is FrameworkElement { DataContext: PurchaseReturnLineEditor line })
            line.AddOne();
    }

    private void OnDecrementPurchaseReturnLine(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: PurchaseReturnLineEditor line })
            line.RemoveOne();
    }

    private void OnRemovePurchaseReturnLine(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: PurchaseReturnLineEditor line })
            PurchaseReturns.RemoveLineCommand.Execute(line);
    }

    private async void OnEditPurchaseReturnClick(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: PurchaseReturnRow row })
            await PurchaseReturns.EditReturnAsync(row);
    }

    private async void OnCancelPurchaseReturn(object sender, RoutedEventArgs e)
    {
        if ((sender as FrameworkElement)?.DataContext is not PurchaseReturnRow row) return;

        // The dialog is shown the row's refund amount, and only a non-null reason leads to
        // cancelling; a null result leaves the return as it was.
        if (await AskCancelReturnAsync(row.Refund,
                "The goods go back on the shelf, and the return stays in the list marked cancelled.") is { } reason)
            await PurchaseReturns.CancelReturnAsync(row, reason);
    }
}
