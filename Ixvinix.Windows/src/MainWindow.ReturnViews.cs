/*
 * Builds the returns part of the main window: click handlers that load a sale or purchase return
 * and open its detail, the confirmation asked before a return is cancelled, the cards that make up
 * a return's detail, and the buttons that change lines on a return being entered. It also holds
 * the reorder screen's view model and turns its chosen lines into a new purchase. The cards share
 * three helpers: Caption for headings, Framed for the bordered frame, and Brush for theme brushes
 * looked up by key in the application resources. When returns change, the dashboard and the
 * pending count are reloaded.
 */
using System.Globalization;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Returns;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

// The two returns screens share the lookup, the list and the cards; only
// what they bring to the list and the word on the stock differs.
public sealed partial class MainWindow
{
    public ReorderViewModel Reorder { get; private set; } = null!;

    public StockAdjustmentsViewModel StockAdjustments { get; private set; } = null!;

    private void AttachReorderScreen(ReorderViewModel reorder) => Reorder = reorder;

    // Turns the chosen lines into a purchase without typing them in twice.
    private async void OnCreatePurchaseFromReorder(object sender, RoutedEventArgs e)
    {
        // Chosen reports a problem through its out parameter; when one is set, the handler stops
        // before navigating, so the cashier stays on the reorder screen.
        var chosen = Reorder.Chosen(out var problem);
        if (problem is not null)
        {
            return;
        }

        // If no Purchases navigation item is found, the selection stays as it is, but the purchase
        // is still begun and filled below.
        var item = NavItem("Purchases");
        if (item is not null)
        {
            MainNav.SelectedItem = item;
        }

        // The order matters: load first, then begin a fresh purchase, then add lines, so the lines
        // land on the new purchase.
        await Purchases.LoadAsync(CancellationToken.None);
        await Purchases.BeginPurchaseAsync();
        foreach (var row in chosen)
        {
            await Purchases.AddLineAsync(row.Item.Product);
            // After each add, the line is found again by product Uuid so its quantity can be set;
            // if no matching line exists, that row's quantity is skipped.
            var line = Purchases.Lines.FirstOrDefault(line => line.Product.Uuid == row.Item.Product.Uuid);
            if (line is not null)
            {
                // The reorder amount is written as editor text, formatted by
                // PurchaseLineEditor.Text.
                line.QuantityText = PurchaseLineEditor.Text(row.Order);
            }
        }
    }

    private async void OnSaleReturnRowClick(object sender, ItemClickEventArgs e)
    {
        if (e.ClickedItem is ReturnRow row)
        {
            // Both row handlers load the full view and then share ShowReturnDetailAsync; only the
            // isPurchase flag differs.
            var view = await Returns.ViewAsync(row);
            await ShowReturnDetailAsync(view, isPurchase: false);
        }
    }

    private async void OnPurchaseReturnRowClick(object sender, ItemClickEventArgs e)
    {
        if (e.ClickedItem is PurchaseReturnRow row)
        {
            var view = await PurchaseReturns.ViewAsync(row);
            await ShowReturnDetailAsync(view, isPurchase: true);
        }
    }

    /// <summary>
    /// Asks before a return of either kind is cancelled, saying what the cancel does; the reason
    /// typed, or null when the return is kept.
    /// </summary>
    private async Task<string?> AskCancelReturnAsync(string refund, string consequence)
    {
        // An untouched box yields an empty string, which still means the cancel was confirmed;
        // only null means the return is kept.
        var reason = new TextBox
        {
            PlaceholderText = "Why (optional)",
            AcceptsReturn = false,
        };
        // DefaultButton is Close, so pressing Enter keeps the return instead of cancelling it.
        var dialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = Strings.T("Cancel this return of {0}?", refund),
            Content = new StackPanel
            {
                Spacing = 8,
                Children =
                {
                    new TextBlock
                    {
                        Text = consequence,
                        TextWrapping = TextWrapping.Wrap,
                    },
                    reason,
                },
            },
            PrimaryButtonText = "Cancel return",
            CloseButtonText = "Keep it",
            DefaultButton = ContentDialogButton.Close,
        };
        // Any result other than Primary, including closing the dialog, returns null.
        if (await dialog.ShowAsync() != ContentDialogResult.Primary) return null;
        return reason.Text;
    }

    // The total alone, in the same colour card as the sale timeline's hero.
    private static Border Hero(ReturnView view)
    {
        var stack = new StackPanel { Spacing = 4 };
        stack.Children.Add(new TextBlock
        {
            FontSize = 13,
            Text = Strings.T("Refunded"),
            Foreground = Brush("TextOnAccentFillColorSecondaryBrush")
        });
        // The text on the accent background uses the TextOnAccent brushes so it stays readable
        // against the accent fill.
        stack.Children.Add(new TextBlock
        {
            FontSize = 26,
            FontWeight = Microsoft.UI.Text.FontWeights.SemiBold,
            Text = Format.Money(view.TotalRefund),
            Foreground = Brush("TextOnAccentFillColorPrimaryBrush")
        });
        // The number line is added only when the view has one.
        if (view.Number is { } number)
        {
            stack.Children.Add(new TextBlock
            {
                FontSize = 13,
                Text = number,
                IsTextSelectionEnabled = true,
                Foreground = Brush("TextOnAccentFillColorPrimaryBrush")
            });
        }

        // For example, a cancelled return that has not synced reads "Cancelled · Not synced yet"
        // after the day and time.
        var status = Strings.T(view.IsCancelled ? "Cancelled" : "Completed")
            + (view.IsPending ? " · " + Strings.T("Not synced yet") : string.Empty);
        stack.Children.Add(new TextBlock
        {
            FontSize = 12,
            Text = Format.DayAndTime(view.At) + " · " + status,
            Foreground = Brush("TextOnAccentFillColorSecondaryBrush")
        });

        return new Border
        {
            Padding = new Thickness(16),
            CornerRadius = new CornerRadius(8),
            Background = Brush("AccentFillColorDefaultBrush"),
            Child = stack
        };
    }

    // A captioned value, with an optional muted line beneath it.
    private static Border Card(string title, string value, string? detail = null)
    {
        var stack = new StackPanel { Spacing = 2 };
        stack.Children.Add(Caption(title));
        stack.Children.Add(new TextBlock
        {
            Text = value,
            TextWrapping = TextWrapping.Wrap,
            IsTextSelectionEnabled = true
        });
        // The muted line is added only when a detail is passed.
        if (detail is not null)
        {
            stack.Children.Add(new TextBlock
            {
                FontSize = 12,
                Text = detail,
                IsTextSelectionEnabled = true,
                Foreground = Brush("TextFillColorSecondaryBrush")
            });
        }

        return Framed(stack);
    }

    // The lines a return gave back, each with its quantity, price and total.
    private static Border Items(ReturnView view)
    {
        var stack = new StackPanel { Spacing = 8 };
        stack.Children.Add(Caption("Returned items"));
        // With no lines, a placeholder is shown but the card is still framed and returned.
        if (view.Lines.Count == 0)
        {
            stack.Children.Add(new TextBlock
            {
                Text = Strings.T("No items found"),
                Foreground = Brush("TextFillColorSecondaryBrush")
            });
        }

        foreach (var line in view.Lines)
        {
            var grid = new Grid { ColumnSpacing = 12 };
            // The name column takes the remaining width, and the total column sizes to its text on
            // the right.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var names = new StackPanel();
            names.Children.Add(new TextBlock
            {
                Text = line.Name,
                FontWeight = Microsoft.UI.Text.FontWeights.SemiBold,
                TextWrapping = TextWrapping.Wrap
            });
            // The muted line shows quantity with its unit times unit price; the total beside it is
            // line.Total as given and is not recomputed here.
            names.Children.Add(new TextBlock
            {
                FontSize = 12,
                Text = Format.Quantity(line.Quantity, line.UnitSymbol) + " × " + Format.Money(line.UnitPrice),
                Foreground = Brush("TextFillColorSecondaryBrush")
            });

            var total = new TextBlock
            {
                Text = Format.Money(line.Total),
                FontWeight = Microsoft.UI.Text.FontWeights.SemiBold,
                VerticalAlignment = VerticalAlignment.Center
            };
            Grid.SetColumn(total, 1);

            grid.Children.Add(names);
            grid.Children.Add(total);
            stack.Children.Add(grid);
        }

        return Framed(stack);
    }

    /// <summary>
    /// The text is translated before it is upper-cased in the current culture, so callers pass the
    /// untranslated key; CharacterSpacing is in thousandths of an em.
    /// </summary>
    private static TextBlock Caption(string text) => new()
    {
        FontSize = 11,
        FontWeight = Microsoft.UI.Text.FontWeights.SemiBold,
        CharacterSpacing = 40,
        Text = Strings.T(text).ToUpper(CultureInfo.CurrentCulture),
        Foreground = Brush("TextFillColorSecondaryBrush")
    };

    /// <summary>
    /// The shared bordered frame that Card and Items wrap their content in.
    /// </summary>
    private static Border Framed(UIElement child) => new()
    {
        Padding = new Thickness(14, 12, 14, 12),
        CornerRadius = new CornerRadius(8),
        BorderThickness = new Thickness(1),
        BorderBrush = Brush("CardStrokeColorDefaultBrush"),
        Background = Brush("CardBackgroundFillColorDefaultBrush"),
        Child = child
    };

    /// <summary>
    /// Looks up a theme brush by resource key and casts it.
    /// </summary>
    private static Brush Brush(string key) =>
        (Brush)Microsoft.UI.Xaml.Application.Current.Resources[key];

    /// <summary>
    /// Subscribed in AttachReturnsScreen; the dashboard reload finishes before the pending count is
    /// refreshed.
    /// </summary>
    private async void OnReturnsChanged(object? sender, EventArgs e)
    {
        await Dashboard.LoadAsync(CancellationToken.None);
        await Shell.RefreshPendingAsync();
    }

    /// <summary>
    /// ClickedItem is cast with as, so a clicked item that is not a ProductSummary reaches AddLine
    /// as null.
    /// </summary>
    private void OnReturnResultClick(object sender, ItemClickEventArgs e) =>
        Returns.AddLine(e.ClickedItem as ProductSummary);

    private void OnIncrementReturnLine(object sender, RoutedEventArgs e)
    {
        // The row comes from the button's DataContext; clicks from elements without a
        // ReturnLineEditor context are ignored.
        if (sender is FrameworkElement { DataContext: ReturnLineEditor row })
        {
            row.AddOne();
        }
    }

    private void OnDecrementReturnLine(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: ReturnLineEditor row })
        {
            row.RemoveOne();
        }
    }

    private void OnRemoveReturnLine(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: ReturnLineEditor row })
        {
            // Removal goes through the view model's command, while the plus and minus buttons call
            // the row directly.
            Returns.RemoveLineCommand.Execute(row);
        }
    }
}
