/*
 * Drives a formula-entry dialog: it uses the formula code in the model to pick one of many
 * formula-specific model/presenter pairs, forwards that child model's image, lines, status and
 * info-visibility notifications to this presenter's own outlets, and hands the child presenter to
 * the view through ViewControl. The chosen child is kept as an IBaseFormula, and every later
 * dialog action goes through it. OK runs a chain of callbacks (CheckForZero, then HandleZero, then
 * ValidateValues, then HandleValidation), and the dialog closes as accepted only when both checks
 * report success and SaveOffVars has run. Cancel closes at once without either check. Both paths
 * end in CloseForm, which copies the child's Answer into the model before raising EventCloseForm,
 * so the view's callbacks must be set before Initialized chooses the child.
 */
using System;
using System.Windows.Media.Imaging;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.MP.ProjCalcFormula.Model;

namespace Ixrerio.MP.ProjCalcFormula.Presenter {
    public class BaseFormulaUIPresenter : PresenterDialog<BaseFormulaUIModel> {
        /// <summary>
        /// Delegate outlets set by the view. InfoButtonClick, ViewControl, ChangeImage and
        /// ChangeLines are invoked here without a null check, so each must be assigned before the
        /// path that calls it runs, or a NullReferenceException follows.
        /// </summary>
        public Action InfoButtonClick;
        /// <summary>
        /// Not invoked here directly: Initialized adds whatever delegate this field holds at that
        /// moment to the model's ShowWarningMessage. A value assigned after Initialized is never
        /// seen by the model, and a null value at that time adds nothing.
        /// </summary>
        public Action<string> ShowWarningMessage;
        /// <summary>
        /// Receives the formula code and the chosen child presenter from GetControl, once for each
        /// matched code; this is how the view gets the formula-specific presenter to host.
        /// </summary>
        public Action<string, IBaseFormula> ViewControl;
        public Action<BitmapSource> ChangeImage;
        public Action<object> ChangeLines;
        /// <summary>
        /// Backing stores for the ChangeStatus and ChangeInfoVisible events. The forwarding
        /// handlers invoke them directly, so at least one subscriber must exist before a child
        /// model raises the matching notification.
        /// </summary>
        private Action<string> _changeStatus;
        private Action<bool> _changeInfoVisible;
        /// <summary>
        /// Signature of the close callback: true means the dialog was accepted, false means it was
        /// cancelled.
        /// </summary>
        public delegate void DelegateCloseForm(bool accept);

        /// <summary>
        /// The formula-specific presenter picked by GetControl. It stays null until a code matches,
        /// and every OK and Cancel path dereferences it, so those paths need a matched formula.
        /// </summary>
        private IBaseFormula _baseFormulaPresenterControl;

        /// <summary>
        /// Explicit add/remove accessors expose the private delegate as an event, so outside code
        /// can subscribe while only ChangeStatusHandler raises it.
        /// </summary>
        public event Action<string> ChangeStatus {
            add { _changeStatus += value; }
            remove { _changeStatus -= value; }
        }

        public event Action<bool> ChangeInfoVisible {
            add { _changeInfoVisible += value; }
            remove { _changeInfoVisible -= value; }
        }

        /// <summary>
        /// Invoked by CloseForm without a null check, so it must be set before OK or Cancel can
        /// complete.
        /// </summary>
        public DelegateCloseForm EventCloseForm { get; set; }

        /// <summary>
        /// Only builds the commands; no formula control exists until Initialized runs GetControl.
        /// </summary>
        public BaseFormulaUIPresenter([NotNull] BaseFormulaUIModel model) : base(model) {
            // Each command wraps a private handler. The command properties have public setters, so
            // replacing one from outside stops that button from reaching the handler wired here.
            OkButtonCommand = new RelayCommand(OkButtonCommandClick);
            CancelButtonCommand = new RelayCommand(CancelButtonCommandClick);
            InfoButtonCommand = new RelayCommand(InfoButtonCommandClick);
            ShowNameSmfSmartList = new RelayCommand(NameSmfSmartListButtonClick);
        }

        public System.Windows.Input.ICommand CancelButtonCommand { get; set; }
        public System.Windows.Input.ICommand OkButtonCommand { get; set; }
        public System.Windows.Input.ICommand InfoButtonCommand { get; set; }
        /// <summary>
        /// Pass-through to the model with no storage of its own: reading returns the model's
        /// command and writing replaces it.
        /// </summary>
        public System.Windows.Input.ICommand CatSLClickedCommand {
            get => _model.CatSLClickedCommand;
            set => _model.CatSLClickedCommand = value;
        }

        public System.Windows.Input.ICommand CatTextChangedCommand {
            get => _model.CatTextChangedCommand;
            set => _model.CatTextChangedCommand = value;
        }

        public System.Windows.Input.ICommand ShowNameSmfSmartList { get; private set; }

        /// <summary>
        /// First link of the accept chain. The child checks its inputs for zero and reports the
        /// result through HandleZero; nothing closes here directly.
        /// </summary>
        private void OkButtonCommandClick() {
            _baseFormulaPresenterControl.CheckForZero(HandleZero);
        }

        /// <summary>
        /// Relays straight to the view's InfoButtonClick outlet.
        /// </summary>
        private void InfoButtonCommandClick() {
            InfoButtonClick();
        }

        /// <summary>
        /// Cancel skips both checks and SaveOffVars but still goes through CloseForm, so the
        /// child's Answer is copied into the model even when the dialog is cancelled.
        /// </summary>
        private void CancelButtonCommandClick() {
            CloseForm(false);
        }

        public void NameSmfSmartListButtonClick() {
        }

        /// <summary>
        /// Found is set true before the lookup because only the fall-through branch of GetControl
        /// rewrites it. It ends false only when the code matches no case in either switch.
        /// </summary>
        public override void Initialized() {
            _model.Found = true;
            _model.ShowWarningMessage += ShowWarningMessage;
            // Chooses and shows the formula control. ViewControl is called from inside this call,
            // so the view must have assigned it by now.
            GetControl();
        }

        /// <summary>
        /// Last link of the accept chain, called back by the child's ValidateValues. A false result
        /// leaves the dialog open with no further action. A true result saves the child's values
        /// with SaveOffVars first and then closes as accepted.
        /// </summary>
        public void HandleValidation(bool isValid) {
            if (isValid) {
                _baseFormulaPresenterControl.SaveOffVars();
                CloseForm(true);
            }
        }

        /// <summary>
        /// Middle link, receiving the zero-check result from the child. Only true moves on to
        /// ValidateValues; false ends the chain here, so HandleValidation never runs and the dialog
        /// stays open.
        /// </summary>
        public void HandleZero(bool isNonZero) {
            if (isNonZero) {
                _baseFormulaPresenterControl.ValidateValues(HandleValidation);
            }
        }

        /// <summary>
        /// Shaped as a message-box callback. Any result other than Yes returns without closing. Yes
        /// closes as accepted without running the zero check, the validation or SaveOffVars.
        /// </summary>
        public void HandleYesNoQuestion(Result result, MessageBoxModel messageBoxModel) {
            if (result != Result.Yes) return;
            CloseForm(true);
        }

        /// <summary>
        /// Shared exit for every close path. Answer is read before EventCloseForm is raised, so the
        /// model already holds the result when the close handler runs. For example, Cancel calls
        /// CloseForm(false), the model receives Answer(), and then EventCloseForm(false) fires.
        /// </summary>
        private void CloseForm(bool accept) {
            _model.Answer = _baseFormulaPresenterControl.Answer();
            EventCloseForm(accept);
        }

        /// <summary>
        /// Maps the formula code to a concrete model/presenter pair. String switch labels compare
        /// exactly and case-sensitively, so "bf" matches nothing, and a null code goes to default.
        /// Each case builds the model, wraps it in its presenter, forwards its four notifications,
        /// stores the presenter as the current control, and hands it to the view.
        /// </summary>
        public void GetControl() {
            switch (_model.Formula) {
                // The child model is given this dialog model's Storage and OutFormulaData.
                case "BF": {
                    var formulaBoardFeetUIModel = new FormulaBoardFeetUIModel(_model.Storage, _model.OutFormulaData);
                    var formulaBoardFeetUIPresenter = new FormulaBoardFeetUIPresenter(formulaBoardFeetUIModel);
                    // Subscribing before ViewControl means that anything this model raises from
                    // now on, including while the view sets itself up, reaches the forwarding
                    // handlers.
                    formulaBoardFeetUIModel.ChangeImage += ChangeImageHandler;
                    formulaBoardFeetUIModel.ChangeLines += ChangeLinesHandler;
                    formulaBoardFeetUIModel.ChangeStatus += ChangeStatusHandler;
                    formulaBoardFeetUIModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    // Stored before ViewControl, so the control is already in place if the view
                    // triggers OK, Cancel or Info during its setup.
                    _baseFormulaPresenterControl = formulaBoardFeetUIPresenter;
                    ViewControl(_model.Formula, formulaBoardFeetUIPresenter);
                }
                    break;
                case "CB": {
                    var formulaConcreteBeamUIModel = new FormulaConcreteBeamUIModel(_model.Storage, _model.OutFormulaData);
                    var formulaConcreteBeamUIPresenter = new FormulaConcreteBeamUIPresenter(formulaConcreteBeamUIModel);
                    formulaConcreteBeamUIModel.ChangeImage += ChangeImageHandler;
                    formulaConcreteBeamUIModel.ChangeLines += ChangeLinesHandler;
                    formulaConcreteBeamUIModel.ChangeStatus += ChangeStatusHandler;
                    formulaConcreteBeamUIModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaConcreteBeamUIPresenter;
                    ViewControl(_model.Formula, formulaConcreteBeamUIPresenter);
                }
                    break;
                case "COL": {
                    var formulaColumnUIModel = new FormulaColumnUIModel(_model.Storage, _model.OutFormulaData);
                    var formulaColumnUIPresenter = new FormulaColumnUIPresenter(formulaColumnUIModel);
                    formulaColumnUIModel.ChangeImage += ChangeImageHandler;
                    formulaColumnUIModel.ChangeLines += ChangeLinesHandler;
                    formulaColumnUIModel.ChangeStatus += ChangeStatusHandler;
                    formulaColumnUIModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaColumnUIPresenter;
                    ViewControl(_model.Formula, formulaColumnUIPresenter);
                }
                    break;
                case "DK": {
                    var formulaDeckUIModel = new FormulaDeckUIModel(_model.Storage, _model.OutFormulaData);
                    var formulaDeckUIPresenter = new FormulaDeckUIPresenter(formulaDeckUIModel);
                    formulaDeckUIModel.ChangeImage += ChangeImageHandler;
                    formulaDeckUIModel.ChangeLines += ChangeLinesHandler;
                    formulaDeckUIModel.ChangeStatus += ChangeStatusHandler;
                    formulaDeckUIModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaDeckUIPresenter;
                    ViewControl(_model.Formula, formulaDeckUIPresenter);
                }
                    break;
                case "DRM": {
                    var formulaDormerUIModel = new FormulaDormerUIModel(_model.Storage, _model.OutFormulaData);
                    var formulaDormerUIPresenter = new FormulaDormerUIPresenter(formulaDormerUIModel);
                    formulaDormerUIModel.ChangeImage += ChangeImageHandler;
                    formulaDormerUIModel.ChangeLines += ChangeLinesHandler;
                    formulaDormerUIModel.ChangeStatus += ChangeStatusHandler;
                    formulaDormerUIModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaDormerUIPresenter;
                    ViewControl(_model.Formula, formulaDormerUIPresenter);
                }
                    break;
                case "FTG": {
                    var formulaFootingModel = new FormulaFootingModel(_model.Storage, _model.OutFormulaData);
                    var formulaFootingPresenter = new FormulaFootingPresenter(formulaFootingModel);
                    formulaFootingModel.ChangeImage += ChangeImageHandler;
                    formulaFootingModel.ChangeLines += ChangeLinesHandler;
                    formulaFootingModel.ChangeStatus += ChangeStatusHandler;
                    formulaFootingModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaFootingPresenter;
                    ViewControl(_model.Formula, formulaFootingPresenter);
                }
                    break;
                case "FW": {
                    var formulaFoundationWallModel = new FormulaFoundationWallModel(_model.Storage, _model.OutFormulaData);
                    var formulaFoundationWallPresenter = new FormulaFoundationWallPresenter(formulaFoundationWallModel);
                    formulaFoundationWallModel.ChangeImage += ChangeImageHandler;
                    formulaFoundationWallModel.ChangeLines += ChangeLinesHandler;
                    formulaFoundationWallModel.ChangeStatus += ChangeStatusHandler;
                    formulaFoundationWallModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaFoundationWallPresenter;
                    ViewControl(_model.Formula, formulaFoundationWallPresenter);
                }
                    break;
                case "GAMB": {
                    var formulaGambrelModel = new FormulaGambrelModel(_model.Storage, _model.OutFormulaData);
                    var formulaGambrelPresenter = new FormulaGambrelPresenter(formulaGambrelModel);
                    formulaGambrelModel.ChangeImage += ChangeImageHandler;
                    formulaGambrelModel.ChangeLines += ChangeLinesHandler;
                    formulaGambrelModel.ChangeStatus += ChangeStatusHandler;
                    formulaGambrelModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaGambrelPresenter;
                    ViewControl(_model.Formula, formulaGambrelPresenter);
                }
                    break;
                // GRF2 maps to the Gable pair, while GRF below maps to GableSlope. The two codes
                // create different model types and are not interchangeable.
                case "GRF2": {
                    var formulaGableModel = new FormulaGableModel(_model.Storage, _model.OutFormulaData);
                    var formulaGablePresenter = new FormulaGablePresenter(formulaGableModel);
                    formulaGableModel.ChangeImage += ChangeImageHandler;
                    formulaGableModel.ChangeLines += ChangeLinesHandler;
                    formulaGableModel.ChangeStatus += ChangeStatusHandler;
                    formulaGableModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaGablePresenter;
                    ViewControl(_model.Formula, formulaGablePresenter);
                }
                    break;
                case "GRF": {
                    var formulaGableSlopeModel = new FormulaGableSlopeModel(_model.Storage, _model.OutFormulaData);
                    var formulaGableSlopePresenter = new FormulaGableSlopePresenter(formulaGableSlopeModel);
                    formulaGableSlopeModel.ChangeImage += ChangeImageHandler;
                    formulaGableSlopeModel.ChangeLines += ChangeLinesHandler;
                    formulaGableSlopeModel.ChangeStatus += ChangeStatusHandler;
                    formulaGableSlopeModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaGableSlopePresenter;
                    ViewControl(_model.Formula, formulaGableSlopePresenter);
                }
                    break;
                // GRFW creates its own GableWithWaste pair rather than reusing either Gable type.
                case "GRFW": {
                    var formulaGableWithWasteModel = new FormulaGableWithWasteModel(_model.Storage, _model.OutFormulaData);
                    var formulaGableWithWastePresenter = new FormulaGableWithWastePresenter(formulaGableWithWasteModel);
                    formulaGableWithWasteModel.ChangeImage += ChangeImageHandler;
                    formulaGableWithWasteModel.ChangeLines += ChangeLinesHandler;
                    formulaGableWithWasteModel.ChangeStatus += ChangeStatusHandler;
                    formulaGableWithWasteModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaGableWithWastePresenter;
                    ViewControl(_model.Formula, formulaGableWithWastePresenter);
                }
                    break;
                // HFRT and HFTR further down are distinct codes that create different types
                // (RoofTieIn versus TieInRoof). Swapping the two letter orders picks the other
                // formula.
                case "HFRT": {
                    var formulaHandFramedRoofTieInUIModel =
                        new FormulaHandFramedRoofTieInUIModel(_model.Storage, _model.OutFormulaData);
                    var formulaHandFramedRoofTieInUIPresenter =
                        new FormulaHandFramedRoofTieInUIPresenter(formulaHandFramedRoofTieInUIModel);
                    formulaHandFramedRoofTieInUIModel.ChangeImage += ChangeImageHandler;
                    formulaHandFramedRoofTieInUIModel.ChangeLines += ChangeLinesHandler;
                    formulaHandFramedRoofTieInUIModel.ChangeStatus += ChangeStatusHandler;
                    formulaHandFramedRoofTieInUIModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaHandFramedRoofTieInUIPresenter;
                    ViewControl(_model.Formula, formulaHandFramedRoofTieInUIPresenter);
                }
                    break;
                case "HFR": {
                    var formulaHandFramedRoofModel = new FormulaHandFramedRoofModel(_model.Storage, _model.OutFormulaData);
                    var formulaHandFramedRoofPresenter =
                        new FormulaHandFramedRoofPresenter(formulaHandFramedRoofModel);
                    formulaHandFramedRoofModel.ChangeImage += ChangeImageHandler;
                    formulaHandFramedRoofModel.ChangeLines += ChangeLinesHandler;
                    formulaHandFramedRoofModel.ChangeStatus += ChangeStatusHandler;
                    formulaHandFramedRoofModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaHandFramedRoofPresenter;
                    ViewControl(_model.Formula, formulaHandFramedRoofPresenter);
                }
                    break;
                case "HFTR": {
                    var formulaHandFramedTieInRoofModel =
                        new FormulaHandFramedTieInRoofModel(_model.Storage, _model.OutFormulaData);
                    var formulaHandFramedTieInRoofPresenter =
                        new FormulaHandFramedTieInRoofPresenter(formulaHandFramedTieInRoofModel);
                    formulaHandFramedTieInRoofModel.ChangeImage += ChangeImageHandler;
                    formulaHandFramedTieInRoofModel.ChangeLines += ChangeLinesHandler;
                    formulaHandFramedTieInRoofModel.ChangeStatus += ChangeStatusHandler;
                    formulaHandFramedTieInRoofModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaHandFramedTieInRoofPresenter;
                    ViewControl(_model.Formula, formulaHandFramedTieInRoofPresenter);
                }
                    break;
                // HRF and HRFW both build the HipRoofSlope pair. The only difference between them
                // is the code passed to Initialized, which lets one presenter type serve both.
                case "HRF": {
                    var formulaHipRoofSlopeModel = new FormulaHipRoofSlopeModel(_model.Storage, _model.OutFormulaData);
                    var formulaHipRoofSlopePresenter = new FormulaHipRoofSlopePresenter(formulaHipRoofSlopeModel);
                    // Called right after construction and before the four notifications are wired,
                    // so anything the model raises during this call is not forwarded by this
                    // presenter. Of all the cases, only HRF and HRFW make this call.
                    formulaHipRoofSlopePresenter.Initialized(_model.Formula);
                    formulaHipRoofSlopeModel.ChangeImage += ChangeImageHandler;
                    formulaHipRoofSlopeModel.ChangeLines += ChangeLinesHandler;
                    formulaHipRoofSlopeModel.ChangeStatus += ChangeStatusHandler;
                    formulaHipRoofSlopeModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaHipRoofSlopePresenter;
                    ViewControl(_model.Formula, formulaHipRoofSlopePresenter);
                }
                    break;
                // HRF2 uses the HipRoof pair, without the Initialized step that the slope variant
                // needs.
                case "HRF2": {
                    var formulaHipRoofModel = new FormulaHipRoofModel(_model.Storage, _model.OutFormulaData);
                    var formulaHipRoofPresenter =
                        new FormulaHipRoofPresenter(formulaHipRoofModel);
                    formulaHipRoofModel.ChangeImage += ChangeImageHandler;
                    formulaHipRoofModel.ChangeLines += ChangeLinesHandler;
                    formulaHipRoofModel.ChangeStatus += ChangeStatusHandler;
                    formulaHipRoofModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaHipRoofPresenter;
                    ViewControl(_model.Formula, formulaHipRoofPresenter);
                }
                    break;
                // Same construction as HRF, but _model.Formula is HRFW here, so the presenter
                // receives a different code.
                case "HRFW": {
                    var formulaHipRoofSlopeModel = new FormulaHipRoofSlopeModel(_model.Storage, _model.OutFormulaData);
                    var formulaHipRoofSlopePresenter = new FormulaHipRoofSlopePresenter(formulaHipRoofSlopeModel);
                    formulaHipRoofSlopePresenter.Initialized(_model.Formula);
                    formulaHipRoofSlopeModel.ChangeImage += ChangeImageHandler;
                    formulaHipRoofSlopeModel.ChangeLines += ChangeLinesHandler;
                    formulaHipRoofSlopeModel.ChangeStatus += ChangeStatusHandler;
                    formulaHipRoofSlopeModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaHipRoofSlopePresenter;
                    ViewControl(_model.Formula, formulaHipRoofSlopePresenter);
                }
                    break;
                // JSTBF and JSTLF create separate board-feet and lineal-feet pairs.
                case "JSTBF": {
                    var formulaJoistBoardFeetModel = new FormulaJoistBoardFeetModel(_model.Storage, _model.OutFormulaData);
                    var formulaJoistBoardFeetPresenter =
                        new FormulaJoistBoardFeetPresenter(formulaJoistBoardFeetModel);
                    formulaJoistBoardFeetModel.ChangeImage += ChangeImageHandler;
                    formulaJoistBoardFeetModel.ChangeLines += ChangeLinesHandler;
                    formulaJoistBoardFeetModel.ChangeStatus += ChangeStatusHandler;
                    formulaJoistBoardFeetModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaJoistBoardFeetPresenter;
                    ViewControl(_model.Formula, formulaJoistBoardFeetPresenter);
                }
                    break;
                case "JSTLF": {
                    var formulaJoistLinealFeetModel =
                        new FormulaJoistLinealFeetModel(_model.Storage, _model.OutFormulaData);
                    var formulaJoistLinealFeetPresenter =
                        new FormulaJoistLinealFeetPresenter(formulaJoistLinealFeetModel);
                    formulaJoistLinealFeetModel.ChangeImage += ChangeImageHandler;
                    formulaJoistLinealFeetModel.ChangeLines += ChangeLinesHandler;
                    formulaJoistLinealFeetModel.ChangeStatus += ChangeStatusHandler;
                    formulaJoistLinealFeetModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaJoistLinealFeetPresenter;
                    ViewControl(_model.Formula, formulaJoistLinealFeetPresenter);
                }
                    break;
                case "MANS": {
                    var formulaMansardRoofModel = new FormulaMansardRoofModel(_model.Storage, _model.OutFormulaData);
                    var formulaMansardRoofPresenter = new FormulaMansardRoofPresenter(formulaMansardRoofModel);
                    formulaMansardRoofModel.ChangeImage += ChangeImageHandler;
                    formulaMansardRoofModel.ChangeLines += ChangeLinesHandler;
                    formulaMansardRoofModel.ChangeStatus += ChangeStatusHandler;
                    formulaMansardRoofModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaMansardRoofPresenter;
                    ViewControl(_model.Formula, formulaMansardRoofPresenter);
                }
                    break;
                case "MASWALL": {
                    var formulaMasonryWallModel = new FormulaMasonryWallModel(_model.Storage, _model.OutFormulaData);
                    var formulaMasonryWallPresenter = new FormulaMasonryWallPresenter(formulaMasonryWallModel);
                    formulaMasonryWallModel.ChangeImage += ChangeImageHandler;
                    formulaMasonryWallModel.ChangeLines += ChangeLinesHandler;
                    formulaMasonryWallModel.ChangeStatus += ChangeStatusHandler;
                    formulaMasonryWallModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaMasonryWallPresenter;
                    ViewControl(_model.Formula, formulaMasonryWallPresenter);
                }
                    break;
                case "MONO": {
                    var formulaMonolithicSlabModel =
                        new FormulaMonolithicSlabModel(_model.Storage, _model.OutFormulaData);
                    var formulaMonolithicSlabPresenter = new FormulaMonolithicSlabPresenter(formulaMonolithicSlabModel);
                    formulaMonolithicSlabModel.ChangeImage += ChangeImageHandler;
                    formulaMonolithicSlabModel.ChangeLines += ChangeLinesHandler;
                    formulaMonolithicSlabModel.ChangeStatus += ChangeStatusHandler;
                    formulaMonolithicSlabModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaMonolithicSlabPresenter;
                    ViewControl(_model.Formula, formulaMonolithicSlabPresenter);
                }
                    break;
                case "RCIR": {
                    var formulaRoofCircularModel = new FormulaRoofCircularModel(_model.Storage, _model.OutFormulaData);
                    var formulaRoofCircularPresenter = new FormulaRoofCircularPresenter(formulaRoofCircularModel);
                    formulaRoofCircularModel.ChangeImage += ChangeImageHandler;
                    formulaRoofCircularModel.ChangeLines += ChangeLinesHandler;
                    formulaRoofCircularModel.ChangeStatus += ChangeStatusHandler;
                    formulaRoofCircularModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaRoofCircularPresenter;
                    ViewControl(_model.Formula, formulaRoofCircularPresenter);
                }
                    break;
                case "RCON": {
                    var formulaRoofConicalModel = new FormulaRoofConicalModel(_model.Storage, _model.OutFormulaData);
                    var formulaRoofConicalPresenter = new FormulaRoofConicalPresenter(formulaRoofConicalModel);
                    formulaRoofConicalModel.ChangeImage += ChangeImageHandler;
                    formulaRoofConicalModel.ChangeLines += ChangeLinesHandler;
                    formulaRoofConicalModel.ChangeStatus += ChangeStatusHandler;
                    formulaRoofConicalModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaRoofConicalPresenter;
                    ViewControl(_model.Formula, formulaRoofConicalPresenter);
                }
                    break;
                case "SL": {
                    var formulaSlabConcreteModel = new FormulaSlabConcreteModel(_model.Storage, _model.OutFormulaData);
                    var formulaSlabConcretePresenter = new FormulaSlabConcretePresenter(formulaSlabConcreteModel);
                    formulaSlabConcreteModel.ChangeImage += ChangeImageHandler;
                    formulaSlabConcreteModel.ChangeLines += ChangeLinesHandler;
                    formulaSlabConcreteModel.ChangeStatus += ChangeStatusHandler;
                    formulaSlabConcreteModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaSlabConcretePresenter;
                    ViewControl(_model.Formula, formulaSlabConcretePresenter);
                }
                    break;
                // STB and STN create separate load-bearing and non-bearing pairs.
                case "STB": {
                    var formulaStudLoadBearingModel =
                        new FormulaStudLoadBearingModel(_model.Storage, _model.OutFormulaData);
                    var formulaStudLoadBearingPresenter =
                        new FormulaStudLoadBearingPresenter(formulaStudLoadBearingModel);
                    formulaStudLoadBearingModel.ChangeImage += ChangeImageHandler;
                    formulaStudLoadBearingModel.ChangeLines += ChangeLinesHandler;
                    formulaStudLoadBearingModel.ChangeStatus += ChangeStatusHandler;
                    formulaStudLoadBearingModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaStudLoadBearingPresenter;
                    ViewControl(_model.Formula, formulaStudLoadBearingPresenter);
                }
                    break;
                case "STN": {
                    var formulaStudNonBearingModel = new FormulaStudNonBearingModel(_model.Storage, _model.OutFormulaData);
                    var formulaStudNonBearingPresenter = new FormulaStudNonBearingPresenter(formulaStudNonBearingModel);
                    formulaStudNonBearingModel.ChangeImage += ChangeImageHandler;
                    formulaStudNonBearingModel.ChangeLines += ChangeLinesHandler;
                    formulaStudNonBearingModel.ChangeStatus += ChangeStatusHandler;
                    formulaStudNonBearingModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaStudNonBearingPresenter;
                    ViewControl(_model.Formula, formulaStudNonBearingPresenter);
                }
                    break;
                // Codes not listed above fall through here, and Found takes the result of the
                // second lookup. For example, TRAY sets it true and an unknown code sets it false.
                // This is the only branch where GetControl changes Found.
                default:
                    _model.Found = GetControl_Continued();
                    break;
            }
        }

        /// <summary>
        /// Second half of the lookup; returns whether a code matched. When nothing matches, no
        /// child is created, ViewControl is not called, and _baseFormulaPresenterControl keeps
        /// whatever it held before, which is null on the first call.
        /// </summary>
        private bool GetControl_Continued() {
            // Starts false so that an unmatched code, including null, reports failure. Each case
            // sets it true before doing any other work.
            var result = false;
            switch (_model.Formula) {
                case "STP": {
                    result = true;
                    // These codes build their model from Storage alone, without OutFormulaData.
                    // The two vaulted-ceiling codes further down pass both.
                    var formulaStepModel = new FormulaStepModel(_model.Storage);
                    var formulaStepPresenter = new FormulaStepPresenter(formulaStepModel);
                    formulaStepModel.ChangeImage += ChangeImageHandler;
                    formulaStepModel.ChangeLines += ChangeLinesHandler;
                    formulaStepModel.ChangeStatus += ChangeStatusHandler;
                    formulaStepModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaStepPresenter;
                    ViewControl(_model.Formula, formulaStepPresenter);
                }
                    break;
                case "TRAY": {
                    result = true;
                    var formulaTrayModel = new FormulaTrayModel(_model.Storage);
                    var formulaTrayPresenter = new FormulaTrayPresenter(formulaTrayModel);
                    formulaTrayModel.ChangeImage += ChangeImageHandler;
                    formulaTrayModel.ChangeLines += ChangeLinesHandler;
                    formulaTrayModel.ChangeStatus += ChangeStatusHandler;
                    formulaTrayModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaTrayPresenter;
                    ViewControl(_model.Formula, formulaTrayPresenter);
                }
                    break;
                // The presenter type names for the two trapezoid walls lack the Wall suffix their
                // models carry (FormulaTrapezoidConcretePresenter,
                // FormulaTrapezoidMasonryPresenter); the wiring is unchanged.
                case "TRCNCWAL": {
                    result = true;
                    var formulaTrapezoidConcreteWallModel = new FormulaTrapezoidConcreteWallModel(_model.Storage);
                    var formulaTrapezoidConcreteWallPresenter =
                        new FormulaTrapezoidConcretePresenter(formulaTrapezoidConcreteWallModel);
                    formulaTrapezoidConcreteWallModel.ChangeImage += ChangeImageHandler;
                    formulaTrapezoidConcreteWallModel.ChangeLines += ChangeLinesHandler;
                    formulaTrapezoidConcreteWallModel.ChangeStatus += ChangeStatusHandler;
                    formulaTrapezoidConcreteWallModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaTrapezoidConcreteWallPresenter;
                    ViewControl(_model.Formula, formulaTrapezoidConcreteWallPresenter);
                }
                    break;
                case "TRMASWAL": {
                    result = true;
                    var formulaTrapezoidMasonryWallModel = new FormulaTrapezoidMasonryWallModel(_model.Storage);
                    var formulaTrapezoidMasonryWallPresenter =
                        new FormulaTrapezoidMasonryPresenter(formulaTrapezoidMasonryWallModel);
                    formulaTrapezoidMasonryWallModel.ChangeImage += ChangeImageHandler;
                    formulaTrapezoidMasonryWallModel.ChangeLines += ChangeLinesHandler;
                    formulaTrapezoidMasonryWallModel.ChangeStatus += ChangeStatusHandler;
                    formulaTrapezoidMasonryWallModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaTrapezoidMasonryWallPresenter;
                    ViewControl(_model.Formula, formulaTrapezoidMasonryWallPresenter);
                }
                    break;
                case "TR": {
                    result = true;
                    var formulaTrussModel = new FormulaTrussModel(_model.Storage);
                    var formulaTrussPresenter = new FormulaTrussPresenter(formulaTrussModel);
                    formulaTrussModel.ChangeImage += ChangeImageHandler;
                    formulaTrussModel.ChangeLines += ChangeLinesHandler;
                    formulaTrussModel.ChangeStatus += ChangeStatusHandler;
                    formulaTrussModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaTrussPresenter;
                    ViewControl(_model.Formula, formulaTrussPresenter);
                }
                    break;
                // VRF and VRFT return to the two-argument constructor and receive OutFormulaData
                // like the cases in GetControl.
                case "VRF": {
                    result = true;
                    var formulaVaultedCeilingModel =
                        new FormulaVaultedCeilingModel(_model.Storage, _model.OutFormulaData);
                    var formulaVaultedCeilingPresenter =
                        new FormulaVaultedCeilingPresenter(formulaVaultedCeilingModel);
                    formulaVaultedCeilingModel.ChangeImage += ChangeImageHandler;
                    formulaVaultedCeilingModel.ChangeLines += ChangeLinesHandler;
                    formulaVaultedCeilingModel.ChangeStatus += ChangeStatusHandler;
                    formulaVaultedCeilingModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaVaultedCeilingPresenter;
                    ViewControl(_model.Formula, formulaVaultedCeilingPresenter);
                }
                    break;
                case "VRFT": {
                    result = true;
                    var formulaVaultedCeilingTieInModel = new FormulaVaultedCeilingTieInModel(
                        _model.Storage, _model.OutFormulaData);
                    var formulaVaultedCeilingTieInPresenter =
                        new FormulaVaultedCeilingTieInPresenter(formulaVaultedCeilingTieInModel);
                    formulaVaultedCeilingTieInModel.ChangeImage += ChangeImageHandler;
                    formulaVaultedCeilingTieInModel.ChangeLines += ChangeLinesHandler;
                    formulaVaultedCeilingTieInModel.ChangeStatus += ChangeStatusHandler;
                    formulaVaultedCeilingTieInModel.ChangeInfoVisible += ChangeInfoVisibleHandler;
                    _baseFormulaPresenterControl = formulaVaultedCeilingTieInPresenter;
                    ViewControl(_model.Formula, formulaVaultedCeilingTieInPresenter);
                }
                    break;
            }

            // True only if one of the seven cases above ran.
            return result;
        }

        /// <summary>
        /// Forwards the child model's image to the view outlet; if ChangeImage is not assigned,
        /// this call throws.
        /// </summary>
        private void ChangeImageHandler(BitmapSource image) {
            ChangeImage(image);
        }

        /// <summary>
        /// Passes the lines object through unchanged; its runtime type is whatever the child model
        /// supplies.
        /// </summary>
        private void ChangeLinesHandler(object lines) {
            ChangeLines(lines);
        }

        /// <summary>
        /// Raises this presenter's ChangeStatus event with the child's status text. With no
        /// subscriber the private delegate is null and the call throws.
        /// </summary>
        private void ChangeStatusHandler(string status) {
            _changeStatus(status);
        }

        /// <summary>
        /// Passes the child model's true/false on unchanged to ChangeInfoVisible subscribers, with
        /// the same subscriber requirement as the status handler.
        /// </summary>
        private void ChangeInfoVisibleHandler(bool visible) {
            _changeInfoVisible(visible);
        }
    }
}
