/*
 * Extends IBaseGridData so implementers supply a ContextMenu for a row and column.
 */
using System.Windows.Forms;

namespace XV.UI.Residential
{
	public interface IPowerGridData : IBaseGridData
	{
		ContextMenu GetCellMenu(System.Data.DataRow row, System.Data.DataColumn column, System.Data.DataColumn[] columns);
	}
}
