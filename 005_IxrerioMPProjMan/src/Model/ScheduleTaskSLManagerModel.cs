/*
 * Holds the state of a schedule task picker and loads its reference data asynchronously. LoadData
 * starts three independent loads: the import phase names, the current user's saved tasks and
 * milestones, and the global task names from instance data. When each load completes, it sets its
 * own flag and calls OnDataInitialized. Only after all three flags are set does OnDataInitialized
 * mark AsyncDataInitialized and raise DataInitialized, so the loads can finish in any order.
 * Several list properties create an empty collection the first time they are read, so callers can
 * use them before any data arrives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Core.Data;
using Core.Sys;
using Core.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.ProjMan.Model
{
    public class ScheduleTaskSLManagerModel : IModel
    {
        /// <summary>
        /// Raised from OnDataInitialized, inside whichever callback completes the last of the three
        /// loads; with no subscriber, nothing is raised.
        /// </summary>
        public Action DataInitialized;
        
        private IXm8State _xm8State;
        private TaskListType _currentFilter;
        private bool _dialogResult;
        private IList <TaskDescriptor> _taskInfoDescriptors;
        private IList<ScheduleTask> _selectedScheduleTasks;
        private IList<ScheduleTask> _pendingTasksToAddDropBox;
        private List <ScheduleTask> _globalTasks;
        private ObservableCollection <string> _importPhases;
        private UserScheduleTasks _userScheduleTasks;
        /// <summary>
        /// There is one flag per asynchronous load. Each is set only on that load's completion path
        /// and is never reset. _asyncDataInitialized becomes true once all three are set.
        /// </summary>
        private bool _globalTasksInitialized;
        private bool _importPhasesInitialized;
        private bool _userTasksAndMilestonesInitialized;
        private bool _asyncDataInitialized;
        private bool _isNewSchedule;
        private List<ScheduleTask> _tasksToHide;
        private SimpleItemsDoc _phaseDoc;
        private string _selectedGroupPhase;
        
        /// <summary>
        /// TasksToHide starts as an empty list; the other lists are created lazily by their
        /// getters.
        /// </summary>
        public ScheduleTaskSLManagerModel ([NotNull] IXm8State xm8State, [NotNull] IList <TaskDescriptor> taskInfoDescriptors)
        {
            Xm8State = xm8State;
            TaskInfoDescriptors = taskInfoDescriptors;
            TasksToHide = new List <ScheduleTask>();
        }
        
        public bool DialogResult
        {
            [NotNull]
            get { return _dialogResult; }
            [NotNull]
            set { _dialogResult = value; }
        }

        
        /// <summary>
        /// When no list has been assigned, or null was assigned, the next read stores and returns a
        /// new empty list, so the getter does not hand out null.
        /// </summary>
        public IList <ScheduleTask> SelectedScheduleTasks 
        {
            [NotNull]
            get 
            { 
                if(_selectedScheduleTasks == null)
                {
                    _selectedScheduleTasks = new List <ScheduleTask>();
                }
                return _selectedScheduleTasks; 
            }
            [NotNull]
            set { _selectedScheduleTasks = value; }
        }
        
        /// <summary>
        /// Also acts as the loaded marker: the global task request is made only while this list is
        /// empty. Assigning null makes the next read create an empty list.
        /// </summary>
        public List <ScheduleTask> GlobalTasks 
        {
            [NotNull]
            get
            {
                if (_globalTasks == null)
                {
                    _globalTasks = new List <ScheduleTask>();
                }
                
                return _globalTasks;
            }
            [NotNull]
            set{ _globalTasks = value;}
        }
        
        /// <summary>
        /// Has no setter; callers add and remove items on the returned list, which is created on
        /// first read.
        /// </summary>
        public IList <ScheduleTask> PendingTasksToAddDropBox
        {
            [NotNull]
            get
            {
                if (_pendingTasksToAddDropBox == null)
                {
                    _pendingTasksToAddDropBox = new List<ScheduleTask>();
                }
                
                return _pendingTasksToAddDropBox;
            }
        }
        
        public IXm8State Xm8State 
        {
            [NotNull]
            get { return _xm8State; }
            [NotNull]
            set { _xm8State = value; }
        }
        
        public TaskListType CurrentFilter
        {
            [NotNull]
            get { return _currentFilter; }
            [NotNull]
            set { _currentFilter = value; }
        }
        
        public IList <TaskDescriptor> TaskInfoDescriptors
        {
            [NotNull]
            get { return _taskInfoDescriptors; }
            [NotNull]
            set { _taskInfoDescriptors = value; }
        }
        
        public List <ScheduleTask> TasksToHide
        {
            [NotNull]
            get { return _tasksToHide; }
            [NotNull]
            set { _tasksToHide = value; }
        }
        
        /// <summary>
        /// Created on first read. LoadImportPhasesAsync starts only while the backing field is
        /// null, so this getter must not be read before LoadData if phases are to be loaded.
        /// </summary>
        public ObservableCollection <string> ImportPhases
        {
            [NotNull]
            get
            {
                if (_importPhases == null)
                {
                    _importPhases = new ObservableCollection<string>();
                }
                
                return _importPhases;
            }
        }
        
        /// <summary>
        /// Assigned in the phase load callback to the document the phase names were read from.
        /// </summary>
        public SimpleItemsDoc PhaseDoc
        {
            [NotNull]
            get { return _phaseDoc; }
            [NotNull]
            set { _phaseDoc = value; }
        }
        
        
        /// <summary>
        /// Created empty on first read. InitializeUserTasksAndMilestones copies the loaded document
        /// into this instance instead of assigning a new one.
        /// </summary>
        public UserScheduleTasks UserScheduleTasks
        {
            get
            {
                if (_userScheduleTasks == null)
                {    
                    _userScheduleTasks = new UserScheduleTasks();
                }
                
                return _userScheduleTasks;
            }
            set{ _userScheduleTasks = value;}
        }
        
        public bool AsyncDataInitialized
        {
            get { return _asyncDataInitialized; }
        }
        
        /// <summary>
        /// OnDataInitialized sets this to false once all three loads have finished.
        /// </summary>
        public bool IsNewSchedule
        {
            [NotNull]
            get { return _isNewSchedule; }
            [NotNull]
            set { _isNewSchedule = value; }
        }
        
        public string SelectedGroupPhase
        {
            [NotNull]
            get { return _selectedGroupPhase; }
            [NotNull]
            set { _selectedGroupPhase = value; }
        }
        
        /// <summary>
        /// Starts the asynchronous loading of import phases, user tasks and milestones, and global tasks.
        /// </summary>
        public void LoadData()
        {
            // The three calls do not wait for each other. The order in which they complete depends
            // on their callbacks, which is why each one reports through OnDataInitialized.
            LoadImportPhasesAsync();
            LoadUserTasksAndMilestonesAsync();
            LoadGlobalTasksAsync();
        }

        public void OnDataInitialized()
        {
            // Called once for each completed load; a call made while any flag is still unset does
            // nothing. Example: phases finish, then global tasks, then user data, and only the
            // user data call raises DataInitialized.
            if (_importPhasesInitialized && _userTasksAndMilestonesInitialized && _globalTasksInitialized)
            {
                _asyncDataInitialized = true;
                // Set to false here whatever its earlier value was.
                IsNewSchedule = false;
                
                if (DataInitialized != null)
                {
                    DataInitialized();
                }
            }
        }
        
        private void LoadGlobalTasksAsync()
        {
            // Copying reads GlobalTasks through its getter, which creates the backing list if it
            // is absent; only an empty list starts the request.
            var tasks = new List <ScheduleTask> (GlobalTasks);

            if (tasks.Count == 0)
            {
                var itemsDoc = new SimpleItemsDoc();
                // The callback's argument is ignored. InitializeGlobalTasks reads itemsDoc, the
                // same document that was passed to the translator.
                Xm8State.Translator.SimpleItemsDescToDisplayAsync(Xm8State.CoreTables.InstanceData, InstanceDataType.ScheduleTasks, itemsDoc, completed => InitializeGlobalTasks(itemsDoc));
            }
        }
        
        /// <summary>
        /// Populates the global task list from the provided items document,
        /// then reports initialization so the model knows when async
        /// loading is completed.
        /// </summary>
        private void InitializeGlobalTasks([NotNull]SimpleItemsDoc itemsDoc)
        {
            // Emptiness is checked again, so tasks assigned between the request and this callback
            // are kept. In that case the flag is not set and OnDataInitialized is not called from
            // here.
            var tasks = new List <ScheduleTask> (GlobalTasks);

            if (tasks.Count == 0)
            {
                var scheduleTasks = new List<ScheduleTask>();
                foreach (SimpleItemDoc doc in itemsDoc)
                {
                    // Each item's name becomes one task with an empty Type; no other task fields
                    // are filled.
                    var task = new ScheduleTask
                            {
                                Name = doc.ItemName, 
                                Type = string.Empty
                            };
                    scheduleTasks.Add(task);
                }

                // The new list replaces GlobalTasks entirely instead of being appended to it.
                GlobalTasks = scheduleTasks;
                _globalTasksInitialized = true;

                OnDataInitialized();
            }
        }
        
        /// <summary>
        /// Loads the user's tasks and milestones from user data. Initialization
        /// is reported on every path so that loading always completes.
        /// </summary>
        private void LoadUserTasksAndMilestonesAsync()
        {
            // Lookup in two steps for the current user: ExistsAsync first, and GetAsync only when
            // a record exists.
            Xm8State.CoreTables.UserData.ExistsAsync(Xm8State.UserCode, UserDataType.ScheduleTask,
                string.Empty, exists =>
                                  {
                                      if (exists)
                                      {
                                          Xm8State.CoreTables.UserData.GetAsync(Xm8State.UserCode,
                                                                                UserDataType.ScheduleTask,
                                                                                string.Empty,
                                                                                userDataObject =>
                                                                                    {
                                                                                        if (userDataObject != null)
                                                                                        {
                                                                                            // The stored record holds a serialized document; its
                                                                                            // Doc bytes are converted to an XactDoc before they
                                                                                            // are copied.
                                                                                            InitializeUserTasksAndMilestones(
                                                                                                SysConvert
                                                                                                    .ConvertDocFromByteArray
                                                                                                    <XactDoc>(
                                                                                                    userDataObject.Doc));
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            // A record that comes back null still marks this
                                                                                            // load as done, so DataInitialized is not held back.
                                                                                            _userTasksAndMilestonesInitialized = true;
                                                                                            OnDataInitialized();
                                                                                        }
                                                                                    });
                                      }
                                      else
                                      {
                                          // With no saved data for the user, the load counts as
                                          // finished and UserScheduleTasks stays as it is.
                                          _userTasksAndMilestonesInitialized = true;
                                          OnDataInitialized();
                                      }
                                  });
        }
        
        /// <summary>
        /// Populates the user tasks and milestones from the provided document
        /// and reports initialization.
        /// </summary>
        private void InitializeUserTasksAndMilestones(XactDoc xactDoc)
        {
            // A null document leaves UserScheduleTasks unchanged, but initialization is still
            // reported.
            if (xactDoc != null)
            {
                UserScheduleTasks.CloneReferenceFrom(xactDoc);
            }

            _userTasksAndMilestonesInitialized = true;
            OnDataInitialized();
        }
        
        /// <summary>
        /// Loads the import phases asynchronously if they haven't been loaded yet.
        /// </summary>
        private void LoadImportPhasesAsync()
        {
            // The check is on the backing field, so a second LoadData after the first does not add
            // the phases again.
            if (_importPhases == null)
            {
                _importPhases = new ObservableCollection<string>();
                // The collection starts with Strings.NoneString and the loaded phase names follow
                // it; for example, two stored phases give three entries.
                ImportPhases.Clear();
                ImportPhases.Add(Strings.NoneString);
                
                var phaseDoc = new SimpleItemsDoc();
                Xm8State.Translator.SimpleItemsDescToDisplayAsync(Xm8State.CoreTables.InstanceData, InstanceDataType.SchedulePhases, phaseDoc, displayDoc =>
                {
                    // A null display document adds no phases but still counts as loaded.
                    if (displayDoc != null)
                    {
                        // The loaded content is copied into phaseDoc, and InitializeImportPhases
                        // then reads phaseDoc.
                        phaseDoc.CloneReferenceFrom(displayDoc);
                    }
                    InitializeImportPhases(phaseDoc);
                    
                    // PhaseDoc is assigned only after InitializeImportPhases has returned, which
                    // includes its call to OnDataInitialized.
                    PhaseDoc = phaseDoc;
                });
            }
        }
        
        /// <summary>
        /// Adds the phases of the provided document to the ImportPhases collection
        /// and reports initialization.
        /// </summary>
        private void InitializeImportPhases([NotNull] SimpleItemsDoc itemsDoc)
        {
            // Names are appended after the existing entries, so the leading none entry stays
            // first.
            foreach (SimpleItemDoc item in itemsDoc)
            {
                ImportPhases.Add(item.ItemName);
            }

            _importPhasesInitialized = true;
            OnDataInitialized();
        }
    }
}
