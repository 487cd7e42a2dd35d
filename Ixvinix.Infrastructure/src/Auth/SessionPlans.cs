using System.Text.Json;
using Ixvinix.Application.Auth;
using Ixvinix.Contracts.Auth;

namespace Ixvinix.Infrastructure.Auth;

/// <summary>
/// Reads the subscription that sign-in, <c>auth/me</c>, a refresh or a 402 carries into the
/// <see cref="SessionPlan"/> the app checks. Features arrive as one object: <c>reports</c> holds the
/// report tier (premium, advanced, basic or free) and every true/false member is a feature switch,
/// e.g. <c>{"reports": "premium", "stock_transfer": true}</c>.
/// </summary>
public static class SessionPlans
{
    /// <summary>No subscription, or one without a plan, is <see cref="SessionPlan.None"/>: the free plan.</summary>
    public static SessionPlan From(SubscriptionDto? subscription)
    {
        if (subscription?.Plan is not { } plan)
        {
            return SessionPlan.None;
        }

        string? reports = null;
        var flags = new Dictionary<string, bool>(StringComparer.Ordinal);
        if (plan.Features is { ValueKind: JsonValueKind.Object } features)
        {
            foreach (var feature in features.EnumerateObject())
            {
                if (feature.Value.ValueKind is JsonValueKind.True or JsonValueKind.False)
                {
                    flags[feature.Name] = feature.Value.GetBoolean();
                }
                else if (feature.Name == "reports" && feature.Value.ValueKind == JsonValueKind.String)
                {
                    reports = feature.Value.GetString();
                }
            }
        }

        return new SessionPlan { Name = plan.Name, Status = subscription.Status, Reports = reports, Flags = flags };
    }
}
