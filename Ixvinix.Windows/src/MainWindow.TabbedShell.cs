using System;
using System.Linq;
using System.ComponentModel;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Windows.UI;
using Ixvinix.Contracts.Sales;
using Ixvinix.Windows.ViewModels;
using NavigationViewBackRequestedEventArgs = Microsoft.UI.Xaml.Controls.NavigationViewBackRequestedEventArgs;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    private readonly WindowChromeManager _chrome;

    public MainWindow()
    {
        InitializeComponent();
        // The pane is closed every time the window is activated, not just the first time.
        Activated += (_, __) => Nav.IsPaneOpen = false;
        Spine.NavigationTarget = WorkZone;              // vertical Chrome-tab spine
        Closed += (_, __) =>
        {
            Spine.Detach();
            TerminalWatchdog.Instance.Stop();
        };
        _chrome = new WindowChromeManager(this);

        if (App.Services.GetService(typeof(ShellViewModel)) is ShellViewModel vm)
        {
            WorkZone.DataContext = vm;
            vm.PropertyChanged += OnShellPropertyChanged;
            OptionsMenu.DataContext = vm;
            LockButton.DataContext = vm.Session;
            // Align the window's title bar / caption buttons with the new theme
            // whenever the shell theme changes, so the whole window stays consistent.
            vm.ShellThemes.PropertyChanged += (_, e) =>
            {
                if (string.Equals(e.PropertyName, nameof(vm.ShellThemes.AppliedVersion), StringComparison.Ordinal))
                {
                    _chrome.ApplyTo(this);
                    Spine.RefreshPalette(); // Chrome-tab spine tracks the theme too
                }
            };
            // Not awaited. The constructor carries on while the shell loads.
            _ = vm.EnsureLoadedAsync();
        }
        // Applies the theme once at startup. The handler above only runs on later AppliedVersion
        // changes, and this call also runs when no ShellViewModel is registered.
        _chrome.ApplyTo(this);
        Spine.RefreshPalette();
        ApplyMaximizedFit();
    }

    // Fit-to-screen when maximized: the fixed-size auth/lock stack can be taller
    // than the work area, so it scrolls only while maximized.
    private void OnGateViewChanged(object? sender, SelectionChangedEventArgs e) => ApplyMaximizedFit();

    private void ApplyMaximizedFit()
    {
        // If there is no ScrollViewer, the comparison is false, so scrolling stays off.
        GateScroll.IsScrollingEnabled = GateScroll.ScrollViewer?.IsMaximized == true;
    }

    // Gated pages call this as their first touch so keyboard capture is live for
    // the barcode scanner; if activation fails, keyboard input is reinvalidated instead.
    private void OnMagicTabSelected(object? sender, RoutedEventArgs e)
    {
        try
        {
            this.Activate();
        }
        catch
        {
            ModalKeyboardInput.Reinvalidate();
        }
    }

    private void OnPaneToggle(object? sender, RoutedEventArgs e)
        => Nav.IsPaneOpen = !Nav.IsPaneOpen;

    // Back shortcut / System.Back. Walk the tab spine backward, or fall back to
    // the first unlocked tab, so Alt+Left / mouse-Back always has an in-window home.
    private void OnBackRequested(NavigationView sender, NavigationViewBackRequestedEventArgs args)
    {
        var vm = WorkZone?.DataContext as ShellViewModel;
        // When work is accessible, step back from the current tab. Otherwise go to the first
        // unlocked tab.
        var target = vm?.Session.CanAccessWork() == true
            ? vm.PreviousUnlockedTabFrom(vm.SelectedTab)
            : vm?.FirstUnlockedTab();
        // If target is non-null, vm is also non-null, because target can only come from vm.
        if (target is not null) vm!.SelectedTab = target.Tab;
        else if (vm?.Session.CanAccessWork() != true && Gate is not null)
            Gate.SelectedItem = Gate.SelectionFollowsFocus
                ? (Gate.MenuItems.OfType<NavigationViewItem>().FirstOrDefault()
                    ?? Gate.FooterMenuItems.OfType<NavigationViewItem>().FirstOrDefault())
                : null;
    }

    private void OnShellPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(ShellViewModel.CurrentSaleLines))
        {
            // The spine keeps one Sale tab per label: when a new cart appears, any
            // other empty in-flight sale with the same label is put on hold so
            // in-flight sales don't stack POS tabs down the spine.
            if (sender is ShellViewModel sm && sm.CurrentSaleLines is { Count: > 0 })
            {
                // Only the first entry of CurrentSaleLines counts as the newest cart. Every other
                // sale is judged against its label.
                var newest = sm.CurrentSaleLines[0];
                // Iterate over a copy, because PutSaleOnHold can change InFlightSales while the
                // loop is still running.
                foreach (var p in sm.InFlightSales.ToList())
                {
                    // A sale is held only if it is not the newest one, has the same TabLabel and
                    // has no lines. Sales that have lines are never touched.
                    if (!ReferenceEquals(p, newest)
                        && p.TabLabel == newest.TabLabel
                        && p.Lines.Count == 0)
                    {
                        sm.PutSaleOnHold(p);
                    }
                }
            }
            // Runs on every CurrentSaleLines change, including when the list is empty, so the
            // spine's reserved slots always match the current sales.
            Spine.Selection.RefreshReserved();
            return;
        }

        // The in-window workspace pivot is driven solely by the selected shell tab.
        if (e.PropertyName != nameof(ShellViewModel.SelectedTab))
        {
            return;
        }

        if (sender is ShellViewModel vm && vm.SelectedTab == ShellViewModel.ShellTab.Barcodes)
        {
            // Runs every time Barcodes becomes the selected tab. EnsureBarcodesLoadedAsync decides
            // whether any work is needed.
            _ = vm.EnsureBarcodesLoadedAsync();
        }

        UpdateContentScrollDefer();
    }

    // The Debts products list needs the outer tab ScrollViewer for wheel input;
    // every other tab keeps the default wheel handling.
    private void UpdateContentScrollDefer()
    {
        if (WorkZone is null) return;

        var debtsTab = WorkZone.Debts is { } debts
            && debts.DebtsHubPage?.IsProductsListActive == true;

        WorkZone.ContentScroll.ShiftWheel = debtsTab
            ? Microsoft.UI.Input.PointerUpdateKind.Other
            : Microsoft.UI.Input.PointerUpdateKind.LeftButtonPressed;
    }

    // Diagnostics-only: describes a control + its ancestry (no text/PII, just the
    // control type and its x:Name). Used by the touch probes below.
    private static string TouchDescribe(DependencyObject? d)
    {
        var parts = new System.Collections.Generic.List<string>();
        var cur = d;
        // Walks at most 8 levels up the tree and stops early at the root. A deep element therefore
        // shows only its nearest 8 ancestors.
        for (int i = 0; i < 8 && cur is not null; i++)
        {
            var n = (cur as FrameworkElement)?.Name;
            parts.Add(cur.GetType().Name + (string.IsNullOrEmpty(n) ? "" : "#" + n));
            cur = VisualTreeHelper.GetParent(cur);
        }
        return string.Join(" < ", parts);
    }

    // Touch diagnostics: log taps and sampled pointer moves together with the
    // list's mouse-filter state; they carry no text/PII.
    private void OnTouchProbeTapped(object? sender, TappedRoutedEventArgs e)
    {
        var p = e.GetPosition(WorkZone) is var pt ? $"({pt.X:F0},{pt.Y:F0})" : "";
        App.Log?.LogInformation("TouchProbe TAP TouchDeferred={TouchDeferred} ListView=[{LvState}] src=[{Src}] at {P}",
            ListViewFocusHotfix.HasMouseFilter(WorkZone.BlePairedList) ? "MouseFILTER-ON(TouchDEFERRED)" : "FILTER-OFF(TouchDIRECT)",
            TouchDescribe(WorkZone), TouchDescribe(e.OriginalSource as DependencyObject), p);
    }

    private long _touchProbeMoveCount;
    private void OnTouchProbeMove(object? sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
    {
        // pointermoves fire at hundreds/sec during a drag - sample 1/30 to bound the log
        if ((++_touchProbeMoveCount % 30) != 0) return;
        var pt = e.GetCurrentPoint(WorkZone).Position;
        App.Log?.LogInformation("TouchProbe MOVE DeviceType={Dev} ListView=[{LvState}] src=[{Src}] at ({X:F0},{Y:F0})",
            e.Pointer.PointerDeviceType,
            ListViewFocusHotfix.HasMouseFilter(WorkZone.BlePairedList) ? "MouseFILTER-ON(TouchDEFERRED)" : "FILTER-OFF(TouchDIRECT)",
            TouchDescribe(e.OriginalSource as DependencyObject), pt.X, pt.Y);
    }
}
