namespace Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS;

using System;
using global::System.Runtime.CompilerServices;
using global::System.Runtime.InteropServices;

/// <summary>
/// A set of APIs for working with well-known <see langword="struct"/>s.
/// </summary>
/// <remarks>
/// This type augments <see langword="struct"/> interop APIs available in the metadata.
/// </remarks>
file static class InlineArrayHelpers
{

    /// <summary>
    /// Reinterprets the input struct as a span of values of another type.
    /// </summary>
    /// <typeparam name="TBuffer">The input <see langword="struct"/> type.</typeparam>
    /// <typeparam name="TElement">The element type after reinterpreting the <typeparamref name="TBuffer"/> struct.</typeparam>
    /// <param name="buffer">The <see langword="struct"/> to reinterpret.</param>
    /// <param name="length">The number of logical elements in <paramref name="buffer"/>.</param>
    /// <returns>A reference to the reinterpreted <typeparamref name="TBuffer"/> instance.</returns>
    /// <remarks>
    /// This method doesn't validate the resulting length. </br>
    /// Using it with an incorrect <paramref name="length"/> or with <typeparamref name="TBuffer"/> and
    /// <typeparamref name="TElement"/> values that are considered unsafe can cause undefined run-time behavior.
    /// </remarks>
    public static ReadOnlySpan<TElement> InlineArrayAsReadOnlySpan<TBuffer, TElement>(in TBuffer buffer, int length)
    {
        // The span aliases the caller's storage, so it must not outlive the buffer it was created
        // from. Unsafe.AsRef only drops the readonly view; nothing is copied. For a buffer holding
        // 8 ints, passing a length of 8 covers all 32 bytes, and any larger length reads past the
        // struct.
        return MemoryMarshal.CreateReadOnlySpan(
            reference: ref Unsafe.As<TBuffer, TElement>(ref Unsafe.AsRef(in buffer)),
            length: length);
    }

    /// <summary>
    /// Gets a byref to an element of an input <see langword="struct"/> as a reinterpreted type.
    /// </summary>
    /// <typeparam name="TBuffer">The input <see langword="struct"/> type.</typeparam>
    /// <typeparam name="TElement">The element type after reinterpreting the <typeparamref name="TBuffer"/> struct.</typeparam>
    /// <param name="buffer">The <see langword="struct"/> to reinterpret.</param>
    /// <param name="index">The index of the element to access within <paramref name="buffer"/>.</param>
    /// <returns>A reference to the element within the reinterpreted <typeparamref name="TBuffer"/> instance.</returns>
    /// <remarks>
    /// This method doesn't validate the buffer length. </br>
    /// Caution is advised when using it, and <paramref name="index"/> should always be checked beforehand.
    /// </remarks>
    public static ref TElement InlineArrayElementRef<TBuffer, TElement>(ref TBuffer buffer, int index)
    {
        // Unsafe.Add advances by index times the size of TElement, so index 3 with 4-byte elements
        // lands 12 bytes in. A negative index or one at or beyond the element count gives a
        // reference outside the buffer, with no exception.
        return ref Unsafe.Add(ref Unsafe.As<TBuffer, TElement>(ref buffer), index);
    }
}
