/*
 * Runs a report preview window for one estimate. A ReportInputsViewModel built from the supplied
 * report list picks the report, which is rendered to a temporary PDF by IReportsService on a
 * background task; the ReportContainer's browser then loads an HTML file whose path is derived
 * from the project code and report name. ChangePdf is the shared hook. MakeWindow points it at the
 * current container, and closing the window turns it into a no-op and remembers the last PDF so a
 * reopened window shows it immediately. Selection changes and saves of the same project re-render
 * through it, and Dispose ends the save subscription.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Core.Sys;
using Core.Sys.Functional;
using Core.UI;
using Core.Sys.NoRes;
using TinyMessenger;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.EW.Messages;
using Ixrerio.Rpt.DataParse.JalterelReports;
using Ixrerio.Rpt.DataParse.JalterelReports.DataAccess.Dynamo;
using Ixrerio.Rpt.DataParse.JalterelReports.Pdf;
using Ixrerio.UI.EW.JalterelReports.ViewModels;
using Ixrerio.UI.EW.JalterelReports.Views;

namespace Ixrerio.UI.EW.JalterelReports
{
	public class JalterelReportsContext : IDisposable
	{
		private readonly IReportsService _reportsService;
		readonly EstData _estData;
		readonly TinyMessageSubscriptionToken _estimateSavedSubscription;
		
		private readonly Core.Interface.ITables.LanguageRecord[] _languages;
		private ReportInputsViewModel _inputsViewModel;

		Window OwnerWindow { get; }

		/// <summary>
		/// The handler reads ChangePdf each time it fires, so after the window closes a selection
		/// change reaches the no-op set on close.
		/// </summary>
		ReportInputsViewModel MakeInputsViewModel()
		{
			var inputsViewModel = new ReportInputsViewModel(GetReports(), _languages);
			inputsViewModel.PropertyChanged += (o, e) =>
			{
				ChangePdf(inputsViewModel.ToPdfRequest());
			};
			return inputsViewModel;
		}

		public UIWindowBase MakeWindow()
		{
			var uiDispatcher = Dispatcher.CurrentDispatcher;
			
			Views.ReportContainer reportContainer = null;
			// The view model is built only on the first MakeWindow, on a thread-pool task, and its
			// DataContext is assigned back on the UI dispatcher. The lambda uses the
			// reportContainer variable captured here, which is assigned further down. Later calls
			// reuse the existing view model and assign it directly below.
			if (_inputsViewModel == null)
				Task.Run(() =>
				{
					_inputsViewModel = MakeInputsViewModel();
					ChangePdf(_inputsViewModel.ToPdfRequest());
					uiDispatcher.BeginInvoke(new System.Action(() =>
					{
						reportContainer.DataContext = _inputsViewModel;
					}));
				});
			
			// Each render writes to a fresh random PDF path and sets PdfPath from the worker
			// thread. Only the browser update is marshalled to the UI thread, where it loads the
			// guessed HTML path.
			ChangePdf = pdfRequest => Task.Run(() =>
			{
				var pdfPath = MakePdfPath();
				_reportsService.WritePdf(pdfPath, pdfRequest, _estData);
				reportContainer.PdfPath = pdfPath.ToOption();
				uiDispatcher.BeginInvoke(new System.Action(() =>
				{
					reportContainer.UpdateHtmlDocument(GuessedHtmlPath);
				}));
			});

			var window = MakeEmptyWindow();
			reportContainer = new Views.ReportContainer();
			// _lastPdf holds the PDF from a previously closed window, so this loop runs at most
			// once and shows the old result before any new render finishes.
			foreach (var pdfPath in _lastPdf.AsIEnumerable())
			{
				reportContainer.PdfPath = pdfPath.ToOption();
				reportContainer.UpdateHtmlDocument(GuessedHtmlUri);
			}
			reportContainer.DataContext = _inputsViewModel;
			window.Content = reportContainer;

			// Closing keeps the latest PDF path for the next window and detaches the view model.
			// Resetting ChangePdf to a no-op stops later saves or selection changes from updating
			// the closed container.
			window.Closed += (o, e) =>
			{
				_lastPdf = reportContainer.PdfPath;
				reportContainer.DataContext = null;
				ChangePdf = _ => { };
			};
			
			return window;
		}

		
		private Option<string> _lastPdf = Option<string>.None();

		/// <summary>
		/// Example: project ABC and report "Full Report" give
		/// %TEMP%\ABC.Reports.FullReport\report.html; every space is removed from the folder name,
		/// the temp path is kept as is.
		/// </summary>
		private string GuessedHtmlPath =>
			Path.Combine(
				Path.GetTempPath(),
				$"{_estData.EstimateDoc.Info.ProjCode}.Reports.{_inputsViewModel.SelectedReport.ReportName}".Replace(" ", ""),
				"report.html");

		private Uri GuessedHtmlUri => new Uri(this.GuessedHtmlPath);
		
		/// <summary>
		/// The window is capped at the owner's size at creation time and is centered over it.
		/// </summary>
		private Core.UI.UIWindowBase MakeEmptyWindow()
		{
			return new Core.UI.UIWindowBase
			{
				Owner = OwnerWindow,
				MaxWidth = OwnerWindow.ActualWidth,
				MaxHeight = OwnerWindow.ActualHeight,
				Title = "Jalterel Reports",
				WindowStartupLocation = WindowStartupLocation.CenterOwner,
			};

		}

		Action<PdfRequest> ChangePdf { get; set; }
		/// <summary>
		/// A random name such as "abcd1234.xyz" becomes "abcd1234.pdf" inside the temp folder.
		/// </summary>
		private static string MakePdfPath() => Path.Combine(Path.GetTempPath(), Path.ChangeExtension(Path.GetRandomFileName(), "pdf"));

		public void Dispose()
		{
			_estimateSavedSubscription.Dispose();
		}
		
		public JalterelReportsContext(Window ownerWindow, Core.Interface.ITables.LanguageRecord[] languages,
			Func<ViewModels.Report[]> getReports, 
			IReportsService reportsService, EstData estData, ITinyMessengerHub messengerHub)
		{
			_estData = estData;
			OwnerWindow = ownerWindow;
			_languages = languages;
			GetReports = getReports;
			_reportsService = reportsService;
			
			// Messages for other projects are ignored, as are saves made before the first window
			// has built the view model; otherwise the selected report is re-rendered.
			_estimateSavedSubscription = messengerHub.Subscribe<EstimateSavedMessage>(savedMessage =>
			{
				if (savedMessage.ProjectGUID != estData.EstimateDoc.Info.ProjectGUID || _inputsViewModel == null)
					return;
				
				ChangePdf(_inputsViewModel.ToPdfRequest());
			});
		}
	
		private Func<ViewModels.Report[]> GetReports { get; }
	}
}
