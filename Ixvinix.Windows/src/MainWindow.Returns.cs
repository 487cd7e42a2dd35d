/*
 * Holds the returns view model, hooks its Changed event to the shared refresh when it is attached,
 * and cancels a sale return once the cashier confirms.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

// Returns only: the sale and purchase screens wire their own rows.
public sealed partial class MainWindow
{
    public ReturnsViewModel Returns { get; private set; } = null!;

    private void AttachReturnsScreen(ReturnsViewModel returns)
    {
        Returns = returns;
        Returns.Changed += OnReturnsChanged;
    }

    private async void OnCancelReturn(object sender, RoutedEventArgs e)
    {
        if ((sender as FrameworkElement)?.DataContext is not ReturnRow row) return;

        // Cancelling goes ahead for any non-null reason, including an empty one; null means the
        // cashier kept the return.
        if (await AskCancelReturnAsync(row.Refund,
                "It stays in the list marked cancelled, and its refund no longer counts against revenue.") is { } reason)
            await Returns.CancelReturnAsync(row, reason);
    }
}
