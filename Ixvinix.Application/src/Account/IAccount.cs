namespace Ixvinix.Application.Account;
/// <summary>
/// The settings screen's own reads and writes: none of them is an offline
/// entity, each is a server-owned figure the screen loads for itself, and the
/// calls the screen makes reply with the figure rather than a bare confirmation.
/// </summary>
public interface IAccount
{
    /// <summary>The name over the org-level profile and the welcome line.</summary>
    Task<AccountResult<AccountOverview>> LoadAsync(CancellationToken cancellationToken = default);
    /// <summary>Renames the profile.</summary>
    Task<AccountResult<AccountProfile>> RenameAsync(string name, CancellationToken cancellationToken = default);
    /// <summary>The roster of members.</summary>
    Task<AccountResult<IReadOnlyList<Member>>> MembersAsync(CancellationToken cancellationToken = default);
    /// <summary>Changes the password; a wrong current one is reported as such rather
    /// than as a failure of the call.</summary>
    Task<AccountResult<bool>> ChangePasswordAsync(string current, string replacement,
        CancellationToken cancellationToken = default);
    /// <summary>Starts turning 2FA on, confirming the password first.</summary>
    Task<AccountResult<TwoFactorSetup>> StartTwoFactorAsync(string password,
        CancellationToken cancellationToken = default);
    /// <summary>Finishes turning 2FA on, and reports the recovery codes, which are
    /// shown once and never again.</summary>
    Task<AccountResult<IReadOnlyList<string>>> ConfirmTwoFactorAsync(string code,
        CancellationToken cancellationToken = default);
    /// <summary>The recovery codes, minting a fresh set when regenerating.</summary>
    Task<AccountResult<IReadOnlyList<string>>> RecoveryCodesAsync(bool regenerate,
        CancellationToken cancellationToken = default);
    /// <summary>Turns 2FA off.</summary>
    Task<AccountResult<bool>> DisableTwoFactorAsync(string password, CancellationToken cancellationToken = default);
    /// <summary>Adds a member. The reply carries the person's own details, because
    /// the new member does not reach the local catalogue until the next sync.</summary>
    Task<AccountResult<AddedMember>> AddMemberAsync(
        NewMember member, CancellationToken cancellationToken = default);
    /// <summary>Changes a member's role.</summary>
    Task<AccountResult<Member>> ChangeRoleAsync(int memberId, string role,
        CancellationToken cancellationToken = default);
    /// <summary>Toggles a member between active and inactive.</summary>
    Task<AccountResult<Member>> ToggleActiveAsync(int memberId,
        CancellationToken cancellationToken = default);
    /// <summary>The permissions this server will let a member be given.</summary>
    Task<AccountResult<IReadOnlyList<PermissionOption>>> AssignablePermissionsAsync(
        CancellationToken cancellationToken = default);
    /// <summary>Sets a member's permissions. The reply is the whole member rather
    /// than an empty OK, so the grid is never left to be inferred.</summary>
    Task<AccountResult<Member>> AssignPermissionsAsync(int memberId,
        IReadOnlyList<int> permissionIds, CancellationToken cancellationToken = default);
    /// <summary>Saves the company details and returns what the server now holds.</summary>
    Task<AccountResult<CompanyDetails>> SaveCompanyAsync(CompanyDetails company,
        CancellationToken cancellationToken = default);
    /// <summary>The business's letterhead details.</summary>
    Task<BusinessDetails> BusinessAsync(CancellationToken cancellationToken = default);
}
