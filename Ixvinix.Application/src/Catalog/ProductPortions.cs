using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Ixvinix.Application.Catalog;

/// <summary>
/// Portion-pricing offers stored against a product — a quarter for ₱25 rather than 0.25 kg for
/// whatever that comes to. Stored as JSON in a single text column.
/// </summary>
public static class ProductPortions
{
    /// <summary>Decodes a stored offer; null or blank — and anything unreadable — is none.</summary>
    public static IReadOnlyList<ProductPortion> Decode(string? stored)
    {
        if (string.IsNullOrWhiteSpace(stored))
        {
            return [];
        }

        JsonNode? root;
        try
        {
            root = JsonNode.Parse(stored);
        }
        catch (JsonException)
        {
            // Text that is not valid JSON counts as no offers, so a corrupt column never throws.
            return [];
        }

        if (root is not JsonArray array)
        {
            return [];
        }

        var portions = new List<ProductPortion>();
        foreach (var node in array)
        {
            if (node is not JsonObject obj)
            {
                continue;
            }

            // Numbers may be stored as JSON numbers or as numeric strings, and an entry missing
            // either value is skipped.
            var quantity = Number(obj["quantity"]);
            var price = Number(obj["price"]);
            if (quantity is null || price is null)
            {
                continue;
            }

            // Quantities are kept to three places, the same precision the presets use, so 0.3333
            // becomes 0.333 and matches the "1/3" preset.
            var q = decimal.Round(quantity.Value, 3, MidpointRounding.AwayFromZero);
            // The check runs after rounding, so a quantity below 0.0005 rounds to zero and is
            // dropped. A zero price is kept, but a negative one is not.
            if (q <= 0 || price < 0)
            {
                continue;
            }

            // A label that is missing, is not a string, or is blank falls back to the preset label
            // or the number itself. A preset quantity always takes the preset's label over the
            // stored one.
            portions.Add(new ProductPortion(LabelFor(q, (obj["label"] as JsonValue)?.TryGetValue<string>(out var l) == true ? l : null), q, price.Value));
        }

        // Offers are returned smallest first, which is the same order Encode writes them in.
        return [.. portions.OrderBy(portion => portion.Quantity)];
    }

    /// <summary>Encodes offers for storage; null when there are none, which clears the column.</summary>
    public static string? Encode(IEnumerable<ProductPortion> portions)
    {
        ArgumentNullException.ThrowIfNull(portions);

        var array = new JsonArray();
        foreach (var portion in portions.OrderBy(portion => portion.Quantity))
        {
            array.Add(new JsonObject
            {
                ["label"] = portion.Label,
                ["quantity"] = portion.Quantity,
                ["price"] = portion.Price,
            });
        }

        // An empty list gives null rather than "[]", so storing no offers clears the column.
        return array.Count == 0 ? null : array.ToJsonString();
    }

    /// <summary>Three common portions priced off the retail price, whole pesos — only a starting point.</summary>
    public static IReadOnlyList<ProductPortion> Defaults(decimal retailPrice) =>
    [
        .. DefaultQuantities
            .Select(quantity => new ProductPortion(
                LabelFor(quantity, null),
                quantity,
                decimal.Round(retailPrice * quantity, 0, MidpointRounding.AwayFromZero))),
    ];

    /// <summary>The stored offers, or — for a measured product with none yet — the defaults to edit.</summary>
    public static IReadOnlyList<ProductPortion> ToOffer(string? stored, decimal retailPrice, bool measured)
    {
        var portions = Decode(stored);
        if (portions.Count > 0)
        {
            return portions;
        }

        // Defaults are offered only for measured products with a positive price. At a retail price
        // of 90, the defaults are 0.25 for 23, 0.5 for 45 and 0.75 for 68, with each half rounded
        // up.
        return measured && retailPrice > 0 ? Defaults(retailPrice) : [];
    }

    /// <summary>The three quantities a new product starts from.</summary>
    public static IReadOnlyList<decimal> DefaultQuantities { get; } = [0.25m, 0.5m, 0.75m];

    /// <summary>
    /// The named quantities, smallest to largest. The thirds are rounded to three places, as a
    /// stored quantity is.
    /// </summary>
    public static IReadOnlyList<PortionPreset> Presets { get; } =
    [
        new("1/8", "Eighth", 0.125m),
        new("1/4", "Quarter", 0.25m),
        new("1/3", "Third", 0.333m),
        new("1/2", "Half", 0.5m),
        new("2/3", "Two thirds", 0.667m),
        new("3/4", "Three quarters", 0.75m),
        new("1", "One", 1m),
        new("1 1/2", "One and a half", 1.5m),
        new("2", "Two", 2m),
        new("2 1/2", "Two and a half", 2.5m),
        new("3", "Three", 3m),
        new("5", "Five", 5m),
        new("10", "Ten", 10m),
        new("20", "Twenty", 20m),
        new("25", "Twenty five", 25m),
        new("50", "Fifty", 50m),
    ];

    /// <summary>The preset a quantity is, to within rounding.</summary>
    public static PortionPreset? PresetFor(decimal quantity) =>
        Presets.FirstOrDefault(preset => Math.Abs(preset.Quantity - quantity) < 0.0005m);

    /// <summary>The word for one portion: its preset's word, otherwise its label.</summary>
    public static string Word(ProductPortion portion)
    {
        ArgumentNullException.ThrowIfNull(portion);
        return PresetFor(portion.Quantity)?.Word ?? portion.Label;
    }

    /// <summary>A preset's quantity labels as the preset; any other as the given label, or as itself.</summary>
    public static string LabelFor(decimal quantity, string? given) =>
        PresetFor(quantity)?.Label
        ?? (string.IsNullOrWhiteSpace(given) ? quantity.ToString("0.###", CultureInfo.InvariantCulture) : given.Trim());

    private static decimal? Number(JsonNode? node)
    {
        if (node is not JsonValue value)
        {
            return null;
        }

        if (value.TryGetValue<decimal>(out var number))
        {
            return number;
        }

        // This is a fallback for values that do not read directly as decimal. Infinity and NaN
        // cannot be converted and are rejected.
        if (value.TryGetValue<double>(out var real) && double.IsFinite(real))
        {
            return (decimal)real;
        }

        // Strings are parsed with the invariant culture, so "0.25" reads the same whatever the
        // device's locale.
        return value.TryGetValue<string>(out var text) && decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed)
            ? parsed
            : null;
    }
}
