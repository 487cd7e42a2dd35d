/*
 * Checks that ProductFilter.All counts as not narrowed, while a stock status alone, or the
 * Uncategorised category id alone, makes a filter narrowed.
 */
using Ixvinix.Application.Catalog;

namespace Ixvinix.Tests.Application;

public class ProductFilterTests
{
    [Fact]
    public void A_filter_is_narrowed_by_a_stock_status_or_a_category()
    {
        Assert.False(ProductFilter.All.IsNarrowed);
        Assert.True(new ProductFilter { StockStatus = StockStatus.LowStock }.IsNarrowed);
        Assert.True(new ProductFilter { CategoryUuid = ProductFilter.Uncategorised }.IsNarrowed);
    }
}
