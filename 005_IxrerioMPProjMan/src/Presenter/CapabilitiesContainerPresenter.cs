/*
 * Loads the schedule task list and shows, for each task, whether it is qualified, with its
 * adjustment and multiple-job flag, then writes the qualified tasks back to the capability
 * document. The constructor marks the presenter busy. Initialized resets the grid collection and
 * starts an asynchronous fetch of task names; the callback sorts them, builds one grid row per
 * task and clears IsBusy. Save rebuilds the CapabilitiesDoc from the grid rows and does nothing
 * when the presenter is read-only.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using Core.Data;
using Core.Interface.ITables;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.Data.Res;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class CapabilitiesContainerPresenter : Presenter<CapabilitiesContainerModel>
    {
        #region Properties

        [NotNull]
        public ObservableCollection<CapabilitiesTask> CapabilitiesTaskCollection
        {
            get { return this._model.CapabilitiesTasksCollection; }
            [NotNull]
            set
            {
                _model.CapabilitiesTasksCollection = value;
                this.OnChange("CapabilitiesTaskCollection");
            }
        }

        [NotNull]
        public IXm8State Xm8State
        {
            get { return this._model.Xm8State; }
        }

        [NotNull]
        public CapabilitiesDoc CapabilitiesDocument
        {
            get { return this._model.CapabilityDocument; }
        }

        public bool ReadOnly
        {
            get { return this._model.ReadOnly; }
        }

        [NotNull]
        public ObservableCollection<string> TaskNames
        {
            get { return this._model.TaskNames; }
            [NotNull]
            set
            {
                _model.TaskNames = value;
                this.OnChange("TaskNames");
            }
        }

        public bool IsBusy
        {
            get { return this._model.IsBusy; }
            set
            {
                _model.IsBusy = value;
                this.OnChange("IsBusy");
            }
        }

        public Color BackgroundColor
        {
            get { return Colors.White; }
        }
        #endregion

        #region Constructor
        public CapabilitiesContainerPresenter([NotNull] CapabilitiesContainerModel model)
            : base(model)
        {
            // Stays true until the task-name callback has filled the grid.
            this.IsBusy = true;
        }

        #endregion

        #region Presenter Methods

        public override void Initialized()
        {
            CapabilitiesTaskCollection = new ObservableCollection<CapabilitiesTask>();
            GetTaskNames();
        }

        /// <summary>
        /// Returns false without touching the document when read-only, and true after rebuilding
        /// it.
        /// </summary>
        public bool Save()
        {
            if (ReadOnly)
                return false;

            // The document is emptied and rebuilt from the grid, so a task whose IsQualified is
            // false loses any capability entry it had.
            _model.CapabilityDocument.RemoveAll();
            foreach (var task in CapabilitiesTaskCollection)
            {
                if (!task.IsQualified)
                    continue;

                // TaskName already holds the stored task code.
                var doc = new CapabilityDoc
                {
                    Task = task.TaskName,
                    Adjustment = task.Adjustment,
                    MultipleJobDay = task.IsMultipleJobs
                };
                CapabilitiesDocument.Add(doc);
            }
            return true;
        }

        private void GetTaskNames()
        {
            // Cleared first so that names from an earlier call are not kept.
            TaskNames.Clear();
            var itemsDoc = new SimpleItemsDoc();
            Xm8State.Translator.SimpleItemsDescToDisplayAsync(
                Xm8State.CoreTables.InstanceData,
                Core.Interface.ITables.InstanceDataType.ScheduleTasks,
                itemsDoc,
                (doc) =>
                {
                    // Adds each returned display name, then replaces TaskNames with a sorted copy
                    // through the setter, which raises the change for bindings before the grid is
                    // filled.
                    foreach (SimpleItemDoc simpleItemDoc in itemsDoc)
                    {
                        TaskNames.Add(simpleItemDoc.ItemName);
                    }
                    TaskNames = new ObservableCollection<string>(from t in TaskNames orderby t select t);
                    this.FillGridControl();
                    this.IsBusy = false;
                });
        }

        private void FillGridControl()
        {
            foreach (var fullTask in TaskNames)
            {
                // Display names are converted back to stored task codes, with null mapped to
                // empty, and that code is what the capability document is searched with.
                var task = Xm8State.Translator.SimpleItemDescFromDisplay(fullTask) ?? string.Empty;
                var capabilityDoc = new CapabilityDoc();
                // The result of Get becomes IsQualified; when no document comes back, the row
                // defaults to adjustment 0 and multiple jobs true, so an unknown task shows as
                // unqualified with 0 and true.
                var isQualified = _model.CapabilityDocument.Get(task, out capabilityDoc);
                var adjustment = capabilityDoc != null ? capabilityDoc.Adjustment : 0;
                var multiDays = capabilityDoc != null ? capabilityDoc.MultipleJobDay : true;
                var capsTask = new CapabilitiesTask
                {
                    IsQualified = isQualified,
                    TaskName = task,
                    TaskDisplayName = fullTask,
                    Adjustment = adjustment,
                    IsMultipleJobs = multiDays
                };
                CapabilitiesTaskCollection.Add(capsTask);
            }
        }

        #endregion
    }

}
