namespace Ixvinix.Application.Sales;

using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Shifts;
using Ixvinix.Domain.Pricing;
using Ixvinix.Domain.Receipts;
using Ixvinix.Domain.Loyalty;
using Ixvinix.Domain.Sales;

/// <summary>Completes a sale — the one place the three ports meet.</summary>
/// <remarks>
/// <para>
/// <b>Write first, print second.</b> The order is the whole reason a till never loses a sale.
/// The paper is the customer's copy and proof of purchase, but it is not the record: if the
/// machine dies between "printed" and "stored", a printed receipt with no sale behind it is the
/// worst possible state, and the only fix is refunding goods that left the building. Saving first
/// means a crash costs, at worst, a reprint — and the saved sale is always recoverable, because
/// the receipt can be rebuilt from it. So the sale is committed before one line is printed, and
/// a jammed printer fails a sale that has already been made, never one that might not have been.
/// </para>
/// </remarks>
/// <example>
/// Completing the cart <i>is</i> the sale — there is no separate "save" step.
/// <code>
/// var result = await _completeSale.HandleAsync(new CompleteSaleRequest
/// {
///     ShopUuid  = request.ShopUuid,
///     UserId    = Session.User!.Id,
///     Lines     = [.. Cart.Lines.Select(l => l.ToRequest())],
///     Tenders   = Payments.Tenders,
///     ShopName  = Session.Settings.ShopName,
/// });
/// if (result.Succeeded) RearmForNextSale(result);
/// </code>
/// </example>
public sealed class CompleteSaleHandler
{
    private readonly ISaleWriter _writer;
    private readonly IReceiptPrinter _printer;
    private readonly ICashDrawer _drawer;
    private readonly IClock _clock;
    private readonly IShiftRepository _shifts;
    private readonly ISaleChanges? _changes;
    private readonly IReceiptHeader? _header;

    /// <summary>
    /// Creates the handler over its three hardware ports, the clock, and the shift lookup that
    /// guards the front door. <paramref name="changes"/> is what lets the till edit a completed
    /// sale; <paramref name="header"/> supplies the stored receipt branding.
    /// </summary>
    public CompleteSaleHandler(
        ISaleWriter writer,
        IReceiptPrinter printer,
        ICashDrawer drawer,
        IClock clock,
        IShiftRepository shifts,
        ISaleChanges? changes = null,
        IReceiptHeader? header = null)
    {
        _changes = changes;
        _header = header;
        _writer = writer;
        _printer = printer;
        _drawer = drawer;
        _clock = clock;
        _shifts = shifts;
    }

    /// <summary>Runs the whole completion story for one order.</summary>
    /// <example>
    /// A paid-in-full sale asks nothing of the customer record, so a walk-in never needs a name.
    /// <code>
    /// var result = await _completeSale.HandleAsync(new CompleteSaleRequest
    /// {
    ///     ShopUuid = request.ShopUuid,
    ///     UserId   = Session.User!.Id,
    ///     Lines    = cart.Lines.Select(l => l.ToRequest()).ToArray(),
    ///     Tenders  = new[] { new TenderRequest { MethodName = "Cash", Amount = 250m } },
    /// });
    /// if (result.Succeeded) ShowChange(result.Receipt);
    /// </code>
    /// </example>
    public async Task<CompleteSaleResult> HandleAsync(CompleteSaleRequest request, CancellationToken cancellationToken = default)
    {
        // A null request throws instead of returning a failed result, unlike every other rejected
        // input.
        ArgumentNullException.ThrowIfNull(request);

        if (request.Lines.Count == 0)
        {
            return CompleteSaleResult.Failed("Add something to the sale first.");
        }

        if (request.Tenders.Count == 0)
        {
            return CompleteSaleResult.Failed("Take a payment before completing the sale.");
        }

        // A shift must be open. This is the last place a sale is written, so it is the last
        // place the check can sit.
        ShiftInfo? open = await _shifts.GetOpenShiftAsync(request.ShopUuid, request.UserId, cancellationToken).ConfigureAwait(false);
        // With no open shift for this shop and user, nothing is calculated or written.
        if (open is null)
        {
            return CompleteSaleResult.Failed("Open a shift before selling.");
        }

        // The one calculation, from the shared cart calculator.
        CartTotals totals = CartCalculator.Calculate(
            request.Lines.Select(line => line.Pricing),
            request.DiscountValue,
            request.DiscountType,
            TotalTaxRate(request.Taxes));

        // Points are what cut the total, because that is the promise a customer believes.
        int redeemed = LoyaltyPolicy.EffectiveRedeem(
            request.RedeemPoints,
            LoyaltyPolicy.MaxRedeemable(totals.GrandTotal, request.CustomerPoints, request.CustomerName));
        // The amount still owed is worked out from the total after points are taken off, so the
        // payment checks below compare tenders against the reduced figure.
        decimal payable = LoyaltyPolicy.PayableTotal(totals.GrandTotal, redeemed);

        // What is recorded as paid is the sum of the tenders.
        decimal paid = request.Tenders.Sum(t => t.Amount);

        // A customer in the loyalty scheme may hand over nothing now; a walk-in must pay something.
        if (paid <= 0m && !LoyaltyPolicy.ParticipatesInLoyalty(request.CustomerName))
        {
            return CompleteSaleResult.Failed("Take a payment before completing the sale.");
        }

        // Anything tendered above the payable total is not recorded as paid. For example, with
        // payable 230 and 250 tendered, applied is 230 and due is 0. The extra 20 reappears as
        // change on the receipt.
        decimal applied = Math.Min(paid, payable);
        // This is clamped at zero, so an overpayment can never produce a negative balance.
        decimal due = Math.Max(0m, payable - applied);

        // A walk-in cannot owe a balance; this is the last place it can be caught.
        if (due > 0m && !LoyaltyPolicy.ParticipatesInLoyalty(request.CustomerName))
        {
            return CompleteSaleResult.Failed(
                "A walk-in customer cannot owe a balance. Take the full amount, or attach a customer.");
        }

        DateTimeOffset at = _clock.Now;
        // The number comes from the shop name and the completion time. It is taken from the same
        // instant that is stored on the sale.
        string number = SaleNumber.For(request.ShopName, at);

        SaleToWrite sale = new()
        {
            // Assigned here, once, and carried on the record itself.
            Uuid = Guid.NewGuid().ToString(),
            SaleNumber = number,
            ShopUuid = request.ShopUuid,
            CustomerUuid = request.CustomerUuid,
            At = at,
            Totals = totals,
            PayableTotal = payable,
            AmountPaid = applied,
            AmountDue = due,
            PaymentStatus = PaymentStatusFor(applied, due),

            // The first tender's method stays on the row; every tender is written alongside.
            PrimaryMethodName = request.Tenders[0].MethodName,
            DiscountType = totals.DiscountAmount > 0m ? request.DiscountType : null,
            Lines = request.Lines,
            Tenders = NetOfChange(request.Tenders, paid - applied),
            Taxes = TaxRows(request.Taxes, totals),
            RedeemedPoints = redeemed,
            EarnedPoints = LoyaltyPolicy.PointsEarned(payable, request.CustomerName),
        };

        // Nothing before this write touches hardware. If it fails, the method returns without
        // printing or opening the drawer, so a refused sale leaves no paper and no open till.
        SaleWriteResult written = await _writer.WriteAsync(sale, cancellationToken).ConfigureAwait(false);
        if (!written.Succeeded)
        {
            return CompleteSaleResult.Failed(written.Error ?? "The sale could not be saved.");
        }

        // Branding resolves first, so the receipt is built exactly once. It is only looked up
        // when the request carries no shop of its own.
        ReceiptBranding? branding = request.ReceiptShop is null
            ? _header is null
                ? null
                : await _header.ForShopAsync(request.ShopUuid, cancellationToken).ConfigureAwait(false)
            : null;
        Receipt receipt = BuildReceipt(request, sale, totals, redeemed, branding);

        // The paper is produced only after the row is committed — a jammed printer fails a sale
        // that already exists, never one that might not. The drawer is opened after the print
        // either way.
        string? printError = await PrintAsync(receipt, cancellationToken).ConfigureAwait(false);

        // Succeeded is true once the write has gone through, even when PrintError is set. A print
        // failure never reports the sale as lost.
        return new CompleteSaleResult
        {
            Succeeded = true,
            SaleUuid = sale.Uuid,
            SaleNumber = number,
            Receipt = receipt,
            PrintError = printError,
        };
    }

    /// <summary>Edits a completed sale, keeping its uuid.</summary>
    /// <remarks>
    /// <para>
    /// <see cref="HandleAsync"/> cannot be reused here: that path mints a new sale number. An
    /// edit is not a new sale, so the number is left empty and the change port keeps the original.
    /// </para>
    /// <para>
    /// There is deliberately no printing on the edit path at all: a receipt is never silently
    /// reprinted when a sale changes.
    /// </para>
    /// </remarks>
    /// <example>
    /// Raising a quantity sends the whole corrected sale under the same uuid.
    /// <code>
    /// var result = await _completeSale.UpdateAsync(sale.Uuid, new CompleteSaleRequest
    /// {
    ///     ShopUuid = sale.ShopUuid, UserId = Session.User!.Id,
    ///     Lines = new[] { new SaleLineRequest { ProductUuid = sale.Lines[0].ProductUuid,
    ///                                           Pricing = new CartLine { UnitPrice = sale.Lines[0].SellingPrice,
    ///                                                                    Quantity = 3 } } },
    ///     Tenders = new[] { new TenderRequest { MethodName = sale.PrimaryMethodName,
    ///                                           Amount = sale.PayableTotal } },
    /// });
    /// </code>
    /// </example>
    public async Task<CompleteSaleResult> UpdateAsync(string saleUuid, CompleteSaleRequest request, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(request);

        // Without a change port this till cannot edit sales. The check comes before any
        // validation, so every edit is refused in the same way.
        if (_changes is null)
        {
            return CompleteSaleResult.Failed("Sales cannot be edited on this till.");
        }

        if (request.Lines.Count == 0)
        {
            return CompleteSaleResult.Failed("A sale needs at least one item. Cancel it instead.");
        }

        if (request.Tenders.Count == 0)
        {
            return CompleteSaleResult.Failed("Choose how it was paid.");
        }

        // Points do not count against the new total. Refusing a walk-in the gap mirrors HandleAsync.
        CartTotals totals = CartCalculator.Calculate(
            request.Lines.Select(line => line.Pricing),
            request.DiscountValue,
            request.DiscountType,
            TotalTaxRate(request.Taxes));
        // Nothing is redeemed on an edit, so the payable amount is the full grand total. No
        // redeemed or earned points are written with the replacement.
        decimal payable = totals.GrandTotal;
        decimal paid = request.Tenders.Sum(t => t.Amount);
        decimal applied = Math.Min(paid, payable);
        decimal due = Math.Max(0m, payable - applied);

        // Unlike completion, an edit has no separate check for a zero tender. A loyalty customer
        // can end up fully unpaid, and a walk-in is refused only through the balance check.
        if (due > 0m && !LoyaltyPolicy.ParticipatesInLoyalty(request.CustomerName))
        {
            return CompleteSaleResult.Failed(
                "A walk-in customer cannot owe a balance. Take the full amount, or attach a customer.");
        }

        SaleToWrite sale = new()
        {
            Uuid = saleUuid,
            SaleNumber = string.Empty,
            ShopUuid = request.ShopUuid,
            CustomerUuid = request.CustomerUuid,
            At = _clock.Now,
            Totals = totals,
            PayableTotal = payable,
            AmountPaid = applied,
            AmountDue = due,
            PaymentStatus = PaymentStatusFor(applied, due),

            PrimaryMethodName = request.Tenders[0].MethodName,
            DiscountType = totals.DiscountAmount > 0m ? request.DiscountType : null,
            Lines = request.Lines,
            Tenders = NetOfChange(request.Tenders, paid - applied),
            Taxes = TaxRows(request.Taxes, totals),
        };

        SaleChangeResult result = await _changes.ReplaceAsync(sale, cancellationToken).ConfigureAwait(false);

        // A successful edit returns no number, receipt or print error, because nothing is printed
        // on this path.
        return result.Succeeded
            ? new CompleteSaleResult { Succeeded = true, SaleUuid = saleUuid }
            : CompleteSaleResult.Failed(result.Error ?? "The sale could not be saved.");
    }

    /// <summary>
    /// The tenders as recorded: the change handed back comes off the last tender, where it was
    /// given (and off the one before it, should it be more than that tender).
    /// </summary>
    private static IReadOnlyList<TenderRequest> NetOfChange(IReadOnlyList<TenderRequest> tenders, decimal change)
    {
        TenderRequest[] net = [.. tenders];
        for (int i = net.Length - 1; i >= 0 && change > 0m; i--)
        {
            decimal taken = Math.Min(change, net[i].Amount);
            net[i] = net[i] with { Amount = net[i].Amount - taken };
            change -= taken;
        }

        return net;
    }

    /// <summary>The whole rate of a tax list as one percentage, which is how the engine takes it.</summary>
    private static decimal TotalTaxRate(IReadOnlyList<SaleTaxRequest> taxes) =>
        taxes.Sum(tax => tax.RatePercent);

    /// <summary>Each tax's own slice of the tax base, snapshotted with its name, so a later rate change cannot rewrite the sale.</summary>
    private static IReadOnlyList<SaleTaxRow> TaxRows(IReadOnlyList<SaleTaxRequest> taxes, CartTotals totals)
    {
        // Tax is charged on the discounted amount. For example, with subtotal 100, discount 10 and
        // a 16% tax, the row's amount is 90 × 0.16 = 14.4. Each tax is taken on the same base, so
        // taxes do not compound.
        decimal taxBase = totals.Subtotal - totals.DiscountAmount;

        return [.. taxes.Select(tax => new SaleTaxRow(
            tax.Uuid,
            tax.Name,
            tax.RatePercent,
            taxBase * (tax.RatePercent / 100m)))];
    }

    /// <summary>Drives the printer and then the drawer, and names whichever actually failed.</summary>
    /// <remarks>
    /// Wrapped in a guard anyway: a port is allowed to bubble an exception out, and correct here
    /// means the caller always hears about it.
    /// </remarks>
    private async Task<string?> PrintAsync(Receipt receipt, CancellationToken cancellationToken)
    {
        try
        {
            HardwareResult printed = await _printer.PrintAsync(receipt, cancellationToken).ConfigureAwait(false);

            // The drawer opens whether or not the print succeeded, so cash can still be put away
            // when the printer is jammed. When both fail, the print error is the one reported.
            HardwareResult drawer = await _drawer.OpenAsync(cancellationToken).ConfigureAwait(false);

            if (printed.Succeeded)
            {
                return drawer.Succeeded ? null : drawer.Error;
            }

            return printed.Error;
        }
        catch (Exception exception) when (exception is not OperationCanceledException)
        {
            return exception.Message;
        }
    }

    private static string PaymentStatusFor(decimal applied, decimal due)
    {
        // Nothing applied means "unpaid" even when nothing is due. A zero total with zero paid is
        // recorded as unpaid, not paid.
        if (applied <= 0m)
        {
            return "unpaid";
        }

        // A balance of up to 0.001 still counts as paid, which absorbs rounding left by the tax
        // split.
        return due <= 0.001m ? "paid" : "partial";
    }

    private static Receipt BuildReceipt(
        CompleteSaleRequest request,
        SaleToWrite sale,
        CartTotals totals,
        int redeemed,
        ReceiptBranding? branding)
    {
        decimal tendered = request.Tenders.Sum(t => t.Amount);
        // This is the overpayment that was held back from AmountPaid. With 250 tendered against
        // 230 applied, the change is 20.
        decimal change = tendered - sale.AmountPaid;

        // The stored footer is used only when branding was looked up, which happens only when the
        // request carried no shop of its own.
        string? footer = request.ReceiptFooter ?? branding?.Footer;

        return new Receipt
        {
            // The request's shop wins: it was filled in already, normally by the application
            // with the seller's own details. Without that, the stored header is the fallback,
            // and the constructed one the last resort on a till that has none.
            Shop = request.ReceiptShop
                ?? branding?.Shop
                ?? new ReceiptShop { Name = request.ShopName },
            SaleNumber = sale.SaleNumber,
            IssuedAt = sale.At,
            CashierName = request.CashierName,
            CustomerName = request.CustomerName,
            Lines = [.. request.Lines.Select(line => new ReceiptLine
            {
                Description = line.Description,
                Quantity = line.Pricing.Quantity,
                UnitPrice = line.Pricing.EffectiveUnitPrice,
                LineTotal = line.Pricing.Total,
                Unit = line.Unit,
            })],
            Subtotal = totals.Subtotal,
            DiscountTotal = totals.DiscountAmount,
            Taxes = [.. sale.Taxes.Select(tax => new ReceiptTax
            {
                // Named by rate as well, so a mixed bill reads as two charges a customer can
                // recognise instead of two lines they cannot tell apart.
                Label = $"{tax.Name} {tax.RatePercent:0.##}%",
                Amount = tax.Amount,
            })],
            Total = sale.PayableTotal,
            Payments = [.. request.Tenders.Select(tender => new ReceiptPayment
            {
                Method = tender.MethodName,
                Amount = tender.Amount,
            })],
            // Never negative.
            ChangeDue = change > 0m ? change : 0m,
            AmountPaid = sale.AmountPaid,
            AmountDue = sale.AmountDue,
            BrandingAllowed = request.BrandingAllowed,
            WhiteLabel = request.WhiteLabel,
            FooterText = redeemed > 0 ? $"{redeemed} points redeemed. {footer}".Trim() : footer,
        };
    }
}
