using Microsoft.Extensions.Configuration;

namespace Ixvinix.Infrastructure.Configuration;

/// <summary>The configuration sources the program reads, in the order they override each other.</summary>
public static class ConfigurationSources
{
    /// <summary>Environment variables with this prefix override the files, e.g. <c>IXVINIX_Api__BaseUrl</c>.</summary>
    public const string EnvironmentPrefix = "IXVINIX_";

    /// <summary>
    /// <c>appsettings.json</c> beside the program, then <c>appsettings.{environment}.json</c>, then
    /// the <see cref="EnvironmentPrefix"/> variables. Both files are optional: a missing
    /// Api:BaseUrl is reported by the options validation, not by a missing file.
    /// </summary>
    public static IConfigurationBuilder AddIxvinixSources(
        this IConfigurationBuilder builder, string environment, string baseDirectory)
    {
        ArgumentNullException.ThrowIfNull(builder);
        ArgumentException.ThrowIfNullOrWhiteSpace(environment);
        ArgumentException.ThrowIfNullOrWhiteSpace(baseDirectory);

        return builder
            .AddJsonFile(Path.Combine(baseDirectory, "appsettings.json"), optional: true, reloadOnChange: false)
            .AddJsonFile(Path.Combine(baseDirectory, $"appsettings.{environment}.json"), optional: true, reloadOnChange: false)
            .AddEnvironmentVariables(EnvironmentPrefix);
    }
}
