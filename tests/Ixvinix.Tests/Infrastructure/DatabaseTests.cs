using Ixvinix.Application.Auth;
using Ixvinix.Infrastructure.Persistence;

namespace Ixvinix.Tests.Infrastructure;

public sealed class DatabaseTests : IDisposable
{
    private readonly InfrastructureHost _host = new();

    public void Dispose() => _host.Dispose();

    [Fact]
    public void Migration_refuses_a_file_from_a_newer_build()
    {
        var version = _host.Get<MigrationRunner>().CurrentVersion();
        _host.Scalar("INSERT INTO schema_version (version, script_name, applied_at) VALUES (999, 'future', '2030-01-01T00:00:00Z');");
        var refused = Assert.Throws<SchemaTooNewException>(() => _host.Get<MigrationRunner>().Migrate());
        Assert.Equal((999, version), (refused.DatabaseVersion, refused.SupportedVersion));
    }

    [Fact]
    public void File_check_reports_a_missing_file() =>
        Assert.Equal(DatabaseFileState.Missing, DatabaseFileCheck.Check(Path.Combine(_host.Folder, "none.db")).State);

    [Fact]
    public async Task Local_business_is_created_with_its_seeds_and_wiped()
    {
        var business = _host.Get<ILocalBusiness>();
        var created = await business.CreateAsync(new NewBusiness { CompanyName = "Duka", BusinessType = "retail", ShopName = "Duka Kuu" });

        Assert.True(await business.IsLocalOnlyAsync());
        Assert.Equal("Duka Kuu", created.ShopName);
        Assert.Equal(3L, _host.Scalar("SELECT COUNT(*) FROM payment_methods WHERE shop_uuid = $shop;", ("$shop", created.ShopUuid)));
        Assert.Equal(4L, _host.Scalar("SELECT COUNT(*) FROM taxes WHERE shop_uuid = $shop;", ("$shop", created.ShopUuid)));
        Assert.Equal("Walk-in Supplier", _host.Scalar("SELECT name FROM suppliers WHERE shop_uuid = $shop;", ("$shop", created.ShopUuid)));

        await business.WipeAsync();

        Assert.Null(await business.CurrentAsync());
        Assert.False(await business.IsLocalOnlyAsync());
        Assert.Equal(0L, _host.Scalar("SELECT (SELECT COUNT(*) FROM shops) + (SELECT COUNT(*) FROM payment_methods) + (SELECT COUNT(*) FROM suppliers);"));
        Assert.NotEqual(0L, _host.Scalar("SELECT COUNT(*) FROM schema_version;"));
    }
}
