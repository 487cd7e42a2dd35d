/*
 * Builds the row and choice templates at runtime by wrapping a XAML fragment in a DataTemplate
 * root and parsing it with XamlReader.Load. Each Create method supplies one fragment whose
 * bindings name properties of the item the row will show. The transfer template declares its own
 * ShortBrushConverter inside the Grid's resources, so its quantity colour follows the item's
 * IsOutgoing flag. Nothing is cached: every call parses the markup again and returns a new
 * template object, and the namespace constant is the only state shared.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Markup;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    /// <summary>
    /// XamlReader.Load needs the namespaces declared on the root element, because the parsed string
    /// has no surrounding page to inherit them from. The local prefix maps to this assembly's
    /// namespace so that elements such as local:ShortBrushConverter resolve. Without these
    /// declarations, loading any of the templates fails.
    /// </summary>
    private const string TemplateNamespaces =
        "xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" " +
        "xmlns:x=\"http://schemas.microsoft.com/winfx/2006/xaml\" " +
        "xmlns:local=\"using:Ixvinix.Windows\"";

    /// <summary>
    /// The content must be exactly one well-formed element, because it becomes the DataTemplate's
    /// only child. Malformed markup or an unknown type throws when Load runs, which is when a
    /// Create method is called. The cast holds because the root element is always DataTemplate.
    /// </summary>
    private static DataTemplate LoadRowTemplate(string content) =>
        (DataTemplate)XamlReader.Load("<DataTemplate " + TemplateNamespaces + ">" + content + "</DataTemplate>");

    // Stock transfer row; the quantity colour depends on whether the transfer is outgoing.
    private static DataTemplate CreateTransferRowTemplate() => LoadRowTemplate(
        "<Grid AutomationProperties.Name=\"{Binding Product}\" ColumnSpacing=\"12\">" +
        "<Grid.Resources><local:ShortBrushConverter x:Key=\"ShortBrush\"/></Grid.Resources>" +
        "<Grid.ColumnDefinitions>" +
        "<ColumnDefinition Width=\"Auto\"/><ColumnDefinition Width=\"*\"/><ColumnDefinition Width=\"Auto\"/>" +
        "<ColumnDefinition Width=\"*\"/><ColumnDefinition Width=\"Auto\"/><ColumnDefinition Width=\"*\"/>" +
        "</Grid.ColumnDefinitions>" +
        "<TextBlock Grid.Column=\"0\" Text=\"{Binding DateText}\"/>" +
        "<TextBlock Grid.Column=\"1\" Text=\"{Binding Product}\"/>" +
        "<TextBlock Grid.Column=\"2\" Text=\"{Binding WayText}\"/>" +
        "<TextBlock Grid.Column=\"3\" Text=\"{Binding OtherShop}\"/>" +
        "<TextBlock Grid.Column=\"4\" Text=\"{Binding Quantity}\" Foreground=\"{Binding IsOutgoing, Converter={StaticResource ShortBrush}}\"/>" +
        "<TextBlock Grid.Column=\"5\" Text=\"{Binding NoteText}\"/>" +
        "</Grid>");

    // Debt payment row: detail and amount.
    private static DataTemplate CreateDebtPaymentRowTemplate() => LoadRowTemplate(
        "<Grid ColumnSpacing=\"12\">" +
        "<Grid.ColumnDefinitions><ColumnDefinition Width=\"*\"/><ColumnDefinition Width=\"Auto\"/></Grid.ColumnDefinitions>" +
        "<TextBlock Grid.Column=\"0\" Text=\"{Binding Detail}\"/>" +
        "<TextBlock Grid.Column=\"1\" Text=\"{Binding Amount}\"/>" +
        "</Grid>");

    // Unpaid sale row: amount due, customer name, date and detail.
    private static DataTemplate CreateUnpaidSaleRowTemplate() => LoadRowTemplate(
        "<Grid ColumnSpacing=\"12\">" +
        "<Grid.ColumnDefinitions>" +
        "<ColumnDefinition Width=\"Auto\"/><ColumnDefinition Width=\"*\"/><ColumnDefinition Width=\"Auto\"/><ColumnDefinition Width=\"*\"/>" +
        "</Grid.ColumnDefinitions>" +
        "<TextBlock Grid.Column=\"0\" Text=\"{Binding Due}\"/>" +
        "<TextBlock Grid.Column=\"1\" Text=\"{Binding Name}\"/>" +
        "<TextBlock Grid.Column=\"2\" Text=\"{Binding When}\"/>" +
        "<TextBlock Grid.Column=\"3\" Text=\"{Binding Detail}\"/>" +
        "</Grid>");

    // Payment method choice.
    private static DataTemplate CreatePaymentMethodTemplate() => LoadRowTemplate(
        "<TextBlock Text=\"{Binding Name}\"/>");

    // Debtor row: name, phone, unpaid sales, since when and amount owed.
    private static DataTemplate CreateDebtorRowTemplate() => LoadRowTemplate(
        "<Grid AutomationProperties.Name=\"{Binding Name}\" ColumnSpacing=\"12\">" +
        "<Grid.ColumnDefinitions>" +
        "<ColumnDefinition Width=\"*\"/><ColumnDefinition Width=\"Auto\"/><ColumnDefinition Width=\"Auto\"/>" +
        "<ColumnDefinition Width=\"Auto\"/><ColumnDefinition Width=\"Auto\"/>" +
        "</Grid.ColumnDefinitions>" +
        "<TextBlock Grid.Column=\"0\" Text=\"{Binding Name}\"/>" +
        "<TextBlock Grid.Column=\"1\" Text=\"{Binding PhoneText}\"/>" +
        "<TextBlock Grid.Column=\"2\" Text=\"{Binding UnpaidText}\"/>" +
        "<TextBlock Grid.Column=\"3\" Text=\"{Binding SinceText}\"/>" +
        "<TextBlock Grid.Column=\"4\" Text=\"{Binding Owed}\"/>" +
        "</Grid>");

    // Customer choice.
    private static DataTemplate CreateCustomerTemplate() => LoadRowTemplate(
        "<TextBlock/>");
}
