/*
 * Binds a general contractor overhead-and-profit editor to its model and writes the edited values
 * into the project's parameter document. Property changes from the model are routed through
 * OnChange by the constructor, and the view's clicks and lost-focus calls each end in
 * GeneralChangeMade on the model. SaveData compares the current values with the stored parameters,
 * records an audit entry for each changed value, classifies the session's overhead-and-profit
 * action and signals DataChangedOnSave. ReloadData copies the stored values back into the editor.
 */
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;

namespace Ixrerio.MP.EWD.Presenter
{
    public class GCOPEditorPresenter : Presenter<GCOPEditorModel>, IInspectionPresenter
    {
        /// <summary>
        /// Raised by SaveData and, through DataChangedOnSaveHandler, by the model. It may be left
        /// null, since both call sites check it first.
        /// </summary>
        public VoidDelegate DataChangedOnSave;

        /// <summary>
        /// The Header for the GCOP.
        /// </summary>
        public string GCOPHeader
        {
            get
            {
                return RS.INSPECT_GCOP;
            }
        }

        public double OverheadValue
        {
            get
            {
                return _model.OverheadValue;
            }
            set
            {
                _model.OverheadValue = value;
                // Notifies bindings under the presenter's property name. ReloadData relies on this
                // to refresh the view.
                OnChange("OverheadValue");

            }
        }

        public string OverheadLblText
        {
            get
            {
                return RS.INSPECT_GENERAL_CONTRACTOR_OVERHEAD;
            }
        }

        public double ProfitValue
        {
            get
            {
                return _model.ProfitValue;
            }
            set
            {
                _model.ProfitValue = value;
                OnChange("ProfitValue");
            }
        }

        public bool TextBoxesEnabled
        {
            get
            {
                return _model.TextBoxesEnabled;
            }

            set
            {
                _model.TextBoxesEnabled = value;
            }
        }

        public string ProfitLblText
        {
            get
            {
                return RS.INSPECT_GENERAL_CONTRACTOR_PROFIT;
            }
        }

        public string EnterGCOPText
        {
            get
            {
                return RS.INSPECT_ENTER_GCOP;
            }
        }

        public string WithoutGCOPText
        {
            get
            {
                return RS.INSPECT_WITHOUT_ADDING_GCOP;
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="model"></param>
        public GCOPEditorPresenter(GCOPEditorModel model) : base(model)
        {
            _model.PropertyChanged += OnChange;
            // The model gets the wrapper rather than the field. The wrapper reads the field at
            // each call, so a handler assigned to DataChangedOnSave after construction is still
            // reached.
            _model.DataChangedOnSave = DataChangedOnSaveHandler;
        }

        public override void Initialized()
        {
        }

        /// <summary>
        /// Toggle between GCOP and no GCOP.
        /// </summary>
        public void EnterGCOPClick()
        {
            _model.EnterGCOPClick();
            // Each toggle is followed by GeneralChangeMade so the model records the edit.
            _model.GeneralChangeMade();
        }

        /// <summary>
        /// Toggle between no GCOP and GCOP.
        /// </summary>
        public void NoGCOPClick()
        {
            _model.NoGCOPClick();
            _model.GeneralChangeMade();
        }

        /// <summary>
        /// Lost focus to the Overhead or Profit comboboxes, update dataChanged.
        /// </summary>
        public void GeneralLostFocus()
        {
            _model.GeneralChangeMade();
        }

        private void DataChangedOnSaveHandler()
        {
            if (DataChangedOnSave != null)
            {
                DataChangedOnSave();
            }
        }

        public bool SaveData()
        {
            // Starts from the model's own flag, so an edit the model already marked counts even
            // when both numbers equal the stored ones.
            bool dataChanged = _model.dataChanged;
            PrmDoc parameters = ((ProjectDoc)_model.ED).Prm;

            // This is an exact double comparison. If the stored value is 10 and the current one is
            // 12, an audit entry from "10" to "12" is logged and then 12 is stored. The audit is
            // written before the assignment so the old value is still available.
            if (parameters.Overhead != OverheadValue)
            {
                _model.ED.ProjectAuditTrailFromTo(AuditType.OverheadChanged, parameters.Overhead.ToString(), OverheadValue.ToString(), "", "", "");
                parameters.Overhead = OverheadValue;
                dataChanged = true;
            }

            if (parameters.Profit != ProfitValue)
            {
                _model.ED.ProjectAuditTrailFromTo(AuditType.ProfitChanged, parameters.Profit.ToString(), ProfitValue.ToString(), "", "", "");
                parameters.Profit = ProfitValue;
                dataChanged = true;
            }

            // Reset first, so a save with no change and no ignore request leaves None.
            parameters.LastNoOPAction = NoOPAction.None;

            // IgnoreOP takes precedence. The values above are still saved, but the action is
            // DidNotEnter and DataChangedOnSave is not raised.
            if (_model.IgnoreOP)
            {
                parameters.LastNoOPAction = NoOPAction.DidNotEnter;
            }
            else if (dataChanged)
            {
                parameters.LastNoOPAction = NoOPAction.Entered;

                // no OP action this session, but we're now overriding the NONE classification
                if (DataChangedOnSave != null)
                {
                    DataChangedOnSave();
                }
            }

            // True when the model flagged a change or when either value differed from the stored
            // one.
            return dataChanged;
        }

        public bool ReloadData()
        {
            PrmDoc parameters = ((ProjectDoc)_model.ED).Prm;
            // Assigning through the properties raises change notifications for both values. This
            // method always reports success.
            OverheadValue = parameters.Overhead;
            ProfitValue = parameters.Profit;
            return true;
        }
    }
}
