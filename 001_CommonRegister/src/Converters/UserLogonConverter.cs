/*
 * Chooses between two shared header objects held by ResourceDictionaryHelper, depending on the
 * bound boolean. It returns null when the chosen header is unset.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using CommonRegister.Helpers;

namespace CommonRegister.Converters
{
    internal class UserLogonConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
           object parameter, CultureInfo culture)
        {
            object result = null;
            // The value must be a boxed bool; true selects LogonHeader.
            if ((bool)value)
            {
                if (ResourceDictionaryHelper.LogonHeader != null)
                {
                    result = ResourceDictionaryHelper.LogonHeader;
                }
                return result;
            }
            // Reached only when the value is false.
            if (ResourceDictionaryHelper.NoLogonHeader != null)
            {
                result = ResourceDictionaryHelper.NoLogonHeader;
            }
            return result;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
