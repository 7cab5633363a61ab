/*
 * Converts between an ActionType and an integer for a WPF binding: UseFactor becomes 1 and every
 * other action becomes 0.
 */
namespace Ixrerio.UI.GlobalChanges
{
	using System;
	using System.Windows.Data;
	using System.Globalization;

	using Ixrerio.MP.GlobalChanges.Model;
	using static Core.Data.ActFactoring;


	public class ActionConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			ActionType action = (ActionType)value;
			return (action == ActionType.UseFactor) ? 1 : 0;
		}

		/// <summary>
		/// Only 1 maps back to UseFactor; any other integer maps back to None.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			return ((int)value == 1) ? ActionType.UseFactor : ActionType.None;
		}
	}
}
