using System.Text;

namespace Ixvinix.Hardware.Scanning;

/// <summary>
/// Tells a barcode scanner from a person at the keyboard. A scanner set up as a keyboard "types"
/// the code in a burst, a few milliseconds between keys, and ends it with Enter; nobody types that
/// fast for long. So keys that each follow the one before within <see cref="MaxKeyGap"/>, at least
/// <see cref="MinimumLength"/> of them, closed by Enter just as fast, are a scan.
/// </summary>
/// <remarks>
/// One detector serves every search box, fed from one clock, so it is used from the UI thread only.
/// </remarks>
public sealed class KeyboardWedgeDetector
{
    /// <summary>The widest gap between two keys of one scan.</summary>
    public static readonly TimeSpan MaxKeyGap = TimeSpan.FromMilliseconds(35);

    /// <summary>The shortest code taken as a scan; shorter bursts are fast fingers.</summary>
    public const int MinimumLength = 4;

    private readonly StringBuilder _burst = new();
    private TimeSpan _last;

    /// <summary>
    /// Takes one key and the time it arrived, read from a clock that only moves forward. Returns
    /// the scanned code when this key is the Enter that closes a scan, and null otherwise.
    /// </summary>
    public string? Accept(char key, TimeSpan at)
    {
        bool inBurst = _burst.Length > 0 && at - _last < MaxKeyGap;
        _last = at;

        if (key is '\r' or '\n')
        {
            string? code = inBurst && _burst.Length >= MinimumLength ? _burst.ToString() : null;
            _burst.Clear();
            return code;
        }

        // A key after a pause starts a burst of its own: typing before a scan is no part of it.
        if (!inBurst)
        {
            _burst.Clear();
        }
        _burst.Append(key);
        return null;
    }
}
