/*
 * Backs the add/edit dialog for a user task. Every bound property reads and writes the model, and
 * each setter except OriginalTask raises a change notification. OK checks that the task name and
 * selection are filled in and that the name is not already in the user task list, comparing
 * without regard to case. If the checks pass, it sets the dialog result to true and closes; Cancel
 * sets it to false and closes. The commands exist only after Initialized runs.
 */
using System;
using System.Windows;
using Core.Sys;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.Interface.ITables;
using Ixrerio.Data;
using Ixrerio.Data.Res;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.Interface.ITables;


namespace Ixrerio.MP.ProjMan.Presenter
{
    public class AddEditUserTaskPresenter : PresenterDialog<AddEditUserTaskModel>
    {
        public ICommand OkButtonCommand { [NotNull]get; [NotNull]set; }
        public ICommand CancelButtonCommand { [NotNull]get; [NotNull]set; }

        public AddEditUserTaskPresenter([NotNull]AddEditUserTaskModel model)
            : base(model)
        {
        }

        public override void Initialized()
        {
            // The commands are built here, not in the constructor, so any binding read before
            // Initialized runs sees null.
            this.OkButtonCommand = new RelayCommand(this.OnOkButtonCommand);
            this.CancelButtonCommand = new RelayCommand(this.OnCancelButtonCommand);
        }

        public bool IsEditMode
        {
            [NotNull]get { return this._model.IsEditMode; }
            [NotNull]set { this._model.IsEditMode = value; this.OnChange("IsEditMode"); }
        }

        public string Title
        {
            [NotNull]get { return this._model.Title; }
            [NotNull]set { this._model.Title = value; this.OnChange("Title"); }
        }

        public string TaskText
        {
            [NotNull]get { return this._model.TaskText; }
            [NotNull]set { this._model.TaskText = value; this.OnChange("TaskText"); }
        }

        public string TypeText
        {
            [NotNull]get { return this._model.TypeText; }
            [NotNull]set { this._model.TypeText = value; this.OnChange("TypeText"); }
        }

        public ObservableCollection<ScheduleTask> Items
        {
            [NotNull]get { return this._model.Items; }
            [NotNull]set { this._model.Items = value; this.OnChange("Items"); }
        }

        public string SelectedItem
        {
            [NotNull]get { return this._model.SelectedItem; }
            [NotNull]set { this._model.SelectedItem = value; this.OnChange("SelectedItem"); }
        }

        public bool IsComboEnabled
        {
            [NotNull]get { return this._model.IsComboEnabled; }
            [NotNull]set { this._model.IsComboEnabled = value; this.OnChange("IsComboEnabled"); }
        }

        /// <summary>
        /// This setter raises no change notification, because only the OK validation reads it, as
        /// the edit-mode original name.
        /// </summary>
        public ScheduleTask OriginalTask
        {
            [NotNull]get { return this._model.OriginalTask; }
            [NotNull]set { this._model.OriginalTask = value; }
        }

        /// <summary>
        /// This fixed limit of 50 is only exposed here; OnOkButtonCommand does not check TaskText
        /// length against it.
        /// </summary>
        public int MaxLenTaskDescription
        {
            get { return 50; }
        }

        public void OnOkButtonCommand()
        {
            // An empty name and an empty selection both fall through to the same "task name can't
            // be empty" warning.
            if (!string.IsNullOrEmpty(this.TaskText) && !string.IsNullOrEmpty(this.SelectedItem))
            {
                if (this._model.IsEditMode)
                {
                    // When renaming, a listed name counts as a duplicate only if it differs from
                    // the task's own name. For example, with original "Build" and typed "build",
                    // the name is found in the list but matches the original, so it is accepted.
                    // OriginalTask must be set whenever IsEditMode is true.
                    if (this.DoesUserTaskListContain(this.TaskText) && this.TaskText.ToUpper() != this._model.OriginalTask.Name.ToUpper())
                    {
                        this.SendWarning(RS.DATA_TRANS_ALREADY_EXIST(this.TaskText));
                        return;
                    }
                }
                else
                {
                    if (this.DoesUserTaskListContain(this.TaskText) == true)
                    {
                        this.SendWarning(RS.DATA_TRANS_ALREADY_EXIST(this.TaskText));
                        return;
                    }
                }
                // The result is written to both the model and the presenter before closing, so a
                // caller can read either one.
                this._model.DialogResult = true;
                this.DialogResult = true;
                this.CloseWindow();
            }
            else
            {
                this.SendWarning(RS.FIELD_CANT_BE_EMPTY(RS.TASK_NAME));
            }
        }

        private bool DoesUserTaskListContain([NotNull]string taskName)
        {
            // This is a linear, case-insensitive scan using ToUpper on both sides; an empty list
            // yields false.
            foreach (string str in this._model.UserTaskList)
            {
                if (str.ToUpper() == taskName.ToUpper())
                    return true;
            }
            return false;
        }

        public void OnCancelButtonCommand()
        {
            this._model.DialogResult = false;
            this.DialogResult = false;
            this.CloseWindow();
        }
    }
}
