/*
 * Runs the dialog that creates a schedule template from a name and a description. The name setter
 * cuts the name to 20 characters and upper-cases it. OK runs ValidateFields, which checks both
 * fields locally and then asks the instance data asynchronously whether a template with that name
 * exists. Its answer goes to CloseWindowIfValid, which sets the dialog results, raises
 * ValidationComplete and closes the window only on success. Cancel closes with a false result
 * without validating.
 */
using System;
using System.Windows.Input;
using Core.Sys;
using Ixrerio.Data.Res;
using Ixrerio.MP.ProjMan.Model;

namespace Ixrerio.MP.ProjMan.Presenter
{
    public class AddScheduleTemplatePresenter : PresenterDialog<AddScheduleTemplateModel>
    {
        #region Constructor

        public AddScheduleTemplatePresenter([NotNull] AddScheduleTemplateModel model)
            : base(model)
        {
            OkCommand = new RelayCommand(OnOkCommand);
            CancelCommand = new RelayCommand(OnCancelCommand);
        }

        #endregion

        #region Public Event Handlers

        /// <summary>
        /// Optional callback that receives the validation outcome on every OK attempt, valid or
        /// not.
        /// </summary>
        public Action<bool> ValidationComplete;

        #endregion

        #region Presenter Commands

        private ICommand _cmdOk;
        public ICommand OkCommand
        {
            [NotNull]
            get { return _cmdOk; }
            [NotNull]
            set { _cmdOk = value; }
        }


        private ICommand _cmdCancel;
        public ICommand CancelCommand
        {
            [NotNull]
            get { return _cmdCancel; }
            [NotNull]
            set { _cmdCancel = value; }
        }

        #endregion


        #region Presenter Methods

        public override void Initialized()
        {
        }
        #endregion

        #region Properties Methods

        public string TemplateDescription
        {
            [NotNull]
            get { return this._model.TemplateDescription; }
            [NotNull]
            set
            {
                this._model.TemplateDescription = value;
                this.OnChange("TemplateDescription");
            }
        }

        public string TemplateName
        {
            [NotNull]
            get { return this._model.TemplateName; }
            [NotNull]
            set
            {
                // Null becomes empty, then the text is cut to MaxLengthTemplateName and
                // upper-cased: "weekly shift plan template A" is stored as "WEEKLY SHIFT PLAN TE".
                var raw = value ?? string.Empty;
                var amount = raw.Length > MaxLengthTemplateName ? MaxLengthTemplateName : raw.Length;
                raw = raw.Substring(0, amount).ToUpper();
                this._model.TemplateName = raw;
                this.OnChange("TemplateName");
            }
        }

        public int MaxLengthTemplateName { get { return 20; } }
        #endregion

        #region Handle Events Methods

        private void OnOkCommand()
        {
            // Validation can finish inside an asynchronous callback, so the closing step is passed
            // in as the continuation instead of being decided from a return value.
            ValidateFields(CloseWindowIfValid);
        }

        protected void CloseWindowIfValid(bool fieldsAreValid)
        {
            if (fieldsAreValid)
            {
                // Both the model and the presenter get the result before ValidationComplete runs
                // and the window closes, so listeners already see DialogResult true.
                this._model.DialogResult = true;
                this.DialogResult = true;
                RunValidationCompleteAction(fieldsAreValid);
                CloseWindow();
                return;
            }

            RunValidationCompleteAction(fieldsAreValid);
        }

        private void RunValidationCompleteAction(bool valid)
        {
            if (ValidationComplete != null)
            {
                SysAction.RunAction(ValidationComplete, valid);
            }
        }

        private void ValidateFields([NotNull] Action<bool> onComplete)
        {
            // Assigning through the property applies the length cap and upper-casing again after
            // the trim, and this trimmed name is the one looked up below.
            this.TemplateName = this.TemplateName.Trim();
            if (this.TemplateName.Length == 0)
            {
                SendWarning(RS.FIELD_CANT_BE_EMPTY(RS.PROJMAN_UI_TEMPLATE_NAME));
                SysAction.RunAction(onComplete, false);
                return;
            }

            if (this.TemplateDescription.Length == 0)
            {
                SendWarning(RS.FIELD_CANT_BE_EMPTY(RS.PROJMAN_UI_TEMPLATE_DESCRIPTION));
                SysAction.RunAction(onComplete, false);
                return;
            }

            // Requires the model's Xm8State to also be an ICoreState; otherwise the cast throws.
            var coreTables = ((Core.Interface.ITables.ICoreState)_model.Xm8State).CoreTables;
            coreTables.InstanceData.GetAsync(
                Core.Interface.ITables.InstanceDataType.ScheduleTemplate, 
                TemplateName, 
                (completed, description, xactDoc) =>
                    {
                        // Only a completed lookup that returns a document counts as a duplicate;
                        // any other outcome, including an incomplete lookup, reports the fields as
                        // valid.
                        if (completed && xactDoc != null)
                        {
                            SendWarning(RS.DATA_TRANS_ALREADY_EXIST(TemplateName));
                            SysAction.RunAction(onComplete, false);
                            return;
                        }

                        SysAction.RunAction(onComplete, true);
                    });
        }

        private void OnCancelCommand()
        {
            this._model.DialogResult = false;
            this.DialogResult = false;
            CloseWindow();
        }

        /// <summary>
        /// Goes through the TemplateName setter, so the same null handling, length cap and
        /// upper-casing apply.
        /// </summary>
        public void UpdateTemplateNameChanges([Core.Sys.NotNull]string templateName)
        {
            TemplateName = templateName;
        }
        #endregion
    }
}
