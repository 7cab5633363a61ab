/*
 * Creates text cells for the inventory grid. Add rows are blanked in every column except the
 * category and selection columns, and detached-note rows are blanked entirely. Other rows take the
 * base element and, when it is a TextBlock, add bold and underline bindings driven by the row's
 * IsBold and IsUnderline, word-ellipsis trimming, and reformatting of numeric text with the
 * column's StringFormat.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Core.UI.Converters;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Ixrerio.MP.EWD.Model.XactContents;

namespace Ixrerio.UI.EWD.XactContents.InventoryGrid
{
	public class InventoryGridColumn : GridViewDataColumn
	{
		/// <summary>
		/// The distinct-value filter list is turned off and custom sorting is turned on for every
		/// column of this type.
		/// </summary>
		public InventoryGridColumn()
		{
			ShowDistinctFilters = false;
			IsCustomSortingEnabled = true;
		}

		public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
		{
			if (dataItem == null)
				return null;

			var row = dataItem as InventoryGridRow;
			if (
				(row.IsAddRow && cell.Column.UniqueName != "_catColumn" && cell.Column.UniqueName != "_selColumn")
				|| row.IsDetachedNote)
			{
				var cellContent = cell.Content as TextBlock;
				if (cellContent == null)
					return new TextBlock();
				cellContent.Text = string.Empty;
				return cellContent;
			}
			var result = base.CreateCellElement(cell, dataItem);

			var textBlock = result as TextBlock;
			if (textBlock != null)
			{
				var fontWeightBinding = new Binding("IsBold");
				fontWeightBinding.Converter = new BoolToBoldConverter();
				textBlock.SetBinding(TextBlock.FontWeightProperty, fontWeightBinding);

				textBlock.TextTrimming = TextTrimming.WordEllipsis;

				var decorationsBinding = new Binding("IsUnderline");
				decorationsBinding.Converter = new BoolToUnderlineConverter();
				textBlock.SetBinding(TextBlock.TextDecorationsProperty, decorationsBinding);

				// Runs once when the element is created. Example: with format "{0:N2}", the text
				// "1234.5" parses to 1234.5 and becomes "1,234.50" under an invariant-style
				// culture; text that does not parse is left as it is.
				if (DataMemberBinding != null && !string.IsNullOrEmpty(DataMemberBinding.StringFormat))
				{
					double db = 0;
					if (double.TryParse(textBlock.Text, out db))
					{
						string str = string.Format(DataMemberBinding.StringFormat, db);
						textBlock.Text = str;
					}
				}
			}

			return result;
		}
	}
}
