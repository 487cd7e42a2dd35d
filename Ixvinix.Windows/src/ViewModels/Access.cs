using CommunityToolkit.Mvvm.ComponentModel;
using Ixvinix.Application.Auth;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The signed-in role's permissions, bound from the XAML. One object rather than one
/// binding per tile: the rail is a fixed handful of screens and their visibility is
/// always a straight <c>session.Can(...)</c>.
/// </summary>
public sealed partial class Access : ObservableObject
{
    /// <summary>
    /// The current session, mirrored for view models that need it statically.
    /// Not a DI singleton: DI would make every view model's constructor need one more
    /// argument, which is the friction the static was chosen to avoid.
    /// </summary>
    /// <remarks>
    /// Set whenever the session changes, at startup included.
    /// </remarks>
    public static SessionState Current { get; private set; } = SessionState.SignedOut;

    /// <summary>
    /// Starts signed out, matching Current, so the instance and the static agree before the first
    /// assignment.
    /// </summary>
    [ObservableProperty]
    private SessionState _session = SessionState.SignedOut;

    /// <summary>
    /// Runs only when the value actually changes, so Current is updated here and nowhere else.
    /// Assigning an equal session leaves it as it was.
    /// </summary>
    partial void OnSessionChanged(SessionState value) => Current = value;

    /// <summary>
    /// x:Bind is compile-time, so this binds by name and argument. The method must be
    /// accessible: the generated XAML code-behind calls it directly.
    /// </summary>
    public bool Can(string permission) => Session.Can(permission);

    /// <summary>Whether the session's plan reads the feature switch as on; never on a free plan.</summary>
    public bool Reads(string flag) => Session.Plan?.Allows(flag) == true;
}
