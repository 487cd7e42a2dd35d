using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Shifts;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// Backs the shift workspace: opening a till and closing one when the till is counted.
/// </summary>
public sealed partial class ShiftViewModel : ObservableObject
{
    private readonly IShiftRepository _shifts;

    public ShiftViewModel(IShiftRepository shifts) => _shifts = shifts;

    /// <summary>The signed-in session. Drives <see cref="CanCloseOthers"/>.</summary>
    public SessionState Session { get; set; } = SessionState.SignedOut;

    /// <summary>The shop whose shifts are shown. Nothing loads or opens without one.</summary>
    public string? ShopUuid { get; set; }

    /// <summary>The signed-in user's open shift. Null when no shift.
    /// Drives the "Shift open since 09:14" banner via <see cref="StatusText"/>.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsOpen), nameof(StatusText))]
    public partial ShiftInfo? Current { get; set; }

    /// <summary>True when the current session can close someone else's shift --
    /// an admin or owner.</summary>
    public bool CanCloseOthers => ShiftPermissions.CanCloseOthers(Session);

    /// <summary>Every open shift at the shop that is not the signed-in user's own.
    /// An admin or owner closes anyone's shift from the shop level rather than
    /// only their own; this lists the other tills to close. Empty when they
    /// are the only one staffing, or when the session cannot close others.</summary>
    public ObservableCollection<ShiftHistoryRow> OtherOpenShifts { get; } = new();

    /// <summary>True when <see cref="OtherOpenShifts"/> has anything: drives the
    /// "Close another till" panel.</summary>
    [ObservableProperty]
    public partial bool HasOtherOpenShifts { get; set; }

    /// <summary>The signed-in user. Their own open shift is loaded as
    /// <see cref="Current"/>; everyone else's is listed in
    /// <see cref="OtherOpenShifts"/>.</summary>
    public int UserId { get; set; }

    /// <summary>The signed-in cashier's display name. Recorded on the shift at
    /// open time so it can show who is staffing this till.</summary>
    public string? StaffName { get; set; }

    /// <summary>Raised once a shift has been opened or closed.</summary>
    public event EventHandler? ShiftChanged;

    /// <summary>Loads the signed-in user's open shift, its movement, and the other
    /// open shifts at the shop.</summary>
    [RelayCommand]
    public async Task LoadAsync(CancellationToken cancellationToken = default)
    {
        // Without a shop nothing loads, and Current, Movement and the other-shifts list keep
        // whatever they last held.
        var shop = ShopUuid; if (shop is not { Length: > 0 }) return;
        Current = await _shifts.GetOpenShiftAsync(shop, UserId, cancellationToken).ConfigureAwait(true);
        // Movement is only fetched once Current is known; with no open shift it is cleared to null
        // so the display figures fall back to zero rather than keep a previous shift's totals.
        Movement = Current is null ? null : await _shifts.GetMovementAsync(Current, cancellationToken).ConfigureAwait(true);
        await LoadOthersAsync(shop, cancellationToken).ConfigureAwait(true);
    }

    private async Task LoadOthersAsync(string shop, CancellationToken cancellationToken)
    {
        // Cleared before the permission check so a session that cannot close others always ends
        // with an empty list, even if an earlier session filled it.
        OtherOpenShifts.Clear();
        if (CanCloseOthers)
        {
            var open = await _shifts.GetShiftsAsync(shop, cancellationToken).ConfigureAwait(true);
            // The signed-in user's own open shift is left out here because it already shows as
            // Current; only open shifts are listed since closed ones cannot be closed again.
            foreach (var shift in open.Where(shift => shift.IsOpen && shift.UserId != UserId))
                OtherOpenShifts.Add(new ShiftHistoryRow(shift, shift.StaffName ?? "Staff member"));
        }
        // Set after the list is rebuilt so the panel flag always matches the final count.
        HasOtherOpenShifts = OtherOpenShifts.Count > 0;
    }

    /// <summary>The cash expected in a shift's till if it were closed now -- what
    /// to count against when closing it. Taken from the shift's own movement.</summary>
    public async Task<decimal> ExpectedCashAsync(ShiftHistoryRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        // Fetched fresh for the given row rather than read from Movement, which only ever holds
        // the signed-in user's own shift.
        var movement = await _shifts.GetMovementAsync(row.Shift).ConfigureAwait(true);
        return movement.ExpectedCash;
    }

    /// <summary>
    /// Closes another cashier's open shift from the shop level -- an admin or
    /// owner reconciling a till that was left open. A no-op for a closed shift,
    /// for a shift that is the signed-in session's own, or for a session that
    /// cannot close others at all (the UI should already have removed the
    /// control in that case per <see cref="ShiftPermissions.CanCloseOthers"/>).
    /// <paramref name="counted"/> may leave the count blank, in which case the
    /// repository closes the shift with no counted figure.
    /// </summary>
    public async Task CloseOthersAsync(ShiftHistoryRow row, decimal? counted, string? note)
    {
        ArgumentNullException.ThrowIfNull(row);
        // Rechecked here even though the UI hides the control, so a stale row or a lost permission
        // does nothing instead of closing the wrong till.
        if (!CanCloseOthers || !row.IsOpen || row.Shift.UserId == UserId)
            return;
        var shop = ShopUuid; if (shop is not { Length: > 0 }) return;
        await _shifts.CloseShiftAsync(row.Shift.Uuid, counted, note).ConfigureAwait(true);
        // The list is reloaded without the caller's token so the closed till disappears from the
        // panel even if the close was triggered from a view that is going away.
        await LoadOthersAsync(shop, CancellationToken.None).ConfigureAwait(true);
        ShiftChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Counted cash typed for closing, as user input. Blank means the
    /// count was left out (the repository closes with no counted figure).</summary>
    [ObservableProperty]
    public partial string? ClosingCashText { get; set; } = string.Empty;

    /// <summary>A note attached when opening or closing the shift. Both
    /// paths share the one field because only one of them can be in flight at a
    /// time (the button disables while busy).</summary>
    [ObservableProperty]
    public partial string? NoteText { get; set; } = string.Empty;

    /// <summary>True once a shift is open.</summary>
    public bool IsOpen => Current is { IsOpen: true };

    /// <summary>The staffing line shown in the banner: when the shift was opened.</summary>
    public string StatusText => Current is { IsOpen: true } open
        ? $"Shift open since {open.OpenedAt.LocalDateTime:HH:mm}"
        : "No shift open";

    /// <summary>Opening float typed when starting a shift, as user input.</summary>
    [ObservableProperty]
    public partial string? OpeningFloatText { get; set; } = string.Empty;

    /// <summary>Whether an open or close is in flight.</summary>
    [ObservableProperty]
    public partial bool IsBusy { get; set; }

    /// <summary>Why the last action failed, or <c>null</c>.</summary>
    [ObservableProperty]
    public partial string? ErrorMessage { get; set; }

    /// <summary>The open shift's cash movement: float, cash sales, cash expenses and
    /// the expected cash. Reloaded with the shift.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(
        nameof(OpeningFloatDisplay), nameof(CashSalesDisplay), nameof(CashExpensesDisplay),
        nameof(ExpectedCashDisplay))]
    public partial ShiftMovement? Movement { get; set; }

    /// <summary>The float the shift opened with, formatted.</summary>
    public string OpeningFloatDisplay => Format.Currency(this.Movement?.OpeningFloat ?? 0m);

    /// <summary>Cash takings in the open shift, formatted.</summary>
    public string CashSalesDisplay => Format.Currency(this.Movement?.CashSales ?? 0m);

    /// <summary>Cash paid out of the till in the open shift, formatted.</summary>
    public string CashExpensesDisplay => Format.Currency(this.Movement?.CashExpenses ?? 0m);

    /// <summary>What the till should hold right now. This is the figure the cashier
    /// counts at close.</summary>
    public string ExpectedCashDisplay => Format.Currency(this.Movement?.ExpectedCash ?? 0m);

    /// <summary>Opens a shift for the signed-in user with the typed opening float.</summary>
    [RelayCommand]
    public async Task OpenAsync(CancellationToken cancellationToken = default)
    {
        var shop = ShopUuid; if (shop is not { Length: > 0 }) return;
        ErrorMessage = null;
        // Unparseable input reads as zero, so a typo opens the shift with a zero float rather than
        // an error.
        var openingFloat = ParseAmount(OpeningFloatText);
        // Only a negative typed number is refused here; the check runs before IsBusy is set so a
        // rejected float never flashes the busy state.
        if (openingFloat < 0) { ErrorMessage = "The opening float cannot be negative."; return; }
        IsBusy = true;
        try
        {
            // A blank or whitespace-only note is sent as null rather than as an empty string.
            await _shifts.OpenShiftAsync(shop, UserId, StaffName, openingFloat,
                   string.IsNullOrWhiteSpace(NoteText) ? null : NoteText, cancellationToken)
               .ConfigureAwait(true);
            // Inputs are cleared only after the repository call succeeds, so a failed open keeps
            // what the cashier typed.
            OpeningFloatText = string.Empty;
            NoteText = string.Empty;
            // Reloading picks up the new shift as Current and its movement; ShiftChanged is raised
            // after this so listeners see the refreshed state.
            await LoadAsync(cancellationToken).ConfigureAwait(true);
            ShiftChanged?.Invoke(this, EventArgs.Empty);
        }
        finally { IsBusy = false; }
    }

    /// <summary>Closes the signed-in user's open shift with the typed counted cash.</summary>
    [RelayCommand]
    public async Task CloseAsync(CancellationToken cancellationToken = default)
    {
        // No open shift of the user's own means there is nothing to close.
        if (Current is null) return;
        ErrorMessage = null;
        IsBusy = true;
        try
        {
            // Blank closes with no counted figure, but non-blank text that does not parse becomes
            // a counted zero, not a blank count.
            var counted = string.IsNullOrWhiteSpace(ClosingCashText)
                ? (decimal?)null
                : ParseAmount(ClosingCashText);
            await _shifts.CloseShiftAsync(Current.Uuid, counted,
                   string.IsNullOrWhiteSpace(NoteText) ? null : NoteText, cancellationToken)
               .ConfigureAwait(true);
            ClosingCashText = string.Empty;
            NoteText = string.Empty;
            await LoadAsync(cancellationToken).ConfigureAwait(true);
            ShiftChanged?.Invoke(this, EventArgs.Empty);
        }
        finally { IsBusy = false; }
    }

    /// <summary>Reads a typed amount; zero when it is not a number.</summary>
    private static decimal ParseAmount(string? text)
        => decimal.TryParse(text, out var amount) ? amount : 0m;
}
