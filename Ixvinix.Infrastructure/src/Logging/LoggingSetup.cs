using System.Globalization;
using Microsoft.Extensions.Configuration;
using Ixvinix.Infrastructure.Configuration;
using Serilog;

namespace Ixvinix.Infrastructure.Logging;

/// <summary>
/// Builds the application logger.
///
/// Output goes to daily rolling files under the per-user local-state directory,
/// shared between processes and rolled over when a file reaches its size limit.
///
/// <see cref="RedactionEnricher"/> scrubs sensitive properties before anything
/// reaches a sink, so the scrubbing lives on the events themselves rather than
/// in each output template.
/// </summary>
public static class LoggingSetup
{
    public static string DefaultLogDirectory() => Path.Combine(AppEdition.LocalFolder, "logs");

    public static ILogger Create(IConfiguration configuration, string? logDirectory = null)
    {
        var directory = logDirectory ?? DefaultLogDirectory();
        // Serilog's file sink expects the directory to exist, so it is created first, which is
        // harmless if it already does.
        Directory.CreateDirectory(directory);

        return new LoggerConfiguration()
            .ReadFrom.Configuration(configuration)
            .MinimumLevel.Information()
            .Enrich.FromLogContext()
            .Enrich.With<RedactionEnricher>()
            .WriteTo.File(
                Path.Combine(directory, "ixvinix-.log"),
                formatProvider: CultureInfo.InvariantCulture,
                rollingInterval: RollingInterval.Day,
                fileSizeLimitBytes: 50 * 1024 * 1024,
                shared: true,
                rollOnFileSizeLimit: true,
                retainedFileCountLimit: 14,
                outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}")
            .CreateLogger();
    }
}
