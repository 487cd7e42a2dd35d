namespace Ixvinix.Application.Shifts;

/// <summary>One shift - a span of trading an operator opens and closes. While any is
/// open, sales, refunds, expenses and cash paid out are charged against it.</summary>
public sealed record ShiftInfo
{
    public required string Uuid { get; init; }
    public required string ShopUuid { get; init; }
    public required int UserId { get; init; }

    /// <summary>Who was logged onto the till. Null where the caller passed none.</summary>
    public string? StaffName { get; init; }

    public required DateTimeOffset OpenedAt { get; init; }
    public DateTimeOffset? ClosedAt { get; init; }
    /// <summary>
    /// This is the cash the shift starts with, and the drawer's expected figure is built on top of
    /// it.
    /// </summary>
    public decimal OpeningFloat { get; init; }

    /// <summary>Cash actually counted in the drawer at close. Null while the shift is
    /// still open, or where the caller closed without counting it.</summary>
    public decimal? ClosingCash { get; init; }

    public required string Status { get; init; }
    public string? Note { get; init; }

    /// <summary>
    /// Only the exact lower-case string "open" counts as open, so any other status, closed or not,
    /// reads as not open.
    /// </summary>
    public bool IsOpen => Status == "open";
}

/// <summary>One line of the shift movements report.</summary>
/// <param name="Label">What happened - a receipt uuid for a sale, "Expense: Bank fee" and so on.</param>
/// <param name="IsOutflow">A décaissement (expense or cash paid out); otherwise an inflow.</param>
/// <param name="Balance">Cash in the drawer after this movement. Card and bank inflows leave
/// it untouched, so they share the running figure they stood next to.</param>
public sealed record ShiftMovementEntry(
    string Label,
    decimal Amount,
    bool IsOutflow,
    decimal Balance,
    DateTimeOffset At);

/// <summary>
/// The cash movements of one shift, reconciled against what the till took - the
/// data behind a shift's "supporting documents" and the drawer report.
/// </summary>
public sealed record ShiftMovement
{
    /// <summary>
    /// Worked example: a float of 100, cash sales of 250, expenses of 30 and 50 paid out give an
    /// expected 270, and a count of 265 gives a variance of -5.
    /// </summary>
    public decimal OpeningFloat { get; init; }

    /// <summary>Cash taken in by shift sales - refunds taken as cash, which return
    /// drawer cash, are counted against this.</summary>
    public decimal CashSales { get; init; }

    /// <summary>
    /// This covers only expenses paid in cash; an expense paid any other way leaves the drawer
    /// figure alone.
    /// </summary>
    public decimal CashExpenses { get; init; }

    /// <summary>Cash paid out with no matching expense - house float in, banked, spent
    /// on the till.</summary>
    public decimal CashCollected { get; init; }

    /// <summary>What the drawer should hold: float, plus cash sales, less cash paid
    /// out and expenses.</summary>
    public decimal ExpectedCash { get; init; }

    /// <summary>What was counted in at close; null for a shift still open or closed without counting.</summary>
    public decimal? ClosingCash { get; init; }

    /// <summary><c>ClosingCash − ExpectedCash</c>; null until a shift is closed with a count.</summary>
    public decimal? Variance { get; init; }

    /// <summary>
    /// Defaults to an empty list, so a shift with no movements still gives a list rather than null.
    /// </summary>
    public IReadOnlyList<ShiftMovementEntry> Entries { get; init; } = [];
}
