/*
 * Maps a bound value to a Visibility in two steps. The value is first reduced to text. The rule
 * named by the string converter parameter is then applied to that text.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CommonRegister.Converters
{
    internal class NullableToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = string.Empty;
            // A boolean false leaves the text empty, so false counts as empty just like null.
            if (value is bool)
            {
                if ((bool)value)
                {
                    text = value.ToString();
                }
            }
            else if (value != null)
            {
                text = value.ToString();
            }
            Visibility result = Visibility.Visible;
            string mode = parameter as string;
            // The sense is inverted here: the element shows only when the value is empty.
            if (mode == "IsNullOrEmpty")
            {
                result = (string.IsNullOrEmpty(text) ? Visibility.Visible : Visibility.Collapsed);
            }
            else if (mode == "IsNullOrWhiteSpace")
            {
                // An empty or blank value is hidden but still keeps its layout space.
                result = (string.IsNullOrWhiteSpace(text) ? Visibility.Hidden : Visibility.Visible);
            }
            else if (mode == "PLACEHOLDER_PARAMETER_3" || mode == "PLACEHOLDER_PARAMETER_4")
            {
                // Either of these two modes also shows empty values, but it hides non-empty ones
                // while keeping their layout space.
                result = (string.IsNullOrEmpty(text) ? Visibility.Visible : Visibility.Hidden);
            }
            else
            {
                // A missing or unknown parameter collapses only empty text, so "0" or
                // whitespace-only text still shows.
                result = (string.IsNullOrEmpty(text) ? Visibility.Collapsed : Visibility.Visible);
            }
            return result;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
