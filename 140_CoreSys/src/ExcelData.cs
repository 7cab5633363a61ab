/*
 * Holds a two-dimensional grid of cell values together with optional per-column settings.
 */
using System.Collections.Generic;
using Core.Sys.NoRes;

namespace Core.Sys
{
	public class ExcelData
	{
		[NotNull]
		private readonly object[,] _gridData;
		[CanBeNull]
		private List<ExcelColInfo> _columnInfo;

		public ExcelData([NotNull] object[,] gridData, [CanBeNull] List<ExcelColInfo> colInfo)
		{
			_gridData = gridData;
			_columnInfo = colInfo;
		}

		[NotNull]
		public object[,] GridData { get { return _gridData; } }
		[CanBeNull]
		public List<ExcelColInfo> ColumnInfo { get { return _columnInfo; } }
		/// <summary>
		/// Replaces any existing column list with an empty one whose capacity is numCols; its Count
		/// stays 0 until columns are added.
		/// </summary>
		public void SetColumnInfo(int numCols)
		{
			_columnInfo = new List<ExcelColInfo>(numCols);
		}
	}
}
