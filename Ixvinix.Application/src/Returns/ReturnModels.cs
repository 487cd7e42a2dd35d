namespace Ixvinix.Application.Returns;

/// <summary>
/// Un producto devuelto con la cantidad y el reembolso que se devuelve por él
/// (el precio es el que tenía en la venta original, no el precio actual).
/// </summary>
public sealed record ReturnLine
{
    public required string ProductUuid { get; init; }
    public required string ProductName { get; init; }
    public required decimal Quantity { get; init; }
    public required decimal UnitRefund { get; init; }
    /// <summary>
    /// Defaults to false when not set, which marks a product sold only in whole units.
    /// </summary>
    public bool DecimalAllowed { get; init; }

    /// <summary>
    /// Computed on every read and never rounded, so fractional quantities carry through: 2.5 units
    /// at 4.00 give 10.00, and 0.333 at 3.00 give 0.999.
    /// </summary>
    public decimal Refund => Quantity * UnitRefund;
}

/// <summary>
/// Una devolución completa: puede no corresponder a ninguna venta (se atribuye
/// a <see cref="CustomerUuid"/> o nada), pero <see cref="TotalRefund"/> siempre
/// define cuánto se reembolsa en efectivo.
/// <para>
/// Si <see cref="TotalRefund"/> es <c>null</c>, se toma la suma de las
/// líneas. Un valor explícito va pensado para devoluciones en las que la tienda
/// decide reembolsar un monto distinto (o ninguno) pese a registrar los
/// productos: un ajuste, o un cambio de producto donde no se paga diferencia.
/// </para>
/// </summary>
public sealed record ReturnRequest
{
    public required string ShopUuid { get; init; }
    public required int UserId { get; init; }
    /// <summary>
    /// Left null when the return is attributed to no customer.
    /// </summary>
    public string? CustomerUuid { get; init; }
    public required IReadOnlyList<ReturnLine> Lines { get; init; }

    /// <summary>
    /// Monto a reembolsar en efectivo. Si no se indica, es la suma de las
    /// líneas.
    /// </summary>
    public decimal? TotalRefund { get; init; }

    /// <summary>Medio de pago original con el que se reembolsa.</summary>
    public required string PaymentMethodName { get; init; }
    public string? Reason { get; init; }
}

/// <summary>
/// Resultado de procesar una devolución: o el uuid asignado, o el error.
/// Una devolución no expone caso de éxito parcial a propósito: todo o nada.
/// </summary>
public sealed record ReturnResult(
    bool Succeeded,
    string? Uuid = null,
    string? Error = null,
    decimal TotalRefund = 0m)
{
    /// <summary>
    /// A failure always leaves Uuid null and TotalRefund at 0, so callers must check Succeeded
    /// before reading either.
    /// </summary>
    public static ReturnResult Failed(string error) => new(false, Error: error);
}

/// <summary>
/// Una devolución ya realizada para el historial: cuánto se devolvió (si hubo
/// reembolso), a quién se le atribuye -si se le atribuyó a alguien- y cuándo
/// ocurrió. <see cref="ItemCount"/> es el número de líneas (productos distintos
/// devueltos) y <see cref="ItemQuantity"/> la suma de sus cantidades, para
/// poder mostrar un resumen como "3 productos (5 unidades)" sin cargar las
/// líneas de cada devolución.
/// </summary>
public sealed record ReturnEntry
{
    public required string Uuid { get; init; }
    public required DateTimeOffset At { get; init; }
    public string? CustomerName { get; init; }
    public decimal TotalRefund { get; init; }
    public required string PaymentMethod { get; init; }
    public string? Reason { get; init; }

    /// <summary>
    /// Estado de la devolución. El valor de dominio es <c>"completed"</c>;
    /// cualquier otro valor es una cancelación, y <see cref="IsCancelled"/>
    /// lo expone sin que la vista tenga que conocer el string literal.
    /// </summary>
    public required string Status { get; init; }

    /// <summary>
    /// Motivo de la cancelación, si la devolución está cancelada; en otro
    /// estado queda sin valor (no hubo cancelación que explicar).
    /// </summary>
    public string? CancelReason { get; init; }

    /// <summary>
    /// Counts lines rather than units: two lines of 2 and 3 units give ItemCount 2 and ItemQuantity
    /// 5.
    /// </summary>
    public int ItemCount { get; init; }
    public decimal ItemQuantity { get; init; }

    /// <summary>
    /// Set on its own and not derived from Status, so an entry can report both IsPending and
    /// IsCancelled.
    /// </summary>
    public bool IsPending { get; init; }

    /// <summary>
    /// Compares ordinally and case-sensitively, so "Completed", an empty string or any unknown
    /// status all count as cancelled.
    /// </summary>
    public bool IsCancelled => Status != "completed";
}

/// <summary>
/// Página del historial de devoluciones: la rebanada de entradas del rango, más
/// el total del rango (sin paginar) para que la vista pueda mostrar "mostrando
/// 1-25 de 80" y activar u ocultar los controles de página.
/// <para>
/// <paramref name="TotalRefund"/> es el reembolso del rango entero, no de la
/// página.
/// </para>
/// </summary>
public sealed record ReturnPage(
    IReadOnlyList<ReturnEntry> Entries,
    int TotalCount,
    decimal TotalRefund = 0m);
