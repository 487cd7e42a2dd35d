/*
 * Builds WinUI elements in code for the sales screen: product tiles, category cards and
 * split-tender payment rows. Each method first creates the complete element tree and only then
 * fills it from the model, so a null model still yields a fully built but empty element. Category
 * cards and split-tender rows subscribe to the model's PropertyChanged event, and the lambdas keep
 * their elements so later model changes reach those controls.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;

using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    /// <summary>
    /// Product tile: thumbnail, name, stock and price, with a context menu item
    /// tagged with the product. All values are set once.
    /// </summary>
    private static Border CreateProductTile(ProductSummary? product)
    {
        // The Tag is set before the null check, so a null product gives a menu item whose Tag is
        // null.
        var menuItem = new MenuFlyoutItem { Tag = product };
        var name = new TextBlock();
        var stock = new TextBlock();
        var price = new TextBlock();
        var thumbnail = new Image();

        // The order children are added sets the stacking order: thumbnail on top, then name, stock
        // and price.
        var content = new StackPanel();
        content.Children.Add(thumbnail);
        content.Children.Add(name);
        content.Children.Add(stock);
        content.Children.Add(price);

        var flyout = new MenuFlyout();
        flyout.Items.Add(menuItem);

        var tile = new Border { Child = content, ContextFlyout = flyout };

        // With no product, the tile keeps empty text, no image source and no automation name.
        if (product is not null)
        {
            name.Text = product.Name ?? string.Empty;
            stock.Text = Format.Stock(product.Stock, product.UnitSymbol, product.TracksStock);
            price.Text = Format.Money(product.RetailPrice);
            thumbnail.Source = Format.Thumbnail(product.ImagePath);
            // Name, stock, unit and price are joined into one accessible name so a screen reader
            // announces the whole tile.
            AutomationProperties.SetName(tile,
                Format.ProductTile(product.Name, product.Stock, product.UnitSymbol, product.RetailPrice));
        }

        return tile;
    }

    /// <summary>
    /// Category card: name and product count (set once) and a selection marker
    /// that follows <see cref="CategoryChoice.IsSelected"/>.
    /// </summary>
    private static Button CreateCategoryCard(CategoryChoice? category)
    {
        var count = new TextBlock();
        var name = new TextBlock();
        var selectedMarker = new Border();

        // The Grid has no row or column definitions, so all three children share one cell; the
        // marker, added first, is drawn beneath the text.
        var content = new Grid();
        content.Children.Add(selectedMarker);
        content.Children.Add(name);
        content.Children.Add(count);

        var card = new Button { Content = content };

        if (category is null)
        {
            return card;
        }

        count.Text = category.ProductCount.ToString();
        name.Text = category.Name ?? string.Empty;
        AutomationProperties.SetName(card, Format.CategoryCard(category.Name, category.ProductCount));
        selectedMarker.Visibility = category.IsSelected ? Visibility.Visible : Visibility.Collapsed;

        category.PropertyChanged += (_, e) =>
        {
            // A null or empty property name means all properties may have changed, so the marker
            // is refreshed then too; count and name are never refreshed.
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(CategoryChoice.IsSelected))
            {
                selectedMarker.Visibility = category.IsSelected ? Visibility.Visible : Visibility.Collapsed;
            }
        };

        return card;
    }

    /// <summary>
    /// Split-tender row: payment method picker and amount box, both written
    /// back to the line and refreshed when the line changes.
    /// </summary>
    private static Grid CreateSplitTenderLine(SplitTenderLine? line)
    {
        var method = new ComboBox();
        var amount = new TextBox();

        var row = new Grid();
        // These are two equal-width columns; the picker stays in the default column 0.
        row.ColumnDefinitions.Add(new ColumnDefinition());
        row.ColumnDefinitions.Add(new ColumnDefinition());
        Grid.SetColumn(amount, 1);
        row.Children.Add(method);
        row.Children.Add(amount);

        if (line is null)
        {
            return row;
        }

        method.ItemsSource = line.Methods;
        method.SelectedItem = line.Method;
        amount.Text = line.AmountText ?? string.Empty;

        method.SelectionChanged += (_, _) => line.Method = (PaymentMethodOption)method.SelectedItem;
        // The amount is written back only when the box loses focus, not on every keystroke.
        amount.LostFocus += (_, _) => line.AmountText = amount.Text;

        line.PropertyChanged += (_, e) =>
        {
            // A null or empty property name refreshes both controls; a named property refreshes
            // only its own control.
            if (string.IsNullOrEmpty(e.PropertyName))
            {
                method.SelectedItem = line.Method;
                amount.Text = line.AmountText ?? string.Empty;
            }
            else if (e.PropertyName == nameof(SplitTenderLine.Method))
            {
                method.SelectedItem = line.Method;
            }
            else if (e.PropertyName == nameof(SplitTenderLine.AmountText))
            {
                amount.Text = line.AmountText ?? string.Empty;
            }
        };

        return row;
    }
}
