/*
 * A WPF view for attached documents that answers presenter requests with UI and print-library
 * work. Initialize wires the embedded smart list, sets the DataContext and subscribes handlers for
 * generating report PDFs, printing a PDF, showing messages, picking files and choosing a save
 * folder. It then tells the presenter it is ready. OnDetachEvents removes the same five handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Forms;
using Core.Sys;
using Core.Sys.Windows;
using Core.UI;
using Core.UI.Extended;
using Core.UI.Reporting;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.Res;
using Ixrerio.MP.Print.Model;
using Ixrerio.MP.Print.Presenter;
using Ixrerio.UI.PrintLib;

namespace Ixrerio.UI.Print
{
	public partial class AttachedDocumentsView : ControlBase, Core.Sys.Windows.IViewControl<AttachedDocumentsPresenter, AttachedDocumentsModel>
	{
		private AttachedDocumentsPresenter _presenter;

		public AttachedDocumentsView()
		{
			InitializeComponent();
		}

		public void Initialize(AttachedDocumentsPresenter presenter)
		{
			// A null presenter is ignored silently: nothing is wired and _presenter stays null.
			if (presenter != null)
			{
				_smartListView.Initialize(presenter.SmartListPresenter);
				_presenter = presenter;
				base.DataContext = presenter;
				_presenter.GenerateReport += GenerateReport;
				_presenter.PrintPdf += PrintPdf;
				_presenter.ShowMessage += base.ShowMessage;
				_presenter.ShowOpenFileDialog += ShowOpenFileDialog;
				_presenter.GetSaveFolder += GetSaveFolder;
				// Called after every handler is attached, so requests raised during initialization
				// are handled.
				presenter.Initialized();
			}
		}

		protected override void OnDetachEvents()
		{
			_presenter.GenerateReport -= GenerateReport;
			_presenter.PrintPdf -= PrintPdf;
			_presenter.ShowMessage -= base.ShowMessage;
			_presenter.ShowOpenFileDialog -= ShowOpenFileDialog;
			_presenter.GetSaveFolder -= GetSaveFolder;
			base.OnDetachEvents();
		}

		/// <summary>
		/// Calls onComplete only when the user confirms and each chosen file's type appears among
		/// the types parsed from the filter. If files were chosen but failed validation, an error
		/// is shown. A cancel with nothing chosen shows nothing.
		/// </summary>
		private void ShowOpenFileDialog(string extensionFilters, Action<IEnumerable<string>> onComplete)
		{
			Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
			openFileDialog.Filter = extensionFilters;
			openFileDialog.Multiselect = true;
			bool? dialogResult = openFileDialog.ShowDialog();
			if (dialogResult.HasValue && dialogResult.Value)
			{
				if (FileFilterUtils.ValidateFileType(from f in openFileDialog.FileNames
					select new FileInfo(f), FileFilterUtils.ParseFileTypesFromFileDialogFilter(openFileDialog.Filter)))
				{
					SysAction.RunAction(onComplete, openFileDialog.FileNames);
					return;
				}
			}
			if (openFileDialog.FileNames.Any())
			{
				MessageBoxNew.Show(MessageType.Error, RS.UNSUPPORTED_FILE_FORMAT, new MessageBoxInfo
				{
					Owner = this
				});
			}
		}

		private void PrintPdf(string filename)
		{
			// The preview form is disposed right after PrintAll returns.
			using (FrmPreview frmPreview = new FrmPreview())
			{
				frmPreview.Init(_presenter.EstData.Xm8State, filename, "", zoomToFit: true, continuousPages: false);
				frmPreview.PrintAll(true, false);
			}
		}

		private bool GenerateReport(string rptName, string filename, EstData estData)
		{
			return PrintLibUI.GenerateReport(estData, rptName, null, true, true, PrintFormat.PDF, base.Win32Window, filename, false, Cultures.Current, null);
		}

		/// <summary>
		/// Returns the chosen folder with a trailing backslash, so C:\Out becomes C:\Out\; returns
		/// "" on cancel. A non-empty last value is preselected.
		/// </summary>
		private string GetSaveFolder(string last)
		{
			using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
			{
				folderBrowserDialog.ShowNewFolderButton = true;
				if (!string.IsNullOrEmpty(last))
				{
					folderBrowserDialog.SelectedPath = last;
				}
				if (folderBrowserDialog.ShowDialog(base.Win32Window) == System.Windows.Forms.DialogResult.OK)
				{
					string selectedPath = folderBrowserDialog.SelectedPath;
					if (selectedPath.Length > 0 && selectedPath[selectedPath.Length - 1] != '\\')
					{
						selectedPath += "\\";
					}
					return selectedPath;
				}
			}
			return "";
		}
	}
}
