using System.Linq;
using Serilog.Core;
using Serilog.Events;

namespace Ixvinix.Infrastructure.Logging;

/// <summary>
/// Replaces sensitive values with
/// <see cref="Placeholder"/> before an event reaches any sink.
///
/// Two rules, both applied in <see cref="Enrich"/> on the event itself:
/// a property whose name matches a sensitive fragment is blanked, and a string
/// value that is 13–19 ASCII digits with spaces/dashes only and passes the Luhn
/// checksum is blanked regardless of its name (a payment-card/PAN defense, in
/// addition to the name rule — a card number logged under a neutral name like
/// "value" would otherwise slip past name-based rules alone). The length bounds are
/// the ISO/IEC 7812 minimum and maximum for a payment-card number (13–19 digits).
/// Destructured objects, sequences, and dictionaries are walked recursively.
/// </summary>
public sealed class RedactionEnricher : ILogEventEnricher
{
    public const string Placeholder = "[redacted]";

    /// <summary>Substrings that mark a property name as sensitive (case-insensitive).</summary>
    private static readonly string[] SensitiveFragments =
    {
        "password", "passwd", "token", "secret", "authorization", "apikey", "api_key", "credential", "bearer",
        "cardnumber", "card_number", "creditcard", "credit_card",
    };

    /// <summary>
    /// Sensitive property names that are short enough that a substring check would
    /// also fire on harmless ones ("pin" alone would match "spinner"). Matched as
    /// whole property names (case-insensitive) instead. Only applies to a
    /// property's own name, never to a value inside one.
    /// </summary>
    private static readonly string[] SensitiveNames = { "pin", "otp", "cvv", "cvc", "pan", "mfa", "totp" };

    public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
    {
        ArgumentNullException.ThrowIfNull(logEvent);

        // Copied first because AddOrUpdateProperty changes the collection being enumerated.
        foreach (var property in logEvent.Properties.ToArray())
        {
            var scrubbed = Scrub(property.Key, property.Value);
            // A value comes back as the same instance when nothing was scrubbed, so untouched
            // properties are not rewritten.
            if (!ReferenceEquals(scrubbed, property.Value))
            {
                logEvent.AddOrUpdateProperty(new LogEventProperty(property.Key, scrubbed));
            }
        }
    }

    public static bool IsSensitiveName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        foreach (var fragment in SensitiveFragments)
        {
            if (name.Contains(fragment, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        foreach (var exact in SensitiveNames)
        {
            if (name.Equals(exact, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }

    private static LogEventPropertyValue Scrub(string name, LogEventPropertyValue value)
    {
        // A sensitive name blanks the whole value, nested structure included, without walking it.
        if (IsSensitiveName(name))
        {
            return new ScalarValue(Placeholder);
        }

        switch (value)
        {
            case ScalarValue scalar when scalar.Value is string text && LooksLikePaymentCard(text):
                return new ScalarValue(Placeholder);
            case StructureValue structure:
                return new StructureValue(
                    structure.Properties.Select(p => new LogEventProperty(p.Name, Scrub(p.Name, p.Value))).ToList(),
                    structure.TypeTag);
            case SequenceValue sequence:
                // Sequence elements have no name, so only the card rule and nested names apply to
                // them.
                return new SequenceValue(sequence.Elements.Select(element => Scrub(string.Empty, element)).ToList());
            case DictionaryValue dictionary:
                return new DictionaryValue(
                    dictionary.Elements
                        .Select(entry => new KeyValuePair<ScalarValue, LogEventPropertyValue>(
                            entry.Key,
                            Scrub(entry.Key.Value as string ?? string.Empty, entry.Value)))
                        .ToList());
            default:
                return value;
        }
    }

    /// <summary>
    /// True when <paramref name="text"/> is 13–19 ASCII digits (separators permitted
    /// between them) that pass the Luhn checksum — a payment-card number. 13–19 is
    /// ISO/IEC 7812's own minimum/maximum length for a card number.
    /// </summary>
    private static bool LooksLikePaymentCard(string text)
    {
        Span<int> digits = stackalloc int[19];
        int count = 0;
        foreach (var c in text)
        {
            if (char.IsAsciiDigit(c))
            {
                // A twentieth digit rejects the text at once, which also keeps the writes inside
                // the 19-slot buffer.
                if (count == digits.Length)
                {
                    return false;
                }

                digits[count++] = c - '0';
            }
            else if (c is not (' ' or '-'))
            {
                return false;
            }
        }

        // An empty or separator-only string has count 0 and is rejected here.
        if (count is < 13 or > 19)
        {
            return false;
        }

        var sum = 0;
        var doubleNext = false;
        // Luhn doubles every second digit counting from the rightmost, and a doubled digit over 9
        // loses 9: 8 doubles to 16, then becomes 7.
        for (var i = count - 1; i >= 0; i--)
        {
            var digit = digits[i];
            if (doubleNext)
            {
                digit *= 2;
                if (digit > 9)
                {
                    digit -= 9;
                }
            }

            sum += digit;
            doubleNext = !doubleNext;
        }

        return sum % 10 == 0;
    }
}
