using System.Globalization;
using System.IO;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// A self-contained HTML page shown in the browser, where "print" is a real button with a preview
/// and the printer dialog, and where it can be saved as a PDF.
/// </summary>
public static class BrowserPage
{
    /// <summary>
    /// Writes the page to its own file under the temp folder and opens it. A timestamp to the
    /// second gives each page its own name, so a later one does not overwrite an earlier one.
    /// </summary>
    public static async Task<string> OpenAsync(string html, string kind)
    {
        var folder = Path.Combine(Path.GetTempPath(), "Ixvinix", kind);
        Directory.CreateDirectory(folder);
        var path = Path.Combine(folder, $"{kind}-{DateTime.Now.ToString("yyyyMMdd-HHmmss", CultureInfo.InvariantCulture)}.html");
        await File.WriteAllTextAsync(path, html).ConfigureAwait(true);
        // The launcher is WinRT's, which only Windows has; elsewhere the page stays written.
        if (!OperatingSystem.IsWindows()) throw new PlatformNotSupportedException("The browser is opened through Windows.");
        await global::Windows.System.Launcher.LaunchUriAsync(new Uri(path));
        return path;
    }
}
