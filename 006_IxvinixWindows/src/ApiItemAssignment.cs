using System.Text.RegularExpressions;

namespace Ixvinix.Windows;

/// <summary>
/// Reads which item a typed answer assigns: the id the answer carries, pasted on its own or
/// within the text around it (a link, or a name followed by its id).
/// </summary>
public static partial class ApiItemAssignment
{
    /// <summary>
    /// The first GUID in <paramref name="answer"/>, or <c>null</c> when it holds none, so the
    /// caller's parse fails and nothing is assigned.
    /// </summary>
    public static string? IdOf(string answer) => Id().Match(answer) is { Success: true } match ? match.Value : null;

    [GeneratedRegex("[0-9A-Fa-f]{8}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{4}-[0-9A-Fa-f]{12}")]
    private static partial Regex Id();
}
