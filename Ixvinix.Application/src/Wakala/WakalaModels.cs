namespace Ixvinix.Application.Wakala;

/// <summary>Read-side wallet view.</summary>
public sealed record WakalaWallet(string Uuid, string Name, bool Active);

/// <summary>
/// A per-day per-wallet balance row.
///
/// Closing is null when no closing figure is available for the day.
/// </summary>
public sealed record WakalaBalance(
    string Uuid,
    string WalletUuid,
    string? WalletName,
    decimal Opening,
    decimal? Closing);

/// <summary>
/// One movement row. Direction is one of
/// 'expense' | 'income' (the constants below).
/// </summary>
public sealed record WakalaMovement(
    string Uuid,
    string Direction,           // 'expense' | 'income'
    decimal Amount,
    string Category,
    string PaymentSource,
    string? Description,
    DateTimeOffset At);

/// <summary>
/// Movement direction values, and their sign in totals.
/// </summary>
public static class WakalaDirection
{
    public const string Expense = "expense";
    public const string Income  = "income";
    /// <summary>
    /// Only an exact, case-sensitive "income" gives +1; "expense", null, empty or any other string
    /// gives -1. So Sign("income") * 50 adds 50 to a total, and any other direction subtracts it.
    /// </summary>
    public static int Sign(string direction) => direction == Income ? +1 : -1;
}
