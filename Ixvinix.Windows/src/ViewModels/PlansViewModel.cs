using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Ixvinix.Application.Account;
using Ixvinix.Windows.Localization;

namespace Ixvinix.Windows.ViewModels;

/// <summary>A payment the server has logged.</summary>
public sealed record PaymentRow(SubmittedPayment Payment)
{
    public string Title => $"{Payment.Amount.ToString("N0", System.Globalization.CultureInfo.InvariantCulture)} {Payment.Currency} · {Payment.Reference}";

    /// <summary>
    /// Any status the switch does not list, including an empty or unknown one, reads as still
    /// waiting to be checked.
    /// </summary>
    public string Status => Strings.T(Payment.Status switch
    {
        "verified" or "completed" or "approved" => "Checked and active",
        "rejected" or "failed" => "Not accepted",
        _ => "Waiting to be checked",
    });

    /// <summary>
    /// A payment with no time shows an empty string rather than a placeholder.
    /// </summary>
    public string When => Payment.At is { } at ? Format.DayAndTime(at) : string.Empty;
}

/// <summary>Switching plans: lists the plans, the trial on offer, how to pay, and the payments already sent.</summary>
public sealed partial class PlansViewModel : ObservableObject
{
    private readonly ISubscriptions _subscriptions;
    
    public PlansViewModel(ISubscriptions subscriptions) => _subscriptions = subscriptions;

    /// <summary>Every plan's displayed amount is in this currency.</summary>
    public string Currency { get; set; } = "TZS";

    /// <summary>What the seller already pays, so that plan can be told apart from the others.</summary>
    public string? CurrentPlanName { get; set; }

    public ObservableCollection<PlanRow> Plans { get; } = new();

    public ObservableCollection<PaymentRow> Payments { get; } = new();

    /// <summary>A free trial the seller can start from here, if the shop is eligible.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(HasTrial), nameof(TrialText))]
    public partial TrialOffer? Trial { get; set; }

    /// <inheritdoc cref="Trial" />
    public bool HasTrial => Trial is { Eligible: true, PlanUuid: not null };

    /// <inheritdoc cref="Trial" />
    public string TrialText => Trial is { Eligible: true } trial
        ? Strings.T("Try {0} free for {1} days. No payment needed.", trial.PlanName ?? string.Empty, trial.TrialDays ?? 0)
        : string.Empty;

    /// <summary>Payments already logged against this shop.</summary>
    public bool HasPayments => Payments.Count > 0;

    /// <summary>Where and how the seller pays.</summary>
    [ObservableProperty]
    public partial PaymentInstructions? Instructions { get; set; }

    [ObservableProperty]
    public partial string? StatusMessage { get; set; }

    [ObservableProperty]
    public partial bool IsBusy { get; set; }

    [RelayCommand]
    public async Task LoadAsync()
    {
        IsBusy = true;
        try
        {
            var plans = await _subscriptions.PlansAsync(Currency).ConfigureAwait(true);
            // A failed plan fetch stops the whole load, so the plans, trial, instructions and
            // payments already shown stay as they were.
            if (plans.Value is null)
            {
                StatusMessage = plans.Error;
                return;
            }

            Plans.Clear();
            foreach (var plan in plans.Value)
            {
                // The current plan is matched by name, ignoring case; a null CurrentPlanName
                // matches no plan.
                Plans.Add(new PlanRow(plan, string.Equals(plan.Name, CurrentPlanName, StringComparison.OrdinalIgnoreCase)));
            }

            // A failed trial or instructions fetch clears the panel, because its null Value
            // replaces the old one.
            Trial = (await _subscriptions.TrialAsync().ConfigureAwait(true)).Value;
            Instructions = (await _subscriptions.InstructionsAsync().ConfigureAwait(true)).Value;

            Payments.Clear();
            // A failed payments fetch leaves the list empty instead of stopping the load.
            foreach (var payment in (await _subscriptions.PaymentsAsync().ConfigureAwait(true)).Value ?? [])
            {
                Payments.Add(new PaymentRow(payment));
            }
            // HasPayments is computed from the collection, so it has to be raised by hand after
            // the list changes.
            OnPropertyChanged(nameof(HasPayments));


            // This runs only after every fetch, so an error from the plan fetch stays visible
            // until a full load gets this far.
            StatusMessage = null;
        }
        finally
        {
            // This is reset in finally, so a thrown fetch never leaves the screen stuck as busy.
            IsBusy = false;
        }
    }

    /// <summary>Turns the trial on.</summary>
    [RelayCommand]
    public async Task StartTrialAsync()
    {
        // Both eligibility and a plan id are needed, the same test HasTrial uses.
        if (Trial is not { Eligible: true, PlanUuid: { } uuid })
        {
            return;
        }

        var result = await _subscriptions.StartTrialAsync(uuid).ConfigureAwait(true);
        StatusMessage = result.Error ?? Strings.T("Your free trial has started. Sync, or sign in again, to see the new plan here.");
        // Take the panel down on success so a second tap can't open another trial; a failure keeps it.
        if (result.Succeeded)
        {
            Trial = null;
        }
    }

    /// <summary>Logs a transfer against the chosen plan. Null on success, otherwise what the seller needs to fix. Refreshes the list afterwards so the new row shows up.</summary>
    public async Task<string?> SubmitAsync(PlanRow plan, string reference, string phone, string? notes)
    {
        ArgumentNullException.ThrowIfNull(plan);

        // These are length checks only, on the trimmed text; the untrimmed values are what gets
        // sent.
        if (reference.Trim().Length < 4)
        {
            return "Enter the reference from your payment confirmation.";
        }

        if (phone.Trim().Length < 9)
        {
            return "Enter the phone number you paid from.";
        }

        // The amount claimed is the plan's own payable figure, never one the seller types.
        var result = await _subscriptions
            .SubmitPaymentAsync(new PaymentClaim(plan.Plan.Uuid, reference, phone, plan.Plan.Payable, notes))
            .ConfigureAwait(true);

        if (!result.Succeeded)
        {
            return result.Error;
        }

        StatusMessage = Strings.T("Payment details sent. Your plan is switched on within 24 hours, once the payment is checked.");
        // The reload clears StatusMessage on success, so the confirmation above is replaced; if
        // the plan fetch fails, the fetch's error replaces it.
        await LoadAsync().ConfigureAwait(true);
        return null;
    }
}
