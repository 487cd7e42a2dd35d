/*
 * Connects the supplier and purchase screens to the main window. AttachPurchasingScreens stores
 * both view models and subscribes to their Changed events. A supplier change reloads the purchase
 * list and the pending count, while a purchase change reloads the catalogue, inventory, dashboard
 * and pending count, in that order. The other handlers take the clicked row or line editor from
 * the item click or the sender's DataContext and hand it to a view model, returning quietly when
 * the type does not match. Deleting a supplier first needs the user's confirmation in a dialog.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.ViewModels;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows;

/// <summary>
/// Suppliers and stock purchases.
/// </summary>
public sealed partial class MainWindow
{
    public SuppliersViewModel Suppliers { get; private set; } = null!;
    public PurchasesViewModel Purchases { get; private set; } = null!;

    private void AttachPurchasingScreens(
        SuppliersViewModel suppliers,
        PurchasesViewModel purchases)
    {
        Suppliers = suppliers;
        Purchases = purchases;

        // Both view models are assigned before either event is subscribed, so Purchases is already
        // set by the time a supplier change reaches its handler.
        Suppliers.Changed += OnSuppliersChanged;
        Purchases.Changed += OnStockPurchased;
    }

    /// <summary>After a supplier change the purchases list is read again.</summary>
    private async void OnSuppliersChanged(object? sender, EventArgs e)
    {
        await Purchases.LoadAsync();
        await Shell.RefreshPendingAsync();
    }

    private async void OnStockPurchased(object? sender, EventArgs e)
    {
        // Each screen is reloaded in turn, one finishing before the next starts, and the pending
        // count is refreshed last.
        await Catalogue.LoadAsync();
        await Inventory.LoadAsync();
        await Dashboard.LoadAsync();
        await Shell.RefreshPendingAsync();
    }

    private async void OnSupplierRowClick(object sender, ItemClickEventArgs e)
    {
        // Clicking the row itself opens the supplier's history; editing and deleting go through
        // their own buttons.
        if (e.ClickedItem is not SupplierRow row)
            return;

        await ShowSupplierHistoryAsync(row);
    }

    private void OnSupplierEditClick(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: SupplierRow row })
            Suppliers.BeginEdit(row);
    }

    private async void OnSupplierDeleteClick(object sender, RoutedEventArgs e)
    {
        if (sender is not FrameworkElement { DataContext: SupplierRow row })
            return;

        // The dialog body comes from the view model so the question can speak about this
        // particular supplier; nothing is deleted unless the user confirms.
        var confirmed = await ConfirmAsync(
            Strings.T("Delete {0}?", row.Name),
            SuppliersViewModel.DeleteQuestion(row),
            "Delete");
        if (confirmed)
            await Suppliers.DeleteAsync(row);
    }

    private async void OnPurchaseResultClick(object sender, ItemClickEventArgs e)
    {
        if (e.ClickedItem is not ProductSummary product)
            return;

        await Purchases.AddLineAsync(product);
    }

    private async void OnEditPurchaseClick(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: PurchaseRow row })
            await Purchases.BeginEditAsync(row);
    }

    private void OnIncrementPurchaseLine(object sender, RoutedEventArgs e)
    {
        // Increment and decrement are static calls that act on the line alone, while removal goes
        // through the Purchases instance's command.
        if (sender is FrameworkElement { DataContext: PurchaseLineEditor line })
            PurchasesViewModel.IncrementLine(line);
    }

    private void OnDecrementPurchaseLine(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: PurchaseLineEditor line })
            PurchasesViewModel.DecrementLine(line);
    }

    private void OnRemovePurchaseLine(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: PurchaseLineEditor line })
            Purchases.RemoveLineCommand.Execute(line);
    }
}
