using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows
{
    public sealed partial class MainWindow
    {
        /// <summary>
        /// Builds the visual for one purchase row.
        /// </summary>
        private static Grid CreatePurchaseRowView(PurchaseRow row)
        {
            var grid = new Grid();
            if (row is null)
            {
                return grid;
            }

            AutomationProperties.SetName(grid, row.Reference ?? string.Empty);

            var owed = Cell(row.OwedText);
            owed.Foreground = Format.ShortBrush(row.Owes);

            var edit = new Button
            {
                Visibility = Format.AllowedAnd(row.IsEditable, "UPDATE_PURCHASES")
            };

            var pending = new TextBlock
            {
                Visibility = row.IsPending ? Visibility.Visible : Visibility.Collapsed
            };

            PlaceInColumn(grid, Cell(row.When));
            PlaceInColumn(grid, Cell(row.Reference));
            PlaceInColumn(grid, Cell(row.SupplierName));
            PlaceInColumn(grid, Cell(row.ItemsText));
            PlaceInColumn(grid, Cell(row.UnitsText));
            PlaceInColumn(grid, Cell(row.TotalText));
            PlaceInColumn(grid, Cell(row.PaidText));
            PlaceInColumn(grid, owed);
            PlaceInColumn(grid, edit);
            PlaceInColumn(grid, Cell(row.StatusText));
            PlaceInColumn(grid, pending);
            return grid;
        }

        /// <summary>
        /// Builds the visual for one dead-stock row.
        /// </summary>
        private static Grid CreateDeadStockRowView(DeadStockRow row)
        {
            var grid = new Grid();
            if (row is null)
            {
                return grid;
            }

            PlaceInColumn(grid, Cell(row.TiedUp));
            PlaceInColumn(grid, Cell(row.Name));
            PlaceInColumn(grid, Cell(row.Stock));
            return grid;
        }

        /// <summary>
        /// Builds the visual for one product report row.
        /// </summary>
        private static Grid CreateProductReportRowView(ProductReportRow row)
        {
            var grid = new Grid();
            if (row is null)
            {
                return grid;
            }

            var lossProfit = Cell(row.Profit);
            lossProfit.Visibility = row.IsLoss ? Visibility.Visible : Visibility.Collapsed;

            var profit = Cell(row.Profit);
            profit.Visibility = Format.WhenFalse(row.IsLoss);

            PlaceInColumn(grid, Cell(row.Revenue));
            PlaceInColumn(grid, lossProfit, profit);
            PlaceInColumn(grid, Cell(row.Margin));
            PlaceInColumn(grid, Cell(row.Name));
            PlaceInColumn(grid, Cell(row.Sold));
            return grid;
        }

        private static TextBlock Cell(string text)
        {
            return new TextBlock { Text = text ?? string.Empty };
        }

        private static void PlaceInColumn(Grid grid, params FrameworkElement[] cells)
        {
            int column = grid.ColumnDefinitions.Count;
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            foreach (var cell in cells)
            {
                Grid.SetColumn(cell, column);
                grid.Children.Add(cell);
            }
        }
    }
}
