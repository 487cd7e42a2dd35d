/*
 * Builds the desktop process's generic host without starting it. Configuration comes only from the
 * Ixvinix sources, chosen by an environment name read from a process variable and by the
 * executable's directory. A Serilog logger built from that configuration replaces every other
 * logging provider. The infrastructure, sync and hardware services are registered before the view
 * models and the main window, and the returned host is started by its caller.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Ixvinix.Application.Sales;
using Ixvinix.Hardware;
using Ixvinix.Windows.ViewModels;
using Microsoft.Extensions.Logging;
using Serilog;
using Ixvinix.Infrastructure;
using Ixvinix.Infrastructure.Configuration;
using Ixvinix.Infrastructure.Logging;
using Ixvinix.Infrastructure.Persistence;
using Ixvinix.Sync;

namespace Ixvinix.Windows;

/// <summary>
/// Composition root for the desktop process. It wires configuration, logging, the data
/// access layer, the application services, the window and its view models.
/// </summary>
internal static class AppHost
{
    /// <summary>
    /// Read on each Build; when unset or blank the environment falls back to Production.
    /// </summary>
    private const string EnvironmentVariable = "IXVINIX_ENVIRONMENT";

    public static IHost Build()
    {
        var builder = Microsoft.Extensions.Hosting.Host.CreateApplicationBuilder();

        // The default hosting sources are cleared, so only the Ixvinix sources feed
        // configuration, keyed by the environment name and the executable's directory.
        builder.Configuration.Sources.Clear();
        builder.Configuration.AddIxvinixSources(EnvironmentName(), AppContext.BaseDirectory);

        // Created after the sources are added, so the logger reads its settings from the Ixvinix
        // configuration rather than from any default source.
        Serilog.ILogger serilog = LoggingSetup.Create(builder.Configuration);
        // Without clearing, the default hosting providers would also receive every entry alongside
        // Serilog.
        builder.Logging.ClearProviders();
        // With dispose set to true, the logger is disposed along with the host's logging, so it is
        // flushed and released when the host is disposed.
        builder.Logging.AddSerilog(serilog, dispose: true);

        // Infrastructure and hardware receive the built configuration to bind their settings; sync
        // takes none here.
        builder.Services.AddIxvinixInfrastructure(builder.Configuration);
        builder.Services.AddIxvinixSync();
        builder.Services.AddIxvinixHardware(builder.Configuration);

        // One shell per process; the other pages are built when they are opened.
        builder.Services.AddSingleton<ShellViewModel>();
        // A singleton, so every page that resolves it sees the same shift state for the life of
        // the process.
        builder.Services.AddSingleton<ShiftViewModel>();
        // Transient: each resolution yields a new instance, so reopening a page starts from fresh
        // state.
        builder.Services.AddTransient<CatalogueViewModel>();
        builder.Services.AddTransient<LoginViewModel>();
        builder.Services.AddTransient<DashboardViewModel>();
        builder.Services.AddTransient<ProductEditorViewModel>();
        builder.Services.AddTransient<SellViewModel>();
        builder.Services.AddTransient<SaleHistoryViewModel>();
        builder.Services.AddTransient<CategoriesViewModel>();
        builder.Services.AddTransient<UnitsViewModel>();
        builder.Services.AddTransient<ProductImportViewModel>();
        builder.Services.AddTransient<CustomersViewModel>();
        builder.Services.AddTransient<TaxesViewModel>();
        builder.Services.AddTransient<PaymentMethodsViewModel>();
        builder.Services.AddTransient<InventoryViewModel>();
        builder.Services.AddTransient<SuppliersViewModel>();
        builder.Services.AddTransient<PurchasesViewModel>();
        builder.Services.AddTransient<ReportsViewModel>();
        builder.Services.AddTransient<ExpensesViewModel>();
        builder.Services.AddTransient<ReturnsViewModel>();
        builder.Services.AddTransient<SettingsViewModel>();
        builder.Services.AddTransient<TransfersViewModel>();
        builder.Services.AddTransient<DebtsViewModel>();
        builder.Services.AddTransient<QuotationsViewModel>();
        builder.Services.AddTransient<PurchaseReturnsViewModel>();
        builder.Services.AddTransient<StockCountsViewModel>();
        builder.Services.AddTransient<ReorderViewModel>();
        builder.Services.AddTransient<StockAdjustmentsViewModel>();
        builder.Services.AddTransient<ShopsViewModel>();
        builder.Services.AddTransient<BarcodeLabelsViewModel>();
        builder.Services.AddTransient<TrashViewModel>();
        builder.Services.AddTransient<BackupViewModel>();
        builder.Services.AddTransient<ExpenseCategoriesViewModel>();
        builder.Services.AddTransient<ShiftHistoryViewModel>();
        builder.Services.AddTransient<LoyaltyViewModel>();
        builder.Services.AddTransient<WakalaViewModel>();
        // App-wide and polled from anywhere, so one reading — not one per page,
        // each counting down its own first check.
        builder.Services.AddSingleton<UpdatesViewModel>();
        builder.Services.AddTransient<NotificationsViewModel>();
        builder.Services.AddTransient<PlansViewModel>();
        builder.Services.AddTransient<WelcomeViewModel>();
        builder.Services.AddTransient<AccountViewModel>();
        builder.Services.AddTransient<DevicesViewModel>();
        // Transient as well; each resolution builds a new window, and the caller keeps the one it
        // activates.
        builder.Services.AddTransient<MainWindow>();

        return builder.Build();
    }

    private static string EnvironmentName()
    {
        var value = Environment.GetEnvironmentVariable(EnvironmentVariable);
        // Whitespace counts as unset, so a value of "  " also yields Production.
        return string.IsNullOrWhiteSpace(value) ? "Production" : value;
    }
}
