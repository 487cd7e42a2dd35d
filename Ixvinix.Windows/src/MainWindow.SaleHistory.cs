using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Auth;
using Ixvinix.Contracts.Auth;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow
{
    // Whoever is at the till reprints from here.
    private async void OnReprintSaleClick(object sender, RoutedEventArgs e)
    {
        // Without a printer, reprint falls back to opening the receipt page.
        if (!Settings.HasPrinter)
        {
            await OpenSaleReceiptPageAsync();
            return;
        }

        History.StatusMessage = await History.ReprintAsync();
    }

    // Opens the shown sale's receipt with no printer involved.
    private async void OnSaleReceiptPdfClick(object sender, RoutedEventArgs e)
    {
        await OpenSaleReceiptPageAsync();
    }

    // Sell for this sale, confirming first if a different sale is on it.
    private async void OnEditSaleClick(object sender, RoutedEventArgs e)
    {
        if (History.Shown is not { } detail || !History.CanEdit)
        {
            return;
        }

        // An edit already under way is replaced without asking; only a plain cart in progress
        // needs confirming.
        if (Sell.Cart.Count > 0 && !Sell.IsEditing &&
            !await ConfirmAsync("Set aside the sale in progress?", "The Sell screen has items on it. Editing this sale clears them.", "Edit sale"))
        {
            return;
        }

        // The SaleEdited handler is attached once per window, however many sales are edited, so
        // refreshes do not repeat.
        if (!_saleEditHooked)
        {
            _saleEditHooked = true;
            Sell.SaleEdited += async (_, _) =>
            {
                await Shell.RefreshPendingAsync();
                await History.LoadAsync(CancellationToken.None);
            };
        }

        // The sale is loaded into Sell before switching screens, so Sell never shows the old cart.
        Sell.BeginEdit(detail);
        var item = NavItem("Sell");
        if (item is not null)
        {
            MainNav.SelectedItem = item;
        }
    }

    // One sale out: gone along with its items and payments, its goods back in
    // the stock it left.
    private async void OnDeleteSaleClick(object sender, RoutedEventArgs e)
    {
        if (!History.CanDelete)
        {
            return;
        }

        if (!await ConfirmAsync(
            Strings.T("Delete sale {0}?", History.ReceiptReference),
            Strings.T("The sale, its items and its payments are removed, and its goods go back in stock. This cannot be undone on this till."),
            Strings.T("Delete sale")))
        {
            return;
        }

        // A failed delete leaves its message on the history screen; the pending count is refreshed
        // either way.
        var problem = await History.DeleteSaleAsync();
        if (problem is not null)
        {
            History.StatusMessage = problem;
        }

        await Shell.RefreshPendingAsync();
    }
}
