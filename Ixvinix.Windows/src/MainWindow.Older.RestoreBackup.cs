using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

using Ixvinix.Application.Notifications;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    }

    /// <summary>
    /// Put a backup back: one till's file over this copy. The picker is the
    /// only place a file comes from, and the confirmation names what gets replaced.
    /// </summary>
    private async void RestoreFromFile_Click(object sender, RoutedEventArgs e)
    {
        var picker = new global::Windows.Storage.Pickers.FileOpenPicker
        {
            SuggestedStartLocation = global::Windows.Storage.Pickers.PickerLocationId.DocumentsLibrary,
            ViewMode = global::Windows.Storage.Pickers.PickerViewMode.List,
        };
        picker.FileTypeFilter.Add(".db");
        WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(this));
        var file = await picker.PickSingleFileAsync();
        if (file is null)
        {
            return;
        }
        var confirm = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = Strings.T("Replace this till's data with {0}?", file.Name),
            Content = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                Text = "Everything on this till — products, sales, customers and changes not yet sent — becomes what the backup holds. A copy of the data as it is now is saved first, so this can be undone. This machine's printer settings and your sign-in are kept.",
            },
            PrimaryButtonText = "Restore",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Close,
        };
        var answer = await confirm.ShowAsync();
        // Only the Restore button goes on; Cancel is the default button, so Enter or Escape leaves
        // the data untouched.
        if (answer != ContentDialogResult.Primary)
        {
            return;
        }
        // A failed restore returns before the shell is reloaded, so the current session stays as
        // it was.
        if (!await Backup.RestoreAsync(file.Path))
        {
            return;
        }
        // The shell is entered again after the restore so every view reads the data that was put
        // back, then the backup list is reloaded.
        await EnterShellAsync(_session.Current);
        await Backup.LoadAsync(CancellationToken.None);
    }
}
