using System.Collections.ObjectModel;
using System.Reflection;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI.Xaml;
using Ixvinix.Application.Abstractions;
using Ixvinix.Hardware;
using Ixvinix.Hardware.Printing;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// The settings screen: where the till finds its printer and cash drawer.
/// </summary>
/// <remarks>
/// The choice is stored once, and the rest of the app reads it through <see cref="ReceiptDevices"/>.
/// </remarks>
public sealed partial class SettingsViewModel : ObservableObject
{
    private readonly ReceiptDevices _devices;
    private readonly IDeviceSettings _settings;
    private bool _loading;

    public SettingsViewModel(ReceiptDevices devices, IDeviceSettings settings, Ixvinix.Infrastructure.Persistence.ISqliteConnectionFactory database)
    {
        // The database is checked here because its path is read at once. Devices and settings are
        // only stored at this point.
        ArgumentNullException.ThrowIfNull(database);
        _devices = devices;
        _settings = settings;
        DatabasePath = database.DatabasePath;
        // The source-link suffix (+commit) is stripped: this box reports which build is running.
        string? raw = typeof(SettingsViewModel).Assembly
            .GetCustomAttribute<System.Reflection.AssemblyInformationalVersionAttribute>()
            ?.InformationalVersion;
        // The part after '+' is cut off, so "1.4.2+abc123" shows as "1.4.2". When the attribute is
        // absent, the assembly version is shown, and "unknown" if that is missing too.
        int suffixStart = raw is null ? -1 : raw.IndexOf('+');
        Version = suffixStart >= 0 ? raw![..suffixStart] : raw
            ?? typeof(SettingsViewModel).Assembly.GetName().Version?.ToString()
            ?? "unknown";
    }

    /// <summary>Fires when another theme is chosen, with the theme to apply.</summary>
    public event EventHandler<ElementTheme>? ThemeChanged;

    /// <summary>Fires when the amount style changes, so screens reading the shared formatter can redraw.</summary>
    public event EventHandler? NumbersChanged;

    /// <summary>
    /// Raised when the shopkeeper picks another language.
    /// </summary>
    public event EventHandler? LanguageChanged;

    // Setting keys, written here and read back at startup.
    public const string ThemeKey = "appearance.theme";
    public const string ShortNumbersKey = "appearance.short_numbers";
    public const string LanguageKey = "appearance.language";

    // One entry per language. English comes first: it is the shipped default.
    public const string LanguageEnglish = "English";
    public const string LanguageSwahili = "Kiswahili";

    // Labels, not codes: what shows in the combo boxes.
    public const string NoPrinter = "No receipt printer";
    public const string ThemeSystem = "Use the Windows setting";
    public const string ThemeLight = "Light";
    public const string ThemeDark = "Dark";

    public const string Pin2 = "Pin 2 (most drawers)";
    public const string Pin5 = "Pin 5";
    [ObservableProperty]
    public partial string SelectedLanguage { get; set; } = LanguageEnglish;

    public string? ShopName { get; set; }

    public ObservableCollection<string> Printers { get; } = [];
    public IReadOnlyList<string> PaperWidths { get; } = new[] { "80 mm", "58 mm" };
    public IReadOnlyList<string> DrawerPins { get; } = new[] { Pin2, Pin5 };
    public IReadOnlyList<string> Themes { get; } = new[] { ThemeSystem, ThemeLight, ThemeDark };

    public IReadOnlyList<string> Languages { get; } = new[] { LanguageEnglish, LanguageSwahili };

    [ObservableProperty, NotifyPropertyChangedFor(nameof(HasPrinterChosen), nameof(PrinterHint))]
    public partial string? SelectedPrinter { get; set; }

    /// <summary>An actual printer is chosen, as opposed to "No receipt printer".</summary>
    public bool HasPrinterChosen => SelectedPrinter is not null && SelectedPrinter != NoPrinter;

    /// <summary>
    /// Whether the saved printer options name a printer.
    /// </summary>
    public bool HasPrinter => _devices.HasPrinter;

    /// <summary>
    /// A warning shown when the chosen printer looks like a virtual one.
    /// </summary>
    /// <remarks>
    /// PDF and a fax driver live in the printer list exactly like a receipt printer does, so picking one of
    /// them prints nothing and says nothing.
    /// </remarks>
    public string? PrinterHint =>
        HasPrinterChosen && PrinterDiscovery.LooksVirtual(SelectedPrinter)
            ? "That looks like a virtual printer, not a receipt printer. Receipts are sent as raw ESC/POS, which it will not understand."
            : null;

    [ObservableProperty]
    public partial string SelectedPaperWidth { get; set; } = "80 mm";

    [ObservableProperty]
    public partial string SelectedDrawerPin { get; set; } = Pin2;

    [ObservableProperty]
    public partial bool OpenDrawerWithReceipt { get; set; } = true;

    [ObservableProperty]
    public partial bool ShortNumbers { get; set; }

    [ObservableProperty]
    public partial string? PrinterStatus { get; set; }

    // Applied as soon as it is chosen: unlike the printer settings there is nothing to save with a button.
    [ObservableProperty]
    public partial string SelectedTheme { get; set; } = ThemeSystem;

    [ObservableProperty]
    public partial bool IsBusy { get; set; }

    /// <summary>
    /// Where the till keeps its data, spelled out.
    /// </summary>
    public string DatabasePath { get; }

    /// <summary>The version that is actually running — the line support asks for first.</summary>
    public string Version { get; }

    /// <summary>
    /// Reads what was saved and shows it, so reopening this screen is not a reset. Its result is the
    /// theme to start the shell with.
    /// </summary>
    public async Task<ElementTheme> LoadStartupAsync(CancellationToken cancellationToken = default)
    {
        await _devices.LoadAsync(_settings, cancellationToken).ConfigureAwait(true);
        string? saved = await _settings.GetAsync(ThemeKey, cancellationToken).ConfigureAwait(true);

        // The flag goes up only after the reads, and it covers every assignment below. Those
        // assignments would otherwise run the change handlers, which write the value straight back
        // to settings and raise ThemeChanged, NumbersChanged and LanguageChanged while the screen
        // is still starting.
        _loading = true;
        // Format.ShortNumbers is set directly here because the change handler returns early while
        // loading. Only a stored "1" turns short amounts on; a missing key or any other text
        // leaves them off.
        ShortNumbers = Format.ShortNumbers = await _settings.GetAsync(ShortNumbersKey, cancellationToken).ConfigureAwait(true)
            == "1";

        // The language has to reach Strings before any window exists: every label reads it as it is
        // built.
        Ixvinix.Windows.Localization.Strings.Language =
            await _settings.GetAsync(LanguageKey, cancellationToken).ConfigureAwait(true) == "sw" ? "sw" : "en";
        // This is read back from Strings rather than from the stored value, so any saved value
        // other than "sw", or none at all, shows English.
        SelectedLanguage = Ixvinix.Windows.Localization.Strings.IsSwahili ? LanguageSwahili : LanguageEnglish;
        // An unknown or missing theme value falls back to the Windows setting, the same as ToTheme
        // does with an unknown label.
        SelectedTheme = saved switch
        {
            "light" => ThemeLight,
            "dark" => ThemeDark,
            _ => ThemeSystem,
        };
        _loading = false;

        return ToTheme(SelectedTheme);
    }

    [RelayCommand]
    public void Load()
    {
        // While the flag is up, the selections set from the saved options are shown but not
        // written back as changes.
        _loading = true;
        try
        {
            // "No receipt printer" is always the first entry. A saved queue that discovery no
            // longer finds goes at the end.
            Printers.Clear();
            Printers.Add(NoPrinter);
            foreach (string queue in PrinterDiscovery.InstalledQueues())
            {
                Printers.Add(queue);
            }

            // The saved queue is listed even when discovery no longer finds it, so saving again keeps it.
            PrinterOptions options = _devices.Options;
            string? saved = options.QueueName;
            if (saved is { Length: > 0 } && !Printers.Contains(saved))
            {
                Printers.Add(saved);
            }
            // A blank or whitespace-only queue name counts as no printer.
            SelectedPrinter = string.IsNullOrWhiteSpace(options.QueueName) ? NoPrinter : options.QueueName;

            // Only 58 is shown as 58 mm; any other stored width shows as 80 mm.
            SelectedPaperWidth = options.PaperWidthMm == 58 ? "58 mm" : "80 mm";
            // Stored pin 1 is shown as Pin 5 and everything else as Pin 2. CurrentOptions writes
            // the reverse mapping, 1 or 0.
            SelectedDrawerPin = options.DrawerPin == 1 ? Pin5 : Pin2;
            OpenDrawerWithReceipt = options.OpenDrawerWithReceipt;
            PrinterStatus = _devices.HasPrinter ? null : "Receipts are not printed on this till.";
        }
        finally
        {
            _loading = false;
        }
    }

    /// <summary>The printer as typed when the shopkeeper is adding one by its IP address.</summary>
    [ObservableProperty]
    public partial string NetworkAddress { get; set; } = string.Empty;

    /// <summary>
    /// A printer on the network, added by its address.
    /// </summary>
    /// <remarks>
    /// Adding it to the till is the same as choosing one of the queues already installed — it is then
    /// saved. What it does not do is put the printer in Windows' own list.
    /// </remarks>
    [RelayCommand]
    public async Task UseNetworkPrinterAsync()
    {
        if (!NetworkPrinter.TryParse(NetworkAddress.Trim(), out string host, out int port))
        {
            PrinterStatus = Ixvinix.Windows.Localization.Strings.T("Type the printer's IP address, like 192.168.1.50 — or 192.168.1.50:9100.");
            return;
        }

        // 9100 is the port almost every thermal printer on the network listens on, so it is not
        // written out: the common case reads as just the address.
        string queue = port == NetworkPrinter.DefaultPort
            ? host
            : $"{host}:{port.ToString(System.Globalization.CultureInfo.InvariantCulture)}";

        // Adding the same address twice does not list it twice.
        if (!Printers.Contains(queue))
        {
            Printers.Add(queue);
        }
        SelectedPrinter = queue;
        await SavePrinterAsync().ConfigureAwait(true);
    }

    [RelayCommand]
    public async Task SavePrinterAsync()
    {
        IsBusy = true;
        try
        {
            // The save is not tied to a token, so leaving the screen does not cut a save short.
            await _devices.SaveAsync(_settings, CurrentOptions(), CancellationToken.None).ConfigureAwait(true);
            PrinterStatus = _devices.HasPrinter
                ? Ixvinix.Windows.Localization.Strings.T("Saved. Receipts now print on {0}.", SelectedPrinter ?? "")
                : "Saved. Receipts are not printed on this till.";
        }
        catch (InvalidOperationException ex)
        {
            // Say what happened instead of reporting a saved click that did not save.
            PrinterStatus = ex.Message;
        }
        finally
        {
            IsBusy = false;
        }
    }

    [RelayCommand]
    public async Task TestPrintAsync()
    {
        // The selections are saved first, so the test slip uses what is on screen. HasPrinter
        // reflects the saved options, not the current selection.
        await SavePrinterAsync().ConfigureAwait(true);
        if (!_devices.HasPrinter)
        {
            PrinterStatus = "Choose a printer first.";
            return;
        }

        // When no shop name is set, the slip is headed "Ixvinix".
        HardwareResult result = await _devices.PrintTestAsync(ShopName ?? "Ixvinix", CancellationToken.None).ConfigureAwait(true);
        PrinterStatus = result.Succeeded
            ? "Test slip sent. If nothing came out, check the printer is on and has paper."
            : Ixvinix.Windows.Localization.Strings.T("The test slip did not print: {0}", result.Error!);
    }

    [RelayCommand]
    public async Task TestDrawerAsync()
    {
        // This saves first for the same reason as the test slip: the drawer pulse goes out through
        // the saved printer.
        await SavePrinterAsync().ConfigureAwait(true);
        if (!_devices.HasPrinter)
        {
            PrinterStatus = "The drawer opens through the receipt printer, so choose a printer first.";
            return;
        }

        HardwareResult result = await _devices.OpenAsync(CancellationToken.None).ConfigureAwait(true);
        PrinterStatus = result.Succeeded
            ? "Drawer signal sent. If it stayed shut, try the other pin."
            : Ixvinix.Windows.Localization.Strings.T("The drawer did not open: {0}", result.Error!);
    }

    public static ElementTheme ToTheme(string? choice) => choice switch
    {
        ThemeLight => ElementTheme.Light,
        ThemeDark => ElementTheme.Dark,
        _ => ElementTheme.Default,
    };

    /// <summary>What the selections amount to, for saving.</summary>
    internal PrinterOptions CurrentOptions() => new()
    {
        QueueName = HasPrinterChosen ? SelectedPrinter : null,
        PaperWidthMm = SelectedPaperWidth.StartsWith("58", StringComparison.Ordinal) ? 58 : 80,
        DrawerPin = (byte)(SelectedDrawerPin == Pin5 ? 1 : 0),
        OpenDrawerWithReceipt = OpenDrawerWithReceipt,
    };

    /// <summary>
    /// Remembered on change — there is no Save.
    /// Nothing is remembered while <see cref="_loading"/> is set. ShortNumbers and SelectedLanguage share the rule.
    /// </summary>
    partial void OnShortNumbersChanged(bool value)
    {
        if (_loading)
        {
            return;
        }

        Format.ShortNumbers = value;
        // The write is not awaited, so the new style applies at once. Turning the option off
        // stores null, which removes the key instead of storing "0".
        _ = _settings.SetAsync(ShortNumbersKey, value ? "1" : null, CancellationToken.None);
        NumbersChanged?.Invoke(this, EventArgs.Empty);
    }

    partial void OnSelectedLanguageChanged(string value)
    {
        if (_loading)
        {
            return;
        }

        Ixvinix.Windows.Localization.Strings.Language = value == LanguageSwahili ? "sw" : "en";
        // English is stored as null, so a missing key and English read back the same way at
        // startup.
        _ = _settings.SetAsync(LanguageKey, Ixvinix.Windows.Localization.Strings.IsSwahili ? "sw" : null, CancellationToken.None);
        LanguageChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Applied the moment it is chosen;
    /// while <see cref="_loading"/> is set the remembering is skipped like every other field here.
    /// </summary>
    partial void OnSelectedThemeChanged(string value)
    {
        if (_loading)
        {
            return;
        }

        string? stored = value switch
        {
            ThemeLight => "light",
            ThemeDark => "dark",
            _ => null, // removed rather than remembered as "system", matching how every setting here is cleared
        };
        // The write is not awaited; the theme is applied below without waiting for it.
        _ = _settings.SetAsync(ThemeKey, stored, CancellationToken.None);

        ThemeChanged?.Invoke(this, ToTheme(value));
    }
}
