using System.Collections.ObjectModel;
using System.Reflection;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// One message on the shell's toast stack.
/// </summary>
public sealed record ToastItem(string Message, InfoBarSeverity Severity)
{
    public string Title => Severity switch
    {
        InfoBarSeverity.Success => Localization.Strings.T("Done"),
        InfoBarSeverity.Error => Localization.Strings.T("Something went wrong"),
        _ => string.Empty,
    };
}

/// <summary>
/// Short messages on the shell. Each screen writes its outcome into a
/// StatusMessage, ErrorMessage or FormError property; the shell watches those
/// properties and shows each message once, then lets it go.
/// </summary>
public sealed class Toasts
{
    /// <summary>At most this many shown at once.</summary>
    private const int MaxShown = 3;

    /// <summary>Long enough to read, short enough not to be in the way.</summary>
    private static readonly TimeSpan Short = TimeSpan.FromSeconds(4);

    /// <summary>Errors stay longer.</summary>
    private static readonly TimeSpan Long = TimeSpan.FromSeconds(7);

    /// <summary>
    /// The message properties a screen may announce.
    /// </summary>
    private static readonly string[] Watched =
    [
        "StatusMessage",
        "ErrorMessage",
        "FormError",
    ];

    private readonly DispatcherQueue _dispatcher;
    private string? _last;
    private DateTimeOffset _lastAt;

    public ObservableCollection<ToastItem> Items { get; } = [];

    public Toasts(DispatcherQueue dispatcher)
    {
        _dispatcher = dispatcher;
    }

    public void Show(string message, InfoBarSeverity severity = InfoBarSeverity.Success)
    {
        if (string.IsNullOrWhiteSpace(message))
            return;

        // The same message twice within two seconds is shown once.
        var now = DateTimeOffset.Now;
        // Only the latest message is remembered, so alternating between two messages shows each
        // every time.
        if (message == _last && now - _lastAt < TimeSpan.FromSeconds(2))
            return;
        _last = message;
        _lastAt = now;

        var toast = new ToastItem(message, severity);
        Items.Add(toast);
        // The oldest toasts are dropped first once more than three are shown.
        while (Items.Count > MaxShown)
            Items.RemoveAt(0);

        // Each toast owns a one-shot timer; removing a toast already dismissed by hand does
        // nothing.
        var timer = _dispatcher.CreateTimer();
        timer.Interval = severity == InfoBarSeverity.Error ? Long : Short;
        timer.IsRepeating = false;
        // Removes by reference, so a repeated message after the two-second window is a separate
        // toast with its own timer.
        timer.Tick += (_, _) => Items.Remove(toast);
        timer.Start();
    }

    public void Dismiss(ToastItem toast) => Items.Remove(toast);

    /// <summary>
    /// Keeps messages other than errors quiet for a moment while a screen
    /// opens; errors still show.
    /// </summary>
    public void QuietWhileLoading() => _quietUntil = DateTimeOffset.Now.AddSeconds(1.5);

    /// <summary>
    /// Starts at the minimum so nothing is quiet until a screen asks for it.
    /// </summary>
    private DateTimeOffset _quietUntil = DateTimeOffset.MinValue;

    /// <summary>
    /// Finds the owner's screen view-models by reflection and shows what their
    /// StatusMessage, ErrorMessage and FormError properties announce.
    /// </summary>
    public void Watch(object owner)
    {
        ArgumentNullException.ThrowIfNull(owner);

        // Only a screen that notifies of changes can announce; a getter that
        // throws is skipped.
        foreach (var property in owner.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            // Indexers are skipped because GetValue needs index arguments for them; the declared
            // type filters out properties that cannot announce before any getter runs.
            if (property.GetIndexParameters().Length != 0
                || !typeof(System.ComponentModel.INotifyPropertyChanged).IsAssignableFrom(property.PropertyType))
                continue;

            object? screen;
            try { screen = property.GetValue(owner); }
            catch (TargetInvocationException) { continue; }

            // The runtime value is checked again because a declared interface property may still
            // hold null.
            if (screen is not System.ComponentModel.INotifyPropertyChanged n)
                continue;

            // Only a watched name whose property is a string counts; a screen with none of them is
            // not subscribed.
            var members = Watched
                .Select(name => n.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance))
                .Where(p => p?.PropertyType == typeof(string))
                .ToDictionary(p => p!.Name, p => p!, StringComparer.Ordinal);

            if (members.Count == 0)
                continue;

            // Each call subscribes again, so watching the same owner twice shows every message
            // twice.
            n.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName is { } changed
                    && members.TryGetValue(changed, out var member)
                    && member.GetValue(sender) is string text
                    && text.Length > 0)
                {
                    // Only StatusMessage counts as success; ErrorMessage and FormError both show
                    // as errors.
                    Raise(text, changed == "StatusMessage"
                        ? InfoBarSeverity.Success
                        : InfoBarSeverity.Error);
                }
            };
        }
    }

    private void Raise(string text, InfoBarSeverity severity)
    {
        // Errors deserve to be heard even while everything is still coming
        // up; the openers and their states are not news.
        if (severity != InfoBarSeverity.Error
            && (DateTimeOffset.Now < _quietUntil || IsState(text)))
            return;

        // Screens may set their messages from a background thread, and the collection and timers
        // must be touched on the UI thread.
        if (_dispatcher.HasThreadAccess)
            Show(text, severity);
        else
            _dispatcher.TryEnqueue(() => Show(text, severity));
    }

    /// <summary>
    /// Messages that only describe a screen's state — empty lists, the
    /// newest-records notice and the local-only notice — in English and Swahili.
    /// </summary>
    private static bool IsState(string text) =>
        text.StartsWith("No ", StringComparison.Ordinal) ||
        text.StartsWith("Hakuna ", StringComparison.Ordinal) ||
        text.StartsWith("Showing the newest", StringComparison.Ordinal) ||
        text.StartsWith("Zinaonyeshwa", StringComparison.Ordinal) ||
        text.Contains("only on this computer", StringComparison.Ordinal) ||
        text.Contains("kwenye kompyuta hii tu", StringComparison.Ordinal);
}
