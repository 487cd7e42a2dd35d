using System.Net;
using System.Net.Sockets;
using Ixvinix.Application.Abstractions;
using Ixvinix.Hardware.Printing;
using Ixvinix.Tests.Infrastructure;

namespace Ixvinix.Tests.Windows;

/// <summary>
/// The receipt printer chosen on the settings screen, kept in the till's device settings, and a
/// network printer on this machine's loopback that takes what is sent to its raw port.
/// </summary>
[Collection(TillLanguage.Name)]
public sealed class ReceiptPrinterTests : IDisposable
{
    private readonly InfrastructureHost _host = new();
    private readonly TcpListener _printer = new(IPAddress.Loopback, 0);

    public ReceiptPrinterTests() => _printer.Start();

    private string Address => $"127.0.0.1:{((IPEndPoint)_printer.LocalEndpoint).Port}";

    public void Dispose()
    {
        _printer.Stop();
        _host.Dispose();
    }

    /// <summary>One print job: everything sent over one connection, up to its close.</summary>
    private async Task<byte[]> JobAsync()
    {
        using TcpClient connection = await _printer.AcceptTcpClientAsync();
        using var job = new MemoryStream();
        await connection.GetStream().CopyToAsync(job);
        return job.ToArray();
    }

    [Fact]
    public async Task A_test_slip_and_a_drawer_kick_go_to_the_printer_the_device_settings_keep()
    {
        var settings = _host.Get<IDeviceSettings>();
        await _host.Get<ReceiptDevices>().SaveAsync(
            settings, new PrinterOptions { QueueName = Address, PaperWidthMm = 58, DrawerPin = 1 }, default);

        // As at the next start: the choice is read back from the database.
        var devices = new ReceiptDevices(_host.Get<IClock>());
        await devices.LoadAsync(settings, default);

        Task<byte[]> slip = JobAsync();
        Assert.True((await devices.PrintTestAsync("Duka la Mama", default)).Succeeded);
        List<string> lines = EscPos.Lines(await slip);
        Assert.Contains("Duka la Mama", lines);
        Assert.Contains($"Printer: {Address}", lines);
        Assert.Contains("Drawer wired to: pin 5", lines);
        Assert.Contains("12345678901234567890123456789012", lines);

        Task<byte[]> kick = JobAsync();
        Assert.True((await devices.OpenAsync(default)).Succeeded);
        Assert.Equal([0x1B, (byte)'p', 1, 25, 250], await kick);
    }
}
