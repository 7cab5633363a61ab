/*
 * Drives an Excel instance used for template editing through _excelApp. It inserts token
 * placeholders into the active cell, opens the instructions template read-only or adds a blank
 * workbook when that file is absent, and quits Excel and raises AppClosed when the last workbook
 * is about to close. COM failures are caught and either returned as a reason string or written to
 * the log.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Core.Data;
using Excel = Microsoft.Office.Interop.Excel;
using Ixrerio.Busi;

namespace Ixrerio.Rpt.ProjAB
{
	public class ExcelTemplateController : IOfficeTemplateController
	{
		const string IXRERIO_EXCEL_WINDOW_NAME = "Jalterel Excel Editor";
		const string EXCEL_INSTRUCTIONS_TEMPLATE_NAME = "IXRERIO EXCEL MODULE.xlt";

		Excel.Application _excelApp;

		public event EventHandler AppClosed;

		public bool InsertTokenPlaceholder(string tokenName, out string reason)
		{
			reason = string.Empty;
			var result = false;

			try
			{
				// The placeholder is appended to the cell's current value, so existing text is
				// kept; if no cell is found the result is false with an empty reason.
				var cell = GetActiveCell();
				if (cell != null) {
					cell.Value2 = cell.Value2 + OfficeBusi.BuildTokenPlaceholder(tokenName);
					result = true;
				}
			}
			catch (COMException)
			{
				reason = Ixrerio.Data.Res.RS.OFFICE_TOKEN_INSERTION_FAILURE;
			}

			return result;
		}

		static void OpenInstructionsTemplate(Excel.Application excelApp)
		{
			var path = Path.Combine(Paths.OfficeTemplatesPath, EXCEL_INSTRUCTIONS_TEMPLATE_NAME);

			object missingObj = System.Reflection.Missing.Value;

			if (File.Exists(path))
			{
				try
				{
					// Arguments are UpdateLinks false, ReadOnly true and AddToMru false. Errors
					// below are only logged, so callers cannot tell whether a workbook opened.
					excelApp.Workbooks.Open(path, false, true, missingObj, missingObj, missingObj,
						missingObj, missingObj, missingObj, missingObj, missingObj, missingObj,
						false, missingObj, missingObj);
				}
				catch (System.Runtime.InteropServices.COMException ex)
				{
					//We're finished here - but we need to do something with Err
					//At least log it...That will help us find issues late if any
					Log.WriteLog(string.Format("COM error {1} opening blank Word File: {0}", ex.Message, ex.ErrorCode));
				}
			}
			else
			{
				try
				{
					AddBlankWorkbook(excelApp);
				}
				catch (System.Runtime.InteropServices.COMException ex)
				{
					//We're finished here - but we need to do something with Err
					//At least log it...That will help us find issues late if any
					Log.WriteLog(string.Format("COM error {1} opening blank Word File: {0}", ex.Message, ex.ErrorCode));
				}
			}
		}

		static void AddBlankWorkbook(Excel.Application excelApp)
		{
			object missingObj = System.Reflection.Missing.Value;

			excelApp.Workbooks.Add(missingObj);
		}

		private void _excelApp_WorkbookBeforeClose(Excel.Workbook Wb, ref bool Cancel)
		{
			// A count of one or less means the workbook now closing is the last, so Excel quits
			// before subscribers are notified; Cancel is never set.
			if (_excelApp.Workbooks.Count <= 1)
			{
				_excelApp.Quit();

				var del = AppClosed;
				if (del != null) 
					del.Invoke(this, new EventArgs());
			}
		}

		Excel.Range GetActiveCell()
		{
			try
			{
				var cell = _excelApp.ActiveCell;
				return cell;
			}
			catch (Exception)
			{
				// When reading ActiveCell throws, the fallback is cell A1 of the active worksheet,
				// or null when the active sheet is not a worksheet.
				var sheet = _excelApp.ActiveSheet as Excel.Worksheet;
				return (sheet != null) ? sheet.Cells[1, 1] as Excel.Range : null;
			}
		}
	}
}
