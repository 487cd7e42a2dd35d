using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Reflection;
using System.Text.Json;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Ixvinix.Application.Abstractions;
using Ixvinix.Contracts.Api;
using Velopack;
using Velopack.Sources;

namespace Ixvinix.Windows.ViewModels;

/// <summary>
/// Shows that a new version is already downloaded and asks whether to restart now, or later: a new
/// version can be downloaded behind the scenes, with an opt-in to restart.
/// Silent unless there is something genuine to say: no source configured, already on the latest or a
/// failed check all leave the banner hidden.
/// </summary>
public sealed partial class UpdatesViewModel : ObservableObject
{
  private readonly UpdateManager? _manager;
  private readonly ILogger<UpdatesViewModel> _logger;
  private readonly IIxvinixApiClient _api;
  private UpdateInfo? _ready;

  public UpdatesViewModel(IConfiguration configuration, ILogger<UpdatesViewModel> logger, IIxvinixApiClient api)
  {
    ArgumentNullException.ThrowIfNull(configuration);
    _logger = logger;
    _api = api;

    var url = configuration["Updates:Url"];
    if (!string.IsNullOrEmpty(url))
    {
      IUpdateSource source;
      // Any URL mentioning github.com is treated as a GitHub releases source; the optional token
      // comes from Updates:Token.
      if (url.Contains("github.com", StringComparison.OrdinalIgnoreCase))
        source = new GithubSource(url, configuration["Updates:Token"], false);
      // A shared folder (`file://` or a path) rather than a web server: exactly what Velopack's own
      // `SimpleFileSource` reads.
      else if (Uri.TryCreate(url, UriKind.Absolute, out var uri) && uri.IsFile)
        source = new SimpleFileSource(new DirectoryInfo(uri.LocalPath));
      else source = new SimpleWebSource(url);
      _manager = new UpdateManager(source);
    }
  }

  /// <summary>A newer version has been found and the banner is showing.</summary>
  [ObservableProperty] public partial bool IsReady { get; set; }

  /// <summary>Still bringing the new version down.</summary>
  [ObservableProperty, NotifyPropertyChangedFor(nameof(CanRestart))] public partial bool IsDownloading { get; set; }

  /// <summary>There is nothing to restart to until the download has finished.</summary>
  public bool CanRestart => !IsDownloading;

  [ObservableProperty] public partial string Message { get; set; } = string.Empty;

  /// <summary>
  /// What is in the new version, already written for people who will never read a changelog
  /// (<see cref="ReadableNotes"/>). Null when the backend had nothing to say about it.
  /// </summary>
  [ObservableProperty, NotifyPropertyChangedFor(nameof(HasNotes))] public partial string? Notes { get; set; }

  /// <summary>This version's release notes as the backend wrote them, for What's new.</summary>
  [ObservableProperty] public partial string? NotesMarkdown { get; set; }

  /// <summary>The heading of What's new.</summary>
  public string NotesTitle => Localization.Strings.T("What's new in Ixvinix {0}", CurrentVersion);

  /// <summary>Asks the backend for this version's release notes; false when there are none to show.</summary>
  public async Task<bool> LoadNotesAsync()
  {
    NotesMarkdown = (await PublishedAsync().ConfigureAwait(true)).Notes;
    return !string.IsNullOrWhiteSpace(NotesMarkdown);
  }

  /// <summary>Whether there is anything to <i>show</i> for <see cref="Notes"/>.</summary>
  public bool HasNotes => !string.IsNullOrWhiteSpace(Notes);

  /// <summary>
  /// Whether the backend has said this version is no longer supported and must be replaced
  /// (<c>force_update</c>); the banner then cannot be put off.
  /// </summary>
  [ObservableProperty, NotifyPropertyChangedFor(nameof(CanPutOff))] public partial bool IsForced { get; set; }

  /// <summary>
  /// Mirrors IsForced; raised through NotifyPropertyChangedFor on IsForced so bound buttons update.
  /// </summary>
  public bool CanPutOff => !IsForced;

  /// <summary>
  /// The version this build reports to the backend when asking about updates.
  /// </summary>
  public static string CurrentVersion =>
    typeof(UpdatesViewModel).Assembly
      .GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion
      .Split('+')[0] /* strip SourceLink's source-revision suffix */ ?? "0.0.0";

  /// <summary>
  /// The release notes and whether this edition is out of date, from the backend. A failed,
  /// malformed or missing answer is treated as "nothing to say" — the notes are best-effort wording
  /// around a download that has already happened, so a bad answer to it is never an update failure.
  /// </summary>
  private async Task<(string? Notes, bool Forced)> PublishedAsync()
  {
    try
    {
      var response = await _api.PostEnvelopeAsync<JsonElement>(
        "app/check-update",
        new Dictionary<string, string> { ["platform"] = "windows", ["current_version"] = CurrentVersion });
      // A non-object payload, such as null or an array, is treated the same as a failed call: no
      // notes, not forced.
      if (!response.IsSuccess || response.Data.ValueKind != JsonValueKind.Object) return (null, false);

      var data = response.Data;
      string? notes = data.TryGetProperty("release_notes", out var n) && n.ValueKind == JsonValueKind.String
        ? n.GetString() : null;
      // Only a JSON true forces the update; a string "true", 1 or a missing field all count as not
      // forced.
      bool forced = data.TryGetProperty("force_update", out var f) && f.ValueKind == JsonValueKind.True;
      return (notes, forced);
    }
    catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException or IxvinixApiException)
    {
      return (null, false);
    }
  }

  /// <summary>
  /// Checks once, quietly, behind everything the first screen is doing — a shop that is about to take
  /// its first sale must not see a network hiccup. Network, disk and update-state failures are logged
  /// and leave the banner hidden; anything else surfaces to the caller.
  /// </summary>
  public async Task CheckAsync()
  {
    // Without a configured source, or when the app runs outside a Velopack install (for example
    // from the build folder), there is nothing to check against, so the banner stays hidden.
    if (_manager is null || !_manager.IsInstalled) return;

    try
    {
      var update = await _manager.CheckForUpdatesAsync().ConfigureAwait(true);
      // Null means this install is already on the latest release; nothing is shown.
      if (update is null) return;

      var version = update.TargetFullRelease.Version.ToString();
      // The banner is enough while the version is still being brought down — a modal dialog for a
      // feature with nothing pressed yet would refuse the work the till is doing in the meantime.
      IsDownloading = true;
      Message = Localization.Strings.T("Downloading Ixvinix {0}… You can keep working.", version);
      IsReady = true;
      // Captured once, while still on the thread that constructed this view model: marshals the
      // download's own progress ticks back onto it.
      var context = SynchronizationContext.Current;
      await _manager.DownloadUpdatesAsync(
        update,
        percent =>
        {
          // With no synchronization context the progress callback sets Message directly on
          // whatever thread reports it.
          if (context is null)
            Message = Localization.Strings.T("Downloading Ixvinix {0}… {1}%. You can keep working.", version, percent);
          else
            context.Post(
              _ => Message = Localization.Strings.T("Downloading Ixvinix {0}… {1}%. You can keep working.",
                version, percent), null);
        },
        CancellationToken.None).ConfigureAwait(true);
      // Cleared only after the download completes, so CanRestart stays false until there is a
      // package to apply.
      IsDownloading = false;

      // Kept before the backend call so that a restart can still apply the downloaded release even
      // if the notes request fails.
      _ready = update;
      var (notes, forced) = await PublishedAsync().ConfigureAwait(true);
      // Set before Message so the wording and CanPutOff agree once the banner shows the final
      // text.
      IsForced = forced;
      Message = Localization.Strings.T(forced
        ? "Ixvinix {0} is needed: this version is no longer supported. Restart to update — what is on this till stays as it is."
        : "Ixvinix {0} is ready. Restart to update — what is on this till stays as it is.",
        update.TargetFullRelease.Version);
      Notes = ReadableNotes(notes);
      IsReady = true;
    }
    catch (Exception ex) when (
      ex is HttpRequestException or TaskCanceledException or IOException or InvalidOperationException)
    {
      // Both flags are reset because a failure may arrive mid-download, with the banner already
      // showing the progress text.
      IsDownloading = false;
      IsReady = false;
      AppLog.UpdateCheckSkipped(_logger, ex);
    }
  }

  /// <summary>
  /// Closes everything and comes back on the new version — at a moment the owner chose, not mid-way
  /// through something that cannot wait (the version must not change while in use).
  /// </summary>
  [RelayCommand]
  public void RestartToUpdate()
  {
    // Does nothing until CheckAsync has finished a download, so an early press cannot restart onto
    // a half-fetched release.
    if (_manager is not null && _ready is not null)
      _manager.ApplyUpdatesAndRestart(_ready.TargetFullRelease);
  }

  /// <summary>
  /// Stays on the version being used for now. When the update is forced the banner cannot be put off
  /// and stays shown.
  /// </summary>
  [RelayCommand]
  public void Later() => IsReady = IsForced;

  /// <summary>
  /// Makes release notes fit a till banner: strips the Markdown bold marks, turns <c>- </c> and
  /// <c>* </c> list items into bullets, and keeps at most one blank line between groups.
  /// </summary>
  public static string? ReadableNotes(string? notes)
  {
    if (string.IsNullOrWhiteSpace(notes)) return null;

    var lines = new List<string>();
    foreach (var raw in notes.Replace("\r\n", "\n", StringComparison.Ordinal).Split('\n'))
    {
      var line = raw.Replace("**", string.Empty, StringComparison.Ordinal).TrimEnd();
      var trimmed = line.TrimStart();
      if (trimmed.StartsWith("- ", StringComparison.Ordinal) || trimmed.StartsWith("* ", StringComparison.Ordinal))
        line = new string(' ', line.Length - trimmed.Length) + "• " + trimmed[2..];
      // Skips blank lines at the start and any blank line right after another, so "a\n\n\n- b"
      // becomes "a", "", "• b".
      if (line.Length == 0 && (lines.Count == 0 || lines[^1].Length == 0)) continue; // one blank line between groups, no more
      lines.Add(line);
    }
    // Trim drops a trailing blank line left when the notes end with empty lines.
    return string.Join(Environment.NewLine, lines).Trim();
  }
}
