using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

/// <summary>The new-transfer dialog: the shop the stock goes to, and each line with its amount.</summary>
public static class TransferMenus
{
    /// <summary>
    /// The dialog, not yet shown. Choosing a shop sets its index at once; each line is drawn by
    /// <paramref name="rowFactory"/> beside a button wearing <paramref name="glyph"/> that takes it off
    /// the transfer. The primary button answers Primary; the caller sends the transfer then.
    /// </summary>
    public static ContentDialog Create(string title, string body, IReadOnlyList<string> shopLabels, int index,
        Action<int> setIndex, IList<TransferLineEditor> lines, string glyph, Func<TransferLineEditor, UIElement> rowFactory)
    {
        var shops = new ComboBox { Header = Strings.T("To"), ItemsSource = shopLabels, SelectedIndex = index, MinWidth = 240 };
        shops.SelectionChanged += (_, _) => setIndex(shops.SelectedIndex);

        var rows = new StackPanel { Spacing = 6 };
        foreach (var line in lines.ToList())
        {
            var remove = new Button { Content = new FontIcon { Glyph = glyph }, VerticalAlignment = VerticalAlignment.Bottom };
            var row = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8, Children = { rowFactory(line), remove } };
            remove.Click += (_, _) =>
            {
                lines.Remove(line);
                rows.Children.Remove(row);
            };
            rows.Children.Add(row);
        }

        return new ContentDialog
        {
            Title = title,
            Content = new ScrollViewer
            {
                Content = new StackPanel
                {
                    Spacing = 12,
                    Children = { new TextBlock { Text = body, TextWrapping = TextWrapping.Wrap }, shops, rows },
                },
            },
            PrimaryButtonText = Strings.T("Confirm transfer"),
            CloseButtonText = Strings.T("Not yet"),
            DefaultButton = ContentDialogButton.Primary,
        };
    }

    /// <summary>
    /// A line's name, what is on the shelf and its amount, which the spin buttons move by
    /// <paramref name="steps"/> at a time; the amount typed or stepped is the line's quantity.
    /// </summary>
    public static UIElement AmountRow(TransferLineEditor line, int steps)
    {
        var amount = new NumberBox
        {
            Header = line.Name,
            Value = (double)line.Quantity,
            Minimum = 0,
            SmallChange = steps,
            LargeChange = steps,
            SpinButtonPlacementMode = NumberBoxSpinButtonPlacementMode.Inline,
            MinWidth = 200,
        };
        // An empty box reports NaN; the quantity is left as it was then.
        amount.ValueChanged += (_, args) =>
        {
            if (!double.IsNaN(args.NewValue)) line.QuantityText = PurchaseLineEditor.Text((decimal)args.NewValue);
        };
        return new StackPanel { Spacing = 2, Children = { amount, new TextBlock { Text = line.StockText } } };
    }
}
