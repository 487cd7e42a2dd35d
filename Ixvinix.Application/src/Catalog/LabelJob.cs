namespace Ixvinix.Application.Catalog;

/// <summary>One product's label request in the print queue — a product and how many labels of it to print.</summary>
public sealed record LabelJob(ProductSummary Product, int Copies);
