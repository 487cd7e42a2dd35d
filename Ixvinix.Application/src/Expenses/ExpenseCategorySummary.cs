namespace Ixvinix.Application.Expenses;

/// <summary>
/// An expense category with how many expenses are assigned to it and how much has been spent
/// against it. Immutable.
/// </summary>
public sealed record ExpenseCategorySummary(string Uuid, string Name, string Description, int ExpenseCount, decimal Spent);
