/*
 * Backs a dialog that shows one labor component from a source PL and a target PL side by side, as
 * wage, overhead and retail boxes plus unit, tax text, description and service-charge quantity.
 * The constructor builds six calc boxes and then fills them from the model. Only the source boxes
 * are made editable, and only when a source component exists. Editing the source wage or overhead
 * recomputes burden and retail through SetSourcePrice, and editing retail back-solves overhead;
 * _handleValueChange keeps each handler from re-triggering the other. OK writes the source wage
 * and overhead back to the source PL, and the target side is display only.
 */
namespace Ixrerio.MP.PLCompareMerge.Presenter {
    using System;
    using Core.MP.Model;
    using Core.MP.Presenter;
    using Core.Sys;
    using Ixrerio.Busi.Monetary;
    using Ixrerio.Data.PLDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.PLCompareMerge.Model;


    public class LaborComponentInfoPresenter : PresenterDialog<LaborComponentInfoModel> {
        /// <summary>
        /// Turns stored unit codes and BSC descriptions into display text in LoadInfo.
        /// </summary>
        private readonly Translator _translator;


        /// <summary>
        /// Backing fields for the burden properties, which raise change notifications because the
        /// source burden is recomputed after load.
        /// </summary>
        private double _sourceLaborBurden;
        private double _targetLaborBurden;


        #region Private Fields
        private CalcBoxModel _calcBoxWorkersWageSource;
        private CalcBoxModel _calcBoxLaborOverheadSource;
        private CalcBoxModel _calcBoxRetailLaborSource;


        private CalcBoxModel _calcBoxWorkersWageTarget;
        private CalcBoxModel _calcBoxLaborOverheadTarget;
        private CalcBoxModel _calcBoxRetailLaborTarget;

        /// <summary>
        /// Re-entrancy guard for the source ValueChanged handlers. It starts false, becomes true at
        /// the end of the first SetSourcePrice, and is cleared while a handler writes another box
        /// so that write is ignored. With no source component it is never set, so the handlers do
        /// nothing.
        /// </summary>
        private bool _handleValueChange;
        #endregion Private Fields


        /// <summary>
        /// SetupCalcBoxModels must run before LoadInfo, because LoadInfo writes into the boxes it
        /// creates.
        /// </summary>
        public LaborComponentInfoPresenter([NotNull] LaborComponentInfoModel model, [NotNull] Translator translator, [NotNull] string sourceLabel, [NotNull] string targetLabel, [NotNull] string code) : base(model) {
            _translator = translator;
            SetupCalcBoxModels();
            LoadInfo();

            SourceLabel = sourceLabel;
            TargetLabel = targetLabel;
            Title = RS.LABOR_COMPONENT_INFO_FOR(code);

            CancelCommand = new RelayCommand(CloseWindow);
            OkCommand = new RelayCommand(OkCommandHandler);
        }

        /// <summary>
        /// Recomputes the source burden from the current wage box, then the retail amount from the
        /// current wage and overhead boxes plus that burden, with change handling suspended so
        /// the retail write does not trigger OnValueChangedRetailLabor.
        /// </summary>
        private void SetSourcePrice() {
            var lc = _model.SourceLaborComponents;

            _handleValueChange = false;
            // The source burden is computed from the wage now in the box, so an edited wage
            // changes it. The target burden in LoadInfo uses the overload that takes no wage.
            SourceLaborBurden = _model.SourcePL.GetLaborBurden(lc, _calcBoxWorkersWageSource.DoubleVal);
            // Retail is built from the wage and overhead boxes, so it follows the values shown
            // there.
            _calcBoxRetailLaborSource.DoubleVal = Calculate.Lab(_calcBoxWorkersWageSource.DoubleVal, _calcBoxLaborOverheadSource.DoubleVal, SourceLaborBurden);
            _handleValueChange = true;
        }

        private void LoadInfo() {
            LaborComponentDoc sourceLC = _model.SourceLaborComponents;
            LaborComponentDoc targetLC = _model.TargetLaborComponents;

            if (sourceLC != null) {
                // This is the only place the source boxes leave their read-only default, so with
                // no source component the whole source side stays locked.
                _calcBoxLaborOverheadSource.ReadOnly = _calcBoxRetailLaborSource.ReadOnly = _calcBoxWorkersWageSource.ReadOnly = false;
                double labBase = sourceLC.LabBase;
                _calcBoxWorkersWageSource.DoubleVal = labBase;

                // Wage and overhead must be in place before SetSourcePrice, which reads both boxes
                // to derive burden and retail.
                _calcBoxLaborOverheadSource.DoubleVal = sourceLC.LabMarkup;
                SetSourcePrice();


                SourceLaborUnit = _translator.UnitCodeToDisplay(sourceLC.Unit);
                SourceTaxAttributes = sourceLC.Taxable ? RS.PL_COMP_MERGE_TAXABLE : RS.PL_COMP_MERGE_EXEMPT;


                SourceDetailDescription = _translator.CmpBSCDescToDisplay(sourceLC.Code, sourceLC.BSCDesc);
                SourceBaseServiceChargeQuantity = sourceLC.BSCQty;
            }

            if (targetLC != null) {
                // Target values come straight from the stored document fields and are never
                // recomputed, since the target boxes stay read-only and have no handlers.
                TargetLaborBurden = _model.TargetPL.GetLaborBurden(targetLC);
                _calcBoxWorkersWageTarget.DoubleVal = targetLC.LabBase;
                _calcBoxLaborOverheadTarget.DoubleVal = targetLC.LabMarkup;
                _calcBoxRetailLaborTarget.DoubleVal = Calculate.Lab(targetLC.LabBase, targetLC.LabMarkup, TargetLaborBurden);
                TargetLaborUnit = _translator.UnitCodeToDisplay(targetLC.Unit);
                TargetTaxAttributes = targetLC.Taxable ? RS.PL_COMP_MERGE_TAXABLE : RS.PL_COMP_MERGE_EXEMPT;

                TargetBaseServiceChargeQuantity = targetLC.BSCQty;
                TargetDetailDescription = _translator.CmpBSCDescToDisplay(targetLC.Code, targetLC.BSCDesc);
            }
        }

        private void SetupCalcBoxModels() {
            _calcBoxWorkersWageSource = CreateLaborComponentCalcBox();
            _calcBoxLaborOverheadSource = CreateLaborComponentCalcBox();
            _calcBoxRetailLaborSource = CreateLaborComponentCalcBox();


            _calcBoxWorkersWageTarget = CreateLaborComponentCalcBox();
            _calcBoxLaborOverheadTarget = CreateLaborComponentCalcBox();
            _calcBoxRetailLaborTarget = CreateLaborComponentCalcBox();

            // The presenters wrap the same CalcBoxModel instances that the handlers read and
            // write.
            WorkersWageSourceCalcBoxPresenter = new CalcBoxPresenter(_calcBoxWorkersWageSource) { TextAlign = CoreHorizontalAlignment.Center };
            RetailLaborSourceCalcBoxPresenter = new CalcBoxPresenter(_calcBoxRetailLaborSource) { TextAlign = CoreHorizontalAlignment.Center };
            LaborOverheadSourceCalcBoxPresenter = new CalcBoxPresenter(_calcBoxLaborOverheadSource) { TextAlign = CoreHorizontalAlignment.Center };


            WorkersWageTargetCalcBoxPresenter = new CalcBoxPresenter(_calcBoxWorkersWageTarget) { TextAlign = CoreHorizontalAlignment.Center };
            LaborOverheadTargetCalcBoxPresenter = new CalcBoxPresenter(_calcBoxLaborOverheadTarget) { TextAlign = CoreHorizontalAlignment.Center };
            RetailLaborTargetCalcBoxPresenter = new CalcBoxPresenter(_calcBoxRetailLaborTarget) { TextAlign = CoreHorizontalAlignment.Center };
        }


        #region PL Comparison Relay Command Properties
        /// <summary>
        /// Relay Command property
        /// </summary>
        [NotNull]
        public RelayCommand CancelCommand { get; private set; }

        /// <summary>
        /// Relay Command property
        /// </summary>
        [NotNull]
        public RelayCommand OkCommand { get; private set; }
        #endregion PL Comparison Presenter Relay Command Properties

        #region PL Comparison General Properties
        /// <summary>
        /// PL Comparison property
        /// </summary>
        [NotNull]
        public string Title { get; private set; }

        /// <summary>
        /// PL Comparison property
        /// </summary>
        [CanBeNull]
        public string SourceLabel { get; private set; }

        /// <summary>
        /// PL Comparison property
        /// </summary>
        [CanBeNull]
        public string SourceLaborUnit { get; private set; }

        /// <summary>
        /// PL Comparison property
        /// </summary>
        [CanBeNull]
        public string SourceTaxAttributes { get; private set; }

        /// <summary>
        /// PL Comparison property
        /// </summary>
        public double SourceBaseServiceChargeQuantity { get; private set; }

        /// <summary>
        /// PL Comparison property
        /// </summary>
        [CanBeNull]
        public string SourceDetailDescription { get; private set; }


        /// <summary>
        /// PL Comparison property
        /// </summary>
        public double SourceLaborBurden {
            get {
                return _sourceLaborBurden;
            }
            // Notifies on every set, including the recomputation after each wage or overhead edit,
            // so a bound burden display follows the edits.
            set {
                _sourceLaborBurden = value;
                OnChange("SourceLaborBurden");
            }
        }


        /// <summary>
        /// PL Comparison property
        /// </summary>
        [CanBeNull]
        public string TargetLabel { get; private set; }

        /// <summary>
        /// PL Comparison property
        /// </summary>
        [CanBeNull]
        public string TargetLaborUnit { get; private set; }

        /// <summary>
        /// PL Comparison property
        /// </summary>
        [CanBeNull]
        public string TargetTaxAttributes { get; private set; }

        /// <summary>
        /// PL Comparison property
        /// </summary>
        public double TargetBaseServiceChargeQuantity { get; private set; }

        /// <summary>
        /// PL Comparison property
        /// </summary>
        [CanBeNull]
        public string TargetDetailDescription { get; private set; }


        /// <summary>
        /// PL Comparison property
        /// </summary>
        public double TargetLaborBurden {
            get {
                return _targetLaborBurden;
            }
            set {
                _targetLaborBurden = value;
                OnChange("TargetLaborBurden");
            }
        }
        #endregion PL Comparison General Properties


        #region CalcBoxModel properties
        [NotNull]
        public CalcBoxPresenter WorkersWageSourceCalcBoxPresenter { get; private set; }

        [NotNull]
        public CalcBoxPresenter LaborOverheadSourceCalcBoxPresenter { get; private set; }

        [NotNull]
        public CalcBoxPresenter RetailLaborSourceCalcBoxPresenter { get; private set; }

        [NotNull]
        public CalcBoxPresenter WorkersWageTargetCalcBoxPresenter { get; private set; }

        [NotNull]
        public CalcBoxPresenter LaborOverheadTargetCalcBoxPresenter { get; private set; }

        [NotNull]
        public CalcBoxPresenter RetailLaborTargetCalcBoxPresenter { get; private set; }
        #endregion

        #region DialogPresenterBase Overrides
        /// <summary>
        /// Handlers are attached only to the three source boxes. Retail has its own handler because
        /// a retail edit back-solves overhead instead of recomputing retail.
        /// </summary>
        public override void Initialized() {
            _calcBoxRetailLaborSource.ValueChanged += OnValueChangedRetailLabor;
            _calcBoxWorkersWageSource.ValueChanged += OnValueChangedCalcBoxes;
            _calcBoxLaborOverheadSource.ValueChanged += OnValueChangedCalcBoxes;
        }

        /// <summary>
        /// Detaches exactly the handlers that Initialized attached, then runs the base close logic.
        /// </summary>
        public override void DialogClosed() {
            _calcBoxRetailLaborSource.ValueChanged -= OnValueChangedRetailLabor;
            _calcBoxWorkersWageSource.ValueChanged -= OnValueChangedCalcBoxes;
            _calcBoxLaborOverheadSource.ValueChanged -= OnValueChangedCalcBoxes;
            base.DialogClosed();
        }
        #endregion

        #region PL Comparison Command Handlers
        /// <summary>
        /// Only wage and overhead are stored, because retail and burden are derived from them; a
        /// retail edit persists through the overhead it back-solved. Cancel closes without this
        /// presenter writing anything.
        /// </summary>
        private void OkCommandHandler() {
            var sourceLC = _model.SourceLaborComponents;

            if (sourceLC != null) {
                var sourcePL = _model.SourcePL;

                sourcePL.SetLaborComponentLabBase(sourceLC, _calcBoxWorkersWageSource.DoubleVal);
                sourcePL.SetLaborComponentLabMarkup(sourceLC, _calcBoxLaborOverheadSource.DoubleVal);

            }
            CloseWindow();
        }
        #endregion PL Comparison Command Handlers





        #region Handle Event
        private void OnValueChangedRetailLabor([CanBeNull] object sender, [CanBeNull] EventArgs e) {

            if(_handleValueChange) {
                // Cleared so the overhead write below, which raises OnValueChangedCalcBoxes, does
                // not recompute retail from the new overhead.
                _handleValueChange = false;

                // Overhead is taken as retail minus wage and burden. For example, retail 50, wage
                // 30 and burden 5 give overhead 15. Burden is not recomputed here because the wage
                // did not change.
                var val = _calcBoxRetailLaborSource.DoubleVal - (_calcBoxWorkersWageSource.DoubleVal + this.SourceLaborBurden);

                _calcBoxLaborOverheadSource.DoubleVal = val;

                _handleValueChange = true;
            }
        }


        private void OnValueChangedCalcBoxes([CanBeNull] object sender, [CanBeNull] EventArgs e) {
            if(_handleValueChange) {
                // A wage or overhead edit recomputes burden and retail. SetSourcePrice clears the
                // flag itself while it writes retail.
                SetSourcePrice();
            }
        }
        #endregion Handle Event

        #region Private and Static Methods
        [NotNull]
        private static CalcBoxModel CreateLaborComponentCalcBox() {
            // Each box starts read-only, with a minimum of 0 and two decimal places. LoadInfo
            // unlocks only the source boxes.
            return new CalcBoxModel {
                ReadOnly = true,
                Format = CalcBoxFormat.Number,
                MinValue = 0.0,
                NumDecimalPlaces = 2,
                NumDigits = 10,
                MaxValue = 999999999999.99,
                Formulas = null,
                ListData = null,
                Functions = null,
                NoParensOnFunctions = false
            };
        }
        #endregion Private and Static Methods
    }
}
