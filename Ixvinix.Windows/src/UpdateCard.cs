using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

/// <summary>
/// The update card: the version this till runs, what the last look for a release found, and a
/// button to look again. <see cref="LoadAsync"/> looks; a look the owner did not ask for
/// (<see cref="Manual"/> false) raises a toast when it turns up a release.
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
        message.SetBinding(TextBlock.TextProperty, new Binding { Path = new PropertyPath(nameof(UpdatesViewModel.Message)), Source = updates });
        var check = new Button { Content = "Check for updates" };
        check.Click += async (_, _) =>
        {
            Manual = true;
            await LoadAsync();
        };
        Content = new StackPanel
        {
            Spacing = 6,
            Children = { new TextBlock { Text = UpdatesViewModel.CurrentVersion }, message, check },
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
}
