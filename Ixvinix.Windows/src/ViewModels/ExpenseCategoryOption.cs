namespace Ixvinix.Windows.ViewModels;

/// <summary>One expense-category choice in the new-expense dialog.</summary>
public sealed record ExpenseCategoryOption(string Uuid, string Label);
