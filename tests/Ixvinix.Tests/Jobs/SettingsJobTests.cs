/*
 * Tests the settings screen end to end. One test uses a network receipt printer reached through a
 * loopback TcpListener that captures each print job as raw bytes; the other sets the theme, short
 * numbers and language. Choices are made on one SettingsViewModel and then read back through a
 * fresh one, with LoadStartupAsync before Load as a new start runs them. Language and short
 * numbers are static state, so the second test resets them in a finally block and later tests
 * start in English with full amounts.
 */
using System.Net;
using System.Net.Sockets;
using Microsoft.UI.Xaml;
using Ixvinix.Domain.Receipts;
using Ixvinix.Hardware.EscPos;
using Ixvinix.Tests.Windows;
using Ixvinix.Windows;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Tests.Jobs;

/// <summary>The settings screen: the receipt printer with its drawer, and how the till looks and speaks.</summary>
[Collection(JobTests.Name)]
public sealed class SettingsJobTests
{
    [Fact]
    public async Task A_network_printer_set_up_by_its_address_prints_a_test_slip_kicks_the_drawer_and_is_there_at_the_next_start()
    {
        await using var till = await Till.StartAsync();
        // Port 0 lets the system pick a free port, which then becomes the printer's address.
        using var printer = new TcpListener(IPAddress.Loopback, 0);
        printer.Start();
        var address = $"127.0.0.1:{((IPEndPoint)printer.LocalEndpoint).Port}";
        // LoadSettingsAsync: the shop's name, then the screen filled from what is saved.
        var settings = till.Get<SettingsViewModel>();
        settings.ShopName = "Duka la Mama";
        settings.Load();

        settings.NetworkAddress = address;
        await settings.UseNetworkPrinterCommand.ExecuteAsync(null);
        settings.SelectedPaperWidth = "58 mm";
        settings.SelectedDrawerPin = SettingsViewModel.Pin5;
        // Accepting starts before the test print so the till's connection is taken as it arrives.
        var slip = JobAsync(printer);
        await settings.TestPrintCommand.ExecuteAsync(null);
        var lines = EscPos.Lines(await slip);
        var kick = JobAsync(printer);
        await settings.TestDrawerCommand.ExecuteAsync(null);

        Assert.Equal("Drawer signal sent. If it stayed shut, try the other pin.", settings.PrinterStatus);
        // ESC p is the ESC/POS drawer pulse command; its 1 selects pin 5, matching the pin chosen
        // above.
        Assert.Equal([0x1B, (byte)'p', 1, 25, 250], await kick);
        Assert.Contains("Duka la Mama", lines);
        Assert.Contains($"Printer: {address}", lines);
        Assert.Contains("Drawer wired to: pin 5", lines);
        // At the 58 mm width chosen above, the slip carries this full 32-character digit line.
        Assert.Contains("12345678901234567890123456789012", lines);
        // A fresh view model stands for the next start and must find the saved printer, width and
        // pin.
        var next = till.Get<SettingsViewModel>();
        await next.LoadStartupAsync();
        next.Load();
        Assert.Equal((address, "58 mm", SettingsViewModel.Pin5), (next.SelectedPrinter, next.SelectedPaperWidth, next.SelectedDrawerPin));
    }

    [Fact]
    public async Task A_dark_theme_short_numbers_and_swahili_apply_at_once_and_again_at_the_next_start()
    {
        await using var till = await Till.StartAsync();
        try
        {
            var settings = till.Get<SettingsViewModel>();
            // Nothing is saved yet, so the startup theme is Default.
            Assert.Equal(ElementTheme.Default, await settings.LoadStartupAsync());
            ElementTheme? applied = null;
            // The handler records the theme the screen raises when the choice changes.
            settings.ThemeChanged += (_, theme) => applied = theme;

            settings.SelectedTheme = SettingsViewModel.ThemeDark;
            settings.ShortNumbers = true;
            settings.SelectedLanguage = SettingsViewModel.LanguageSwahili;

            // Each choice applies as soon as it is set. Dark is raised, a headline of 1,500,000
            // shortens to 1.5M, and an 80-wide receipt carries the Swahili label.
            Assert.Equal(ElementTheme.Dark, applied);
            Assert.Equal("TZS 1.5M", Format.Headline(1_500_000m));
            Assert.Contains("Risiti: DLM-0001", EscPos.Lines(EscPosReceiptFormatter.Format(Receipt, 80)));
            // The next start: the process begins in English with full amounts, then reads the settings.
            Strings.Language = Strings.English;
            Format.ShortNumbers = false;
            var next = till.Get<SettingsViewModel>();
            Assert.Equal(ElementTheme.Dark, await next.LoadStartupAsync());
            Assert.Equal((SettingsViewModel.ThemeDark, true, SettingsViewModel.LanguageSwahili), (next.SelectedTheme, next.ShortNumbers, next.SelectedLanguage));
            Assert.True(Strings.IsSwahili);
            Assert.True(Format.ShortNumbers);
        }
        finally
        {
            Strings.Language = Strings.English;
            Format.ShortNumbers = false;
        }
    }

    private static readonly Receipt Receipt = new()
    {
        Shop = new ReceiptShop { Name = "Duka la Mama" },
        SaleNumber = "DLM-0001",
        IssuedAt = DateTimeOffset.UnixEpoch,
        Lines = [],
    };

    /// <summary>One print job: everything sent over one connection, up to its close.</summary>
    internal static async Task<byte[]> JobAsync(TcpListener printer)
    {
        // CopyToAsync reads until the till closes the connection, so the whole job comes back as
        // one array.
        using var connection = await printer.AcceptTcpClientAsync();
        using var job = new MemoryStream();
        await connection.GetStream().CopyToAsync(job);
        return job.ToArray();
    }
}
