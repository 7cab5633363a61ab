/*
 * Turns ExcelData sections into a document of worksheets, rows and cells, one worksheet per
 * section. Rows are stored in this order: an optional header row, one row per grid row, and an
 * optional total row. Format, alignment and decimals come from each column's info.
 */
using System;
using Core.Sys;

namespace Core.Data {
	[ClassCertified(NoMonetaryCalculations = true)]
	public class ExcelReportDoc : XactDoc {
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EXCEL_REPORT");

		private ExcelWorkSheetsDoc _sections;

		public ExcelReportDoc() : base(TAG_NAME) { }
		public ExcelReportDoc([NotNull] ExcelReportDoc peer) : base(peer) { }

		/// <summary>
		/// Each section must have at least as many ColumnInfo entries as grid columns, because grid
		/// column c is looked up as ColumnInfo[c].
		/// </summary>
		public ExcelReportDoc (ExcelData[] data) : base(TAG_NAME) {
			foreach (ExcelData sec in data) {
				ExcelWorksheetDoc xwsec = new ExcelWorksheetDoc();
				ExcelRowDoc hdrrow = new ExcelRowDoc(); hdrrow.IsHeaderRow = true;
				ExcelRowDoc totrow = new ExcelRowDoc(); totrow.IsTotalRow = true;
				bool hashdr = false, hastot = false;

				int colCnt = sec.ColumnInfo.Count;
				for (int c = 0; c < colCnt; ++c) {
					ExcelColInfo colinfo = sec.ColumnInfo[c];
					
					ExcelCellDoc hdrcell = new ExcelCellDoc();
					hdrcell.Alignment = colinfo.ColumnAlignment;
					hdrcell.Format = CellFormatType.String;
					hdrcell.Value = colinfo.ColHeading;
					hdrcell.Column = c;

					// The header row is kept only if at least one column heading is non-empty.
					if (!hashdr && colinfo.ColHeading.Length > 0) hashdr = true;

					hdrrow.Cells.Add(hdrcell);

					ExcelCellDoc totcell = new ExcelCellDoc();
					totcell.Alignment = colinfo.ColumnAlignment;
					totcell.Format = ExcelFormatToCellFormat(colinfo.FieldFormat.FormatType);
					totcell.Value = colinfo.TotalValue;
					// Every column gets a total cell so that positions stay aligned. Columns that
					// are not totalled get a cell with HideValue set.
					totcell.HideValue = !colinfo.Total;
					totcell.Column = c;
					if (!hastot) hastot = colinfo.Total;

					totrow.Cells.Add(totcell);
				}

				// The header row is added before the data rows, so it comes first in the sheet.
				if (hashdr)
					xwsec.Rows.Add(hdrrow);

				int rowCnt = ((object[,]) sec.GridData).GetLength(0);
				int cellCnt = ((object[,]) sec.GridData).GetLength(1);
				object[,] gridData = sec.GridData;
				for (int r = 0; r < rowCnt; ++r) {
					ExcelRowDoc datarow = new ExcelRowDoc();

					for (int c = 0; c < cellCnt; ++c) {
						object val = gridData[r, c];
						// Null grid entries produce no cell, so a data row can be sparse. Column
						// records the real position, and a row whose entries are all null is still
						// added, with no cells.
						if (val == null) continue;

						ExcelCellDoc datacell = new ExcelCellDoc();
						datacell.Column = c;
						datacell.Value = val;
						// This runs after Value, so the column's format replaces the one the Value
						// setter derived. Only byte[] values keep Image.
						datacell.Format = val is byte[] ? CellFormatType.Image : ExcelFormatToCellFormat(sec.ColumnInfo[c].FieldFormat.FormatType);
						datacell.Alignment = sec.ColumnInfo[c].ColumnAlignment;
						datacell.DecimalPlaces = sec.ColumnInfo[c].FieldFormat.DecimalPlaces;
						datacell.Div100 = sec.ColumnInfo[c].FieldFormat.Div100;

						datarow.Cells.Add(datacell);
					}

					xwsec.Rows.Add(datarow);
				}

				if (hastot)
					xwsec.Rows.Add(totrow);

				Sections.Add(xwsec);
			}
		}

		/// <summary>
		/// Maps the matching names one to one. Any type not listed falls back to General.
		/// </summary>
		private CellFormatType ExcelFormatToCellFormat(ExcelFormatType type) {
			if (type == ExcelFormatType.Number)
				return CellFormatType.Number;
			else if (type == ExcelFormatType.Percentage)
				return CellFormatType.Percentage;
			else if (type == ExcelFormatType.Currency)
				return CellFormatType.Currency;
			else if (type == ExcelFormatType.Date)
				return CellFormatType.Date;
			else if (type == ExcelFormatType.String)
				return CellFormatType.String;
			else if (type == ExcelFormatType.Image)
				return CellFormatType.Image;
			else
				return CellFormatType.General;
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// Created on first use with this report as parent. The setter copies the given container
		/// into that instance through Assign and does not replace it.
		/// </summary>
		[NotNull] public ExcelWorkSheetsDoc Sections { get { return _sections ?? (_sections = new ExcelWorkSheetsDoc(this)); } set { Sections.Assign(value); } }

		protected override void DestroySubElements() {
			base.DestroySubElements();
			// Clearing the cached container makes the next Sections access create a new one.
			_sections = null;
		}
	}
}
