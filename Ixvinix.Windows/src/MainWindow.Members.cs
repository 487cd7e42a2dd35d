using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

// The window's timings, the sync-failure toast, the banner action and the receipt page.
public sealed partial class MainWindow
{
    /// <summary>How often the status ping goes out after the first one, sent at start.</summary>
    private static readonly TimeSpan TelemetryInterval = TimeSpan.FromHours(1);

    /// <summary>The width of the window's own small dialogs, the portion dialog among them.</summary>
    private const double DialogWidth = 420;

    /// <summary>Looks for a new version once an hour while the window is open.</summary>
    private DispatcherQueueTimer? _updatePollTimer;

    /// <summary>A run that ended failed is said in a toast, with what went wrong; the sync button
    /// is the retry.</summary>
    private void OnSyncFailed(object? sender, EventArgs e) =>
        Toasts.Show(Shell.LastSyncMessage ?? Localization.Strings.T("The sync did not finish."), InfoBarSeverity.Error);

    /// <summary>
    /// Reloads a screen after a change, brings the screen's status line (the element of that name)
    /// into view and says what was done in a toast.
    /// </summary>
    private async Task RunBannerActionAsync(Func<Task> action, string elementName, string message)
    {
        await action();
        ((Content as FrameworkElement)?.FindName(elementName) as UIElement)?.StartBringIntoView();
        Toasts.Show(message);
    }

    /// <summary>Opens the shown sale's receipt page in the browser, where its print dialog also
    /// saves it as a PDF.</summary>
    private async Task OpenSaleReceiptPageAsync()
    {
        if (await History.ReceiptHtmlAsync() is { } page) await BrowserPage.OpenAsync(page, "receipt");
    }
}
