using Microsoft.Extensions.Logging;
using Ixvinix.Infrastructure.Persistence;

namespace Ixvinix.Windows;

/// <summary>
/// Logging for start-up and whole-process failures: schema migrations, the database opening on
/// retry, fatal errors and skipped update checks.
/// </summary>
internal static partial class AppLog
{
    // Informational rather than Warning: on a brand-new database every migration is "applied", so
    // a healthy first start would otherwise line up with the real warnings humans read logs for.
    [LoggerMessage(EventId = 1000, Level = LogLevel.Information,
        Message = "Applied schema migrations {Versions}; database is now at version {Version}.")]
    public static partial void MigrationsApplied(ILogger logger, IReadOnlyList<int> versions, int version);

    /// <summary>
    /// Logged when no migration was applied, so each start records which schema version the
    /// database is at.
    /// </summary>
    [LoggerMessage(EventId = 1001, Level = LogLevel.Information,
        Message = "Database schema is current at version {Version}.")]
    public static partial void SchemaCurrent(ILogger logger, int version);

    /// <summary>
    /// The whole message is the caller's context text; the exception carries the detail, and
    /// Critical marks a failure that ends the process.
    /// </summary>
    [LoggerMessage(EventId = 1002, Level = LogLevel.Critical, Message = "{Context}")]
    public static partial void Fatal(ILogger logger, Exception exception, string context);

    // On the retry path. After a first failure the connection cannot be trusted, so evidence is
    // taken from a copy of the files and logged, and the database is opened once more.
    [LoggerMessage(EventId = 1003, Level = LogLevel.Warning,
        Message = "Checked a copy of the database after it failed to open: {State}. {Detail} Evidence: {Evidence}")]
    public static partial void DatabaseFileChecked(
        ILogger logger, DatabaseFileState state, string detail, string evidence);

    /// <summary>
    /// Follows DatabaseFileChecked, so a log showing both means the first failure did not repeat.
    /// </summary>
    [LoggerMessage(EventId = 1004, Level = LogLevel.Information,
        Message = "The database opened on retry.")]
    public static partial void DatabaseOpenedOnRetry(ILogger logger);

    /// <summary>
    /// Informational: a skipped check is retried on the next start and does not stop the app.
    /// </summary>
    [LoggerMessage(EventId = 1010, Level = LogLevel.Information,
        Message = "Update check did not complete; trying again next start.")]
    public static partial void UpdateCheckSkipped(ILogger logger, Exception exception);
}
