using Ixvinix.Application.Shifts;

namespace Ixvinix.Application.Returns;

/// <summary>Records goods coming back into a shop, once the shape of the request has been checked.</summary>
public sealed class ReturnHandler
{
    private readonly IReturns _returns;
    private readonly IShiftRepository _shifts;

    /// <summary>Initialises a new instance of the <see cref="ReturnHandler"/> class.</summary>
    /// <param name="returns">The shop's return history.</param>
    /// <param name="shifts">The shop's shifts, to check that one is open.</param>
    public ReturnHandler(IReturns returns, IShiftRepository shifts)
    {
        _returns = returns;
        _shifts = shifts;
    }

    /// <summary>Records a return and the refund that goes with it.</summary>
    /// <param name="request">The return and where the goods are coming back into.</param>
    /// <param name="cancellationToken">Observed for cancellation.</param>
    /// <returns>The recorded return's identifiers, or a reason it was refused.</returns>
    public async Task<ReturnResult> HandleAsync(ReturnRequest request, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(request);

        // The checks run in order and stop at the first failure, so the cashier sees one message
        // at a time.
        if (request.Lines.Count == 0)
            return ReturnResult.Failed("Add what came back first.");

        if (request.Lines.Any(line => line.Quantity <= 0))
            return ReturnResult.Failed("Every line needs a quantity.");

        // A line counts as fractional only where its product does not allow decimals, so 1.5 kg
        // passes while 1.5 of a whole-unit item is refused, and the first offender is named.
        var fractional = request.Lines.FirstOrDefault(line => !line.DecimalAllowed && line.Quantity != decimal.Truncate(line.Quantity));
        if (fractional is not null)
            return ReturnResult.Failed($"{fractional.ProductName} is counted in whole units, so its quantity cannot be {fractional.Quantity:0.###}.");

        if (request.Lines.Any(line => line.UnitRefund < 0) || request.TotalRefund < 0)
            return ReturnResult.Failed("A refund cannot be negative.");

        if (string.IsNullOrWhiteSpace(request.PaymentMethodName))
            return ReturnResult.Failed("Choose how the refund was paid.");

        // A null reason passes; only a reason longer than 500 characters is refused.
        if (request.Reason is { Length: > 500 })
            return ReturnResult.Failed("Keep the reason under 500 characters.");

        // The shift is looked up only after every shape check passes, so a malformed request is
        // refused without touching the shift store.
        var shift = await _shifts.GetOpenShiftAsync(request.ShopUuid, request.UserId, cancellationToken).ConfigureAwait(false);
        if (shift is null)
            return ReturnResult.Failed("Open a shift before recording a return.");

        // The request goes on unchanged; any refusal after this point comes from the return
        // history itself.
        return await _returns.RecordAsync(request, cancellationToken).ConfigureAwait(false);
    }
}
