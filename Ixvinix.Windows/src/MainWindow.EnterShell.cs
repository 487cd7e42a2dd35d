/*
 * Signs a session into the main window and wires the screens behind it, then handles the
 * catalogue, product editor, shift overlay and sell-screen events. EnterShellAsync adopts the
 * session into Shell and copies the shop, cashier, user id and session from Shell into each
 * screen's view model before any screen loads data. Both search boxes share one _scanner and one
 * _keyClock, so keys typed into either box pass through the same scanner. The product editor
 * overlay opens through OnNewProduct or OpenEditorAsync, and it closes only on cancel or after a
 * successful save.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Ixvinix.Application.Auth;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    private async Task EnterShellAsync(Ixvinix.Application.Auth.SessionState session)
    {
        // Shell takes on the session first because every later step reads Shell.ShopUuid, ShopName
        // or CashierName.
        Shell.Adopt(session);
        await Shell.IncludeLocalShopsAsync();
        ApplyScreenPermissions(session);
        Access.Session = session;
        // Shops are loaded only when the adopted session and local shops left no shop selected.
        if (Shell.ShopUuid is null)
        {
            await Shell.LoadShopsAsync(CancellationToken.None);
        }

        LoginOverlay.Visibility = Visibility.Collapsed;
        // From here every screen is given the shop Shell ended up with, so the loads near the end
        // of this method run with the shop already set.
        Catalogue.ShopUuid = Shell.ShopUuid;
        Dashboard.ShopUuid = Shell.ShopUuid;
        Sell.ShopUuid = Shell.ShopUuid;
        Sell.ShopName = Shell.ShopName;
        Sell.CashierName = Shell.CashierName;
        History.ShopUuid = Shell.ShopUuid;
        History.ShopName = Shell.ShopName;
        Categories.ShopUuid = Shell.ShopUuid;
        Units.ShopUuid = Shell.ShopUuid;
        ProductImport.ShopUuid = Shell.ShopUuid;
        Customers.ShopUuid = Shell.ShopUuid;
        Taxes.ShopUuid = Shell.ShopUuid;
        PaymentMethods.ShopUuid = Shell.ShopUuid;
        Inventory.ShopUuid = Shell.ShopUuid;
        Suppliers.ShopUuid = Shell.ShopUuid;
        Reports.ShopUuid = Shell.ShopUuid;
        Expenses.ShopUuid = Shell.ShopUuid;
        Returns.ShopUuid = Shell.ShopUuid;
        Transfers.ShopUuid = Shell.ShopUuid;
        Debts.ShopUuid = Shell.ShopUuid;
        Debts.ShopName = Shell.ShopName;
        Backup.ShopUuid = Shell.ShopUuid;
        // A copy sent to support names the business it comes from.
        var business = await _localBusiness!.CurrentAsync(default);
        (Backup.CompanyUuid, Backup.CompanyName) = (business?.CompanyUuid, business?.CompanyName);
        ExpenseCategories.ShopUuid = Shell.ShopUuid;
        ShiftHistory.ShopUuid = Shell.ShopUuid;
        Loyalty.ShopUuid = Shell.ShopUuid;
        // Wakala operations (agent banking) — the whole module is gated to wakala
        // businesses, so check the shop's industry before showing anything.
        Wakala.ShopUuid = Shell.ShopUuid;
        Wakala.StaffName = Shell.CashierName;
        // The shop's industry is known only after Wakala has its ShopUuid, so screen permissions
        // are applied a second time and the home view refreshed once _isWakala is set.
        _isWakala = await Wakala.IsWakalaBusinessAsync();
        ApplyScreenPermissions(session);
        RefreshHomeKind();
        Quotations.ShopUuid = Shell.ShopUuid;
        PurchaseReturns.ShopUuid = Shell.ShopUuid;
        StockCounts.ShopUuid = Shell.ShopUuid;
        Reorder.ShopUuid = Shell.ShopUuid;
        StockAdjustments.ShopUuid = Shell.ShopUuid;
        Shops.ShopUuid = Shell.ShopUuid;
        BarcodeLabels.ShopUuid = Shell.ShopUuid;
        Settings.ShopName = Shell.ShopName;
        Purchases.ShopUuid = Shell.ShopUuid;
        Purchases.ShopName = Shell.ShopName;
        Editor.ShopUuid = Shell.ShopUuid;
        // A session without a user id gives 0 to each screen that records who acted.
        Sell.UserId = session.UserId ?? 0;
        Purchases.UserId = session.UserId ?? 0;
        Expenses.UserId = session.UserId ?? 0;
        Returns.UserId = session.UserId ?? 0;
        Debts.UserId = session.UserId ?? 0;
        PurchaseReturns.UserId = session.UserId ?? 0;
        Dashboard.UserId = session.UserId ?? 0;
        Shift.ShopUuid = Shell.ShopUuid;
        Shift.UserId = session.UserId ?? 0;
        Shift.StaffName = Shell.CashierName;
        Dashboard.Session = session;
        ShiftHistory.Session = session;
        Shift.Session = session;
        Shops.Session = session;
        Notifications.IsSignedIn = session.IsSignedIn;
        // The discard starts the unread-count refresh without waiting for it.
        _ = Notifications.RefreshUnreadAsync();
        Account.Session = session;
        Reports.Plan = session.Plan;
        await Shift.LoadAsync(CancellationToken.None);
        await StartAutoSyncAsync();
        // The flag is never reset here, so the update check runs at most once for this window,
        // however many times a session enters the shell.
        if (!_checkedForUpdates)
        {
            _checkedForUpdates = true;
            Updates.CheckAsync();
        }

        await Dashboard.LoadAsync();
        await Catalogue.LoadAsync();
        // Pull the signed-in shop's latest data straight away (when entitled and
        // connected), instead of waiting for the periodic cycle to come around.
        if (session.CanSync)
        {
            Shell.SyncAutomaticallyAsync();
        }

        // A required password change comes last, after the shell is visible and loaded.
        if (session.MustChangePassword)
        {
            await ChangePasswordAsync(required: true);
        }
    }

    private async void OnWorkOffline(object sender, RoutedEventArgs e) =>
        await ShowWelcomeOrLocalAsync();

    private async void OnShiftButtonClick(object sender, RoutedEventArgs e)
    {
        // Shift state is reloaded before the overlay appears, so it never shows the values from a
        // previous opening.
        await Shift.LoadAsync();
        ShiftOverlay.Visibility = Visibility.Visible;
    }

    private void OnCloseShiftOverlay(object sender, RoutedEventArgs e)
    {
        // Clearing the error means the next opening of the overlay does not show the last error.
        // The dashboard and shift history reload because the shift may have changed.
        Shift.ErrorMessage = null;
        ShiftOverlay.Visibility = Visibility.Collapsed;
        Dashboard.LoadAsync();
        ShiftHistory.LoadAsync();
    }

    private void OnQuickAction(object sender, RoutedEventArgs e)
    {
        // Buttons without a string Tag are ignored. "NewProduct" and "Shift" open their overlays,
        // and any other tag is taken as a navigation item name. An unknown name selects nothing.
        if ((sender as Button)?.Tag is not string tag) return;
        switch (tag)
        {
            case "NewProduct":
                OnNewProduct(sender, e);
                break;
            case "Shift":
                OnShiftButtonClick(sender, e);
                break;
            default:
                var item = NavItem(tag);
                if (item != null) MainNav.SelectedItem = item;
                break;
        }
    }

    private async void OnNewProduct(object sender, RoutedEventArgs e)
    {
        // Units and categories are loaded before StartNew, so the editor's pickers are filled when
        // the form resets.
        await Editor.LoadUnitsAsync();
        await Editor.LoadCategoriesAsync();
        Editor.StartNew();
        ProductEditorOverlay.Visibility = Visibility.Visible;
    }

    private void OnProductClicked(object sender, ItemClickEventArgs e)
    {
        if (e.ClickedItem is not Ixvinix.Application.Catalog.ProductSummary product)
        {
            return;
        }

        // The menu is anchored to the clicked row's container, or to the whole list when no
        // container is found for the item.
        FrameworkElement anchor = (ProductList.ContainerFromItem(product) as FrameworkElement) ?? ProductList;

        var menu = new MenuFlyout();
        var edit = new MenuFlyoutItem { Text = "Edit" };
        edit.Click += async (_, _) => await OpenEditorAsync(product);
        // Edit and "Additional information" need UPDATE_PRODUCTS. Delete needs DELETE_PRODUCTS and
        // gets a separator only when edit items sit above it. With neither permission the menu
        // stays empty and is not shown.
        if (Access.Can("UPDATE_PRODUCTS"))
        {
            menu.Items.Add(edit);
            var extras = new MenuFlyoutItem { Text = "Additional information" };
            extras.Click += async (_, _) => await OpenEditorAsync(product, additionalInfoOnly: true);
            menu.Items.Add(extras);
        }

        if (Access.Can("DELETE_PRODUCTS"))
        {
            if (menu.Items.Count > 0)
            {
                menu.Items.Add(new MenuFlyoutSeparator());
            }

            var delete = new MenuFlyoutItem
            {
                Text = "Delete",
                Icon = new SymbolIcon(Symbol.Delete),
            };
            delete.Click += async (_, _) => await ConfirmDeleteAsync(product);
            menu.Items.Add(delete);
        }

        if (menu.Items.Count > 0)
        {
            menu.ShowAt(anchor);
        }
    }

    private async void OnCategoryCardClick(object sender, RoutedEventArgs e)
    {
        // Only elements whose DataContext is a CategoryChoice toggle a category.
        if (sender is FrameworkElement { DataContext: CategoryChoice node })
        {
            await Catalogue.ToggleCategoryAsync(node.Uuid);
        }
    }

    private async Task OpenEditorAsync(
        Ixvinix.Application.Catalog.ProductSummary product,
        bool additionalInfoOnly = false)
    {
        await Editor.LoadUnitsAsync();
        await Editor.LoadCategoriesAsync();
        Editor.StartEdit(product, additionalInfoOnly);
        // The buying price is set only when one is found, so a missing price leaves what StartEdit
        // put in place. The description is set whatever the lookup returns.
        if (await Catalogue.FindBuyingPriceAsync(product.Uuid) is { } price)
        {
            Editor.SetBuyingPrice(price);
        }

        Editor.SetDescription(await Catalogue.FindDescriptionAsync(product.Uuid));
        ProductEditorOverlay.Visibility = Visibility.Visible;
    }

    private async void OnSaleSelected(object sender, SelectionChangedEventArgs e)
    {
        // A cleared selection, or an item that is not a sale, clears the history detail instead of
        // loading one.
        if (SalesList.SelectedItem is not Ixvinix.Application.Sales.SaleHistoryEntry sale)
        {
            History.ClearSelection();
            return;
        }

        await History.SelectAsync(sale);
    }

    private void OnCancelProduct(object sender, RoutedEventArgs e) =>
        ProductEditorOverlay.Visibility = Visibility.Collapsed;

    private async void OnSaveProduct(object sender, RoutedEventArgs e)
    {
        var shop = Shell.ShopUuid;
        // A save needs a shop. Without one, the error is shown in the editor and nothing is saved.
        if (string.IsNullOrEmpty(shop))
        {
            Editor.ErrorMessage = "No shop is selected.";
            return;
        }

        // A null result from SaveAsync keeps the overlay open so the entry can be corrected. On
        // success the catalogue reloads and Shell refreshes its pending count.
        if (await Editor.SaveAsync(shop) is null)
        {
            return;
        }

        ProductEditorOverlay.Visibility = Visibility.Collapsed;
        await Catalogue.LoadAsync();
        await Shell.RefreshPendingAsync();
    }

    private void OnSearchKeyDown(object sender, KeyRoutedEventArgs e)
    {
        // Letter keys map to upper-case letters by offset from A (VirtualKey.C gives 'A' + 2 =
        // 'C'). Top-row digits map the same way from Number0, and Enter maps to '\r'. Every other
        // key, numeric-keypad keys included, gives '\0' and is dropped.
        var ch = e.Key switch
        {
            >= global::Windows.System.VirtualKey.A and <= global::Windows.System.VirtualKey.Z
                => (char)('A' + (e.Key - global::Windows.System.VirtualKey.A)),
            >= global::Windows.System.VirtualKey.Number0 and <= global::Windows.System.VirtualKey.Number9
                => (char)('0' + (e.Key - global::Windows.System.VirtualKey.Number0)),
            global::Windows.System.VirtualKey.Enter => '\r',
            _ => '\0',
        };

        if (ch == '\0')
        {
            return;
        }

        // Each character is passed to the shared scanner with the time on the shared clock. The
        // search term changes only when Accept returns a string.
        var scan = _scanner.Accept(ch, _keyClock.Elapsed);
        if (scan is not null)
        {
            Catalogue.SearchTerm = scan;
        }
    }

    private void OnSellSearchKeyDown(object sender, KeyRoutedEventArgs e)
    {
        // This uses the same key mapping as the catalogue search, but an accepted scan goes to the
        // sell screen's search term.
        var ch = e.Key switch
        {
            >= global::Windows.System.VirtualKey.A and <= global::Windows.System.VirtualKey.Z
                => (char)('A' + (e.Key - global::Windows.System.VirtualKey.A)),
            >= global::Windows.System.VirtualKey.Number0 and <= global::Windows.System.VirtualKey.Number9
                => (char)('0' + (e.Key - global::Windows.System.VirtualKey.Number0)),
            global::Windows.System.VirtualKey.Enter => '\r',
            _ => '\0',
        };

        if (ch == '\0')
        {
            return;
        }

        var scan = _scanner.Accept(ch, _keyClock.Elapsed);
        if (scan is not null)
        {
            Sell.SearchTerm = scan;
        }
    }

    private void OnSellResultClicked(object sender, ItemClickEventArgs e)
    {
        if (e.ClickedItem is Ixvinix.Application.Catalog.ProductSummary product)
        {
            // The product is added or its quantity is raised, then the search is cleared and focus
            // goes back to the box, ready for the next entry.
            Sell.AddOrIncrement(product);
            Sell.SearchTerm = string.Empty;
            SellSearchBox.Focus(FocusState.Programmatic);
        }
    }

    private void OnIncrementLine(object sender, RoutedEventArgs e)
    {
        // Each line button carries its SellLine in Tag. A button without one does nothing.
        if ((sender as Button)?.Tag is Ixvinix.Windows.ViewModels.SellLine line)
        {
            Sell.IncrementCommand.Execute(line);
        }
    }

    private void OnDecrementLine(object sender, RoutedEventArgs e)
    {
        if ((sender as Button)?.Tag is Ixvinix.Windows.ViewModels.SellLine line)
        {
            Sell.DecrementCommand.Execute(line);
        }
    }

    private void OnRemoveLine(object sender, RoutedEventArgs e)
    {
        if ((sender as Button)?.Tag is Ixvinix.Windows.ViewModels.SellLine line)
        {
            Sell.RemoveLineCommand.Execute(line);
        }
    }

    private void OnDiscountTypeChanged(object sender, SelectionChangedEventArgs e)
    {
        if (sender is ComboBox box)
        {
            // Index 1 selects Percent. Any other index, including -1 when nothing is selected,
            // gives Fixed.
            Sell.DiscountType = box.SelectedIndex == 1 ? Ixvinix.Domain.Pricing.DiscountType.Percent : Ixvinix.Domain.Pricing.DiscountType.Fixed;
        }
    }
}
