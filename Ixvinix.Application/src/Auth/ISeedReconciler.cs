namespace Ixvinix.Application.Auth;

/// <summary>What the app does with the seed it was built with, which no other place should know about.</summary>
public interface ISeedReconciler
{
    /// <summary>Whether a seed from the server has ever been reconciled on this computer.</summary>
    Task<bool> HasSeedsAsync(CancellationToken cancellationToken = default);

    /// <summary>Checks that the seeded records are here and repairs them when they are not.</summary>
    /// <param name="shopUuid">The session's shop, which has to be identical on every computer.</param>
    Task ReconcileSeedsAsync(string shopUuid, CancellationToken cancellationToken = default);
}
