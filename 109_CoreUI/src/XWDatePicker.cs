using System;
using System.Windows.Controls;

namespace Core.UI {
	/// <summary>
	/// The date picker the views place by name (assembly Core.UI): a plain WPF DatePicker that can tell its caller
	/// whether the text typed into it is a date.
	/// </summary>
	public class XWDatePicker : DatePicker {
		/// <summary>
		/// True when the box is empty or holds a date; otherwise false, with a warning naming the date
		/// (dateDesc, the label the view shows for it).
		/// </summary>
		public bool ValidateDate(string dateDesc, out string errorMessage) {
			errorMessage = null;
			DateTime parsed;
			if (string.IsNullOrWhiteSpace(Text) || DateTime.TryParse(Text, out parsed))
				return true;
			errorMessage = string.Format("{0}: '{1}' is not a valid date.", dateDesc, Text);
			return false;
		}
	}
}
