using Microsoft.UI;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Returns;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

// Appearance and units, following the operating system by default. Only this
// device's own appearance changes; the shop's figures stay the shop's.
public sealed partial class MainWindow
{
    public SettingsViewModel Settings { get; private set; } = null!;

    private void AttachSettingsScreen(SettingsViewModel settings)
    {
        Settings = settings;
        Settings.ThemeChanged += (_, theme) => ApplyTheme(theme);
        // Number format changes reload the dashboard, whose figures are already formatted on
        // screen.
        Settings.NumbersChanged += async (_, _) => await Dashboard.LoadAsync(CancellationToken.None);

        // Tell the whole interface, which is already on screen: a choice here
        // that needed an app restart would not feel like a setting.
        Settings.LanguageChanged += (_, _) => TranslateNow();
    }

    private async Task ApplyDeviceSettingsAsync()
    {
        // The stored theme is applied before translating, so the first screens appear in the
        // chosen theme.
        ApplyTheme(await Settings.LoadStartupAsync(CancellationToken.None));

        // The screens already built use the old words; say them again in the
        // chosen language.
        TranslateNow();

        ((FrameworkElement)Content).LayoutUpdated += OnRootLayoutUpdated;
    }

    /// <summary>
    /// Synchronous; returns a completed task only to match the other loaders.
    /// </summary>
    private Task LoadSettingsAsync()
    {
        Settings.ShopName = Shell.ShopName;
        Settings.Load();
        return Task.CompletedTask;
    }

    // Follow chooses nothing, so the operating system's preference governs
    // every surface until a choice is made.
    private void ApplyTheme(ElementTheme theme)
    {
        // Before the content is a FrameworkElement no theme is set, though the caption buttons are
        // still recoloured.
        if (Content is FrameworkElement root)
        {
            root.RequestedTheme = theme;

        }

        // The caption buttons are recoloured after each theme change so they match the new theme.
        ColorCaptionButtons();
    }
}
