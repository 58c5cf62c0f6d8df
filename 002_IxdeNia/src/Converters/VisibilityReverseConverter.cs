/*
 * Maps a bool to Visibility inversely: false gives Visible and true gives Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace IxdeNia.Converters
{
    public class VisibilityReverseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            // The value must be a boxed bool. The cast throws InvalidCastException for other types
            // and NullReferenceException for null.
            if (!(bool)value)
            {
                return Visibility.Visible;
            }

            return Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return true;
        }
    }
}
