/*
 * Shows an element only for the CanRegister and RegisterSuccess registration states. Every other
 * state collapses it, including numeric values that have no named case.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using CommonRegister.HelpersInternal;

namespace CommonRegister.Converters
{
    internal class StateTovisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType,
         object parameter, CultureInfo culture)
        {
            // The value is unboxed straight to RegisterState, so a null or a value of an unrelated
            // type throws here and never reaches the default branch.
            switch ((RegisterState)value)
            {
                case RegisterState.None:
                    return Visibility.Collapsed;
                case RegisterState.CanRegister:
                    return Visibility.Visible;
                case RegisterState.IsRegisting:
                    return Visibility.Collapsed;
                case RegisterState.RegisterSuccess:
                    return Visibility.Visible;
                case RegisterState.RegisterOutOffNetWork:
                    return Visibility.Collapsed;
                case RegisterState.RegisterFailed:
                    return Visibility.Collapsed;
                case RegisterState.BlackOrWithOutAccount:
                    return Visibility.Collapsed;
                // Catches any enum value outside the listed cases.
                default:
                    return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
