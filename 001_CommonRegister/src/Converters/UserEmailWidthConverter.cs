/*
 * Shortens a user email so that it fits beside a second text within an available width in a WPF
 * multi-binding. Convert unpacks seven bound values and measures rendered widths through
 * MeasureWidth with FormattedText. It returns the whole email when it fits, or else the longest
 * prefix that fits once an ellipsis string is appended.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace CommonRegister.Converters
{
	internal class UserEmailWidthConverter : System.Windows.Data.IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			// The values must arrive in this order: email, companion text, Thickness margin,
			// FontFamily, double font size, Brush, double available width. Binding.DoNothing
			// leaves the target's current value unchanged.
			if (values == null || values.Length != 7 || values[0] == null || values[1] == null)
			{
				return Binding.DoNothing;
			}
			string email = values[0].ToString();
			string text = values[1].ToString();
			Thickness margin = (Thickness)values[2];
			double marginWidth = margin.Left + margin.Right;
			FontFamily fontFamily = values[3] as FontFamily;
			double fontSize = (double)values[4];
			Brush textBrush = values[5] as Brush;
			double availableWidth = (double)values[6];
			// An unconstrained or undefined width cannot be compared against, so nothing is
			// changed.
			if (double.IsInfinity(availableWidth) || double.IsNaN(availableWidth))
			{
				return Binding.DoNothing;
			}
			double emailWidth = UserEmailWidthConverter.MeasureWidth(email, fontFamily, fontSize, textBrush);
			double textWidth = UserEmailWidthConverter.MeasureWidth(text, fontFamily, fontSize, textBrush);
			if (emailWidth + textWidth + marginWidth <= availableWidth)
			{
				return email;
			}
			string ellipsis = ProtectedStrings.Get(27000);
			double ellipsisWidth = UserEmailWidthConverter.MeasureWidth(ellipsis, fontFamily, fontSize, Brushes.Black);
			// The loop starts at Length - 2, so at least two characters are dropped. With
			// "abcdef", it tries "abcd", then "abc", and so on down to an empty prefix plus the
			// ellipsis. If even that does not fit, the full email is returned.
			for (int length = email.Length - 2; length >= 0; length--)
			{
				string part = email.Substring(0, length);
				if (UserEmailWidthConverter.MeasureWidth(part, fontFamily, fontSize, Brushes.Black) + ellipsisWidth + textWidth + marginWidth <= availableWidth)
				{
					return part + ellipsis;
				}
			}
			return email;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			return null;
		}

		private static double MeasureWidth(string text, FontFamily fontFamily, double fontSize, Brush brush)
		{
			// The Typeface is built from the family name with the default style and weight.
			// Trailing spaces count toward the width, and the brush affects only colour, not
			// width.
			return new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface(fontFamily.ToString()), fontSize, brush).WidthIncludingTrailingWhitespace;
		}
	}
}
