using System;
using System.Windows.Controls;
using Core.Data.Res;
using Core.Sys;

namespace Core.UI {
	/// <summary>
	/// The date picker the views place by name (assembly Core.UI): a plain WPF DatePicker that can tell its caller
	/// whether the text typed into it is a date.
	/// </summary>
	public class XWDatePicker : DatePicker {
		/// <summary>
		/// True when the box is empty or holds a date; otherwise false, with the message Core.UI.Extended's
		/// DropDownDateEditor gives for a date of no valid format, naming the date (dateDesc, the label the view shows).
		/// </summary>
		public bool ValidateDate(string dateDesc, out string errorMessage) {
			errorMessage = null;
			DateTime parsed;
			if (string.IsNullOrWhiteSpace(Text) || DateTime.TryParse(Text, out parsed))
				return true;
			errorMessage = RS.THE_DATEDESC_MESSAGE(dateDesc, RS.DOES_NOT_HAVE_A_VALID_FORMAT);
			return false;
		}

		/// <summary>
		/// The picked date as the XWDateTime the presenters keep (a date only): an empty XWDateTime clears the
		/// picker, and a cleared picker reads as the empty XWDateTime.
		/// </summary>
		public XWDateTime SelectedXWDate {
			get { return SelectedDate.HasValue ? new XWDateTime(SelectedDate.Value, SaveFormat.Date) : new XWDateTime(); }
			set { SelectedDate = XWDateTime.IsNullOrEmpty(value) ? (DateTime?)null : value.Date; }
		}
	}
}
