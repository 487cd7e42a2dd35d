using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Trash;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// One soft-deleted record ready for the grid — the record itself plus a label
/// for its kind, so rows of different kinds read as one list.
/// </summary>
public sealed record TrashRow(string Type, string GroupLabel, TrashItem Item, bool CanRestore)
{
    public string KindText => GroupLabel;

    public string DeletedText => Item.DeletedAt is { } deleted ? Format.DayAndTime(deleted) : "—";

    public string Name => Item.Name;

    public string Detail => GroupLabel + (Item.DeletedAt is { } deleted ? " · deleted " + Format.DayAndTime(deleted) : string.Empty);
}

/// <summary>
/// The trash screen's state — what was deleted, on any device, and the action
/// to put it back. Whether restoring is allowed comes with the listing and is
/// carried on every row.
/// </summary>
public sealed partial class TrashViewModel : ObservableObject
{
    public const string AllTypes = "Everything";

    private readonly ITrash _trash;
    private readonly ReloadGate _reloads = new();
    private List<TrashRow> _all = [];

    [ObservableProperty]
    private string? statusMessage;

    [ObservableProperty]
    private string selectedType = AllTypes;

    [ObservableProperty]
    private string hint = string.Empty;

    [ObservableProperty]
    private bool isBusy;

    public ObservableCollection<TrashRow> Rows { get; } = [];

    public ObservableCollection<string> Types { get; } = [AllTypes];

    public TrashViewModel(ITrash trash)
    {
        _trash = trash;
    }

    public event EventHandler? Changed;

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => _reloads.RunAsync(async () =>
    {
        IsBusy = true;
        try
        {
            var listing = await _trash.ListAsync(cancellationToken).ConfigureAwait(true);
            if (!listing.Succeeded)
            {
                // On failure the previous rows and kinds stay as they were.
                StatusMessage = listing.Error;
                return;
            }

            // Every row carries the listing's restore permission, so one flag decides the restore
            // action for the whole grid.
            _all = listing.Groups
                .SelectMany(group => group.Items.Select(item => new TrashRow(group.Type, group.Label, item, listing.CanRestore)))
                .ToList();

            // Clearing Types can reset the bound selection, so the current choice is read first.
            var type = SelectedType;
            Types.Clear();
            Types.Add(AllTypes);
            foreach (var group in listing.Groups)
            {
                Types.Add($"{group.Label} ({group.Items.Count.ToString(CultureInfo.InvariantCulture)})");
            }

            // The saved selection is put back only if a kind with the same label and count is
            // still listed; a changed count falls back to everything, because the entry text
            // includes the count.
            SelectedType = Types.Contains(type) ? type : AllTypes;
            Filter();

            Hint = listing.CanRestore
                ? "Records deleted on any device are kept here. Restore anything deleted by mistake."
                : "Records deleted on any device are kept here. Ask an owner or admin to restore them.";
            StatusMessage = _all.Count == 0 ? "The trash is empty." : null;
        }
        finally
        {
            IsBusy = false;
        }
    });

    public async Task RestoreAsync(TrashRow row)
    {
        ArgumentNullException.ThrowIfNull(row);

        var result = await _trash.RestoreAsync(row.Type, row.Item.Uuid).ConfigureAwait(true);
        if (!result.Succeeded)
        {
            StatusMessage = result.Error;
            return;
        }

        // Reloading first lets the restored record drop out of the list before the success message
        // is set; the reload would otherwise overwrite it with the empty-trash message or null.
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        StatusMessage = row.Name + " restored.";
        // Raised only after a successful restore, so listeners refresh once the record is back.
        Changed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Narrows the grid to one kind. Filtering is in memory — the whole trash
    /// comes back in a single request and the grid is small.
    /// </summary>
    partial void OnSelectedTypeChanged(string value)
    {
        Filter();
    }

    private void Filter()
    {
        Rows.Clear();
        // Entries read "Label (count)", so a row matches when the selected entry starts with its
        // label plus " (". Matching by prefix keeps the count out of the comparison.
        foreach (var row in _all.Where(row => SelectedType == AllTypes
                                              || SelectedType.StartsWith(row.GroupLabel + " (", StringComparison.Ordinal)))
        {
            Rows.Add(row);
        }
    }
}
