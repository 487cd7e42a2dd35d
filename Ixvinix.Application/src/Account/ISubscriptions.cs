
namespace Ixvinix.Application.Account;

/// <summary>What the subscription page does, without knowing how the server is reached.</summary>
public interface ISubscriptions
{
    /// <summary>The plans the company can still buy, in the currency asked for — empty when online sales are off.</summary>
    Task<AccountResult<IReadOnlyList<PlanOffer>>> PlansAsync(string currency, CancellationToken cancellationToken = default);

    /// <summary>The account, bank and telebirr numbers a customer pays into.</summary>
    Task<AccountResult<PaymentInstructions>> InstructionsAsync(CancellationToken cancellationToken = default);

    /// <summary>Whether the trial is on offer, and for how long.</summary>
    Task<AccountResult<TrialOffer>> TrialAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Starts the trial on the plan named by its uuid, whether or not TrialAsync has offered one.
    /// </summary>
    Task<AccountResult<bool>> StartTrialAsync(string planUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Sends a customer's claim that a payment was made. PaymentsAsync lists what the platform
    /// later decides about it.
    /// </summary>
    Task<AccountResult<bool>> SubmitPaymentAsync(PaymentClaim claim, CancellationToken cancellationToken = default);

    /// <summary>The payments sent in, whatever the platform has decided about each — newest first.</summary>
    Task<AccountResult<IReadOnlyList<SubmittedPayment>>> PaymentsAsync(CancellationToken cancellationToken = default);
}
