using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Media;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Busi.EstimateData;
using Core.Interface.ITables;
using Ixrerio.Interface.ITables;

namespace Ixrerio.Busi.ProjMan
{
	/// <summary>
	///   <para>The data that is needed to draw the Gantt Chart</para>
	/// </summary>
	public class GanttChartData : INotifyPropertyChanged
	{
		/// <summary>
		///   <para>The minimum width of one day on the Gantt Chart</para>
		/// </summary>
		public const int MinDayWidth = 18;

		/// <summary>
		///   <para>How many hours are displayed in the day view</para>
		/// </summary>
		public const int DayViewHours = 24;

		/// <summary>
		///   <para>The height of each task on the Gantt Chart</para>
		/// </summary>
		public const int TaskHeight = 10;

		/// <summary>
		///   <para>The width of the milestone on the Gantt Chart</para>
		/// </summary>
		public const int MilestoneWidth = 	11;

		/// <summary>
		///   <para>The height of each level in the chart</para>
		/// </summary>
		public const int LevelHeight = 20;

		#region Public Members

		/// <summary>
		///   <para>Called once all the data has finished loading</para>
		/// </summary>
		public System.Action CompletedLoadingAllTheData;

		/// <summary>
		///   <para>Used to fire events when the data has changed</para>
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Only ScheduleDocElements gets a list here; the other list properties, the brush and the
		/// start and end times stay null until a caller sets them, despite their NotNull marks.
		/// </summary>
		public GanttChartData()
		{
			// Starts empty so that callers can add elements without a null check.
			ScheduleDocElements = new List<ScheduleDocElement>();
		}

		/// <summary>
		///   <para>Prepares for use</para>
		/// </summary>
		public void Initialize()
		{
			// With no days document set, the five colours keep their default value (transparent
			// black) and the chart draws with those.
			if (SchedulableDaysDoc != null)
			{
				// Each colour is read from a packed ARGB integer in the days document, so
				// Initialize must run after SchedulableDaysDoc is set, and again if that document
				// changes.
				NonWorkTaskColor = GanttChartColor.GetColorFromInt(SchedulableDaysDoc.NonWorkTimeColorARGB);
				WorkSectionColor = GanttChartColor.GetColorFromInt(SchedulableDaysDoc.WorkTimeColorARGB);
				TimeOffColor = GanttChartColor.GetColorFromInt(SchedulableDaysDoc.TimeOffColorARGB);
				PercentCompleteColor = GanttChartColor.GetColorFromInt(SchedulableDaysDoc.PercentCompleteColorARGB);
				BaseLineColor = GanttChartColor.GetColorFromInt(SchedulableDaysDoc.BaseLineColorARGB);
			}
		}

		/// <summary>
		/// Plain pass-through, like the other document and list properties: setting it raises no
		/// PropertyChanged, so bindings do not refresh on a new value.
		/// </summary>
		[NotNull]
		public IXm8State Xm8State
		{
			get
			{
				return m_Xm8State;
			}
			set
			{
				m_Xm8State = value;
			}
		}

		[NotNull]
		public SchedulableResourcesDoc SchedulableResourcesDoc
		{
			get
			{
				return m_SchedulableResourcesDoc;
			}
			set
			{
				m_SchedulableResourcesDoc = value;
			}
		}

		[NotNull]
		public SchedulableDaysDoc SchedulableDaysDoc
		{
			get
			{
				return m_SchedulableDaysDoc;
			}
			set
			{
				m_SchedulableDaysDoc = value;
			}
		}

		[NotNull]
		public List<SchedulePhaseDoc> PhasesDocs
		{
			get
			{
				return m_PhasesDocs;
			}
			set
			{
				m_PhasesDocs = value;
			}
		}

		[NotNull]
		public List<ScheduleDocElement> ScheduleDocElements
		{
			get
			{
				return m_ScheduleDocElements;
			}
			set
			{
				m_ScheduleDocElements = value;
			}
		}

		[NotNull]
		public List<SchedulableResourceDoc> ResourceDocs
		{
			get
			{
				return m_ResourceDocs;
			}
			set
			{
				m_ResourceDocs = value;
			}
		}

		[NotNull]
		public List<ScheduleTask> AllTasks
		{
			get
			{
				return m_AllTasks;
			}
			set
			{
				m_AllTasks = value;
			}
		}

		[NotNull]
		public List<ScheduleDoc> ScheduleDocs
		{
			get
			{
				return m_ScheduleDocs;
			}
			set
			{
				m_ScheduleDocs = value;
			}
		}

		/// <summary>
		///   <para>The color used for the non worked time</para>
		/// </summary>
		public Color NonWorkTaskColor { get; set; }

		/// <summary>
		///   <para>The color used for the time off</para>
		/// </summary>
		public Color TimeOffColor { get; set; }

		/// <summary>
		///   <para>The color used for the working time</para>
		/// </summary>
		public Color WorkSectionColor { get; set; }

		/// <summary>
		///   <para>The color used for the percent complete</para>
		/// </summary>
		public Color PercentCompleteColor { get; set; }

		/// <summary>
		///   <para>The color used for the baseline</para>
		/// </summary>
		public Color BaseLineColor { get; set; }

		/// <summary>
		///   <para>The width of each day on the Gantt Chart</para>
		/// </summary>
		public double DayWidth { get; set; }

		/// <summary>
		///   <para>The height of each bar on the top</para>
		/// </summary>
		public double TopHeaderRowHeight { get; set; }

		/// <summary>
		///   <para>How the top header is being displayed</para>
		/// </summary>
		public TopHeaderDisplay TopHeaderDisplayType { get; set; }

		/// <summary>
		///   <para>The width of the top of the header</para>
		/// </summary>
		public double TopHeaderTotalWidth { get; set; }

		/// <summary>
		///   <para>The total width of the right side</para>
		/// </summary>
		public double RightSideTotalWidth
		{
			get
			{
				return m_RightSideTotalWidth;
			}
			set
			{
				m_RightSideTotalWidth = value;
				// The event carries the property name as a string, so it must match the property
				// name exactly or bindings will not update.
				OnChange("RightSideTotalWidth");
			}
		}

		/// <summary>
		///   <para>The total width of the left side</para>
		/// </summary>
		public double LeftSideTotalWidth
		{
			get
			{
				return m_LeftSideTotalWidth;
			}
			set
			{
				m_LeftSideTotalWidth = value;
				OnChange("LeftSideTotalWidth");
			}
		}

		/// <summary>
		///   <para>Information about each header</para>
		/// </summary>
		/// <seealso cref="GanttChartHeaderInfo"/>
		[NotNull]
		public List<GanttChartHeaderInfo> HeaderInfos
		{
			get
			{ 
				return m_HeaderInfos;
			}
			set
			{
				m_HeaderInfos = value;
			}
		}

		/// <summary>
		///   <para>The background color of the headers in the top</para>
		/// </summary>
		[NotNull]
		public Brush TopHeaderBackgroundBrush
		{
			get
			{
				return m_TopHeaderBackgroundBrush;
			}
			set
			{
				m_TopHeaderBackgroundBrush = value;
			}
		}

		/// <summary>
		///   <para>Whether this is meant to draw onto a pdf used in a report</para>
		/// </summary>
		public bool DrawingForReport { get; set; }

		/// <summary>
		///   <para>Whether it is used for testing</para>
		/// </summary>
		public bool IsUsedForTesting { get; set; }

		/// <summary>
		///   <para>What type of Gantt Chart it is</para>
		/// </summary>
		public GanttChartType GanttChartType { get; set; }

		/// <summary>
		///   <para>The name of each of the different schedules</para>
		/// </summary>
		[CanBeNull]
		public List<string> ScheduleNames
		{
			get
			{
				return m_ScheduleNames;
			}
			set
			{
				m_ScheduleNames = value;
			}
		}

		/// <summary>
		///   <para>The height of the Gantt Chart</para>
		/// </summary>
		public int ChartHeight { get; set; }

		/// <summary>
		/// Set once the working days have loaded. The setter always re-checks the busy state, even
		/// when the value does not change.
		/// </summary>
		public bool IsDaysPopulated
		{
			get { return m_IsDaysPopulated; }
			set
			{
				m_IsDaysPopulated = value;
				// Each set re-runs the check, so setting this to true while resources are already
				// loaded raises CompletedLoadingAllTheData again.
				CheckIfBusy();
			}
		}

		/// <summary>
		///   <para>Whether it is busy loading data</para>
		/// </summary>
		public bool IsBusy { get; private set; }

		/// <summary>
		/// The resource half of the loading pair; the days flag is the other half.
		/// </summary>
		public bool IsResourcesPopulated
		{
			get { return m_IsResourcePopulated; }
			set
			{
				m_IsResourcePopulated = value;
				// The two loaded flags can be set in either order; whichever is set last completes
				// the pair.
				CheckIfBusy();
			}
		}

		/// <summary>
		///   <para>How high the schedule docs are</para>
		/// </summary>
		public double HeaderTotalHeight { 
			// Unlike the document lists, the header height raises PropertyChanged because display
			// elements bind to it.
			get { return m_HeaderTotalHeight; }
			set
			{
				m_HeaderTotalHeight = value;
				OnChange("HeaderTotalHeight");
			}
		}

		/// <summary>
		///  <para>Whether to draw schedules</para>
		/// </summary>
		public bool ShowSchedules
		{
			get { return m_ShowSchedules; }
			set
			{
				m_ShowSchedules = value;
				OnChange("ShowSchedules");
			}
		}

		/// <summary>
		///  <para>Whether to draw resources</para>
		/// </summary>
		public bool ShowResources
		{
			get { return m_ShowResources; }
			set
			{
				m_ShowResources = value;
				OnChange("ShowResources");
			}
		}

		/// <summary>
		///  <para>The earliest time</para>
		/// </summary>
		[NotNull]
		public XWDateTime StartTime
		{
			get { return m_StartTime; }
			set
			{
				m_StartTime = value;
				// Setting a new value always raises the event, even if it equals the old one;
				// there is no equality check.
				OnChange("StartTime");
			}

		}

		/// <summary>
		///  <para>The latest time</para>
		/// </summary>
		[NotNull]
		public XWDateTime EndTime
		{
			get
			{
				return m_EndTime;
			}
			set
			{
				m_EndTime = value;
				OnChange("EndTime");
			}
		}
		#endregion Public Members

		#region Private Events

		/// <summary>
		///   <para>Checks if all data is populated</para>
		/// </summary>
		private void CheckIfBusy()
		{
			// Both flags must be true. For example, days loaded and resources not loaded leaves
			// IsBusy true and calls nothing.
			if (m_IsResourcePopulated && m_IsDaysPopulated)
			{
				// IsBusy is cleared before the callback so that handlers already see the loaded
				// state.
				IsBusy = false;
				// The callback is a plain delegate field, not an event. Assigning to it replaces
				// any earlier handler, and it can be null.
				if (CompletedLoadingAllTheData != null)
				{
					CompletedLoadingAllTheData();
				}
			}
			else
			{
				// Setting either flag back to false puts the data into the busy state again.
				// IsBusy is false until one of the flags is first set.
				IsBusy = true;
			}
		}

		/// <summary>
		///  <para>Fires the property changed event for the given property</para>
		/// </summary>
		[NotNull]
		private void OnChange([NotNull] string propertyName)
		{
			// The handler is copied to a local first, so a handler removed on another thread
			// between the null check and the call cannot cause a null call.
			var handle = PropertyChanged;
			if (handle != null)
			{
				handle(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion Private Events

		#region Private Members

		/// <summary>
		///  <para>The value of the right total width</para>
		/// </summary>
		/// <seealso cref="RightSideTotalWidth"/>
		private double m_RightSideTotalWidth;

		/// <summary>
		///  <para>The value of the left total width</para>
		/// </summary>
		/// <seealso cref="LeftSideTotalWidth"/>
		private double m_LeftSideTotalWidth;

		/// <summary>
		///  <para>The value of IsDaysPopulated</para>
		/// </summary>
		/// <seealso cref="IsDaysPopulated"/>
		private bool m_IsDaysPopulated;

		/// <summary>
		///  <para>The value of IsResourcesPopulated</para>
		/// </summary>
		/// <seealso cref="IsResourcesPopulated"/>
		private bool m_IsResourcePopulated;

		/// <summary>
		///  <para>The value of HeaderTotalHeight</para>
		/// </summary>
		/// <seealso cref="HeaderTotalHeight"/>
		private double m_HeaderTotalHeight;

		/// <summary>
		///  <para>The backing field for ShowSchedules</para>
		/// </summary>
		/// <seealso cref="ShowSchedules"/>
		private bool m_ShowSchedules;

		/// <summary>
		///  <para>The backing field for ShowResources</para>
		/// </summary>
		/// <seealso cref="ShowResources"/>
		private bool m_ShowResources;

		/// <summary>
		///  <para>The backing field for EndTime</para>
		/// </summary>
		/// <seealso cref="EndTime"/>
		private XWDateTime m_EndTime;

		/// <summary>
		///  <para>The backing field for StartTime</para>
		/// </summary>
		/// <seealso cref="StartTime"/>
		private XWDateTime m_StartTime;

		/// <summary>
		///  <para>The backing field for Xm8State</para>
		/// </summary>
		/// <seealso cref="Xm8State"/>
		private IXm8State m_Xm8State;

		/// <summary>
		///  <para>The backing field for SchedulableResourcesDoc</para>
		/// </summary>
		/// <seealso cref="SchedulableResourcesDoc"/>
		private SchedulableResourcesDoc m_SchedulableResourcesDoc;

		/// <summary>
		///  <para>The backing field for SchedulableDaysDoc</para>
		/// </summary>
		/// <seealso cref="SchedulableDaysDoc"/>
		private SchedulableDaysDoc m_SchedulableDaysDoc;

		/// <summary>
		///  <para>The backing field for PhasesDocs</para>
		/// </summary>
		/// <seealso cref="PhasesDocs"/>
		private List<SchedulePhaseDoc> m_PhasesDocs;

		/// <summary>
		///  <para>The backing field for ScheduleDocElements</para>
		/// </summary>
		/// <seealso cref="ScheduleDocElements"/>
		private List<ScheduleDocElement> m_ScheduleDocElements;

		/// <summary>
		///  <para>The backing field for ResourceDocs</para>
		/// </summary>
		/// <seealso cref="ResourceDocs"/>
		private List<SchedulableResourceDoc> m_ResourceDocs;

		/// <summary>
		///  <para>The backing field for AllTasks</para>
		/// </summary>
		/// <seealso cref="AllTasks"/>
		private List<ScheduleTask> m_AllTasks;

		/// <summary>
		///  <para>The backing field for ScheduleDocs</para>
		/// </summary>
		/// <seealso cref="ScheduleDocs"/>
		private List<ScheduleDoc> m_ScheduleDocs;

		/// <summary>
		///  <para>The backing field for HeaderInfos</para>
		/// </summary>
		/// <seealso cref="HeaderInfos"/>
		private List<GanttChartHeaderInfo> m_HeaderInfos;

		/// <summary>
		///  <para>The backing field for TopHeaderBackgroundBrush</para>
		/// </summary>
		/// <seealso cref="TopHeaderBackgroundBrush"/>
		private Brush m_TopHeaderBackgroundBrush;

		/// <summary>
		///  <para>The backing field for ScheduleNames</para>
		/// </summary>
		/// <seealso cref="ScheduleNames"/>
		private List<string> m_ScheduleNames;

		#endregion Private Members
	}
}
