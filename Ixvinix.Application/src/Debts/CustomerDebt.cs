namespace Ixvinix.Application.Debts;

/// <summary>
///   A customer who owes the shop money, with what they owe today.
/// </summary>
/// <param name="CustomerUuid">The customer, by uuid.</param>
/// <param name="Name">Their name.</param>
/// <param name="Phone">Their phone, for the reminder.</param>
/// <param name="Outstanding">What they owe now.</param>
/// <param name="UnpaidCount">How many sales still carry a balance.</param>
/// <param name="OldestAt">The oldest of them.</param>
public sealed record CustomerDebt(
	string CustomerUuid,
	string Name,
	string? Phone,
	decimal Outstanding,
	int UnpaidCount,
	DateTimeOffset OldestAt);
