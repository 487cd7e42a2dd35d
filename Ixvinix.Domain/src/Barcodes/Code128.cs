namespace Ixvinix.Domain.Barcodes;

/// <summary>
/// Code 128 encoder for labels. Printable ASCII (space to DEL) is written in code set B; runs of
/// digits long enough to save symbols are packed two to a symbol in code set C. The symbol is
/// start, data, modulo-103 check character and stop (whose last bar is the final bar). The quiet
/// zone is left to the caller.
/// </summary>
public static class Code128
{
    private const int CodeC = 99;
    private const int CodeB = 100;
    private const int StartB = 104;
    private const int StartC = 105;
    private const int Stop = 106;

    // Bar, space, bar, space, bar, space widths in modules for each symbol value 0–106; the stop
    // pattern has a seventh element, the final bar.
    private static readonly string[] Patterns =
    [
        "212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
        "221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
        "221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
        "212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
        "231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
        "231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
        "314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
        "112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
        "111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
        "214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
        "114131", "311141", "411131", "211412", "211214", "211232", "2331112",
    ];

    /// <summary>Whether a label can carry the code: not empty, and only characters of code set B.</summary>
    public static bool CanEncode(string code) =>
        !string.IsNullOrEmpty(code) && code.All(c => c is >= ' ' and <= '\u007f');

    /// <summary>
    /// The dark bars of the symbol as (start, width) in modules from its left edge, and the
    /// symbol's whole width in <paramref name="modules"/>.
    /// </summary>
    public static IEnumerable<(int X, int W)> Bars(string code, out int modules)
    {
        if (!CanEncode(code))
            throw new ArgumentException("Code 128 labels carry printable ASCII only.", nameof(code));

        var bars = new List<(int X, int W)>();
        var x = 0;
        foreach (var symbol in Symbols(code))
        {
            var pattern = Patterns[symbol];
            for (var i = 0; i < pattern.Length; i++)
            {
                var width = pattern[i] - '0';
                // Even positions are bars, odd ones the spaces between them.
                if (i % 2 == 0) bars.Add((x, width));
                x += width;
            }
        }

        modules = x;
        return bars;
    }

    private static List<int> Symbols(string code)
    {
        // Code set C pays off from the start for four digits or more, or for a code of just two.
        var lead = DigitRun(code, 0);
        var inC = lead >= 4 || (lead == 2 && code.Length == 2);
        var symbols = new List<int> { inC ? StartC : StartB };

        var i = 0;
        while (i < code.Length)
        {
            var run = DigitRun(code, i);
            if (inC)
            {
                if (run >= 2)
                {
                    symbols.Add((code[i] - '0') * 10 + code[i + 1] - '0');
                    i += 2;
                    continue;
                }
                symbols.Add(CodeB);
                inC = false;
            }
            // Switching costs a symbol each way, so a run saves one from four digits at the end
            // and from six in the middle. An odd digit goes out in set B before the switch.
            else if (run >= 6 || (run >= 4 && i + run == code.Length))
            {
                if (run % 2 == 1) symbols.Add(code[i++] - ' ');
                symbols.Add(CodeC);
                inC = true;
                continue;
            }
            symbols.Add(code[i++] - ' ');
        }

        // The check character weighs each symbol by its position; the start symbol counts once.
        var sum = symbols[0];
        for (var k = 1; k < symbols.Count; k++) sum += k * symbols[k];
        symbols.Add(sum % 103);
        symbols.Add(Stop);
        return symbols;
    }

    private static int DigitRun(string code, int from)
    {
        var end = from;
        while (end < code.Length && char.IsAsciiDigit(code[end])) end++;
        return end - from;
    }
}
