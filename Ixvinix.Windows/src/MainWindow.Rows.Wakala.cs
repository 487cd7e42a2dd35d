/*
 * Turns cash-up view-model rows into WinUI elements. The balance row and float card copy a row's
 * preformatted strings into text blocks inside a Grid, tinting one value through
 * Format.ShortBrush. The opening-amount box instead keeps a NumberBox and its row linked both
 * ways. A null row gives empty controls rather than an exception.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    // Row for the cash-up float table: name, opening, recorded, expected, counted and difference.
    private static FrameworkElement BuildWakalaBalanceRow(WakalaBalanceRow row)
    {
        var name = new TextBlock();
        var opening = new TextBlock();
        var recorded = new TextBlock();
        var expected = new TextBlock();
        var counted = new TextBlock();
        var difference = new TextBlock();

        // With a null row every text block stays blank, but a grid is still returned.
        if (row is not null)
        {
            name.Text = row.Name;
            opening.Text = row.Opening;
            recorded.Text = row.Recorded;
            expected.Text = row.Expected;
            counted.Text = row.Counted;
            difference.Text = row.Difference;
            // Only the difference is coloured, and IsShort picks its brush.
            difference.Foreground = Format.ShortBrush(row.IsShort);
        }

        var grid = new Grid();
        grid.Children.Add(name);
        grid.Children.Add(opening);
        grid.Children.Add(recorded);
        grid.Children.Add(expected);
        grid.Children.Add(counted);
        grid.Children.Add(difference);
        return grid;
    }

    // Entry box for a float's opening amount; the amount is kept in sync both ways.
    private static NumberBox BuildWakalaOpeningRow(WakalaOpeningRow row)
    {
        var box = new NumberBox();
        // A null row gets a bare box with no header, value or sync handlers.
        if (row is null)
            return box;

        box.Header = row.Name;
        box.Description = row.Hint;
        box.Value = row.Amount;

        row.PropertyChanged += (_, e) =>
        {
            // A null or empty property name means all properties changed, so it refreshes the
            // value too.
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(WakalaOpeningRow.Amount))
                box.Value = row.Amount;
        };
        // The row's event handler captures the box, so the box stays reachable while the row is.
        box.RegisterPropertyChangedCallback(NumberBox.ValueProperty, (_, _) => row.Amount = box.Value);
        return box;
    }

    // Float card: current balance, change (coloured when down), name and opening line.
    private static FrameworkElement BuildWakalaFloatCard(WakalaBalanceRow row)
    {
        var now = new TextBlock();
        var change = new TextBlock();
        var name = new TextBlock();
        var openingLine = new TextBlock();

        if (row is not null)
        {
            now.Text = row.Now;
            change.Text = row.Change;
            // Here IsDown, not IsShort, picks the change colour.
            change.Foreground = Format.ShortBrush(row.IsDown);
            name.Text = row.Name;
            openingLine.Text = row.OpeningLine;
        }

        var grid = new Grid();
        grid.Children.Add(now);
        grid.Children.Add(change);
        grid.Children.Add(name);
        grid.Children.Add(openingLine);
        return grid;
    }
}
