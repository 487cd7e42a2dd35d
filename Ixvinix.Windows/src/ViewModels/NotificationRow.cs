using CommunityToolkit.Mvvm.ComponentModel;
using Ixvinix.Application.Notifications;

namespace Ixvinix.Windows.ViewModels;

/// <summary>One notification, with whether it has been opened.</summary>
public sealed partial class NotificationRow(NotificationItem item) : ObservableObject
{
    public NotificationItem Item { get; } = item;
    public string Title => Item.Title;
    public string Body => Item.Body ?? string.Empty;
    public bool HasBody => Item.Body is { Length: > 0 };
    /// <summary>
    /// Blank when the notification has no time.
    /// </summary>
    public string When => Item.At is { } at ? Format.DayAndTime(at) : string.Empty;

    [ObservableProperty, NotifyPropertyChangedFor(nameof(IsUnread))]
    public partial bool IsRead { get; set; } = item.IsRead;

    public bool IsUnread => !IsRead;

    /// <summary>The attachment, where there is one — and <see cref="HasAttachment"/> for the view to bind against.</summary>
    public Attachment? Attachment => Item.Attachment;
    public bool HasAttachment => Item.Attachment is not null;
    /// <summary>
    /// The notification's own label wins; otherwise the attachment's label; otherwise blank.
    /// </summary>
    public string AttachmentLabel => Item.ActionLabel is { Length: > 0 } label ? label : Item.Attachment?.ActionLabel ?? string.Empty;
}
