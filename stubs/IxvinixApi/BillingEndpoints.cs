// The stand-in for the Ixvinix API server (not the real server): billing. It always answers
// unpaid: every company is on the free plan, no trial is on offer, and a submitted payment stays
// pending. Only a test's own call (StandInState.GivePlan) gives a company a plan.
using Ixvinix.Contracts.Generated;

namespace IxvinixApi;

internal static class BillingEndpoints
{
    internal sealed record Offer(string Uuid, string Name, decimal Price, int MaxShops, int MaxUsers, int MaxProducts);

    internal static IReadOnlyList<Offer> Plans { get; } =
    [
        new("plan-free", "Free", 0, 1, 1, 100),
        new("plan-basic", "Basic", 25_000, 2, 5, 2_000),
        new("plan-premium", "Premium", 60_000, 10, 25, 50_000),
    ];

    public static void Map(IEndpointRouteBuilder api)
    {
        api.Authed("subscription-plans", call =>
        {
            var currency = call.Body.Str("currency") ?? "TZS";
            return Envelope.Ok(new
            {
                plans = Plans.Select(plan => new
                {
                    uuid = plan.Uuid,
                    name = plan.Name,
                    price = plan.Price,
                    discountedPrice = (decimal?)null,
                    offerLabel = (string?)null,
                    currency,
                    interval = "month",
                    trialDays = 0,
                    limits = new { maxShops = plan.MaxShops, maxUsers = plan.MaxUsers, maxProducts = plan.MaxProducts },
                }),
            });
        });
        api.Authed("subscription/payment-instructions", _ => Envelope.Ok(new
        {
            account_number = "0000000000",
            account_name = "Ixvinix (stand-in)",
            bank_name = "Stand-in Bank",
            currency = "TZS",
        }));
        api.Authed("subscription/trial-eligibility", _ => Envelope.Ok(new
        {
            eligible = false,
            plan_uuid = (string?)null,
            plan_name = (string?)null,
            trial_days = 0,
        }));
        api.Authed("subscription/start-trial", _ =>
            Envelope.Fail(StatusCodes.Status403Forbidden, ApiCode.Forbidden, "No trial is on offer for this company."));
        api.Authed("subscription/submit-payment", call =>
        {
            var body = call.Body;
            var plan = Plans.FirstOrDefault(offer => offer.Uuid == body.Str("plan_uuid") && offer.Price > 0);
            if (plan is null) return Envelope.Invalid("plan_uuid", "Choose a paid plan.");
            if (string.IsNullOrWhiteSpace(body.Str("pay_ref_no"))) return Envelope.Invalid("pay_ref_no", "Enter the payment reference.");
            if (body.Num("amount") is not > 0) return Envelope.Invalid("amount", "Enter the amount paid.");
            call.State.Payments.Add(new Payment(call.Company.Uuid, plan.Uuid, body.Str("pay_ref_no")!, body.Str("phone") ?? string.Empty,
                body.Num("amount")!.Value, call.Company.Currency, body.Str("notes"), DateTimeOffset.UtcNow));
            return Envelope.Ok(message: "Payment received; it will be checked.");
        });
        api.Authed("subscription/my-payments", call => Envelope.Ok(new
        {
            payments = call.State.Payments.Where(payment => payment.CompanyUuid == call.Company.Uuid)
                .OrderByDescending(payment => payment.CreatedAt)
                .Select(payment => new
                {
                    pay_ref_no = payment.Reference,
                    amount = payment.Amount,
                    currency = payment.Currency,
                    status = payment.Status,
                    created_at = Fields.Stamp(payment.CreatedAt),
                    verified_at = (string?)null,
                }),
        }));
    }

    /// <summary>
    /// Sync needs an active plan that is not free; otherwise a 402 carrying the subscription the
    /// company is on. A feature, when named, must be switched on in the plan too.
    /// </summary>
    internal static IResult? NeedPlan(Call call, string? feature = null)
    {
        var plan = call.Company.Plan;
        if (plan is not null && (feature is null || plan.Features.Bool(feature)))
        {
            return null;
        }

        return Envelope.Fail(StatusCodes.Status402PaymentRequired, ApiCode.SubscriptionRequired,
            feature is null ? "Syncing needs a paid plan." : "This company's plan does not include that.",
            data: new { subscription = StandInState.Subscription(call.Company) });
    }
}
