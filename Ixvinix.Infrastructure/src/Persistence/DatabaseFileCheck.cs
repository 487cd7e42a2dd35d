using System.Diagnostics;
using System.Security.Cryptography;
using Microsoft.Data.Sqlite;

namespace Ixvinix.Infrastructure.Persistence;

/// <summary>
/// Interrogates the database file by *other* means than SQLite.
///
/// <para>Exists for the first-run wizard's CheckStep, which must decide
/// whether a file is a healthy Ixvinix database BEFORE anything may
/// create one — that decision is what keeps the wizard Open step's
/// "never touches the file" promise.</para>
///
/// <para>The copy-first discipline is not optional. The check inspects a
/// scratch snapshot and reports the original as
/// <see cref="DatabaseFileState.InUse"/> when it cannot be copied: opening
/// the original — even read-only — would make SQLite create a
/// `-wal`/`-shm` pair beside it, which is a mutation and defeats the
/// purpose.</para>
/// </summary>
public static class DatabaseFileCheck
{
    private const int SharingViolation = 32;
    private const int LockViolation = 33;

    /// <summary>
    /// Classifies the file at <paramref name="databasePath"/> without mutating
    /// it. `scratchRoot` receives the snapshot; defaults to the system temp
    /// directory. The snapshot is deleted on the way out, including when
    /// <see cref="DatabaseFileState.InUse"/> is returned.
    /// </summary>
    public static DatabaseFileCheckResult Check(string databasePath, string? scratchRoot = null)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(databasePath);

        if (!File.Exists(databasePath))
        {
            return new DatabaseFileCheckResult(DatabaseFileState.Missing);
        }

        // A fresh GUID-named folder per call means the `CreateNew` copies below cannot collide
        // with an earlier or concurrent check. It is created before the `try`, so a failure here
        // leaves nothing to delete.
        var scratch = Path.Combine(scratchRoot ?? Path.GetTempPath(),
            $"ixvinix-check-{Guid.NewGuid():N}");
        Directory.CreateDirectory(scratch);

        try
        {
            var copy = Path.Combine(scratch, Path.GetFileName(databasePath));

            // The `-wal` sibling holds changes that never reached the main
            // file. Copying only the main file would report committed-but-
            // unflushed data as missing; copying the sidecar makes SQLite
            // recover onto a scratch file at open.
            try
            {
                CopyShared(databasePath, copy);

                if (File.Exists(databasePath + "-wal"))
                {
                    CopyShared(databasePath + "-wal", copy + "-wal");
                }
            }
            catch (IOException exception)
                when ((exception.HResult & 0xFFFF) is SharingViolation or LockViolation)
            {
                return new DatabaseFileCheckResult(DatabaseFileState.InUse, exception.Message);
            }
            catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
            {
                return new DatabaseFileCheckResult(DatabaseFileState.Unreadable, exception.Message);
            }

            // Inspection runs only on the copy, so any `-shm` file or WAL recovery SQLite produces
            // stays inside the scratch folder.
            var result = Inspect(copy);
            // Evidence is attached to every verdict that reaches inspection, Intact included.
            return result with { Evidence = Evidence(databasePath, copy) };
        }
        finally
        {
            try
            {
                Directory.Delete(scratch, recursive: true);
            }
            catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
            {
                // Scratch space is the operating system's to reclaim.
            }
        }
    }

    /// <summary>
    /// Opens `source` with the sharing a *reader* uses, so the copy works
    /// beside a `-wal` writer instead of failing against it.
    /// </summary>
    private static void CopyShared(string source, string destination)
    {
        using var reader = new FileStream(source, FileMode.Open, FileAccess.Read,
            FileShare.ReadWrite | FileShare.Delete);
        using var writer = new FileStream(destination, FileMode.CreateNew, FileAccess.Write, FileShare.None);
        reader.CopyTo(writer);
    }

    /// <summary>
    /// Identity evidence recorded beside the verdict. A wizard that destroys
    /// data needs to show what was wrong and from which engine the verdict
    /// came — otherwise "Damaged" is a word with nothing underneath it.
    /// </summary>
    private static string Evidence(string original, string copy)
    {
        var parts = new List<string>
        {
            $"original sha256 {Hash(original)} ({Length(original)} bytes)",
            $"copy sha256 {Hash(copy)} ({Length(copy)} bytes)",
        };

        // The SQLite version and the native library actually loaded in the
        // process.
        try
        {
            // An in-memory database touches no file, so asking for the version cannot disturb the
            // file under check.
            using var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            using var command = connection.CreateCommand();
            command.CommandText = "SELECT sqlite_version();";
            parts.Add($"sqlite {command.ExecuteScalar()}");
        }
        catch (SqliteException exception)
        {
            parts.Add($"sqlite version unavailable: {exception.Message}");
        }

        try
        {
            using var process = Process.GetCurrentProcess();
            var modules = process.Modules.Cast<ProcessModule>()
                .Where(module => module.ModuleName.Contains("sqlite", StringComparison.OrdinalIgnoreCase))
                .Select(module => module.FileName);
            // If no module name contains "sqlite", this entry ends in an empty list rather than
            // failing.
            parts.Add($"loaded {string.Join(", ", modules)}");
        }
        catch (Exception exception) when (
            exception is InvalidOperationException or System.ComponentModel.Win32Exception or NotSupportedException)
        {
            parts.Add($"modules unavailable: {exception.Message}");
        }

        return string.Join("; ", parts);
    }

    /// <summary>
    /// SHA-256 of `path`, truncated to 16 hex digits — a wizard needs to
    /// answer "is this the file I think it is", not to produce a checksum
    /// somebody will copy.
    ///
    /// Shared for the same reason as CopyShared — this may run beside SQLite.
    /// Failure is reported as evidence rather than thrown: a missing digest
    /// must not discard the verdict.
    /// </summary>
    private static string Hash(string path)
    {
        try
        {
            using var stream = new FileStream(path, FileMode.Open, FileAccess.Read,
                FileShare.ReadWrite | FileShare.Delete);
            var digest = SHA256.HashData(stream);
            // 16 hex digits keep the first 8 of the 32 digest bytes.
            return Convert.ToHexString(digest)[..16];
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            return $"unreadable ({exception.Message})";
        }
    }

    /// <summary>
    /// -1 marks a file that has gone missing, so the evidence line still forms.
    /// </summary>
    private static long Length(string path) => File.Exists(path) ? new FileInfo(path).Length : -1;

    private static DatabaseFileCheckResult Inspect(string copy)
    {
        var builder = new SqliteConnectionStringBuilder
        {
            DataSource = copy,
            Mode = SqliteOpenMode.ReadWrite,
            Pooling = false,
        };

        using var connection = new SqliteConnection(builder.ToString());
        try
        {
            connection.Open();

            using var command = connection.CreateCommand();
            // The argument caps the report at 10 problem rows.
            command.CommandText = "PRAGMA integrity_check(10);";

            var rows = new List<string>();
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                rows.Add(reader.GetString(0));
            }

            // Only a single "ok" row counts as intact. Any other outcome, an empty result
            // included, is Damaged and carries the returned rows.
            return rows is ["ok"]
                ? new DatabaseFileCheckResult(DatabaseFileState.Intact)
                : new DatabaseFileCheckResult(DatabaseFileState.Damaged, string.Join("; ", rows));
        }
        catch (SqliteException exception)
        {
            // The copy was readable, so a failure to open or query it, such as a file that is not
            // a database, counts as damage rather than Unreadable.
            return new DatabaseFileCheckResult(DatabaseFileState.Damaged, exception.Message);
        }
    }
}
