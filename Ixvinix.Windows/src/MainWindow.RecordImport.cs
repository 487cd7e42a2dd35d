using System.Globalization;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Ixvinix.Application.RecordImports;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

// The review a cashier gets before any record list is imported. It shows
// what *will* happen — how many to add, how many to skip, and which
// categories will be created — because an import is much easier to reason
// about than to undo.
public sealed partial class MainWindow
{
    /// <summary>
    /// Builds one row of the import preview: the file line number in a fixed narrow column, and the
    /// record with any skip reason beside it.
    /// </summary>
    private static Grid PreviewLine(RecordImportKind kind, RecordImportRow row)
    {
        var grid = new Grid { ColumnSpacing = 12 };
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(56) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

        var muted = (Brush)Microsoft.UI.Xaml.Application.Current.Resources["TextFillColorSecondaryBrush"];

        grid.Children.Add(new TextBlock
        {
            Text = Strings.T("Line {0}", row.Line),
            FontSize = 12,
            Foreground = muted
        });

        // One muted line of whatever is attached to the record: contact details
        // for a person, the amount and day for a cost.
        var detail = kind == RecordImportKind.Expenses
            ? string.Join(" · ", new[] { Format.Money(row.Amount), (row.Date ?? DateOnly.FromDateTime(DateTime.Today)).ToString("d MMM yyyy", CultureInfo.CurrentCulture), row.Category is { } cat ? cat + (row.CreatesCategory ? " " + Strings.T("(new)") : string.Empty) : null }
                .Where(part => part is not null))
            : string.Join(" · ", new[] { row.Phone, row.Email, row.Address }.Where(part => part is not null));
        // An expense with no date is shown under today, and a category the import will add is
        // marked "(new)"; missing parts are dropped rather than left as empty separators.
        var panel = new StackPanel();
        panel.Children.Add(new TextBlock
        {
            Text = row.Name.Length == 0 ? Strings.T("(no name)") : row.Name,
            FontWeight = Microsoft.UI.Text.FontWeights.SemiBold,
            TextWrapping = TextWrapping.Wrap
        });
        // A record with no detail gets no second line, so it takes no extra height.
        if (detail.Length > 0)
        {
            panel.Children.Add(new TextBlock { Text = detail, FontSize = 12, Foreground = muted, TextWrapping = TextWrapping.Wrap });
        }

        // Only skipped rows carry a reason; it is translated before being placed in the sentence
        // and drawn in the critical colour.
        if (row.Reason is { } reason)
        {
            panel.Children.Add(new TextBlock
            {
                Text = Strings.T("Skipped: {0}", Strings.T(reason)),
                FontSize = 12,
                TextWrapping = TextWrapping.Wrap,
                Foreground = (Brush)Microsoft.UI.Xaml.Application.Current.Resources["SystemFillColorCriticalBrush"]
            });
        }

        Grid.SetColumn(panel, 1);
        grid.Children.Add(panel);

        return grid;
    }
}
