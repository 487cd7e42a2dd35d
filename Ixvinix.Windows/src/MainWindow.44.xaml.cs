using Microsoft.UI.Xaml;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
}
