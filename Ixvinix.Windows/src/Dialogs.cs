using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows;

/// <summary>The window's question dialogs that take a typed answer.</summary>
public static class Dialogs
{
    /// <summary>
    /// Asks a question with a line to type in. The answer is what was typed, trimmed, or null when
    /// the dialog was cancelled.
    /// </summary>
    public static async Task<string?> InputAsync(XamlRoot root, string title, string body, string hint)
    {
        var answer = new TextBox { Header = hint };
        var dialog = new ContentDialog
        {
            XamlRoot = root,
            Title = title,
            Content = new StackPanel
            {
                Spacing = 10,
                Children = { new TextBlock { Text = body, TextWrapping = TextWrapping.Wrap }, answer },
            },
            PrimaryButtonText = Strings.T("OK"),
            CloseButtonText = Strings.T("Cancel"),
            DefaultButton = ContentDialogButton.Primary,
        };
        return await dialog.ShowAsync() == ContentDialogResult.Primary ? answer.Text.Trim() : null;
    }

    /// <summary>
    /// Shows the dialog, or answers None when another dialog already holds the window: WinUI allows
    /// one open at a time and refuses a second with an exception.
    /// </summary>
    public static async Task<ContentDialogResult> ShowAsyncSafe(this ContentDialog dialog)
    {
        try
        {
            return await dialog.ShowAsync();
        }
        catch (System.Runtime.InteropServices.COMException)
        {
            return ContentDialogResult.None;
        }
    }
}
