/*
 * Gives PTRow items whose ARC can be changed an editable cell style, and all other rows a
 * read-only style.
 */
#region

using System.Windows;
using System.Windows.Controls;
using Ixrerio.Busi.PaymentTracker;

#endregion

namespace Ixrerio.UI.PaymentTracker
{
	public class WorksheetCellStyle : StyleSelector
	{
		#region Methods
		public override Style SelectStyle(object item, DependencyObject container)
		{
			if (item is PTRow)
			{
				PTRow ptRow = item as PTRow;
				if (ptRow.CanChangeARC)
				{
					return WorksheetCellStyleNormal;
				}
				return WorksheetCellStyleNormalReadOnly;
			}
			// Non-PTRow items get null, which leaves the cell without a selected style.
			return null;
		}
		#endregion Methods

		#region Data Members
		[Core.Sys.NotNull]
		public Style WorksheetCellStyleNormal
		{
			get;
			set;
		}

		[Core.Sys.NotNull]
		public Style WorksheetCellStyleNormalReadOnly
		{
			get;
			set;
		}
		#endregion Data Members
	}
}
