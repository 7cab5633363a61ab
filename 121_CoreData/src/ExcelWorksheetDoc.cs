/*
 * One worksheet holding its rows, plus version and coverage attributes. These include separate
 * IsNull flags next to CoverageID. It can also be built straight from a two-dimensional object
 * array.
 */
using Core.Sys;

namespace Core.Data {
	public class ExcelWorksheetDoc : XactDocContained {
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EXCEL_WORKSHEET");

		internal static readonly XMLTag ATTR_VERSION_IS_NULL =		XMLTagStrings.GetTag("versionIsNull");
		internal static readonly XMLTag ATTR_COVERAGE_ID_IS_NULL =	XMLTagStrings.GetTag("coverageIDIsNull");
		internal static readonly XMLTag ATTR_COVERAGE_ID =			XMLTagStrings.GetTag("coverageID");

		private ExcelRowsDoc _rows;
		
		public ExcelWorksheetDoc() : base(TAG_NAME) { }
		public ExcelWorksheetDoc([NotNull] ExcelWorksheetDoc peer) : base((XactDocContained)peer) { }

		/// <summary>
		/// Unlike the report builder, this adds a cell for every array entry, so no row is sparse.
		/// A null entry still gets a cell with only Column set, because the Value setter ignores
		/// null. Each cell's Format follows the type of its value.
		/// </summary>
		public ExcelWorksheetDoc([NotNull] object[,] data, bool hasHeader) : base(TAG_NAME) {
			int rowCount = data.GetLength(0), colCount = data.GetLength(1);
			for (int r = 0; r < rowCount; r++) {
				ExcelRowDoc row = new ExcelRowDoc();
				// With hasHeader false, IsHeaderRow is never written for any row.
				if (hasHeader) row.IsHeaderRow = (r == 0);
				for (int c = 0; c < colCount; c++) {
					ExcelCellDoc cell = new ExcelCellDoc();
					cell.Value = data[r, c];
					cell.Column = c;
					row.Cells.Add(cell);
				}
				Rows.Add(row);
			}
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// Created lazily with this worksheet as parent. Assigning copies into the existing
		/// container.
		/// </summary>
		[NotNull] public ExcelRowsDoc Rows { get { return _rows ?? (_rows = new ExcelRowsDoc(this)); } set { Rows.Assign(value); } }

		protected override void DestroySubElements() {
			base.DestroySubElements();
			_rows = null;
		}

		public bool VersionIsNull {
			get { return ReadBool(ATTR_VERSION_IS_NULL); }
			set { Write(ATTR_VERSION_IS_NULL, value); }
		}
		public bool CoverageIDIsNull {
			get { return ReadBool(ATTR_COVERAGE_ID_IS_NULL); }
			set { Write(ATTR_COVERAGE_ID_IS_NULL, value); }
		}
		public int CoverageID {
			get { return ReadInt(ATTR_COVERAGE_ID); }
			set { Write(ATTR_COVERAGE_ID, value); }
		}
	}
}
