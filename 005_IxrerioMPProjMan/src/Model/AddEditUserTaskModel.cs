namespace Ixrerio.MP.ProjMan.Model
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using Core.Sys;
    using Core.Interface.ITables;
    using Core.Data;

    using Ixrerio.Data;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;

    /// <summary>
    ///     Container class for [ScheduleTask] objects.
    /// </summary>
    public class AddEditUserTaskModel : IModel
    {
        private const string Milestone = "Milestone";

        private bool _isEditMode;
        private bool _isComboEnabled;
        private TaskListType _taskListType;

        //
        //// Backing members
        //
        [NotNull]
        private List<string> _userTaskList;
        [NotNull]
        private string _title;
        [NotNull]
        private string _taskText;
        [NotNull]
        private string _typeText;
        [NotNull]
        private ObservableCollection<ScheduleTask> _items;
        [NotNull]
        private string _selectedItem;
        [NotNull]
        private ScheduleTask _originalTask;
        private bool _dialogResult;
        [NotNull]
        private IXm8State _xm8State;

        /// <summary>
        ///     Constructor for the Ixrerio User Task Model. 
        /// </summary>
        /// 
        /// <param name="xm8State">
        ///     The state.
        /// </param>
        /// 
        /// <param name="selectedTask">
        ///     The Scheduled Task.
        /// </param>
        /// 
        /// <param name="isEditMode">
        ///     The is Edit mode.
        /// </param>
        /// 
        /// <param name="tasks">
        ///     The list of tasks.
        /// </param>
        /// 
        /// <param name="listType">
        ///     The list Type.
        /// </param>
        /// 
        /// <param name="userTaskList">
        ///     The User Task List.
        /// </param>
        public AddEditUserTaskModel(
            [NotNull] IXm8State xm8State, 
            [NotNull] ScheduleTask selectedTask, 
            bool isEditMode, 
            [CanBeNull] IList<ScheduleTask> tasks, 
            TaskListType listType, 
            List<string> userTaskList)
        {
            // The state must be set before InitializeItems, which reads Xm8State when no task list
            // is passed in.
            this.Xm8State = xm8State;
            // Edit mode must be set before InitializeTitle and InitializeTaskText, which both read
            // it.
            this.IsEditMode = isEditMode;
            this.UserTaskList = userTaskList;

            // Only Name and Type are copied, so later edits to the selected task do not change
            // this snapshot.
            this.OriginalTask = new ScheduleTask 
                                    { 
                                        Name = selectedTask.Name, 
                                        Type = selectedTask.Type 
                                    };

            this.InitializeTitle(listType);
            this.InitializeTaskText(selectedTask);
            this.InitializeTypeText(selectedTask);
            // A task whose type is exactly "Milestone" locks the type combo to that value.
            this.RestrictToMilestone(selectedTask.Type == AddEditUserTaskModel.Milestone);

            // TaskListType is assigned after RestrictToMilestone but before InitializeItems,
            // because SetSelectedItem reads it.
            this.TaskListType = listType;
            // With a null list, Items stays unset until the asynchronous load completes.
            this.InitializeItems(tasks);
        }

        /// <summary>
        ///     The add edit user task model.
        /// </summary>
        protected AddEditUserTaskModel()
        {
            // The protected constructor builds an empty add-mode model for a user task with no
            // state object, and passes a non-null list so no load is attempted.
            this.IsEditMode = false;

            this.OriginalTask = new ScheduleTask
            {
                Name = string.Empty,
                Type = string.Empty
            };

            this.InitializeTitle(TaskListType.User);
            this.InitializeTaskText(this.OriginalTask);
            this.InitializeTypeText(this.OriginalTask);
            this.RestrictToMilestone(false);

            IList<ScheduleTask> tasks = new List<ScheduleTask>();
            this.InitializeItems(tasks);
            
            // TaskListType is still its default when SetSelectedItem runs above, and is set to
            // User only here.
            this.TaskListType = TaskListType.User;
            this.UserTaskList = new List<string>();
            this.IsComboEnabled = true;
        }
 
        /// <summary>
        ///     Gets or sets the User Task List.
        /// </summary>
        [NotNull]
        public List<string> UserTaskList
        {
            get
            {
                return this._userTaskList;
            }

            set
            {
                this._userTaskList = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether is edit mode.
        /// </summary>
        public bool IsEditMode
        {
            get
            {
                return this._isEditMode;
            }

            set
            {
                this._isEditMode = value;
            }
        }

        /// <summary>
        ///     Gets or sets the Title.
        /// </summary>
        [NotNull]
        public string Title
        {
            get
            {
                return this._title;
            }

            set
            {
                this._title = value;
            }
        }

        /// <summary>
        ///     Gets or sets the task text.
        /// </summary>
        [NotNull]
        public string TaskText
        {
            get
            {
                return this._taskText;
            }

            set
            {
                this._taskText = value;
            }
        }

        /// <summary>
        ///  Gets or sets the type text.
        /// </summary>
        [NotNull]
        public string TypeText
        {
            get
            {
                return this._typeText;
            }

            set
            {
                this._typeText = value;
            }
        }

        /// <summary>
        ///     Gets or sets the Items.
        /// </summary>
        [NotNull]
        public ObservableCollection<ScheduleTask> Items
        {
            get
            {
                return this._items;
            }

            set
            {
                this._items = value;
            }
        }

        /// <summary>
        ///     Gets or sets the Selected Item.
        /// </summary>
        [NotNull]
        public string SelectedItem
        {
            get
            {
                return this._selectedItem;
            }

            set
            {
                this._selectedItem = value;
            }
        }
        
        /// <summary>
        ///     Gets or sets a value indicating whether is Combo enabled.
        /// </summary>
        public bool IsComboEnabled
        {
            get
            {
                return this._isComboEnabled;
            }

            set
            {
                this._isComboEnabled = value;
            }
        }

        /// <summary>
        ///     Gets or sets the task list type.
        /// </summary>
        public TaskListType TaskListType
        {
            get
            {
                return this._taskListType;
            }

            set
            {
                this._taskListType = value;
            }
        }

        /// <summary>
        ///     Gets or sets the Original Task.
        /// </summary>
        [NotNull]
        public ScheduleTask OriginalTask
        {
            get
            {
                return this._originalTask;
            }

            set
            {
                this._originalTask = value;
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether dialog result.
        /// </summary>
        public bool DialogResult
        {
            get
            {
                return this._dialogResult;
            }

            set
            {
                this._dialogResult = value;
            }
        }

        /// <summary>
        ///     Gets or sets the Ixrerio state.
        /// </summary>
        [NotNull]
        public IXm8State Xm8State
        {
            get
            {
                return this._xm8State;
            }

            set
            {
                this._xm8State = value;
            }
        }

        /// <summary>
        ///     The initialize title.
        /// </summary>
        /// 
        /// <param name="taskListType">
        ///     The task list type.
        /// </param>
        private void InitializeTitle([NotNull] TaskListType taskListType)
        {
            string suffix;
            // Any list type other than Milestone gets the task suffix.
            switch (taskListType)
            {
                case TaskListType.User:
                    suffix = RS.GLOBAL_TASK;
                    break;

                case TaskListType.Milestone:
                    suffix = RS.PROJMAN_UI_MILESTONE;
                    break;

                default:
                    suffix = RS.GLOBAL_TASK;
                    break;
            }

            // For example, edit mode on a milestone list gives the edit text, a space, then the
            // milestone text.
            this.Title = string.Format("{0} {1}", (this.IsEditMode ? RS.IXRERIO_EDIT : RS.IXRERIO_ADD), suffix);
        }

        /// <summary>
        ///     The initialize task text.
        /// </summary>
        /// 
        /// <param name="scheduleTask">
        ///     The userSchedule Task.
        /// </param>
        private void InitializeTaskText([NotNull] ScheduleTask scheduleTask)
        {
            // In add mode the name always starts empty, even when the selected task has one.
            if (this.IsEditMode && !string.IsNullOrEmpty(scheduleTask.Name))
            {
                this.TaskText = scheduleTask.Name;
            }
            else
            {
                this.TaskText = string.Empty;
            }
        }

        /// <summary>
        /// The initialize type text.
        /// </summary>
        /// <param name="userScheduleTask">
        /// The userSchedule Task.
        /// </param>
        private void InitializeTypeText([NotNull] ScheduleTask userScheduleTask)
        {
            // An empty type leaves TypeText unchanged, so it may stay null.
            if (!string.IsNullOrEmpty(userScheduleTask.Type))
            {
                this.TypeText = userScheduleTask.Type;
            }
        }

        /// <summary>
        ///     The restrict to milestone.
        /// </summary>
        /// 
        /// <param name="isFromMilestone">
        ///     The is from milestone.
        /// </param>
        private void RestrictToMilestone([NotNull] bool isFromMilestone)
        {
            // Passing false changes nothing, so the combo state is left to SetSelectedItem.
            if (isFromMilestone)
            {
                this.SelectedItem = AddEditUserTaskModel.Milestone;
                this.IsComboEnabled = false;
            }
        }

        /// <summary>
        ///     The initialize items.
        /// </summary>
        /// 
        /// <param name="tasks">
        ///     The task list.
        /// </param>
        private void InitializeItems([CanBeNull] IList<ScheduleTask> tasks)
        {
            // Null means the items come from the global schedule task list; an empty list is used
            // as it is.
            if (tasks == null)
            {
                this.LoadGlobalTasksAsync();
            }
            else
            {
                this.Items = new ObservableCollection<ScheduleTask>(tasks);
                this.SetSelectedItem();
            }
        }

        /// <summary>
        ///     The set selected item.
        /// </summary>
        private void SetSelectedItem()
        {
            // When no original type is set on a user list, the first item's name is selected,
            // provided the first item exists and is not null.
            if (string.IsNullOrEmpty(this.OriginalTask.Type) && this.TaskListType == global::Ixrerio.MP.ProjMan.Model.TaskListType.User && this.Items.Count > 0 && this.Items[0] != null)
            {
                this.SelectedItem = this.Items[0].Name;
            }
            else if (!string.IsNullOrEmpty(this.OriginalTask.Type))
            {
                this.SelectedItem = this.OriginalTask.Type;
            }
            else if (this.TaskListType == global::Ixrerio.MP.ProjMan.Model.TaskListType.Milestone)
            {
                // On a milestone list the first item whose name contains "Milestone" is selected;
                // if none matches, the selection is left unchanged.
                foreach (ScheduleTask item in this.Items)
                {
                    if (item.Name.Contains(AddEditUserTaskModel.Milestone))
                    {
                        this.SelectedItem = item.Name;
                        break;
                    }
                }
            }

            // On a user list this turns the combo back on, even after RestrictToMilestone has
            // turned it off.
            if (this.TaskListType == global::Ixrerio.MP.ProjMan.Model.TaskListType.User)
            {
                this.IsComboEnabled = true;
            }
        }

        /// <summary>
        /// The load global tasks async.
        /// </summary>
        private void LoadGlobalTasksAsync()
        {
            SimpleItemsDoc itemsDoc = new SimpleItemsDoc();
            this.Xm8State.Translator.SimpleItemsDescToDisplayAsync(
                this.Xm8State.CoreTables.InstanceData, 
                InstanceDataType.ScheduleTasks, 
                itemsDoc, 
                completed =>
                {
                    // A new collection replaces Items, so bindings to the old collection do not
                    // see these entries.
                    this.Items = new ObservableCollection<ScheduleTask>();
                    ScheduleTask userScheduleTask;
                    foreach (SimpleItemDoc itemDoc in itemsDoc)
                    {
                        // Loaded global tasks have no type, so SetSelectedItem falls back to the
                        // first item on a user list.
                        userScheduleTask = new ScheduleTask { Name = itemDoc.ItemName, Type = string.Empty };
                        this.Items.Add(userScheduleTask);
                    }

                    this.SetSelectedItem();
                });
        }
    }
}
