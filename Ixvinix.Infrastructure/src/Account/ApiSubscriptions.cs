/*
 * Puts the subscription, trial and payment endpoints behind ISubscriptions. Every public method
 * delegates to CallAsync with a path, an optional body and a parser that builds the result from
 * the envelope's data. CallAsync turns a server refusal into a failed AccountResult carrying the
 * first field error or the server message. It turns network failures and cancellations into one
 * fixed offline message. The static helpers read JSON by kind and fall back to defaults (empty
 * string, zero, null, TZS, month, dash) when a property is missing or has another JSON kind.
 */
using System.Globalization;
using System.Text.Json;
using Ixvinix.Application.Abstractions;
using Ixvinix.Application.Account;
using Ixvinix.Contracts.Api;

namespace Ixvinix.Infrastructure.Account;

public sealed class ApiSubscriptions : ISubscriptions
{
    /// <summary>
    /// Returned for HttpRequestException and TaskCanceledException, which CallAsync treats as
    /// having no connection.
    /// </summary>
    private const string Offline = "No connection. Plans and payments are handled on the server, so this needs the internet.";

    private readonly IIxvinixApiClient _api;

    public ApiSubscriptions(IIxvinixApiClient api) => _api = api;

    /// <summary>
    /// Sends {"currency": currency} and parses the reply with the public Plans method.
    /// </summary>
    public Task<AccountResult<IReadOnlyList<PlanOffer>>> PlansAsync(string currency, CancellationToken cancellationToken = default)
        => CallAsync("subscription-plans", new Dictionary<string, object?> { ["currency"] = currency }, Plans, cancellationToken);

    /// <summary>
    /// A bank field that is absent or not a string becomes an empty string; currency defaults to
    /// TZS.
    /// </summary>
    public Task<AccountResult<PaymentInstructions>> InstructionsAsync(CancellationToken cancellationToken = default)
        => CallAsync("subscription/payment-instructions", null, data => new PaymentInstructions(
            String(data, "account_number") ?? string.Empty,
            String(data, "account_name") ?? string.Empty,
            String(data, "bank_name") ?? string.Empty,
            String(data, "currency") ?? "TZS"), cancellationToken);

    public Task<AccountResult<TrialOffer>> TrialAsync(CancellationToken cancellationToken = default)
        => CallAsync("subscription/trial-eligibility", null, data =>
        {
            // eligible is true only for a JSON true, and trial_days stays null unless it is a JSON
            // number.
            var eligible = data.TryGetProperty("eligible", out var flag) && flag.ValueKind == JsonValueKind.True;
            var plan = String(data, "plan_uuid");
            var name = String(data, "plan_name");
            int? days = data.TryGetProperty("trial_days", out var value) && value.ValueKind == JsonValueKind.Number
                ? value.GetInt32()
                : null;
            return new TrialOffer(eligible, plan, name, days);
        }, cancellationToken);

    /// <summary>
    /// The reply data is ignored; success alone produces true.
    /// </summary>
    public Task<AccountResult<bool>> StartTrialAsync(string planUuid, CancellationToken cancellationToken = default)
        => CallAsync("subscription/start-trial", new Dictionary<string, object?> { ["plan_uuid"] = planUuid }, _ => true, cancellationToken);

    public Task<AccountResult<bool>> SubmitPaymentAsync(PaymentClaim claim, CancellationToken cancellationToken = default)
    {
        // Reference and Phone are trimmed before sending. Notes that are null, empty or whitespace
        // are sent as null rather than as an empty string.
        ArgumentNullException.ThrowIfNull(claim);
        return CallAsync("subscription/submit-payment", new Dictionary<string, object?>
        {
            ["plan_uuid"] = claim.PlanUuid,
            ["pay_ref_no"] = claim.Reference.Trim(),
            ["phone"] = claim.Phone.Trim(),
            ["amount"] = claim.Amount,
            ["notes"] = string.IsNullOrWhiteSpace(claim.Notes) ? null : claim.Notes.Trim(),
        }, _ => true, cancellationToken);
    }

    /// <summary>
    /// The explicit type argument lets the parser's List be returned as an IReadOnlyList. A payment
    /// without currency or status reports TZS and pending, and an unparsable date becomes null.
    /// </summary>
    public Task<AccountResult<IReadOnlyList<SubmittedPayment>>> PaymentsAsync(CancellationToken cancellationToken = default)
        => CallAsync<IReadOnlyList<SubmittedPayment>>("subscription/my-payments", null, data =>
        {
            var payments = new List<SubmittedPayment>();
            payments.AddRange(Array(data, "payments").Select(payment => new SubmittedPayment(
                String(payment, "pay_ref_no"),
                Decimal(payment, "amount"),
                String(payment, "currency") ?? "TZS",
                String(payment, "status") ?? "pending",
                Date(payment, "created_at"),
                Date(payment, "verified_at"))));
            return payments;
        }, cancellationToken);

    /// <summary>
    /// Public and static so it can serve as PlansAsync's parser. It needs a data object holding a
    /// plans array and yields an empty list otherwise.
    /// </summary>
    public static IReadOnlyList<PlanOffer> Plans(JsonElement data)
    {
        var plans = new List<PlanOffer>();
        plans.AddRange(Array(data, "plans").Select(plan =>
        {
            // When limits is absent or not an object, default(JsonElement) is passed on; its
            // Undefined kind makes Limit return the dash.
            var limits = plan.TryGetProperty("limits", out var item) && item.ValueKind == JsonValueKind.Object ? item : default;
            return new PlanOffer
            {
                Uuid = String(plan, "uuid") ?? string.Empty,
                Name = String(plan, "name") ?? string.Empty,
                Price = Decimal(plan, "price"),
                DiscountedPrice = plan.TryGetProperty("discountedPrice", out var discountedPrice) && discountedPrice.ValueKind == JsonValueKind.Number
                    ? discountedPrice.GetDecimal()
                    : null,
                OfferLabel = String(plan, "offerLabel"),
                Currency = String(plan, "currency") ?? "TZS",
                Interval = String(plan, "interval") ?? "month",
                TrialDays = plan.TryGetProperty("trialDays", out var trial) && trial.ValueKind == JsonValueKind.Number ? trial.GetInt32() : 0,
                MaxShops = Limit(limits, "maxShops"),
                MaxUsers = Limit(limits, "maxUsers"),
                MaxProducts = Limit(limits, "maxProducts"),
            };
        }));
        return plans;
    }

    /// <summary>
    /// A string limit is kept as it is, and a number such as 5 becomes "5" in invariant culture. A
    /// missing value or any other kind gives an em dash.
    /// </summary>
    private static string Limit(JsonElement limits, string name)
    {
        if (limits.ValueKind != JsonValueKind.Object || !limits.TryGetProperty(name, out var value))
        {
            return "—";
        }

        return value.ValueKind switch
        {
            JsonValueKind.String => value.GetString() ?? "—",
            JsonValueKind.Number => value.GetInt32().ToString(CultureInfo.InvariantCulture),
            _ => "—",
        };
    }

    /// <summary>
    /// Shared request path: POST through the API client, then map the reply to an AccountResult.
    /// parse runs only on success, and an exception it throws propagates unless it is one of the
    /// caught types.
    /// </summary>
    private async Task<AccountResult<T>> CallAsync<T>(
        string path,
        Dictionary<string, object?>? body,
        Func<JsonElement, T> parse,
        CancellationToken cancellationToken)
    {
        try
        {
            var envelope = await _api.PostEnvelopeAsync<JsonElement>(path, body, cancellationToken).ConfigureAwait(false);
            if (envelope.IsSuccess)
            {
                return AccountResult.Ok(parse(envelope.Data));
            }

            // Field validation errors take priority over the general message: the first message
            // found across the fields is returned. For example, {amount: ["too low"]} gives "too
            // low".
            if (envelope.TryGetFieldErrors(out var fields))
            {
                var first = fields.Values.SelectMany(errors => errors).FirstOrDefault();
                if (first is not null)
                {
                    return AccountResult.Failed<T>(first);
                }
            }

            var message = envelope.Message;
            // A null or empty server message falls back to a generic refusal text.
            return AccountResult.Failed<T>(message is { Length: > 0 } ? message : "The server refused this.");
        }
        catch (Exception ex) when (ex is HttpRequestException or TaskCanceledException)
        {
            // TaskCanceledException is caught even when the caller cancelled, so cancellation
            // surfaces as the offline failure rather than as an exception.
            return AccountResult.Failed<T>(Offline);
        }
        catch (IxvinixApiException ex)
        {
            // Other API errors become failures carrying the exception's Message.
            return AccountResult.Failed<T>(ex.Message);
        }
    }

    /// <summary>
    /// Copies the array items into a new array. A non-object element, or a property that is missing
    /// or not an array, gives an empty array, so callers can always Select over the result.
    /// </summary>
    private static JsonElement[] Array(JsonElement element, string name)
    {
        if (element.ValueKind == JsonValueKind.Object
            && element.TryGetProperty(name, out var value)
            && value.ValueKind == JsonValueKind.Array)
        {
            var items = new List<JsonElement>();
            foreach (var item in value.EnumerateArray())
            {
                items.Add(item);
            }

            return items.ToArray();
        }

        // The System prefix is needed because this class's own Array method hides the type name.
        return System.Array.Empty<JsonElement>();
    }

    /// <summary>
    /// An empty JSON string comes back as an empty string, not null; only missing or non-string
    /// values give null.
    /// </summary>
    private static string? String(JsonElement element, string name)
        => element.TryGetProperty(name, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;

    /// <summary>
    /// Accepts a JSON number, or a numeric string parsed with invariant culture and
    /// NumberStyles.Number, so "1,500.50" gives 1500.50. Anything else, including a missing
    /// property, gives 0.
    /// </summary>
    private static decimal Decimal(JsonElement element, string name)
    {
        if (!element.TryGetProperty(name, out var value))
        {
            return 0m;
        }

        return value.ValueKind switch
        {
            JsonValueKind.Number => value.GetDecimal(),
            JsonValueKind.String when decimal.TryParse(value.GetString(), NumberStyles.Number, CultureInfo.InvariantCulture, out var parsed) => parsed,
            _ => 0m,
        };
    }

    /// <summary>
    /// Parses with invariant culture and treats text without an offset as UTC. The result is null
    /// when the text is absent or unparsable.
    /// </summary>
    private static DateTimeOffset? Date(JsonElement element, string name)
    {
        var text = String(element, name);
        return text is not null && DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture,
            DateTimeStyles.AssumeUniversal, out var value)
            ? value
            : null;
    }
}
