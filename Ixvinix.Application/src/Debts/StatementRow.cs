using System;

namespace Ixvinix.Application.Debts;

/// <summary>
/// One line of a debtor's running statement: either a sale the credit was
/// extended on, or a repayment.
/// </summary>
/// <param name="At">The at.</param>
/// <param name="IsPayment">The is payment.</param>
/// <param name="Reference">The reference.</param>
/// <param name="Charged">The charged.</param>
/// <param name="Paid">The paid.</param>
/// <param name="Balance">The balance.</param>
public sealed record StatementRow(
    DateTimeOffset At,
    bool IsPayment,
    string Reference,
    decimal Charged,
    decimal Paid,
    decimal Balance);
