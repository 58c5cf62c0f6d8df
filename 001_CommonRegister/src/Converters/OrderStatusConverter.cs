/*
 * Maps a bound numeric order status to one of four localized resource texts for display in a WPF
 * binding.
 */
using System;
using System.Globalization;

namespace CommonRegister.Converters
{
	internal class OrderStatusConverter : System.Windows.Data.IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			int status;
			if (value == null || !int.TryParse(value.ToString(), out status))
			{
				return string.Empty;
			}
			// Statuses 1, 8 and 9 share one text, 2 to 4 share another, 5 has its own, and any
			// other number, including 0 or negatives, gets the default text.
			switch (status)
			{
			case 1:
			case 8:
			case 9:
				return CommonRegister.HelpersInternal.ViewHelper.GetResource(ProtectedStrings.Get(26644));
			case 2:
			case 3:
			case 4:
				return CommonRegister.HelpersInternal.ViewHelper.GetResource(ProtectedStrings.Get(26678));
			case 5:
				return CommonRegister.HelpersInternal.ViewHelper.GetResource(ProtectedStrings.Get(26720));
			default:
				return CommonRegister.HelpersInternal.ViewHelper.GetResource(ProtectedStrings.Get(26764));
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
