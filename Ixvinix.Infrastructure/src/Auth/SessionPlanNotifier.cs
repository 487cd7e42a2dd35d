using Ixvinix.Application.Auth;

namespace Ixvinix.Infrastructure.Auth;

/// <summary>
/// Tells the session of a plan learned outside sign-in: the plan a token refresh brings back, and
/// the one a 402 lock carries, so a blocked feature can point to renewal instead of reading as
/// broken.
/// </summary>
public sealed class SessionPlanNotifier
{
    public event EventHandler<SessionPlan>? Refreshed;

    public void Publish(SessionPlan plan) => Refreshed?.Invoke(this, plan);
}
