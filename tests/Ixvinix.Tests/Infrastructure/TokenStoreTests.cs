/*
 * Saves, reads back and clears a token through separate DpapiTokenStore instances that share one
 * file in a temporary folder made for each test instance and deleted with its contents on Dispose.
 */
using System.Text;
using Ixvinix.Infrastructure.Security;

namespace Ixvinix.Tests.Infrastructure;

public sealed class TokenStoreTests : IDisposable
{
    private readonly string _folder = Directory.CreateTempSubdirectory("ixvinix-token-").FullName;

    public void Dispose() => Directory.Delete(_folder, recursive: true);

    [Fact]
    public async Task A_saved_token_is_read_back_from_its_protected_file_and_cleared()
    {
        var path = Path.Combine(_folder, "session.dat");
        await new DpapiTokenStore(path).SaveAsync("bearer-7f3a");

        // A fresh store reads the file, not the first store's memory.
        Assert.Equal("bearer-7f3a", await new DpapiTokenStore(path).ReadAsync());
        // The token's text must not appear when the file's raw bytes are read as UTF-8, so it is
        // not stored as plain text.
        Assert.DoesNotContain("bearer-7f3a", Encoding.UTF8.GetString(await File.ReadAllBytesAsync(path)));

        await new DpapiTokenStore(path).ClearAsync();
        Assert.Null(await new DpapiTokenStore(path).ReadAsync());
    }
}
