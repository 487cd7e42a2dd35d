namespace Ixvinix.Application.Debts;

/// <summary>
///   A sale that may still carry a balance: what it came to, how much has been taken off it,
///   and how much is left.
/// </summary>
/// <param name="Uuid">The sale.</param>
/// <param name="Name">Its receipt name, which is how payments are matched to it.</param>
/// <param name="At">When it was rung up.</param>
/// <param name="Total">What it came to.</param>
/// <param name="Paid">What has been taken off it so far.</param>
/// <param name="Due">What is still to be taken.</param>
public sealed record UnpaidSale(
	string Uuid,
	string Name,
	DateTimeOffset At,
	decimal Total,
	decimal Paid,
	decimal Due);
