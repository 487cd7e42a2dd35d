/*
 * Hosts the quotations screen. Item clicks and line buttons edit the quotation being built, and
 * row buttons mark a saved quotation sent or declined, delete it or ring it up. Declining and
 * deleting ask for confirmation first, and ringing up asks only when the Sell screen's cart
 * already holds items. When the view model raises RingUpRequested, OnQuoteRingUp clears the Sell
 * screen's sale and rebuilds it from the quotation's lines, discount and customer. It then
 * switches navigation to Sell.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;
using Ixvinix.Windows.ViewModels;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows;

/// <summary>
/// Quotations prepared for a customer. Nothing here touches stock; ringing a quotation up
/// moves its lines into a new sale.
/// </summary>
public sealed partial class MainWindow
{
    public QuotationsViewModel Quotations { get; private set; } = null!;

    private void AttachQuotationsScreen(QuotationsViewModel quotations)
    {
        Quotations = quotations;
        // Only RingUpRequested is subscribed, so no other screen in the window is reloaded when
        // quotations change.
        Quotations.RingUpRequested += OnQuoteRingUp;
    }

    private void OnQuoteResultClick(object sender, ItemClickEventArgs e)
    {
        // A click on anything other than a ProductSummary passes null straight through to AddLine.
        Quotations.AddLine(e.ClickedItem as ProductSummary);
    }

    private void OnIncrementQuoteLine(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: QuoteLineEditor line })
            line.AddOne();
    }

    private void OnDecrementQuoteLine(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: QuoteLineEditor line })
            line.RemoveOne();
    }

    private void OnRemoveQuoteLine(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: QuoteLineEditor line })
            Quotations.RemoveLineCommand.Execute(line);
    }

    private async void OnEditQuoteClick(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement { DataContext: QuoteRow row })
            await Quotations.EditAsync(row);
    }

    private async void OnQuoteSentClick(object sender, RoutedEventArgs e)
    {
        // The status is passed as a literal string, and SetStatusAsync receives "sent" or
        // "declined" unchanged.
        if (sender is FrameworkElement { DataContext: QuoteRow row })
            await Quotations.SetStatusAsync(row, "sent");
    }

    private async void OnQuoteDeclinedClick(object sender, RoutedEventArgs e)
    {
        if (sender is not FrameworkElement { DataContext: QuoteRow row })
            return;

        var confirmed = await ConfirmAsync(
            Strings.T("Mark {0} declined?", row.Reference),
            "A declined quotation cannot be changed or rung up afterwards.",
            "Mark declined");

        if (confirmed)
            await Quotations.SetStatusAsync(row, "declined");
    }

    private async void OnDeleteQuoteClick(object sender, RoutedEventArgs e)
    {
        if (sender is not FrameworkElement { DataContext: QuoteRow row })
            return;

        var confirmed = await ConfirmAsync(
            Strings.T("Delete {0}?", row.Reference),
            "The quotation and its lines are removed from every device.",
            "Delete");

        if (confirmed)
            await Quotations.DeleteAsync(row);
    }

    private async void OnRingUpQuoteClick(object sender, RoutedEventArgs e)
    {
        if (sender is not FrameworkElement { DataContext: QuoteRow row })
            return;

        // Ringing up replaces whatever is being rung up — losing a half-entered sale to a
        // misclick on the list is the one thing this button must not do unasked.
        if (Sell.Cart.Count > 0 &&
            !await ConfirmAsync(
                "Replace the sale in progress?",
                "New Sale already has items in it. Ringing up this quotation clears them.",
                "Replace"))
        {
            // Turning down the replacement leaves both the cart and the quotation untouched.
            return;
        }

        // Reached only when the cart was empty or the user chose Replace.
        await Quotations.RingUpAsync(row);
    }

    private void OnQuoteRingUp(object? sender, (IReadOnlyList<Ixvinix.Application.Quotations.QuoteLine> Lines, string? CustomerUuid, decimal Discount) quote)
    {
        // Clearing first makes the sale hold only the quotation's lines; without it they would be
        // appended to whatever the cart already held.
        Sell.ClearSale();
        // Each line goes in as a measured amount with a fixed total of unit price times quantity,
        // so 2.5 at 4.00 is added with a total of 10.00.
        foreach (var line in quote.Lines)
            Sell.AddMeasured(QuotationsViewModel.ToProduct(line), line.Quantity, line.UnitPrice * line.Quantity);

        // The quote's discount comes off the sale as a fixed amount, as an edited sale's does.
        if (quote.Discount > 0)
        {
            Sell.DiscountType = Ixvinix.Domain.Pricing.DiscountType.Fixed;
            // Invariant culture with up to two decimals turns 12.5 into "12.5" and 10 into "10"; a
            // discount of zero or less skips this step entirely.
            Sell.DiscountText = quote.Discount.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture);
        }

        // The sale is linked to the quotation's customer when that record is known here.
        if (quote.CustomerUuid is { } uuid
            && System.Linq.Enumerable.FirstOrDefault(Quotations.Customers, customer => customer.Uuid == uuid) is { } customer)
        {
            // When no customer in Quotations.Customers has the matching Uuid, no customer is
            // chosen for the sale here.
            Sell.ChooseCustomer(customer);
        }

        // Navigation switches only after the sale is fully built, and when no Sell item is found
        // the window stays on the current page.
        if (NavItem("Sell") is { } sell)
            MainNav.SelectedItem = sell;
    }
}
