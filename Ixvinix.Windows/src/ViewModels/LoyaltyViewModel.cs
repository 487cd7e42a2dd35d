/*
 * Loads a shop's loyalty members into _all and filters them into Rows by the search term. Changing
 * the selection loads that member's ledger into History. ApplyAsync validates the points form,
 * sends the change, then reloads and reselects the member. Show rebuilds the list and restores the
 * selection by Uuid, so reloads and searches keep the current member where it is still visible.
 * ShopUuid must be set first, because both loading and applying do nothing without it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Loyalty;

namespace Ixvinix.Windows.ViewModels;

/// <summary>Backs the Loyalty screen — who holds what, and the tool for giving, using and correcting points.</summary>
public sealed partial class LoyaltyViewModel(ILoyalty loyalty) : ObservableObject
{
    /// <summary>
    /// These strings are both the choices shown through Kinds and the values ApplyAsync compares
    /// Kind against, so a label change carries through to both.
    /// </summary>
    public const string Give = "Give points";
    public const string Take = "Use points";
    public const string Correct = "Correct by (+ or −)";

    private readonly ReloadGate _reloads = new();
    /// <summary>
    /// Holds the unfiltered result of the last load, so a search can rerun the filter without
    /// fetching again.
    /// </summary>
    private IReadOnlyList<LoyaltyMember> _all = [];

    public ObservableCollection<LoyaltyMemberRow> Rows { get; } = [];
    public ObservableCollection<LoyaltyEntryRow> History { get; } = [];
    public static IReadOnlyList<string> Kinds { get; } = [Give, Take, Correct];

    public string? ShopUuid { get; set; }

    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasSelection))]
    public partial LoyaltyMemberRow? Selected { get; set; }
    public bool HasSelection => Selected is not null;

    [ObservableProperty] public partial string SearchTerm { get; set; } = string.Empty;
    [ObservableProperty] public partial string SummaryText { get; set; } = string.Empty;
    [ObservableProperty] public partial string? FormError { get; set; }
    [ObservableProperty] public partial string? StatusMessage { get; set; }

    // The change being made to the selected customer's points.
    [ObservableProperty] public partial string Kind { get; set; } = Give;
    [ObservableProperty] public partial string PointsText { get; set; } = string.Empty;
    [ObservableProperty] public partial string Note { get; set; } = string.Empty;

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => _reloads.RunAsync(async () =>
    {
        // With no shop set the load is skipped, and the previous rows and summary stay as they
        // were.
        if (ShopUuid is not { Length: > 0 } shop) return;
        _all = await loyalty.MembersAsync(shop, cancellationToken).ConfigureAwait(true);
        // Only positive balances count as holders, but the sum includes every balance; balances
        // 50, 0 and -5 give "1 of 3 customers hold points · 45 in all".
        var holders = _all.Count(member => member.Points > 0);
        var points = _all.Sum(member => member.Points);
        SummaryText = $"{holders.ToString(CultureInfo.InvariantCulture)} of {_all.Count.ToString(CultureInfo.InvariantCulture)} customers hold points · {points.ToString("N0", CultureInfo.InvariantCulture)} in all";
        Show();
    });

    private void Show()
    {
        // The Uuid is captured before the rows are rebuilt, because the new rows are new objects
        // and the selection has to be found again by identity.
        var keep = Selected?.Member.Uuid;
        var term = SearchTerm.Trim();
        Rows.Clear();
        // An empty term keeps every member; otherwise the term is matched case-insensitively as a
        // substring of the name or the phone, and a missing phone never matches.
        foreach (var member in _all.Where(member => term.Length == 0
            || member.Name.Contains(term, System.StringComparison.OrdinalIgnoreCase)
            || (member.Phone?.Contains(term, System.StringComparison.OrdinalIgnoreCase) ?? false)))
            Rows.Add(new LoyaltyMemberRow(member));
        // The result becomes null when the filter hides the previously selected member.
        Selected = Rows.FirstOrDefault(row => row.Member.Uuid == keep);
    }

    partial void OnSelectedChanged(LoyaltyMemberRow? value)
    {
        FormError = null;
        // The history load is not awaited, so the setter returns at once and History fills in
        // afterwards.
        _ = ShowHistoryAsync(value);
    }

    private async Task ShowHistoryAsync(LoyaltyMemberRow? row)
    {
        History.Clear();
        if (row is null) return;
        var entries = await loyalty.HistoryAsync(row.Member.Uuid).ConfigureAwait(true);
        // If the selection changed during the await, this result is dropped so it cannot overwrite
        // the newer member's history.
        if (Selected != row) return;
        foreach (var entry in entries) History.Add(new LoyaltyEntryRow(entry));
    }

    partial void OnSearchTermChanged(string value) => Show();

    [RelayCommand]
    public async Task ApplyAsync()
    {
        FormError = null;
        if (ShopUuid is not { Length: > 0 } shop || Selected is not { } row) return;
        // The Unicode minus sign used in the Correct label is turned into an ASCII hyphen first,
        // so "−20" parses as -20; separators and decimals such as "1,000" or "1.5" fail.
        if (!int.TryParse(PointsText.Trim().Replace("−", "-", System.StringComparison.Ordinal),
            NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out var amount))
        {
            FormError = "Enter the points as a whole number.";
            return;
        }
        var type = Kind switch
        {
            Take => "redeem",
            Correct => "adjust",
            _ => "earn"
        };
        // Giving and using always send the magnitude, so "-30" under "Use points" sends 30 as a
        // redeem; only a correction keeps its sign.
        if (type != "adjust") amount = System.Math.Abs(amount);
        var result = await loyalty.ChangeAsync(shop, row.Member.Uuid, amount, type, Note).ConfigureAwait(true);
        if (!result.Succeeded)
        {
            FormError = result.Error;
            return;
        }
        StatusMessage = $"{row.Name} now holds {result.Balance.ToString("N0", CultureInfo.InvariantCulture)} points.";
        PointsText = string.Empty;
        Note = string.Empty;
        // The reload refreshes the summary and list, then the member is selected again by Uuid; it
        // ends up unselected if the search term now hides it.
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        Selected = Rows.FirstOrDefault(candidate => candidate.Member.Uuid == row.Member.Uuid);
    }
}
