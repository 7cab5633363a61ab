/*
 * Grid data row whose cells are SizeableDataCell instances; CreateInstance keeps that row type
 * when a row is made from this one as a template.
 */
using Xceed.Grid;

namespace Sketch.UI.Controls
{
	public class SizeableDataRow : DataRow
	{
		public SizeableDataRow() : base() { }
		public SizeableDataRow(SizeableDataRow row) : base(row) { }
		public SizeableDataRow(RowSelector rs) : base(rs) { }

		protected override Row CreateInstance()
		{
			return new SizeableDataRow(this);
		}

		protected override Cell CreateCell(Column parentColumn)
		{
			return new SizeableDataCell(parentColumn);
		}

	}
}
