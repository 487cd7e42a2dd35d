using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Ixvinix.Application.Abstractions;
using Ixvinix.Hardware.Printing;
using Ixvinix.Hardware.Scanning;

namespace Ixvinix.Hardware;

public static class HardwareServiceCollectionExtensions
{
    /// <summary>
    /// Registers the till's devices: the receipt printer, the cash drawer behind it and the barcode
    /// scanner. One of each for the process, since a till has one of each. Which printer is used is
    /// chosen on the till and kept in its device settings, not in configuration.
    /// </summary>
    public static IServiceCollection AddIxvinixHardware(this IServiceCollection services, IConfiguration configuration)
    {
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(configuration);

        services.AddSingleton<ReceiptDevices>();
        services.AddSingleton<IReceiptPrinter>(provider => provider.GetRequiredService<ReceiptDevices>());
        services.AddSingleton<ICashDrawer, SaleDrawer>();
        services.AddSingleton<KeyboardWedgeDetector>();
        return services;
    }
}
