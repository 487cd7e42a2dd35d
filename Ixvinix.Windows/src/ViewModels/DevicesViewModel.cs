using System.Collections.ObjectModel;
using System.Globalization;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Account;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>One account device for the list.</summary>
public sealed record DeviceRow(DeviceSession Session)
{
    /// <summary>The device's name.</summary>
    public string Name => Session.Name;

    /// <summary>True for the device signed in here.</summary>
    public bool IsCurrent => Session.IsCurrent;

    /// <summary>True unless this is the current device, which has its own sign out.</summary>
    public bool CanSignOut => !Session.IsCurrent;

    /// <summary>The glyph for the device's platform.</summary>
    public string Glyph
    {
        // Android and iOS share one phone glyph. The web glyph is used for a web kind or a web
        // platform only when the platform is neither mobile nor windows, so a windows browser
        // session keeps the windows glyph. Any other platform falls back to the windows glyph.
        get
        {
            // Every icon is a symbol from Segoe Fluent Icons, so the list
            // wears one icon set instead of emoji.
            return Session.Platform switch
            {
                "android" or "ios" => "\uE8EA",
                "windows" => "\uE7F8",
                _ when Session.Kind == "web" || Session.Platform == "web" => "\uE774",
                _ => "\uE7F8"
            };
        }
    }

    /// <summary>The device's detail, address and last activity, as one line.</summary>
    public string Line
    {
        get
        {
            // A session with no last activity time gives null, and the filter below drops it along
            // with a blank detail or address. The line can end up empty.
            var activity = Activity(Session.LastActiveAt);
            return string.Join(" · ", new[] { Session.Detail, Session.IpAddress, activity }
                .Where(part => !string.IsNullOrWhiteSpace(part)));
        }
    }

    /// <summary>Reads how long ago a session was last used.</summary>
    private static string? Activity(DateTimeOffset? at)
    {
        // With no timestamp there is no activity text, and the rest of the line still shows.
        if (at is not { } value)
        {
            return null;
        }
        // A clock ahead of the server gives a negative elapsed time, which falls under five
        // minutes and reads as active now.
        var elapsed = DateTimeOffset.UtcNow - value;
        if (elapsed < TimeSpan.FromMinutes(5))
        {
            return Strings.T("Active now");
        }
        // Whole units are truncated, so 90 minutes reads "1 hour" and 47 hours reads "1 day". From
        // 31 days on the result is null, and a calendar date is shown instead.
        var recently = elapsed < TimeSpan.FromHours(1) ? Plural((int)elapsed.TotalMinutes, "minute")
            : elapsed < TimeSpan.FromDays(1) ? Plural((int)elapsed.TotalHours, "hour")
            : elapsed < TimeSpan.FromDays(31) ? Plural((int)elapsed.TotalDays, "day") : null;
        // The date is converted to local time first, so it matches the user's own calendar day.
        return recently is null
            ? Strings.T("Last active {0}", value.ToLocalTime().ToString("d MMM yyyy", CultureInfo.CurrentCulture))
            : Strings.T("Last active {0} ago", recently);
    }

    /// <summary>Reads a count and its unit, such as "3 minutes" or "1 day".</summary>
    private static string Plural(int count, string unit) =>
        count == 1 ? Strings.T("1 " + unit) : Strings.T("{0} " + unit + "s", count.ToString(CultureInfo.CurrentCulture));
}

/// <summary>
/// The native shell's device session screen: who is signed in, and the settings'
/// sign out everywhere choice. Work happens in the sessions use cases, and the
/// screen just shows what each one answers.
/// </summary>
public sealed partial class DevicesViewModel : ObservableObject
{
    private readonly IDeviceSessions _sessions;

    /// <summary>The devices on the account.</summary>
    public ObservableCollection<DeviceRow> Rows { get; } = new();

    /// <summary>Creates the screen's view model.</summary>
    public DevicesViewModel(IDeviceSessions sessions)
    {
        _sessions = sessions;
    }

    /// <summary>How many devices other than this one are signed in.</summary>
    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasOthers))]
    private int otherCount;

    /// <summary>True when another device is signed in.</summary>
    public bool HasOthers => OtherCount > 0;

    /// <summary>A user message for this pass, such as "Your devices could not be loaded."</summary>
    [ObservableProperty]
    private string? message;

    /// <summary>True while a pass is in flight.</summary>
    [ObservableProperty]
    private bool isBusy;

    /// <summary>Re-reads the account's signed in devices.</summary>
    public async Task LoadAsync()
    {
        IsBusy = true;
        try
        {
            // ConfigureAwait(true) keeps the rest of the method on the UI thread. Rows is an
            // ObservableCollection that the list is bound to.
            var list = await _sessions.ListAsync().ConfigureAwait(true);
            Rows.Clear();
            foreach (var session in list.Sessions)
            {
                Rows.Add(new DeviceRow(session));
            }
            // The current device can't be signed out from here, so it is left out of the count.
            // This count drives HasOthers and the sign out everywhere choice.
            OtherCount = Rows.Count(row => !row.IsCurrent);
            // An empty list is only reported as "no devices" when the load did not already fail or
            // go offline.
            Message = list.Outcome switch
            {
                DeviceSessionOutcome.Offline => Strings.T("Connect to the internet to see your devices."),
                DeviceSessionOutcome.Failed => list.Error ?? Strings.T("Your devices could not be loaded."),
                _ when Rows.Count == 0 => Strings.T("No devices are signed in."),
                _ => null
            };
        }
        finally
        {
            // IsBusy is reset in finally, so a throwing load can't leave the screen stuck busy.
            IsBusy = false;
        }
    }

    /// <summary>Signs one device, other than this one, out, and returns how the pass ended.</summary>
    public async Task<string> SignOutAsync(DeviceRow row)
    {
        ArgumentNullException.ThrowIfNull(row);
        var result = await _sessions.RevokeAsync(row.Session.Id).ConfigureAwait(true);
        // The list is reloaded even after a failure, so the rows show what the server holds now.
        await LoadAsync().ConfigureAwait(true);
        // Unchanged is reported as success, because the device ends up signed out either way.
        return result.Outcome switch
        {
            DeviceSessionOutcome.Done or DeviceSessionOutcome.AlreadyGone => Strings.T("{0} is signed out.", row.Name),
            DeviceSessionOutcome.ThisDevice => Strings.T("That is this computer. Use Sign out to leave it."),
            DeviceSessionOutcome.Offline => Strings.T("Connect to the internet to sign a device out."),
            _ => result.Error ?? Strings.T("The device could not be signed out.")
        };
    }

    /// <summary>Signs every device but this one out, and returns how the pass ended.</summary>
    public async Task<string> SignOutOthersAsync()
    {
        // The count in the message comes from the server's Revoked figure and not from the rows,
        // so it also covers devices the list never showed.
        var result = await _sessions.RevokeOthersAsync().ConfigureAwait(true);
        await LoadAsync().ConfigureAwait(true);
        return result.Outcome switch
        {
            DeviceSessionOutcome.Done => result.Revoked == 1
                ? Strings.T("1 other device is signed out.")
                : Strings.T("{0} other devices are signed out.", result.Revoked),
            DeviceSessionOutcome.Offline => Strings.T("Connect to the internet to sign devices out."),
            _ => result.Error ?? Strings.T("The devices could not be signed out.")
        };
    }
}
