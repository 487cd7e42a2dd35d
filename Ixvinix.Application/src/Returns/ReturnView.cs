namespace Ixvinix.Application.Returns;

/// <summary>One recorded return, ready to be shown.</summary>
public sealed record ReturnView
{
    /// <summary>Gets the unique identifier of the return.</summary>
    public required string Uuid { get; init; }

    /// <summary>Gets or sets the person-issued return number.</summary>
    public string? Number { get; init; }

    /// <summary>Gets the moment the return happened.</summary>
    public required DateTimeOffset At { get; init; }

    /// <summary>Gets or sets the customer or supplier named on the return.</summary>
    public string? PartyName { get; init; }

    /// <summary>Gets or sets the party's phone number, where one is on record.</summary>
    public string? PartyPhone { get; init; }

    /// <summary>Gets or sets the number on the sale or goods-in receipt the goods came back against.</summary>
    public string? Against { get; init; }

    /// <summary>Gets the total refund for the return.</summary>
    public required decimal TotalRefund { get; init; }

    /// <summary>Gets the name of the payment method the refund went out through.</summary>
    public required string PaymentMethod { get; init; }

    /// <summary>Gets or sets the why of the return, in the words the cashier wrote.</summary>
    public string? Reason { get; init; }

    /// <summary>Gets the projection status: <c>completed</c> or <c>cancelled</c>.</summary>
    public required string Status { get; init; }

    /// <summary>Gets or sets why the return was cancelled.</summary>
    public string? CancelReason { get; init; }

    /// <summary>Gets a value indicating whether the return is still pending.</summary>
    public bool IsPending { get; init; }

    /// <summary>Gets a value indicating whether the return has been cancelled.</summary>
    public bool IsCancelled => Status != "completed";

    /// <summary>Gets the goods that came back.</summary>
    public required IReadOnlyList<ReturnViewLine> Lines { get; init; }
}

/// <summary>One line on a recorded return.</summary>
/// <param name="Name">The product's name, in the local catalog.</param>
/// <param name="Quantity">How many or how much came back.</param>
/// <param name="UnitSymbol">The unit's symbol; empty for a count with no unit.</param>
/// <param name="UnitPrice">The unit's refund at the time of the return.</param>
public sealed record ReturnViewLine(string Name, decimal Quantity, string UnitSymbol, decimal UnitPrice)
{
    /// <summary>Gets the product's name, in the local catalog.</summary>
    /// <value>The product's name.</value>
    public string Name { get; init; } = Name;

    /// <summary>Gets how many or how much came back.</summary>
    /// <value>The quantity.</value>
    public decimal Quantity { get; init; } = Quantity;

    /// <summary>Gets the unit's symbol; empty for a count with no unit.</summary>
    /// <value>The unit's symbol.</value>
    public string UnitSymbol { get; init; } = UnitSymbol;

    /// <summary>Gets the unit's refund at the time of the return.</summary>
    /// <value>The unit's refund.</value>
    public decimal UnitPrice { get; init; } = UnitPrice;

    /// <summary>Gets the line's total, rounded the way every total is.</summary>
    /// <value>The line's total.</value>
    public decimal Total => Math.Round(Quantity * UnitPrice, 2, MidpointRounding.AwayFromZero);
}
