namespace Ixvinix.Infrastructure.Configuration;

/// <summary>The program's name and the per-user folder its machine-local state lives in.</summary>
public static class AppEdition
{
    /// <summary>The name the windows carry.</summary>
    public const string DisplayName = "Ixvinix";

    /// <summary>
    /// <c>AppData\Local\Ixvinix</c> on Windows (the local, not the roaming, profile): the
    /// database, the logs, the device id and the session file.
    /// </summary>
    public static string LocalFolder { get; } = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify),
        "Ixvinix");
}
