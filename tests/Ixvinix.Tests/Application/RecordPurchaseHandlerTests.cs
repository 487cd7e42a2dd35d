/*
 * Calls RecordPurchaseHandler.Validate directly with lines, an optional paid amount and a payment
 * method name, checking the message returned for each broken rule and null when the input passes.
 */
using Ixvinix.Application.Purchasing;

namespace Ixvinix.Tests.Application;

public class RecordPurchaseHandlerTests
{
    private static PurchaseLine Line(decimal quantity = 2m, decimal cost = 500m, bool decimalAllowed = false) =>
        new() { ProductUuid = "p-1", ProductName = "Rice", Quantity = quantity, UnitCost = cost, DecimalAllowed = decimalAllowed };

    [Fact]
    public void Lines_need_a_quantity_whole_units_and_a_cost()
    {
        Assert.Equal("Add what was bought first.", RecordPurchaseHandler.Validate([], null, "Cash"));
        Assert.Equal("Say how many Rice came in.", RecordPurchaseHandler.Validate([Line(quantity: 0m)], null, "Cash"));
        Assert.Equal("Rice is counted in whole units, so its quantity cannot be 2.5.",
            RecordPurchaseHandler.Validate([Line(quantity: 2.5m)], null, "Cash"));
        // The same 2.5 passes once the line allows decimal quantities.
        Assert.Null(RecordPurchaseHandler.Validate([Line(quantity: 2.5m, decimalAllowed: true)], null, "Cash"));
        Assert.Equal("Give every line what one unit cost.", RecordPurchaseHandler.Validate([Line(cost: 0m)], null, "Cash"));
    }

    [Fact]
    public void Money_paid_needs_a_method_and_cannot_be_negative()
    {
        Assert.Equal("A paid amount cannot be negative.", RecordPurchaseHandler.Validate([Line()], -1m, "Cash"));
        Assert.Equal("Choose how the supplier was paid.", RecordPurchaseHandler.Validate([Line()], null, " "));
        Assert.Equal("Choose how the supplier was paid.", RecordPurchaseHandler.Validate([Line()], 300m, null));
        // Zero paid with no method passes, whereas a null amount with a blank method is refused
        // just as 300 with no method is.
        Assert.Null(RecordPurchaseHandler.Validate([Line()], 0m, null));
    }
}
