using Ixvinix.Application.Returns;
using Ixvinix.Application.Shifts;

namespace Ixvinix.Application.PurchaseReturns;

/// <summary>
/// Records a purchase return. Needs a shift open at the session shop — money changes hands
/// (the supplier refunds it), so it is attributed to a shift the way a sale is.
/// </summary>
public sealed class PurchaseReturnHandler
{
    public const int MaxReason = 500;

    private readonly IPurchaseReturns _returns;
    private readonly IShiftRepository _shifts;

    public PurchaseReturnHandler(IPurchaseReturns returns, IShiftRepository shifts)
    {
        _returns = returns;
        _shifts = shifts;
    }

    public Task<ReturnResult> HandleAsync(
        PurchaseReturnRequest request,
        CancellationToken cancellationToken = default)
        => HandleAsync(request, editingUuid: null, cancellationToken);

    /// <summary>
    /// Records the return, or, when <paramref name="editingUuid"/> is given, hands the edit of
    /// that return to <see cref="IPurchaseReturns.UpdateAsync"/>.
    /// </summary>
    public async Task<ReturnResult> HandleAsync(
        PurchaseReturnRequest request,
        string? editingUuid,
        CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(request);

        var problem = Validate(request);
        if (problem is not null)
        {
            return ReturnResult.Failed(problem);
        }

        // Validation runs first, so a malformed draft is rejected without a shift lookup and its
        // message wins over the shift message.
        var shift = await _shifts.GetOpenShiftAsync(request.ShopUuid, request.UserId, cancellationToken)
            .ConfigureAwait(false);
        if (shift is null)
        {
            return ReturnResult.Failed("Open a shift before recording a purchase return.");
        }

        // Shift presence is checked on edits too, so changing an existing return also needs a
        // shift open now.
        return editingUuid is null
            ? await _returns.RecordAsync(request, cancellationToken).ConfigureAwait(false)
            : await _returns.UpdateAsync(editingUuid, request, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>Says what is wrong with a draft return, or <c>null</c>.</summary>
    public static string? Validate(PurchaseReturnRequest request)
    {
        ArgumentNullException.ThrowIfNull(request);
        // Checked before the line loop, which would otherwise pass an empty return through.
        if (request.Lines.Count == 0)
        {
            return "Add at least one product to return.";
        }

        foreach (var line in request.Lines)
        {
            // Zero counts as missing, not as a return of nothing.
            if (line.Quantity <= 0m)
            {
                return $"Say how many {line.ProductName} are going back.";
            }

            // A packet or a box comes back whole — new stock is received whole, so a return is
            // held to the same unit rule, or a return could put in stock we never had.
            if (!line.DecimalAllowed && line.Quantity != decimal.Truncate(line.Quantity))
            {
                // The quantity shows up to three decimals, so 2.5 appears as "2.5" and 1.2345 as
                // "1.235".
                return $"{line.ProductName} is counted in whole units, so its quantity cannot be {line.Quantity:0.###}.";
            }

            if (line.UnitCost < 0m)
            {
                return "A cost cannot be negative.";
            }
        }

        // TotalRefund may be null; the pattern only fails a value below zero, so a missing refund
        // passes.
        if (request.TotalRefund is < 0m)
        {
            return "A refund cannot be negative.";
        }

        if (string.IsNullOrWhiteSpace(request.PaymentMethodName))
        {
            return "Choose how the supplier refunded it.";
        }

        // A null reason is allowed; only length is limited, so 500 characters passes and 501
        // fails.
        if (request.Reason is not null && request.Reason.Length > MaxReason)
        {
            return $"Keep the reason under {MaxReason} characters.";
        }

        return null;
    }
}
