/*
 * Backs the account page: LoadAsync reads business details, then profile and subscription, then
 * members, then assignable permissions through IAccount, and projects each reply into bindable
 * properties and collections. The Can* flags are computed from Session, which raises no change
 * notice, so Session must be set before LoadAsync, which announces them. Edit commands validate
 * locally, call IAccount, and on success replace the affected row or fields from the server's
 * reply and set StatusMessage; failures land in StatusMessage or ServerMessage, or are returned as
 * text. Turning on two-factor takes two calls, with state held in _twoFactorSetup.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Account;
using Ixvinix.Application.Auth;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// Whose account this is, the business behind it and the people in it — the one place those answers
/// live, with the buttons that act on them. When there is no account the page says so and offers to
/// make one, rather than showing empty boxes.
/// </summary>
public sealed partial class AccountViewModel : ObservableObject
{
    private readonly IAccount _account;

    public AccountViewModel(IAccount account) => _account = account;

    /// <summary>
    /// Plain auto-property with no change notice; LoadAsync announces the flags derived from it,
    /// and Row reads it each time a MemberRow is built.
    /// </summary>
    public SessionState Session { get; set; } = SessionState.SignedOut;

    /// <summary>Only a signed-in person has an account to view.</summary>
    public bool HasAccount => Session.IsSignedIn;

    public bool CanSeeSubscription => HasAccount && Session.Can("MANAGE_APP_SUBSCRIPTION");

    /// <summary>The business blocks, for anyone who can view the company or its shops.</summary>
    public bool CanSeeBusiness => Session.Can("VIEW_COMPANIES") || Session.Can("VIEW_SHOPS");

    public bool CanEditCompany => HasAccount && Session.Can("UPDATE_COMPANIES");

    public bool CanSeeMembers => HasAccount && Session.Can("VIEW_USERS");

    public bool CanAddMembers => HasAccount && Session.Can("CREATE_USERS");

    public bool CanSeePermissions => HasAccount && Session.Can("ASSIGN_PERMISSIONS");

    /// <summary>Whether the selected person's permissions can currently be ticked and saved. Owners and
    /// the signed-in person themselves are never editable here.</summary>
    public bool CanEditPermissions =>
        CanSeePermissions
        && Session.Role?.ToLowerInvariant() is "owner" or "super_admin"
        && SelectedPermissionMember is { Member.IsOwner: false } row
        && (!row.Member.Id.Equals(Session.UserId) && _assignable.Count > 0);

    /// <summary>
    /// The generated setter skips a value equal to the current one, and MemberRow is a record
    /// compared by value; a real change rebuilds PermissionGroups through the hook below and
    /// refreshes CanEditPermissions.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanEditPermissions))]
    public partial MemberRow? SelectedPermissionMember { get; set; }

    /// <summary>
    /// Runs only when the value actually changes, so unsaved ticks are discarded whenever another
    /// member is picked.
    /// </summary>
    partial void OnSelectedPermissionMemberChanged(MemberRow? value) => ShowPermissions(value);

    /// <summary>
    /// Builds the boxes from _assignable: groups are ordered ordinally by key and titled via
    /// MemberRoles.Label, choices are ordered by name within a group, and a box is ticked when the
    /// member holds that name, compared case-insensitively. A null row clears the groups;
    /// permissions the member holds that are not in _assignable get no box.
    /// </summary>
    private void ShowPermissions(MemberRow? row)
    {
        var held = row is null
            ? []
            : row.Member.Permissions.ToHashSet(StringComparer.OrdinalIgnoreCase);

        Replace(
            PermissionGroups,
            row is null
                ? []
                : _assignable
                    .GroupBy(permission => permission.Group)
                    .OrderBy(group => group.Key, StringComparer.Ordinal)
                    .Select(group => new PermissionGroup(
                        MemberRoles.Label(group.Key),
                        [.. group
                            .OrderBy(permission => permission.Name, StringComparer.Ordinal)
                            .Select(permission => new PermissionChoice(permission, held.Contains(permission.Name)))])));
    }

    /// <summary>
    /// Sends the ids of every ticked box across all groups, so the call carries the full wanted set
    /// rather than additions or removals. On success the row is swapped in place and reselected,
    /// which redraws the boxes from the server's copy; ConfigureAwait(true) resumes on the captured
    /// context, where the bound collections are touched.
    /// </summary>
    [RelayCommand]
    public async Task SavePermissionsAsync()
    {
        if (!CanEditPermissions || SelectedPermissionMember is not { } row)
        {
            return;
        }

        var result = await _account
            .AssignPermissionsAsync(
                row.Member.Id,
                [.. PermissionGroups.SelectMany(group => group.Choices)
                    .Where(choice => choice.IsChecked)
                    .Select(choice => choice.Permission.Id)])
            .ConfigureAwait(true);

        if (result.Value is not { } updated)
        {
            StatusMessage = result.Error;
            return;
        }

        var refreshed = Row(updated);
        // IndexOf uses record equality; if the list was reloaded during the await and holds no
        // equal row, only the selection is updated.
        var index = Members.IndexOf(row);
        if (index >= 0)
        {
            Members[index] = refreshed;
        }

        SelectedPermissionMember = refreshed;
        StatusMessage = Localization.Strings.T("{0}'s permissions saved.", row.Name);
    }

    /// <summary>
    /// Filled by ShowSubscription, and emptied when the viewer may not see the subscription.
    /// </summary>
    public ObservableCollection<AccountLine> Subscription { get; } = [];

    public ObservableCollection<AccountLine> PlanFeatures { get; } = [];

    [ObservableProperty]
    public partial string? ServerMessage { get; set; }

    [ObservableProperty]
    public partial string? StatusMessage { get; set; }

    [ObservableProperty]
    public partial bool HasProfile { get; set; }

    [ObservableProperty]
    public partial string ProfileName { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string Email { get; set; } = "—";

    [ObservableProperty]
    public partial string Phone { get; set; } = "—";

    [ObservableProperty]
    public partial string Role { get; set; } = "—";

    [ObservableProperty]
    public partial string TwoFactor { get; set; } = "—";

    [ObservableProperty]
    public partial string? AvatarUrl { get; set; }

    // The business's own details, as edited here.
    [ObservableProperty]
    public partial CompanyDetails? Company { get; set; }

    [ObservableProperty]
    public partial string CompanyName { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string CompanyPhone { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string CompanyEmail { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string CompanyAddress { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string CompanyTaxNumber { get; set; } = string.Empty;

    [ObservableProperty]
    public partial string CompanyReceiptFooter { get; set; } = string.Empty;

    public ObservableCollection<ShopDetails> Shops { get; } = [];

    public ObservableCollection<MemberRow> Members { get; } = [];

    /// <summary>What the signed-in person may hand to someone else.</summary>
    private IReadOnlyList<PermissionOption> _assignable = [];

    public ObservableCollection<PermissionGroup> PermissionGroups { get; } = [];

    private readonly ReloadGate _reloads = new();

    /// <summary>
    /// Business details are fetched before the signed-in check, so a signed-out person can still
    /// see company and shops when Session allows. Members load before permissions because the kept
    /// selection is looked up in the fresh Members list, and both are skipped when the overview
    /// call failed.
    /// </summary>
    [RelayCommand]
    public Task LoadAsync(CancellationToken cancellationToken = default) =>
        _reloads.RunAsync(async () =>
        {
            StatusMessage = null;
            // Session changes raise nothing on their own, so the flags derived from it are
            // announced here for the bindings.
            OnPropertyChanged(nameof(CanSeeSubscription));
            OnPropertyChanged(nameof(CanSeeBusiness));
            OnPropertyChanged(nameof(CanEditCompany));
            OnPropertyChanged(nameof(CanSeeMembers));
            OnPropertyChanged(nameof(CanAddMembers));
            OnPropertyChanged(nameof(CanSeePermissions));
            OnPropertyChanged(nameof(HasAccount));

            if (CanSeeBusiness)
            {
                ShowBusiness(await _account.BusinessAsync(cancellationToken).ConfigureAwait(true));
            }

            if (!HasAccount)
            {
                StatusMessage = Localization.Strings.T(
                    "Your business is only on this computer. Create an account to add members, choose a plan and use it on your phone.");
                return;
            }

            var overview = await _account.LoadAsync(cancellationToken).ConfigureAwait(true);
            // Overwritten on each load, so a null error clears an old message.
            ServerMessage = overview.Error;

            if (overview.Value is { } account)
            {
                ShowProfile(account.Profile);
                ShowSubscription(CanSeeSubscription ? account.Subscription : null);
            }

            if (CanSeeMembers && overview.Succeeded)
            {
                var result = await _account.MembersAsync(cancellationToken).ConfigureAwait(true);
                if (result.Value is { } people)
                {
                    Replace(Members, people.Select(Row));
                }
                else
                {
                    ServerMessage = result.Error;
                }
            }

            if (CanSeePermissions && overview.Succeeded)
            {
                var options = await _account.AssignablePermissionsAsync(cancellationToken).ConfigureAwait(true);
                _assignable = options.Value ?? [];
                // ??= keeps an earlier error from the overview or member calls; an empty list
                // after a failure leaves CanEditPermissions false.
                ServerMessage ??= options.Error;

                var keep = SelectedPermissionMember?.Member.Id;
                // Reselects by Id among the fresh rows; no match leaves the selection null.
                SelectedPermissionMember = Members.FirstOrDefault(row => row.Member.Id == keep);
                // Called explicitly because the setter skips an equal value, and then the hook
                // would not rebuild the boxes from the new _assignable.
                ShowPermissions(SelectedPermissionMember);
                // CanEditPermissions also depends on _assignable, which raises no notice of its
                // own.
                OnPropertyChanged(nameof(CanEditPermissions));
            }
        });

    [RelayCommand]
    public async Task SaveNameAsync()
    {
        // The check trims but the untrimmed text is sent: " A " is rejected as one character,
        // while " Al " goes to the server with its spaces.
        if (ProfileName.Trim().Length < 2)
        {
            StatusMessage = "A name needs at least 2 characters.";
            return;
        }

        var result = await _account.RenameAsync(ProfileName).ConfigureAwait(true);
        if (result.Value is { } profile)
        {
            ShowProfile(profile);
            StatusMessage = "Name saved.";
        }
        else
        {
            StatusMessage = result.Error;
        }
    }

    [RelayCommand]
    public async Task SaveCompanyAsync()
    {
        // Company is only set by ShowCompany, so saving needs a company that has been loaded.
        if (!CanEditCompany || Company is null)
        {
            return;
        }

        if (string.IsNullOrWhiteSpace(CompanyName))
        {
            StatusMessage = "The company needs a name.";
            return;
        }

        // The with copy keeps each field of the loaded record that the form does not edit and
        // replaces the six that it does.
        var result = await _account.SaveCompanyAsync(Company with
        {
            Name = CompanyName,
            PhoneNumber = CompanyPhone,
            Email = CompanyEmail,
            Address = CompanyAddress,
            TaxNumber = CompanyTaxNumber,
            ReceiptFooter = CompanyReceiptFooter,
        }).ConfigureAwait(true);

        if (result.Value is { } company)
        {
            // Refilling from the reply makes the boxes show what the server stored.
            ShowCompany(company);
            StatusMessage = "Company saved.";
        }
        else
        {
            StatusMessage = result.Error;
        }
    }

    public async Task ChangeRoleAsync(MemberRow row, string role)
    {
        // Nothing is sent when the row forbids it or the role is unchanged ignoring case, such as
        // Manager to manager.
        if (!row.CanChangeRole || string.Equals(row.Member.Role, role, StringComparison.OrdinalIgnoreCase))
        {
            return;
        }

        var result = await _account.ChangeRoleAsync(row.Member.Id, role).ConfigureAwait(true);
        Apply(row, result, row.Name + " is now " + MemberRoles.Label(role).ToLowerInvariant() + ".");
    }

    public async Task ToggleActiveAsync(MemberRow row)
    {
        if (!row.CanActivate)
        {
            return;
        }

        var result = await _account.ToggleActiveAsync(row.Member.Id).ConfigureAwait(true);
        var member = result.Value;
        // The wording follows the state the server returned; on failure member is null and Apply
        // shows the error instead of this text.
        Apply(row, result, member is { IsActive: true }
            ? Localization.Strings.T("{0} can sign in again.", row.Name)
            : Localization.Strings.T("{0} can no longer sign in.", row.Name));
    }

    /// <summary>Null when it is done — otherwise the reason, which is what is shown. Nothing is changed on screen.</summary>
    public async Task<string?> ChangePasswordAsync(string current, string replacement, string again)
    {
        // Checks run in this order and stop at the first failure: a 5-character replacement that
        // also differs from the repeat reports the length, not the mismatch.
        if (current.Length == 0)
        {
            return "Enter your current password.";
        }

        if (replacement.Length < 8)
        {
            return "Choose a new password of at least 8 characters.";
        }

        if (replacement != again)
        {
            return "The two new passwords are not the same.";
        }

        if (replacement == current)
        {
            return "The new password is the same as the current one.";
        }

        var result = await _account.ChangePasswordAsync(current, replacement).ConfigureAwait(true);
        if (result.Succeeded)
        {
            StatusMessage = "Password changed.";
        }

        // Returns the server's error text unchanged; StatusMessage is set only on success.
        return result.Error;
    }

    /// <summary>
    /// Also raises IsTwoFactorOff, so bindings that need the opposite value update at the same
    /// time.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsTwoFactorOff))]
    public partial bool IsTwoFactorOn { get; set; }

    public bool IsTwoFactorOff => !IsTwoFactorOn;

    /// <summary>Starts setting up two-factor sign-in; the password is sent along because the server asks again.</summary>
    public Task<AccountResult<TwoFactorSetup>> StartTwoFactorAsync(string password)
    {
        // An empty password is answered at once with a completed task and no server call.
        if (password.Length == 0)
        {
            return Task.FromResult<AccountResult<TwoFactorSetup>>(new(null, "Enter your password."));
        }

        return _account.StartTwoFactorAsync(password);
    }

    /// <summary>Nothing is on until this succeeds; the reply holds the recovery codes.</summary>
    public async Task<AccountResult<IReadOnlyList<string>>> ConfirmTwoFactorAsync(string code)
    {
        // Spaces are removed anywhere and other whitespace only at the ends: "123 456" becomes
        // 123456 and passes, while "12345" or "12a456" are rejected; char.IsAsciiDigit refuses
        // non-ASCII digits.
        var digits = code.Replace(" ", string.Empty, StringComparison.Ordinal).Trim();
        if (digits.Length != 6 || !digits.All(char.IsAsciiDigit))
        {
            return new(null, "Enter the 6-digit code your authenticator app shows.");
        }

        var result = await _account.ConfirmTwoFactorAsync(digits).ConfigureAwait(true);
        if (result.Succeeded)
        {
            // The flag, the text and the message change only after the server confirms.
            IsTwoFactorOn = true;
            TwoFactor = "On";
            StatusMessage = "Two-factor sign-in is on.";
        }

        return result;
    }

    /// <summary>
    /// Turns two-factor sign-in on in the server's two steps: the first call starts it with the
    /// password and answers with the secret to add to the authenticator app; the next confirms the
    /// code the app then shows. The reply holds the recovery codes.
    /// </summary>
    public async Task<AccountResult<IReadOnlyList<string>>> EnableTwoFactorAsync(string password, string code)
    {
        // _twoFactorSetup decides the step: while it is null the call starts setup, ignores code
        // and returns no value with the secret inside the message; once it is set the call ignores
        // password and confirms code.
        if (_twoFactorSetup is null)
        {
            var started = await StartTwoFactorAsync(password).ConfigureAwait(true);
            if (started.Value is not { } setup)
            {
                return new(null, started.Error);
            }

            _twoFactorSetup = setup;
            return new(null, Localization.Strings.T("Add this secret to the authenticator app, then enter the six-digit number it shows: {0}", setup.Secret));
        }

        var confirmed = await ConfirmTwoFactorAsync(code).ConfigureAwait(true);
        if (confirmed.Succeeded)
        {
            // Cleared only on success, so a wrong code can be retried without starting over.
            _twoFactorSetup = null;
        }

        return confirmed;
    }

    /// <summary>
    /// Holds the started setup between the two EnableTwoFactorAsync calls and is reset only when
    /// confirmation succeeds.
    /// </summary>
    private TwoFactorSetup? _twoFactorSetup;

    /// <summary>The recovery codes still unused, or a new set when <paramref name="regenerate"/> is set.</summary>
    public Task<AccountResult<IReadOnlyList<string>>> RecoveryCodesAsync(bool regenerate) =>
        _account.RecoveryCodesAsync(regenerate);

    /// <summary>Null when it is done — otherwise the reason, which is what is shown.</summary>
    public async Task<string?> DisableTwoFactorAsync(string password)
    {
        if (password.Length == 0)
        {
            return "Enter your password.";
        }

        var result = await _account.DisableTwoFactorAsync(password).ConfigureAwait(true);
        if (result.Succeeded)
        {
            IsTwoFactorOn = false;
            TwoFactor = "Off";
            StatusMessage = "Two-factor sign-in is off.";
        }

        return result.Error;
    }

    /// <summary>
    /// Everything the form gathered, checked before it is sent. The reply is the person as the server
    /// added them.
    /// </summary>
    public async Task<AccountResult<AddedMember>> AddMemberAsync(NewMember member)
    {
        // Checks stop at the first failure; the email test only looks for an @, so "x@" passes
        // here and anything stricter is left to the server.
        ArgumentNullException.ThrowIfNull(member);

        if (member.Name.Trim().Length < 2)
        {
            return new(null, "Enter their name.");
        }

        if (!member.Email.Contains('@', StringComparison.Ordinal))
        {
            return new(null, "Enter their email — their password is sent there.");
        }

        if (member.ShopUuids.Count == 0)
        {
            return new(null, "Choose at least one shop they work in.");
        }

        var result = await _account.AddMemberAsync(member).ConfigureAwait(true);
        if (result.Value is { } added)
        {
            // The new row goes at the end, with its flags computed by Row from the current
            // Session.
            Members.Add(Row(added.Member));
            StatusMessage = Localization.Strings.T(
                "{0} added as {1}.",
                added.Member.Name,
                MemberRoles.Label(added.Member.Role).ToLowerInvariant());
        }

        return result;
    }

    /// <summary>
    /// Shared by ChangeRoleAsync and ToggleActiveAsync: on failure only StatusMessage changes; on
    /// success the row is replaced in place by one built from the server's member, found by record
    /// equality and skipped if no equal row remains.
    /// </summary>
    private void Apply(MemberRow row, AccountResult<Member> result, string done)
    {
        if (result.Value is not { } member)
        {
            StatusMessage = result.Error;
            return;
        }

        var index = Members.IndexOf(row);
        if (index >= 0)
        {
            Members[index] = Row(member);
        }

        StatusMessage = done;
    }

    /// <summary>
    /// Both flags are false for an owner and for the signed-in person's own row; otherwise they
    /// follow UPDATE_USERS and ACTIVATE_USERS. They are fixed when the row is built, so a Session
    /// change reaches existing rows only when they are rebuilt.
    /// </summary>
    private MemberRow Row(Member member) => new(
        member,
        !member.IsOwner && !member.Id.Equals(Session.UserId) && Session.Can("UPDATE_USERS"),
        !member.IsOwner && !member.Id.Equals(Session.UserId) && Session.Can("ACTIVATE_USERS"));

    /// <summary>
    /// Missing email or phone become a dash; the two-factor text and IsTwoFactorOn are set together
    /// so they agree.
    /// </summary>
    private void ShowProfile(AccountProfile profile)
    {
        HasProfile = true;
        ProfileName = profile.Name;
        Email = profile.Email ?? "—";
        Phone = profile.Phone ?? "—";
        Role = MemberRoles.Label(profile.Role);
        TwoFactor = profile.TwoFactorEnabled ? "On" : "Off";
        IsTwoFactorOn = profile.TwoFactorEnabled;
        AvatarUrl = profile.AvatarUrl;
    }

    /// <summary>
    /// Null, also passed when the viewer may not see the subscription, empties both lists.
    /// Otherwise Plan and Status lines are always present, Price appears only above zero with " /
    /// interval" added when an interval is given, and the grace line needs both the flag and a
    /// date.
    /// </summary>
    private void ShowSubscription(SubscriptionInfo? subscription)
    {
        if (subscription is null)
        {
            Subscription.Clear();
            PlanFeatures.Clear();
            return;
        }

        var lines = new List<AccountLine>
        {
            new("Plan", subscription.PlanName ?? "—"),
            new("Status", MemberRoles.Label(subscription.Status)),
        };

        if (subscription.Price > 0)
        {
            lines.Add(new("Price", Format.Currency(subscription.Price) + (subscription.Interval is { Length: > 0 } interval ? " / " + interval : string.Empty)));
        }

        if (subscription.TrialEndsAt is { } trial)
        {
            lines.Add(new("Trial ends", Day(trial)));
        }

        if (subscription.CurrentPeriodEnd is { } period)
        {
            lines.Add(new("Renews or ends", Day(period)));
        }

        if (subscription.OnGracePeriod && subscription.GracePeriodEndsAt is { } grace)
        {
            lines.Add(new("Grace period until", Day(grace)));
        }

        Replace(Subscription, lines);
        Replace(PlanFeatures, subscription.Features.Select(feature => new AccountLine(MemberRoles.Label(feature.Name), feature.Value)));
    }

    /// <summary>
    /// A reply without a company leaves the previous company fields in place, while shops are
    /// replaced each time, so an empty list clears them.
    /// </summary>
    private void ShowBusiness(BusinessDetails business)
    {
        if (business.Company is { } company)
        {
            ShowCompany(company);
        }

        Replace(Shops, business.Shops);
    }

    /// <summary>
    /// Null optional fields become empty strings so the text boxes bind to non-null text.
    /// </summary>
    private void ShowCompany(CompanyDetails company)
    {
        Company = company;
        CompanyName = company.Name;
        CompanyPhone = company.PhoneNumber ?? string.Empty;
        CompanyEmail = company.Email ?? string.Empty;
        CompanyAddress = company.Address ?? string.Empty;
        CompanyTaxNumber = company.TaxNumber ?? string.Empty;
        CompanyReceiptFooter = company.ReceiptFooter ?? string.Empty;
    }

    /// <summary>
    /// Converts to the machine's local time, then formats with the invariant culture: day without a
    /// leading zero, abbreviated month name, four-digit year.
    /// </summary>
    private static string Day(DateTimeOffset at) => at.ToLocalTime().ToString("d MMM yyyy", CultureInfo.InvariantCulture);

    /// <summary>
    /// Clears first and only then enumerates items, so a lazy query runs after the clear and must
    /// not read from target itself; each item raises its own Add notice.
    /// </summary>
    private static void Replace<T>(ObservableCollection<T> target, IEnumerable<T> items)
    {
        target.Clear();
        foreach (var item in items)
        {
            target.Add(item);
        }
    }
}
