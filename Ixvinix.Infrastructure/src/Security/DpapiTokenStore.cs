using System.Security.Cryptography;
using System.Text;
using Ixvinix.Application.Abstractions;

namespace Ixvinix.Infrastructure.Security;

/// <summary>
/// Keeps the bearer token in a file protected with the Windows Data Protection
/// API.
/// </summary>
/// <remarks>
/// The protection scope is <c>CurrentUser</c> and carries a fixed entropy
/// value, so Windows decrypts it only for the same user profile on this
/// machine.
/// </remarks>
public sealed class DpapiTokenStore : ITokenStore
{
    // Fixed, not a secret: it only namespaces the protection against other
    // DPAPI consumers and must stay stable across versions.
    private static readonly byte[] Entropy =
        "Ixvinix.TokenStore.v1"u8.ToArray();

    private readonly string _path;
    private readonly Lock _sync = new();
    private string? _cached;
    private bool _loaded;

    public DpapiTokenStore(string? path = null)
    {
        _path = path ?? DefaultPath();
    }

    public static string DefaultPath() =>
        Path.Combine(
            Ixvinix.Infrastructure.Configuration.AppEdition.LocalFolder, "session.dat");

    public ValueTask<string?> ReadAsync(CancellationToken cancellationToken = default)
    {
        lock (_sync)
        {
            // The disk is read at most once; after that, SaveAsync and ClearAsync keep the cache
            // authoritative, so changes made to the file by others are not seen.
            if (!_loaded)
            {
                _cached = ReadFromDisk();
                _loaded = true;
            }

            return ValueTask.FromResult(_cached);
        }
    }

    public ValueTask SaveAsync(string token, CancellationToken cancellationToken = default)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(token);

        lock (_sync)
        {
            var folder = Path.GetDirectoryName(_path);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }

            // Protection is tied to the current Windows user, so a copy of this file is unreadable
            // under another profile.
            var protectedBytes = ProtectedData.Protect(
                Encoding.UTF8.GetBytes(token), Entropy, DataProtectionScope.CurrentUser);

            // Write to a sibling temporary file and move it into place so a
            // crash mid-write cannot leave a corrupt token behind.
            var temporary = _path + ".tmp";
            File.WriteAllBytes(temporary, protectedBytes);
            // Overwrite is needed because a previous token file normally exists.
            File.Move(temporary, _path, overwrite: true);

            _cached = token;
            _loaded = true;
        }

        return ValueTask.CompletedTask;
    }

    public ValueTask ClearAsync(CancellationToken cancellationToken = default)
    {
        lock (_sync)
        {
            if (File.Exists(_path))
            {
                File.Delete(_path);
            }

            _cached = null;
            // Marking the cache as loaded records "signed out" without a later disk read.
            _loaded = true;
        }

        return ValueTask.CompletedTask;
    }

    private string? ReadFromDisk()
    {
        if (!File.Exists(_path))
        {
            return null;
        }

        try
        {
            var protectedBytes = File.ReadAllBytes(_path);
            var bytes = ProtectedData.Unprotect(
                protectedBytes, Entropy, DataProtectionScope.CurrentUser);
            // Decryption runs on every first read, so a profile change yields null rather than an
            // error.
            return Encoding.UTF8.GetString(bytes);
        }
        catch (CryptographicException)
        {
            // Unreadable (different user or machine) or corrupt: treat as signed out.
            return null;
        }
        catch (IOException)
        {
            // A file locked or removed between the existence check and the read also counts as
            // signed out.
            return null;
        }
    }
}
