/*
 * Hosts the report inputs control and a browser that previews the rendered HTML. PdfPath, set by
 * the reports context, names the rendered PDF; the inputs' Open and Save events open that file in
 * the default viewer or copy it to a user-chosen location. While PdfPath is None, both actions do
 * nothing.
 */
using System;
using System.IO;
using System.Windows.Controls;
using Microsoft.Win32;
using Core.Sys.Functional;
using Ixrerio.Rpt.DataParse.JalterelReports;
using Ixrerio.UI.EW.JalterelReports.ViewModels;

namespace Ixrerio.UI.EW.JalterelReports.Views
{
	/// <summary>
	/// This view contains a Report viewer and a Report inputs user control
	/// </summary>
	public partial class ReportContainer : UserControl
	{
		internal Option<string> PdfPath { get; set; } = Option<string>.None();
		
		public ReportContainer()
		{
			InitializeComponent();
			_reportInputs.OpenClicked += Handle_OpenClicked;
			_reportInputs.SaveClicked += OpenSaveDialog;
		}
		
		private void OpenSaveDialog()
		{
			// Runs once when a PDF path is present, and not at all otherwise.
			foreach (var sourcePath in PdfPath.AsIEnumerable())
			{
				var dialog = new SaveFileDialog
				{
					FileName = "JalterelReport.pdf",
					Filter = "(.pdf)|*.pdf"
				};
				
				if (dialog.ShowDialog() == true)
				{
					try {
						// Overwrites the target; any copy failure is reported to the user.
						File.Copy(sourcePath, dialog.FileName, true);
					} catch (Exception exception) {
						Core.UI.MessageBoxNew.Warning(this, exception.Message);
					}
				}
			}
		}
		
		private void Handle_OpenClicked()
		{
			foreach (var pdfPath in PdfPath.AsIEnumerable())
				System.Diagnostics.Process.Start(pdfPath);
		}

		internal void UpdateHtmlDocument(string htmlPath)
		{
			// A path that the Uri constructor rejects, or any failure while setting the browser
			// source, is written to the console, and the browser keeps its previous page.
			try
			{
				var htmlUri = new Uri(htmlPath);
				UpdateHtmlDocument(htmlUri);
			}
			catch (Exception exception)
			{
				Console.WriteLine(exception);
			}
		}

		internal void UpdateHtmlDocument(Uri htmlUri)
		{
			// A null Uri leaves the current page showing.
			if (htmlUri == null)
				return;
			_browser.Source = htmlUri;
		}

		internal Option<Uri> HtmlDocumentUri => _browser.Source.ToOption();
	}
}
