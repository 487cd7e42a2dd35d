/*
 * Builds the row templates for the sale history, product unit and payment method lists as
 * code-built Grid controls instead of XAML. Each factory creates its child controls once. The sale
 * and unit rows capture those controls in a DataContextChanged handler, which refills them
 * whenever the row gets a new item. So a single row instance can display different items over its
 * lifetime.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows
{
    public sealed partial class MainWindow
    {
        /// <summary>
        /// Text, accessibility name and badge visibility all come from the SaleHistoryEntry bound
        /// as DataContext, and are formatted through Format.
        /// </summary>
        private static Grid CreateSaleHistoryRow()
        {
            var row = new Grid();
            var dayAndTime = new TextBlock();
            var customer = new TextBlock();
            var items = new TextBlock();
            var total = new TextBlock();
            var saleName = new TextBlock();
            var cancelledBadge = new Border();
            var dueBadge = new Border();
            var amountDue = new TextBlock();
            // The amount text sits inside the due badge, so collapsing the badge hides the amount
            // with it.
            dueBadge.Child = amountDue;

            row.Children.Add(dayAndTime);
            row.Children.Add(customer);
            row.Children.Add(items);
            row.Children.Add(total);
            row.Children.Add(saleName);
            row.Children.Add(cancelledBadge);
            row.Children.Add(dueBadge);

            // The handler runs on every DataContext change, so a reused row is overwritten field
            // by field with the new sale's values.
            row.DataContextChanged += (sender, args) =>
            {
                // Null or any other item type returns early and leaves whatever the previous sale
                // wrote on screen.
                if (args.NewValue is not SaleHistoryEntry sale)
                {
                    return;
                }

                AutomationProperties.SetName(row, Format.SaleRow(sale.SaleName, sale.CreatedAt, sale.CustomerName, sale.TotalAmount));
                dayAndTime.Text = Format.DayAndTime(sale.CreatedAt);
                customer.Text = Format.Customer(sale.CustomerName);
                items.Text = Format.Items(sale.ItemCount);
                total.Text = Format.Money(sale.TotalAmount);
                saleName.Text = sale.SaleName;
                cancelledBadge.Visibility = sale.IsCancelled ? Visibility.Visible : Visibility.Collapsed;
                // The amount is written even when the badge is collapsed, so the text stays
                // current if the badge is later shown.
                dueBadge.Visibility = Format.WhenPositive(sale.AmountDue);
                amountDue.Text = Format.Money(sale.AmountDue);
            };

            return row;
        }

        private static Grid CreateUnitRow()
        {
            var row = new Grid();
            var nameText = new TextBlock();
            var symbolText = new TextBlock();
            var typeText = new TextBlock();
            var partsText = new TextBlock();
            var productsText = new TextBlock();
            var statusText = new TextBlock();
            // Button visibility is fixed once from Format.Allowed at creation and is not
            // re-evaluated when the bound unit changes.
            var editButton = new Button { Visibility = Format.Allowed("UPDATE_PRODUCTUNITS") };
            var deleteButton = new Button { Visibility = Format.Allowed("DELETE_PRODUCTUNITS") };

            row.Children.Add(nameText);
            row.Children.Add(symbolText);
            row.Children.Add(typeText);
            row.Children.Add(partsText);
            row.Children.Add(productsText);
            row.Children.Add(statusText);
            row.Children.Add(editButton);
            row.Children.Add(deleteButton);

            row.DataContextChanged += (sender, args) =>
            {
                if (args.NewValue is not UnitRow unit)
                {
                    return;
                }

                AutomationProperties.SetName(row, unit.Label);
                nameText.Text = unit.NameText;
                symbolText.Text = unit.SymbolText;
                typeText.Text = unit.TypeText;
                partsText.Text = unit.PartsText;
                productsText.Text = unit.ProductsText;
                statusText.Text = unit.StatusText;
                // Only the status text changes colour, chosen by the unit's IsOff flag.
                statusText.Foreground = Format.ShortBrush(unit.IsOff);
            };

            return row;
        }

        /// <summary>
        /// Adds three text blocks and three buttons with no DataContextChanged handler, so nothing
        /// in this method fills them from the bound item.
        /// </summary>
        private static Grid CreatePaymentMethodRow()
        {
            var row = new Grid();
            row.Children.Add(new TextBlock());
            row.Children.Add(new TextBlock());
            row.Children.Add(new TextBlock());
            row.Children.Add(new Button());
            row.Children.Add(new Button());
            row.Children.Add(new Button());
            return row;
        }
    }
}
