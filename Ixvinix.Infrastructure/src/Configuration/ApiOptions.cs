namespace Ixvinix.Infrastructure.Configuration;

/// <summary>
/// The "Api" section: where the Ixvinix API lives and how long a call may take. The address is
/// never compiled in; the settings beside the program name it.
/// </summary>
public sealed class ApiOptions
{
    /// <summary>The API's base address, ending in <c>/api/v1/</c>; required and absolute.</summary>
    public Uri? BaseUrl { get; set; }

    /// <summary>Lets a plain http address through, for a local development engine only.</summary>
    public bool AllowInsecureTransport { get; set; }

    /// <summary>Each HTTP attempt's time limit, 1 to 300 seconds.</summary>
    public int TimeoutSeconds { get; set; } = 30;
}
