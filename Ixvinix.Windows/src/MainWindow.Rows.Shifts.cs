/*
 * Builds the visual trees for list rows in the loyalty, shift cash, shift figure, shift history
 * and expense category lists, plus the session shop item. Each row is a Grid wrapping a vertical
 * StackPanel, and each bound value is attached through BindItem. BindItem resolves its path
 * against the element's data context with a one-time binding, so a row shows the item's values as
 * first read and does not follow later property change notifications. Shift history rows pass
 * their two boolean flags through the shared converter to drive visibility rather than text.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    /// <summary>
    /// One converter instance is created once and shared by every binding that uses it, because
    /// BindItem only stores a reference to it.
    /// </summary>
    private static readonly IValueConverter BoolToVisibility = new BoolToVisibilityConverter();

    // Loyalty member row: name (also the row's automation name), phone and points.
    internal static FrameworkElement CreateLoyaltyMemberRow()
    {
        // Because BindItem returns the element as its own type, root stays a Grid and its Children
        // can be used directly. The automation name on the root gives the whole row the member's
        // name.
        var root = BindItem(new Grid(), AutomationProperties.NameProperty, "Name");
        root.Children.Add(new StackPanel
        {
            Children =
            {
                BindItem(new TextBlock(), TextBlock.TextProperty, "Name"),
                BindItem(new TextBlock(), TextBlock.TextProperty, "PhoneText"),
                BindItem(new TextBlock(), TextBlock.TextProperty, "Points"),
            }
        });
        return root;
    }

    // Shift cash entry row: amount, running balance, label and time.
    internal static FrameworkElement CreateShiftEntryRow()
    {
        var root = new Grid();
        root.Children.Add(new StackPanel
        {
            Children =
            {
                BindItem(new TextBlock(), TextBlock.TextProperty, "Amount"),
                BindItem(new TextBlock(), TextBlock.TextProperty, "Balance"),
                BindItem(new TextBlock(), TextBlock.TextProperty, "Label"),
                BindItem(new TextBlock(), TextBlock.TextProperty, "When"),
            }
        });
        return root;
    }

    // Shift figure row: label and amount.
    internal static FrameworkElement CreateShiftFigureRow()
    {
        var root = new Grid();
        root.Children.Add(new StackPanel
        {
            Children =
            {
                BindItem(new TextBlock(), TextBlock.TextProperty, "Label"),
                BindItem(new TextBlock(), TextBlock.TextProperty, "Amount"),
            }
        });
        return root;
    }

    // Shift history row: open / closed markers, staff, time and detail.
    internal static FrameworkElement CreateShiftHistoryRow()
    {
        var root = new Grid();
        root.Children.Add(new StackPanel
        {
            Children =
            {
                BindItem(new Border(), UIElement.VisibilityProperty, "IsOpen", BoolToVisibility),
                BindItem(new TextBlock(), UIElement.VisibilityProperty, "IsClosed", BoolToVisibility),
                BindItem(new TextBlock(), TextBlock.TextProperty, "Staff"),
                BindItem(new TextBlock(), TextBlock.TextProperty, "When"),
                BindItem(new TextBlock(), TextBlock.TextProperty, "Detail"),
            }
        });
        return root;
    }

    // Expense category row: name (also the row's automation name), description, count and spent.
    internal static FrameworkElement CreateExpenseCategoryRow()
    {
        var root = BindItem(new Grid(), AutomationProperties.NameProperty, "Name");
        root.Children.Add(new StackPanel
        {
            Children =
            {
                BindItem(new TextBlock(), TextBlock.TextProperty, "Name"),
                BindItem(new TextBlock(), TextBlock.TextProperty, "DescriptionText"),
                BindItem(new TextBlock(), TextBlock.TextProperty, "CountText"),
                BindItem(new TextBlock(), TextBlock.TextProperty, "SpentText"),
            }
        });
        return root;
    }

    // Session shop item: a single text block.
    internal static FrameworkElement CreateSessionShopItem()
    {
        // Nothing is bound here, so the block stays empty unless its Text is set elsewhere.
        return new TextBlock();
    }

    /// <summary>
    /// Being generic, BindItem hands back the same element with its concrete type, so calls can sit
    /// inside collection initializers. A null converter leaves the bound value unconverted.
    /// </summary>
    private static T BindItem<T>(T element, DependencyProperty property, string path, IValueConverter? converter = null)
        where T : FrameworkElement
    {
        // The path names a property on the data context, for example "Amount". With OneTime mode,
        // the value is read when the data context is applied.
        element.SetBinding(property, new Binding
        {
            Path = new PropertyPath(path),
            Mode = BindingMode.OneTime,
            Converter = converter,
        });
        return element;
    }
}
