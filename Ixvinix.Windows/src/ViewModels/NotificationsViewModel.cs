using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Notifications;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>The inbox, and the compose panel an owner sends from.</summary>
public sealed partial class NotificationsViewModel : ObservableObject
{
    private readonly INotifications _notifications;

    /// <summary>
    /// Serialises reloads so a send or clear that reloads cannot interleave its row rebuild with
    /// one already running.
    /// </summary>
    private readonly ReloadGate _reloads = new();

    /// <summary>
    /// Last page appended to Rows; LoadAsync resets it to 1 and LoadMoreAsync asks for the next one
    /// after it.
    /// </summary>
    private int _page = 1;

    public NotificationsViewModel(INotifications notifications)
    {
        _notifications = notifications;
        AttachKinds = Attachment.Kinds.Select(kind => kind.Name).ToList();
    }

    /// <summary>True while there is an account to ask; false on a machine signed out.</summary>
    public bool IsSignedIn { get; set; }

    /// <summary>Raised with the new count, so the nav entry's badge can follow the inbox.</summary>
    public event EventHandler<int>? UnreadChanged;

    /// <summary>Raised when an opened message points at a record, for the window to show that record.</summary>
    public event EventHandler<Attachment>? NavigateRequested;

    /// <summary>
    /// Opens the customer an opened message points at on the debts screen; set by the window.
    /// Unset, a customer is shown like any other record.
    /// </summary>
    public Action<AttachedCustomer>? OpenLoanCustomer { get; set; }

    public ObservableCollection<NotificationRow> Rows { get; } = new();

    [ObservableProperty]
    public partial int Unread { get; set; }

    [ObservableProperty]
    public partial bool HasMore { get; set; }

    [ObservableProperty]
    public partial bool IsBusy { get; set; }

    /// <summary>Why the list is empty: signed out, nothing yet, or a failure to say plainly.</summary>
    [ObservableProperty]
    public partial string? StatusMessage { get; set; }

    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) => _reloads.RunAsync(async () =>
    {
        // Signed out, the list is emptied without calling the service, so no request goes out for
        // an absent account.
        if (!IsSignedIn)
        {
            Rows.Clear();
            StatusMessage = "Notifications come with an account. Create one or sign in to see them.";
            return;
        }

        IsBusy = true;
        try
        {
            var result = await _notifications.ListAsync(1, cancellationToken).ConfigureAwait(true);
            // On failure the rows already shown stay put and only the message changes.
            if (result.Value is not { } page)
            {
                StatusMessage = result.Error;
                return;
            }

            // Page and rows are reset only after the first page arrived, so a failed reload keeps
            // the old list and paging position.
            _page = 1;
            Rows.Clear();
            foreach (var item in page.Items)
            {
                Rows.Add(new NotificationRow(item));
            }
            Unread = page.Unread;
            HasMore = page.HasMore;
            StatusMessage = page.Items.Count == 0
                ? "Nothing here yet."
                : null;
        }
        finally
        {
            IsBusy = false;
        }
    });

    [RelayCommand]
    public async Task LoadMoreAsync()
    {
        // The page counter moves only on success, so a failed fetch can be retried and will ask
        // for the same page again.
        var result = await _notifications.ListAsync(_page + 1).ConfigureAwait(true);
        if (result.Value is not { } page)
        {
            StatusMessage = result.Error;
            return;
        }

        _page++;
        foreach (var item in page.Items)
        {
            Rows.Add(new NotificationRow(item));
        }
        HasMore = page.HasMore;
    }

    /// <summary>Re-ask the count alone.</summary>
    public async Task RefreshUnreadAsync()
    {
        if (!IsSignedIn)
        {
            Unread = 0;
            return;
        }
        // Signed out, the badge is forced to zero rather than asking the service.
        Unread = (await _notifications.UnreadAsync().ConfigureAwait(true)).Value;
    }

    /// <summary>Open one, showing the record it points at, and mark it read once the server has agreed.</summary>
    public async Task OpenAsync(NotificationRow row)
    {
        System.ArgumentNullException.ThrowIfNull(row);
        // A message that points at a record takes the reader to it, read or not: a customer to
        // their account, anything else to the record itself.
        if (row.Attachment is { Type: "customers" } customer && OpenLoanCustomer is { } open) open(new AttachedCustomer(customer.Uuid));
        else if (row.Attachment is { } attachment) NavigateRequested?.Invoke(this, attachment);
        // Already read: no server call, so the unread count cannot be decremented twice for one
        // row.
        if (row.IsRead)
        {
            return;
        }

        var result = await _notifications.MarkReadAsync(row.Item.Uuid).ConfigureAwait(true);
        if (result.Succeeded)
        {
            row.IsRead = true;
            // Clamped so a count already at zero, for example after a refresh raced this call,
            // never goes negative.
            Unread = Math.Max(0, Unread - 1);
        }
    }

    [RelayCommand]
    public async Task MarkAllReadAsync()
    {
        var result = await _notifications.MarkAllReadAsync().ConfigureAwait(true);
        if (!result.Succeeded)
        {
            StatusMessage = result.Error;
            return;
        }
        // Rows are flagged locally only after the server agreed; rows not yet paged in need no
        // change since they load fresh.
        foreach (var row in Rows)
        {
            row.IsRead = true;
        }
        Unread = 0;
    }

    public async Task ClearAsync()
    {
        var result = await _notifications.ClearAsync().ConfigureAwait(true);
        if (!result.Succeeded)
        {
            StatusMessage = result.Error;
            return;
        }
        // After a clear the reload normally leaves "Nothing here yet."; "Cleared." shows only if
        // the reload left no message at all.
        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        StatusMessage ??= "Cleared.";
    }

    #region Messaging the team

    /// <summary>Off sends to the whole business; on, to the people ticked.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(ChoosingPeople))]
    public partial bool ToEveryone { get; set; } = true;

    public bool ChoosingPeople => !ToEveryone;

    /// <summary>Fetched on first asking for it.</summary>
    public ObservableCollection<MemberChoice> Team { get; } = new();

    public async Task LoadTeamAsync()
    {
        var result = await _notifications.TeamAsync().ConfigureAwait(true);
        if (result.Value is not { } members)
        {
            MessageError = result.Error;
            return;
        }

        Team.Clear();
        foreach (var member in members)
        {
            Team.Add(new MemberChoice(member));
        }
        if (Team.Count == 0)
        {
            MessageError = "Nobody else is in the business yet.";
        }
    }

    [ObservableProperty] public partial string MessageTitle { get; set; } = string.Empty;
    [ObservableProperty] public partial string MessageBody { get; set; } = string.Empty;
    [ObservableProperty] public partial string? MessageError { get; set; }

    /// <summary>What the owner has pinned to the message, if anything.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasAttached), nameof(AttachedText))]
    public partial Ixvinix.Application.Notifications.Attachment? Attached { get; set; }

    public bool HasAttached => Attached is not null;

    public string AttachedText => Attached is { } attachment
        ? Strings.T(Attachment.KindName(attachment.Type)) + " · " + attachment.Label
        : string.Empty;

    /// <summary>The kinds the picker offers.</summary>
    public IReadOnlyList<string> AttachKinds { get; }

    public ObservableCollection<AttachmentChoice> AttachChoices { get; } = new();

    public async Task<string?> FindAttachableAsync(string kindName, string term)
    {
        // First throws if kindName is not one of Attachment.Kinds, so callers must pass a name
        // taken from AttachKinds.
        var kind = Attachment.Kinds.First(kind => kind.Name == kindName).Type;
        var result = await _notifications.FindAttachableAsync(kind, term).ConfigureAwait(true);

        AttachChoices.Clear();
        // A failed search leaves the choice list empty and hands the error back instead.
        foreach (var choice in result.Value ?? Array.Empty<Ixvinix.Application.Notifications.AttachmentChoice>())
        {
            AttachChoices.Add(choice);
        }
        return result.Error ?? (AttachChoices.Count == 0 ? "Nothing found." : null);
    }

    public void Attach(string kindName, Ixvinix.Application.Notifications.AttachmentChoice choice)
    {
        ArgumentNullException.ThrowIfNull(choice);
        var kind = Attachment.Kinds.First(kind => kind.Name == kindName).Type;
        Attach(new Ixvinix.Application.Notifications.Attachment(kind, choice.Uuid, choice.Label));
    }

    /// <summary>Seed the draft from a screen that already knows what it is about.</summary>
    public void Attach(Ixvinix.Application.Notifications.Attachment attachment)
    {
        Attached = attachment;
        // An owner's own title is kept; the suggested one fills only a blank or whitespace-only
        // title.
        if (MessageTitle.Trim().Length == 0)
        {
            MessageTitle = Strings.T("Please clarify: {0}", attachment.Label);
        }
    }

    [RelayCommand]
    public void RemoveAttachment() => Attached = null;

    public Task<NotificationResult<AttachedRecord>> OpenAttachmentAsync(
        Ixvinix.Application.Notifications.Attachment attachment) =>
        _notifications.OpenAttachmentAsync(attachment);

    [RelayCommand]
    public async Task SendAsync()
    {
        MessageError = null;

        if (MessageTitle.Trim().Length == 0)
        {
            MessageError = "Give the message a title.";
            return;
        }

        // Null means the whole business; a list means only the ticked people.
        var recipients = (IReadOnlyList<int>?)null;
        if (!ToEveryone)
        {
            recipients = Team.Where(member => member.IsChosen).Select(member => member.Member.Id).ToList();
            // An empty list is refused here, so a send never has an empty list of named
            // recipients.
            if (recipients.Count == 0)
            {
                MessageError = "Tick at least one person, or send it to everyone.";
                return;
            }
        }

        var result = await _notifications.BroadcastAsync(
            new TeamMessage(MessageTitle, MessageBody, recipients, Attached)).ConfigureAwait(true);

        if (!result.Succeeded)
        {
            MessageError = result.Error;
            return;
        }

        // Built before the draft is reset, from the count the server reports as reached.
        var sent = result.Value == 1
            ? Strings.T("Sent to 1 person.")
            : Strings.T("Sent to {0} people.", result.Value);

        // The draft is cleared only on success, so a failed send keeps everything typed for
        // another try.
        MessageTitle = string.Empty;
        MessageBody = string.Empty;
        Attached = null;
        foreach (var member in Team)
        {
            member.IsChosen = false;
        }

        await LoadAsync(CancellationToken.None).ConfigureAwait(true);
        // Set after the reload, which would otherwise overwrite it with its own status.
        StatusMessage = sent;
    }

    #endregion

    /// <summary>
    /// Fires for every change of Unread, including the clamped and zeroed values, so the badge
    /// always mirrors the property.
    /// </summary>
    partial void OnUnreadChanged(int value) => UnreadChanged?.Invoke(this, value);

    partial void OnToEveryoneChanged(bool value)
    {
        // The team is fetched once, the first time someone switches to choosing people; a later
        // empty team triggers it again.
        if (!value && Team.Count == 0)
        {
            // Fire and forget: failures surface through MessageError, not as an exception here.
            _ = LoadTeamAsync();
        }
    }
}

/// <summary>The customer a message points at, for the debts screen to open.</summary>
public sealed record AttachedCustomer(string CustomerUuid);
