namespace Ixvinix.Windows.ViewModels;

using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Shifts;
using Ixvinix.Windows.Localization;

/// <summary>
/// One row of the shift list.
/// </summary>
public sealed record ShiftHistoryRow(ShiftInfo Shift, string Staff)
{
    /// <summary>The shift the row shows.</summary>
    public ShiftInfo Shift { get; init; } = Shift;

    /// <summary>Who ran it — "You" for the signed-in member, otherwise the staff name.</summary>
    public string Staff { get; init; } = Staff;

    /// <summary>When it opened, and when it closed if it has (only the time when on the same day).</summary>
    public string When => this.Shift.ClosedAt is not { } closed
        ? Strings.T("Since {0}", Format.DayAndTime(this.Shift.OpenedAt))
        : $"{Format.DayAndTime(this.Shift.OpenedAt)} – {(closed.ToLocalTime().Date == this.Shift.OpenedAt.ToLocalTime().Date ? closed.ToLocalTime().ToString("HH:mm", CultureInfo.InvariantCulture) : Format.DayAndTime(closed))}";

    public string Detail => this.Shift.ClosingCash is not { } counted
        ? Strings.T("Float {0}", Format.Money(this.Shift.OpeningFloat))
        : Strings.T("Float {0} · counted {1}", Format.Money(this.Shift.OpeningFloat), Format.Money(counted));

    public bool IsOpen => this.Shift.IsOpen;

    public bool IsClosed => !this.Shift.IsOpen;

    /// <summary>Whether a closing float can still be counted into the shift: only while it is open,
    /// since the shifts service takes a count only with the close.</summary>
    public bool CanCountFloat => this.Shift.IsOpen;
}

/// <summary>One movement in the drawer, signed for how it reads ("− Rp 600.000").</summary>
public sealed record ShiftEntryRow(ShiftMovementEntry Entry)
{
    public ShiftMovementEntry Entry { get; init; } = Entry;

    public string Label => this.Entry.Label;

    /// <summary>When the movement happened.</summary>
    public string When => Format.DayAndTime(this.Entry.At);

    public string Amount => (this.Entry.IsOutflow ? "− " : "+ ") + Format.Money(this.Entry.Amount);

    public string Balance => "Drawer " + Format.Money(this.Entry.Balance);
}

/// <summary>
/// One line of a shift — opening float, a sale's cash, an expense, the expected and
/// counted totals, the variance. Total lines read as totals.
/// </summary>
public sealed record ShiftFigure(string Label, string Amount, bool IsTotal = false);

/// <summary>
/// Lists a shop's shifts with who ran each, breaks down the selected one's drawer,
/// and closes it.
/// </summary>
public sealed partial class ShiftHistoryViewModel(IShiftRepository shifts) : ObservableObject
{
    public const string ViewAllPermission = ShiftPermissions.ViewAll;

    private readonly IShiftRepository _shifts = shifts;

    private readonly ReloadGate _reloads = new();

    /// <summary>The shop whose shifts are listed.</summary>
    public string? ShopUuid { get; set; }

    public SessionState Session { get; set; } = SessionState.SignedOut;

    /// <summary>Raised after a shift is closed.</summary>
    public event EventHandler? Changed;

    public ObservableCollection<ShiftHistoryRow> Rows { get; } = [];

    /// <summary>The drawer arithmetic for the selected shift — opened, sales, closing line.</summary>
    public ObservableCollection<ShiftFigure> Figures { get; } = [];

    /// <summary>The selected shift's movements, running balance and all.</summary>
    public ObservableCollection<ShiftEntryRow> Entries { get; } = [];

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasSelection), nameof(CanCloseSelected))]
    public partial ShiftHistoryRow? Selected { get; set; }

    [ObservableProperty]
    public partial string CountText { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string VarianceText { get; set; } = string.Empty;

    [ObservableProperty]
    public partial bool IsShort { get; set; }

    /// <summary>Why the list is empty, or what just happened.</summary>
    [ObservableProperty]
    public partial string? StatusMessage { get; set; }

    public bool HasSelection => this.Selected is not null;

    /// <summary>Whether the selected shift is the signed-in member's own.</summary>
    public bool SelectedIsMine => this.Selected is { } shown && this.IsMine(shown);

    public bool CanCloseSelected
    {
        get
        {
            var shift = this.Selected;
            return shift is not null
                && shift.IsOpen
                && (this.IsMine(shift) || ShiftPermissions.CanCloseOthers(this.Session));
        }
    }

    /// <summary>
    /// A signed-out session has no user id, so this compares against the default id rather than
    /// failing; a shift whose UserId equals that default would count as the member's own.
    /// </summary>
    private bool IsMine(ShiftHistoryRow row) => row.Shift.UserId == this.Session.UserId.GetValueOrDefault();

    private bool SeesEveryone => this.Session.Can(ViewAllPermission);

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => this._reloads.RunAsync(async () =>
    {
        // With no shop chosen there is nothing to load, and the current rows are left as they are.
        if (string.IsNullOrEmpty(this.ShopUuid))
        {
            return;
        }

        // Keep the member's selection across a reload — otherwise closing a shift snaps
        // back to the newest row and scrolls to the top.
        var keep = this.Selected?.Shift.Uuid;

        var me = this.Session.UserId.GetValueOrDefault();
        var shifts = await this._shifts.GetShiftsAsync(this.ShopUuid, cancellationToken);
        var visible = this.SeesEveryone
            ? shifts
            : [.. shifts.Where(shift => shift.UserId == me)];

        this.Rows.Clear();
        foreach (var shift in visible)
        {
            // StaffName may be null, so a generic label stands in rather than an empty cell.
            this.Rows.Add(new(shift, shift.UserId == me ? "You" : shift.StaffName ?? "Staff member"));
        }

        // One shift reads "1 shift"; zero and anything above one take the plural.
        this.CountText = visible.Count == 1 ? "1 shift" : $"{visible.Count.ToString(CultureInfo.InvariantCulture)} shifts";

        // Surface the empty state without clobbering an action's confirmation message.
        this.StatusMessage ??= visible.Count == 0 ? "No shifts yet. Start one from the shift button at the top." : null;

        // Falls back to the first row when the kept shift is no longer visible, and to null when
        // the list is empty, which clears the breakdown.
        this.Selected = this.Rows.FirstOrDefault(row => row.Shift.Uuid == keep) ?? this.Rows.FirstOrDefault();
    });

    /// <summary>
    /// Fills the breakdown panel for one shift — every movement between open and close, with
    /// the running balance, and what the count says about it. Clears for no selection.
    /// </summary>
    /// <remarks>
    /// Fire-and-forget from the selection setter, discarding any earlier movement load:
    /// the setter can't await, and a selection that changed meanwhile would otherwise
    /// paint a stale shift's breakdown under a new one's row.
    /// </remarks>
    [SuppressMessage("Usage", "VSTHRD110:Observe result of async calls", Justification = "Started from the selection change, which can't await.")]
    private async Task ShowMovementAsync(ShiftHistoryRow? row)
    {
        // Cleared before the await so a slow load never leaves the previous shift's figures beside
        // the new row.
        this.Figures.Clear();
        this.Entries.Clear();
        this.VarianceText = string.Empty;
        this.IsShort = false;

        if (row is null)
        {
            return;
        }

        var movement = await this._shifts.GetMovementAsync(row.Shift);
        // The await can finish after the user has picked another row; only the row still selected
        // may fill the panel, so an older load that returns late is dropped here.
        if (this.Selected != row)
        {
            return; // A newer selection already repainted.
        }

        this.Figures.Add(new("Opening float", Format.Money(movement.OpeningFloat)));
        this.Figures.Add(new("Cash sales", "+ " + Format.Money(movement.CashSales)));
        this.Figures.Add(new("Cash expenses", "− " + Format.Money(movement.CashExpenses)));
        this.Figures.Add(new(
            row.IsOpen ? "Should be in the drawer now" : "Expected in the drawer",
            Format.Money(movement.ExpectedCash),
            IsTotal: true));

        // An open shift has no count yet, so neither Counted nor the variance line appears until
        // it closes.
        if (movement.ClosingCash is { } counted)
        {
            this.Figures.Add(new("Counted", Format.Money(counted), IsTotal: true));
        }

        if (movement.Variance is { } variance)
        {
            // Variance is signed as counted minus expected in effect: below zero reads as a
            // shortfall, and the negated value is shown so the text never carries a minus sign.
            this.IsShort = variance < 0;
            this.VarianceText = variance == 0
                ? "The count matched exactly."
                : variance < 0
                    ? Strings.T("Short by {0}.", Format.Money(-variance))
                    : Strings.T("Over by {0}.", Format.Money(variance));
        }

        foreach (var entry in movement.Entries)
        {
            this.Entries.Add(new(entry));
        }
    }

    /// <summary>Ends the selected shift given what the member counted; the handler owns the form.</summary>
    public async Task CloseSelectedAsync(decimal? counted, string? note)
    {
        var row = this.Selected;
        // Rechecked here because the permission or the shift's open state may have changed since
        // the button was enabled.
        if (row is null || !this.CanCloseSelected)
        {
            return;
        }

        await this._shifts.CloseShiftAsync(row.Shift.Uuid, counted, note);

        this.StatusMessage = Strings.T("{0}'s shift closed.", row.Staff);
        // Reload before raising Changed so listeners see the list with the shift already closed; a
        // token of None keeps a cancelled screen from leaving the list stale after a successful
        // close.
        await this.LoadAsync(CancellationToken.None);
        this.Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Runs on every selection change, including the one LoadAsync makes after a reload, so the
    /// panel is refilled even when the same shift stays selected.
    /// </summary>
    partial void OnSelectedChanged(ShiftHistoryRow? value) => _ = this.ShowMovementAsync(value);
}

/// <summary>The two shift permissions the viewmodel and the card both need.</summary>
public static class ShiftPermissions
{
    /// Required, together with <see cref="ViewAll"/>, to close another member's shift.
    public const string Close = "UPDATE_SHIFTS";

    /// Lets a member see every member's shifts, not only their own.
    public const string ViewAll = "VIEW_ALL_SHIFTS";

    /// Whether the session holds both grants needed to close another member's shift.
    public static bool CanCloseOthers(SessionState session)
        => session is not null && session.Can(Close) && session.Can(ViewAll);
}
