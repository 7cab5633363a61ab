/*
 * Copies estimate reports into a folder named in an INI file, but only when the estimate's state
 * allows auto-export. ExportCustomerCopy fetches the last customer-copy attachment, and
 * ExportPaymentTrackerWorkSheet unzips the first entry of one zipped worksheet report. Each checks
 * the availability flag and the export folder first, then hands its bytes to WriteFile. WriteFile
 * prefixes the project code, adds a counter until the name is free, and shows write failures in a
 * message box.
 */
using Core.Sys;
using Core.Sys.NoRes;
using Core.Sys.Zip;
using System;
using System.IO;
using System.Linq;
using Jalterel.Core.Project;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
// XactZip stands in Core.Sys and Core.Sys.Zip (Core.Sys's reads an entry by index); Xm8State.IsAvailable takes Core.Interface.ITables's AvailableEnum.
using XactZip = Core.Sys.XactZip;
using AvailableEnum = Core.Interface.ITables.AvailableEnum;

namespace Ixrerio.Rpt.DataParse
{
	public class ExportReports
	{
		private const string INI_FILE = "C:\\Program Files\\LRSDMON\\lrsdmon.ini";
		private const string INI_KEY = "mondir_1";

		/// <summary>
		/// Takes the key from the first section that holds it; a failed load, a missing or empty
		/// value, or a folder that doesn't exist all return false.
		/// </summary>
		private static bool FindExportPath(out string exportPath)
		{
			IniFile iniFile = new IniFile(INI_FILE);
			string value = "";
			exportPath = "";
			string loadError;
			string comment = null;
			if (iniFile.Load(out loadError, false, true))
			{
				foreach (IniFile.Section section in iniFile.Sections)
				{
					if (!iniFile.GetValue(section.Name, INI_KEY, ref value, out comment))
					{
						continue;
					}
					exportPath = value;
					break;
				}
			}
			if (string.IsNullOrEmpty(exportPath))
			{
				return false;
			}
			return Directory.Exists(exportPath);
		}

		private static bool AutoExportReports(EstData estData)
		{
			return estData.Xm8State.IsAvailable(AvailableEnum.AutoExportReports);
		}

		public static void ExportCustomerCopy(EstData estData)
		{
			string exportPath;
			if (estData.EstimateDoc.AttachedDocs.Any<AttachedDocument>() && AutoExportReports(estData) && FindExportPath(out exportPath))
			{
				string projCode = estData.EstimateDoc.Info.ProjCode;
				// The last matching entry in list order is chosen, and null if there is none.
				AttachedDocument attachedDoc = estData.EstimateDoc.AttachedDocs.LastOrDefault<AttachedDocument>((AttachedDocument doc) => doc.MemorializedType == MemorializedTypeEnum.CUSTOMER_COPY);
				if (attachedDoc != null && !string.IsNullOrEmpty(attachedDoc.Filename) && attachedDoc.MemorializedType == MemorializedTypeEnum.CUSTOMER_COPY)
				{
					// The attachment path provider is read only when a file is created, which GetExistingAttachmentFile never does.
					estData.GetAttachment(attachedDoc.GetExistingAttachmentFile(null), (byte[] bytes) => ExportReports.WriteFile(bytes, exportPath, attachedDoc.Filename, projCode));
				}
			}
		}

		public static void ExportPaymentTrackerWorkSheet(byte[] bytes, string reportName, EstData estData)
		{
			// Only this one report name is exported, and only when it is online.
			if (estData.Xm8State.IsXactContentsOnline && reportName == "PMT_TRACKER_WORKSHEET_PSP_2T" && bytes != null && AutoExportReports(estData) && ExportReports.FindExportPath(out string exportPath))
			{
				XactZip xactZip = new XactZip();
				if (xactZip.Load(bytes, out string loadError))
				{
					// Only the entry at index 0 is written; its own name is discarded in favour of
					// a resource string.
					byte[] fileBytes = xactZip.ReadFile(0, out string fileName);
					ExportReports.WriteFile(fileBytes, exportPath, Jalterel.Core.ResourceStrings.Report.RS.RES_TOK_20756, estData.EstimateDoc.Info.ProjCode);
				}
			}
		}

		private static void WriteFile([NotNull] byte[] bytes, [NotNull] string exportPath, [NotNull] string reportName, [NotNull] string estName)
		{
			string extension;
			string fileNameWithoutExtension;
			// The report's own extension is kept; a name without one is written as PDF.
			if (Path.HasExtension(reportName))
			{
				extension = Path.GetExtension(reportName);
				fileNameWithoutExtension = Path.GetFileNameWithoutExtension(reportName);
			}
			else
			{
				extension = ".pdf";
				fileNameWithoutExtension = reportName;
			}
			if (fileNameWithoutExtension != null)
			{
				string baseName = fileNameWithoutExtension.Replace(' ', '_');
				string candidateName = baseName;
				bool exists = true;
				int counter = 1;
				string filePath = "";
				// For project "P1" and report "My Sheet", this tries P1_My_Sheet.pdf, then
				// P1_My_Sheet_1.pdf, P1_My_Sheet_2.pdf and so on; checked arithmetic throws rather
				// than wrapping the counter.
				while (exists)
				{
					filePath = Path.Combine(exportPath, string.Format("{0}_{1}{2}", estName, candidateName, extension));
					exists = File.Exists(filePath);
					if (!exists)
					{
						continue;
					}
					int current = counter;
					counter = checked(current + 1);
					candidateName = string.Format("{0}_{1}", baseName, current);
				}
				try
				{
					File.WriteAllBytes(filePath, bytes);
				}
				catch (Exception exception)
				{
					// Write errors are caught, and the message is queued on the dispatcher, so the
					// caller carries on without an exception.
					string message = Ixrerio.Data.Res.RS.AUTO_EXPORT_REPORTS_ERROR(reportName);
					DispatcherManager.BeginInvoke(() => System.Windows.MessageBox.Show(string.Format("{0}. {1}", message, exception.Message)));
				}
			}
		}
	}
}
