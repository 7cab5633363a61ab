/*
 * Backs a dialog that compares one labor minimum from a source PL and a target PL, showing amount,
 * description, OP and tax attributes, and phase ID for each side. The constructor creates two
 * currency calc boxes. LoadInfo then fills each side whose document exists, and SetColors marks in
 * red every field where the two sides differ. Only the source amount box is unlocked, and the
 * source description has a public setter; OK writes both back to the source document. No
 * ValueChanged handlers are attached, so the colors reflect the values at load time only.
 */
namespace Ixrerio.MP.PLCompareMerge.Presenter {
    using System.Text;
    using System.Windows.Media;
    using Core.MP.Model;
    using Core.MP.Presenter;
    using Core.Sys;
    using Ixrerio.Data.PLDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.PLCompareMerge.Model;

    public class LaborMinimumInfoPresenter : PresenterDialog<LaborMinimumInfoModel> {
        /// <summary>
        /// Turns stored descriptions into display text, keyed by Code.
        /// </summary>
        private readonly Translator _translator;

        #region Private Fields
        /// <summary>
        /// Only the source box is unlocked in LoadInfo. The target box stays read-only and only
        /// feeds the amount comparison.
        /// </summary>
        private CalcBoxModel _calcBoxSourceAmount;
        private CalcBoxModel _calcBoxTargetAmount;
        #endregion Private Fields



        /// <summary>
        /// Code is assigned before LoadInfo, which translates the descriptions with it.
        /// </summary>
        public LaborMinimumInfoPresenter([NotNull] LaborMinimumInfoModel model, [NotNull] Translator translator, [NotNull] string sourceLabel, [NotNull] string targetLabel, [NotNull] string code) : base(model) {
            _translator = translator;
            Code = code;
            // The boxes must exist before LoadInfo writes amounts into them and SetColors reads
            // them back.
            SetupCalcBoxModels();
            LoadInfo();

            SourceLabel = sourceLabel;
            TargetLabel = targetLabel;

            Title = RS.LABOR_MINIMUM_INFO_FOR(Code);

            CancelCommand = new RelayCommand(CloseWindow);
            OkCommand = new RelayCommand(OkCommandHandler);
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
        public string Code { get; private set; }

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
        public string SourceDescription { get; set; }

        /// <summary>
        /// PL Comparison property
        /// </summary>
        [CanBeNull]
        public string SourceAttributes { get; private set; }

        /// <summary>
        /// PL Comparison property
        /// </summary>
        public int SourcePhaseID { get; private set; }

        
        /// <summary>
        /// PL Comparison property
        /// </summary>
        [CanBeNull]
        public string TargetLabel { get; private set; }

        /// <summary>
        /// PL Comparison property
        /// </summary>
        [CanBeNull]
        public string TargetDescription { get; private set; }

        /// <summary>
        /// PL Comparison property
        /// </summary>
        [CanBeNull]
        public string TargetAttributes { get; private set; }

        /// <summary>
        /// PL Comparison property
        /// </summary>
        public int TargetPhaseID { get; private set; }
        #endregion PL Comparison General Properties


        #region CalcBoxModel properties
        // Colors
        [NotNull]
        public Brush AmountBrush { get; private set; }

        /// <summary>
        /// Each brush is set once by SetColors during load and raises no change notification, so
        /// later edits do not recolor the fields.
        /// </summary>
        [NotNull]
        public Brush AttributesBrush { get; private set; }

        [NotNull]
        public Brush DescriptionBrush { get; private set; }

        [NotNull]
        public Brush PhaseIdBrush { get; private set; }


        [NotNull]
        public CalcBoxPresenter SourceAmountCalcBoxPresenter { get; private set; }

        [NotNull]
        public CalcBoxPresenter TargetAmountCalcBoxPresenter { get; private set; }
        #endregion


        #region PL Comparison Command Handlers
        private void OkCommandHandler() {
            var sourceMin = _model.SourceLaborMinimum;

            // With no source minimum nothing is written, and OK only closes the dialog.
            if(sourceMin != null) {
                // The description is always written back as shown: either the CatDescToDisplay
                // text from LoadInfo or the user's edit of it.
                sourceMin.Description = SourceDescription;
                // The amount is assigned only when CompareDoubles reports a difference, so an
                // unchanged value leaves the document's Amount untouched.
                if (SysMath.CompareDoubles(sourceMin.Amount, this._calcBoxSourceAmount.DoubleVal) != 0) {
                    sourceMin.Amount = _calcBoxSourceAmount.DoubleVal;
                }
            }
            CloseWindow();
        }
        #endregion PL Comparison Command Handlers

        #region Private Functions
        /// <summary>
        /// Nothing is attached here; the edited values are read only when OK runs.
        /// </summary>
        public override void Initialized() {
            return;
        }

        private void SetupCalcBoxModels() {
            _calcBoxSourceAmount = CreateLaborMinimumCalcBox();
            _calcBoxTargetAmount = CreateLaborMinimumCalcBox();

            SourceAmountCalcBoxPresenter = new CalcBoxPresenter(_calcBoxSourceAmount) { TextAlign = CoreHorizontalAlignment.Center };
            TargetAmountCalcBoxPresenter = new CalcBoxPresenter(_calcBoxTargetAmount) { TextAlign = CoreHorizontalAlignment.Center };
        }

        private void LoadInfo() {
            PlMinimumDoc sourceMin = _model.SourceLaborMinimum;
            PlMinimumDoc targetMin = _model.TargetLaborMinimum;

            // Without a source document the source fields keep their defaults (null strings, phase
            // 0), and SetColors compares those against the target.
            if(sourceMin != null) {
                _calcBoxSourceAmount.ReadOnly = false;
                _calcBoxSourceAmount.DoubleVal = sourceMin.Amount;
                SourceAttributes = GetAttributeString(sourceMin);
                SourceDescription = _translator.CatDescToDisplay(Code, sourceMin.Description);

                SourcePhaseID = sourceMin.PhaseID;
            }

            if(targetMin != null) {
                _calcBoxTargetAmount.DoubleVal = targetMin.Amount;
                TargetAttributes = GetAttributeString(targetMin);
                TargetDescription = _translator.CatDescToDisplay(Code, targetMin.Description);
                TargetPhaseID = targetMin.PhaseID;
            }

            // Runs after both sides are loaded, because it compares them.
            SetColors();
        }

        [NotNull]
        private static CalcBoxModel CreateLaborMinimumCalcBox() {
            // Currency format with a minimum of 0.01 and no calc button. The boxes start
            // read-only.
            return new CalcBoxModel {
                ReadOnly = true,
                Format = CalcBoxFormat.Currency,
                MinValue = 0.01,
                NumDecimalPlaces = 2,
                NumDigits = 10,
                MaxValue = 999999999999.99,
                Formulas = null,
                ListData = null,
                Functions = null,
                NoParensOnFunctions = false,
                ShowCalcButton = false
            };
        }

        [NotNull]
        private static string GetAttributeString([NotNull] PlMinimumDoc min) {
            StringBuilder sb = new StringBuilder();
            // Joins the OP text and the tax text with '/', so two minimums with the same flags
            // give equal strings that SetColors can compare.
            sb.Append(min.OPable ? RS.PL_COMP_MERGE_OP : RS.PL_UI_EXT_NON_O_P);
            sb.Append('/');
            sb.Append(min.Taxable ? RS.PL_COMP_MERGE_TAXABLE : RS.PL_COMP_MERGE_EXEMPT);

            return sb.ToString();
        }


        private void SetColors() {
            // Amounts are compared through SysMath.CompareDoubles, and the other fields by plain
            // value equality. For example, phases 2 and 2 give black, while a missing target
            // (phase 0) against source phase 2 gives red.
            AmountBrush = SysMath.CompareDoubles(_calcBoxSourceAmount.DoubleVal, _calcBoxTargetAmount.DoubleVal) != 0 ? Brushes.Red : Brushes.Black;
            AttributesBrush = SourceAttributes != TargetAttributes ? Brushes.Red : Brushes.Black;
            DescriptionBrush = SourceDescription != TargetDescription ? Brushes.Red : Brushes.Black;
            PhaseIdBrush = SourcePhaseID != TargetPhaseID ? Brushes.Red : Brushes.Black;
        }
        #endregion Private Functions
    }
}
