/*
 * Exercises counter work beyond a plain sale: customer returns, quotations and their hand-off to
 * the sell screen, shift cash counts and history, and the home dashboard. Each test starts its own
 * till and opens a shop through the Shop helper, which supplies Rice 5kg and the shift, sell and
 * history screens used here. Screen view models are taken from the till, pointed at the shop and
 * user 0, loaded and driven through their commands. Assertions read the display strings and totals
 * the screens would show. The figures trace from Rice 5kg selling at 12,000 with a cost of 9,000,
 * as the refund, quotation and dashboard numbers bear out.
 */
using System.Globalization;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Sales;
using Ixvinix.Application.Shifts;
using Ixvinix.Domain.Pricing;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Tests.Jobs;

/// <summary>Returns, quotations, shifts and the home dashboard.</summary>
public sealed partial class SellingJobTests
{
    /// <summary>
    /// Two Rice 5kg at 12,000 make a 24,000 refund, paid as Cash and marked Completed. Cancelling
    /// keeps the row, changes its status and puts the cancel reason after the status in ReasonText.
    /// </summary>
    [Fact]
    public async Task A_customer_return_is_recorded_against_the_open_shift_and_can_be_cancelled()
    {
        await using var till = await Till.StartAsync();
        var shop = await Shop.OpenAsync(till);
        await shop.Customers.CreateAsync(shop.Uuid, new CustomerDraft("Juma Ali", null, null, null));
        await shop.OpenShiftAsync();
        var returns = till.Get<ReturnsViewModel>();
        (returns.ShopUuid, returns.UserId) = (shop.Uuid, 0);
        await returns.LoadCommand.ExecuteAsync(null);

        await returns.BeginReturnCommand.ExecuteAsync(null);
        returns.SelectedCustomer = returns.Customers.Single(c => c.Name == "Juma Ali");
        returns.AddLine(returns.SearchResults.Single(p => p.Name == "Rice 5kg"));
        returns.Lines[0].QuantityText = "2";
        // A return is saved with a reason; the first listed reason is used and echoed back on the
        // row.
        returns.SelectedReason = returns.Reasons[0];
        await returns.SaveReturnCommand.ExecuteAsync(null);

        Assert.Null(returns.FormError);
        var row = Assert.Single(returns.Rows);
        Assert.Equal(("Juma Ali", "24,000", "Cash", "Completed", returns.Reasons[0]), (row.Who, row.Refund, row.MethodText, row.StatusText, row.ReasonText));
        var view = (await returns.ViewAsync(row))!;
        Assert.Equal(("Juma Ali", 24_000m), (view.PartyName, view.TotalRefund));
        Assert.Equal([("Rice 5kg", 2m)], view.Lines.Select(l => (l.Name, l.Quantity)));
        Assert.True(await returns.CancelReturnAsync(row, "Rung up twice"));
        Assert.Equal(("Cancelled", "Cancelled — Rung up twice"), (returns.Rows.Single().StatusText, returns.Rows.Single().ReasonText));
    }

    /// <summary>
    /// The first quote has a default quantity of one at the typed 11,500 and a date of yesterday,
    /// so after the reload it shows as Expired. The second keeps the list price: 3 × 12,000 less
    /// the 1,000 discount is 35,000.
    /// </summary>
    [Fact]
    public async Task A_quotation_is_written_edited_sent_and_deleted_and_one_past_its_date_expires()
    {
        await using var till = await Till.StartAsync();
        var shop = await Shop.OpenAsync(till);
        var quotations = await shop.QuotationsAsync();

        await quotations.BeginQuoteCommand.ExecuteAsync(null);
        quotations.AddLine(quotations.SearchResults.Single(p => p.Name == "Rice 5kg"));
        quotations.Lines[0].UnitPriceText = "11500";
        quotations.ValidUntil = DateTimeOffset.Now.AddDays(-1);
        await quotations.SaveCommand.ExecuteAsync(null);
        await quotations.LoadCommand.ExecuteAsync(null);
        var lapsed = Assert.Single(quotations.Rows);
        Assert.Equal(("Expired", "11,500"), (lapsed.Status, lapsed.Total));

        await quotations.BeginQuoteCommand.ExecuteAsync(null);
        quotations.AddLine(quotations.SearchResults.Single(p => p.Name == "Rice 5kg"));
        await quotations.SaveCommand.ExecuteAsync(null);
        // Both quotes are listed, so the new one is found as the row that is not the expired
        // quote.
        var quote = quotations.Rows.Single(r => r.Quote.Uuid != lapsed.Quote.Uuid);
        await quotations.EditAsync(quote);
        quotations.Lines[0].QuantityText = "3";
        quotations.DiscountText = "1000";
        await quotations.SaveCommand.ExecuteAsync(null);
        // SetStatusAsync takes the lower-case status key, while the row shows it capitalised.
        await quotations.SetStatusAsync(quotations.Rows.Single(r => r.Quote.Uuid == quote.Quote.Uuid), "sent");

        var sent = quotations.Rows.Single(r => r.Quote.Uuid == quote.Quote.Uuid);
        Assert.Equal(("Sent", "35,000"), (sent.Status, sent.Total));
        await quotations.DeleteAsync(lapsed);
        Assert.Equal([quote.Quote.Uuid], quotations.Rows.Select(r => r.Quote.Uuid));
    }

    /// <summary>
    /// The quote is 2 × 11,500 less 1,000, which is 22,000. Ringing it up must carry that price,
    /// the discount and the customer into the sell screen. Selling it then marks the quote
    /// Accepted, records a 22,000 sale to Juma Ali and leaves 8 in stock.
    /// </summary>
    [Fact]
    public async Task A_quotation_rung_up_is_accepted_and_sold_at_its_quoted_price_to_its_customer()
    {
        await using var till = await Till.StartAsync();
        var shop = await Shop.OpenAsync(till);
        await shop.Customers.CreateAsync(shop.Uuid, new CustomerDraft("Juma Ali", null, null, null));
        await shop.OpenShiftAsync();
        var quotations = await shop.QuotationsAsync();
        await quotations.BeginQuoteCommand.ExecuteAsync(null);
        quotations.SelectedCustomer = quotations.Customers.Single(c => c.Name == "Juma Ali");
        quotations.AddLine(quotations.SearchResults.Single(p => p.Name == "Rice 5kg"));
        quotations.Lines[0].QuantityText = "2";
        quotations.Lines[0].UnitPriceText = "11500";
        quotations.DiscountText = "1000";
        await quotations.SaveCommand.ExecuteAsync(null);

        var sell = await shop.SellAsync();
        // What the window's OnQuoteRingUp does with the lines and the discount (the window can't be made here).
        quotations.RingUpRequested += (_, quote) =>
        {
            sell.ClearSale();
            foreach (var line in quote.Lines)
                sell.AddMeasured(QuotationsViewModel.ToProduct(line), line.Quantity, line.UnitPrice * line.Quantity);
            if (quote.Discount > 0)
                (sell.DiscountType, sell.DiscountText) = (DiscountType.Fixed, quote.Discount.ToString("0.##", CultureInfo.InvariantCulture));
            // A customer is chosen only when the quote's customer is in the quotations screen's
            // list.
            if (quotations.Customers.FirstOrDefault(c => c.Uuid == quote.CustomerUuid) is { } customer)
                sell.ChooseCustomer(customer);
        };
        await quotations.RingUpAsync(quotations.Rows.Single());
        // The cart total must match the quote before the sale is completed.
        Assert.Equal(quotations.Rows.Single().Quote.Total, sell.PayableTotal);
        await sell.CompleteSaleCommand.ExecuteAsync(null);

        Assert.Null(sell.ErrorMessage);
        Assert.Equal("Accepted", quotations.Rows.Single().Status);
        var sale = await shop.ShowOnlySaleAsync();
        Assert.Equal(("Juma Ali", 22_000m), (sale.Sale.CustomerName, sale.Sale.TotalAmount));
        Assert.Equal(8m, await shop.StockAsync("Rice 5kg"));
    }

    /// <summary>
    /// The cashier opens with a 5,000 float and makes no sales, so 5,000 is expected. The other
    /// till's shift is opened straight through the repository for user 7. It expects its 2,000
    /// float and is closed with 2,000 counted.
    /// </summary>
    [Fact]
    public async Task A_cashier_counts_out_her_shift_an_owner_closes_another_tills_and_the_history_shows_both()
    {
        await using var till = await Till.StartAsync();
        var shop = await Shop.OpenAsync(till);
        await shop.OpenShiftAsync("5000");
        // Another cashier opened a shift on another till of the shop.
        await till.Get<IShiftRepository>().OpenShiftAsync(shop.Uuid, 7, "Neema", 2_000, null);
        var shift = shop.Shift;
        await shift.LoadCommand.ExecuteAsync(null);
        Assert.Equal("TZS 5,000", shift.ExpectedCashDisplay);

        var other = Assert.Single(shift.OtherOpenShifts);
        Assert.Equal(2_000m, await shift.ExpectedCashAsync(other));
        await shift.CloseOthersAsync(other, 2_000, null);
        Assert.False(shift.HasOtherOpenShifts);
        shift.ClosingCashText = "4500";
        await shift.CloseCommand.ExecuteAsync(null);
        Assert.False(shift.IsOpen);

        var history = till.Get<ShiftHistoryViewModel>();
        (history.ShopUuid, history.Session) = (shop.Uuid, SessionState.LocalOwner);
        await history.LoadCommand.ExecuteAsync(null);
        // Ordering on whether Staff is Neema puts false first, so the owner's row, shown as You,
        // comes before Neema's whatever order the history returns.
        Assert.Equal(
            [("You", "Float 5,000 · counted 4,500"), ("Neema", "Float 2,000 · counted 2,000")],
            history.Rows.OrderBy(r => r.Staff == "Neema").Select(r => (r.Staff, r.Detail)));
        Assert.All(history.Rows, r => Assert.True(r.IsClosed));
    }

    /// <summary>
    /// The float is 5,000, and the first sale keeps 12,000 after giving 8,000 change from 20,000. A
    /// second sale of two items, 24,000, is cancelled as resalable, and one Rice 5kg is returned.
    /// The shift ends with 500 in cash sales, 5,500 expected, and the 12,000 return listed as an
    /// outflow.
    /// </summary>
    [Fact]
    public async Task The_shift_expects_the_cash_kept_less_change_a_cancelled_sales_refund_and_a_cash_return()
    {
        await using var till = await Till.StartAsync();
        var shop = await Shop.OpenAsync(till);
        await shop.OpenShiftAsync("5000");
        var sell = await shop.SellAsync();
        sell.AddOrIncrement(sell.SearchResults.Single(p => p.Name == "Rice 5kg"));
        sell.TenderedText = "20000";
        await sell.CompleteSaleCommand.ExecuteAsync(null);
        await shop.RingUpAsync(2);
        var history = await shop.HistoryAsync();
        await history.SelectAsync(history.Sales!.Single(s => s.TotalAmount == 24_000m));
        Assert.Null(await history.CancelSaleAsync(resalable: true, "Customer changed mind", 500));
        var returns = till.Get<ReturnsViewModel>();
        (returns.ShopUuid, returns.UserId) = (shop.Uuid, 0);
        await returns.LoadCommand.ExecuteAsync(null);
        await returns.BeginReturnCommand.ExecuteAsync(null);
        returns.AddLine(returns.SearchResults.Single(p => p.Name == "Rice 5kg"));
        returns.SelectedReason = returns.Reasons[0];
        await returns.SaveReturnCommand.ExecuteAsync(null);
        Assert.Null(returns.FormError);

        // The shift screen is reloaded so that its figures take in the sales, the cancel and the
        // return.
        await shop.Shift.LoadCommand.ExecuteAsync(null);
        Assert.Equal(("TZS 500", "TZS 5,500"), (shop.Shift.CashSalesDisplay, shop.Shift.ExpectedCashDisplay));
        Assert.Contains(shop.Shift.Movement!.Entries, e => (e.IsOutflow, e.Amount) == (true, 12_000m));
    }

    /// <summary>
    /// Two Rice 5kg give 24,000 in revenue against 18,000 in cost, so gross and net profit are both
    /// 6,000 with no expenses. The margin is 6,000 over 24,000, which is 25.0%. Cash in hand adds
    /// the 5,000 float to the 24,000 taken, giving 29,000.
    /// </summary>
    [Fact]
    public async Task The_home_dashboard_shows_the_days_takings_profit_best_seller_and_cash_in_the_drawer()
    {
        await using var till = await Till.StartAsync();
        var shop = await Shop.OpenAsync(till);
        await shop.OpenShiftAsync("5000");
        await shop.RingUpAsync(2);
        var dashboard = till.Get<DashboardViewModel>();
        (dashboard.ShopUuid, dashboard.UserId, dashboard.Session) = (shop.Uuid, 0, SessionState.LocalOwner);

        await dashboard.LoadCommand.ExecuteAsync(null);
        Assert.Equal(("Today", "TZS 6,000", "TZS 29,000"), (dashboard.PeriodLabel, dashboard.NetProfit, dashboard.CashInHand));
        Assert.Equal(
            [("Revenue", "TZS 24,000"), ("Cost of goods", "TZS 18,000"), ("Gross profit", "TZS 6,000"), ("Gross margin", "25.0%"), ("Expenses", "TZS 0"), ("Sales", "1")],
            dashboard.Metrics.Select(m => (m.Label, m.Value)));
        Assert.Equal("Rice 5kg", Assert.Single(dashboard.TopProducts).Name);
        // The period name is passed as the command parameter. Today's sale also falls within this
        // month, so revenue stays the same.
        await dashboard.SetPeriodCommand.ExecuteAsync("Monthly");
        Assert.Equal(("This month", "TZS 24,000"), (dashboard.PeriodLabel, dashboard.Metrics[0].Value));
    }
}
