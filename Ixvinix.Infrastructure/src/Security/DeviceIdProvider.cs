/*
 * Keeps this machine's identifier as a GUID string in a text file. The first read of DeviceId
 * loads it, or writes a new GUID to the file if none is readable, and caches it. Adopt replaces
 * both the file and the cache with a GUID supplied from elsewhere.
 */
using Ixvinix.Application.Abstractions;

namespace Ixvinix.Infrastructure.Security;

/// <summary>
/// Keeps this machine's identity in a small plain-text file, created on first
/// use.
/// </summary>
public sealed class DeviceIdProvider : IDeviceIdProvider
{
    private readonly string _path;
    private readonly object _gate = new();
    /// <summary>
    /// Cached normalized identifier. It stays null until DeviceId is first read or Adopt writes a
    /// new value.
    /// </summary>
    private string? _deviceId;

    public DeviceIdProvider(string? path = null)
    {
        _path = path ?? DefaultPath();
    }

    public string DeviceId
    {
        get
        {
            lock (_gate)
            {
                // The lock stops two threads from each creating a different GUID on first use.
                return _deviceId ??= LoadOrCreate(_path);
            }
        }
    }

    public void Adopt(string deviceId)
    {
        // Input that is not a GUID is ignored, so the stored identifier is never replaced by one.
        if (!Guid.TryParse(deviceId, out var guid))
        {
            return;
        }

        lock (_gate)
        {
            // Guid.ToString() yields the lowercase hyphenated form, so "ABC…" and "abc…" compare
            // equal and the file content is always written in one format.
            var normalized = guid.ToString();
            var current = _deviceId ?? LoadOrCreate(_path);
            if (string.Equals(normalized, current, StringComparison.OrdinalIgnoreCase))
            {
                return; // Already agreed
            }

            File.WriteAllText(_path, normalized);
            _deviceId = normalized;
        }
    }

    public static string DefaultPath() =>
        Path.Combine(
            Ixvinix.Infrastructure.Configuration.AppEdition.LocalFolder, "device-id");

    private static string LoadOrCreate(string path)
    {
        // The file content is trimmed before parsing. Unparseable content is overwritten with a
        // fresh GUID.
        if (File.Exists(path)
            && Guid.TryParse(File.ReadAllText(path).Trim(), out var existing))
        {
            return existing.ToString();
        }

        var created = Guid.NewGuid().ToString();
        var folder = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(folder))
        {
            Directory.CreateDirectory(folder);
        }

        File.WriteAllText(path, created);
        return created;
    }
}
