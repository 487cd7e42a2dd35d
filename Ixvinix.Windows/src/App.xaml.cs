using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Infrastructure.Configuration;
using Ixvinix.Infrastructure.Persistence;
using Ixvinix.Infrastructure.Logging;

namespace Ixvinix.Windows;

public partial class App : Microsoft.UI.Xaml.Application
{
    private readonly IHost _host;
    private Window? _window;

    public App()
    {
        InitializeComponent();
        _host = AppHost.Build();
        UnhandledException += OnUnhandledException;
        AppDomain.CurrentDomain.UnhandledException += OnDomainUnhandledException;
        System.Threading.Tasks.TaskScheduler.UnobservedTaskException += OnUnobservedTaskException;
    }

    public IServiceProvider Services => _host.Services;

    protected override void OnLaunched(LaunchActivatedEventArgs args)
    {
        // The host starts before migration, so a failure screen and its retry use the same running
        // service graph as the shell.
        _host.Start();

        var logger = _host.Services.GetRequiredService<ILogger<App>>();

        // Images are stored as paths relative to the server, so the shell resolves them against its
        // configured origin when drawing a product.
        Format.ImageBaseUri = _host.Services.GetRequiredService<Microsoft.Extensions.Options.IOptions<ApiOptions>>().Value.BaseUrl;
        try
        {
            MigrateDatabase(logger);
        }
        catch (Exception failure)
        {
            // A database that cannot be opened must not end in silence: the operator sees what
            // happened and where the detail is, and can retry once the file is recovered.
            AppLog.Fatal(logger, failure, "The database could not be opened at startup");
            ShowStartupFailure(failure, logger);
            // Returns without opening the shell, so the failure window is the only window until a
            // retry succeeds.
            return;
        }

        OpenShell();
    }

    private void OpenShell()
    {
        _window = _host.Services.GetRequiredService<MainWindow>();
        // Stopping the host is what closes the write-ahead log cleanly, so that a normal
        // shutdown lets the operating system remove the wal and shm files.
        _window.Closed += (_, _) => _host.StopAsync().GetAwaiter().GetResult();
        _window.Activate();
    }

    /// <summary>
    /// Shows a readable failure instead of leaving the operator with the splash screen and no
    /// explanation, and gives the operator a way back in: reopen the database (it may have been a
    /// connection that never healed), or close the application.
    ///
    /// The host is already running, so the dependency graph — the migration runner included — is
    /// the same one the shell will get; a retry can succeed once whatever made the file
    /// unreadable is fixed.
    /// </summary>
    private void ShowStartupFailure(Exception exception, ILogger logger)
    {
        var databasePath = _host.Services.GetRequiredService<ISqliteConnectionFactory>().DatabasePath;
        var logDirectory = LoggingSetup.DefaultLogDirectory();

        var title = new TextBlock { FontSize = 24, TextWrapping = TextWrapping.Wrap };
        var body = new TextBlock { TextWrapping = TextWrapping.Wrap, IsTextSelectionEnabled = true };
        var checking = new ProgressBar { IsIndeterminate = true, Visibility = Visibility.Collapsed };

        var tryAgain = new Button
        {
            Content = "Try again",
            Visibility = Visibility.Collapsed,
            Style = Resources.TryGetValue("AccentButtonStyle", out var style) ? style as Style : null,
        };
        var close = new Button { Content = "Close Ixvinix" };

        var window = new Window { Title = AppEdition.DisplayName };
        window.Content = new ScrollViewer
        {
            Content = new StackPanel
            {
                MaxWidth = 640,
                Padding = new Thickness(32),
                Spacing = 16,
                Children =
                {
                    title,
                    checking,
                    body,
                    new StackPanel
                    {
                        Orientation = Orientation.Horizontal,
                        HorizontalAlignment = HorizontalAlignment.Right,
                        Spacing = 8,
                        Children = { tryAgain, close },
                    },
                },
            },
        };
        _window = window;

        var shellOpened = false;
        // Every way out of this window ends in Closed, so the close button only closes the window
        // and leaves the host stop to that handler.
        close.Click += (_, _) => window.Close();
        window.Closed += (_, _) =>
        {
            // After a successful retry the shell owns the host. Stopping it here, as this window
            // closes behind the shell, would tear down the services the shell is running on.
            if (!shellOpened)
            {
                _host.StopAsync().GetAwaiter().GetResult();
            }
        };

        void Render(StartupFailureMessage message)
        {
            title.Text = message.Title;
            body.Text = message.Body;
            tryAgain.Visibility = message.CanRetry ? Visibility.Visible : Visibility.Collapsed;
        }

        // Runs twice at most per failure: once at once from the bare exception, then again with
        // the file-check result when the failure calls for one.
        async Task ShowFailureAsync(Exception failure)
        {
            // First, on the calling thread: nothing is wrong with the file yet, and the operator
            // should never stare at a spinner that only turns out to be a check.
            Render(StartupFailure.Describe(failure, databasePath, logDirectory));

            if (!StartupFailure.WarrantsFileCheck(failure))
            {
                return;
            }

            title.Text = "Ixvinix could not open its database";
            body.Text =
                "Checking whether the database file itself is intact. This reads a copy of it " +
                "and changes nothing…\n\n" +
                $"Database: {databasePath}\nLog: {logDirectory}";
            tryAgain.Visibility = Visibility.Collapsed;
            checking.Visibility = Visibility.Visible;

            // Off the UI thread: the copy, the backup and the page walk all block, and a
            // startup window that has stopped answering looks exactly like a database that
            // had silently poisoned every writer behind it.
            var file = await Task.Run(() => DatabaseFileCheck.Check(databasePath)).ConfigureAwait(true);

            checking.Visibility = Visibility.Collapsed;
            AppLog.DatabaseFileChecked(logger, file.State, file.Detail, file.Evidence);
            Render(StartupFailure.Describe(failure, databasePath, logDirectory, file));
        }

        tryAgain.Click += async (_, _) =>
        {
            tryAgain.IsEnabled = false;
            try
            {
                // Retire idle pooled connections first, so the first connection the retry opens
                // is made afresh with the current setup code — exactly what a relaunch does.
                Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                MigrateDatabase(logger);
            }
            catch (Exception failure)
            {
                AppLog.Fatal(logger, failure, "The database could not be opened on retry");
                // Re-enabled before the await, so the operator can retry again while the file
                // check is still running.
                tryAgain.IsEnabled = true;
                await ShowFailureAsync(failure).ConfigureAwait(true);
                return;
            }

            AppLog.DatabaseOpenedOnRetry(logger);
            // Must be set before window.Close below, because Closed fires from that call and reads
            // this flag.
            shellOpened = true;
            // The shell opens before this window closes, so the process never has a moment with no
            // open window.
            OpenShell();
            window.Close();
        };

        _window.Activate();
        // Fire and forget. The first render happens synchronously before the first await, and the
        // rest continues on the UI thread.
        _ = ShowFailureAsync(exception);
    }

    private void MigrateDatabase(ILogger logger)
    {
        // The client database lives on the device and is migrated here, before the shell opens,
        // so the data access layer always meets the expected schema version.
        var migration = _host.Services.GetRequiredService<MigrationRunner>().Migrate();
        if (migration.Applied.Count > 0)
        {
            AppLog.MigrationsApplied(logger, migration.Applied, migration.Version);
        }
        else
        {
            AppLog.SchemaCurrent(logger, migration.Version);
        }
    }

    private void OnUnhandledException(object sender, Microsoft.UI.Xaml.UnhandledExceptionEventArgs e)
    {
        LogFatal(e.Exception, "Unhandled UI exception");
    }

    private void OnDomainUnhandledException(object sender, System.UnhandledExceptionEventArgs e)
    {
        LogFatal(e.ExceptionObject as Exception, "Unhandled application-domain exception");
    }

    private void OnUnobservedTaskException(
        object? sender,
        System.Threading.Tasks.UnobservedTaskExceptionEventArgs e)
    {
        // Marking it observed keeps the unobserved exception from escalating further once it has
        // been logged.
        LogFatal(e.Exception, "Unobserved task exception");
        e.SetObserved();
    }

    /// <summary>
    /// Exception may be null, because the domain handler's exception object need not be an
    /// Exception.
    /// </summary>
    private void LogFatal(Exception? exception, string context)
    {
        try
        {
            AppLog.Fatal(_host.Services.GetRequiredService<ILogger<App>>(), exception, context);
        }
        catch (ObjectDisposedException)
        {
            // The host is already being torn down; there is nowhere left to write the entry.
        }
    }
}
