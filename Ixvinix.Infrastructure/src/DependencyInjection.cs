using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Http.Resilience;
using Microsoft.Extensions.Options;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sync;
using Ixvinix.Infrastructure.Auth;
using Ixvinix.Infrastructure.Configuration;
using Ixvinix.Infrastructure.Http;
using Ixvinix.Infrastructure.Import;
using Ixvinix.Infrastructure.Persistence;
using Ixvinix.Infrastructure.Persistence.Repositories;
using Ixvinix.Infrastructure.Security;
using Ixvinix.Infrastructure.Support;
using Polly;

namespace Ixvinix.Infrastructure;

public static class DependencyInjection
{
    /// <summary>
    /// Registers everything as singletons, except the API-backed services and handlers that must be
    /// rebuilt per resolution. Throws ArgumentNullException when services or configuration is null.
    /// </summary>
    public static IServiceCollection AddIxvinixInfrastructure(
        this IServiceCollection services,
        IConfiguration configuration)
    {
        // Fails here on null, before any registration is added to the collection.
        ArgumentNullException.ThrowIfNull(services);
        ArgumentNullException.ThrowIfNull(configuration);

        // ValidateOnStart makes bad Api settings stop the host at startup, not on the first HTTP
        // call.
        services
            .AddOptions<ApiOptions>()
            .Bind(configuration.GetSection("Api"))
            // A forgotten Development:ApiBaseUrl used to surface as a confusing
            // AgentStatus.Offline banner; now it fails before ever reaching the banner.
            .Validate(
                static options => options.BaseUrl is not null,
                "Api:BaseUrl must be configured. The API address is never compiled in.")
            .Validate(
                static options => options.BaseUrl is null || options.BaseUrl.IsAbsoluteUri,
                "Api:BaseUrl must be an absolute URL.")
            // The only sanctioned http link is a local development engine.
            .Validate(
                static options => options.BaseUrl is null || options.AllowInsecureTransport || options.BaseUrl.Scheme == Uri.UriSchemeHttps,
                "Api:BaseUrl must use https. Set Api:AllowInsecureTransport only for a local development engine (blueprint §11).")
            .Validate(
                static options => options.TimeoutSeconds is > 0 and <= 300,
                "Api:TimeoutSeconds must be between 1 and 300.")
            .ValidateOnStart();

        // This section has no validation. A missing Database:Path falls back to
        // SqliteConnectionFactory.DefaultDatabasePath when the factory is first resolved.
        services
            .AddOptions<DatabaseOptions>()
            .Bind(configuration.GetSection("Database"));

        // Device identity and the refresh token.
        services.AddSingleton<ISqliteConnectionFactory>(provider =>
            new SqliteConnectionFactory(
                provider.GetRequiredService<IOptions<DatabaseOptions>>().Value.Path
                    ?? SqliteConnectionFactory.DefaultDatabasePath()));

        // Explicit so the composition root can force the one-time duplicate merge
        // before anything caches device identity — never claim it on first use.
        services.AddSingleton<MigrationRunner>();

        // Both are built with a null argument rather than through constructor injection, so they
        // take nothing from the container.
        services.AddSingleton<IDeviceIdProvider>(_ => new DeviceIdProvider(null));
        services.AddSingleton<ITokenStore>(_ => new DpapiTokenStore(null));

        // AsSelf: the status banner and the session services inject SessionHealth
        // and TelemetryPinger directly.
        services.AddSingleton<SessionHealth>();
        // Registered by concrete type only, so consumers must ask for TelemetryPinger itself.
        services.AddSingleton<Telemetry.TelemetryPinger>();
        services.AddSingleton<Ixvinix.Application.Account.IDeviceSessions, Account.ApiDeviceSessions>();

        // Persistence.
        services.AddSingleton<ISyncStore, SqliteSyncStore>();

        // Product catalog.
        services.AddSingleton<IProductSearch, SqliteProductSearch>();
        services.AddSingleton<IProductUnits, SqliteProductUnits>();
        services.AddSingleton<IProductCategories, SqliteProductCategories>();
        services.AddSingleton<ISpreadsheetReader, SpreadsheetReader>();
        services.AddSingleton<ProductImportService>();
        services.AddSingleton<Ixvinix.Application.RecordImports.RecordImportService>();
        services.AddSingleton<IShopDirectory, SqliteShopDirectory>();
        services.AddSingleton<IOutbox, SqliteOutbox>();
        services.AddSingleton<IProductWriter, SqliteProductWriter>();
        services.AddSingleton<IStockAdjustments, SqliteStockAdjustments>();
        services.AddSingleton<Ixvinix.Application.Purchasing.ISuppliers, SqliteSuppliers>();
        services.AddSingleton<Ixvinix.Application.Purchasing.IPurchases, SqlitePurchases>();
        services.AddSingleton<Ixvinix.Application.Purchasing.RecordPurchaseHandler>();
        services.AddSingleton<Ixvinix.Application.Reports.IReports, SqliteReports>();
        services.AddSingleton<Ixvinix.Application.Expenses.IExpenses, SqliteExpenses>();
        services.AddSingleton<Ixvinix.Application.Expenses.ExpenseHandler>();
        services.AddSingleton<Ixvinix.Application.Returns.IReturns, SqliteReturns>();
        services.AddSingleton<Ixvinix.Application.Returns.ReturnHandler>();
        services.AddSingleton<Ixvinix.Application.Debts.IDebts, SqliteDebts>();
        services.AddSingleton<Ixvinix.Application.Sync.IBackups, SqliteBackups>();
        // History must survive a restart; offline buffering is the
        // server's outbox, so no Infrastructure replica lives here.
        services.AddSingleton<ISyncHistory, SettingsSyncHistory>();
        services.AddSingleton<ISupportCopy, ApiSupportCopy>();
        services.AddSingleton<Ixvinix.Application.Loyalty.ILoyalty, SqliteLoyalty>();
        services.AddSingleton<Ixvinix.Application.Expenses.IExpenseCategories, SqliteExpenseCategories>();
        services.AddSingleton<Ixvinix.Application.Wakala.IWakala, SqliteWakala>();

        // Local organization record + the pre-upgrade seed reconciliation the host's
        // MigrationHostedService runs before the status writer.
        services.AddSingleton<SqliteLocalBusiness>();
        // Forwards to the single SqliteLocalBusiness instance, so ILocalBusiness and
        // ISeedReconciler share one object and its state. Registering either one with its own
        // implementation type would create a second, separate instance.
        services.AddSingleton<ILocalBusiness>(provider => provider.GetRequiredService<SqliteLocalBusiness>());
        services.AddSingleton<ISeedReconciler>(provider => provider.GetRequiredService<SqliteLocalBusiness>());

        // Registration — /api/v1/auth/register, same base address the pairing uses.
        services.AddTransient<IRegistration, ApiRegistration>();
        services.AddSingleton<Ixvinix.Application.Quotations.IQuotations, SqliteQuotations>();
        services.AddSingleton<Ixvinix.Application.StockCounts.IStockCounts, SqliteStockCounts>();
        services.AddSingleton<IReorderList, SqliteReorderList>();
        services.AddSingleton<IProductBarcodes, SqliteProductBarcodes>();
        services.AddSingleton<Ixvinix.Application.PurchaseReturns.IPurchaseReturns, SqlitePurchaseReturns>();
        services.AddSingleton<Ixvinix.Application.PurchaseReturns.PurchaseReturnHandler>();
        services.AddSingleton<Ixvinix.Application.Debts.SettleHandler>();
        services.AddSingleton<Ixvinix.Application.Transfers.IStockTransferHistory, Transfers.SqliteStockTransferHistory>();
        // Transient so each request gets a fresh BaseAddress — under AddHttpClient the
        // inbound metadata captured earlier would go stale.
        services.AddTransient<Ixvinix.Application.Transfers.IStockTransferService, Transfers.ApiStockTransferService>();
        // Transient, so a new TransferHandler is created on each resolve and picks up a fresh
        // IStockTransferService each time.
        services.AddTransient<Ixvinix.Application.Transfers.TransferHandler>();
        services.AddTransient<Ixvinix.Application.Trash.ITrash, Trash.ApiTrash>();
        services.AddTransient<Ixvinix.Application.Notifications.INotifications, Notifications.ApiNotifications>();
        services.AddTransient<Ixvinix.Application.Account.IAccount, Account.ApiAccount>();
        services.AddTransient<Ixvinix.Application.Account.ISubscriptions, Account.ApiSubscriptions>();
        // A singleton, so one sign-in helper instance lives for the whole life of the app.
        services.AddSingleton<IGoogleSignIn, GoogleDesktopSignIn>();
        services.AddSingleton<Ixvinix.Application.Abstractions.ISaleWriter, SqliteSaleWriter>();
        services.AddSingleton<Ixvinix.Application.Sales.ISaleChanges, SqliteSaleChanges>();
        services.AddSingleton<Ixvinix.Application.Sales.IReceiptHeader, SqliteReceiptHeader>();
        services.AddSingleton<Ixvinix.Application.Catalog.IStockAdjustmentLog, SqliteStockAdjustmentLog>();
        services.AddSingleton<Ixvinix.Application.Returns.IReturnViews, SqliteReturnViews>();
        services.AddSingleton<Ixvinix.Application.Account.IShopEditor, SqliteShopEditor>();
        services.AddSingleton<Ixvinix.Application.Sales.IPartyHistory, SqlitePartyHistory>();
        services.AddSingleton<Ixvinix.Application.Sales.ISaleLookups, SqliteSaleLookups>();
        services.AddSingleton<Ixvinix.Application.Sales.ICustomers, SqliteCustomers>();
        services.AddSingleton<Ixvinix.Application.Sales.ITaxes, SqliteTaxes>();
        services.AddSingleton<Ixvinix.Application.Sales.IPaymentMethods, SqlitePaymentMethods>();
        services.AddSingleton<Ixvinix.Application.Sales.ISaleHistory, SqliteSaleHistory>();
        services.AddSingleton<Ixvinix.Application.Shifts.IShiftRepository, SqliteShiftRepository>();
        services.AddSingleton<IClock, SystemClock>();
        services.AddSingleton<Ixvinix.Application.Sales.CompleteSaleHandler>();
        services.AddSingleton<Ixvinix.Application.Dashboard.IDashboardQueries, SqliteDashboardQueries>();
        services.AddSingleton<IDeviceSettings, SqliteDeviceSettings>();
        // Notifies the floating bubble of a 402 lock so a blocked feature can point to
        // renewal instead of reading as broken.
        services.AddSingleton<SessionPlanNotifier>();
        // SessionService depends on SessionPlanNotifier and the other singletons above.
        // Registration order does not matter to the container, which resolves them when first
        // used.
        services.AddSingleton<ISessionService, SessionService>();

        // Added last. The HttpClient registrations read ApiOptions only when a client is created,
        // so the order relative to the options setup above does not matter at runtime.
        AddHttpClients(services);
        return services;
    }

    private static void AddHttpClients(IServiceCollection services)
    {
        // HttpClient handlers are factory-created and hold no application
        // state of their own, so transient is correct here.
        services.AddTransient<CorrelationIdHandler>();
        // The typed client stays transient under AddHttpClient. Handler instances are pooled and
        // reused by IHttpClientFactory across clients for their handler lifetime, so they must not
        // keep per-request state.
        services.AddTransient<AuthHandler>();

        // The refresh exchange itself stays outside the resilience pipeline: it
        // carries the single-use refresh secret, so a transport-level retry
        // could replay it. It still carries the correlation id.
        services.AddHttpClient<ITokenRefresher, TokenRefresher>(
                "ixvinix-refresh", ConfigureBaseAddress)
            .AddHttpMessageHandler<CorrelationIdHandler>();

        // Bounded retry transparent to callers, before any loop exists to own it.
        // Only GET is retried; a non-idempotent POST is never replayed here.
        //
        // CorrelationIdHandler (and AuthHandler) are registered outside the retry
        // pipeline in BOTH API clients, so one correlation id spans the initial
        // attempt and every retry of the same logical request. The handler
        // preserves a caller-supplied id rather than regenerating one per message;
        // Correlating the desktop log with an API trace depends on this.
        services.AddHttpClient<IIxvinixApiClient, IxvinixApiClient>(
                "ixvinix", ConfigureBaseAddress)
            .AddHttpMessageHandler<CorrelationIdHandler>()
            .AddHttpMessageHandler<AuthHandler>()
            .AddStandardResilienceHandler(options =>
            {
                // Up to 3 retries after the first try, so one logical GET makes at most 4
                // attempts. Each attempt is still cut off by the HttpClient timeout that
                // ConfigureBaseAddress sets from Api:TimeoutSeconds.
                options.Retry.MaxRetryAttempts = 3;
                options.Retry.UseJitter = true;
                // With the standard handler's default exponential backoff and jitter on, the waits
                // grow from about 0.5 s to about 1 s to about 2 s. The jitter means they are never
                // exact.
                options.Retry.Delay = TimeSpan.FromMilliseconds(500);
                // Turns off retry for POST, PUT, PATCH, DELETE and CONNECT, so a request that may
                // already have changed data on the server is sent only once.
                options.Retry.DisableForUnsafeHttpMethods();
            });

        // The push loop: pull and alert-stream requests share the
        // sign-in state of the API client but deliberately not its resilience
        // policy — the pull is already bounded by the server's own loop, and
        // a stream connection is long-lived rather than an idempotent call to retry.
        services.AddHttpClient("ixvinix-push", ConfigureBaseAddress)
            .AddHttpMessageHandler<CorrelationIdHandler>()
            .AddHttpMessageHandler<AuthHandler>();
    }

    /// <summary>
    /// Shared by all three named clients, so the refresh, API and push clients always point at the
    /// same base address with the same timeout.
    /// </summary>
    private static void ConfigureBaseAddress(IServiceProvider provider, HttpClient client)
    {
        ApiOptions options = provider.GetRequiredService<IOptions<ApiOptions>>().Value;

        // BaseUrl is non-null and absolute here, because the ValidateOnStart checks on ApiOptions
        // run before any client resolves its options.
        client.BaseAddress = options.BaseUrl;
        // TimeoutSeconds was validated to 1–300, so TimeSpan.FromSeconds always gets a positive
        // value within that range.
        client.Timeout = TimeSpan.FromSeconds(options.TimeoutSeconds);
    }
}
