using System.Globalization;
using System.Runtime.CompilerServices;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Ixvinix.Hardware.EscPos;

namespace Ixvinix.Windows.Localization;

/// <summary>
/// Translates the shell to Swahili.
/// <para>
/// There is exactly one index — the Swahili table — and English is whatever came in, so
/// the English text is never written a second time that could drift from the first.
/// </para>
/// </summary>
public static class Strings
{
    public const string English = "en";
    public const string Swahili = "sw";

    private static string _language = English;

    public static string Language
    {
        get => _language;
        set
        {
            // Setting the language changes nothing on screen by itself; the shown screens switch
            // only when Translate is called on them again.
            _language = value;

            // The receipt's words follow the same switch as the rest of the till, so that
            // translating the screens does not leave the printed paper talking English.
            EscPosReceiptFormatter.Words = value == Swahili
                ? (word => ReceiptWords.TryGetValue(word, out var swahili) ? swahili : T(word))
                : (word => word);
        }
    }

    public static bool IsSwahili => Language == Swahili;

    /// <summary>
    /// The Swahili for <paramref name="english"/> while Swahili is active; otherwise,
    /// <paramref name="english"/>.
    ///
    /// Leaves a missing entry in English rather than failing: an untranslated phrase is an
    /// imperfection, a screen with no text is a defect.
    /// </summary>
    public static string T(string english)
    {
        // A missing key throws here rather than being shown as blank text.
        ArgumentNullException.ThrowIfNull(english);

        // With English active every key falls through to itself, which is how Swap turns a
        // recorded original back into English.
        return IsSwahili && Localization.Swahili.Text.TryGetValue(english, out var sw) ? sw : english;
    }

    /// <summary>
    /// Translate, then format. Keeping the two steps separate is what stops the formatted
    /// arguments from being looked up — and so translated — by mistake.
    /// </summary>
    public static string T(string english, params object[] values) =>
        string.Format(CultureInfo.CurrentCulture, T(english), values);

    /// <summary>
    /// The English behind a property's shown text, for as long as that property holds it.
    /// Recorded lazily, so that only controls this class actually touches carry any state.
    /// </summary>
    private static readonly ConditionalWeakTable<DependencyObject, Dictionary<string, string>> Originals = new();

    // Swahili → English, so that text which arrives already translated can be traced
    // back to the English it came from. Built once.
    private static readonly Dictionary<string, string> Back =
        Localization.Swahili.Text.GroupBy(p => p.Value, StringComparer.Ordinal)
            .ToDictionary(g => g.Key, g => g.First().Key, StringComparer.Ordinal);

    /// <summary>
    /// Swahili for one property of one control, given what is there now; <c>null</c>
    /// when there is nothing to write.
    ///
    /// Translates from the recorded <i>original</i> rather than from what is there,
    /// so that a translated text is not taken for English and translated again.
    /// </summary>
    private static string? Swap(DependencyObject owner, string property, string shown)
    {
        // Empty or missing text records no original, so a property that is blank on this pass is
        // looked at afresh on the next.
        if (string.IsNullOrEmpty(shown))
        {
            return null;
        }

        // Created on first touch and dropped with the control, so discarded screens leave nothing
        // behind in the table.
        var seen = Originals.GetOrCreateValue(owner);

        // Record a new original when none is known yet, or when what is shown is neither
        // the recorded English nor its Swahili, i.e. the text was replaced in the meantime.
        var recorded = seen.TryGetValue(property, out var original);
        // The entry is kept while what is shown equals the recorded English or its Swahili; any
        // other text means the property was rewritten, so the record is renewed. Original is
        // non-null here whenever recorded is true, which the short-circuit guarantees.
        if (!recorded || (shown != original && Localization.Swahili.Text.GetValueOrDefault(original!) != shown))
        {
            // Text that is a Swahili value but not itself an English key is traced back to its
            // English, so a control created already translated still switches back. When several
            // English keys share one Swahili value, Back holds the first of them.
            original = !Localization.Swahili.Text.ContainsKey(shown) && Back.TryGetValue(shown, out var english) ? english : shown;
            seen[property] = original;
        }

        var translated = T(original!);
        // Null when the text already matches, so the setter is not called and the property is not
        // rewritten with the same value.
        return translated != shown ? translated : null;
    }

    /// <summary>
    /// Translates the tree under <paramref name="root"/> — its own text and everything
    /// below it, including navigation menu entries, content and items.
    /// </summary>
    public static void Translate(DependencyObject? root)
    {
        if (root is null)
        {
            return;
        }

        // Only string-valued headers and contents are touched; anything that is not text
        // at all is left as it is rather than coerced to a string.
        if (root is TextBlock t) Put(root, nameof(TextBlock.Text), t.Text, s => t.Text = s);
        else if (root is ToggleSwitch tg) { Put(root, nameof(ToggleSwitch.Header), tg.Header as string, s => tg.Header = s); Put(root, nameof(ToggleSwitch.OnContent), tg.OnContent as string, s => tg.OnContent = s); Put(root, nameof(ToggleSwitch.OffContent), tg.OffContent as string, s => tg.OffContent = s); }
        else if (root is InfoBar ib) { Put(root, nameof(InfoBar.Title), ib.Title, s => ib.Title = s); Put(root, nameof(InfoBar.Message), ib.Message, s => ib.Message = s); }
        else if (root is ContentDialog cd)
        {
            Put(root, nameof(ContentDialog.Title), cd.Title as string, s => cd.Title = s);
            Put(root, nameof(ContentDialog.PrimaryButtonText), cd.PrimaryButtonText, s => cd.PrimaryButtonText = s);
            Put(root, nameof(ContentDialog.SecondaryButtonText), cd.SecondaryButtonText, s => cd.SecondaryButtonText = s);
            Put(root, nameof(ContentDialog.CloseButtonText), cd.CloseButtonText, s => cd.CloseButtonText = s);
        }
        else if (root is PivotItem pi) Put(root, nameof(PivotItem.Header), pi.Header as string, s => pi.Header = s);
        else if (root is TextBox tb) { Put(root, nameof(TextBox.Header), tb.Header as string, s => tb.Header = s); Put(root, nameof(TextBox.PlaceholderText), tb.PlaceholderText, s => tb.PlaceholderText = s); Put(root, nameof(TextBox.Description), tb.Description as string, s => tb.Description = s); }
        else if (root is PasswordBox pb) { Put(root, nameof(PasswordBox.Header), pb.Header as string, s => pb.Header = s); Put(root, nameof(PasswordBox.PlaceholderText), pb.PlaceholderText, s => pb.PlaceholderText = s); }
        else if (root is ComboBox cb) { Put(root, nameof(ComboBox.Header), cb.Header as string, s => cb.Header = s); Put(root, nameof(ComboBox.PlaceholderText), cb.PlaceholderText, s => cb.PlaceholderText = s); }
        else if (root is NumberBox nb) { Put(root, nameof(NumberBox.Header), nb.Header as string, s => nb.Header = s); Put(root, nameof(NumberBox.PlaceholderText), nb.PlaceholderText, s => nb.PlaceholderText = s); Put(root, nameof(NumberBox.Description), nb.Description as string, s => nb.Description = s); }
        else if (root is AutoSuggestBox asb) { Put(root, nameof(AutoSuggestBox.Header), asb.Header as string, s => asb.Header = s); Put(root, nameof(AutoSuggestBox.PlaceholderText), asb.PlaceholderText, s => asb.PlaceholderText = s); }
        else if (root is DatePicker dp) Put(root, nameof(DatePicker.Header), dp.Header as string, s => dp.Header = s);
        else if (root is CalendarDatePicker cdp) { Put(root, nameof(CalendarDatePicker.Header), cdp.Header as string, s => cdp.Header = s); Put(root, nameof(CalendarDatePicker.PlaceholderText), cdp.PlaceholderText, s => cdp.PlaceholderText = s); }

        // Runs for every control type above as well, so a button's string caption is translated
        // alongside any header it has.
        if (root is ContentControl cc && cc.Content is string content)
        {
            Put(root, nameof(ContentControl.Content), content, s => cc.Content = s);
        }

        if (ToolTipService.GetToolTip(root) is string tip)
        {
            // Only a tooltip set as a plain string is swapped; a ToolTip object is left as it is.
            Put(root, nameof(ToolTip), tip, s => ToolTipService.SetToolTip(root, s));
        }

        // Menu entries are items rather than visual children, so they would be missed while the
        // menu is collapsed or not yet realized.
        if (root is NavigationViewItem item)
        {
            foreach (DependencyObject nested in item.MenuItems.OfType<DependencyObject>())
            {
                Translate(nested);
            }
        }
        else if (root is NavigationView navigationView)
        {
            foreach (DependencyObject entry in navigationView.MenuItems.Concat(navigationView.FooterMenuItems).OfType<DependencyObject>())
            {
                Translate(entry);
            }
        }

        // A control that holds another control as content is walked through it, and an items
        // control through its items, since neither need be a realized visual child yet.
        if (root is ContentControl { Content: DependencyObject inner })
        {
            Translate(inner);
        }
        else if (root is ItemsControl items)
        {
            foreach (var child in items.Items.OfType<DependencyObject>())
            {
                Translate(child);
            }
        }

        // Realized visual children are walked last, so an element reached both as content and as a
        // visual child is visited twice; the second Swap finds the text matches and writes
        // nothing.
        var count = VisualTreeHelper.GetChildrenCount(root);
        for (var i = 0; i < count; i++)
        {
            Translate(VisualTreeHelper.GetChild(root, i));
        }
    }

    /// <summary>
    /// Writes the translation for one property, if there is one that differs from what
    /// is shown; otherwise leaves the property alone.
    /// </summary>
    private static void Put(DependencyObject owner, string property, string? shown, Action<string> set)
    {
        // A null shown value, such as a header that is not a string, is passed through and turned
        // away by Swap's empty check.
        var translated = Swap(owner, property, shown!);

        if (translated is not null)
        {
            set(translated);
        }
    }

    /// <summary>
    /// English word to Swahili, for the structure of the receipt. The payload's wording —
    /// names, notes, reports — is its own and is not in here.
    /// </summary>
    private static readonly Dictionary<string, string> ReceiptWords = new(StringComparer.Ordinal)
    {
        ["Receipt"] = "Risiti",
        ["Date"] = "Tarehe",
        ["Cashier"] = "Keshia",
        ["Customer"] = "Mteja",
        ["Subtotal"] = "Jumla ndogo",
        ["Discount"] = "Punguzo",
        ["TOTAL"] = "JUMLA",
        ["Change"] = "Chenji",
        ["Tel"] = "Simu",
        ["Tax ID"] = "TIN",
        ["Payment"] = "Malipo",
        ["Item"] = "Bidhaa",
        ["Qty"] = "Idadi",
        ["Price"] = "Bei",
        ["Total"] = "Jumla",
        ["Paid"] = "Imelipwa",
        ["Balance due"] = "Deni",
        ["Printed by"] = "Imechapishwa na",
        ["Walk-in Customer"] = "Mteja wa kawaida",
    };
}
