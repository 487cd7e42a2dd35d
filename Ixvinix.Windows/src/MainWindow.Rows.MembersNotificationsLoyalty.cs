#nullable enable

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Shapes;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows
{
    public sealed partial class MainWindow
    {
        // Row for a selectable member: a check box kept in sync with IsChosen in both directions.
        private static CheckBox CreateMemberChoiceView(MemberChoice member)
        {
            var details = new StackPanel();
            details.Children.Add(new TextBlock { Text = member.Name });
            details.Children.Add(new TextBlock { Text = member.Email });

            var checkBox = new CheckBox { Content = details, IsChecked = member.IsChosen };

            // A null or empty property name means every property changed, so it also refreshes the
            // box. Setting IsChecked here runs the callback below, which writes the same value
            // back to IsChosen.
            member.PropertyChanged += (sender, e) =>
            {
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(MemberChoice.IsChosen))
                {
                    checkBox.IsChecked = member.IsChosen;
                }
            };

            checkBox.RegisterPropertyChangedCallback(ToggleButton.IsCheckedProperty, (sender, property) =>
            {
                // An unset (null) check state counts as not chosen, so IsChosen only ever receives
                // true or false.
                member.IsChosen = checkBox.IsChecked == true;
            });

            return checkBox;
        }

        // Row for a notification: the unread marker follows IsUnread as it changes.
        private static Button CreateNotificationView(NotificationRow notification)
        {
            var unreadMarker = new Ellipse { Visibility = ToVisibility(notification.IsUnread) };
            var title = new TextBlock { Text = notification.Title };
            var body = new TextBlock { Text = notification.Body, Visibility = ToVisibility(notification.HasBody) };
            var when = new TextBlock { Text = notification.When };
            var attachment = new HyperlinkButton
            {
                Content = notification.AttachmentLabel,
                Visibility = ToVisibility(notification.HasAttachment)
            };

            var content = new StackPanel();
            content.Children.Add(unreadMarker);
            content.Children.Add(title);
            content.Children.Add(body);
            content.Children.Add(when);
            content.Children.Add(attachment);

            // Only the unread marker follows the row. Title, body, time and attachment are read
            // once, when the view is made, and stay as they were.
            notification.PropertyChanged += (sender, e) =>
            {
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == nameof(NotificationRow.IsUnread))
                {
                    unreadMarker.Visibility = ToVisibility(notification.IsUnread);
                }
            };

            return new Button { Content = content };
        }

        // Row for a loyalty entry: the points show in the gain or the loss text, whichever applies.
        private static Grid CreateLoyaltyEntryView(LoyaltyEntryRow entry)
        {
            var grid = new Grid();
            // Both texts carry the same Points. IsGain and IsLoss alone decide which one shows:
            // with both false neither shows, and with both true both do.
            grid.Children.Add(new TextBlock { Text = entry.Points, Visibility = ToVisibility(entry.IsGain) });
            grid.Children.Add(new TextBlock { Text = entry.Points, Visibility = ToVisibility(entry.IsLoss) });
            grid.Children.Add(new TextBlock { Text = entry.Note });
            grid.Children.Add(new TextBlock { Text = entry.When });
            return grid;
        }

        // Row for a loyalty member.
        private static Grid CreateLoyaltyMemberView(LoyaltyMemberRow member)
        {
            var grid = new Grid { DataContext = member };
            grid.Children.Add(new TextBlock());
            grid.Children.Add(new TextBlock());
            grid.Children.Add(new TextBlock());
            return grid;
        }

        private static Visibility ToVisibility(bool visible)
        {
            // Collapsed takes no layout space, so a hidden part leaves no gap in the row.
            return visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
