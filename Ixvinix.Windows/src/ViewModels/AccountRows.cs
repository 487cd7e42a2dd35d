/*
 * Shapes account data for display: MemberRow turns a Member and two precomputed flags into text
 * for list cells, PermissionChoice pairs one assignable permission with a bindable tick, and the
 * two small records carry grouped choices and label/value lines.
 */
using System.Globalization;
using Ixvinix.Application.Account;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

public sealed record MemberRow(Member Member, bool CanChangeRole, bool CanActivate)
{
    public string Name => Member.Name;

    /// <summary>
    /// Blank parts are dropped before joining, so a member with no email shows only the role label
    /// and status, with no leading separator.
    /// </summary>
    public string Detail => string.Join(" · ",
        new[] { Member.Email, MemberRoles.Label(Member.Role), Member.IsActive ? "Active" : "Inactive" }
            .Where(part => !string.IsNullOrWhiteSpace(part)));

    public string Shops => Member.ShopNames.Count > 0 ? string.Join(", ", Member.ShopNames) : "No shops";

    public string ActivateLabel => Member.IsActive ? "Deactivate" : "Activate";

    public string EmailText => string.IsNullOrWhiteSpace(Member.Email) ? "—" : Member.Email!;

    public string StatusText => Member.IsActive ? Strings.T("Active") : Strings.T("Inactive");

    public bool IsInactive => !Member.IsActive;

    /// <summary>
    /// The count is written with the invariant culture: 0 gives "0 permissions", 1 the singular
    /// form, 3 gives "3 permissions".
    /// </summary>
    public string PermissionCount => Member.Permissions.Count == 1
        ? "1 permission"
        : Member.Permissions.Count.ToString(CultureInfo.InvariantCulture) + " permissions";

    public string PermissionList => Member.Permissions.Count == 0
        ? "None"
        : string.Join(", ", Member.Permissions.Order(StringComparer.Ordinal));
}

public sealed partial class PermissionChoice : CommunityToolkit.Mvvm.ComponentModel.ObservableObject
{
    public PermissionChoice(PermissionOption permission, bool isChecked)
    {
        Permission = permission;
        IsChecked = isChecked;
    }

    public PermissionOption Permission { get; }

    /// <summary>
    /// Only the text before the first underscore is labelled, lowercased: VIEW_USERS passes "view"
    /// to MemberRoles.Label, and a name with no underscore passes all of it.
    /// </summary>
    public string Label => MemberRoles.Label(Permission.Name.Split('_')[0].ToLowerInvariant());

    public string Name => Permission.Name;

    [CommunityToolkit.Mvvm.ComponentModel.ObservableProperty]
    public partial bool IsChecked { get; set; }
}

public sealed record PermissionGroup(string Title, IReadOnlyList<PermissionChoice> Choices);

public sealed record AccountLine(string Label, string Value);
