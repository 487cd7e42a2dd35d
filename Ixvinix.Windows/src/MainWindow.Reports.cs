using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

/// <summary>
/// Reports: opening a report tile and applying a custom date range.
/// </summary>
public sealed partial class MainWindow
{
    public ReportsViewModel Reports { get; private set; } = null!;

    private async void OnReportTileClick(object sender, ItemClickEventArgs e)
    {
        if (e.ClickedItem is ReportTile tile)
            await Reports.OpenCommand.ExecuteAsync(tile);
    }

    /// <summary>
    /// Fires when either date changes; with one end still empty nothing is applied.
    /// </summary>
    private async void OnReportRangeChanged(CalendarDatePicker sender, CalendarDatePickerDateChangedEventArgs args)
    {
        // A custom range is applied only once both ends are set.
        if (Reports.CustomFrom is not null && Reports.CustomTo is not null)
            await Reports.SetPeriodCommand.ExecuteAsync("CustomRange");
    }
}
