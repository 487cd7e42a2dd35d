/*
 * Builds the main window by loading its XAML content and drawing its own title bar with
 * AppTitleBar in place of the system one.
 */
using Microsoft.UI.Input;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Windows.ApplicationModel.DataTransfer;
using Microsoft.UI.Xaml.Navigation;
using Ixvinix.Application.Features;
using Ixvinix.Application.Observability;
using Ixvinix.Application.Sync;
using Ixvinix.Windows.Services;
using Ixvinix.Windows.ViewModels;
using Windows.Foundation;
using Windows.Graphics;
using Ixvinix.Domain.Models;
using Windows.Storage.Pickers;
using WinRT.Interop;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    public MainWindow()
    {
        // Must run first, since AppTitleBar is created here and SetTitleBar below needs it.
        InitializeComponent();
        // Lets content extend into the title-bar area, which SetTitleBar relies on.
        ExtendsContentIntoTitleBar = true;
        // Makes AppTitleBar the drag region for moving the window.
        SetTitleBar(AppTitleBar);
    }
}
