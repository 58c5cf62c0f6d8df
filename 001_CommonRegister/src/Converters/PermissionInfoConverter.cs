/*
 * Turns logon authorization data into a localized text about PCs and devices for a WPF binding.
 * The converter parameter chooses between used counts and licensed totals. Both paths fill
 * resource templates with the counts. Converting back throws.
 */
using System;
using System.Globalization;
using CommonRegister.Models.HttpJsons;

namespace CommonRegister.Converters
{
	internal class PermissionInfoConverter : System.Windows.Data.IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			LogonAuthData logonAuthData = value as LogonAuthData;
			if (logonAuthData == null)
			{
				return null;
			}
			// The parameter is lowercased before it is compared, so its case does not matter; a
			// missing or different parameter shows totals.
			if (parameter != null && parameter.ToString().ToLower() == ProtectedStrings.Get(26804))
			{
				return this.UsedInfo(logonAuthData);
			}
			return this.TotalInfo(logonAuthData);
		}

		private string UsedInfo(LogonAuthData data)
		{
			int totalDevices = data.total_devices;
			int used_pcs = data.used_pcs;
			int used_devices = data.used_devices;
			// When total_devices is zero or negative, only the used PC count is shown. Otherwise
			// the two-placeholder template gets used_devices first, then used_pcs: for example,
			// total_devices 3, used_devices 1 and used_pcs 2 fill it with 1 and 2.
			if (totalDevices <= 0)
			{
				return string.Format(CommonRegister.HelpersInternal.ViewHelper.GetResource(ProtectedStrings.Get(26816)), used_pcs);
			}
			return string.Format(CommonRegister.HelpersInternal.ViewHelper.GetResource(ProtectedStrings.Get(26870)), used_devices, used_pcs);
		}

		private string TotalInfo(LogonAuthData data)
		{
			int total_pcs = data.total_pcs;
			int totalDevices = data.total_devices;
			string fallback = CommonRegister.HelpersInternal.ViewHelper.GetResource(ProtectedStrings.Get(21288));
			// There are four cases. If both totals are at most 0, only the fallback text is shown.
			// If only devices are positive, the device text is joined to the fallback. If both are
			// positive, the two-placeholder template is used. If only PCs are positive, the PC
			// template is used. For example, total_pcs 0 and total_devices 5 yield the device text
			// for 5, a separator, then the fallback.
			if (totalDevices <= 0 && total_pcs <= 0)
			{
				return fallback;
			}
			if (total_pcs <= 0)
			{
				return string.Concat(string.Format(CommonRegister.HelpersInternal.ViewHelper.GetResource(ProtectedStrings.Get(26950)), totalDevices), ProtectedStrings.Get(17018), fallback);
			}
			if (totalDevices > 0)
			{
				return string.Format(CommonRegister.HelpersInternal.ViewHelper.GetResource(ProtectedStrings.Get(26870)), totalDevices, total_pcs);
			}
			return string.Format(CommonRegister.HelpersInternal.ViewHelper.GetResource(ProtectedStrings.Get(26816)), total_pcs);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
