/*
 * Turns a transfer's outgoing flag into the brush that Format.ShortBrush gives for it.
 */
using System;
using Microsoft.UI.Xaml.Data;

namespace Ixvinix.Windows;

public sealed class ShortBrushConverter : IValueConverter
{
    /// <summary>
    /// A null or non-bool value counts as not outgoing.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, string language) =>
        Format.ShortBrush(value is bool isOutgoing && isOutgoing);

    public object ConvertBack(object value, Type targetType, object parameter, string language) =>
        throw new NotSupportedException();
}
