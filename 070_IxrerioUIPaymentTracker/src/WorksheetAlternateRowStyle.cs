/*
 * Chooses a grid row style from PTRow.Highlight: highlighted rows get the pending-payment style
 * and other rows get the normal style.
 */
#region

using System.Windows;
using System.Windows.Controls;
using Ixrerio.Busi.PaymentTracker;

#endregion

namespace Ixrerio.UI.PaymentTracker
{
	public class WorksheetAlternateRowStyle : StyleSelector
	{
		#region Methods
		public override Style SelectStyle(object item, DependencyObject container)
		{
			if (item is PTRow)
			{
				PTRow ptRow = item as PTRow;
				if (ptRow.Highlight)
				{
					return WorksheetAlternatePendingPaymentStyle;
				}
				return WorksheetAlternateNormalStyle;
			}
			// Items that are not PTRow get null, so no style is selected for them.
			return null;
		}
		#endregion Methods

		#region Data Members
		[Core.Sys.NotNull]
		public Style WorksheetAlternatePendingPaymentStyle
		{
			get;
			set;
		}
		[Core.Sys.NotNull]
		public Style WorksheetAlternateNormalStyle
		{
			get;
			set;
		}
		#endregion Data Members
	}
}
