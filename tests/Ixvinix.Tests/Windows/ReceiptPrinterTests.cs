using System.Net;
using System.Net.Sockets;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;
using Ixvinix.Application.Shifts;
using Ixvinix.Domain.Pricing;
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
    public async Task A_finished_sale_prints_its_receipt_and_then_opens_the_drawer()
    {
        string shop = (await _host.Get<ILocalBusiness>().CreateAsync(
            new NewBusiness { CompanyName = "Duka", BusinessType = "retail", ShopName = "Duka" })).ShopUuid;
        string rice = (await _host.Get<IProductWriter>().SaveAsync(
            new ProductDraft { Name = "Rice 5kg", BuyingPrice = 9000, RetailPrice = 12000 }, shop)).Uuid!;
        await _host.Get<IShiftRepository>().OpenShiftAsync(shop, 1, "Asha", 0, null);
        await _host.Get<ReceiptDevices>().SaveAsync(_host.Get<IDeviceSettings>(), new PrinterOptions { QueueName = Address }, default);

        Task<byte[]> receipt = JobAsync();
        CompleteSaleResult sale = await _host.Get<CompleteSaleHandler>().HandleAsync(new CompleteSaleRequest
        {
            ShopUuid = shop, ShopName = "Duka", UserId = 1, CashierName = "Asha",
            Lines = [new SaleLineRequest { ProductUuid = rice, Description = "Rice 5kg", Pricing = new CartLine { RetailPrice = 12000, Quantity = 2 } }],
            Tenders = [new TenderRequest { MethodUuid = "cash", MethodName = "Cash", Amount = 25000 }],
        });
        List<string> lines = EscPos.Lines(await receipt);
        byte[] kick = await JobAsync();

        Assert.True(sale.Succeeded, sale.Error);
        Assert.Null(sale.PrintError);
        Assert.Contains($"Receipt: {sale.SaleNumber}", lines);
        Assert.Contains("Cashier: Asha", lines);
        Assert.Contains("TOTAL".PadRight(39) + "24,000.00", lines);
        Assert.Contains("Change".PadRight(40) + "1,000.00", lines);
        Assert.Equal([0x1B, (byte)'p', 0, 25, 250], kick);
    }
}
