// STAND-IN for Windows DPAPI (System.Security.Cryptography.ProtectedData), which exists only on
// Windows. Compiled into Ixvinix.Infrastructure only when the build is not on Windows; on Windows
// the real package is referenced instead. It really protects the bytes: AES-GCM under a random
// 256-bit key kept in a file readable by this user alone (~/.ixvinix-dpapi.key), with the optional
// entropy bound in as associated data, so the wrong key or entropy fails as DPAPI does, with a
// CryptographicException.

namespace System.Security.Cryptography;

/// <summary>Whose key protects the data. Both scopes use this user's key file here.</summary>
public enum DataProtectionScope
{
    CurrentUser,
    LocalMachine,
}

/// <summary>The two DPAPI calls the token store makes.</summary>
public static class ProtectedData
{
    private const int KeySize = 32;
    private const int NonceSize = 12;
    private const int TagSize = 16;
    private static readonly Lock Gate = new();

    /// <summary>The key file, under the user's profile.</summary>
    public static string KeyPath { get; } = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.UserProfile, Environment.SpecialFolderOption.DoNotVerify),
        ".ixvinix-dpapi.key");

    public static byte[] Protect(byte[] userData, byte[]? optionalEntropy, DataProtectionScope scope)
    {
        ArgumentNullException.ThrowIfNull(userData);
        var output = new byte[NonceSize + TagSize + userData.Length];
        var nonce = output.AsSpan(0, NonceSize);
        RandomNumberGenerator.Fill(nonce);
        using var aes = new AesGcm(Key(create: true)!, TagSize);
        aes.Encrypt(nonce, userData, output.AsSpan(NonceSize + TagSize), output.AsSpan(NonceSize, TagSize), Associated(optionalEntropy, scope));
        return output;
    }

    public static byte[] Unprotect(byte[] encryptedData, byte[]? optionalEntropy, DataProtectionScope scope)
    {
        ArgumentNullException.ThrowIfNull(encryptedData);
        if (encryptedData.Length < NonceSize + TagSize)
        {
            throw new CryptographicException("The data is not protected data.");
        }

        // Without a key file nothing protected here can be read back.
        var key = Key(create: false) ?? throw new CryptographicException("The key that protected this data is gone.");
        var plain = new byte[encryptedData.Length - NonceSize - TagSize];
        using var aes = new AesGcm(key, TagSize);
        aes.Decrypt(encryptedData.AsSpan(0, NonceSize), encryptedData.AsSpan(NonceSize + TagSize),
            encryptedData.AsSpan(NonceSize, TagSize), plain, Associated(optionalEntropy, scope));
        return plain;
    }

    private static byte[] Associated(byte[]? entropy, DataProtectionScope scope) =>
        [(byte)scope, .. entropy ?? []];

    private static byte[]? Key(bool create)
    {
        lock (Gate)
        {
            if (File.Exists(KeyPath))
            {
                var stored = File.ReadAllBytes(KeyPath);
                return stored.Length == KeySize
                    ? stored
                    : throw new CryptographicException("The protection key file is damaged.");
            }

            if (!create)
            {
                return null;
            }

            var key = RandomNumberGenerator.GetBytes(KeySize);
            var options = new FileStreamOptions { Mode = FileMode.CreateNew, Access = FileAccess.Write };
            if (!OperatingSystem.IsWindows())
            {
                options.UnixCreateMode = UnixFileMode.UserRead | UnixFileMode.UserWrite;
            }

            using (var file = new FileStream(KeyPath, options))
            {
                file.Write(key);
            }

            return key;
        }
    }
}
