/*
 * Runs the register station's side panels and shortcuts: a log feed, customer display diagnostics,
 * drawer pay-in and pay-out, invoice OCR capture, the shift report, and menu and key routing to
 * pages and dialogs. Log lines reach `_logFeed` in two ways: `AppendLog` adds single local
 * messages, and `RefreshLogFeed` rebuilds the feed from the sink's recent events. Either way the
 * feed is joined into one text box and cut to `MaxTextBoxChars`. `BindShiftReportState` subscribes
 * to view-model and cart changes so that `RefreshShiftReport` rebuilds the report rows through
 * `AddShiftReportAccountingLine`. `Window_KeyDown` reuses the click handlers by passing null event
 * arguments.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Windows.System;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Ixvinix.Application.Artifacts;
using Ixvinix.Application.Hardware;
using Ixvinix.Application.Platform;
using Ixvinix.Application.Receipts;
using Ixvinix.Application.Runtime;
using Ixvinix.Application.Storage;
using Ixvinix.Application.Sync;
using Ixvinix.Application.Telemetry;
using Ixvinix.Application.Updates;
using Ixvinix.Domain.Categories;
using Ixvinix.Domain.CustomerDisplay;
using Ixvinix.Domain.Customers;
using Ixvinix.Domain.Employees;
using Ixvinix.Domain.Features;
using Ixvinix.Domain.Fiscal;
using Ixvinix.Domain.Jobs;
using Ixvinix.Domain.Integrations;
using Ixvinix.Domain.Inventory;
using Ixvinix.Domain.InventoryLedger;
using Ixvinix.Domain.Payments;
using Ixvinix.Domain.PersonParties;
using Ixvinix.Domain.Platform;
using Ixvinix.Domain.PriceBooks;
using Ixvinix.Domain.Printing;
using Ixvinix.Domain.Locations;
using Ixvinix.Domain.Sales;
using Ixvinix.Domain.Shifts;
using Ixvinix.Domain.Vendors;
using Ixvinix.Windows.ViewModels;
using Serilog;
using Serilog.Events;
using Windows.ApplicationModel.DataTransfer;
using Windows.Media.Ocr;
using Windows.Graphics.Imaging;
using Windows.Storage.Streams;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    /// <summary>
    /// View model for the transaction and workday operations; its closing text, banner and cart
    /// changes feed the shift report.
    /// </summary>
    public MainViewModel ViewModel { get; }

    /// <summary>
    /// Customer display state; after each request, handlers read back `LastStatusDiagnostic` and
    /// the raw capture properties.
    /// </summary>
    private readonly CustomerDisplayState _customerDisplay;
    /// <summary>
    /// Receives light, dark and auto requests scoped to the profile's location id, which is null
    /// when no profile is loaded.
    /// </summary>
    private readonly CustomerDisplayThemePreference _displayThemePreference;
    /// <summary>
    /// Source of recent events for `RefreshLogFeed`, also handed to the global log search dialog.
    /// </summary>
    private readonly IPosLogSink _logSink;
    /// <summary>
    /// Lines currently shown in the feed, oldest first. `AppendLog` caps it at 400 lines, and
    /// `RefreshLogFeed` refills it with at most 255 lines.
    /// </summary>
    private readonly ObservableCollection<string> _logFeed = [];
    private readonly IOrganizationRuntimeContext _runtimeContext;
    /// <summary>
    /// Read by `DrawerForceOpenCount_Click`, keyed by organization and location id.
    /// </summary>
    private readonly DrawerForceOpenCountStore _forceOpenStore;
    private readonly ILoggerFactory _loggerFactory;
    private readonly ILogger<MainWindow> _logger;

    /// <summary>
    /// Rejoins the whole collection on every call, so each update rewrites the full text box rather
    /// than adding only the new line.
    /// </summary>
    private void UpdateLogFeed(bool scrollToEnd)
    {
        SetLogFeed(string.Join(Environment.NewLine, _logFeed));
        if (scrollToEnd)
        {
            // Putting the caret at the text length with an empty selection moves the box to its
            // last line without highlighting anything.
            LogFeedPre.SelectionStart = LogFeedPre.Text.Length;
            LogFeedPre.SelectionLength = 0;
        }
    }

    /// <summary>
    /// Blank or whitespace entries are dropped. When the feed is full, the oldest line is removed
    /// first: at 400 lines, one append removes index 0 and the count stays at 400.
    /// </summary>
    private void AppendLog(string entry)
    {
        if (string.IsNullOrWhiteSpace(entry)) return;
        _logFeed.Add(entry);
        while (_logFeed.Count > 400) _logFeed.RemoveAt(0);
        UpdateLogFeed(scrollToEnd: true);
    }

    /// <summary>
    /// Maps the combo label to a Serilog level. No selection, a null label or any label other than
    /// the three matched ones gives Information.
    /// </summary>
    private LogEventLevel GetMinLogLevel()
    {
        if (LogLevelCombo.SelectedItem is not ComboBoxItem item) return LogEventLevel.Information;
        // The item content is expected to be a string, because the explicit cast throws for any
        // other content type.
        return ((string?)item.Content) switch
        {
            "Debug" => LogEventLevel.Debug,
            "Warn" => LogEventLevel.Warning,
            "Error" => LogEventLevel.Error,
            _ => LogEventLevel.Information
        };
    }

    /// <summary>
    /// Clears the feed before rebuilding it, so lines that were added only through `AppendLog`
    /// disappear on every refresh or level change.
    /// </summary>
    private void RefreshLogFeed()
    {
        _logFeed.Clear();
        // The 255 most recent events are taken first and then filtered by level, so fewer lines
        // can show. For example, with Error selected and only 3 errors among those 255 events, the
        // feed shows 3 lines.
        foreach (var event_ in _logSink.GetRecentEvents(255).Where(e => e.Level >= GetMinLogLevel()))
        {
            // Produces lines such as "14:03:07: message". When there is an exception, only its
            // message is appended after " | ", not its stack trace.
            var line = $"{event_.Timestamp:HH:mm:ss}: {event_.RenderMessage()}";
            if (event_.Exception is not null) line += $" | {event_.Exception.Message}";
            _logFeed.Add(line);
        }
        UpdateLogFeed(scrollToEnd: true);
    }

    /// <summary>
    /// A new dialog is built on each click. `XamlRoot` must be set for a WinUI `ContentDialog` to
    /// show. Because this is an async void handler, failures are caught here and reported in the
    /// feed instead of escaping to the dispatcher.
    /// </summary>
    private async void LogFeedSearch_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            var dialog = new GlobalLogSearchDialog(
                _loggerFactory.CreateLogger<GlobalLogSearchDialog>(),
                _logSink,
                AppLogService.GetLogDirectory())
            {
                XamlRoot = RootGrid.XamlRoot
            };

            await dialog.ShowAsync();
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to open global log search.");
            AppendLog($"Global log search failed: {ex.Message}");
        }
    }

    /// <summary>
    /// Any change of level rebuilds the whole feed from the sink.
    /// </summary>
    private void LogLevelCombo_SelectionChanged(object sender, SelectionChangedEventArgs e) => RefreshLogFeed();

    /// <summary>
    /// Toggles the panel. When the panel becomes visible, the feed is reloaded and layout is forced
    /// first, so that `ChangeView` scrolls the measured content to a vertical offset of 0 with
    /// animation disabled.
    /// </summary>
    private void ToggleLogFeed_Click(object sender, RoutedEventArgs e)
    {
        var visible = LogFeedPanel.Visibility == Visibility.Visible;
        LogFeedPanel.Visibility = visible ? Visibility.Collapsed : Visibility.Visible;
        if (!visible)
        {
            RefreshLogFeed();
            LogFeedPanel.UpdateLayout();
            LogFeedScroll.ChangeView(null, 0, null, true);
        }
    }

    /// <summary>
    /// Keeps only the last `MaxTextBoxChars` characters, then drops everything up to and including
    /// the first '\n', so the text starts on a whole line. If there is no newline, or the newline
    /// is the final character, the cut text is kept as it is, so the box is never emptied.
    /// </summary>
    private void SetLogFeed(string text)
    {
        if (text.Length > MaxTextBoxChars)
        {
            text = text[^MaxTextBoxChars..];
            var lineBreak = text.IndexOf('\n');
            if (lineBreak >= 0 && lineBreak < text.Length - 1)
                text = text[(lineBreak + 1)..];
        }

        LogFeedPre.Text = text;
    }

    /// <summary>
    /// Reads whatever diagnostic is present right after the status request; when none is set yet,
    /// it shows a "requested" placeholder instead.
    /// </summary>
    private void CheckDisplay_Click(object sender, RoutedEventArgs e)
    {
        _customerDisplay.RequestStatus();
        var diagnostic = _customerDisplay.LastStatusDiagnostic;
        DisplayDiagnostics.Text = string.IsNullOrWhiteSpace(diagnostic)
            ? "Customer display diagnostics: requested"
            : diagnostic;
        AppendLog(DisplayDiagnostics.Text);
    }

    private void TestDisplay_Click(object sender, RoutedEventArgs e)
    {
        // Sends a fixed two-part test message, then reports it as sent without waiting for any
        // confirmation.
        _customerDisplay.ShowMessage("THANK YOU!", "IXVINIX POS");
        DisplayDiagnostics.Text = "Customer display test: sent";
        AppendLog(DisplayDiagnostics.Text);
    }

    /// <summary>
    /// The three theme handlers differ only in the mode they pass.
    /// </summary>
    private void LightDisplay_Click(object sender, RoutedEventArgs e) =>
        _displayThemePreference.SetRequested(CustomerDisplayThemeMode.Light, _runtimeContext.Profile?.LocationId);

    private void DarkDisplay_Click(object sender, RoutedEventArgs e) =>
        _displayThemePreference.SetRequested(CustomerDisplayThemeMode.Dark, _runtimeContext.Profile?.LocationId);

    private void AutoDisplay_Click(object sender, RoutedEventArgs e) =>
        _displayThemePreference.SetRequested(CustomerDisplayThemeMode.Auto, _runtimeContext.Profile?.LocationId);

    /// <summary>
    /// Flips the capture state. The label follows the state returned by `SetRawPayloadCapture`. The
    /// analyze button depends only on whether a capture path exists, so it can stay enabled after
    /// capture stops.
    /// </summary>
    private void CaptureRawDisplayPayloads_Click(object sender, RoutedEventArgs e)
    {
        var enabled = _customerDisplay.SetRawPayloadCapture(!_customerDisplay.CaptureRawPayloads);
        CaptureRawDisplayPayloadsButton.Content = enabled ? "Stop Raw Capture" : "Capture Raw Payloads";
        AnalyzeRawCaptureButton.IsEnabled = _customerDisplay.RawPayloadCapturePath is not null;
        DisplayDiagnostics.Text = $"Customer display raw payload capture: {(enabled ? "armed" : "stopped")}";
        AppendLog(DisplayDiagnostics.Text);
    }

    /// <summary>
    /// Resets the observed timeline and the button-facing flag before analysing, so results from an
    /// earlier capture do not carry over. A null path means no report was written; the display's
    /// own diagnostic then explains why. Otherwise the report text is shown, and the same file is
    /// used to fill the timeline.
    /// </summary>
    private async void AnalyzeRawCapture_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            observedRawDisplayTimeline.Clear();
            observedButtonFacing = false;
            var path = _customerDisplay.AnalyzeRawCapture();
            if (path is null)
            {
                DisplayDiagnostics.Text = _customerDisplay.LastStatusDiagnostic;
                AppendLog(DisplayDiagnostics.Text);
                return;
            }

            var report = await File.ReadAllTextAsync(path);
            ObserveRawDisplayTimeline(path);
            RawDisplayAnalysisPre.Text = report;
            RawDisplayAnalysisExpander.IsExpanded = true;
            DisplayDiagnostics.Text = $"Raw payload analysis written and loaded: {path}";
            AppendLog($"Raw payload analysis: {path}");
        }
        catch (Exception ex)
        {
            DisplayDiagnostics.Text = $"Raw payload analysis failed: {ex.Message}";
            AppendLog(DisplayDiagnostics.Text);
        }
    }

    /// <summary>
    /// The actor is passed as the navigation parameter and may be null when no one is signed in.
    /// </summary>
    private void StartWorkday_Click(object sender, RoutedEventArgs e) =>
        Frame.Navigate(typeof(StartWorkdayPage), _runtimeContext.Actor);

    private async void WorkdayStatus_Click(object sender, RoutedEventArgs e) =>
        await Frame.ShowTaskDialogAsync(_runtimeContext.Actor);

    /// <summary>
    /// Thin static wrapper that defers the shortcut decision to `OperatorKeyboardWizardPolicy`.
    /// </summary>
    private static bool KeyboardWizardShouldTypeShortcut(string? shortcut) =>
        OperatorKeyboardWizardPolicy.ShouldTypeShortcut(shortcut);

    private void KeyboardWizard_Click(object sender, RoutedEventArgs e) =>
        Frame.Navigate(typeof(KeyboardWizardPage));

    private async void SupplyCheck_Click(object sender, RoutedEventArgs e) =>
        await Frame.ShowSupplyCheckAsync();

    /// <summary>
    /// Does nothing without a profile or when `MachineOrderId` is 0; zero is treated as "no machine
    /// to show".
    /// </summary>
    private async void ShowSystem_Click(object sender, RoutedEventArgs e)
    {
        if (_runtimeContext.Profile is null || _runtimeContext.Profile.MachineOrderId == 0)
            return;
        await Frame.ShowSystemDetailAsync(
            _runtimeContext.Profile.MachineOrderId,
            $"Live status for {_runtimeContext.Profile.MachineComputerName}");
    }

    private async void ShowClosedOrders_Click(object sender, RoutedEventArgs e) =>
        await Frame.ShowClosedSalesAsync();

    private async void ShowReporting_Click(object sender, RoutedEventArgs e) =>
        await Frame.ShowReportsAsync(_runtimeContext.Actor);

    /// <summary>
    /// The log line is written after the await finishes, and it reads "requested" whatever the
    /// outcome was.
    /// </summary>
    private async void SuspendCurrentSale_Click(object sender, RoutedEventArgs e)
    {
        await ViewModel.SuspendTransactionAsync();
        AppendLog("Current sale suspend requested");
    }

    private void ClearCurrentSale_Click(object sender, RoutedEventArgs e)
    {
        ViewModel.ClearTransaction();
        AppendLog("Current sale cleared");
    }

    /// <summary>
    /// The starting-float rule is checked only when a workday session exists. If the float is
    /// missing, a dialog explains this and the close is abandoned. Without a session, the close
    /// goes straight to `CloseWorkdayAsync`.
    /// </summary>
    private async void CloseSale_Click(object sender, RoutedEventArgs e)
    {
        if (WorkdaySessionContext.Current is { } session)
        {
            var allowed = await Ixvinix.Windows.Ui.StartingFloatEnforcement.IsCloseAllowedAsync(
                session.FloatProvider, session.WorkdayId, session.SignInAt);
            if (!allowed)
            {
                var dlg = new Microsoft.UI.Xaml.Controls.ContentDialog
                {
                    Title = "Starting float required",
                    Content = "Record the starting float (Open Drawer / No Sale) before closing a sale.",
                    PrimaryButtonText = "OK",
                    XamlRoot = Content.XamlRoot
                };
                await dlg.ShowAsync();
                return;
            }
        }

        await ViewModel.CloseWorkdayAsync();
        AppendLog($"Sale close status: {ViewModel.WorkdayStatus}");
    }

    /// <summary>
    /// Events already handled elsewhere are skipped. F2, F7 and F8 call the click handlers directly
    /// with null arguments, which those handlers never read. The async void handlers are not
    /// awaited, so `Handled` is set as soon as the action starts.
    /// </summary>
    private void Window_KeyDown(object sender, Microsoft.UI.Xaml.Input.KeyRoutedEventArgs e)
    {
        if (e.Handled) return;
        switch (e.Key)
        {
            case global::Windows.System.VirtualKey.F2:
                StartWorkday_Click(sender, null!);
                e.Handled = true;
                break;
            case global::Windows.System.VirtualKey.F7:
                Keyboard_Click(sender, null!);
                e.Handled = true;
                break;
            case global::Windows.System.VirtualKey.F8:
                WorkdayStatus_Click(sender, null!);
                e.Handled = true;
                break;
            default:
                // Ctrl is read from the current thread's key state, and only its Down flag is
                // tested. Shift or Alt are not checked, so Ctrl+Shift+S still suspends the sale
                // and Ctrl+Shift+E still clears it.
                if (e.Key is global::Windows.System.VirtualKey.S &&
                    Microsoft.UI.Input.InputKeyboardSource.GetKeyStateForCurrentThread(
                        global::Windows.System.VirtualKey.Control) is { } c &&
                    (c & global::Windows.UI.Core.CoreVirtualKeyStates.Down) != 0)
                {
                    SuspendCurrentSale_Click(sender, null!);
                    e.Handled = true;
                }
                else if (e.Key is global::Windows.System.VirtualKey.E &&
                    Microsoft.UI.Input.InputKeyboardSource.GetKeyStateForCurrentThread(
                        global::Windows.System.VirtualKey.Control) is { } c2 &&
                    (c2 & global::Windows.UI.Core.CoreVirtualKeyStates.Down) != 0)
                {
                    ClearCurrentSale_Click(sender, null!);
                    e.Handled = true;
                }
                break;
        }
    }

    /// <summary>
    /// Needs a signed-in actor with a positive `OrganizationId`. The store call is waited on
    /// synchronously, so the UI thread waits for the count. `GetResult` rethrows the original
    /// exception rather than an `AggregateException`, so its message appears directly in the text.
    /// </summary>
    private void DrawerForceOpenCount_Click(object sender, RoutedEventArgs e)
    {
        if (_runtimeContext.Actor is not { OrganizationId: > 0 } actor)
        {
            DrawerForceOpenCountText.Text = "Sign in to record count.";
            AppendLog(DrawerForceOpenCountText.Text);
            return;
        }

        try
        {
            var count = _forceOpenStore.GetCountAsync(actor.OrganizationId, actor.LocationId).GetAwaiter().GetResult();
            DrawerForceOpenCountText.Text = $"Force-open count: {count}";
            AppendLog(DrawerForceOpenCountText.Text);
        }
        catch (Exception ex)
        {
            DrawerForceOpenCountText.Text = $"Force-open count unavailable: {ex.Message}";
            AppendLog(DrawerForceOpenCountText.Text);
        }
    }

    /// <summary>
    /// Clears the box and forces the numpad onto it, so the next keypad input goes into the paid-in
    /// amount.
    /// </summary>
    private void DrawerPaidIn_Click(object sender, RoutedEventArgs e)
    {
        DrawerPayInBox.Text = "";
        ApplyNumpadField(DrawerPayInBox, force: true);
        DrawerPayInStatus.Text = "Enter paid-in amount, then Record.";
    }

    private void DrawerPaidOut_Click(object sender, RoutedEventArgs e)
    {
        DrawerPayOutBox.Text = "";
        ApplyNumpadField(DrawerPayOutBox, force: true);
        DrawerPayOutStatus.Text = "Enter paid-out amount, then Record.";
    }

    /// <summary>
    /// The movement service is resolved on each click, and a missing registration is reported
    /// instead of thrown. The box text is passed unparsed, so validating the amount is left to the
    /// service. Pay In requires a session whose `DrawerId` is positive.
    /// </summary>
    private async void DrawerRecordPayIn_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            var svc = App.Services.GetService<Ixvinix.Application.Payments.IDrawerMovementService>();
            if (svc is null)
            {
                DrawerPayInStatus.Text = "Movement service unavailable.";
                AppendLog(DrawerPayInStatus.Text);
                return;
            }

            if (WorkdaySessionContext.Current is not { DrawerId: > 0 })
            {
                DrawerPayInStatus.Text = "Pay In requires an open drawer workday.";
                AppendLog(DrawerPayInStatus.Text);
                return;
            }

            var r = await svc.RecordMovementAsync("Pay In", DrawerPayInBox.Text);
            // On success, the drawer's expected-total summary is shown after the message; on
            // failure, only the message is shown.
            DrawerPayInStatus.Text = r.Success ? $"{r.Message} {r.ExpectedDrawerSummary}" : r.Message;
            AppendLog($"Drawer pay in: {DrawerPayInStatus.Text}");
        }
        catch (Exception ex)
        {
            DrawerPayInStatus.Text = $"Pay In failed: {ex.Message}";
            AppendLog(DrawerPayInStatus.Text);
        }
    }

    /// <summary>
    /// Same as Pay In except for the movement kind and the status controls it writes to.
    /// </summary>
    private async void DrawerRecordPayOut_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            var svc = App.Services.GetService<Ixvinix.Application.Payments.IDrawerMovementService>();
            if (svc is null)
            {
                DrawerPayOutStatus.Text = "Movement service unavailable.";
                AppendLog(DrawerPayOutStatus.Text);
                return;
            }

            if (WorkdaySessionContext.Current is not { DrawerId: > 0 })
            {
                DrawerPayOutStatus.Text = "Pay Out requires an open drawer workday.";
                AppendLog(DrawerPayOutStatus.Text);
                return;
            }

            var r = await svc.RecordMovementAsync("Pay Out", DrawerPayOutBox.Text);
            DrawerPayOutStatus.Text = r.Success ? $"{r.Message} {r.ExpectedDrawerSummary}" : r.Message;
            AppendLog($"Drawer pay out: {DrawerPayOutStatus.Text}");
        }
        catch (Exception ex)
        {
            DrawerPayOutStatus.Text = $"Pay Out failed: {ex.Message}";
            AppendLog(DrawerPayOutStatus.Text);
        }
    }

    private void Menu_Settings_Click(object sender, RoutedEventArgs e) => Frame.Navigate(typeof(SettingsPage));
    private void Menu_PackageManager_Click(object sender, RoutedEventArgs e) => Frame.Navigate(typeof(PackageManagerPage));
    private void Menu_PreviewBuild_Click(object sender, RoutedEventArgs e) => Frame.Navigate(typeof(PreviewBuildPage));
    /// <summary>
    /// Receiving opens only when a session with a positive `DrawerId` exists; a null session or a
    /// zero drawer id shows the unavailable dialog instead.
    /// </summary>
    private async void Menu_Receiving_Click(object sender, RoutedEventArgs e)
    {
        if (WorkdaySessionContext.Current?.DrawerId is > 0)
            Frame.Navigate(typeof(ReceivingWorkspacePage));
        else
            await Frame.ShowReceivingUnavailableAsync();
    }
    private void Menu_Rewards_Click(object sender, RoutedEventArgs e) => Frame.Navigate(typeof(RewardsPage));
    private void Menu_Register_Click(object sender, RoutedEventArgs e) => Frame.Navigate(typeof(RegisterDetailPage));
    /// <summary>
    /// The order id must be stored in `Tag` as a boxed long; a tag of any other type, such as int,
    /// does not match and nothing opens.
    /// </summary>
    private async void MenuItem_History_Click(object sender, RoutedEventArgs e)
    {
        if (e.OriginalSource is MenuFlyoutItem item && item.Tag is long orderId)
            await Frame.ShowTransactionDetailAsync(orderId);
    }

    /// <summary>
    /// Open Drawer and No Sale both lead to the same register page.
    /// </summary>
    private void Menu_OpenDrawer_Click(object sender, RoutedEventArgs e) => Frame.Navigate(typeof(RegisterPage));
    private void Menu_NoSale_Click(object sender, RoutedEventArgs e) => Frame.Navigate(typeof(RegisterPage));
    private void Menu_BookOfRecords_Click(object sender, RoutedEventArgs e) =>
        Frame.Navigate(typeof(BookOfRecordsPage));
    private void Menu_Configure_Click(object sender, RoutedEventArgs e) => Frame.Navigate(typeof(SettingsPage));
    private async void Menu_Scanner_Click(object sender, RoutedEventArgs e) => await Frame.ShowScannerAsync();
    private void Menu_Printer_Click(object sender, RoutedEventArgs e) => Frame.Navigate(typeof(PrinterSettingsPage));

    /// <summary>
    /// Access is checked against the actor's capabilities, except that a support override passes
    /// null capabilities to `CanDo`. A null actor makes `openWizard` false.
    /// </summary>
    private async void Keyboard_Click(object sender, RoutedEventArgs e)
    {
        var openWizard = _runtimeContext.Actor?.Access.CanDo(
            Permissions.OperatorKeyboardSetupWizard,
            _runtimeContext.Actor.IsOrgSupportOverride ? null : _runtimeContext.Actor.Capabilities) == true;
        await Frame.ShowKeyboardWizardAsync(openWizard);
    }

    private async void Menu_Notes_Click(object sender, RoutedEventArgs e) => await Frame.ShowStickyNotesAsync();
    private async void Menu_Debug_Click(object sender, RoutedEventArgs e) => await Frame.ShowDebugInfoAsync();

    /// <summary>
    /// Shows the paste panel with an empty text box each time.
    /// </summary>
    private void Menu_PasteInvoices_Click(object sender, RoutedEventArgs e)
    {
        PasteInvoicesPanel.Visibility = Visibility.Visible;
        PasteInvoicesText.Text = "";
        PasteInvoicesStatus.Text = "Paste OCR text, then Read Invoices.";
    }

    /// <summary>
    /// `ConfigureAwait(true)` keeps the continuation on the UI thread, which the control updates
    /// after it need. When no user rows remain, the panel stays open with a status message. Errors
    /// go only to the panel status, not to the log feed.
    /// </summary>
    private async void PasteInvoicesRead_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            var rows = await BusinessIntelligenceOcr.SuggestInvoiceEntriesAsync(
                _runtimeContext.Actor?.DisplayName ?? "",
                PasteInvoicesText.Text).ConfigureAwait(true);
            var userRows = UserEntryMerge.FilterUserOnly(rows);
            if (userRows.Count == 0)
            {
                PasteInvoicesStatus.Text = "No invoice-related numbers found in the pasted text.";
                return;
            }

            ApplyOcrRowsToForms(userRows);
            PasteInvoicesPanel.Visibility = Visibility.Collapsed;
            AppendLog($"Pasted invoice capture: {userRows.Count} suggestions.");
        }
        catch (Exception ex)
        {
            PasteInvoicesStatus.Text = $"Could not read invoices: {ex.Message}";
        }
    }

    private async void Menu_ScanInvoices_Click(object sender, RoutedEventArgs e) => await ScanInvoicesAsync();

    /// <summary>
    /// A desktop WinUI picker must be tied to this window's handle before it is shown. Cancelling
    /// returns no files.
    /// </summary>
    private async Task ScanInvoicesAsync()
    {
        LaunchOcrPanel.Visibility = Visibility.Visible;
        LaunchOcrStatus.Text = "Pick invoice photo(s) to review and accept.";
        var picker = new global::Windows.Storage.Pickers.FileOpenPicker();
        foreach (var ext in new[] { ".jpg", ".jpeg", ".png", ".bmp" })
            picker.FileTypeFilter.Add(ext);
        picker.SuggestedStartLocation = global::Windows.Storage.Pickers.PickerLocationId.PicturesLibrary;
        WinRT.Interop.InitializeWithWindow.Initialize(picker, WinRT.Interop.WindowNative.GetWindowHandle(this));
        var files = await picker.PickMultipleFilesAsync();
        if (files is null || files.Count == 0)
        {
            LaunchOcrStatus.Text = "Invoice scan cancelled.";
            return;
        }

        var combined = new List<OcrSuggestedEntry>();
        // Each image is decoded to Bgra8 with alpha ignored before OCR. The first failure ends the
        // whole scan and discards rows from earlier files. For example, if the second of three
        // photos fails, nothing from the first photo is applied.
        foreach (var file in files)
        {
            try
            {
                using var stream = await file.OpenAsync(global::Windows.Storage.FileAccessMode.Read);
                var decoder = await BitmapDecoder.CreateAsync(stream);
                var bitmap = await decoder.GetSoftwareBitmapAsync(BitmapPixelFormat.Bgra8, BitmapAlphaMode.Ignore);
                var rows = await BusinessIntelligenceOcr.SuggestInvoiceEntriesAsync(
                    _runtimeContext.Actor?.DisplayName ?? "",
                    bitmap).ConfigureAwait(true);
                combined.AddRange(rows);
                AppendLog($"Invoice OCR: read {file.Name}");
            }
            catch (Exception ex)
            {
                AppendLog($"Invoice OCR failed for {file.Name}: {ex.Message}");
                LaunchOcrStatus.Text = $"Invoice OCR failed on {file.Name}: {ex.Message}";
                return;
            }
        }

        // Rows from all photos are merged before filtering, so the form receives one combined set
        // of suggestions.
        var userRows = UserEntryMerge.FilterUserOnly(combined);
        if (userRows.Count == 0)
        {
            LaunchOcrStatus.Text = "Invoice OCR found no usable invoice numbers. Try a clearer photo or RapidScan.";
            return;
        }

        ApplyOcrRowsToForms(userRows);
        LaunchOcrStatus.Text = $"Invoice scan complete: {userRows.Count} suggestions, review and accept.";
    }

    /// <summary>
    /// Reapplies the split sizing and the footer layout for the current `StationLayout.Profile`.
    /// </summary>
    private void Menu_ResetLayout_Click(object sender, RoutedEventArgs e)
    {
        ApplyStationSplitSizing(this);
        ApplyFooterLayout();
        AppendLog($"Station layout reset to {StationLayout.Profile}.");
    }

    private void Menu_GoToOpenDrawer_Click(object sender, RoutedEventArgs e) =>
        Frame.Navigate(typeof(RegisterPage));

    /// <summary>
    /// Records are immutable, so the current session is replaced by a copy built with a `with`
    /// expression. Both till-clean flags follow the same checkbox, and null comments become "".
    /// Without a session, nothing is stored.
    /// </summary>
    private void ApplyShiftReportCleaningFromForms()
    {
        if (WorkdaySessionContext.Current is null) return;
        WorkdaySessionContext.Current = WorkdaySessionContext.Current with
        {
            CleanTill = CleanCheck.IsChecked == true,
            AttemptedTillClean = CleanCheck.IsChecked == true,
            DrawerCleaningComments = CleaningComments.Text?.Trim() ?? ""
        };
    }

    /// <summary>
    /// Picks its source in order: the last closing text, then the workday banner, then a drawer
    /// placeholder when a session exists, and otherwise an Open Drawer prompt.
    /// </summary>
    private void RefreshShiftReport()
    {
        ShiftReport.Children.Clear();
        ShiftReport.Spacing = 0;
        string[] lines;
        if (ViewModel.LastWorkdayClosing is not null)
            lines = ViewModel.LastWorkdayClosing.Split('\n', StringSplitOptions.TrimEntries);
        else if (ViewModel.WorkdayBanner.Count > 0)
            lines = ViewModel.WorkdayBanner.ToArray();
        else
            lines = WorkdaySessionContext.Current is { } session
                ? [$"Drawer: {session.DrawerDeviceName}", "Start time locked at sign-in."]
                : ["Open Drawer / No Sale to start."];
        foreach (var line in lines)
        AddShiftReportAccountingLine(line);
    }

    /// <summary>
    /// Turns one report line into a two-column row. The exact line "Cleaning Comments:  N/A", with
    /// two spaces, is skipped in any letter case.
    /// </summary>
    private void AddShiftReportAccountingLine(string line)
    {
        if (line.Equals("Cleaning Comments:  N/A", StringComparison.OrdinalIgnoreCase)) return;
        var row = new Grid { Margin = new Thickness(4, 0, 8, 0) };
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        TextBlock label, value;
        var colon = line.IndexOf(':');
        var special = line == "Store Sale" || line == "*   *" || line == "* *" || line == "*";
        var yellow = line.Contains("SEND TO", StringComparison.OrdinalIgnoreCase) ||
                     line.Contains("Do not count", StringComparison.OrdinalIgnoreCase);
        var bold = line == "# Trans" || line == "# Items";
        // A line whose first colon is missing or at index 0 becomes a single label spanning both
        // columns.
        if (colon <= 0)
        {
            label = new TextBlock { Text = line, FontFamily = Mono, FontSize = 13 };
            Grid.SetColumnSpan(label, 2);
        }
        else
        {
            // Splits at the first colon only: "Cash: $12.00" gives the label "Cash: " and the
            // value "$12.00", so later colons, as in times, stay in the value.
            var left = line[..colon] + ": ";
            var right = line[(colon + 1)..].TrimStart();
            // A line with nothing after the colon, such as "Totals:", becomes a bold heading that
            // spans both columns.
            if (right.Length == 0 || special && right.Trim() is "* *" or "*")
            {
                label = new TextBlock { Text = left, FontFamily = Mono, FontSize = 13, FontWeight = Microsoft.UI.Text.FontWeights.Bold };
                Grid.SetColumnSpan(label, 2);
                if (line == "* *" || line == "*   *")
                    label.Text = line == "*   *" ? "*   *" : "* *";
            }
            else
            {
                // Key/value rows put the value in the right-aligned second column. An ordinary
                // label is set back to normal weight.
                label = new TextBlock { Text = left, FontFamily = Mono, FontSize = 13, FontWeight = Microsoft.UI.Text.FontWeights.Bold };
                value = new TextBlock { Text = right, FontFamily = Mono, FontSize = 13, HorizontalAlignment = HorizontalAlignment.Right };
                if (bold) label.FontWeight = value.FontWeight = Microsoft.UI.Text.FontWeights.Bold;
                if (!special && !bold) label.FontWeight = Microsoft.UI.Text.FontWeights.Normal;
                // Values on lines mentioning "SEND TO" or "Do not count" are drawn with
                // `ShiftReportErrorBrush`.
                if (yellow) value.Foreground = ShiftReportErrorBrush;
                Grid.SetColumn(label, 0);
                Grid.SetColumn(value, 1);
                row.Children.Add(label);
                row.Children.Add(value);
                ShiftReport.Children.Add(row);
                return;
            }
        }
        // Spanning rows apply the highlight and the bold weight to their only label, so "# Trans"
        // and "# Items" render bold here.
        if (yellow) label.Foreground = ShiftReportErrorBrush;
        if (bold) label.FontWeight = Microsoft.UI.Text.FontWeights.Bold;
        row.Children.Add(label);
        ShiftReport.Children.Add(row);
    }

    /// <summary>
    /// Any view-model property change or cart change queues a full rebuild on the UI thread.
    /// Rebuilds are not merged, so several changes queue several rebuilds. Each call adds another
    /// pair of handlers, so this should be called once.
    /// </summary>
    private void BindShiftReportState()
    {
        ViewModel.PropertyChanged += (_, __) =>
            DispatcherQueue.TryEnqueue(RefreshShiftReport);
        ViewModel.Cart.CollectionChanged += (_, __) =>
            DispatcherQueue.TryEnqueue(RefreshShiftReport);
    }

    /// <summary>
    /// `XamlReader.Load` needs the presentation namespace declared on the root. The template binds
    /// each cell item directly to a `TextBlock`'s text.
    /// </summary>
    private const string ReportCellTemplateXaml =
        "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" +
        "<TextBlock Text=\"{Binding}\"/>" +
        "</DataTemplate>";

    /// <summary>
    /// The name fills the star column and the sold value sits in an auto-sized column on the right;
    /// null values show as empty text.
    /// </summary>
    private static Grid BuildNameSoldRow(string? name, string? sold)
    {
        var row = new Grid();
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        var nameText = new TextBlock { Text = name ?? "" };
        var soldText = new TextBlock { Text = sold ?? "" };
        Grid.SetColumn(soldText, 1);
        row.Children.Add(nameText);
        row.Children.Add(soldText);
        return row;
    }

    /// <summary>
    /// Name and detail share the free width equally, while the amount and share columns size to
    /// their right-aligned content.
    /// </summary>
    private static Grid BuildShareRowWithDetail(ShareRow share)
    {
        var row = new Grid();
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        var nameText = new TextBlock { Text = share.Name ?? "" };
        var detailText = new TextBlock { Text = share.Detail ?? "" };
        var amountText = new TextBlock { Text = share.Amount ?? "", HorizontalAlignment = HorizontalAlignment.Right };
        var shareText = new TextBlock { Text = share.Share ?? "", HorizontalAlignment = HorizontalAlignment.Right };
        Grid.SetColumn(detailText, 1);
        Grid.SetColumn(amountText, 2);
        Grid.SetColumn(shareText, 3);
        row.Children.Add(nameText);
        row.Children.Add(detailText);
        row.Children.Add(amountText);
        row.Children.Add(shareText);
        return row;
    }

    /// <summary>
    /// Like the detailed variant but without the detail column, so the amount and share move to
    /// columns 1 and 2.
    /// </summary>
    private static Grid BuildShareRow(ShareRow share)
    {
        var row = new Grid();
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        var nameText = new TextBlock { Text = share.Name ?? "" };
        var amountText = new TextBlock { Text = share.Amount ?? "", HorizontalAlignment = HorizontalAlignment.Right };
        var shareText = new TextBlock { Text = share.Share ?? "", HorizontalAlignment = HorizontalAlignment.Right };
        Grid.SetColumn(amountText, 1);
        Grid.SetColumn(shareText, 2);
        row.Children.Add(nameText);
        row.Children.Add(amountText);
        row.Children.Add(shareText);
        return row;
    }

    /// <summary>
    /// Stacks an optional note, a gray top rule shown only for totals, and the label/amount row.
    /// Collapsed parts take no space, so plain lines show only the row.
    /// </summary>
    private static StackPanel BuildStatementLine(StatementLine statement)
    {
        var panel = new StackPanel();
        panel.Children.Add(new TextBlock
        {
            Text = statement.Note ?? "",
            Visibility = statement.HasNote ? Visibility.Visible : Visibility.Collapsed
        });
        panel.Children.Add(new Border
        {
            BorderThickness = new Thickness(0, 1, 0, 0),
            BorderBrush = new Microsoft.UI.Xaml.Media.SolidColorBrush(Microsoft.UI.Colors.Gray),
            Visibility = statement.IsTotal ? Visibility.Visible : Visibility.Collapsed
        });
        var row = new Grid();
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        var labelText = new TextBlock { Text = statement.Label ?? "" };
        var amountText = new TextBlock { Text = statement.Amount ?? "", HorizontalAlignment = HorizontalAlignment.Right };
        Grid.SetColumn(amountText, 1);
        row.Children.Add(labelText);
        row.Children.Add(amountText);
        panel.Children.Add(row);
        return panel;
    }

    /// <summary>
    /// The template XAML is parsed again on every call, so each row gets its own `DataTemplate`
    /// instance.
    /// </summary>
    private static ItemsControl BuildReportCellsRow(ReportCells report) => new()
    {
        ItemsSource = report.Cells,
        ItemTemplate = (DataTemplate)Microsoft.UI.Xaml.Markup.XamlReader.Load(ReportCellTemplateXaml)
    };

    /// <summary>
    /// True while the link is connected or the cashier support privilege is active.
    /// </summary>
    public bool ShowDayAndActivityTimeCodesSectionInUi =>
        ViewModel.LinkConnected || CashierSupportPrivilege.IsActive;

}
