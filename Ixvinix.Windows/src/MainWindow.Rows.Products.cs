/*
 * Builds list-row visuals in code: each factory returns a new element whose children bind by
 * property path to whatever object becomes the row's data context. Most bindings are one-time, so
 * later changes on the source aren't shown; the copies box in the label line is the exception. Two
 * rows fill some text in a DataContextChanged handler instead of through a binding.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Documents;
using Ixvinix.Application.Catalog;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Microsoft.UI.Xaml.Window
{
    private static readonly BoolToVisibilityConverter VisibilityConverter = new BoolToVisibilityConverter();

    /// <summary>
    /// OneTime reads the value once per data context and ignores later change notifications; with
    /// no converter the raw value is used.
    /// </summary>
    private static Binding Bind(string path, IValueConverter converter = null)
    {
        return new Binding
        {
            Path = new PropertyPath(path),
            Mode = BindingMode.OneTime,
            Converter = converter
        };
    }

    private static FrameworkElement CreateSyncChangeRow()
    {
        var syncText = new TextBlock();
        syncText.SetBinding(TextBlock.TextProperty, Bind("SyncText"));

        var added = new TextBlock();
        added.SetBinding(TextBlock.TextProperty, Bind("Change"));
        // The added and removed blocks show the same Change text; which one is visible depends
        // only on the IsAdded and IsRemoved flags, mapped to Visibility by the shared converter.
        added.SetBinding(UIElement.VisibilityProperty, Bind("IsAdded", VisibilityConverter));

        var removed = new TextBlock();
        removed.SetBinding(TextBlock.TextProperty, Bind("Change"));
        removed.SetBinding(UIElement.VisibilityProperty, Bind("IsRemoved", VisibilityConverter));

        var row = new StackPanel();
        row.Children.Add(syncText);
        row.Children.Add(added);
        row.Children.Add(removed);
        return row;
    }

    private static FrameworkElement CreateStockReasonRow()
    {
        var reason = new TextBlock();
        reason.SetBinding(TextBlock.TextProperty, Bind(nameof(StockReasonRow.Reason)));

        var detail = new Run();
        var net = new Run();
        var summary = new TextBlock();
        summary.Inlines.Add(detail);
        summary.Inlines.Add(net);

        var panel = new StackPanel();
        panel.Children.Add(reason);
        panel.Children.Add(summary);

        var root = new Border { Child = panel };
        // The two Runs are set by hand from the row on each data context change; if the new
        // context is not a StockReasonRow, such as null, the previous text stays.
        root.DataContextChanged += (sender, args) =>
        {
            if (args.NewValue is StockReasonRow row)
            {
                detail.Text = row.Detail;
                net.Text = row.Net;
            }
        };
        return root;
    }

    private static FrameworkElement CreateLabelLineRow()
    {
        var copies = new TextBox();
        // With TwoWay binding and the PropertyChanged trigger, each keystroke is written to
        // CopiesText at once rather than when focus leaves the box.
        copies.SetBinding(TextBox.TextProperty, new Binding
        {
            Path = new PropertyPath(nameof(LabelLine.CopiesText)),
            Mode = BindingMode.TwoWay,
            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
        });

        var name = new TextBlock();
        name.SetBinding(TextBlock.TextProperty, Bind(nameof(LabelLine.Name)));

        var code = new TextBlock();
        code.SetBinding(TextBlock.TextProperty, Bind(nameof(LabelLine.CodeText)));

        var root = new Grid();
        // The copies and code columns size to their content, and the name column takes the
        // remaining width.
        root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        root.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        Grid.SetColumn(copies, 0);
        Grid.SetColumn(name, 1);
        Grid.SetColumn(code, 2);
        root.Children.Add(copies);
        root.Children.Add(name);
        root.Children.Add(code);
        return root;
    }

    private static FrameworkElement CreateProductSummaryRow()
    {
        var name = new TextBlock();
        name.SetBinding(TextBlock.TextProperty, Bind(nameof(ProductSummary.Name)));

        var price = new TextBlock();

        var root = new StackPanel();
        root.Children.Add(name);
        root.Children.Add(price);
        // The price is formatted with Format.Money whenever a ProductSummary arrives; any other
        // context leaves the last price text in place.
        root.DataContextChanged += (sender, args) =>
        {
            if (args.NewValue is ProductSummary product)
            {
                price.Text = Format.Money(product.RetailPrice);
            }
        };
        return root;
    }
}
