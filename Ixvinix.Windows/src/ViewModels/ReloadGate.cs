namespace Ixvinix.Windows.ViewModels;

/// <summary>A single-flight reload gate.</summary>
/// <remarks>
/// A reload requested while one is already running is not started alongside it; it is run once
/// more when the current one finishes.
/// </remarks>
public sealed class ReloadGate
{
    private const int MaxPasses = 5;

    private bool _wanted;

    /// <summary>Whether a reload is running right now.</summary>
    public bool IsRunning { get; private set; }

    /// <summary>Runs <paramref name="reload"/>, folding a request that arrives mid-way into one further pass.</summary>
    /// <remarks>
    /// The follow-up passes are bounded, so a reload that keeps asking for another one still returns.
    /// </remarks>
    public async Task RunAsync(Func<Task> reload)
    {
        ArgumentNullException.ThrowIfNull(reload);

        // A second caller returns at once without waiting; its request is served by the running
        // caller's loop.
        if (IsRunning)
        {
            _wanted = true;
            return;
        }

        IsRunning = true;
        try
        {
            for (var pass = 0; ; pass++)
            {
                // Cleared before each pass, so only a request arriving during this pass causes
                // another one.
                _wanted = false;
                await reload().ConfigureAwait(true);

                // With MaxPasses at 5, at most five passes run per call; a request during the
                // fifth is dropped.
                if (!_wanted || pass + 1 >= MaxPasses)
                    break;
            }
        }
        finally
        {
            // Reset on exit, including when a pass throws, so the next call starts fresh.
            _wanted = false;
            IsRunning = false;
        }
    }
}
