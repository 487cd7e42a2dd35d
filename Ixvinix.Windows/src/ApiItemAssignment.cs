namespace Ixvinix.Windows;

/// <summary>
/// Reads which item a typed answer assigns: the one whose name the user typed, as the dialogs ask.
/// </summary>
public static class ApiItemAssignment
{
    /// <summary>
    /// The id of the item in <paramref name="items"/> named <paramref name="answer"/> (case and the
    /// spaces around it aside), or <c>null</c> when none is, so the caller's parse fails and nothing
    /// is assigned.
    /// </summary>
    public static string? IdOf(string answer, IEnumerable<(string Name, string Id)> items) =>
        items.FirstOrDefault(item => string.Equals(item.Name.Trim(), answer.Trim(), StringComparison.CurrentCultureIgnoreCase)).Id;
}
