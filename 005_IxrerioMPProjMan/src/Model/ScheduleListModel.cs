using System.Collections.ObjectModel;
using Core.Sys;
using Core.Data;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model
{
    #region ScheduleListModel : ResourcesBaseModel

    /// <summary>
    /// Screen model for a schedule's task grid. The document references passed in are kept as
    /// given, so edits through StartDate or the grid rows reach the caller's documents directly.
    /// </summary>
    public class ScheduleListModel : ResourcesBaseModel
    {
        #region private member variables

        /// <summary>
        /// The Original* documents are only stored here; nothing in this class fills them or
        /// compares them with the live documents.
        /// </summary>
        private ScheduleDoc _originalScheduleDoc;
        private SchedulableResourcesDoc _originalSchedulableResourceDocs;
        private SchedulableDaysDoc _originalSchedulableDayDocs;
        /// <summary>
        /// Both collections are created lazily on first read, so a binding never sees null unless
        /// null is set explicitly.
        /// </summary>
        private ObservableCollection<string> _taskNameCollection;
        private ObservableCollection<ScheduleListRow> _scheduleListCollection;
        private string _nameOfSchedule;
        private string _baselineSetText;
        private string _scheduleDescription;
        private bool _suggestResourcesOnImport;
        private bool _baselineSetIsVisible;
        private bool _isDataInitialized;

        #endregion private member variables

        #region constructor

        /// <summary>
        /// Default constructor taking all possible objects required for constructing a
        /// <c>ScheduleListModel</c>.
        /// </summary>
        /// <param name="xm8State">the state object</param>
        /// <param name="scheduleDoc">the schedule document to use</param>
        /// <param name="schedulableResourcesDoc">the schedule resources document to use</param>
        /// <param name="schedulableDaysDoc">the schedule days document to use</param>
        /// <param name="mode">the mode to use</param>
        /// <param name="readOnly">flag indicating whether or not the document is read
        /// only or can be updated.</param>
        public ScheduleListModel([NotNull] IXm8State xm8State,
                                 [NotNull] ScheduleDoc scheduleDoc,
                                 [NotNull] SchedulableResourcesDoc schedulableResourcesDoc,
                                 [NotNull] SchedulableDaysDoc schedulableDaysDoc,
                                 ScheduleMode mode,
                                 bool readOnly)
        {
            // These assignments go to members inherited from ResourcesBaseModel; no copies are
            // taken, so the model and its caller share the same document instances.
            Xm8State = xm8State;
            ScheduleDocument = scheduleDoc;
            SchedulableResourceDocuments = schedulableResourcesDoc;
            ScheduleDaysDoc = schedulableDaysDoc;
            // Mode and read-only flag are fixed at construction here but stay writable for the
            // controller afterwards.
            ModeSchedule = mode;
            ReadOnly = readOnly;
        }

        #endregion constructor

        #region properties

        /// <summary>
        /// Property encapsulating <c>ScheduleMode</c> for read/write access, required by the controller.
        /// </summary>
        public ScheduleMode ModeSchedule { [NotNull] get; [NotNull] set; }

        /// <summary>
        /// Property encapsulating the name of the schedule for read/write access, required by the controller.
        /// </summary>
        public string NameOfSchedule { [NotNull] get { return _nameOfSchedule; } [NotNull] set { _nameOfSchedule = value; } }

        /// <summary>
        /// Property encapsulating the schedule's start date for read/write access, required by the controller.
        /// </summary>
        public XWDateTime StartDate { [NotNull] get { return ScheduleDocument.StartDate; } [NotNull] set { ScheduleDocument.StartDate = value; } }
        /// <summary>
        /// Property encapsulating the default tasks phase for read/write access to whichever
        /// control that happens to contain it, required by the controller.
        /// </summary>
        public string DefaultPhase { [NotNull] get; [NotNull] set; }
        /// <summary>
        /// Property encapsulating the flag indicating whether Resources/RR should be suggested 
        /// whenever a schedule's tasks are imported, for read/write access to whichever 
        /// control that happens to contain it, required by the controller.
        /// </summary>
        public bool SuggestResourcesOnImport { [NotNull] get { return _suggestResourcesOnImport; } [NotNull] set { _suggestResourcesOnImport = value; } }
        /// <summary>
        /// Property encapsulating the percent complete text, for read/write access to whichever
        /// control that happens to contain it, required by the controller.
        /// </summary>
        public string PercentCompleteText { [NotNull] get; [NotNull] set; }
        /// <summary>
        /// Property encapsulating the flag indicating whether the baseline set option is visible,
        /// for read/write access to whichever control that happens to contain it, required by
        /// the controller.
        /// </summary>
        public bool BaselineSetIsVisible { [NotNull] get { return _baselineSetIsVisible; } [NotNull] set { _baselineSetIsVisible = value;} }
        /// <summary>
        /// Property encapsulating the string indicating the options for the tasks on activating this 
        /// schedule should go to default start and finish dates or baseline start and finish dates
        /// , for read/write access to whichever control that happens to contain it, required by
        /// the controller.
        /// </summary>
        public string BaselineSetText { [NotNull] get { return _baselineSetText; } [NotNull] set { _baselineSetText = value; } }
        /// <summary>
        /// Property encapsulating an observable collection of task name strings, for read/write access, required by the controller.
        /// </summary> 
        public ObservableCollection<string> TaskNameCollection { [NotNull] get { return _taskNameCollection ?? (_taskNameCollection = new ObservableCollection<string>()); } [NotNull] set { _taskNameCollection = value; } }

        /// <summary>
        /// Property encapsulating the flag indicating whether the data has been initialized, for read/write access, required by the controller.
        /// </summary>
        public bool IsDataInitialized {  get { return _isDataInitialized; } set { _isDataInitialized = value; } }
        /// <summary>
        /// Property encapsulating the schedule document object for read/write access, required by the controller.
        /// </summary>
        public ScheduleDoc OriginalScheduleDoc { [NotNull] get { return _originalScheduleDoc; } [NotNull] set { _originalScheduleDoc = value; } }
        /// <summary>
        /// Property encapsulating schedule resources, for read/write access, required by the controller.
        /// </summary>
        public SchedulableResourcesDoc OriginalSchedulableResourceDocs { [NotNull] get { return _originalSchedulableResourceDocs; } [NotNull] set { _originalSchedulableResourceDocs = value; } }
        /// <summary>
        /// Property encapsulating schedule days object, for read/write access, required by the controller.
        /// </summary>
        public SchedulableDaysDoc OriginalSchedulableDayDocs { [NotNull] get { return _originalSchedulableDayDocs; } [NotNull] set { _originalSchedulableDayDocs = value; } }
        /// <summary>
        /// Property encapsulating the current row that is selected in the schedule grid, for read/write access, required by the controller.
        /// </summary>
        public ScheduleListRow CurrentSelectedRow { [NotNull] get; [NotNull] set; }
        /// <summary>
        /// Property encapsulating the description of the schedule, for read/write access, required by the controller.
        /// </summary>
        public string ScheduleDescription { [NotNull] get { return _scheduleDescription; } [NotNull] set { _scheduleDescription = value; } }
        /// <summary>
        /// Property encapsulating the busy of the schedule, for read/write access, required by the controller.   
        /// </summary>
        public bool IsBusy { get; set; }
        /// <summary>
        /// Property encapsulating the observable collection of ScheduleListRows. Needed for the UI.
        /// </summary>
        public ObservableCollection<ScheduleListRow> ScheduleListCollection { [NotNull] get { return _scheduleListCollection ?? (_scheduleListCollection = new ObservableCollection<ScheduleListRow>()); } [NotNull] set { _scheduleListCollection = value; } }

        #endregion properties
    }

    #endregion ScheduleListModel : ResourcesBaseModel
}
