/*
 * Holds the settings of an upload as a DataContract type: selected profile code and assignment,
 * which parts to include, schedule names, chart type and header display, the time window, PDF
 * bytes and show flags. Properties with backing fields raise PropertyChanged with their own name
 * on every set, even when the value is unchanged; the auto-properties raise nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;

using Core.Sys;
using Ixrerio.Data;

namespace Ixrerio.Busi.ProjMan
{
    [DataContract]
    public class UploadToXAData : INotifyPropertyChanged
    {
        private String _selectedProfileCode;
        [DataMember]
        [NotNull]
        public String SelectedProfileCode
        {
            get { return _selectedProfileCode; }
            // The string passed to OnChange must match the property name for bindings to refresh.
            set { _selectedProfileCode = value; OnChange("SelectedProfileCode"); }
        }

        private String _selectedAssignment;
        [DataMember]
        [NotNull]
        public String SelectedAssignment
        {
            get { return _selectedAssignment; }
            set { _selectedAssignment = value; OnChange("SelectedAssignment"); }
        }

        private bool _includeGanttChart;
        [DataMember]
        public bool IncludeGanttChart
        {
            get { return _includeGanttChart; }
            set { _includeGanttChart = value; OnChange("IncludeGanttChart"); }
        }


        private bool _includeScheduleDetails;
        [DataMember]
        public bool IncludeScheduleDetails
        {
            get { return _includeScheduleDetails; }
            set { _includeScheduleDetails = value; OnChange("IncludeScheduleDetails"); }
        }

        private bool _includeXMLDetails;
        [DataMember]
        public bool IncludeXMLDetails
        {
            get { return _includeXMLDetails; }
            set { _includeXMLDetails = value; OnChange("IncludeXMLDetails"); }
        }

        private List<String> _scheduleNames;
        [DataMember]
        [NotNull]
        public List<String> ScheduleNames
        {
            get { return _scheduleNames; }
            set { _scheduleNames = value; OnChange("ScheduleNames"); }
        }

        private GanttChartType _ganttChartType;
        [DataMember]
        public GanttChartType GanttChartType
        {
            get { return _ganttChartType; }
            set
            {
                _ganttChartType = value;
                OnChange("GanttChartType");
            }
        }

        /// <summary>
        /// The auto-properties from here down are serialized but send no change notice, so a bound
        /// view does not see their updates.
        /// </summary>
        [DataMember]
        public TopHeaderDisplay TopHeaderDisplay { get; set; }

        [DataMember]
        [NotNull]
        public XWDateTime StartTime { get; set; }

        [DataMember]
        [NotNull]
        public XWDateTime EndTime { get; set; }

        [DataMember]
        [CanBeNull]
        public byte[] ScheduleDetailPDF { get; set; }

        [DataMember]
        public bool ShowResources { get; set; }

        [DataMember]
        public bool ShowSchedules { get; set; }

        private void OnChange([NotNull]String propertyName)
        {
            // Copying the event to a local first means a handler removed on another thread between
            // the null check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Not marked DataMember, so subscribers are not serialized with the data.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;       
    }
}
