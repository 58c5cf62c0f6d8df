/*
 * Turns a bound value into Visibility: Visible only when both the value and the converter
 * parameter parse to the same RegisterState, and Collapsed in every other case. The conversion
 * works one way only.
 */
using CommonRegister.HelpersInternal;
using System;
using System.Windows;
using System.Windows.Data;

namespace CommonRegister.Converters
{
    /// <summary>
    /// Keeps no state, so one instance can serve many bindings.
    /// </summary>
    class EnumToVisibleConverter : IValueConverter
    {
        /// <param name="value">用于比较的目标枚举</param>
        /// <param name="parameter">所比较的枚举</param>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            /*
              convert的value为用于比较的目标枚举，影响最终的结果
              convert的targetType为convert接受的目标类型，在C#中就是我们所说的返回值类型，最终返回的结果的类型需要符合这个类型否则就报错
              convert的parameter为所比较的枚举。 
            */
            if (value == null || string.IsNullOrEmpty(value.ToString()))
            {
                return Visibility.Collapsed;
            }
            RegisterState source;
            // Parsing goes through ToString, so a RegisterState value, its name as a string or its
            // numeric string all parse. For example, value "None" with parameter None gives
            // Visible.
            if (Enum.TryParse <RegisterState>(value.ToString(), out source))
            {
                // 解析为对应的枚举
                RegisterState target = RegisterState.None;
                if (Enum.TryParse<RegisterState>(parameter.ToString(), out target))
                {
                    if (target == source)
                    {
                        return Visibility.Visible;
                    }
                    else
                    {
                        return Visibility.Collapsed;
                    }
                }
                else
                {
                    // 否则默认的方法()
                    return Visibility.Collapsed;
                }
            }
            else
            {
                // 否则默认的方法()
                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Bindings that use this converter must be OneWay or OneTime, because writing a value back
        /// throws NotImplementedException.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
