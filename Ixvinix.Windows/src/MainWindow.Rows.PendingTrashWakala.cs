using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow
{
    // Row of the pending list: count, name and detail.
    private static Grid CreatePendingRowView(PendingRow row)
    {
        var root = new Grid();
        var count = new TextBlock();
        var name = new TextBlock();
        var detail = new TextBlock();
        // Children are added with no row or column set, so all three text blocks share the grid's
        // single cell.
        root.Children.Add(count);
        root.Children.Add(name);
        root.Children.Add(detail);

        // A null row still returns the empty row view, so callers get a control either way; null
        // text fields show as blank.
        if (row != null)
        {
            count.Text = row.Count ?? string.Empty;
            name.Text = row.Name ?? string.Empty;
            detail.Text = row.Detail ?? string.Empty;
        }
        return root;
    }

    // Row of the trash list; the restore button shows only when the row can be restored
    // and the user holds the RESTORE_TRASH permission.
    private static Grid CreateTrashRowView(TrashRow row)
    {
        var root = new Grid();
        var name = new TextBlock();
        var kind = new TextBlock();
        var deleted = new TextBlock();
        var restore = new Button();
        root.Children.Add(name);
        root.Children.Add(kind);
        root.Children.Add(deleted);
        root.Children.Add(restore);

        if (row != null)
        {
            // The row name doubles as the accessible name, so screen readers announce the item
            // rather than the grid.
            AutomationProperties.SetName(root, row.Name ?? string.Empty);
            name.Text = row.Name ?? string.Empty;
            kind.Text = row.KindText ?? string.Empty;
            deleted.Text = row.DeletedText ?? string.Empty;
            // The button keeps its default visibility when the row is null.
            restore.Visibility = Format.AllowedAnd(row.CanRestore, "RESTORE_TRASH");
        }
        return root;
    }

    // Row of the agent shift list; the variance is coloured when the shift is short.
    private static StackPanel CreateWakalaShiftRowView(WakalaShiftRow row)
    {
        // A stack panel lays the four text blocks out one under another in the order they are
        // added.
        var root = new StackPanel();
        var title = new TextBlock();
        var when = new TextBlock();
        var summary = new TextBlock();
        var variance = new TextBlock();
        root.Children.Add(title);
        root.Children.Add(when);
        root.Children.Add(summary);
        root.Children.Add(variance);

        if (row != null)
        {
            title.Text = row.Title ?? string.Empty;
            when.Text = row.When ?? string.Empty;
            summary.Text = row.Summary ?? string.Empty;
            variance.Text = row.VarianceText ?? string.Empty;
            // The colour comes from the short flag, not from parsing the variance text.
            variance.Foreground = Format.ShortBrush(row.IsShort);
        }
        return root;
    }

    // Line of the agent report: name and value.
    private static Grid CreateWakalaReportLineView(WakalaReportLine row)
    {
        // Name and value sit in the same cell, as no columns are defined.
        var root = new Grid();
        var name = new TextBlock();
        var value = new TextBlock();
        root.Children.Add(name);
        root.Children.Add(value);

        if (row != null)
        {
            name.Text = row.Name ?? string.Empty;
            value.Text = row.Value ?? string.Empty;
        }
        return root;
    }
}
