using System.Runtime.CompilerServices;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Ixvinix.Infrastructure.Configuration;
using Ixvinix.Infrastructure.Persistence;
using Ixvinix.Windows;
using IxvinixApi;

namespace Ixvinix.Tests.Jobs;

/// <summary>
/// The job tests: each drives a till through the host the program builds. They share the
/// process-wide settings, the per-user folder and the till's language, so they run one after another.
/// </summary>
[CollectionDefinition(Name, DisableParallelization = true)]
public sealed class JobTests
{
    public const string Name = "Jobs";

    /// <summary>
    /// The per-user folder (device id, session file, logs) goes to a temporary folder for the whole
    /// test run, before anything reads it.
    /// </summary>
    [ModuleInitializer]
    internal static void KeepOutOfTheUsersProfile() =>
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory("ixvinix-profile-").FullName);
}

/// <summary>
/// A till as the program builds it: the host of <see cref="AppHost.Build"/> on a temporary database,
/// pointed at an API stand-in on loopback through the IXVINIX_ settings, and its database migrated as
/// <c>App.OnLaunched</c> does. A till forgets its device id and session when it is disposed.
/// </summary>
public sealed class Till : IAsyncDisposable
{
    private readonly bool _ownsApi;

    private Till(IHost host, StandIn api, bool ownsApi, string folder)
    {
        Host = host;
        Api = api;
        _ownsApi = ownsApi;
        Folder = folder;
    }

    public IHost Host { get; }

    public StandIn Api { get; }

    public string Folder { get; }

    public string DatabasePath => Path.Combine(Folder, "ixvinix.db");

    public static async Task<Till> StartAsync(StandIn? api = null)
    {
        var ownsApi = api is null;
        api ??= await StandIn.StartAsync();
        var folder = Directory.CreateTempSubdirectory("ixvinix-till-").FullName;
        var settings = new Dictionary<string, string?>
        {
            ["IXVINIX_ENVIRONMENT"] = "Development",
            ["IXVINIX_Api__BaseUrl"] = api.BaseAddress.ToString(),
            ["IXVINIX_Database__Path"] = Path.Combine(folder, "ixvinix.db"),
        };
        var before = settings.Keys.ToDictionary(name => name, Environment.GetEnvironmentVariable);
        IHost host;
        try
        {
            foreach (var (name, value) in settings) Environment.SetEnvironmentVariable(name, value);
            host = AppHost.Build();
        }
        finally
        {
            foreach (var (name, value) in before) Environment.SetEnvironmentVariable(name, value);
        }

        await host.StartAsync();
        host.Services.GetRequiredService<MigrationRunner>().Migrate();
        return new Till(host, api, ownsApi, folder);
    }

    public T Get<T>() where T : notnull => Host.Services.GetRequiredService<T>();

    /// <summary>The first value of a query on the till's database.</summary>
    public object? Scalar(string sql, params (string Name, object Value)[] parameters)
    {
        using var connection = Get<ISqliteConnectionFactory>().Open();
        using var command = connection.CreateCommand();
        command.CommandText = sql;
        foreach (var (name, value) in parameters)
        {
            command.Parameters.AddWithValue(name, value);
        }

        return command.ExecuteScalar();
    }

    public async ValueTask DisposeAsync()
    {
        await Host.StopAsync();
        Host.Dispose();
        SqliteConnection.ClearAllPools();
        Directory.Delete(Folder, recursive: true);
        File.Delete(Path.Combine(AppEdition.LocalFolder, "session.dat"));
        File.Delete(Path.Combine(AppEdition.LocalFolder, "device-id"));
        if (_ownsApi)
        {
            await Api.DisposeAsync();
        }
    }
}
