/*
 * Builds the main window from shell, updates and toast objects, configures its sheet dialog, sets
 * its title and registers it with WindowHelper.
 */
using Windows.Graphics;
using Microsoft.UI;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    public MainWindow(ShellViewModel shell, UpdatesViewModel updates, Toasts toasts)
    {
        InitializeComponent();

        Shell = shell;
        Updates = updates;
        Toasts = toasts;

        ConfigureSheetDialog();
        Title = "Ixvinix";
        WindowHelper.TrackWindow(this);
    }

    /// <summary>
    /// These get-only properties can be assigned only in the constructor, so each keeps the
    /// instance passed in for the window's lifetime.
    /// </summary>
    public ShellViewModel Shell { get; }
    public UpdatesViewModel Updates { get; }
    public Toasts Toasts { get; }
}
