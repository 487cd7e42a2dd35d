using CommunityToolkit.Mvvm.ComponentModel;
using Ixvinix.Application.Notifications;

namespace Ixvinix.Windows.ViewModels;

/// <summary>One member of the team in the picker, and whether they are to be sent the message.</summary>
public sealed partial class MemberChoice(TeamMember member) : ObservableObject
{
    public TeamMember Member { get; } = member;
    public string Name => Member.Name;
    public string Email => Member.Email;

    /// <summary>
    /// Starts unchosen; the picker collects members whose IsChosen is true.
    /// </summary>
    [ObservableProperty]
    public partial bool IsChosen { get; set; }
}
