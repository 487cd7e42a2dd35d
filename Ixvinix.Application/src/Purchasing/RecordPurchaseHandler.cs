using Ixvinix.Application.Shifts;

namespace Ixvinix.Application.Purchasing;

/// <summary>
/// Records a purchase from a supplier, or corrects one. A new purchase needs a shift open at the
/// session shop: money is paid out for it, and money is tied to a shift. An edit carries no
/// cashier, so, like an expense edit, it goes to the store once the draft is valid.
/// </summary>
public sealed class RecordPurchaseHandler
{
    private readonly IPurchases _purchases;
    private readonly IShiftRepository _shifts;

    public RecordPurchaseHandler(IPurchases purchases, IShiftRepository shifts)
    {
        _purchases = purchases;
        _shifts = shifts;
    }

    public async Task<PurchaseResult> HandleAsync(PurchaseRequest request, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(request);

        var problem = Validate(request.Lines, request.PaidAmount, request.PaymentMethodName);
        if (problem is not null)
        {
            return PurchaseResult.Failed(problem);
        }

        // Validation runs first, so a malformed draft is rejected without a shift lookup.
        var shift = await _shifts.GetOpenShiftAsync(request.ShopUuid, request.UserId, cancellationToken)
            .ConfigureAwait(false);
        if (shift is null)
        {
            return PurchaseResult.Failed("Open a shift before recording a purchase.");
        }

        return await _purchases.RecordAsync(request, cancellationToken).ConfigureAwait(false);
    }

    public Task<PurchaseResult> UpdateAsync(PurchaseUpdate update, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(update);

        var problem = Validate(update.Lines, update.PaidAmount, update.PaymentMethodName);
        return problem is not null
            ? Task.FromResult(PurchaseResult.Failed(problem))
            : _purchases.UpdateAsync(update, cancellationToken);
    }

    /// <summary>Says what is wrong with a draft purchase, or <c>null</c>.</summary>
    public static string? Validate(IReadOnlyList<PurchaseLine> lines, decimal? paidAmount, string? paymentMethodName)
    {
        ArgumentNullException.ThrowIfNull(lines);
        if (lines.Count == 0)
        {
            return "Add what was bought first.";
        }

        foreach (var line in lines)
        {
            if (line.Quantity <= 0m)
            {
                return $"Say how many {line.ProductName} came in.";
            }

            // A packet or a box is received whole, so stock never holds part of one.
            if (!line.DecimalAllowed && line.Quantity != decimal.Truncate(line.Quantity))
            {
                return $"{line.ProductName} is counted in whole units, so its quantity cannot be {line.Quantity:0.###}.";
            }

            if (line.UnitCost <= 0m)
            {
                return "Give every line what one unit cost.";
            }
        }

        if (paidAmount is < 0m)
        {
            return "A paid amount cannot be negative.";
        }

        // A blank paid amount means paid in full, so only an explicit zero needs no method.
        if (paidAmount is not 0m && string.IsNullOrWhiteSpace(paymentMethodName))
        {
            return "Choose how the supplier was paid.";
        }

        return null;
    }
}
