using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Ixvinix.Application.Auth;
using Ixvinix.Application.Catalog;
using Ixvinix.Application.Sales;
using Ixvinix.Hardware.EscPos;
using Ixvinix.Infrastructure.Telemetry;
using Ixvinix.Windows.Localization;
using Ixvinix.Windows.ViewModels;

namespace Ixvinix.Windows;

/// <summary>
/// The one window for the rewrite. It does almost nothing: the
/// <see cref="ShellViewModel"/> decides whether to show sign-in or the app, and this
/// file only has to turn that decision into a window and keep it inside the work area.
///
/// Sign-in is a <see cref="ContentDialog"/> rather than a second window, so a cashier
/// reads it as a step of the app instead of a separate program popping up.
/// </summary>
public sealed partial class MainWindow : Window
{
	/// <summary>
	/// Paints the OS caption buttons for the window's theme.
	///
	/// The title bar is extended under the client area, so the buttons overlay the app's own
	/// background rather than sitting on the system's. WinUI only sizes them (via
	/// <c>ExtendsContentIntoTitleBar</c>): their colours stay the SYSTEM theme's, read from
	/// <see cref="Microsoft.UI.Xaml.Application.RequestedTheme"/>. An app that ships Light and Dark itself has to
	/// push its theme into AppWindow.TitleBar, or the buttons keep the OS colours — a dark
	/// glyph picture on the dark frame ("dark on dark") whenever the two disagree.
	/// </summary>
	private void ColorCaptionButtons()
	{
		// Before content is set, or if it is not a FrameworkElement, there is no theme to read,
		// and the buttons keep their current colours.
		if (Content is not FrameworkElement root) return;

		// ActualTheme is the resolved theme, so an element left on Default still reports Light or
		// Dark.
		bool dark = root.ActualTheme == ElementTheme.Dark;
		var titleBar = AppWindow.TitleBar;

		// Light foreground is a near-black rather than pure black.
		global::Windows.UI.Color foreground = dark ? Colors.White : global::Windows.UI.Color.FromArgb(0xFF, 0x1A, 0x1C, 0x1E);
		global::Windows.UI.Color muted = dark ? global::Windows.UI.Color.FromArgb(0xFF, 0x9A, 0x9A, 0x9A) : global::Windows.UI.Color.FromArgb(0xFF, 0x80, 0x80, 0x80);
		// Hover and pressed are translucent overlays rather than solid fills. In dark, white at
		// 0x1A/0xFF ≈ 10% and 0x2E ≈ 18%; in light, black at 0x12 ≈ 7% and 0x24 ≈ 14%. They tint
		// whatever background lies under the caption.
		global::Windows.UI.Color hover = dark ? global::Windows.UI.Color.FromArgb(0x1A, 0xFF, 0xFF, 0xFF) : global::Windows.UI.Color.FromArgb(0x12, 0x00, 0x00, 0x00);
		global::Windows.UI.Color pressed = dark ? global::Windows.UI.Color.FromArgb(0x2E, 0xFF, 0xFF, 0xFF) : global::Windows.UI.Color.FromArgb(0x24, 0x00, 0x00, 0x00);

		// No fill, so no box between the glyph and the title bar.
		titleBar.ButtonBackgroundColor = Colors.Transparent;
		titleBar.ButtonInactiveBackgroundColor = Colors.Transparent;
		titleBar.ButtonForegroundColor = foreground;
		// A dimmer grey marks the caption buttons while the window is not focused.
		titleBar.ButtonInactiveForegroundColor = muted;
		titleBar.ButtonHoverForegroundColor = foreground;
		titleBar.ButtonHoverBackgroundColor = hover;
		titleBar.ButtonPressedForegroundColor = foreground;
		titleBar.ButtonPressedBackgroundColor = pressed;
	}

	/// <summary>Start, end, history: one grid shows the live shift and every shift before it.</summary>
	public ShiftHistoryViewModel ShiftHistory { get; private set; } = null!;

	/// <summary>
	/// Wires the screen once the sections are built, and re-homes the open shift when someone
	/// closes another till's: the open detail carries the authoritative counted total, and any
	/// sale may have been scanned on the shift that was just closed.
	/// </summary>
	private void AttachShiftHistoryScreen(ShiftHistoryViewModel history)
	{
		ShiftHistory = history;
		ShiftHistory.Changed += async (_, _) =>
		{
			// The shift reloads first, so the pending badge is recounted against the shift as it
			// now stands.
			await Shift.LoadAsync();
			await Shell.RefreshPendingAsync();
		};
	}

	/// <summary>
	/// The grid's showpiece action, same words as the shift banner when it closes this
	/// one. Someone else's shift takes the cashier's counted float and a reason before
	/// anything is sent.
	/// </summary>
	private async void OnCloseOthersShiftClick(object sender, RoutedEventArgs e)
	{
		// With no row selected there is nothing to close.
		if (ShiftHistory.Selected is not { } row) return;

		// The caller's own shift goes through the ordinary shift button, which counts it on this
		// till, instead of the offline-close dialog.
		if (ShiftHistory.SelectedIsMine)
		{
			OnShiftButtonClick(sender, e);
			return;
		}

		if (await AskCloseOthersShiftAsync(row) is { } answer)
		{
			await ShiftHistory.CloseSelectedAsync(answer.Counted, answer.Reason);
		}
	}

	/// <summary>Closes this row's own shift, from its button. A till that cannot count says so.</summary>
	private async void OnEndOthersShiftClick(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is not ShiftHistoryRow row) return;
		// A null answer means the dialog was cancelled, and nothing is sent.
		if (await AskCloseOthersShiftAsync(row) is not { } answer) return;

		await Shift.CloseOthersAsync(row, answer.Counted, answer.Reason);
		// The grid reloads after the close so the row shows its new state.
		await ShiftHistory.LoadAsync();
	}

	/// <summary>
	/// The cashier's float and reason for closing someone else's shift, or <see langword="null"/>
	/// if they stepped back. The hint depends on whether that till can count at all: the desktop
	/// books a shift closed on the amount its screen shows, so closing one without counting it
	/// fixes its float at the last figure published.
	/// </summary>
	private async Task<(decimal? Counted, string Reason)?> AskCloseOthersShiftAsync(ShiftHistoryRow row)
	{
		var counted = new NumberBox
		{
			Header = Strings.T("Counted out of that till"),
			PlaceholderText = Strings.T("The amount they handed you"),
			Minimum = 0,
			Maximum = double.MaxValue,
			SpinButtonPlacementMode = NumberBoxSpinButtonPlacementMode.Inline,
			Style = InputStyle
		};

		var reason = new TextBox
		{
			Header = Strings.T("Reason"),
			PlaceholderText = Strings.T("Why is it being closed from here?"),
			TextWrapping = TextWrapping.Wrap,
			AcceptsReturn = true,
			MinHeight = 64,
			Style = InputStyle
		};

		var heading = new TextBlock
		{
			Text = Strings.T("Close {0}'s till", row.Staff),
			Style = (Style)Microsoft.UI.Xaml.Application.Current.Resources["SubtitleTextBlockStyle"]
		};

		var body = new TextBlock
		{
			Text = row.CanCountFloat ? Strings.T("They are offline, so {0} needs their till's closing float. It is added to the shift and counted into the shift's takings, and the drawer drops by the same amount.", row.Staff) : Strings.T("They are offline, so the takings are booked on the amount their till showed. Anything they scanned since their last sale is recorded against the shift it was scanned on, which is not the one that takes the takings. Here, every shift goes to the takings report. Their count sheet stays open. Do not count this drawer into the paper report."),
			TextWrapping = TextWrapping.Wrap,
			MaxWidth = 360
		};

		// The panel needs a child before showing, or an empty rectangle comes up where the form was.
		var panel = new StackPanel
		{
			Spacing = 8,
			Children =
			{
				heading,
				body,
				row.CanCountFloat ? counted : new Microsoft.UI.Xaml.Shapes.Rectangle { Height = 0, Width = 0 },
				reason
			}
		};

		var dialog = new ContentDialog
		{
			Title = Strings.T("Close someone else's shift"),
			Content = panel,
			PrimaryButtonText = Strings.T("Close the shift"),
			CloseButtonText = "Cancel",
			DefaultButton = ContentDialogButton.Primary,
			XamlRoot = Content.XamlRoot
		};

		if (await dialog.ShowAsync() != ContentDialogResult.Primary)
			return null;

		// An empty NumberBox reports NaN rather than zero, so a blank count becomes null instead
		// of a counted float of 0. A till that cannot count always sends null, whatever the hidden
		// box holds.
		return (row.CanCountFloat && !double.IsNaN(counted.Value) ? (decimal)counted.Value : null,
			reason.Text.Trim());
	}

	public CustomersViewModel Customers { get; private set; } = null!;
	public TaxesViewModel Taxes { get; private set; } = null!;
	public PaymentMethodsViewModel PaymentMethods { get; private set; } = null!;

	private void AttachShopSetupScreens(
		CustomersViewModel customers, TaxesViewModel taxes, PaymentMethodsViewModel paymentMethods)
	{
		Customers = customers;
		Taxes = taxes;
		PaymentMethods = paymentMethods;

		// Mapping tax and payment codes to ids needs onto an unsynced customer each, so the
		// badge catches up when the directory has been uploaded.
		Customers.Changed += async (_, _) => await Shell.RefreshPendingAsync();

		// Sale's pickers read from its own copies of the directory loaded when it opened, so
		// a code entry made since then is reloaded onto the till without remounting it.
		Taxes.Changed += OnSaleLookupsChanged;
		PaymentMethods.Changed += OnSaleLookupsChanged;
	}

	private async void OnSaleLookupsChanged(object? sender, EventArgs e)
	{
		// LoadLookupsAsync reports a failure through NoticeText and returns, so there is
		// nothing for a caller to catch — and this void handler has nowhere to put one.
		await Sell.LoadLookupsAsync();

		// The badge counts an unsynced customer against the figures it had mapped when the
		// directory reloaded, and a code entry changes those figures without touching the
		// directory. Without this the badge keeps a tax or payment method the server has not
		// resolved yet until some other setup change prompts another recount.
		await Shell.RefreshPendingAsync();
	}

	/// <summary>Opens a customer's balance statement.</summary>
	private async void OnCustomerRowClick(object sender, ItemClickEventArgs e)
	{
		if (e.ClickedItem is CustomerRow row) await ShowCustomerHistoryAsync(row);
	}

	private void OnCustomerEditClick(object sender, RoutedEventArgs e)
	{
		// Buttons in a template find their row through DataContext, and any other context is
		// ignored.
		if ((sender as FrameworkElement)?.DataContext is CustomerRow row) Customers.BeginEdit(row);
	}

	private async void OnCustomerDeleteClick(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is not CustomerRow row) return;

		if (await ConfirmAsync(Strings.T("Delete {0}?", row.Name), CustomersViewModel.DeleteQuestion(row), "Delete"))
			await Customers.DeleteAsync(row);
	}

	private void OnTaxRowClick(object sender, ItemClickEventArgs e)
	{
		// Opening the dialog is reading; refuse before it asks to save rather than after.
		if (Access.Can("UPDATE_TAXES"))
			Taxes.BeginEdit(e.ClickedItem as TaxRow);
	}

	/// <summary>The row's own Edit button. The list opens the same dialog for any row tap.</summary>
	private void OnTaxEditClick(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is TaxRow row) Taxes.BeginEdit(row);
	}

	/// <summary>
	/// Switches a tax without opening its dialog, which is how a rate that has not changed gets
	/// taken out of circulation. The row refreshes in place with its struck-through label.
	/// </summary>
	private async void OnTaxToggleClick(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is TaxRow row)
			await Taxes.ToggleAsync(row);
	}

	private async void OnTaxDeleteClick(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is not TaxRow row) return;

		// The body tells the cashier that past sales keep their own record of the tax.
		if (await ConfirmAsync(Strings.T("Delete {0}?", row.Name), "It stops being offered on the sell screen. Sales already rung up keep their own record of it.", "Delete"))
			await Taxes.DeleteAsync(row);
	}

	private void OnPaymentMethodRowClick(object sender, ItemClickEventArgs e)
	{
		// Same permission gate as taxes: no edit rights, no dialog.
		if (Access.Can("UPDATE_PAYMENTMETHODS"))
			PaymentMethods.BeginEdit(e.ClickedItem as PaymentMethodRow);
	}

	/// <summary>The row's own Edit button. The list opens the same dialog for any row tap.</summary>
	private void OnPaymentMethodEditClick(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is PaymentMethodRow row) PaymentMethods.BeginEdit(row);
	}

	/// <summary>
	/// Switches a method without opening its dialog. Name, logo and order are allowed to
	/// change under a payment that used the method because they are display; switching it
	/// off only stops it being offered again.
	/// </summary>
	private async void OnPaymentMethodToggleClick(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is PaymentMethodRow row)
			await PaymentMethods.ToggleAsync(row);
	}

	private async void OnPaymentMethodDeleteClick(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is not PaymentMethodRow row) return;

		// The server refuses this with the dependent payments in the message. Saying it here
		// keeps the remedy visible and keeps that bracket out of the alert.
		if (row.IsInUse)
		{
			// Only an active method is offered the switch-off. For one already off there is
			// nothing left to do, so it just returns without deleting.
			if (row.Method.IsActive && await ConfirmAsync(
					Strings.T("{0} has taken payments", row.Name),
					"Those payments point at it, so it can't be deleted. Switch it off to stop offering it.",
					"Switch it off"))
			{
				await PaymentMethods.ToggleAsync(row);
			}

			return;
		}

		if (await ConfirmAsync(Strings.T("Delete {0}?", row.Name), "No payment was taken by it, so nothing else changes.", "Delete"))
			await PaymentMethods.DeleteAsync(row);
	}

	private void OnCustomerQuerySubmitted(AutoSuggestBox sender, AutoSuggestBoxQuerySubmittedEventArgs args)
	{
		// Enter with nothing highlighted is the ringing habit that found a match: accept the
		// first suggestion that is there. A highlighted one — the user stepped to it with the
		// arrow keys — wins over that, so keyboard navigation still chooses what it shows.
		var first = Sell.CustomerSuggestions.FirstOrDefault();
		// A highlighted suggestion wins, otherwise the first one. With no suggestions at all, null
		// is passed on.
		Sell.ChooseCustomer(args.ChosenSuggestion as CustomerRecord ?? first);
	}

	/// <summary>Drops one method's counted amount; only a split line draws the button.</summary>
	private void OnRemoveSplitPart(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is SplitTenderLine line)
			Sell.RemoveSplitPartCommand.Execute(line);
	}

	/// <summary>
	/// Saving a drafted sale on account asks first, always — the desktop does not, but a cashier
	/// crediting someone must see the balance being put on record before it happens. Editing one
	/// asks too, because saving rewrites it. With an empty basket the save becomes a delete
	/// (<see cref="SellViewModel.EditingSaleName"/> says so), and that is asked for as well: losing a
	/// drafted credit sale silently is what happened when this guard checked the total instead.
	/// </summary>
	private async void OnCompleteSaleClick(object sender, RoutedEventArgs e)
	{
		// Ignores clicks while a completion is still running, so a double click cannot confirm or
		// submit twice.
		if (Sell.IsBusy) return;

		// The count is what the guard is about. An empty basket is allowed through so a
		// draft that cannot be completed any other way can still be thrown away.
		if (Sell.Cart.Count > 0)
		{
			// The debt line is appended after two newlines, so it sits visually apart from the
			// item summary.
			var summary = Sell.ConfirmationSummary();
			var title = Sell.IsEditing
				? Strings.T("Save the changes to {0}?", Sell.EditingSaleName ?? string.Empty)
				: Sell.DebtNotice is null ? "Complete this sale?" : "Complete with a balance owed?";

			// The detail is one line, below the list: taking a record off stock is exactly the
			// action a dialog must not wave through with a shrug of "are you sure?".
			var content = Sell.DebtNotice is { } notice
				? $"{summary}{Environment.NewLine}{Environment.NewLine}{Strings.T("{0} It stays on their customer record until paid.", notice)}"
				: summary;

			if (!await ConfirmAsync(title, content, Sell.CompleteLabel))
				return;
		}

		await Sell.CompleteSaleCommand.ExecuteAsync(null);
	}

	/// <summary>
	/// One place for the app's own question dialogs, so the title/content/buttons pattern
	/// every destructive action reuses stays one call rather than a paste each time.
	///
	/// The buttons come from the action's own name — "Delete" and "Cancel", not "Yes" and
	/// "No" — because a cashier has to read what they are agreeing to. Yes/No is the wording
	/// a dialog uses when it doesn't know what the app is asking.
	/// </summary>
	private async Task<bool> ConfirmAsync(string title, string content, string primary)
	{
		var dialog = new ContentDialog
		{
			Title = title,
			Content = new TextBlock { Text = content },
			PrimaryButtonText = primary,
			CloseButtonText = "Cancel",
			DefaultButton = ContentDialogButton.Primary,
			XamlRoot = Content.XamlRoot
		};

		// Only the primary button counts as yes. Cancel, Escape and closing the dialog all return
		// false.
		return await dialog.ShowAsync() == ContentDialogResult.Primary;
	}

	public ShopsViewModel Shops { get; private set; } = null!;

	private void AttachShopsScreen(ShopsViewModel shops)
	{
		Shops = shops;
		Shops.Changed += OnShopsChanged;
	}

	/// <summary>
	/// The shop this device works in can move its sales, stock and pricing to another shop,
	/// and name it. Those two must not behave differently: before this the rename path
	/// only updated the shell that had already been composed, so the header went on saying
	/// the old shop's name, and the two one-shop cards repeated the same string.
	/// </summary>
	private async void OnShopsChanged(object? sender, string shopUuid)
	{
		// A rename may have changed this device's own shop; the header and the session must
		// follow. Re-binding the shell reads the new name back from the database.
		Shell.ReflectShop(shopUuid, Shops.Rows.FirstOrDefault(row => row.Shop.Uuid == shopUuid)?.Name);

		if (shopUuid == Shell.ShopUuid && Shops.Rows.FirstOrDefault(row => row.Shop.Uuid == shopUuid) is { } own)
		{
			Shell.ShopName = own.Name;
			Settings.ShopName = own.Name;
			Sell.ShopName = own.Name;
			Purchases.ShopName = own.Name;
			// Recomputed before ApplyScreenPermissions below, which reads this flag, so the
			// permission pass sees the current answer.
			_isWakala = await Wakala.IsWakalaBusinessAsync();

			// A wakala check is a settings read, so on a brand-new device the boot-time
			// permission pass ran before the ordering that decides the answer had been
			// queued. Re-run it now that the guard finally knows, so a wakala business
			// doesn't keep the click-driven stock additions the desktop is about to refuse.
			ApplyScreenPermissions(Shell.Session);
		}

		await Shell.RefreshPendingAsync();
	}

	private void OnEditShopClick(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is ShopRow row) Shops.BeginEdit(row);
	}

	private async void OnDeleteShopClick(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is not ShopRow row) return;
		// For the default shop the dialog body says it cannot be deleted.
		if (!await ConfirmAsync(Strings.T("Delete {0}?", row.Name), row.Shop.IsDefault ? ShopsViewModel.DefaultCannotBeDeleted : Strings.T("{0} and everything recorded against it is removed from this device's records. Sales already completed are not touched.", row.Name), "Delete")) return;

		// The id stays Guid.Empty when there is no session or its shop id does not parse. In that
		// case reopens is false and the shell is left alone.
		Guid id = Guid.Empty;
		if (Shell.Session is not null) Guid.TryParse(Shell.ShopUuid, out id);

		// Deleting the shop a device has loaded removes the terminal loaded onto it too,
		// which leaves the shell this window was composed around facing a service that is
		// no longer there. Only here: deleting any other shop is ordinary housekeeping and
		// must not throw a cashier out of the till.
		bool reopens = id != Guid.Empty && row.Shop.Uuid == Shell.ShopUuid;

		// The dialog's own result is not a claim to enter or stay signed in — that is the
		// ShellViewModel's, answered by a server that might no longer offer this shop.
		await Shops.DeleteAsync(row);

		// The booted shell is released before the lists reload, so nothing reloads against the
		// terminal the delete just removed.
		if (reopens) await Shell.LetGoOfBootedAsync();
		await Shops.LoadAsync();
		await Shell.RefreshPendingAsync();
	}

	public StockCountsViewModel StockCounts { get; private set; } = null!;

	private void AttachStockCountsScreen(StockCountsViewModel stockCounts)
	{
		StockCounts = stockCounts;
		StockCounts.Changed += OnStockCountsChanged;
	}

	/// <summary>
	/// A count's working quantities are the products' stock now, so the product list is
	/// re-read when a count is saved, applied or cancelled — whichever screen owns that
	/// list at the time.
	/// </summary>
	private async void OnStockCountsChanged(object? sender, EventArgs e)
	{
		// The catalogue reloads before the badge is recounted, because a count changes stock and
		// so changes what is pending.
		await Catalogue.LoadAsync();
		await Shell.RefreshPendingAsync();
	}

	/// <summary>
	/// Clicking a search result is the keyboard-free way to put that product on the sheet.
	/// Double-clicking it opens it for editing instead (see CatalogueView), so the two
	/// actions are kept apart rather than one click waiting to see whether a second follows.
	/// </summary>
	private void OnCountResultClick(object sender, ItemClickEventArgs e)
	{
		StockCounts.AddLine(e.ClickedItem as ProductSummary);
	}

	private void OnRemoveCountLine(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is CountLineEditor line) StockCounts.RemoveLineCommand.Execute(line);
	}

	private async void OnContinueCountClick(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is CountRow row) await StockCounts.ContinueAsync(row);
	}

	private async void OnApplyCountClick(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is not CountRow row) return;
		// Apply changes stock, so it is always confirmed. Cancel and delete below are confirmed
		// too, and say that stock is not touched.
		if (await ConfirmAsync(Strings.T("Apply {0}?", row.Reference), ApplyWarning, "Apply"))
			await StockCounts.ApplyAsync(row);
	}

	private async void OnSaveAndApplyCountClick(object sender, RoutedEventArgs e)
	{
		if (await ConfirmAsync("Apply this count?", ApplyWarning, "Apply"))
			await StockCounts.SaveAndApplyAsync();
	}

	private async void OnCancelCountClick(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is not CountRow row) return;
		if (await ConfirmAsync(Strings.T("Cancel {0}?", row.Reference), "The sheet is kept, marked cancelled, and stock is not touched.", "Cancel count"))
			await StockCounts.CancelCountAsync(row);
	}

	private async void OnDeleteCountClick(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is not CountRow row) return;
		if (await ConfirmAsync(Strings.T("Delete {0}?", row.Reference), "The sheet and its lines are removed from every device. Stock is not touched.", "Delete"))
			await StockCounts.DeleteAsync(row);
	}

	private void AttachTelemetry(TelemetryPinger telemetry)
	{
		_telemetry = telemetry;
	}

	/// <summary>
	/// The build number the Windows server is matched on: <c>maj*10000 + min*100 + patch</c>.
	/// The X-Ixvinix-Version-Id header is part of the sign-in contract, so a build that
	/// sends nothing has to look identical to one that predates it.
	/// </summary>
	internal static string BuildNumber(string version)
	{
		// Any of '.', '-' or '+' ends a part, so pre-release and build tags fall away. For
		// example, "2.14.3-beta+7" gives parts 2, 14, 3, "beta", "7", and only the first three
		// count.
		var parts = version.Split('.', '-', '+');
		// NumberStyles.None rejects signs and spaces. A part that is missing or not plain digits
		// counts as 0, so "2.x" reads as 2.0.0 and an empty version yields "0".
		int Part(int i) => parts.Length > i && int.TryParse(parts[i], System.Globalization.NumberStyles.None,
			System.Globalization.CultureInfo.InvariantCulture, out var value) ? value : 0;

		// Worked example: 2.14.3 → 2*10000 + 14*100 + 3 = 21403. It is formatted with the
		// invariant culture so no locale grouping or digits creep into the header.
		return (Part(0) * 10000 + Part(1) * 100 + Part(2)).ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	private void StartTelemetry()
	{
		var build = BuildNumber(UpdatesViewModel.CurrentVersion);
		// Runs off the UI thread and is not awaited, so a slow or unreachable server never holds
		// up the window.
		_ = Task.Run(async () =>
		{
			// The first ping is sent before the first wait, so usage is reported at start and then
			// once per TelemetryInterval; the loop ends only when the timer is disposed or stops
			// ticking. The ping carries the version and build, so it is the version report too.
			using var timer = new PeriodicTimer(TelemetryInterval); do await _telemetry.PingAsync(_session.Current, Ixvinix.Windows.ViewModels.UpdatesViewModel.CurrentVersion, build).ConfigureAwait(false); while (await timer.WaitForNextTickAsync().ConfigureAwait(false));
		});
	}

	public Toasts Toasts { get; private set; } = null!;

	private void OnToastClosed(InfoBar sender, InfoBarClosedEventArgs args)
	{
		if (sender.DataContext is ToastItem toast) Toasts.Dismiss(toast);
	}

	public TransfersViewModel Transfers { get; private set; } = null!;

	private void AttachTransfersScreen(TransfersViewModel transfers)
	{
		Transfers = transfers;

		// Sending writes to the server, which is this screen's call — not The ViewModel's,
		// since that has no way to run a sync from a desktop shell.
		Transfers.SyncAsync = () => Shell.SyncAsync();
	}

	/// <summary>
	/// New Transfer mints a reference before anything changes, so a cancelled dialog has nothing
	/// to clean up; the list and the create path use The SAME shop set — shops with no address
	/// cannot be transferred to either way.
	/// </summary>
	private Task LoadTransfersAsync()
	{
		// Shops are set before loading so the list and the create dialog work from the same set.
		Transfers.SetShops(Shell.AvailableShops);
		return Transfers.LoadAsync();
	}

	private void OnTransferResultClick(object sender, ItemClickEventArgs e)
	{
		Transfers.AddLine(e.ClickedItem as ProductSummary);
	}

	private void OnIncrementTransferLine(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is TransferLineEditor line) line.AddOne();
	}

	private void OnDecrementTransferLine(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is TransferLineEditor line) line.RemoveOne();
	}

	private async void OnSendTransferClick(object sender, RoutedEventArgs e)
	{
		// A full shelf cannot send a single unit, and dragging a ten-unit move down one unit
		// at a time after finding out that was always the intent here.
		int steps = Access.Reads(SyncService.StockLimited) ? 1 : 10;
		var dialog = TransferMenus.Create(
			Strings.T("New Transfer"),
			Strings.T("The shops are the ones with an address, because a transfer is delivered rather than picked up."),
			StockTransferShop.Labels(Transfers.Destinations), Transfers.ShopIndex, v => Transfers.ShopIndex = v,
			Transfers.Lines, TransferLineEditor.RemoveLineGlyph,
			row => TransferMenus.AmountRow(row, steps));
		dialog.XamlRoot = Content.XamlRoot;

		// Only the primary button creates the transfer. Closing the dialog leaves the lines as
		// they were.
		if (await dialog.ShowAsync() != ContentDialogResult.Primary) return;

		// The reference is minted when the transfer is physically made, so Create does it
		// before the ticket is sent: the record and the paper agree on the number.
		var result = await Transfers.CreateAsync();
		// A ticket prints only when creation returned a record. A failed create prints nothing.
		if (result.Record is { } record)
			await Shell.Printer.PrintAsync(ThermalDocuments.StockTransfer(record, Shell.BrandingFooter));
	}

	private void OnRemoveTransferLine(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is TransferLineEditor line)
			Transfers.RemoveLineCommand.Execute(line);
	}

	public TrashViewModel Trash { get; private set; } = null!;

	private void AttachTrashScreen(TrashViewModel trash)
	{
		Trash = trash;

		// The count decides whether the sidebar entry shows, so the list is reloaded whenever
		// that could have changed — a delete makes an entry appear, a restore can empty it.
		Trash.Changed += OnTrashChanged;
	}

	private async void OnTrashChanged(object? sender, EventArgs e)
	{
		// A restore puts the record back where it was deleted from, so the screen that owns
		// that list is the one that needs the new figures — the product page fetches a fresh
		// copy, the rest are reloaded like every other record changed.
		await Catalogue.LoadAsync();
		// The dashboard reloads after the catalogue because restored records can change its
		// figures.
		await Dashboard.LoadAsync();
	}

	private async void OnRestoreTrashClick(object sender, RoutedEventArgs e)
	{
		if ((sender as FrameworkElement)?.DataContext is TrashRow entry) await Trash.RestoreAsync(entry);
	}

	// -- two-step verification -------------------------------------------------

	/// <summary>
	/// Switches the check on: the password confirms it, the working code proves the device
	/// holds the secret, and the dialog does not close until the server has switched it on —
	/// a setting that has not actually changed must not look switched.
	/// </summary>
	private async void OnTwoFactorOnClick(object sender, RoutedEventArgs e)
	{
		var password = new PasswordBox
		{
			Header = Strings.T("Current password"),
			Width = 320
		};

		var code = new TextBox
		{
			Header = Strings.T("Code from the authenticator app"),
			PlaceholderText = Strings.T("123 456"),
			InputScope = new InputScope { Names = { new InputScopeName { NameValue = InputScopeNameValue.Digits } } },
			MaxLength = 7,
			MinWidth = 120
		};

		var error = ErrorText();

		var panel = new StackPanel
		{
			Spacing = 12,
			Children =
			{
				new TextBlock
				{
					// The QR image and secret are described here but not added to this panel.
					Text = Strings.T("Add Ixvinix to the authenticator app on your phone: scan the code, or type the secret in by hand, then enter the six-digit number it shows."),
					TextWrapping = TextWrapping.Wrap
				},
				password, code, error
			}
		};

		var dialog = new ContentDialog
		{
			Title = Strings.T("Turn on two-step verification"),
			Content = panel,
			PrimaryButtonText = Strings.T("Turn on"),
			CloseButtonText = "Cancel",
			DefaultButton = ContentDialogButton.Primary,
			XamlRoot = Content.XamlRoot
		};

		dialog.PrimaryButtonClick += async (d, args) =>
		{
			// Cancel has to be set before the first await. The dialog reads it when the handler
			// yields, so setting it later would let the dialog close before the server has
			// answered. The dialog only goes away through the explicit Hide below, on success.
			args.Cancel = true;

			var result = await Account.EnableTwoFactorAsync(password.Password, code.Text);
			if (result.Value is { } codes)
			{
				// WinUI allows one ContentDialog open per XamlRoot at a time, so this one is
				// hidden before the recovery-code dialog is shown.
				d.Hide();
				await ShowRecoveryCodesAsync(codes, justMade: true);
			}
			else
			{
				// A failure with no message clears any earlier error rather than leaving it in
				// place.
				error.Text = result.Error ?? string.Empty;
			}
		};

		await dialog.ShowAsync();
	}

	/// <summary>
	/// Shows the account's saved codes, or the reason they could not be fetched.
	/// </summary>
	private async void OnRecoveryCodesClick(object sender, RoutedEventArgs e)
	{
		var result = await Account.RecoveryCodesAsync(false);
		if (result.Value is { } codes)
		{
			await ShowRecoveryCodesAsync(codes, justMade: false);
		}
		else
		{
			// A failed fetch shows its reason on the account screen instead of opening an empty
			// dialog.
			Account.StatusMessage = result.Error;
		}
	}

	/// <summary>
	/// Shows a fresh set of codes. Stand-alone rather than folded into the dialog that made
	/// them, so the same sheet serves both regenerating (where the dialog is already gone)
	/// and handing out the first set at the end of turning the check on.
	/// </summary>
	private async Task ShowRecoveryCodesAsync(IReadOnlyList<string> codes, bool justMade)
	{
		var grid = new VariableSizedWrapGrid
		{
			Orientation = Orientation.Horizontal,
			MaximumRowsOrColumns = 2,
			ItemWidth = 160
		};

		// Each code is selectable and set in a monospaced font, so it can be copied or read
		// without mixing up similar characters.
		foreach (var code in codes)
		{
			grid.Children.Add(new TextBlock
			{
				Text = code,
				FontFamily = new Microsoft.UI.Xaml.Media.FontFamily("Cascadia Mono,Consolas"),
				IsTextSelectionEnabled = true
			});
		}

		var dialog = new ContentDialog
		{
			Title = Strings.T("Recovery codes"),
			Content = new StackPanel
			{
				Spacing = 12,
				Children =
				{
					new TextBlock
					{
						Text = justMade
							? Strings.T("Save these codes somewhere safe, such as a password manager. Each one works once, in place of the authenticator app, and they are the way back in if you lose the phone.")
							: Strings.T("These are the codes that work once in place of the authenticator app. Generating a new set makes every code here stop working."),
						TextWrapping = TextWrapping.Wrap
					},
					grid
				}
			},
			CloseButtonText = "Done",
			DefaultButton = ContentDialogButton.Close,
			XamlRoot = Content.XamlRoot
		};

		await dialog.ShowAsync();
	}

	private async void OnTwoFactorOffClick(object sender, RoutedEventArgs e)
	{
		var password = new PasswordBox { Header = Strings.T("Current password"), Width = 320 };
		var error = ErrorText();

		var panel = new StackPanel { Spacing = 12, Children = { password, error } };

		var dialog = new ContentDialog
		{
			Title = Strings.T("Turn off two-step verification"),
			Content = panel,
			PrimaryButtonText = Strings.T("Turn off"),
			CloseButtonText = "Cancel",
			DefaultButton = ContentDialogButton.Primary,
			XamlRoot = Content.XamlRoot
		};

		dialog.PrimaryButtonClick += async (d, args) =>
		{
			// Same rule as enabling: cancel first so a wrong password keeps the dialog open with
			// the error under it.
			args.Cancel = true;

			var failure = await Account.DisableTwoFactorAsync(password.Password);
			if (failure is null) d.Hide();
			else error.Text = failure;
		};

		await dialog.ShowAsync();
	}

	private static TextBlock ErrorText() => new()
	{
		TextWrapping = TextWrapping.Wrap,
		Foreground = (Microsoft.UI.Xaml.Media.Brush)Microsoft.UI.Xaml.Application.Current.Resources["SystemFillColorCriticalBrush"]
	};

	/// <summary>
	/// The enrolment QR code, to the same scale as the account mark in the sign-in card — big
	/// enough to photograph from another screen, without filling the dialog.
	/// </summary>
	private static async Task<Microsoft.UI.Xaml.Controls.Image> QrImageAsync(string svg)
	{
		// Rasterised at 320 pixels and shown at 160, which gives twice the pixels so it stays
		// sharp on high-DPI screens.
		var bitmap = await new Microsoft.UI.Xaml.Media.Imaging.SvgImageSource().WithRasterization(320)
			.WithContent(svg);

		return new Microsoft.UI.Xaml.Controls.Image
		{
			Source = bitmap,
			Width = 160,
			Height = 160,
			Stretch = Microsoft.UI.Xaml.Media.Stretch.Uniform
		};
	}

	/// <summary>
	/// Reopens the release notes on purpose: the badge fires once per release, so without this
	/// there is no way back to them, and the desktop has the switch.
	/// </summary>
	private async void OnWhatsNewClick(object sender, RoutedEventArgs e)
	{
		// When the notes cannot be loaded, no dialog opens, and the message says why.
		if (!await Updates.LoadNotesAsync())
		{
			Shell.StatusMessage = Strings.T("The release notes could not be fetched. This needs the internet.");
			return;
		}

		// A message left from an earlier failure is cleared once the notes load.
		Shell.StatusMessage = string.Empty;

		var dialog = new ContentDialog
		{
			Title = Updates.NotesTitle,
			Content = ReleaseNotesView.Render(Updates.NotesMarkdown),
			CloseButtonText = "Close",
			DefaultButton = ContentDialogButton.Close,
			XamlRoot = Content.XamlRoot
		};

		await dialog.ShowAsync();
	}

	public WakalaViewModel Wakala { get; private set; } = null!;

	private async void OnWakalaMoneyInClick(object sender, RoutedEventArgs e)
	{
		// Money in is recorded as "income" and money out as "expense". Both pass null for the
		// second argument.
		await RecordWakalaAsync("income", null);
	}

	private async void OnWakalaMoneyOutClick(object sender, RoutedEventArgs e)
	{
		await RecordWakalaAsync("expense", null);
	}
}
