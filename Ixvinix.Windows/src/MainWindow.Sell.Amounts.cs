/*
 * Gathers several main-window helpers: a builder for one row of a text table, the account and
 * plans load, the Sell screen's measured-amount dialog, and buttons that edit portions and line
 * amounts. OnAmountRequested is guarded by a flag so that only one amount dialog is open at a
 * time. It then either updates an existing cart line or adds a new one, and afterwards returns
 * focus to the search box. LoadAccountAndPlansAsync loads the account first, because whether
 * devices and plans load depends on what the account reports.
 */
using Microsoft.UI.Text;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Windows.ViewModels;
using Ixvinix.Windows.Localization;
using Velopack;
using Windows.Storage;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    private static Grid Row(GridLength[] widths, bool header, bool striped, string[] cells)
    {
        // Header rows get taller padding, a secondary fill and rounded top corners, while body
        // rows are filled only when striped, which gives alternating bands.
        var grid = new Grid
        {
            ColumnSpacing = 12,
            Padding = new Thickness(10, header ? 8 : 6, 10, header ? 8 : 6),
            Background = header
                ? Brush("CardBackgroundFillColorSecondaryBrush")
                : striped ? Brush("SubtleFillColorSecondaryBrush") : null,
            CornerRadius = header ? new CornerRadius(6, 6, 0, 0) : default,
        };
        foreach (var width in widths)
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = width });

        // With six cells, indices 3 and 4 align right and 0 to 2 and the last one, 5, stay left;
        // with four or fewer cells none align right.
        for (var i = 0; i < cells.Length; i++)
        {
            // From the fourth column up to the one before the last, cells align right.
            var right = i >= 3 && i < cells.Length - 1;
            // The first column is semibold in every row, and its text can be selected only in body
            // rows.
            var cell = new TextBlock
            {
                Text = cells[i],
                TextTrimming = TextTrimming.CharacterEllipsis,
                HorizontalAlignment = right ? HorizontalAlignment.Right : HorizontalAlignment.Left,
                FontSize = header ? 12 : 14,
                FontWeight = header || i == 0 ? FontWeights.SemiBold : FontWeights.Normal,
                Foreground = Brush(header ? "TextFillColorSecondaryBrush" : "TextFillColorPrimaryBrush"),
                IsTextSelectionEnabled = !header && i == 0,
            };
            Grid.SetColumn(cell, i);
            grid.Children.Add(cell);
        }

        return grid;
    }

    public PlansViewModel Plans { get; private set; } = null!;

    private async Task LoadAccountAndPlansAsync()
    {
        await Account.LoadAsync();
        // Devices are loaded only when the account load reports an existing account.
        if (Account.HasAccount)
            Devices.LoadAsync();

        // Plans are shown only to accounts that may see the subscription, and only when signed in.
        if (!Account.CanSeeSubscription || !Shell.Session.IsSignedIn)
            return;

        // The plan name is null when the session has no plan; a fixed currency code is set before
        // the plans load.
        Plans.CurrentPlanName = Shell.Session.Plan?.Name;
        Plans.Currency = "TZS";
        await Plans.LoadAsync();
    }

    private async void OnAmountRequested(object? sender, AmountRequest request)
    {
        // A request that arrives while a dialog is already open is dropped, not queued.
        if (_amountDialogOpen)
            return;

        _amountDialogOpen = true;
        try
        {
            // For a new line, the quantity already in the cart for this product is summed and
            // passed to the editor, so lines of 0.5 and 1.25 give 1.75; when an existing line is
            // edited the value is 0.
            var already = request.Line is null
                ? Sell.Cart.Where(line => line.ProductUuid == request.Product.Uuid).Sum(line => line.Quantity)
                : 0;

            var editor = new PortionAmountViewModel(request.Product, request.Line, already);
            var chosen = await AskAmountAsync(editor);
            // A null result means the dialog was dismissed, and the finally block still clears the
            // flag and refocuses the search box.
            if (chosen is null)
                return;

            if (request.Line is not null)
                SellViewModel.SetMeasuredAmount(request.Line, chosen.Quantity, chosen.FixedPrice);
            else
            {
                Sell.AddMeasured(request.Product, chosen.Quantity, chosen.FixedPrice);
                // The search term is cleared only after a new line is added; editing an existing
                // line leaves the search as it was.
                Sell.SearchTerm = string.Empty;
            }
        }
        finally
        {
            // This runs on every exit, including the early return and any exception, so the flag
            // cannot stay set and block later requests.
            _amountDialogOpen = false;

            // Ready for the next scan.
            SellSearchBox.Focus(FocusState.Programmatic);
        }
    }

    private void OnEditPortion(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: PortionRow row })
            Editor.EditPortion(row);
    }

    private void OnRemovePortion(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: PortionRow row })
            Editor.RemovePortion(row);
    }

    private void OnEditLineAmount(object sender, RoutedEventArgs e)
    {
        // Unlike the other handlers, this one takes the line from the button's Tag rather than its
        // DataContext.
        if (sender is Button { Tag: SellLine line })
            Sell.EditAmountCommand.Execute(line);
    }
}
