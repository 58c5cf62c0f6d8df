/*
 * Decides visibility from the trimmed text of the bound value. With no parameter, the element
 * shows whenever that text is non-empty. With a parameter, it shows only when the text equals one
 * of the parameter's pipe-separated options, ignoring case.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CommonRegister.Converters
{
    internal class ObjectToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string val = string.Empty;
            if (value != null)
            {
                // Trimming makes whitespace-only values count as empty, and it lets "  On " match
                // the option "on".
                val = value.ToString().Trim();
            }
            else
            {
                val = "";
            }
            try
            {
                if (parameter == null)
                {
                    //如果是空白,则隐藏
                    if (!string.IsNullOrEmpty(val))
                    {
                        return Visibility.Visible;
                    }
                    return Visibility.Collapsed;
                }
                else
                {
                    // For example, the parameter "A|B" with the value "b" matches the second
                    // option. The parameter "A||B" contains an empty option, which matches a blank
                    // value.
                    var parameters = parameter.ToString().Split('|');
                    string parameterString = null;
                    bool isMatched = false;
                    for (int i = 0; i < parameters.Length; ++i)
                    {
                        parameterString = parameters[i];
                        if (val.Equals(parameterString, StringComparison.CurrentCultureIgnoreCase))
                        {
                            isMatched = true;
                            break;
                        }
                    }
                    if (isMatched)
                    {
                        return Visibility.Visible;
                    }
                    return Visibility.Collapsed;
                }
            }
            catch
            {
                // Any exception raised inside the try block collapses the element instead of
                // failing the binding.
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
