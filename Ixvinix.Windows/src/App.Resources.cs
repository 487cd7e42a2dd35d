namespace Ixvinix.Windows;

// What App.xaml says, in C#: no XAML compiler runs on this build.
public partial class App
{
    /// <summary>Merges the WinUI controls' styles and theme resources into the application's.</summary>
    private void InitializeComponent() =>
        Resources.MergedDictionaries.Add(new Microsoft.UI.Xaml.Controls.XamlControlsResources());
}
