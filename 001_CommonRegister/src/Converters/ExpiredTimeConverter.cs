/*
 * Turns a bound count of seconds since the Unix epoch into expiry text for display. A zero or
 * unreadable count returns one resource string. A time that has already passed returns another
 * resource string, but only when no parameter is given. Otherwise the local date is returned as
 * yyyy-MM-dd.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace CommonRegister.Converters
{
    /// <summary>
    /// 到期时间转换
    /// </summary>
    public class ExpiredTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ulong seconds = 0;
            if (value != null)
            {
                // A failed parse leaves seconds at zero, so non-numeric text is treated like a
                // missing value.
                ulong.TryParse(value.ToString(), out seconds);
            }
            if (seconds == 0)
            {
                return Application.Current.TryFindResource("_14436").ToString();
            }
            // The epoch is moved to local time before the seconds are added, so 86400 gives the
            // local date one day after the epoch.
            DateTime date = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            DateTime end = date.AddSeconds(seconds);
            if (DateTime.Now > end)
            {
                //已到期
                if (parameter == null)
                {
                    return Application.Current.TryFindResource("_14502").ToString();
                }
            }
            // With any non-null parameter the date is shown even after it has passed.
            return end.ToString("yyyy-MM-dd");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
