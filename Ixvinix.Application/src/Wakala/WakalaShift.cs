namespace Ixvinix.Application.Wakala;

/// <summary>A wakala shift: an employee's daily cash session with per-wallet balances.</summary>
public sealed record WakalaShift(
    string Uuid,
    string EmployeeName,
    string ShiftLabel,
    string Status,
    DateTimeOffset StartedAt,
    DateTimeOffset? EndedAt,
    IReadOnlyList<WakalaBalance> Balances,
    IReadOnlyList<WakalaMovement> Movements)
{
    /// <summary>True while the shift is still open.</summary>
    public bool IsActive => Status == "active";

    /// <summary>True once the shift has been closed.</summary>
    public bool IsClosed => Status == "closed";

    /// <summary>Sum of all wallet openings — what the wallet drawers held at the start.</summary>
    public decimal TotalOpening => Balances.Sum(balance => balance.Opening);

    /// <summary>Sum of the expected closing amounts across the shift's wallets.</summary>
    public decimal TotalClosing => Balances.Sum(Expected);

    /// <summary>Recorded movement against a named wallet — income added, expenses taken out.</summary>
    public decimal RecordedFor(string? walletName)
    {
        // Matching trims both names and ignores case, so a movement tagged " m-pesa" counts toward
        // "M-PESA". Movements whose source names no balance's wallet count toward no wallet's
        // expected amount.
        return Movements
            .Where(movement => string.Equals(movement.PaymentSource.Trim(), walletName?.Trim(),
                StringComparison.OrdinalIgnoreCase))
            .Sum(movement => WakalaDirection.Sign(movement.Direction) * movement.Amount);
    }

    /// <summary>The cash the counter expects for a wallet: the closing count when there is one, or else the
    /// float plus the recorded movements when there is no closing count.</summary>
    public decimal Expected(WakalaBalance balance)
    {
        // A null balance throws here rather than surfacing later as a null dereference inside the
        // LINQ sum.
        ArgumentNullException.ThrowIfNull(balance);

        // A closing count of zero is a value, not null, so it wins over the ledger. With opening
        // 50,000, income 10,000 and expenses 4,000, no count gives 56,000, while a count of 55,000
        // gives 55,000.
        return balance.Closing ?? balance.Opening + RecordedFor(balance.WalletName);
    }

    /// <summary>The cash the ledger says should be on hand for a wallet — the float plus every recorded
    /// movement. Independent of the count, so it measures what the shift recorded rather than what the
    /// drawer holds.</summary>
    public decimal ExpectedByRecords(WakalaBalance balance)
    {
        // A null balance throws here rather than surfacing later as a null dereference inside the
        // LINQ sum.
        ArgumentNullException.ThrowIfNull(balance);

        // This ignores Closing even when it is set. Comparing it with Expected shows the gap
        // between the count and the ledger.
        return balance.Opening + RecordedFor(balance.WalletName);
    }

    /// <summary>Sum of expense movements recorded during the shift — cash that money-out events took.</summary>
    public decimal TotalExpenses => Movements
        .Where(movement => movement.Direction != "income")
        .Sum(movement => movement.Amount);

    /// <summary>Sum of income movements recorded during the shift — cash added outside the wallet float.</summary>
    public decimal TotalIncome => Movements
        .Where(movement => movement.Direction == "income")
        .Sum(movement => movement.Amount);

    /// <summary>Net movement recorded during the shift — income minus expenses.</summary>
    public decimal NetMovement => TotalIncome - TotalExpenses;
}
