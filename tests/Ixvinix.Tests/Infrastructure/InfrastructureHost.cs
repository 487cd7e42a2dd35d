using Microsoft.Data.Sqlite;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Ixvinix.Application.Abstractions;
using Ixvinix.Hardware;
using Ixvinix.Infrastructure;
using Ixvinix.Infrastructure.Persistence;
using Ixvinix.Infrastructure.Security;
using Ixvinix.Sync;

namespace Ixvinix.Tests.Infrastructure;

/// <summary>
/// Ixvinix.Infrastructure and Ixvinix.Sync and the till's devices (Ixvinix.Windows) joined as the program joins them, over a
/// migrated database file in a temporary folder that is removed afterwards. Each host is one till,
/// with its own device id and session file in that folder; <c>api</c> points it at a running API
/// stand-in.
/// </summary>
public sealed class InfrastructureHost : IDisposable
{
    public InfrastructureHost(Uri? api = null)
    {
        Folder = Directory.CreateTempSubdirectory("ixvinix-test-").FullName;
        var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
        {
            ["Api:BaseUrl"] = api?.ToString() ?? "http://127.0.0.1:9/api/v1/",
            ["Api:AllowInsecureTransport"] = "true",
            ["Database:Path"] = DatabasePath,
        }).Build();
        Services = new ServiceCollection()
            .AddSingleton<IConfiguration>(configuration)
            .AddIxvinixInfrastructure(configuration)
            .AddIxvinixSync()
            .AddIxvinixHardware(configuration)
            .AddSingleton<IDeviceIdProvider>(_ => new DeviceIdProvider(Path.Combine(Folder, "device.id")))
            .AddSingleton<ITokenStore>(_ => new DpapiTokenStore(Path.Combine(Folder, "session.dat")))
            .BuildServiceProvider();
        Get<MigrationRunner>().Migrate();
    }

    public string Folder { get; }

    public string DatabasePath => Path.Combine(Folder, "ixvinix.db");

    public ServiceProvider Services { get; }

    public T Get<T>() where T : notnull => Services.GetRequiredService<T>();

    /// <summary>The first value of a query on the database file.</summary>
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

    public void Dispose()
    {
        Services.Dispose();
        SqliteConnection.ClearAllPools();
        Directory.Delete(Folder, recursive: true);
    }
}
