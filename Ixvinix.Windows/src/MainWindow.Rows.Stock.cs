/*
 * Builds list-row templates in code, with no XAML, for three lists: reorder, stock-adjustment
 * history and entries. Each factory makes a Grid with one star column and auto-sized columns
 * elsewhere, then places one control per column. Each control is bound to a property of the row's
 * data context. Display cells use one-time bindings, so they are read once when the row gets its
 * item. The order tick and order quantity use two-way bindings that write every change straight
 * back. The grid, placement and binding helpers are shared by all three factories, and a nested
 * converter turns a boolean flag into a brush.
 */
using System;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.UI;
using Microsoft.UI.Input;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Ixvinix.Windows.ViewModels;
using WinRT.Interop;
using WinRT;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Microsoft.UI.Xaml.Window
{
    /// <summary>
    /// One converter instance is shared by every row; it has no fields, so nothing carries over
    /// between bindings.
    /// </summary>
    private static readonly IValueConverter ShortBrushWhenTrue = new ShortBrushConverter();

    // One line of the reorder list: the order tick, the product, its stock figure (coloured
    // when the product is out), the level, the last supplier and the editable order quantity.
    internal static Grid CreateReorderRowItem()
    {
        // Column 1, the product name, is the only star column, so it absorbs the spare width while
        // the other five size to their content.
        Grid root = CreateRowGrid(6, 1);
        // Gives the row an accessible name, so assistive tools announce the product rather than
        // the grid.
        root.SetBinding(AutomationProperties.NameProperty, OneTime(nameof(ReorderRow.Name)));

        CheckBox chosen = new();
        chosen.SetBinding(ToggleButton.IsCheckedProperty, TwoWay(nameof(ReorderRow.IsChosen)));
        Place(root, chosen, 0);

        TextBlock name = new();
        name.SetBinding(TextBlock.TextProperty, OneTime(nameof(ReorderRow.Name)));
        Place(root, name, 1);

        TextBlock inStock = new();
        inStock.SetBinding(TextBlock.TextProperty, OneTime(nameof(ReorderRow.InStockText)));
        // Because this binding is one-time, the colour reflects IsOut as it was when the row was
        // bound and does not follow later changes.
        inStock.SetBinding(TextBlock.ForegroundProperty, OneTime(nameof(ReorderRow.IsOut), ShortBrushWhenTrue));
        Place(root, inStock, 2);

        TextBlock level = new();
        level.SetBinding(TextBlock.TextProperty, OneTime(nameof(ReorderRow.LevelText)));
        Place(root, level, 3);

        TextBlock lastSupplier = new();
        lastSupplier.SetBinding(TextBlock.TextProperty, OneTime(nameof(ReorderRow.LastSupplierText)));
        Place(root, lastSupplier, 4);

        TextBox order = new();
        // The PropertyChanged trigger from TwoWay pushes each keystroke to OrderText instead of
        // waiting for the box to lose focus.
        order.SetBinding(TextBox.TextProperty, TwoWay(nameof(ReorderRow.OrderText)));
        Place(root, order, 5);

        return root;
    }

    // One line of the stock-adjustment history; the sync state turns its colour while the
    // adjustment is still unconfirmed.
    internal static Grid CreateStockAdjustmentRowItem()
    {
        Grid root = CreateRowGrid(6, 1);
        root.SetBinding(AutomationProperties.NameProperty, OneTime(nameof(StockAdjustmentRow.Product)));

        TextBlock when = new();
        when.SetBinding(TextBlock.TextProperty, OneTime(nameof(StockAdjustmentRow.When)));
        Place(root, when, 0);

        TextBlock product = new();
        product.SetBinding(TextBlock.TextProperty, OneTime(nameof(StockAdjustmentRow.Product)));
        Place(root, product, 1);

        TextBlock reason = new();
        reason.SetBinding(TextBlock.TextProperty, OneTime(nameof(StockAdjustmentRow.Reason)));
        Place(root, reason, 2);

        TextBlock transactionCell = new();
        transactionCell.SetBinding(TextBlock.TextProperty, OneTime(nameof(StockAdjustmentRow.TransactionCell)));
        Place(root, transactionCell, 3);

        TextBlock movement = new();
        movement.SetBinding(TextBlock.TextProperty, OneTime(nameof(StockAdjustmentRow.Movement)));
        Place(root, movement, 4);

        TextBlock sync = new();
        sync.SetBinding(TextBlock.TextProperty, OneTime(nameof(StockAdjustmentRow.SyncText)));
        // As with the reorder stock figure, the brush is picked once at binding time.
        sync.SetBinding(TextBlock.ForegroundProperty, OneTime(nameof(StockAdjustmentRow.IsPending), ShortBrushWhenTrue));
        Place(root, sync, 5);

        return root;
    }

    // One entry line: its value and note, the button shown only for a draft, the status, and
    // the marker shown while the entry is pending.
    internal static Grid CreateEntryRowItem()
    {
        Grid root = CreateRowGrid(5, 1);

        TextBlock value = new();
        // These paths are plain strings, so they resolve only at runtime against whatever object
        // the row is given.
        value.SetBinding(TextBlock.TextProperty, OneTime("ValueText"));
        Place(root, value, 0);

        TextBlock note = new();
        note.SetBinding(TextBlock.TextProperty, OneTime("NoteText"));
        Place(root, note, 1);

        Button draft = new();
        draft.SetBinding(UIElement.VisibilityProperty, OneTime("IsDraft", VisibleWhenTrue));
        Place(root, draft, 2);

        TextBlock status = new();
        status.SetBinding(TextBlock.TextProperty, OneTime("Status"));
        Place(root, status, 3);

        TextBlock pending = new();
        pending.SetBinding(UIElement.VisibilityProperty, OneTime("IsPending", VisibleWhenTrue));
        Place(root, pending, 4);

        return root;
    }

    /// <summary>
    /// Example: CreateRowGrid(6, 1) yields Auto, Star, Auto, Auto, Auto, Auto; a starColumn outside
    /// 0..columns-1 leaves every column Auto.
    /// </summary>
    private static Grid CreateRowGrid(int columns, int starColumn)
    {
        Grid grid = new();
        for (int i = 0; i < columns; i++)
        {
            grid.ColumnDefinitions.Add(new ColumnDefinition
            {
                Width = i == starColumn ? new GridLength(1, GridUnitType.Star) : GridLength.Auto
            });
        }
        return grid;
    }

    /// <summary>
    /// The column index should be below the grid's column count; Grid clamps a larger index to the
    /// last column.
    /// </summary>
    private static void Place(Grid grid, FrameworkElement child, int column)
    {
        Grid.SetColumn(child, column);
        grid.Children.Add(child);
    }

    /// <summary>
    /// With the default null converter the source value is passed through unchanged.
    /// </summary>
    private static Binding OneTime(string path, IValueConverter converter = null) => new()
    {
        Path = new PropertyPath(path),
        Mode = BindingMode.OneTime,
        Converter = converter
    };

    private static Binding TwoWay(string path) => new()
    {
        Path = new PropertyPath(path),
        Mode = BindingMode.TwoWay,
        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
    };

    private sealed class ShortBrushConverter : IValueConverter
    {
        /// <summary>
        /// The pattern match means only a boxed true selects the highlight case; null or any
        /// non-bool gives ShortBrush(false).
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, string language) =>
            Format.ShortBrush(value is true);

        /// <summary>
        /// Only one-time bindings use this converter, so nothing is ever written back to the
        /// source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, string language) =>
            DependencyProperty.UnsetValue;
    }
}
