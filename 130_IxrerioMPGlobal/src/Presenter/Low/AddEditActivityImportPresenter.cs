/*
 * Backs a dialog that adds or edits one process activity record held in the model's ProcessRecord.
 * The four text properties read the record through the Translator's ToDisplay methods and write
 * back through the matching FromDisplay methods, raising a change notice for the view. OK
 * validates the process and activity, then either updates the record under its old process and
 * activity keys or inserts it only when that pair is new. Success sets DialogResult to true and
 * closes the window; failures raise a warning and leave the dialog open, and Cancel closes with
 * DialogResult false.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Controls;

using Ixrerio.Data.Res;
using Ixrerio.MP.Global.Model.Low;
using Ixrerio.Interface.ITables;

using Core.Sys;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Presenter;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys.ButtonControllers;

namespace Ixrerio.MP.Global.Presenter.Low
    {
    public class AddEditActivityImportPresenter : PresenterDialog<AddEditActivityImportModel>
        {
        /// <summary>
        /// Assigned by the view; OkClick calls it with a resource message when the process text is
        /// empty, while the later checks go through SendWarning instead.
        /// </summary>
        public Action<string> ShowWarning;


        /// <summary>
        /// Backing field for ButtonList, filled in the constructor with the OK and Cancel buttons.
        /// </summary>
        private ButtonListModel _buttonList;

        #region Properties
        /// <summary>
        /// Converts each field between its stored form in the record and the form shown in the text
        /// boxes.
        /// </summary>
        private Ixrerio.Interface.ITables.Translator Translator { get { return _model.Translator; } }

        public string ProcessText
            {
            get
                {
                return Translator.ProcessCodeToDisplay(_model.ProcessRecord.Process);
                }
            set
                {
                _model.ProcessRecord.Process = Translator.ProcessCodeFromDisplay(value);
                OnChange("ProcessText");
                }
            }

        public string ActivityText
            {
            get
                {
                // The activity is translated in the context of the record's current process, so
                // the same activity code can display differently under another process.
                return Translator.ProcessActivityToDisplay(_model.ProcessRecord.Process, _model.ProcessRecord.Activity);
                }
            set
                {
                // Uses the process already stored in the record, so the process must be set before
                // the activity for the conversion to use the right context.
                _model.ProcessRecord.Activity = Translator.ProcessActivityFromDisplay(_model.ProcessRecord.Process, value);
                OnChange("ActivityText");
                }
            }

        public string DescText
            {
            get
                {
                // The short description and the long text share the same description conversion
                // pair.
                return Translator.ProcessActivityDescToDisplay(_model.ProcessRecord.Description);
                }
            set
                {
                _model.ProcessRecord.Description = Translator.ProcessActivityDescFromDisplay(value);
                OnChange("DescText");
                }
            }

        public string LongDescRTFText
            {
            get
                {
                return Translator.ProcessActivityDescToDisplay(_model.ProcessRecord.Text);
                }
            set
                {
                _model.ProcessRecord.Text = Translator.ProcessActivityDescFromDisplay(value);
                OnChange("LongDescRTFText");
                }
            }

        public ButtonListModel ButtonList
            {
            get
                {
                return _buttonList;
                }
            set
                {
                _buttonList = value;
                OnChange("ButtonList");
                }
            } // ButtonList

        #endregion // Properties

        /// <summary>
        /// Builds the dialog's two buttons in order, OK then Cancel, laid out horizontally and
        /// wired to OkClick and CancelClick.
        /// </summary>
        public AddEditActivityImportPresenter(AddEditActivityImportModel model)
            : base(model)
            {
            _buttonList = new ButtonListModel();
            _buttonList.CreateButton(new ButtonController(true, Core.Data.Res.RS.OK, OkClick));
            _buttonList.CreateButton(new ButtonController(true, Core.Data.Res.RS.CANCEL, CancelClick));
            _buttonList.ListOrientation = Orientation.Horizontal;

            OnChange("ButtonList");
            } // constructor

        public override void Initialized()
            {
            } // Initialized()

        /// <summary>
        /// Each argument is converted to display form and then assigned through its property
        /// setter, which converts it back and stores it in the record. Process is set first because
        /// the activity setter reads the stored process.
        /// </summary>
        public void SetValues(string process, string activity, string desc, string longDesc)
            {
            ProcessText = Translator.ProcessCodeToDisplay(process);
            ActivityText = Translator.ProcessActivityToDisplay(process, activity);
            DescText = Translator.ProcessActivityDescToDisplay(desc);
            LongDescRTFText = Translator.ProcessActivityDescToDisplay(longDesc);
            } // SetValues()

        private void OkClick()
            {
            // The process text is checked first, then the record's activity for both edit and
            // add; the add path also checks the record's process itself.
            if (string.IsNullOrEmpty(ProcessText))
                {
                ShowWarning(RS.IXRERIO_UI_LOW_PROCESS_EMPTY);
                return;
                } // if (string.IsNullOrEmpty

                // The process activity table from the shared state, used here by the edit path;
                // AddRecordToDatabase fetches it again for itself.
                IProcessActivity processActivity = _model.State.Xm8Tables.ProcessActivity;

            if (string.IsNullOrEmpty(_model.ProcessRecord.Activity))
                {
                SendWarning(RS.XC_UI_ACT_ADD_REQUIREMENT);
                return;
                }

            if (_model.EditingActivity) // if we are in the process of editing a ProcessActivity record...
                {
                    // The old process and activity identify the row to change, so the edit may
                    // change either key. When the callback reports false nothing happens and the
                    // dialog stays open for another try.
                    processActivity.UpdateAsync(_model.OldProcess, _model.OldActivity, _model.ProcessRecord,
                         (wasUpdated) =>
                             {
                             // We simply return so that the regular process
                             // is executed again, and nothing in the Dialog is changed.
                             if (wasUpdated == true)
                                 {
                                 _model.DialogResult = true;
                                 CloseWindow();
                                 }
                             }      // lambda wasUpdated 
                    ); // lambda processActivity
                } // if inEditingState
            else
                {
                AddRecordToDatabase();
                }
         } // OkClick()

        /// <summary>
        /// This inserts a new record only when no record with the same process and activity exists.
        /// OkClick has already refused an empty activity; an empty process is refused here.
        /// </summary>
        private void AddRecordToDatabase()
            {
            string process = _model.ProcessRecord.Process;
            string activity = _model.ProcessRecord.Activity;

            if (string.IsNullOrEmpty(process))
                {
                SendWarning(RS.XC_UI_ACT_ADD_REQUIREMENT);
                return;
                } // if (string.IsNullOrEmpty(process)...

            // We have a new ProcessActiviy record.
            IProcessActivity processActivity = _model.State.Xm8Tables.ProcessActivity;
            // The callback separates three outcomes: a duplicate pair, a successful insert, and an
            // insert that did not happen for another reason.
            processActivity.AddIfNotExistsAsync(process, activity, _model.ProcessRecord,
                (existed, wasAdded) =>
                    {
                    // A record with the same process and activity already exists, so the duplicate
                    // warning is shown and the dialog stays open.
                    if (existed)
                        {
                        SendWarning(RS.XC_UI_ACT_DUP_REC);
                        return;
                        } // if (existed == true

                    if (wasAdded == true)
                        {
                        _model.DialogResult = true;
                        CloseWindow();
                        } // if (wasAdded == true
                    else
                        {
                        // Not a duplicate but not added either, so a general add failure is
                        // reported.
                        SendWarning(RS.XC_UI_ACT_ADD_FAILURE);
                        }
                    }      // lambda wasUpdated 
            ); // lambda processActivity

            } // AddRecordToDatabase()

        /// <summary>
        /// Closes without touching the database; DialogResult false tells the caller nothing
        /// changed.
        /// </summary>
        private void CancelClick()
            {
            _model.DialogResult = false;
            CloseWindow();
            } // CancelClick


        } // class AddEditActivityImportPresenter
    } // namespace Ixrerio.MP.Global.Presenter.Low
