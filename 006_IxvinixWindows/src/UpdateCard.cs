using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

/// <summary>
/// The update banner: what <see cref="UpdatesViewModel"/> has found, with Restart and Later.
/// <see cref="LoadAsync"/> looks again; a look the owner did not ask for (<see cref="Manual"/>
/// false) raises a toast when it turns up a release.
/// </summary>
public sealed partial class UpdateCard : UserControl
{
    private readonly UpdatesViewModel _updates;
    private readonly Toasts _toasts;

    public UpdateCard(UpdatesViewModel updates, Toasts toasts)
    {
        _updates = updates;
        _toasts = toasts;
        var message = new TextBlock { TextWrapping = TextWrapping.Wrap };
        Bind(message, TextBlock.TextProperty, nameof(UpdatesViewModel.Message));
        var notes = new TextBlock { TextWrapping = TextWrapping.Wrap };
        Bind(notes, TextBlock.TextProperty, nameof(UpdatesViewModel.Notes));
        var restart = new Button { Content = Localization.Strings.T("Restart to update"), Command = updates.RestartToUpdateCommand };
        Bind(restart, IsEnabledProperty, nameof(UpdatesViewModel.CanRestart));
        var later = new Button { Content = Localization.Strings.T("Later"), Command = updates.LaterCommand };
        Bind(later, IsEnabledProperty, nameof(UpdatesViewModel.CanPutOff));
        var check = new Button { Content = Localization.Strings.T("Check for updates") };
        check.Click += async (_, _) => { Manual = true; await LoadAsync(); };
        Content = new StackPanel
        {
            Children =
            {
                message, notes,
                new StackPanel { Orientation = Orientation.Horizontal, Children = { restart, later, check } }
            }
        };
    }

    /// <summary>True when the owner asked for the look, and so is watching the card already.</summary>
    public bool Manual { get; set; } = true;

    /// <summary>Looks for a release; a look nobody asked for announces a release it finds.</summary>
    public async Task LoadAsync()
    {
        var wasReady = _updates.IsReady;
        await _updates.CheckAsync();
        if (!Manual && _updates.IsReady && !wasReady)
            _toasts.Show(_updates.Message, InfoBarSeverity.Informational);
    }

    private void Bind(FrameworkElement element, DependencyProperty property, string path)
        => element.SetBinding(property, new Binding { Path = new PropertyPath(path), Source = _updates });
}
