/*
 * Builds the item templates for the report views by parsing XAML markup at run time, so bindings
 * such as Label, Value, Title and Name resolve against whatever item each template is applied to.
 * Every property hands its markup fragment to one shared loader, and the group template reuses the
 * tile fragment as the item template of its inner grid.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Markup;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    /// <summary>
    /// Declared only on the wrapping DataTemplate root; the fragments carry no namespace of their
    /// own and inherit this one, including the tile markup nested inside the group template.
    /// </summary>
    private const string XamlNamespace = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

    // Plain text item
    private const string TextItemContent = """
        <TextBlock Text="{Binding}"/>
        """;

    // ReportFigureView: label and value
    private const string ReportFigureContent = """
        <StackPanel>
            <TextBlock Text="{Binding Label}"/>
            <TextBlock Text="{Binding Value}"/>
        </StackPanel>
        """;

    // ReportTile: title and description, named by its title
    private const string ReportTileContent = """
        <Border AutomationProperties.Name="{Binding Title}">
            <StackPanel>
                <TextBlock Text="{Binding Title}"/>
                <TextBlock Text="{Binding Description}"/>
            </StackPanel>
        </Border>
        """;

    // ShareRow: name, amount and share
    private const string ShareRowContent = """
        <Grid>
            <Grid.ColumnDefinitions>
                <ColumnDefinition Width="*"/>
                <ColumnDefinition Width="Auto"/>
                <ColumnDefinition Width="Auto"/>
            </Grid.ColumnDefinitions>
            <TextBlock Grid.Column="0" Text="{Binding Name}"/>
            <TextBlock Grid.Column="1" Text="{Binding Amount}"/>
            <TextBlock Grid.Column="2" Text="{Binding Share}"/>
        </Grid>
        """;

    /// <summary>
    /// Each access parses the markup again and returns a new DataTemplate instance; nothing is
    /// cached between calls.
    /// </summary>
    internal static DataTemplate TextItemTemplate => LoadTemplate(TextItemContent);

    internal static DataTemplate ReportFigureTemplate => LoadTemplate(ReportFigureContent);

    internal static DataTemplate ReportTileTemplate => LoadTemplate(ReportTileContent);

    // ReportGroup: group name above a grid of its tiles
    internal static DataTemplate ReportGroupTemplate => LoadTemplate(
        "<StackPanel>" +
        "<TextBlock Text=\"{Binding Name}\"/>" +
        "<GridView AutomationProperties.Name=\"{Binding Name}\" ItemsSource=\"{Binding Tiles}\">" +
        "<GridView.ItemTemplate><DataTemplate>" + ReportTileContent + "</DataTemplate></GridView.ItemTemplate>" +
        "</GridView>" +
        "</StackPanel>");

    internal static DataTemplate ShareRowTemplate => LoadTemplate(ShareRowContent);

    /// <summary>
    /// Without the default xmlns on the root, XamlReader.Load could not resolve elements such as
    /// TextBlock; malformed content makes the parse throw, and the cast relies on the root being
    /// the DataTemplate built here.
    /// </summary>
    private static DataTemplate LoadTemplate(string content) =>
        (DataTemplate)XamlReader.Load("<DataTemplate xmlns=\"" + XamlNamespace + "\">" + content + "</DataTemplate>");
}
