/*
 * Backs the LID tab of the estimate print options, exposing label texts read-only and seven
 * editable values from the shared model. Each editable setter writes the model and raises a change
 * notification. The reset command asks the model to restore its values and then notifies every
 * editable property so the view re-reads them. Report changes, refresh and saving do nothing on
 * this tab.
 */
using System.Windows.Input;
using Core.Sys.Windows;
using Ixrerio.Data.Res;
using Ixrerio.MP.Print.Model;

namespace Ixrerio.MP.Print.Presenter
{
    public class LIDOptionsPresenter : EstimateTabPresenter<LIDOptionsModel>
    {

        /// <summary>
        /// The command is created here and wired to ResetValues, so it exists before any view binds
        /// to it.
        /// </summary>
        public LIDOptionsPresenter(LIDOptionsModel model)
            : base(model)
        {
            ResetCommand = new RelayCommand(ResetValues);
        }

        public override void Initialized()
        {
        }

        public override object Header
        {
            get
            {
                return RS.PRINT_SEL_LID;
            }
        }

        public override EstimateReportTab Tab
        {
            get
            {
                return EstimateReportTab.LID;
            }
        }

        /// <summary>
        /// Has no body: switching reports leaves the entered values as they are.
        /// </summary>
        public override void ReportChanged(ReportDocExt newReport)
        {
        }

        public override void Refresh()
        {
        }

        /// <summary>
        /// Has no body, so this presenter writes nothing back from this tab.
        /// </summary>
        public override void SaveSettings()
        {
        }

        #region Properties

        /// <summary>
        /// The label and button texts come straight from the model, with no setter and no change
        /// notification.
        /// </summary>
        public string ReplaceLabelText
        {
            get
            {
                return _model.ReplaceLabelText;
            }
        }

        public string RemoveLabelText
        {
            get
            {
                return _model.RemoveLabelText;
            }
        }

        public string RandRLabelText
        {
            get
            {
                return _model.RandRLabelText;
            }
        }

        public string DetachResetLabelText
        {
            get
            {
                return _model.DetachResetLabelText;
            }
        }

        public string RepairLabelText
        {
            get
            {
                return _model.RepairLabelText;
            }
        }

        public string MaterialLabelText
        {
            get
            {
                return _model.MaterialLabelText;
            }
        }

        public string InstallLabelText
        {
            get
            {
                return _model.InstallLabelText;
            }
        }

        public string ResetButtonText
        {
            get
            {
                return _model.ResetButtonText;
            }
        }

        /// <summary>
        /// Each of the seven editable values follows the same pattern: store into the model, then
        /// notify by property name so a bound view updates.
        /// </summary>
        public string Replace
        {
            get
            {
                return _model.Replace;
            }
            set
            {
                _model.Replace = value;
                OnChange(() => Replace);
            }
        }

        public string Remove
        {
            get
            {
                return _model.Remove;
            }
            set
            {
                _model.Remove = value;
                OnChange(() => Remove);
            }
        }

        public string RemoveAndReplace
        {
            get
            {
                return _model.RemoveAndReplace;
            }
            set
            {
                _model.RemoveAndReplace = value;
                OnChange(() => RemoveAndReplace);
            }
        }

        public string DetachAndReset
        {
            get
            {
                return _model.DetachAndReset;
            }
            set
            {
                _model.DetachAndReset = value;
                OnChange(() => DetachAndReset);
            }
        }

        public string Repair
        {
            get
            {
                return _model.Repair;
            }
            set
            {
                _model.Repair = value;
                OnChange(() => Repair);
            }
        }

        public string MaterialOnly
        {
            get
            {
                return _model.MaterialOnly;
            }
            set
            {
                _model.MaterialOnly = value;
                OnChange(() => MaterialOnly);
            }
        }

        public string InstallOnly
        {
            get
            {
                return _model.InstallOnly;
            }
            set
            {
                _model.InstallOnly = value;
                OnChange(() => InstallOnly);
            }
        }

        #endregion

        public ICommand ResetCommand { get; set; }

        #region Methods

        /// <summary>
        /// The model performs the reset, and its values change without going through these setters.
        /// Each editable property is therefore notified here explicitly; one left off this list
        /// would keep showing its old text. The label texts are not notified.
        /// </summary>
        private void ResetValues()
        {
            _model.ResetValues();
            OnChange(() => Replace);
            OnChange(() => Remove);
            OnChange(() => RemoveAndReplace);
            OnChange(() => DetachAndReset);
            OnChange(() => Repair);
            OnChange(() => MaterialOnly);
            OnChange(() => InstallOnly);
        }

        #endregion
    }
}
