/*
 * Sets up the main window: picks the light or dark theme for the root grid and title bar, sizes
 * the window, starts the hardware reader timer and sets initial UI toggles, then defers product
 * loading to a low-priority dispatcher callback. Theme changes are subscribed in the constructor
 * and re-applied through the window's dispatcher queue. _productsInitializing stays true until
 * that deferred load ends, whether it succeeds or throws.
 */
using System.Diagnostics;
using global::Windows.Graphics;
using Microsoft.UI;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;
using Ixvinix.Domain.Catalog;
using Ixvinix.Infrastructure.Modules;
using Ixvinix.Windows.Services;
using WinRT.Interop;
using Color = global::Windows.UI.Color;

namespace Ixvinix.Windows;

public sealed partial class MainWindow
{
    private string? _preferredJsonTag;

    private bool _suppressLangUi;

    /// <summary>
    /// Cleared only in the deferred load's finally block, so it becomes false after LoadProducts
    /// completes or throws.
    /// </summary>
    private bool _productsInitializing = true;

    public MainWindow()
    {
        InitializeComponent();
        RootGrid.RequestedTheme = Theme.CurrentThemeName == Theme.AppThemeName.Light
            ? ElementTheme.Light
            : ElementTheme.Dark;
        Theme.ThemeChanged += OnThemeChanged;
        ApplyWindowAppearance();
        // The 1400 by 950 base size goes through ScaleWindowPixels before the resize.
        AppWindow.Resize(new SizeInt32(Services.Ui.ScaleWindowPixels(1400), Services.Ui.ScaleWindowPixels(950)));
        Title = string.Empty;
        HydrateStockFromInventory();
        Services.Hardware.StartReaderTimer();
        BarcodeBuffer = string.Empty;
        SoundOnSwitch.IsOn = BulkFlags.BeepOn;
        TillInitWrap.Visibility = BulkFlags.TillInit
            ? Visibility.Visible
            : Visibility.Collapsed;

        // A search box setup failure is only logged, so the rest of the constructor still runs.
        try
        {
            Services.Modules.InitSearchBox();
        }
        catch (Exception ex)
        {
            Debug.WriteLine($"Search init: {ex}");
        }

        Microsoft.UI.Dispatching.DispatcherQueueHandler? onLoaded = null;
        onLoaded = async () =>
        {
            try
            {
                await Services.Modules.LoadProducts();
                Debug.WriteLine(
                    $"[Startup] LoadProducts finished; DisplayProducts count={DisplayProducts.Count}");
                // These helpers run only after LoadProducts completes; their own catch logs their
                // errors apart from load errors.
                try
                {
                    Services.Modules.UpdateInvUnitsAppearance();
                    Services.Modules.ToggleTillInit();
                    Services.Modules.ToggleClear();
                }
                catch (Exception ex)
                {
                    Debug.WriteLine($"Startup UI helpers: {ex}");
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine($"Startup LoadProducts: {ex}");
            }
            finally
            {
                _productsInitializing = false;
            }
        };

        // Low priority lets the constructor return before loading starts; the bool returned by
        // TryEnqueue is ignored.
        DispatcherQueue.TryEnqueue(Microsoft.UI.Dispatching.DispatcherQueuePriority.Low, onLoaded);
    }

    private void OnThemeChanged(object? sender, Theme.AppThemeName theme)
    {
        // The update is queued onto the window's dispatcher so RootGrid and the units appearance
        // are changed from its thread.
        DispatcherQueue.TryEnqueue(() =>
        {
            RootGrid.RequestedTheme = theme == Theme.AppThemeName.Light
                ? ElementTheme.Light
                : ElementTheme.Dark;
            Services.Modules.UpdateInvUnitsAppearance();
        });
    }

    private void ApplyWindowAppearance()
    {
        try
        {
            var hwnd = WindowNative.GetWindowHandle(this);
            // A zero handle means no native window yet, so every Win32 and title bar step is
            // skipped.
            if (hwnd == 0)
            {
                return;
            }

            var dark = Theme.CurrentThemeName == Theme.AppThemeName.Dark;
            Win32WindowClassic.TrySetTitleBarTextColor(hwnd, 0xFFFFFF);
            _ = Win32WindowClassic.TrySetImmersiveDarkMode(hwnd, dark);
            Win32WindowClassic.TrySetSystemBackdrop(hwnd, 0);
            AppWindow.TitleBar.PreferredHeightOption = TitleBarHeightOption.Standard;
            var titleButtonBg = dark ? Color.FromArgb(255, 51, 51, 51) : Color.FromArgb(255, 222, 222, 222);
            AppWindow.TitleBar.ButtonBackgroundColor = titleButtonBg;
            AppWindow.TitleBar.ButtonForegroundColor = dark ? Colors.White : Colors.Black;
        }
        catch (Exception ex)
        {
            // Only the message is logged, and any steps after the failing call are left undone.
            Debug.WriteLine($"Window appearance: {ex.Message}");
        }
    }
}
