namespace Ixvinix.Application.Sync;

/// <summary>Packages the databases up and either hands them to the platform or writes them to a folder.</summary>
public interface ISupportCopy
{
    /// <summary>
    /// A note with no databases behind it, or no one logged in, is refused.
    /// </summary>
    Task<SupportCopyResult> SendAsync(
        string? note, string companyUuid, string companyName, CancellationToken cancellationToken = default);
}
