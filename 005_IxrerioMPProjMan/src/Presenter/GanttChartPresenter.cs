/*
 * Base presenter shared by summary and detail Gantt charts. The constructor picks the helper type,
 * listens for changes on the chart data and for the helper's UpdateChart event, and creates the
 * print preview, image export and upload commands. Layout sizes live on the helper's
 * GanttChartData; the properties read and write them, and three of them are also relayed from the
 * data's own notifications. Drawing goes through UpdateDisplay, which asks the helper for drawing
 * elements and hands them to the view's DrawElements delegate. Print preview draws the chart in
 * report mode into a PDF and passes its path to the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;

using Ixrerio.Data;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.Busi.ProjMan;
using Ixrerio.Rpt.DataParse;

using Core.Data;
using Core.Sys;

namespace Ixrerio.MP.ProjMan.Presenter
{
	public abstract class GanttChartPresenter : Presenter<GanttChartModel>
	{
		#region "Variables"
		private Boolean _scheduleSelected;
		private Boolean _isBusy;
		private String _busyContent;
		#endregion

		#region "Properties"
		[NotNull]
		public ICommand PrintPreviewCommand { get; set; }
		[NotNull]
		public ICommand ExportImageFilesCommand { get; set; }
		[NotNull]
		public ICommand ExportSingleImageCommand { get; set; }
		[NotNull]
		public ICommand UploadToLordeVexCommand { get; set; }

		/// <summary>
		/// The layout properties store their values on Data and raise the change from this
		/// presenter.
		/// </summary>
		public Double HeaderTotalHeight
		{
			get { return Data.HeaderTotalHeight; }
			set
			{
				Data.HeaderTotalHeight = value;
				OnChange("HeaderTotalHeight");
			}
		}
		public Double LeftSideTotalWidth
		{
			get { return Data.LeftSideTotalWidth; }
			set
			{
				Data.LeftSideTotalWidth = value;
				OnChange("LeftSideTotalWidth");
			}
		}
		public Double TopHeaderTotalWidth
		{
			get { return Data.TopHeaderTotalWidth; }
			set
			{
				Data.TopHeaderTotalWidth = value;
				OnChange("TopHeaderTotalWidth");
			}
		}
		public Double RightSideTotalWidth
		{
			get { return Data.RightSideTotalWidth; }
			set
			{
				Data.RightSideTotalWidth = value;
				OnChange("RightSideTotalWidth");
			}
		}

		/// <summary>
		/// GanttChartHelper is a class helper - represents GanttChartData class
		/// This GanttChartHelper class only contains methods and different from GanttChartData class
		/// </summary>
		[NotNull]
		public GanttChartHelper Helper { get; private set; }
		/// <summary>
		/// Null only while Helper is unset, which is before the constructor assigns it.
		/// </summary>
		[NotNull]
		public GanttChartData Data { get { return Helper != null ? Helper.Data : null; } }

		/// <summary>
		/// when this value is changed by data binding, it disables menu such as print preview, image files and uploasd to XA and etc.
		/// </summary>
		public Boolean ScheduleSelected
		{
			get
			{
				return _scheduleSelected;
			}
			set
			{
				_scheduleSelected = value;
				OnChange("ScheduleSelected");
			}
		}
		public Boolean IsBusy
		{
			get
			{
				return _isBusy;
			}
			set
			{
				_isBusy = value;

				// Leaving the busy state resets the text, so the next busy period shows
				// "Loading..." unless it is given other text.
				if (!_isBusy)
					BusyContent = "Loading...";

				OnChange("IsBusy");
			}
		}
		[NotNull]
		public String BusyContent
		{
			get
			{
				return _busyContent;
			}
			set
			{
				_busyContent = value;
				OnChange("BusyContent");
			}
		}

		[NotNull]
		public String GanttChartPrintPreview
		{
			get { return RC.GetStr("GANTT_PRINT_PREVIEW_WINDOW"); }
		}
		[NotNull]
		public String GanttChartImageFiles
		{
			get { return RC.GetStr("GANTT_IMAGE_FILES"); }
		}
		[NotNull]
		public String GanttChartSingleImage
		{
			get { return RC.GetStr("GANTT_SINGLE_IMAGE"); }
		}
		[NotNull]
		public String GanttChartUploadToLordeVex
		{
			get { return RC.GetStr("GANTT_UPLOAD"); }
		}
		#endregion

		#region "Delegates"
		/// <summary>
		/// Delegates set by the view; UpdateDisplay draws nothing while DrawElements is unset.
		/// </summary>
		public Action<List<DrawingElement>> DrawElements;
		public Action<UploadToXAPresenter> ShowUploadToXAView;
		public Action<ScheduleTaskEditorPresenter> ShowScheduleTaskEditor;
		public Action<string> ShowPdfPrintPreview;
		#endregion

		#region "Constructors"
		protected GanttChartPresenter([NotNull] GanttChartModel model, GanttChartType type): base(model)
		{
			// notify when the value in data is changed
			model.Data.PropertyChanged += DataPropertyChanged;
			
			// each types of help commands
			PrintPreviewCommand = new RelayCommand<GanttChartRenderTargetBitmaps>(PrintPreview);
			ExportImageFilesCommand = new RelayCommand<GanttChartRenderTargetBitmaps>(ExportImageFiles);
			ExportSingleImageCommand = new RelayCommand<GanttChartRenderTargetBitmaps>(ExportSingleImage);
			UploadToLordeVexCommand = new RelayCommand(UploadToLordeVex);

			// The type must be Summary or Detail; any other value leaves Helper null, and the next
			// line would then fail.
			switch (type)
			{
				case GanttChartType.Summary:
					Helper = new GanttChartSummaryHelper(model.Data);
					break;
				case GanttChartType.Detail:
					Helper = new GanttChartDetailHelper(model.Data);
					break;
			}

			Helper.IsDisplayUpdating = false;

			// The load callback is assigned, replacing any earlier one, while the update handler
			// is added with +=.
			Helper.Data.CompletedLoadingAllTheData = OnModelLoaded;
			Helper.UpdateChart += UpdateDisplay;
			// Called after the callbacks are wired, so a completed load reaches OnModelLoaded.
			Helper.InitializeResources();

		}

		#endregion
	
		#region "Methods"
		public void RefreshData()
		{
			Helper.InitializeResources();
		}

		private void DataPropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			// TopHeaderTotalWidth is not relayed; its own setter raises the change instead.
			switch(e.PropertyName)
			{
				case "HeaderTotalHeight":
				case "LeftSideTotalWidth":
				case "RightSideTotalWidth":
					OnChange(e.PropertyName);
					break;
			}
		}

		/// <summary>
		/// Generate the GanttChartData to ScheduleListPresenters
		/// and send these presenters to the delegate OnComplete method
		/// </summary>
		/// <param name="OnComplete">this delegate contains all of upload presenters which has bytes value</param>
		public void CreateScheduleListForUploadAsync([NotNull] Action<List<ScheduleListPresenter>> OnComplete)
		{
			List<ScheduleListPresenter> presenters = new List<ScheduleListPresenter>();
			Int32 totalCount = Data.ScheduleDocs.Count;
			Int32 presenterCount = 0;
			ScheduleListModel model;
			ScheduleListPresenter t;

			foreach (ScheduleDoc scheduleDoc in Data.ScheduleDocs)
			{
				// generate data helper
				model = new ScheduleListModel(Data.Xm8State, scheduleDoc, Data.SchedulableResourcesDoc, Data.SchedulableDaysDoc,
					ScheduleMode.Schedule, false);
				t = new ScheduleListPresenter(model);

				presenters.Add(t);

				// to make sure all presenters were added to the list
				presenterCount++;
				// OnComplete runs inside the loop once the last doc has been added, so it is
				// called once; with no schedule docs it is never called.
				if (presenterCount != totalCount)
					continue;

				if (OnComplete != null)
					OnComplete(presenters);
			} // end of foreach ScheduleDoc...
		}

		protected virtual void ExportImageFiles([NotNull] GanttChartRenderTargetBitmaps element)
		{
			// A null element is ignored.
			if(element != null)
				Helper.CreateExportImageFiles(element, Data);
		}
		protected virtual void ExportSingleImage([NotNull] GanttChartRenderTargetBitmaps element)
		{
			if(element != null)
				Helper.CreateExportSingleImage(element, Data);
		}
		protected virtual void UploadToLordeVex()
		{
			// Takes a snapshot of the current schedules, chart type, header display and time range
			// for the upload dialog.
			UploadToXAData uploadToXAData = new UploadToXAData
			{
				ScheduleNames = Helper.Data.ScheduleNames,
				GanttChartType = Helper.Data.GanttChartType,
				TopHeaderDisplay = Helper.Data.TopHeaderDisplayType,
				StartTime = Helper.Data.StartTime,
				EndTime = Helper.Data.EndTime
			};

			UploadToXAPresenter uploadToXAPresenter = new UploadToXAPresenter(
				new UploadToXAModel(Data.Xm8State, Data.ScheduleDocs, uploadToXAData, Data.SchedulableResourcesDoc, Data.SchedulableDaysDoc));

			ShowUploadToXAView(uploadToXAPresenter);
		}

		protected virtual void PrintPreview([NotNull] GanttChartRenderTargetBitmaps element)
		{
			if (element != null)
			{
				// Usage is counted before the PDF is generated.
				UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.ProjManPrint);
				string pdfPath = GeneratePdf();
				ShowPdfPrintPreview(pdfPath);
			}
		}

		protected virtual void UpdateDisplay()
		{
			Action<List<DrawingElement>> drawElementsFunction = DrawElements;
			// IsDisplayUpdating stops a nested redraw when drawing triggers UpdateDisplay again; a
			// redraw requested during drawing is dropped, not queued.
			if (!Helper.IsDisplayUpdating && drawElementsFunction != null)
			{
				Helper.IsDisplayUpdating = true;
				drawElementsFunction(Helper.GenerateDrawingElements(false));
				Helper.IsDisplayUpdating = false;
			}
		}
		protected virtual void OnModelLoaded ()
		{
			// Calls the helper's UpdateDisplay, not this class's.
			Helper.ModelLoaded();
			Helper.UpdateDisplay();
		}

		[CanBeNull]
		public String GeneratePdf()
		{
			GanttChartData chartData = Data;
			// Report mode is turned on only while the elements are generated, then restored, so
			// the on-screen chart keeps its mode.
			bool isForReport = chartData.DrawingForReport;
			chartData.DrawingForReport = true;
			List<DrawingElement> drawElements = Helper.GenerateDrawingElements(true);
			chartData.DrawingForReport = isForReport;

			var ganttPrinting = new GanttChartPrinting();

			String scheduleName = String.Empty;

			// Summary charts use the charts title. Detail charts with zero or several schedules
			// use the schedules title, and a single schedule uses its own name; for example, one
			// doc named "Alpha" gives "Alpha".
			if (Helper is GanttChartSummaryHelper)
				scheduleName = RC.GetStr("PROJ_MAN_CHARTS");
			else if (chartData.ScheduleDocs == null || chartData.ScheduleDocs.Count != 1)
				scheduleName = RC.GetStr("PROJ_MAN_SCHEDULES");
			else
				scheduleName = chartData.ScheduleNames.FirstOrDefault();

			return ganttPrinting.GeneratePdf(drawElements, chartData.SchedulableDaysDoc.CompanyHeader, scheduleName);
		}
		#endregion
	}
}
