/*
 * Three button handlers on the till's window, each of which waits for a confirmation dialog or a
 * save picker before touching data. Fetching everything asks first, forgets the pull position,
 * syncs, reloads the backup view and shows the shell's sync message. Saving a backup and saving
 * the product template both show a save picker tied to this window's handle and do nothing if it
 * is cancelled. Backup.IsBusy is set only around the fetch steps.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows;

/// <summary>The till's window.</summary>
public sealed partial class MainWindow : Window
{
    /// <summary>Re-pulls everything the server has for this shop into this
    /// till, as on a new till. It forgets this till's position on the feed and
    /// then syncs, so the server hands the whole feed over again.</summary>
    private async void OnFetchEverything(object sender, RoutedEventArgs e)
    {
        var confirmation = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = "Fetch everything from the server again?",
            Content = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                Text = "This till downloads all of this shop's records again, as on a new till. Changes " +
                       "waiting to be sent are sent first and are never written over. It needs the " +
                       "internet and can take a few minutes."
            },
            PrimaryButtonText = "Fetch everything",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Close
        };

        // Any result other than Primary, including Cancel or Escape, ends the handler here. Close
        // is the default button, so pressing Enter does not start a fetch.
        if (await confirmation.ShowAsync() != ContentDialogResult.Primary)
            return;

        // The finally block clears the busy flag even when a step throws, so the flag never stays
        // set after a failed fetch.
        Backup.IsBusy = true;
        try
        {
            // The order matters. The position is cleared before the sync so that the sync pulls
            // the feed from its start, and LoadAsync runs only after the sync has finished.
            await Backup.ForgetPullPositionAsync();
            await Shell.SyncCommand.ExecuteAsync(null);
            await Backup.LoadAsync();
            Backup.StatusMessage = Shell.LastSyncMessage;
        }
        finally { Backup.IsBusy = false; }
    }

    private async void OnSaveBackup(object sender, RoutedEventArgs e)
    {
        var picker = new global::Windows.Storage.Pickers.FileSavePicker
        {
            // The invariant culture keeps the stamp in digits whatever the till's locale, giving
            // names like ixvinix-backup-yyyy-MM-dd-HHmm.
            SuggestedStartLocation = global::Windows.Storage.Pickers.PickerLocationId.DocumentsLibrary,
            SuggestedFileName = "ixvinix-backup-" + System.DateTime.Now.ToString(
                "yyyy-MM-dd-HHmm", System.Globalization.CultureInfo.InvariantCulture)
        };
        picker.FileTypeChoices.Add("Ixvinix backup", [".db"]);
        // A desktop WinUI picker needs its owner window's handle before it is shown, and
        // PickSaveFileAsync fails without it.
        WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(this));

        var file = await picker.PickSaveFileAsync();
        // A null file means the picker was cancelled, so no backup is written.
        if (file is not null)
            await Backup.BackupAsync(file.Path);
    }

    private async void OnDownloadTemplate(object sender, RoutedEventArgs e)
    {
        var picker = new global::Windows.Storage.Pickers.FileSavePicker
        {
            SuggestedStartLocation = global::Windows.Storage.Pickers.PickerLocationId.DocumentsLibrary,
            SuggestedFileName = "ixvinix-products-template"
        };
        picker.FileTypeChoices.Add("CSV — opens in Excel", [".csv"]);
        WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(this));

        var file = await picker.PickSaveFileAsync();
        if (file is null) return;

        try
        {
            // Only I/O and access errors are caught here, and they become a message on
            // ProductImport.
            await global::Windows.Storage.FileIO.WriteTextAsync(file, Ixvinix.Application.Catalog.ProductImportFormat.TemplateCsv);
            ProductImport.TemplateSaved(file.Path);
        }
        catch (System.Exception ex) when (ex is System.IO.IOException or System.UnauthorizedAccessException)
        {
            ProductImport.Error = "The template could not be saved there. If a file of that name is open in Excel, close it and try again.";
        }
    }

}
