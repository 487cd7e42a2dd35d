/*
 * Hosts the admin shell window, where the NavigationView selection and the F-key, N, space and
 * digit shortcuts all navigate ShellFrame or control music playback. After a nav selection, the
 * Media section and the Accounts tier items are shown or collapsed to match the type of page that
 * opened. Four host services raise UpdateReady events that all feed one shared update bar, and
 * each handler overwrites its text on the window's dispatcher. The footer nav section is rebuilt
 * before InitializeComponent. A popout flag set through SetPopoutActive decides whether closing
 * the main window first returns a large sale view to standard.
 */
using System;
using System.Net.Http;
using Microsoft.UI;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.Services;
using Windows.ApplicationModel.DataTransfer;
using System.Linq;
using Windows.Storage;
using Ixvinix.Music;
using Ixvinix.Windows.Music;
using Ixvinix.Windows.Media;
using Ixvinix.Windows.Sales;
using Ixvinix.Windows.Views;

namespace Ixvinix.Windows;

/// <summary>
/// Admin shell — a NavigationView with Dashboard/Sales/… pages.
/// </summary>
public sealed partial class MainWindow : Window
{
    /// <summary>
    /// Resolves a nav item's string tag to the page type that ShellFrame navigates to.
    /// </summary>
    private readonly AdminShellService _shell;

    /// <summary>
    /// The footer rebuild must run before InitializeComponent, and SetTitleBar needs AppTitleBar,
    /// which exists only after it.
    /// </summary>
    public MainWindow(AdminShellService shell)
    {
        _shell = shell;

        // Before InitializeComponent so the NavigationView builds our section.
        AdminNavSections.RebuildFooterSection(includeHidden: TerminalAccess.IsAdminActive);

        this.InitializeComponent();
        // Appends " (debug)" to the title only while debug access is active, e.g. "Ixvinix
        // (debug)".
        Title = $"Ixvinix{(TerminalAccess.IsDebugActive ? " (debug)" : "")}";

        // Give the custom TitleBar room for the drag region and buttons.
        ExtendsContentIntoTitleBar = true;
        SetTitleBar(AppTitleBar);

        // All four handlers write to the same UpdateBar, so whichever update is reported last
        // decides the version text and message shown.
        SalesHostService.UpdateReady += OnUpdateReady;
        InventoryHostService.UpdateReady += OnInventoryUpdateReady;
        CustomersHostService.UpdateReady += OnCustomersUpdateReady;
        StrikethroughHostService.UpdateReady += OnStrikethroughUpdateReady;

        // Only in debug access is NavSales switched to Selected mode.
        if (TerminalAccess.IsDebugActive)
            NavSales.SelectionMode = NavigationViewSelectionMode.Selected;

        // Physical keyboard shortcuts: F1–F4 (+ N new expense) navigate;
        // digits 0–5 on the Music page pick a playlist slot.
        this.Content.PreviewKeyDown += OnPageKeyDown;
    }

    /// <summary>
    /// F1 and F2 also ask the target page to start a new sale or expense after navigating, while F3
    /// and F4 only navigate. N and Space return early while a text input has focus, so the key
    /// still reaches the field. The F keys have no such check.
    /// </summary>
    private void OnPageKeyDown(object sender, Microsoft.UI.Xaml.Input.KeyRoutedEventArgs e)
    {
        switch (e.Key)
        {
            case global::Windows.System.VirtualKey.F1:
                ShellFrame.Navigate(typeof(SalesCenterPage));
                NavView.SelectedItem = NavSales;
                SalesCenterPage.RequestNewSale();
                break;
            case global::Windows.System.VirtualKey.F2:
                ShellFrame.Navigate(typeof(ExpensesCenterPage));
                NavView.SelectedItem = NavExpenses;
                ExpensesCenterPage.RequestNewExpense();
                break;
            case global::Windows.System.VirtualKey.F3:
                ShellFrame.Navigate(typeof(InventoryCenterPage));
                NavView.SelectedItem = NavInventory;
                break;
            case global::Windows.System.VirtualKey.F4:
                ShellFrame.Navigate(typeof(CustomersCenterPage));
                NavView.SelectedItem = NavCustomers;
                break;
            // N opens a new expense just like F2, but only when no text input has focus.
            case global::Windows.System.VirtualKey.N:
                if (IsTextInputFocused()) return;
                ShellFrame.Navigate(typeof(ExpensesCenterPage));
                NavView.SelectedItem = NavExpenses;
                ExpensesCenterPage.RequestNewExpense();
                break;
            case global::Windows.System.VirtualKey.Space:
                // Space pauses/resumes the music, anywhere — except while
                // typing (space belongs in the text field).
                if (IsTextInputFocused()) return;
                // When no music host has registered callbacks, the null-conditional call makes
                // Space do nothing.
                MusicHost.Callbacks?.TogglePlayPlaylist();
                break;
            case global::Windows.System.VirtualKey.Number0:
            case global::Windows.System.VirtualKey.Number1:
            case global::Windows.System.VirtualKey.Number2:
            case global::Windows.System.VirtualKey.Number3:
            case global::Windows.System.VirtualKey.Number4:
            case global::Windows.System.VirtualKey.Number5:
            case global::Windows.System.VirtualKey.NumberPad0:
            case global::Windows.System.VirtualKey.NumberPad1:
            case global::Windows.System.VirtualKey.NumberPad2:
            case global::Windows.System.VirtualKey.NumberPad3:
            case global::Windows.System.VirtualKey.NumberPad4:
            case global::Windows.System.VirtualKey.NumberPad5:
                // Digits jump to (and resume) a very used playlist — but
                // numbers belong to the sale panel, so only on the Music page
                // and not while typing.
                if (MusicHost.Callbacks == null || IsTextInputFocused()) return;
                // Digit keys act only when the Music page is the frame's current content; on any
                // other page they fall through untouched.
                if (ShellFrame.Content is not MusicCenterPage) return;
                // Subtracting two enum values gives an int offset from the first key of each row.
                // For example, NumberPad3 minus NumberPad0 gives slot 3, and Number5 minus Number0
                // gives slot 5.
                int slot = (e.Key is >= global::Windows.System.VirtualKey.NumberPad0 and
                                     <= global::Windows.System.VirtualKey.NumberPad5)
                    ? e.Key - global::Windows.System.VirtualKey.NumberPad0
                    : e.Key - global::Windows.System.VirtualKey.Number0;
                MusicHost.Callbacks.PlayShortcutSlot(slot);
                break;
        }
    }

    /// <summary>
    /// True when the focused element is a text input — where single keys must
    /// fall through instead of firing navigation/playback shortcuts.
    /// </summary>
    private static bool IsTextInputFocused()
    {
        // Focus is read from the app's main window XamlRoot, not necessarily from this instance.
        var focused = Microsoft.UI.Xaml.Input.FocusManager
            .GetFocusedElement(App.Current.MainWindow?.Content?.XamlRoot);
        // A ComboBox counts as text input only when it is editable; a plain drop-down still lets
        // single-key shortcuts through.
        return focused is TextBox or ComboBox { IsEditable: true } or PasswordBox or AutoSuggestBox;
    }

    /// <summary>
    /// TryEnqueue runs the UI changes on this window's dispatcher thread, whichever thread raised
    /// the event. For a tag such as "v1.2", the version text reads "Sales v1.2".
    /// </summary>
    private void OnUpdateReady(string latestTag)
    {
        DispatcherQueue.TryEnqueue(() =>
        {
            UpdateVersionText.Text = $"Sales {latestTag}";
            UpdateBar.Message = $"{CenterNames.DisplayName(CenterNames.Sales)} update {latestTag} is ready to install.";
            UpdateBar.Visibility = Visibility.Visible;
        });
    }

    private void OnInventoryUpdateReady(string latestTag)
    {
        DispatcherQueue.TryEnqueue(() =>
        {
            UpdateVersionText.Text = $"Inventory {latestTag}";
            UpdateBar.Message = $"{CenterNames.DisplayName(CenterNames.Inventory)} update {latestTag} is ready to install.";
            UpdateBar.Visibility = Visibility.Visible;
        });
    }

    private void OnCustomersUpdateReady(string latestTag)
    {
        DispatcherQueue.TryEnqueue(() =>
        {
            UpdateVersionText.Text = $"Customers {latestTag}";
            UpdateBar.Message = $"{CenterNames.DisplayName(CenterNames.Customers)} update {latestTag} is ready to install.";
            UpdateBar.Visibility = Visibility.Visible;
        });
    }

    private void OnStrikethroughUpdateReady(string latestTag)
    {
        DispatcherQueue.TryEnqueue(() =>
        {
            UpdateVersionText.Text = $"Strikethrough {latestTag}";
            UpdateBar.Message = $"{CenterNames.DisplayName(CenterNames.Strikethrough)} update {latestTag} is ready to install.";
            UpdateBar.Visibility = Visibility.Visible;
        });
    }

    private void OnNavSelectionChanged(NavigationView sender, NavigationViewSelectionChangedEventArgs args)
    {
        if (args.SelectedItem is not NavigationViewItem item) return;
        // Items without a non-blank string tag, such as headers, are ignored, so the frame keeps
        // its current page.
        if (item.Tag is not string tag || string.IsNullOrWhiteSpace(tag)) return; // header/disabled
        // Parent tags are left to ParentNavigator, which OnNavParentSelected drives through the
        // item's invoke event.
        if (ParentNavigator.IsParent(tag)) return;

        var page = _shell.ResolvePage(tag);
        ShellFrame.Navigate(page.Type);

        // Both refreshes use the resolved page type, so they must follow the navigation that sets
        // it.
        UpdateMediaNavVisibility(page.Type);
        ApplyPageSubtokensForPage(page.Type);
    }

    /// <summary>
    /// Reveals the Media section only on the Music page.
    /// </summary>
    private void UpdateMediaNavVisibility(Type pageType)
    {
        NavSectionMedia.Visibility = pageType == typeof(MusicCenterPage)
            ? Visibility.Visible
            : Visibility.Collapsed;
    }

    /// <summary>
    /// Any page type not listed, including one added later, falls to the None set. Under None the
    /// Accounts item is collapsed along with the dashboard and reports tiers.
    /// </summary>
    private void ApplyPageSubtokensForPage(Type pageType)
    {
        if (pageType == typeof(SalesCenterPage))
        {
            ApplyPageSubtokens(PageSubtokenSets.Sales);
        }
        else if (pageType == typeof(ExpensesCenterPage))
        {
            ApplyPageSubtokens(PageSubtokenSets.Expenses);
        }
        else if (pageType == typeof(InventoryCenterPage))
        {
            ApplyPageSubtokens(PageSubtokenSets.Inventory);
        }
        else if (pageType == typeof(CustomersCenterPage))
        {
            ApplyPageSubtokens(PageSubtokenSets.Customers);
        }
        else if (pageType == typeof(StrikethroughCenterPage))
        {
            ApplyPageSubtokens(PageSubtokenSets.Strikethrough);
        }
        else if (pageType == typeof(MusicCenterPage))
        {
            ApplyPageSubtokens(PageSubtokenSets.Music);
        }
        else if (pageType == typeof(ParkCenterPage))
        {
            ApplyPageSubtokens(PageSubtokenSets.Park);
        }
        else if (pageType == typeof(AccountHubPage))
        {
            ApplyPageSubtokens(PageSubtokenSets.Account);
        }
        else
        {
            ApplyPageSubtokens(PageSubtokenSets.None);
        }
    }

    /// <summary>
    /// Shows the Accounts tiers with the primary or secondary accent per the
    /// current page's sub-token set, respecting hide-from-view — a hidden tier
    /// stays hidden.
    /// </summary>
    private void ApplyPageSubtokens(PageSubtokenSets sets)
    {
        // Sets one tier item's visibility, foreground brush, icon and tooltip. Items whose tag
        // AdminNavHidden does not know are left exactly as they are.
        void SetTier(NavigationViewItem item, bool eligible)
        {
            if (!AdminNavHidden.TryGet(item.Tag as string, out var hidden))
                return; // not a tiered admin tag
            // A tier marked hidden stays collapsed even on a page where it would be eligible.
            if (!eligible || hidden)
            {
                item.Visibility = Visibility.Collapsed;
                return;
            }

            item.Visibility = Visibility.Visible;
            // The Caged set swaps in the secondary accent brush, a tag-specific icon and a
            // different tooltip. Every other set uses the primary accent and the ViewAll symbol.
            if (sets == PageSubtokenSets.Caged)
            {
                item.Foreground = (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources["Sub_Accent_2_Brush"];
                item.Icon = new SymbolIcon(AdminNavSections.IconFor(item.Tag as string));
                ToolTipService.SetToolTip(item, "Accounts — this control does not belong in this room. What is this room?");
            }
            else
            {
                item.Foreground = (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources["Sub_Accent_Brush"];
                item.Icon = new SymbolIcon(Symbol.ViewAll);
                ToolTipService.SetToolTip(item, "Accounts");
            }
        }

        // Accounts shows on every page except those mapped to None. Dashboard and Reports show
        // only when the set is Account, for example on AccountHubPage.
        bool hasParent = sets != PageSubtokenSets.None;
        SetTier(NavSubAccounts, hasParent || sets == PageSubtokenSets.Caged);
        SetTier(NavSubDashboard, sets == PageSubtokenSets.Account);
        SetTier(NavSubReports, sets == PageSubtokenSets.Account);
    }

    /// <summary>
    /// Async void, so an exception from TryNavigate is not returned to the NavigationView. Any
    /// guarding has to happen inside the navigator.
    /// </summary>
    private async void OnNavParentSelected(NavigationViewItem sender, NavigationViewItemInvokedEventArgs args)
    {
        await ParentNavigator.TryNavigate(this.XamlRoot);
    }

    private async void OnNavParkSelected(NavigationViewItem sender, NavigationViewItemInvokedEventArgs args)
    {
        await ParkNavigator.TryNavigate(this.XamlRoot);
    }

    /// <summary>
    /// Records whether a popout sale view is open. Window_Closed reads it to decide whether the
    /// large sale must be returned to standard first.
    /// </summary>
    private bool _popoutActive;

    public void SetPopoutActive(bool active)
    {
        _popoutActive = active;
    }

    private void Window_Closed(object sender, WindowEventArgs args)
    {
        // Runs only when this instance is still the app's main window and a popout is active.
        // Closing any other window leaves the sale view alone.
        if (ReferenceEquals(App.Current.MainWindow, this) && _popoutActive)
        {
            ReturnLargeSaleToNormal();
        }
    }


    /// <summary>
    /// Handler for the Return to Normal button.
    /// </summary>
    private void OnReturnToStandardClick(object sender, RoutedEventArgs e)
    {
        ReturnLargeSaleToNormal();
    }

    /// <summary>
    /// Checks if the Sales page is currently active on the Frame and delegates
    /// the action to the SaleOnWindow service.
    /// </summary>
    private void ReturnLargeSaleToNormal()
    {
        // If the Sales page is not the frame's current content, nothing happens. ShellFrame is
        // null-checked because this can run during close.
        if (ShellFrame?.Content is SalesCenterPage salesPage)
        {
            salesPage.AddSaleFlow.SaleOnWindowService.ReturnToStandard();
        }
    }
}
