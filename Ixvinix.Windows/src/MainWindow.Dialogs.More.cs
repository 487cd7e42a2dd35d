/*
 * Builds four dialogs for the main window: a review of a parsed record import, a warning before a
 * local shop without an account is deleted, a form that adds a member and then shows their
 * one-time password, and a searchable picker that attaches a record. Each dialog is a
 * ContentDialog anchored to the window's XamlRoot and built in code. Callers learn the outcome
 * from a boolean result or from calls made through Account and Notifications. The member and
 * attach dialogs keep their state in local variables that their event handlers capture.
 */
using Ixvinix.Application.Auth;
using Ixvinix.Contracts.Auth;
using Microsoft.UI.Xaml;
using Ixvinix.Application.Expenses;
using Ixvinix.Application.Sync;
using Ixvinix.Application.Notifications;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Ixvinix.Application.Returns;
using Microsoft.Win32;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Ixvinix.Windows.Localization;

using Windows.UI.Input.Inking;
using Ixvinix.Application.RecordImports;
using Windows.ApplicationModel.DataTransfer;

namespace Ixvinix.Windows;

public sealed partial class MainWindow : Window
{
    // The review dialog. Returns true when the person chose to import.
    private async Task<bool> ConfirmRecordImportAsync(RecordImportPlan plan, string fileName)
    {
        var dialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = ImportTitle(plan.Kind),
        };

        var stack = new StackPanel { Spacing = 10, MinWidth = 520 };
        stack.Children.Add(new TextBlock { Text = fileName, Foreground = (Brush)Microsoft.UI.Xaml.Application.Current.Resources["TextFillColorSecondaryBrush"] });

        // When the plan carries an error, only the translated message is shown and the counts and
        // preview are skipped. The primary button still depends on ReadyCount alone.
        if (plan.Error is not null)
        {
            stack.Children.Add(new TextBlock { Text = Strings.T(plan.Error), TextWrapping = TextWrapping.Wrap });
        }
        else
        {
            // With ReadyCount 12 and SkippedCount 0, the first wording is used. With SkippedCount
            // 3, the line ends with "· 3 skipped."
            var ready = plan.SkippedCount == 0
                ? Strings.T("{0} ready to import.", Noun(plan.Kind, plan.ReadyCount))
                : Strings.T("{0} ready to import · {1} skipped.", Noun(plan.Kind, plan.ReadyCount), plan.SkippedCount);
            stack.Children.Add(new TextBlock { Text = ready, FontWeight = Microsoft.UI.Text.FontWeights.SemiBold, TextWrapping = TextWrapping.Wrap });

            // The property pattern matches only a non-null list with at least one entry and binds
            // it to categories, so a null or empty list adds no line.
            if (plan.NewCategories is { Count: > 0 } categories)
            {
                stack.Children.Add(new TextBlock
                {
                    Text = Strings.T("Creates {0} new expense categories: {1}.", categories.Count, string.Join(", ", categories)),
                    TextWrapping = TextWrapping.Wrap,
                });
            }

            var rows = new StackPanel { Spacing = 6 };
            // Only the first PreviewRows rows are drawn, and the scroll viewer caps their height
            // at 320.
            foreach (var row in plan.Rows.Take(PreviewRows))
            {
                rows.Children.Add(PreviewLine(plan.Kind, row));
            }
            stack.Children.Add(new ScrollViewer { Content = rows, MaxHeight = 320 });
        }

        var save = new HyperlinkButton { Content = Strings.T("Save the template…"), Padding = new Thickness(0) };
        // The link saves a template for the plan's kind while the dialog stays open.
        save.Click += async (_, _) => await SaveRecordTemplateAsync(plan.Kind);
        stack.Children.Add(save);

        dialog.Content = stack;
        // ContentDialog hides a button whose text is empty, so with nothing ready only Cancel is
        // shown and the method can only return false.
        dialog.PrimaryButtonText = plan.ReadyCount > 0 ? Strings.T("Import {0}", Noun(plan.Kind, plan.ReadyCount)) : "";
        dialog.CloseButtonText = Strings.T("Cancel");
        dialog.DefaultButton = plan.ReadyCount > 0 ? ContentDialogButton.Primary : ContentDialogButton.Close;
        // Any result other than Primary, including dismissal with Escape, returns false.
        return await dialog.ShowAsync() == ContentDialogResult.Primary;
    }

    // A shop created on this computer that was never given an account.
    // True only when deleting it and signing in is chosen: signing in then removes it outright,
    // and the prompt says so rather than letting it happen quietly.
    private async Task<bool> ConfirmDeletingLocalShopAsync(LocalCompanyShop local)
    {
        var confirm = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = Strings.T("{0} has no account", local.CompanyName),
            Content = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                Text = $"This computer holds {local.CompanyName}, which was never given an account. "
                     + "Signing in to a different account deletes it from this computer. "
                     + "To keep it, cancel, open it, and choose Create account instead.",
            },
            // Close is the default: the cautious choice. Destroying what you
            // made here belongs to whoever reads the words, not whoever is fast.
            PrimaryButtonText = Strings.T("Delete {0} and sign in", local.CompanyName),
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Close,
        };
        // Because Close is the default, pressing Enter cancels, and only an explicit click on the
        // primary button returns true.
        return await confirm.ShowAsync() == ContentDialogResult.Primary;
    }
    // Add a person. The server returns their password once, so this is the moment
    // to hand it over.
    private async void AddMemberAsync()
    {
        var name = new TextBox { Header = "Name" };
        var email = new TextBox { Header = "Email" };
        var phone = new TextBox { Header = "Phone (optional)" };
        // If the combo box ends up with no selection, the request further down falls back to
        // "cashier" as well.
        var role = new ComboBox { Header = "Role", ItemsSource = Format.AssignableRoles, SelectedItem = "cashier", HorizontalAlignment = HorizontalAlignment.Stretch };
        var error = new TextBlock { TextWrapping = TextWrapping.Wrap, Foreground = (Brush)Microsoft.UI.Xaml.Application.Current.Resources["SystemFillColorCriticalBrush"] };

        // Each available shop gets one unchecked box whose Tag holds the shop's Uuid, which is the
        // value sent for each checked box.
        var shops = Shell.AvailableShops.Select(shop => new CheckBox
        {
            Content = shop.Name,
            Tag = shop.Uuid,
            IsChecked = false,
        }).ToList();
        var shopPanel = new StackPanel { Spacing = 2 };
        shopPanel.Children.Add(new TextBlock { Text = "Works in" });
        foreach (var shop in shops)
        {
            shopPanel.Children.Add(shop);
        }

        var dialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = "Add a member",
            Content = new ScrollViewer
            {
                Content = new StackPanel
                {
                    Spacing = 10, MinWidth = 360,
                    Children = { name, email, phone, role, shopPanel, error },
                },
            },
            PrimaryButtonText = "Add",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Primary,
        };

        // The click handler sets this and it is read after ShowAsync returns, so it tells whether
        // the server accepted the member.
        Application.Account.AddedMember? added = null;
        dialog.PrimaryButtonClick += async (_, e) =>
        {
            // Only checked boxes whose Tag is a string count; the account screen asks for at
            // least one shop.
            var checkedShops = shops.Where(s => s.IsChecked == true).Select(s => s.Tag)
                .OfType<string>().ToList();
            // The deferral keeps the dialog open while the server call is awaited. Without it the
            // dialog would close before the result is known, and setting e.Cancel would come too
            // late.
            var deferral = e.GetDeferral();
            var result = await Account!.AddMemberAsync(new Application.Account.NewMember(
                name.Text, email.Text, phone.Text,
                (string)(role.SelectedItem ?? "cashier"),
                checkedShops));
            added = result.Value;
            if (added is null)
            {
                // Cancelling keeps the form open with its entries and shows the server's error, so
                // the person can correct it and press Add again.
                e.Cancel = true;
                error.Text = result.Error ?? Strings.T("Couldn't add them. Try again.");
            }
            deferral.Complete();
        };

        // Returns when the dialog was cancelled or the last attempt added no one.
        if (await dialog.ShowAsync() != ContentDialogResult.Primary || added is null)
        {
            return;
        }

        // The password dialog appears only for a non-empty password. Otherwise the method ends
        // with no further message.
        if (added.TemporaryPassword is { Length: > 0 } password)
        {
            // The package is prepared in advance but reaches the clipboard only if Copy password
            // is chosen.
            var copy = new DataPackage();
            copy.SetText(password);
            var shown = new ContentDialog
            {
                XamlRoot = Content.XamlRoot,
                Title = Strings.T("{0} can sign in", added.Member.Name),
                Content = new StackPanel
                {
                    Spacing = 8,
                    Children =
                    {
                        new TextBlock { TextWrapping = TextWrapping.Wrap, Text = Strings.T("Their password has been emailed to {0}. It is also shown here this once:", added.Member.Email) },
                        new TextBox { Text = password, IsReadOnly = true, FontSize = 18 },
                        new TextBlock { TextWrapping = TextWrapping.Wrap, FontSize = 12, Text = "They are asked to change it the first time they sign in." },
                    },
                },
                PrimaryButtonText = "Copy password",
                CloseButtonText = "Done",
            };
            if (await shown.ShowAsync() == ContentDialogResult.Primary)
            {
                Clipboard.SetContent(copy);
            }
        }
    }

    // Pick a record of the chosen kind and attach it. Typing searches after a short pause.
    private async void AttachRecord()
    {
        // SelectedIndex 0 starts on the first kind. The later casts of SelectedItem to string
        // assume the kinds are strings.
        var kinds = new ComboBox { Header = "Kind", ItemsSource = Notifications.AttachKinds, SelectedIndex = 0, HorizontalAlignment = HorizontalAlignment.Stretch };
        var search = new TextBox { PlaceholderText = "Search…" };
        var note = new TextBlock { TextWrapping = TextWrapping.Wrap, Foreground = (Brush)Microsoft.UI.Xaml.Application.Current.Resources["TextFillColorSecondaryBrush"] };
        // The list is bound to Notifications.AttachChoices, so the rows come from that collection
        // rather than from a value this method returns.
        var results = new ListView
        {
            ItemsSource = Notifications.AttachChoices,
            SelectionMode = ListViewSelectionMode.Single,
            MaxHeight = 320,
        };
        // The item template binds Label and Sub on each choice at run time. It is parsed from XAML
        // text because the dialog is built in code.
        results.ItemTemplate = (DataTemplate)XamlReader.Load(
            "<DataTemplate xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">\n  <StackPanel Padding=\"0,4\">\n    <TextBlock Text=\"{Binding Label}\" />\n    <TextBlock FontSize=\"11\" Opacity=\"0.7\" Text=\"{Binding Sub}\" />\n  </StackPanel>\n</DataTemplate>");

        var dialog = new ContentDialog
        {
            XamlRoot = Content.XamlRoot,
            Title = "Attach a record",
            Content = new StackPanel
            {
                Spacing = 8, MinWidth = 380,
                Children = { kinds, search, note, results },
            },
            PrimaryButtonText = "Attach",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Primary,
            IsPrimaryButtonEnabled = false,
        };

        // The one-shot timer is restarted on every keystroke, so a search runs 300 ms after the
        // last change. Typing "abc" with 100 ms between keys gives a single search about 300 ms
        // after "c".
        var debounce = DispatcherQueue.CreateTimer();
        debounce.Interval = TimeSpan.FromMilliseconds(300);
        debounce.IsRepeating = false;

        async Task SearchAsync()
        {
            // The returned text becomes the note under the search box, and null shows as empty.
            note.Text = await Notifications.FindAttachableAsync((string)kinds.SelectedItem, search.Text) ?? "";
            // The button state is checked again after every search, because the selection can
            // change while the search runs.
            dialog.IsPrimaryButtonEnabled = results.SelectedItem is AttachmentChoice;
        }

        debounce.Tick += async (_, _) => await SearchAsync();
        // A change of kind searches at once, without the delay.
        kinds.SelectionChanged += async (_, _) => await SearchAsync();
        search.TextChanged += (_, _) =>
        {
            debounce.Stop();
            debounce.Start();
        };
        results.SelectionChanged += (_, _) => dialog.IsPrimaryButtonEnabled = results.SelectedItem is AttachmentChoice;

        // The first search runs before the dialog opens, so the list is filled when it appears.
        await SearchAsync();

        if (await dialog.ShowAsync() == ContentDialogResult.Primary)
        {
            // The selection is checked again after the dialog closes. The kind passed is the one
            // selected at the moment of attaching.
            if (results.SelectedItem is AttachmentChoice choice)
            {
                Notifications.Attach((string)kinds.SelectedItem, choice);
            }
        }
    }
}
