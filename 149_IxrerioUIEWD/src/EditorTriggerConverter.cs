/*
 * Turns a boolean into Telerik grid edit triggers: null or false allows editing only on a click in
 * the current cell, while true adds F2, any cell click and typing.
 */
using System;
using Telerik.Windows.Controls.GridView;
using System.Windows.Data;

namespace Ixrerio.UI.EWD
{
	public class EditorTriggerConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			var editorTrigger =	GridViewEditTriggers.CurrentCellClick;
			if ((value != null) && ((bool)value))
			{
				editorTrigger = GridViewEditTriggers.F2 | GridViewEditTriggers.CellClick | GridViewEditTriggers.TextInput;
			}

			return editorTrigger;
		}

		/// <summary>
		/// Conversion is one-way only.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}

		#endregion
	}
}
