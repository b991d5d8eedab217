/*
 * Two binding converters: one turns any value into a visibility flag, and the other negates a
 * bool.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace ElleLin.Views
{
    /// <summary>
    /// null gives false; a bool gives itself; any other value gives true.
    /// </summary>
    public class NullToBooleanVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool b ? b : value != null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class InvertBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not true, including null or a value that is not a bool, becomes
            // true.
            return !(value is bool b && b);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The same negation runs back, so the converter also works in two-way bindings.
            return !(value is bool b && b);
        }
    }
}
