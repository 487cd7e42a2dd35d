namespace Ixvinix.Application.Account;

/// <summary>
/// Manual "pay by bank transfer" instructions: the account a business pays into.
/// </summary>
public sealed record PaymentInstructions(
    string AccountNumber,
    string AccountName,
    string BankName,
    string Currency);

/// <summary>
/// A trial a business may take on a plan, and whether it is eligible for it.
/// </summary>
public sealed record TrialOffer(
    bool Eligible,
    string PlanUuid,
    string PlanName,
    int? TrialDays);

/// <summary>
/// A payment a business has declared, with its status and when it was verified, if it was.
/// </summary>
public sealed record SubmittedPayment(
    string Reference,
    decimal Amount,
    string Currency,
    string Status,
    DateTimeOffset? At,
    DateTimeOffset? VerifiedAt);

/// <summary>The bank-transfer path's "I've paid" body.</summary>
public sealed record PaymentClaim(
    string PlanUuid,
    string Reference,
    string Phone,
    decimal Amount,
    string? Notes);
