namespace Ixvinix.Application.Auth;

/// <summary>The company this computer has been registered for before anyone has logged in.</summary>
public interface ILocalBusiness
{
    /// <summary>Whether this computer is anchored to a local company and therefore online-only.</summary>
    Task<bool> IsLocalOnlyAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// The company recorded on this computer before anyone signed in, kept as a holding shop so
    /// that registration can hand it to the server.
    /// </summary>
    Task<LocalCompanyShop> CurrentAsync(CancellationToken cancellationToken = default);

    /// <summary>Records the company entered on the greeting screen, as a shop the seeder can build on.</summary>
    Task<LocalCompanyShop> CreateAsync(NewBusiness business, CancellationToken cancellationToken = default);

    /// <summary>Remembers that the company now exists on the server, with its own id.</summary>
    Task MarkLinkedAsync(CancellationToken cancellationToken = default);

    /// <summary>Forgets the company — used when registration is abandoned before the server is reached.</summary>
    Task WipeAsync(CancellationToken cancellationToken = default);
}
