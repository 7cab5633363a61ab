/*
 * A WPF view that does the UI-side work for admin report printing whenever its presenter raises an
 * event. It prints tag reports, creates and clears a shared print-settings wrapper, and builds
 * PrintLibOptions. It also renders a batch of reports to temporary PDFs and then lets the user
 * save each one through a save dialog. _printSettings lives from SetupPrintSettingsWrapper until
 * CleanUpPrintSettingsWrapper and is handed by ref to tag-report printing. After a successful
 * print-engine run, its settings are kept and reused for later runs. Initialize must be called
 * before the presenter raises anything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Forms;
using System.Linq;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.Reporting;
using Jalterel.Core.Project.AnswerBase;
using Jalterel.Core.Project.Report;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;
using Core.Sys.NoRes;
using Ixrerio.Rpt.DataParse;
using Ixrerio.UI.PrintLib;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data;
using Jalterel.Core.Report;
using Ixrerio.Busi;
using Ixrerio.UI.Low;
using Ixrerio.Data.Res;
using Ixrerio.Data.ProjDoc;

namespace Ixrerio.UI.Print
{
	public partial class AdmReportView : ControlBase, Core.Sys.Windows.IViewControl<AdmReportPresenter, AdmReportModel>
	{
		private AdmReportPresenter _presenter;

		/// <summary>
		/// Created by SetupPrintSettingsWrapper and set back to null by
		/// CleanUpPrintSettingsWrapper; PrintTagReport reads and may replace it between those two
		/// calls.
		/// </summary>
		private PrintSettingsWrapper _printSettings = null;

		/// <summary>
		/// Stored only when GetPrintLibOptions asks for a signature; CaptureSignature reads it
		/// later to look up the template record.
		/// </summary>
		private string _rptName;

		public PrintLibUI.RefreshAttachedDocsEventHandler RefreshAttachedDocs;

		/// <summary>
		/// Set after the first successful RunPrintEngine and never reset, so every later run in
		/// this view reuses _prevPrintSettings.
		/// </summary>
		private bool _prevPrintedReport;

		private PrintSettingsWrapper _prevPrintSettings;

		/// <summary>
		/// Raised by RefreshXN with a null sender and empty arguments.
		/// </summary>
		internal EventHandler RefreshXactnet;

		public AdmReportView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Sets databindings and DataContext
		/// </summary>
		/// <param name="presenter"></param>
		public void Initialize(AdmReportPresenter presenter)
		{
			_presenter = presenter;
			base.DataContext = presenter;
			_presenter.PrintTagReport += PrintTagReport;
			_presenter.SetupPrintSettingsWrapper += SetupPrintSettingsWrapper;
			_presenter.CleanUpPrintSettingsWrapper += CleanUpPrintSettingsWrapper;
			// The progress handlers are static members of PrintFormView, not instance methods of
			// this view.
			_presenter.AttachProgressHandlers += PrintFormView.AttachProgressHandlers;
			_presenter.DetachProgressHandlers += PrintFormView.DetachProgressHandlers;
			_presenter.GetPrintLibOptions += GetPrintLibOptions;
			_presenter.GetFileNames += GetFileNames;
			_presenter.ExportFiles += ExportFiles;
			_presenter.RefreshXactnet += RefreshXN;
			_presenter.ShowWarning += ShowWarningMessage;
			_admReportSmartList.Initialize(_presenter.ReportSmartListPresenter);
		}

		private void PrintTagReport(PrintFormat format, string filename)
		{
			FrmTagReport tagReport = new FrmTagReport();
			tagReport.Initialize(_presenter.EstData);
			// _printSettings is passed by ref, so whatever settings the print call leaves behind
			// stay in the shared field for later reports in the same batch.
			tagReport.PrintReport(format, filename, false, base.Win32Window, _presenter.EstData.Translator, ref _printSettings, null);
		}

		private void SetupPrintSettingsWrapper(PrintFormat format, int count)
		{
			_printSettings = new PrintSettingsWrapper();
			// Page ranges are disabled only when sending more than one report to a printer. For
			// example, Print with 3 reports gives true, while PDF with 3 reports or Print with 1
			// report gives false.
			_printSettings.DisablePageRange = (format == PrintFormat.Print && count > 1);
		}

		private void CleanUpPrintSettingsWrapper()
		{
			_printSettings = null;
		}

		/// <summary>
		/// Builds options for a single template. A signature handler is attached only when getSig
		/// is true, and in that case rptName is kept for CaptureSignature.
		/// </summary>
		private PrintLibOptions GetPrintLibOptions(PrintFormat format, bool getSig, ParseTemplate template, string uiCulture, string rptName, bool usePrintSet)
		{
			PrintLibOptions options = new PrintLibOptions(new[] { template }, _presenter.EstData.Xm8State, uiCulture);
			SignatureHandler signatureHandler = null;
			if (getSig)
			{
				signatureHandler = CaptureSignature;
				_rptName = rptName;
			}
			options.Format = format;
			options.WindowOwner = this;
			options.PreviewHandler = PrintLibUI.PrintPreview;
			options.PrinterHandler = PrintLibUI.PrintToPrinter;
			options.ErrorHandler = PrintLibUI.ErrorMessage;
			options.InfoHandler = PrintLibUI.InfoMessage;
			options.SignatureHandler = signatureHandler;
			return options;
		}

		/// <summary>
		/// Does nothing unless estimate data exists, a report name was stored and the presenter
		/// finds a template for it. The "as" casts pass null for arguments of other types.
		/// </summary>
		private void CaptureSignature([NotNull] object frmPreview, [NotNull] object projAB)
		{
			ReportTemplateRec template;
			if (_presenter.EstData != null && !string.IsNullOrEmpty(_rptName) && _presenter.GetReportTemplateRec(_rptName, out template))
			{
				PrintLibUI.CaptureSignature(_presenter.EstData, frmPreview as FrmPreview, projAB as ProjAB, template, base.Win32Window, RunDataEngine, RefreshAttachedDocs, false);
			}
		}

		/// <summary>
		/// Adapts the print library's callback shape: only the document's report name goes to the
		/// presenter's data engine.
		/// </summary>
		private bool RunDataEngine([NotNull] ReportDocExt rptDocExt, out ParseTemplate resultTemplate)
		{
			return _presenter.RunDataEngine(rptDocExt.ReportName, out resultTemplate);
		}

		/// <summary>
		/// Returns one path per input report, in the same order. A report that fails to render gets
		/// "". A path that fails the temp-directory check leaves its entry null. For example, "Foo"
		/// targets TempPath\foo.pdf.
		/// </summary>
		private string[] GetFileNames(string[] rpts, Dictionary<string, string> ht)
		{
			string[] fileNames = new string[rpts.Length];
			EstData estData = _presenter.EstData;
			string genReportName = null;
			for (int i = 0; i < rpts.Length; i++)
			{
				string reportName = rpts[i];
				string fileName = Path.Combine(Paths.TempPath, reportName.ToLower() + ".pdf");
				if (DirectoryUtilities.IsSafeDirectory(fileName, Paths.TempPath))
				{
					// The final-draft report is found by comparing against the name ReportUtils
					// derives from the state and the project profile code. It is generated
					// directly, while every other report goes through ExportTempReportFile.
					if (reportName == Ixrerio.Rpt.DataParse.ReportUtils.GetFinalDraftName(estData.Xm8State, ((ProjectDoc)estData.EstimateDoc).Info.ProfileCode, out genReportName))
					{
						if (PrintLibUI.GenerateReport(estData, reportName, null, true, true, PrintFormat.PDF, base.Win32Window, fileName, false, Cultures.Current, null))
						{
							fileNames[i] = fileName;
						}
						else
						{
							fileNames[i] = "";
						}
					}
					else if (ExportTempReportFile(fileName, reportName, null))
					{
						fileNames[i] = fileName;
					}
					else
					{
						// ht is read with the Dictionary indexer, so it must hold a display name
						// for any report whose export returns false.
						ShowMessage(MessageType.Info, RS.XC_NO_PAGES_W_REPORT(ht[reportName]));
						fileNames[i] = "";
					}
				}
				// Pumps WinForms messages after each report so the window keeps responding during
				// a long batch.
				System.Windows.Forms.Application.DoEvents();
			}
			return fileNames;
		}

		/// <summary>
		/// An empty path returns false. The "TAG" report is printed through FrmTagReport and counts
		/// as success without checking a result. Any other report must pass the data engine before
		/// the print engine runs.
		/// </summary>
		private bool ExportTempReportFile(string printFile, string reportName, string currentUICulture)
		{
			if (printFile.Length == 0)
			{
				return false;
			}
			bool result = false;
			if (reportName == "TAG")
			{
				FrmTagReport frmTagReport = new FrmTagReport();
				frmTagReport.Initialize(_presenter.EstData);
				// A local settings variable keeps this export from touching the shared
				// _printSettings.
				PrintSettingsWrapper printSettings = null;
				frmTagReport.PrintReport(PrintFormat.PDF, printFile, _presenter.MergeToPdf, this, _presenter.EstData.Xm8State.Translator, ref printSettings, currentUICulture);
				result = true;
			}
			else if (_presenter.RunDataEngine(reportName, out ParseTemplate resultTemplate))
			{
				result = RunPrintEngine(PrintFormat.PDF, printFile, resultTemplate, currentUICulture);
			}
			return result;
		}

		/// <summary>
		/// A null template gives false. After any earlier success, the settings captured from that
		/// run are passed in again.
		/// </summary>
		private bool RunPrintEngine(PrintFormat format, string printFileName, ParseTemplate resultTemplate, string currentUICulture)
		{
			if (resultTemplate == null)
			{
				return false;
			}
			PrintLibOptions options = new PrintLibOptions(new[] { resultTemplate }, _presenter.EstData.Xm8State, currentUICulture);
			options.Format = format;
			options.WindowOwner = this;
			options.ErrorHandler = PrintLibUI.ErrorMessage;
			options.InfoHandler = PrintLibUI.InfoMessage;
			options.PrinterHandler = PrintLibUI.PrintToPrinter;
			options.PreviewHandler = PrintLibUI.PrintPreview;
			if (_prevPrintedReport)
			{
				options.PrintSettings = _prevPrintSettings;
			}
			bool success = Ixrerio.Rpt.DataParse.PrintLib.RunPrintEngine(options, printFileName);
			if (success)
			{
				_prevPrintedReport = true;
				// The "as" cast stores null if the engine left settings of another type.
				_prevPrintSettings = (options.PrintSettings as PrintSettingsWrapper);
			}
			return success;
		}

		/// <summary>
		/// Only files that still exist are offered. Each temp file is deleted after its prompt,
		/// whether the user saved or cancelled.
		/// </summary>
		private void ExportFiles(string[] fileNames)
		{
			string[] existingFiles = fileNames.Where(File.Exists).ToArray();
			foreach (string fileName in existingFiles)
			{
				SaveFileDialog saveFileDialog = new SaveFileDialog();
				saveFileDialog.CheckFileExists = false;
				saveFileDialog.CheckPathExists = false;
				saveFileDialog.AddExtension = true;
				saveFileDialog.Filter = GetFileFilter(fileName);
				// The suggested name is the temp file's own name in lower case.
				saveFileDialog.FileName = new FileInfo(fileName).Name.ToLower();
				if (WrappedFileDialog.ShowModal(base.Win32Window, saveFileDialog) == System.Windows.Forms.DialogResult.OK)
				{
					string targetFile = saveFileDialog.FileName;
					// An existing target is deleted first. If that fails, the temp file is
					// removed, the user is told, and the loop ends, leaving the rest of the files
					// in temp.
					if (File.Exists(targetFile))
					{
						try
						{
							File.Delete(targetFile);
						}
						catch
						{
							File.Delete(fileName);
							ShowMessage(MessageType.Info, RS.DATA_TRANS_ITEM_IN_USE(targetFile), new MessageBoxInfo
							{
								Owner = this
							});
							return;
						}
					}
					File.Copy(fileName, targetFile, overwrite: true);
				}
				File.Delete(fileName);
			}
		}

		/// <summary>
		/// Matching is case-sensitive on the extension including its dot. The files made by
		/// GetFileNames are lower-cased, so ".pdf" matches there.
		/// </summary>
		private string GetFileFilter(string file)
		{
			switch (Path.GetExtension(file))
			{
			case ".doc":
			case ".docm":
			case ".docx":
			case ".dot":
			case ".dotx":
				return RS.WORD_FILE_FILTER;
			case ".xls":
			case ".xlsm":
			case ".xlsx":
			case ".xlt":
			case ".xltx":
				return RS.EXCEL_FILE_FILTER;
			case ".pdf":
				return Jalterel.Core.ResourceStrings.Data.RS.PRINT_UI_PDF;
			default:
				return RS.PRINT_UI_ALL_FILE_FILTER;
			}
		}

		private void RefreshXN()
		{
			// The null-conditional invoke makes this a no-op when nothing is subscribed.
			this.RefreshXactnet?.Invoke(null, EventArgs.Empty);
		}

		/// <summary>
		/// Cleanup the control
		/// </summary>
		public override void CleanUpControl()
		{
			if (_presenter != null)
			{
				// The presenter cleans up before its handlers are detached.
				_presenter.CleanUp();
				_presenter.PrintTagReport -= PrintTagReport;
				_presenter.SetupPrintSettingsWrapper -= SetupPrintSettingsWrapper;
				_presenter.CleanUpPrintSettingsWrapper -= CleanUpPrintSettingsWrapper;
				_presenter.AttachProgressHandlers -= PrintFormView.AttachProgressHandlers;
				_presenter.DetachProgressHandlers -= PrintFormView.DetachProgressHandlers;
				_presenter.GetPrintLibOptions -= GetPrintLibOptions;
				_presenter.GetFileNames -= GetFileNames;
				_presenter.ExportFiles -= ExportFiles;
				_presenter.RefreshXactnet -= RefreshXN;
			}
			base.CleanUpControl();
		}

		private void ShowWarningMessage(string messageArg)
		{
			// Warnings are owned by this control so they appear over it.
			ShowMessage(MessageType.Warning, messageArg, new MessageBoxInfo
			{
				Owner = this
			});
		}
	}
}
