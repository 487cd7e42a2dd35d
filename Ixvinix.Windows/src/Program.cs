using Microsoft.Data.Sqlite;
using Microsoft.UI.Xaml;
using Ixvinix.Infrastructure.Persistence;
using Velopack;
using WinRT;

namespace Ixvinix.Windows;

/// <summary>
/// The title and text of a startup-failure dialog, and whether it offers Try again.
/// </summary>
public sealed record StartupFailureMessage(string Title, string Body, bool CanRetry)
{
    /// <summary>
    /// Only the title and body are exposed for deconstruction; callers that need CanRetry read the
    /// property.
    /// </summary>
    public void Deconstruct(out string title, out string body)
    {
        title = Title;
        body = Body;
    }
}

public static class StartupFailure
{
    // SQLITE_CORRUPT (11) and SQLITE_NOTADB (26): the file is damaged, or is not a SQLite database at all.
    private const int SqliteCorrupt = 11;
    private const int SqliteNotADatabase = 26;

    /// <summary>
    /// Whether a startup failure is worth one check of the file itself before naming it as damage.
    /// Only corruption takes the check.
    /// </summary>
    public static bool WarrantsFileCheck(Exception exception)
    {
        ArgumentNullException.ThrowIfNull(exception);
        // Schema-too-new and other failures skip the check, because a copy of the file would not
        // change what is said for them.
        return Unwrap(exception) is SqliteException
        {
            SqliteErrorCode: SqliteCorrupt or SqliteNotADatabase
        };
    }

    /// <summary>
    /// What to say when opening the database before the window could not complete.
    /// </summary>
    /// <remarks>
    /// <paramref name="check"/> is the result of a check of a copy of the file, taken only for corruption;
    /// it is null when no check was taken.
    /// </remarks>
    public static StartupFailureMessage Describe(Exception exception, string databasePath, string logDirectory,
        DatabaseFileCheckResult? check = null)
    {
        ArgumentNullException.ThrowIfNull(exception);
        // Every message ends with both paths, so the operator can find the file and the log to
        // send to support.
        var where = $"Database: {databasePath}\nLog: {logDirectory}";

        // The same unwrapping as in WarrantsFileCheck is used, so both methods judge the same
        // inner exception.
        var inner = Unwrap(exception);

        // This is tested before the SQLite codes; it offers no retry, because the file is readable
        // and retrying would fail the same way.
        if (inner is SchemaTooNewException schemaTooNew)
        {
            return new StartupFailureMessage(
                "This till needs a newer version of Ixvinix",
                $"The database was last opened by a newer build (schema version {schemaTooNew.DatabaseVersion}); " +
                $"this one understands up to version {schemaTooNew.SupportedVersion}. " +
                "Nothing has been changed. Install the newer version and open Ixvinix again.\n\n" + where,
                CanRetry: false);
        }

        if (inner is SqliteException sqlite)
        {
            switch (sqlite.SqliteErrorCode)
            {
                case SqliteCorrupt:
                case SqliteNotADatabase:
                    // Only the two damage codes reach this point, so the check result is read here
                    // and nowhere else.
                    return DescribeDamageClaim(sqlite, check, where);
            }
        }

        // Any other failure offers no retry; the advice is to restart Ixvinix.
        return new StartupFailureMessage(
            "Ixvinix could not start",
            $"Opening the database failed: {inner.Message}\n\n" +
            "Nothing has been changed. Close Ixvinix and open it again; if this screen comes back, " +
            "send the log to support.\n\n" + where,
            CanRetry: false);
    }

    private static StartupFailureMessage DescribeDamageClaim(
        SqliteException sqlite, DatabaseFileCheckResult? check, string where)
    {
        // A null check and an unrecognised state both fall through to default.
        switch (check?.State)
        {
            case DatabaseFileState.Intact:
                // An intact copy means the damage was not in the file itself, so Try again is
                // offered.
                return new StartupFailureMessage(
                    "Ixvinix could not open its database just now",
                    $"Opening it failed (\"{sqlite.Message}\"), but a check of a copy found the file " +
                    "intact — the sales and products in it are all readable. Nothing has been changed.\n\n" +
                    "Press Try again. If it keeps failing, something else may be getting in the way of " +
                    "the file: close every other copy of Ixvinix and any program that might open it — a " +
                    "database viewer, a backup or sync tool — then try again.\n\n" + where,
                    CanRetry: true);

            case DatabaseFileState.InUse:
                // Check.Detail is used without a null guard in this case and in the Unreadable
                // case, on the expectation that a check which could not read the file says why.
                return new StartupFailureMessage(
                    "Another program has Ixvinix's database open",
                    $"Opening it failed (\"{sqlite.Message}\"), and the file could not even be read for a " +
                    $"check because another program holds it ({check.Detail}). Nothing has been changed.\n\n" +
                    "Close every other copy of Ixvinix and any program that might have the file open, " +
                    "then press Try again.\n\n" + where,
                    CanRetry: true);

            case DatabaseFileState.Damaged:
                // Confirmed damage withholds Try again, since reopening the same file cannot
                // succeed; the text tells the operator to keep the file, because it holds the
                // unsynced sales.
                return new StartupFailureMessage(
                    "Ixvinix's database is damaged",
                    $"Opening it failed (\"{sqlite.Message}\"), and a check of a copy " +
                    // SQLITE_NOTADB is reported by the open and not always repeated by the walk; the walk's
                    // own words only say something else is wrong when they are not a repeat of the same.
                    (string.IsNullOrWhiteSpace(check.Detail) || check.Detail == sqlite.Message
                        ? "found the same damage in the file itself."
                        : $"confirmed the file itself is damaged: {check.Detail.TrimEnd('.')}.") +
                    " Nothing has been changed.\n\n" +
                    "Keep the database file exactly as it is — do not delete, replace or restore over it — " +
                    "and send it with the log to support: it is the only copy of this till's unsynced " +
                    "sales.\n\n" + where,
                    CanRetry: false);

            case DatabaseFileState.Missing:
                // A file that vanished between the open and the check may have been mid-move, so
                // retrying can succeed once it is restored.
                return new StartupFailureMessage(
                    "Ixvinix could not find its database",
                    $"Opening it failed (\"{sqlite.Message}\"), and by the time it was checked there was " +
                    "no file at the path below. Nothing has been changed. If the file was being moved or " +
                    "restored, put it back and press Try again.\n\n" + where,
                    CanRetry: true);

            case DatabaseFileState.Unreadable:
                // An unreadable file leaves the question open, so retry is offered and the
                // file-keeping warning is still given.
                return new StartupFailureMessage(
                    "Ixvinix could not open its database",
                    $"Opening it failed (\"{sqlite.Message}\"), and the file could not be read for a " +
                    $"check ({check.Detail}), so whether it is damaged is not known. Nothing has been " +
                    "changed.\n\n" +
                    "Press Try again. Keep the database file exactly as it is — do not delete, replace or " +
                    "restore over it — and send it with the log to support: it is the only copy of this " +
                    "till's unsynced sales.\n\n" + where,
                    CanRetry: true);

            // No check was taken, or it gave no usable answer.
            default:
                // Without a check there is no evidence either way, so no retry is offered and the
                // advice is a full restart first.
                return new StartupFailureMessage(
                    "Ixvinix could not open its database",
                    $"SQLite reported the database as damaged while opening it (\"{sqlite.Message}\"). " +
                    "Nothing has been changed.\n\n" +
                    "Close every copy of Ixvinix and open it again — if the file itself is intact, that is " +
                    "often enough. If this screen comes back, keep the database file as it is and send the " +
                    "log to support before trying anything else: it is the only copy of this till's " +
                    "unsynced sales.\n\n" + where,
                    CanRetry: false);
        }
    }

    /// <summary>
    /// Looks through single-exception AggregateException and TypeInitializationException wrappers to the
    /// exception inside.
    /// </summary>
    private static Exception Unwrap(Exception exception)
    {
        var current = exception;
        // Wrappers are peeled off only while there is one clear inner exception. For example, an
        // AggregateException holding two exceptions stops the loop and is described as it is.
        while (current is AggregateException { InnerExceptions.Count: 1 } or TypeInitializationException
            && current.InnerException is not null)
        {
            current = current.InnerException;
        }

        return current;
    }
}

public static class Program
{
    [STAThread]
    public static void Main(string[] args)
    {
        // Velopack must handle its install and update hooks before any window or COM setup starts.
        VelopackApp.Build().Run();

        // COM wrappers must be set up before XAML starts.
        WinRT.ComWrappersSupport.InitializeComWrappers();
        Microsoft.UI.Xaml.Application.Start(p =>
        {
            var context = new Microsoft.UI.Dispatching.DispatcherQueueSynchronizationContext(
                Microsoft.UI.Dispatching.DispatcherQueue.GetForCurrentThread());
            // The dispatcher context is installed before App is created, so awaits in the app
            // resume on the UI thread.
            SynchronizationContext.SetSynchronizationContext(context);
            _ = new App();
        });
    }
}
