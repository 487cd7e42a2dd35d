using System.Text.Json;
using Ixvinix.Application.Sales;
using Ixvinix.Contracts.Sync;
using Ixvinix.Domain.Pricing;
using Ixvinix.Domain.Receipts;

namespace Ixvinix.Application.Abstractions;
/// <summary>
/// One row of the tax breakdown frozen into a sale's captured slip — the
/// caption the cashier saw and the money it was charged, set down once at
/// the desk rather than recomputed, so a sale reprints the same way and
/// synchronises the bytes that were charged. <para>
/// <see cref="Amount"/> is what that tax added to the slip: an exclusive
/// tax is added once to the net, an inclusive one was collected <i>within</i>
/// it and is the share carved out. <see cref="TaxUuid"/> is a reference,
/// read if ever needed — the captured figures are what a reprint renders.
/// </para></summary>
public sealed record SaleTaxRow(string TaxUuid, string Name, decimal RatePercent,
    decimal Amount);
/// <summary>
/// An order as the desk priced it, in exactly the shape <c>sales</c> and
/// <c>sale_lines</c> store, handed to <see cref="ISaleWriter"/> to be stocked
/// for upload. Application built it — money from the calculator, stock from
/// the <c>CompleteSaleAsync</c> it reassembled the cart into — so an adapter
/// writes these values and nothing else.
/// </summary>
public sealed record SaleToWrite
{
    public required string Uuid { get; init; }
    public required string SaleNumber { get; init; }
    public required string ShopUuid { get; init; }
    public string? CustomerUuid { get; init; }
    public required DateTimeOffset At { get; init; }
    public required CartTotals Totals { get; init; }
    /// <summary>
    /// PayableTotal is kept beside Totals rather than read from it, so the figure charged is the
    /// one stored even where the cart totals and the payable amount differ.
    /// </summary>
    public required decimal PayableTotal { get; init; }
    public required decimal AmountPaid { get; init; }
    public required decimal AmountDue { get; init; }
    /// <summary>
    /// PaymentStatus, AmountPaid and AmountDue arrive already settled from the desk; the writer
    /// stores them as given and does not reconcile them against Tenders.
    /// </summary>
    public required string PaymentStatus { get; init; }
    public required string PrimaryMethodName { get; init; }
    public DiscountType? DiscountType { get; init; }
    public required IReadOnlyList<SaleLineRequest> Lines { get; init; }
    public required IReadOnlyList<TenderRequest> Tenders { get; init; }
    /// <summary>
    /// Defaults to empty rather than null, so a sale with no taxes can be written and iterated
    /// without a null check.
    /// </summary>
    public IReadOnlyList<SaleTaxRow> Taxes { get; init; } = Array.Empty<SaleTaxRow>();
    /// <summary>
    /// RedeemedPoints and EarnedPoints default to 0, which a sale without loyalty activity writes
    /// as-is.
    /// </summary>
    public int RedeemedPoints { get; init; }
    public int EarnedPoints { get; init; }
}
/// <summary>
/// One past sale, as written and as the writer reports it — the outcome
/// rather than the cause, which only <see cref="Error"/> carries.
/// </summary>
public sealed record SaleWriteResult(bool Succeeded, string? Error = null)
{
    /// <summary>
    /// Ok carries no error, so Error is null exactly when Succeeded is true for results built
    /// through these two factories.
    /// </summary>
    public static SaleWriteResult Ok() => new(true, null);
    public static SaleWriteResult Failed(string error) => new(false, error);
}
/// <summary>
/// A tenant-local wall clock. The sales report groups by calendar day, and
/// for a café that must be the clock on the wall, which is why the write
/// path owns one and no store is handed an unadjusted instant to recast.
/// </summary>
public interface IClock
{
    /// <summary>The current instant in the device's own offset.</summary>
    DateTimeOffset Now { get; }
}
/// <summary>
/// The clock the application actually runs against, rather than a constant
/// standing in for one: in a constant the wall clock below is never asked
/// what time it is.
/// </summary>
public sealed class SystemClock : IClock
{
    /// <summary>
    /// Local time with the machine's own offset, not UTC, so a sale at 00:30 local lands on that
    /// calendar day in the report rather than the previous one.
    /// </summary>
    public DateTimeOffset Now => DateTimeOffset.Now;
}
/// <summary>
/// What a catalogue page did to the local store: how many rows it actually
/// wrote, and how many it left alone because this device had an unsent change
/// against them.
/// </summary>
public sealed record PageResult(int Written, int SkippedPendingLocal);
/// <summary>
/// This device's identity, as requests and sync records carry it.
/// </summary>
public interface IDeviceIdProvider
{
    /// <summary>
    /// The identity this device sends with requests and sync records; Adopt may replace it with one
    /// the server issued.
    /// </summary>
    string DeviceId { get; }
    /// <summary>
    /// Take an identity the server issued, so one bootstrap writes one
    /// identity rather than two racing. A no-op where the identity is
    /// fixed.
    /// </summary>
    void Adopt(string deviceId) { }
}
/// <summary>
/// Whether this device still holds a live login. A long run of failed
/// rounds reads as someone signed out rather than as a slow connection,
/// in a shell that says so plainly instead of retrying forever.
/// </summary>
public sealed class SessionHealth
{
    // Written only through Interlocked, so two pushes racing cannot both
    // announce a change that happened once. volatile, not merely an int,
    // because a push and a read can land on different threads.
    private volatile int _lost;
    /// <summary>
    /// Reads the volatile field directly, so a reader on another thread sees the latest Exchange
    /// without taking a lock.
    /// </summary>
    public bool IsLost => _lost == 1;
    /// <summary>
    /// Fires only on a <i>change</i> — back to live included — so a
    /// listener that redraws on it does not need to remember which
    /// state it was in.
    /// </summary>
    public event EventHandler? Changed;
    public void MarkLost()
    {
        // Exchange returns the previous value, so only the call that flips 0 to 1 raises Changed;
        // a second MarkLost while already lost stays silent.
        if (Interlocked.Exchange(ref _lost, 1) == 0) Changed?.Invoke(this, EventArgs.Empty);
    }
    public void MarkRestored()
    {
        // Mirror of MarkLost: only the call that actually moves 1 back to 0 announces the restore,
        // so repeated successful rounds do not redraw the shell each time.
        if (Interlocked.Exchange(ref _lost, 0) == 1) Changed?.Invoke(this, EventArgs.Empty);
    }
}
/// <summary>
/// Opens the cash drawer, asking the printer to do it over the same link it
/// prints on — a till's drawer is opened by a pulse down the receipt printer
/// line rather than by a connection of its own.
/// </summary>
public interface ICashDrawer
{
    /// <summary>
    /// Returns a HardwareResult rather than throwing, so a drawer that fails to open can be
    /// reported without aborting the sale it follows.
    /// </summary>
    Task<HardwareResult> OpenAsync(CancellationToken cancellationToken = default);
}
/// <summary>Prints a finished receipt on the till's receipt printer.</summary>
public interface IReceiptPrinter
{
    Task<HardwareResult> PrintAsync(Receipt receipt,
        CancellationToken cancellationToken = default);
}
/// <summary>Refreshes the access token, reporting whether a fresh one was obtained.</summary>
public interface ITokenRefresher
{
    /// <summary>
    /// False means no fresh token was obtained; a caller should not replay the original request on
    /// it.
    /// </summary>
    Task<bool> TryRefreshAsync(CancellationToken cancellationToken = default);
}
/// <summary>
/// This device's own connection settings: the server it reads and sends through,
/// and anything else the device is configured with but the server does not hold.
/// Read before auth and sync, both of which need to know where to go.
/// </summary>
public interface IDeviceSettings
{
    /// <summary>The stored value, or <c>null</c> when none has been set — which is a
    /// state the caller asks about, not an error.</summary>
    Task<string?> GetAsync(string key, CancellationToken cancellationToken = default);

    /// <summary>Stores the value, replacing any previous one.</summary>
    Task SetAsync(string key, string value, CancellationToken cancellationToken = default);

    /// <summary>Clears the value. Removing one that is not there is not an error.</summary>
    Task RemoveAsync(string key, CancellationToken cancellationToken = default);
}
/// <summary>
/// Where the access token is put. Abstracted so each platform can keep it in
/// its own store; in memory for tests, and for a headless process with
/// nothing to keep between restarts.
/// </summary>
public interface ITokenStore
{
    /// <summary>
    /// Null when no token is stored, which is the signed-out state rather than an error.
    /// </summary>
    ValueTask<string?> ReadAsync(CancellationToken cancellationToken = default);
    ValueTask SaveAsync(string token, CancellationToken cancellationToken = default);
    /// <summary>
    /// Clearing when nothing is stored must not fail, since a sign-out can run after the token is
    /// already gone.
    /// </summary>
    ValueTask ClearAsync(CancellationToken cancellationToken = default);
}
/// <summary>
/// Stocks a placed order for sync: the <c>sales</c> parent, one <c>sale_lines</c> row per
/// line sold, and the outbox rows that carry them, each written in the same transaction as
/// its parent — a crash between the two cannot strand one without the other.
/// </summary>
public interface ISaleWriter
{
    /// <summary>
    /// Failure is reported in the result rather than thrown, so the caller can tell the cashier the
    /// sale was not stocked without an exception path.
    /// </summary>
    Task<SaleWriteResult> WriteAsync(SaleToWrite sale, CancellationToken cancellationToken = default);
}
/// <summary>
/// How whole catalogue pages reach the device's local store. Cursors live
/// here too, rather than being read once and passed down: inside the
/// transaction another writer could move the cursor between the read and
/// the write, and a page that records a cursor it did not apply is a
/// silent hole.
/// </summary>
public interface ISyncStore
{
    /// <summary>The cursor for one entity, or 0 for none yet.</summary>
    Task<int> ReadCursorAsync(string entity, string shopUuid,
        CancellationToken cancellationToken = default);

    /// <summary>
    /// Applies one already-fetched page in one transaction and returns what
    /// it did.
    /// <para>
    /// <b>Why a <i>page</i>, and why <i>serialised</i></b>: page application
    /// is a read-modify-write of the entity's cursor, and the walker wraps
    /// <em>each</em> page's replay in its own short transaction. Two callers
    /// doing that concurrently can each read the cursor at the same
    /// high-water mark and each advance it past the rows it alone inserted,
    /// permanently hiding the other's rows. A store implementing this must
    /// therefore serialise the store for the duration of the page, so no
    /// other write can interleave.
    /// </para>
    /// </summary>
    Task<PageResult> ApplyPullPageAsync(SyncEntity entity, string shopUuid, PullPage page,
        CancellationToken cancellationToken = default);
    /// <summary>
    /// The bootstrap path's own entry point: already-extracted entity records,
    /// fed through the same per-entity upsert as the paged pull, with the
    /// resulting cursor written inside the same transaction as those upserts,
    /// so a crash between the two cannot leave the next sync re-pulling
    /// everything from scratch.
    /// </summary>
    Task<PageResult> ApplyRecordsAsync(SyncEntity entity, string shopUuid,
        IReadOnlyList<JsonElement> records, CancellationToken cancellationToken = default);
}
/// <summary>
/// The device's outbox of unsent local changes, taken, acknowledged and
/// counted one shop at a time.
/// </summary>
public interface IOutbox
{
    /// <summary>
    /// Unsent local changes for one entity in one shop, oldest first, up to
    /// <c>limit</c>.
    /// </summary>
    Task<IReadOnlyList<OutboxItem>> TakeAsync(string entity, string shopUuid,
        int limit, CancellationToken cancellationToken = default);
    /// <summary>
    /// Every catalogue entity with unsent local changes in this shop, in an
    /// order that brings in parents before anything that points at them.
    /// </summary>
    Task<IReadOnlyList<string>> PendingEntitiesAsync(string shopUuid,
        CancellationToken cancellationToken = default);
    /// <summary>
    /// How many unsent local changes are waiting in this shop, for the
    /// shell's pending counter.
    /// </summary>
    Task<int> PendingCountAsync(string shopUuid,
        CancellationToken cancellationToken = default);
    /// <summary>
    /// Clears what was taken as sent. Only the presented items are
    /// acknowledged, so a row taken again by another pass is not cleared on
    /// that pass's behalf.
    /// </summary>
    Task AcknowledgeAsync(string entity, IReadOnlyCollection<OutboxItem> sent,
        CancellationToken cancellationToken = default);
    /// <summary>
    /// Records one attempt per <c>Id</c> plus the reason it failed:
    /// rows are never removed here.
    /// </summary>
    Task RecordFailureAsync(IReadOnlyCollection<string> outboxIds, string? reason,
        CancellationToken cancellationToken = default);
}
