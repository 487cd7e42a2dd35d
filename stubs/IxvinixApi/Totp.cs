// The stand-in for the Ixvinix API server (not the real server): authenticator codes for two-factor
// sign-in, the RFC 6238 scheme authenticator apps use (HMAC-SHA1, 30-second steps, 6 digits).
using System.Security.Cryptography;
using System.Text;

namespace IxvinixApi;

internal static class Totp
{
    private const string Alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ234567";

    /// <summary>A new shared secret in Base32, the form authenticator apps take.</summary>
    public static string NewSecret()
    {
        var bytes = RandomNumberGenerator.GetBytes(20);
        var text = new StringBuilder();
        for (var bit = 0; bit < bytes.Length * 8; bit += 5)
        {
            var index = 0;
            for (var i = 0; i < 5; i++)
            {
                var at = bit + i;
                index = (index << 1) | (at < bytes.Length * 8 ? (bytes[at / 8] >> (7 - at % 8)) & 1 : 0);
            }

            text.Append(Alphabet[index]);
        }

        return text.ToString();
    }

    public static string Code(string secret, DateTimeOffset at) => Code(Decode(secret), at.ToUnixTimeSeconds() / 30);

    /// <summary>True when <paramref name="code"/> is the code of this step or of the one either side.</summary>
    public static bool Checks(string secret, string? code, DateTimeOffset at)
    {
        var step = at.ToUnixTimeSeconds() / 30;
        var key = Decode(secret);
        return code is not null && new[] { step - 1, step, step + 1 }.Any(candidate => Code(key, candidate) == code.Trim());
    }

    private static string Code(byte[] key, long step)
    {
        var counter = BitConverter.GetBytes(step);
        if (BitConverter.IsLittleEndian)
        {
            Array.Reverse(counter);
        }

        var hash = HMACSHA1.HashData(key, counter);
        var offset = hash[^1] & 0x0F;
        var value = ((hash[offset] & 0x7F) << 24) | (hash[offset + 1] << 16) | (hash[offset + 2] << 8) | hash[offset + 3];
        return (value % 1_000_000).ToString("D6");
    }

    private static byte[] Decode(string secret)
    {
        var bits = secret.TrimEnd('=').ToUpperInvariant().SelectMany(letter =>
        {
            var index = Alphabet.IndexOf(letter);
            return Enumerable.Range(0, 5).Select(i => (index >> (4 - i)) & 1);
        }).ToArray();
        var bytes = new byte[bits.Length / 8];
        for (var i = 0; i < bytes.Length * 8; i++)
        {
            bytes[i / 8] |= (byte)(bits[i] << (7 - i % 8));
        }

        return bytes;
    }
}
