using System;
using System.Threading;
using System.Threading.Tasks;
using Ixvinix.Application.Shifts;

namespace Ixvinix.Application.Debts;

/// <summary>One payment made against a debt: how much, when, by what method, and for which sale.</summary>
public sealed record DebtPayment(decimal Amount, DateTimeOffset PaidAt, string Method, string SaleName);

/// <summary>The request to mark debt as paid: how much, by what method, against whose book.</summary>
public sealed record SettleRequest
{
    /// <summary>The shop touched.</summary>
    public required string ShopUuid { get; init; }

    /// <summary>The cashier taking the payment — drives the shift rule.</summary>
    public required int UserId { get; init; }

    /// <summary>The customer whose account is being cleared.</summary>
    public required string CustomerUuid { get; init; }

    /// <summary>The amount paid.</summary>
    public required decimal Amount { get; init; }

    /// <summary>The payment method it was paid by.</summary>
    public required string PaymentMethodUuid { get; init; }
}

/// <summary>What the settlement amounted to: how much was applied, how many sales that cleared, and what remains.</summary>
public sealed record SettleResult(bool Succeeded, string? Error = null, decimal Applied = 0m, int SalesCleared = 0, decimal StillOwed = 0m)
{
    /// <summary>Nothing was applied - the message says why.</summary>
    public static SettleResult Failed(string error) => new(false, error);
}

/// <summary>Marks debt as paid, customer or supplier, checking a customer payment falls within an open shift.</summary>
public sealed class SettleHandler
{
    private readonly IDebts _debts;
    private readonly IShiftRepository _shifts;

    /// <summary>Wires the handler to the ledger and the shifts it checks.</summary>
    public SettleHandler(IDebts debts, IShiftRepository shifts)
    {
        _debts = debts;
        _shifts = shifts;
    }

    /// <summary>Applies the payment, or explains why it could not.</summary>
    public async Task<SettleResult> HandleAsync(SettleRequest request, CancellationToken cancellationToken = default)
    {
        // A null request throws, while bad field values come back as failed results.
        ArgumentNullException.ThrowIfNull(request);

        // Zero and negative amounts are both turned away, so the ledger only ever sees a positive
        // payment.
        if (request.Amount <= 0m)
        {
            return SettleResult.Failed("Enter the amount paid.");
        }

        // Blank or whitespace method ids fail here, before any shift lookup is made.
        if (string.IsNullOrWhiteSpace(request.PaymentMethodUuid))
        {
            return SettleResult.Failed("Choose how it was paid.");
        }

        // The open-shift rule, for one call: a settlement moves money and belongs to a shift.
        var shift = await _shifts.GetOpenShiftAsync(request.ShopUuid, request.UserId, cancellationToken).ConfigureAwait(false);
        // A missing shift is reported as a failure result rather than thrown, so the caller shows
        // the message and nothing reaches the ledger.
        if (shift is null)
        {
            return SettleResult.Failed("Open a shift before taking a payment.");
        }

        // The ledger's result is returned as it stands, so the applied amount, sales cleared and
        // amount still owed all come from there.
        return await _debts.SettleAsync(request, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>Pays a supplier down, or explains why it could not.</summary>
    public Task<SettleResult> HandleSupplierAsync(SupplierSettleRequest request, CancellationToken cancellationToken = default)
    {
        ArgumentNullException.ThrowIfNull(request);

        if (request.Amount <= 0m)
        {
            return Task.FromResult(SettleResult.Failed("Enter the amount paid."));
        }

        // Unlike the customer path, a supplier payment needs no open shift and no payment method;
        // only the amount is checked here before the ledger takes it.
        return _debts.SettleSupplierAsync(request, cancellationToken);
    }
}
