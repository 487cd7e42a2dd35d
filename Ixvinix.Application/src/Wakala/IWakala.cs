/*
 * Declares the asynchronous contract for a shop's wakala float, covering shop type, wallets,
 * shifts and the money movements recorded inside a shift. Every member takes the shop uuid as its
 * first argument and an optional cancellation token as its last. Most mutating calls return a
 * WakalaResult, but setting the shop type, seeding cash and toggling a wallet return a plain Task.
 */
namespace Ixvinix.Application.Wakala;

/// <summary>
/// Wakala float tracking: per-wallet balances, shifts with till denominations,
/// deposits/withdrawals, expenses and fees, and payment records.
/// </summary>
public interface IWakala
{
    /// <summary>
    /// Answers only yes or no, while ShopTypeAsync returns the type string itself.
    /// </summary>
    Task<bool> IsWakalaAsync(string shopUuid, CancellationToken cancellationToken = default);
    Task<string> ShopTypeAsync(string shopUuid, CancellationToken cancellationToken = default);
    Task SetShopTypeAsync(string shopUuid, string type, CancellationToken cancellationToken = default);

    Task<IReadOnlyList<WakalaWallet>> WalletsAsync(string shopUuid, CancellationToken cancellationToken = default);
    Task SeedCashAsync(string shopUuid, CancellationToken cancellationToken = default);
    Task<WakalaResult> AddWalletAsync(string shopUuid, string name, CancellationToken cancellationToken = default);
    /// <summary>
    /// Wallets are added by name but toggled by uuid, and this call returns no WakalaResult, unlike
    /// AddWalletAsync.
    /// </summary>
    Task SetWalletActiveAsync(string shopUuid, string walletUuid, bool active, CancellationToken cancellationToken = default);

    /// <summary>
    /// Nullable, so callers must handle a shop with no current shift.
    /// </summary>
    Task<WakalaShift?> CurrentAsync(string shopUuid, CancellationToken cancellationToken = default);
    Task<IReadOnlyList<WakalaShift>> HistoryAsync(string shopUuid, CancellationToken cancellationToken = default);
    /// <summary>Balances per wallet key from the latest reconciled shift = opening for the next.</summary>
    Task<IReadOnlyDictionary<string, decimal>> LastClosingAsync(string shopUuid, CancellationToken cancellationToken = default);

    /// <summary>
    /// Openings use the same wallet-key-to-balance map that LastClosingAsync returns.
    /// </summary>
    Task<WakalaResult> StartAsync(string shopUuid, string employeeName, string shiftLabel,
        IReadOnlyDictionary<string, decimal> openings, CancellationToken cancellationToken = default);
    Task<WakalaResult> RecordAsync(string shopUuid, string shiftUuid, string direction, decimal amount,
        string category, string? paymentSource, string? description, CancellationToken cancellationToken = default);
    /// <summary>
    /// Movements are recorded against a shift uuid but later edited or deleted by movement uuid
    /// alone.
    /// </summary>
    Task<WakalaResult> UpdateMovementAsync(string shopUuid, string movementUuid, decimal amount,
        string category, string? paymentSource, string? description, CancellationToken cancellationToken = default);
    Task<WakalaResult> DeleteMovementAsync(string shopUuid, string movementUuid, CancellationToken cancellationToken = default);
    /// <summary>
    /// Closings use the same wallet-key map as openings.
    /// </summary>
    Task<WakalaResult> CloseAsync(string shopUuid, string shiftUuid,
        IReadOnlyDictionary<string, decimal> closings, CancellationToken cancellationToken = default);
    /// <summary>Accept the recorded closing as-is (no variance, no flag).</summary>
    Task<WakalaResult> ReconcileAsync(string shopUuid, string shiftUuid,
        CancellationToken cancellationToken = default);
}
