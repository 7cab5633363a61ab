/*
 * Runs the dimension dialog for one subroom of a grouping: it swaps in a child control for the
 * chosen shape and lets the form close only after a chain of callbacks. GetControl maps the
 * displayed shape to a SubroomTypeEnum, builds that shape's model and presenter, wires its image
 * changes, hands it to the view through ViewControl and records the type on the local subroom doc.
 * OK runs CheckForZero, ValidateValues, CheckForCode and then HandleCode. The missing-walls button
 * runs CheckForZero, ValidateValues and then opens the missing walls list. Each step continues
 * only when its callback receives true.
 */
namespace Ixrerio.MP.Proj.Presenter.Dim
{
    using System;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    using Core.Interface.ITables;
    using Core.MP.Model;
    using Core.Sys;
    
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.Res;
    using Ixrerio.Interface.ITables;
    using Ixrerio.MP.Proj.Model;
    using Ixrerio.MP.Proj.Model.Dim;
    using Translator = Ixrerio.Interface.ITables.Translator;

    public class BaseDimensionFormPresenter : PresenterDialog<BaseDimensionFormModel>
    {
        #region Public Properties

        public EventShowGroupingSmartList ShowGroupingSmartListEvent { get; set; }

        /// <summary>
        /// CloseForm invokes this without a null check, so the view must assign it before OK,
        /// Cancel or a Yes answer can close the form.
        /// </summary>
        public DelegateCloseForm EventCloseForm { get; set; }

        [NotNull]
        public string Title
        {
            get { return _model.Title; }
            set { _model.Title = value; }
        }

        [NotNull]
        public System.Collections.ObjectModel.ObservableCollection<string> DimensionShapes
        {
            get { return _model.DimensionShapes; }
        }

        [NotNull]
        public string SelectedShape
        {
            get { return _model.SelectedShape; }
            set
            {
                // GetControl reads SelectedShape, so the model is updated first; every change then
                // builds a fresh child presenter that replaces _baseDimPresenterControl.
                _model.SelectedShape = value;
                OnChange("SelectedShape");
                GetControl();
            }
        }

        [NotNull]
        public string MissingWalls
        {
            get { return _model.MissingWalls; }
        }

        [NotNull]
        public string CurrentSubroom
        {
            get { return _model.CurrentSubroom; }
            set { _model.CurrentSubroom = value; }
        }

        public bool IsSubroomTextEnabled
        {
            get { return _model.IsSubroomTextEnabled; }
        }

        /// <summary>
        /// Fixed once in the constructor from the project's metric flag and never changed
        /// afterwards.
        /// </summary>
        public SketchDimensionUnit DefaultSpinnerUnit { get; private set; }

        [NotNull]
        public ICommand CatSLClickedCommand
        {
            get { return _model.CatSLClickedCommand; }
            set { _model.CatSLClickedCommand = value; }
        }

        [NotNull]
        public ICommand CatTextChangedCommand
        {
            get { return _model.CatTextChangedCommand; }
            set { _model.CatTextChangedCommand = value; }
        }

        [NotNull]
        public ICommand ShowNameSmfSmartList { get; private set; }
        #endregion

        #region Private Fields

        /// <summary>
        /// The current shape's child presenter; all zero, value, code and save-off calls go through
        /// it, and it stays null until GetControl first runs.
        /// </summary>
        private IBaseDim _baseDimPresenterControl;
        /// <summary>
        /// Kept in a field so the closed handler can read DialogAccepted and SelectedSubroom and
        /// detach itself.
        /// </summary>
        private SubroomCodeSLPresenter _subroomCodeSlPresenter;

        #endregion

        #region Constructors

        public BaseDimensionFormPresenter([NotNull] BaseDimensionFormModel model)
            : base(model)
        {
            // Each button command starts its own chain: OK and missing walls go through validation
            // callbacks, while Cancel closes at once.
            OkButtonCommand = new RelayCommand(OkButtonCommandClick);
            CancelButtonCommand = new RelayCommand(CancelButtonCommandClick);
            MissingWallsButtonCommand = new RelayCommand(MissingWallsButtonCommandClick);
            
            ShowNameSmfSmartList = new RelayCommand(NameSmfSmartListButtonClick);

            // The model's _EstData is cast to ProjectDoc, so any other type throws here; a metric
            // project gives Centimeters and any other project gives Inch.
            DefaultSpinnerUnit = ((ProjectDoc)model._EstData).Info.IsMetric
                                     ? SketchDimensionUnit.Centimeters
                                     : SketchDimensionUnit.Inch;
        }

        [NotNull]
        public ICommand CancelButtonCommand { get; set; }

        [NotNull]
        public ICommand OkButtonCommand { get; set; }

        [NotNull]
        public ICommand MissingWallsButtonCommand { get; set; }
        #endregion

        #region Command Handlers

        private void OkButtonCommandClick()
        {
            // SaveForm is set before the checks begin, so it stays set even when a later check
            // ends the chain.
            _model.SaveForm = true;

            // HandleZero is the first link; if the child reports a zero value, nothing further
            // happens.
            _baseDimPresenterControl.CheckForZero(HandleZero);
        }

        private void CancelButtonCommandClick()
        {
            // Cancel still calls SaveVars before closing with accept false, and CloseForm
            // recomputes the grouping's variables in both cases.
            _model.SaveVars();
            CloseForm(false);
        }

        private void MissingWallsButtonCommandClick()
        {
            // This chain skips the subroom code check and ends in HandleValidationMW instead of
            // HandleCode.
            _baseDimPresenterControl.CheckForZero(HandleZeroMW);
        }

        /// <summary>
        /// Handles the Missing Walls smart list click command.
        /// </summary>
        private void CompleteMissingWallsClickCommand()
        {
            // The shape is resolved the same way as in GetControl: display text to internal shape
            // name, then to the enum.
            string shape1st = ((Translator)_model._EstData.Xm8State.Translator).DimShapeFromDisplay(SelectedShape);
            SubroomTypeEnum shapeChoice = new DimSubroomDoc().SubroomTypeList.GetEnumValue(shape1st);
            GroupingDoc groupingDoc;
            ((ProjectDoc)_model._EstData).Get(_model.GrpID, out groupingDoc);

            DimDoc dimension = groupingDoc.Dim;
            // The subroom is taken from the grouping's Dim doc by SubRoomNum.
            DimSubroomDoc subroom = groupingDoc.Dim[_model.SubRoomNum];
            // Only a Circle shape sets this flag for the missing walls model.
            bool blnResults = shapeChoice == SubroomTypeEnum.Circle;

            // The list is shown only when a subroom exists at SubRoomNum; otherwise the click has
            // no effect.
            if (_model._EstData != null && subroom != null)
            {
                var missingWallsModel = new MissingWallsSLModel(_model._EstData,_model.GrpID, dimension, subroom, blnResults);
                var missingWallsSLPresenter = new MissingWallsSLPresenter(missingWallsModel);
                PresentMissingWallsSLView(missingWallsSLPresenter);
            }
        }

        public void NameSmfSmartListButtonClick()
        {
            ShowSubroomCodeSmartList();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Shows the subroom code smart list.
        /// </summary>
        private void ShowSubroomCodeSmartList()
        {
            // The list opens on the current subroom text, with no smart-list flags set.
            var model = new SubroomCodeSLModel(CurrentSubroom, SmartListModel.SLFlags.SL_NONE, _model._EstData.Xm8State);
            _subroomCodeSlPresenter = new SubroomCodeSLPresenter(model);
            // The handler is removed again when the list closes, so repeated openings do not stack
            // subscriptions.
            _subroomCodeSlPresenter.EventCloseWindow += SubroomCodeSmartList_Closed;
            // If the view has not assigned ShowSubroomCodeSL, the presenter is built but never
            // shown.
            if (ShowSubroomCodeSL != null)
            {
                ShowSubroomCodeSL.Invoke(_subroomCodeSlPresenter);
            }
        }

        private void SubroomCodeSmartList_Closed()
        {
            // Detaching first means a later ShowSubroomCodeSmartList call attaches exactly one
            // handler again.
            _subroomCodeSlPresenter.EventCloseWindow -= SubroomCodeSmartList_Closed;

            // Only an accepted list changes CurrentSubroom; the selected description is translated
            // into display text before it is stored.
            if (_subroomCodeSlPresenter.DialogAccepted)
            {
                CurrentSubroom = ((Translator)_subroomCodeSlPresenter.Xm8State.Translator).SubroomDescToDisplay(_subroomCodeSlPresenter.SelectedSubroom);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Provides a mechanism to send a message to the VM indicating that the underlying Control Model is ready.
        /// </summary>
        public override void Initialized()
        {
            // The model's events are hooked before the first GetControl, so model requests for a
            // new control or a warning reach this presenter from then on.
            _model.ShowWarningMessage += ShowWarningMessage;
            _model.GetSelctedShapeControl += GetControl;
            _model.PropertyChanged += _model_PropertyChanged;

            GetControl();
        }

        public void refreshForm()
        {
            _model.refreshForm();
        }

        /// <summary>
        /// Handles the code validation messaging, and progression through to the 'missing walls' review or back out the object insertion / update process.
        /// </summary>
        public void HandleCode(bool isCode)
        {
            // When the code check returns false, this handler does nothing and the form stays
            // open.
            if (isCode)
            {
                // A blank subroom name ends the chain with a warning instead of saving.
                if (CurrentSubroom.Length > 0)
                {
                    // The child's values are saved off and DataIsValid is raised before
                    // VerifyMissingWalls is asked. A false answer drops DataIsValid again and
                    // keeps the form open; a true answer runs SaveVars and closes the form as
                    // accepted.
                    _baseDimPresenterControl.SaveOffVars();
                    _model.DataIsValid = true;

                    if (_model.VerifyMissingWalls())
                    {
                        _model.SaveVars();
                        CloseForm(true);
                    }
                    else
                    {
                        _model.DataIsValid = false;
                    }
                }
                else
                {
                    if (ShowWarningMessage != null)
                    {
                        ShowWarningMessage.Invoke(RS.DIM_UI_FIELD_CANNOT_BE_BLANK);
                    }
                }
            }
        }

        /// <summary>
        /// Handles the spinner-control validation messaging, and initiates code validation if the spinner-centered data validation comes back valid.
        /// </summary>
        public void HandleValidation(bool isValid)
        {
            // Passing HandleCode continues the OK chain with the child's code check.
            if (isValid)
            {
                _baseDimPresenterControl.CheckForCode(HandleCode);
            }
        }

        /// <summary>
        /// Handles the spinner-control validation messaging, and initiates the missing walls SmartList progression if the spinner-centered data validation comes back valid.
        /// </summary>
        public void HandleValidationMW(bool isValid)
        {
            if (isValid)
            {
                // The values are saved off before the missing walls list is built from the
                // grouping's stored Dim doc.
                _baseDimPresenterControl.SaveOffVars();
                CompleteMissingWallsClickCommand();
            }
        }

        /// <summary>
        /// Handles the zero-condition messaging, and initiates the spinner-control validation if zero-condition checking comes back valid.
        /// </summary>
        public void HandleZero(bool isNonZero)
        {
            // Zero-check link of the OK chain; a false result stops it without further action
            // here.
            if (isNonZero)
            {
                _baseDimPresenterControl.ValidateValues(HandleValidation);
            }
        }

        /// <summary>
        /// Handles the zero-condition messaging, and initiates the spinner-control validation if zero-condition checking comes back valid.
        /// </summary>
        public void HandleZeroMW(bool isNonZero)
        {
            // Same as HandleZero, but it continues into the missing-walls branch.
            if (isNonZero)
            {
                _baseDimPresenterControl.ValidateValues(HandleValidationMW);
            }
        }

        public void HandleYesNoQuestion([NotNull] Result result, [NotNull] MessageBoxModel messageBoxModel)
        {
            // Any answer other than Yes leaves the form open; Yes closes it as accepted without
            // calling SaveVars.
            if (result != Result.Yes)
            {
                return;
            }
            CloseForm(true);
        }
        #endregion

        #region Private Methods

        private void CloseForm(bool accept)
        {
            // The view is told first, and then the grouping's variables are recomputed with GrpID,
            // whether the form was accepted or not.
            EventCloseForm(accept);
            _model._EstData.RecomputeVariables(_model.GrpID);
        }
        #endregion

        #region Events Handlers

        private void _model_PropertyChanged(string propertyName)
        {
            // Forwards the model's property names so bindings on this presenter refresh.
            OnChange(propertyName);
        }
        #endregion

        public void GetControl()
        {
            GroupingDoc grpDoc;
            ((ProjectDoc)_model._EstData).Get(_model.GrpID, out grpDoc);

            // For example, a display string that maps to no listed enum value ends up in the
            // default case below.
            string shape1st = ((Translator)_model._EstData.Xm8State.Translator).DimShapeFromDisplay(SelectedShape);
            var dimSubRoomDoc = new DimSubroomDoc();
            SubroomTypeEnum shapeChoice = dimSubRoomDoc.SubroomTypeList.GetEnumValue(shape1st);

            // Every case builds the model from the same four values, subscribes
            // ChangeImageHandler, stores the presenter as the current child and passes it to
            // ViewControl with its shape.
            switch (shapeChoice)
            {
                case SubroomTypeEnum.BayWindow:
                    var bayWinControlModel = new BayWinControlModel(_model._EstData, _model.GrpID, _model.SubRoomNum, _model.InsertMode);
                    var bayWinControlPresenter = new BayWinControlPresenter(bayWinControlModel);

                    bayWinControlModel.ChangeImage += ChangeImageHandler;

                    _baseDimPresenterControl = bayWinControlPresenter;
                    ViewControl(shapeChoice, bayWinControlPresenter);
                    break;
                case SubroomTypeEnum.Box:
                    var boxDimControlModel = new BoxDimControlModel(_model._EstData, _model.GrpID, _model.SubRoomNum, _model.InsertMode);
                    var baseDimControlPresenter = new BoxDimControlPresenter(boxDimControlModel);

                    boxDimControlModel.ChangeImage += ChangeImageHandler;
                    
                    _baseDimPresenterControl = baseDimControlPresenter;
                    ViewControl(shapeChoice, baseDimControlPresenter);
                    break;
                case SubroomTypeEnum.Circle:
                    var circleDimControlModel = new CircleDimControlModel(_model._EstData, _model.GrpID, _model.SubRoomNum, _model.InsertMode);
                    var circleDimControlPresenter = new CircleDimControlPresenter(circleDimControlModel);

                    circleDimControlModel.ChangeImage += ChangeImageHandler;
                    
                    _baseDimPresenterControl = circleDimControlPresenter;
                    ViewControl(shapeChoice, circleDimControlPresenter);
                    break;
                case SubroomTypeEnum.Clerestory:
                    var clerestoryDimControlModel = new ClerestoryDimControlModel(_model._EstData, _model.GrpID,  _model.SubRoomNum, _model.InsertMode);
                    var clerestoryDimControlPresenter = new ClerestoryDimControlPresenter(clerestoryDimControlModel);

                    clerestoryDimControlModel.ChangeImage += ChangeImageHandler;
                    
                    _baseDimPresenterControl = clerestoryDimControlPresenter;
                    ViewControl(shapeChoice, clerestoryDimControlPresenter);
                    break;
                case SubroomTypeEnum.Dormer:
                    var dormerDimControlModel = new DormerDimControlModel(_model._EstData, _model.GrpID, _model.SubRoomNum, _model.InsertMode);
                    var dormerDimControlPresenter = new DormerDimControlPresenter(dormerDimControlModel);

                    dormerDimControlModel.ChangeImage += ChangeImageHandler;
                    
                    _baseDimPresenterControl = dormerDimControlPresenter;
                    ViewControl(shapeChoice, dormerDimControlPresenter);
                    break;
                case SubroomTypeEnum.Elevation:
                    var elevationDimControlModel = new ElevationDimControlModel(_model._EstData, _model.GrpID, _model.SubRoomNum, _model.InsertMode);
                    var elevationDimControlPresenter = new ElevationDimControlPresenter(elevationDimControlModel);

                    elevationDimControlModel.ChangeImage += ChangeImageHandler;
                    
                    _baseDimPresenterControl = elevationDimControlPresenter;
                    ViewControl(shapeChoice, elevationDimControlPresenter);
                    break;
                case SubroomTypeEnum.GableRoofBox:
                    var gaRoBoDimControlModel = new GaRoBoDimControlModel(_model._EstData, _model.GrpID, _model.SubRoomNum,  _model.InsertMode);
                    var gaRoBoDimControlPresenter = new GaRoBoDimControlPresenter(gaRoBoDimControlModel);

                    gaRoBoDimControlModel.ChangeImage += ChangeImageHandler;
                    
                    _baseDimPresenterControl = gaRoBoDimControlPresenter;
                    ViewControl(shapeChoice, gaRoBoDimControlPresenter);
                    break;
                case SubroomTypeEnum.HipRoofBox:
                    var hiRoBoDimControlModel = new HiRoBoDimControlModel(_model._EstData, _model.GrpID, _model.SubRoomNum,  _model.InsertMode);
                    var hiRoBoDimControlPresenter = new HiRoBoDimControlPresenter(hiRoBoDimControlModel);

                    hiRoBoDimControlModel.ChangeImage += ChangeImageHandler;
                    
                    _baseDimPresenterControl = hiRoBoDimControlPresenter;
                    ViewControl(shapeChoice, hiRoBoDimControlPresenter);
                    break;
                case SubroomTypeEnum.IntersectingCubes:
                    var isectCDimControlModel = new IsectCuDimControlModel(_model._EstData, _model.GrpID, _model.SubRoomNum,  _model.InsertMode);
                    var isectCDimControlPresenter = new IsectCuDimControlPresenter(isectCDimControlModel);

                    isectCDimControlModel.ChangeImage += ChangeImageHandler;

                    _baseDimPresenterControl = isectCDimControlPresenter;
                    ViewControl(shapeChoice, isectCDimControlPresenter);
                    break;
                case SubroomTypeEnum.Peaked:
                    var peakDimControlModel = new PeakDimControlModel(_model._EstData, _model.GrpID, _model.SubRoomNum, _model.InsertMode);
                    var peakDimControlPresenter = new PeakDimControlPresenter(peakDimControlModel);

                    peakDimControlModel.ChangeImage += ChangeImageHandler;

                    _baseDimPresenterControl = peakDimControlPresenter;
                    ViewControl(shapeChoice, peakDimControlPresenter);
                    break;
                case SubroomTypeEnum.SlopedCeiling:
                    var slCeilDimControlModel = new SlCeilDimControlModel(_model._EstData, _model.GrpID, _model.SubRoomNum, _model.InsertMode);
                    var slCeilDimControlPresenter = new SlCeilDimControlPresenter(slCeilDimControlModel);

                    slCeilDimControlModel.ChangeImage += ChangeImageHandler;

                    _baseDimPresenterControl = slCeilDimControlPresenter;
                    ViewControl(shapeChoice, slCeilDimControlPresenter);
                    break;
                case SubroomTypeEnum.Stairway:
                    var stairwayDimControlModel = new StairwayDimControlModel(_model._EstData, _model.GrpID, _model.SubRoomNum, _model.InsertMode);
                    var stairwayDimControlPresenter = new StairwayDimControlPresenter(stairwayDimControlModel);

                    stairwayDimControlModel.ChangeImage += ChangeImageHandler;

                    _baseDimPresenterControl = stairwayDimControlPresenter;
                    ViewControl(shapeChoice, stairwayDimControlPresenter);
                    break;
                case SubroomTypeEnum.Trapezoid:
                    var trapDimControlModel = new TrapDimControlModel(_model._EstData, _model.GrpID, _model.SubRoomNum,  _model.InsertMode);
                    var trapDimControlPresenter = new TrapDimControlPresenter(trapDimControlModel);

                    trapDimControlModel.ChangeImage += ChangeImageHandler;

                    _baseDimPresenterControl = trapDimControlPresenter;
                    ViewControl(shapeChoice, trapDimControlPresenter);
                    break;
                case SubroomTypeEnum.Tray:
                    var trayDimControlModel = new TrayDimControlModel(_model._EstData, _model.GrpID, _model.SubRoomNum, _model.InsertMode);
                    var trayDimControlPresenter = new TrayDimControlPresenter(trayDimControlModel);

                    trayDimControlModel.ChangeImage += ChangeImageHandler;

                    _baseDimPresenterControl = trayDimControlPresenter;
                    ViewControl(shapeChoice, trayDimControlPresenter);
                    break;
                case SubroomTypeEnum.Triangle:
                    var triDimControlModel = new TriDimControlModel(_model._EstData, _model.GrpID, _model.SubRoomNum, _model.InsertMode);
                    var triDimControlPresenter = new TriDimControlPresenter(triDimControlModel);

                    triDimControlModel.ChangeImage += ChangeImageHandler;

                    _baseDimPresenterControl = triDimControlPresenter;
                    ViewControl(shapeChoice, triDimControlPresenter);
                    break;
                // Any shape without a case of its own gets a Box control, and shapeChoice is
                // rewritten to Box so the stored type matches the control shown.
                default:
                    var defaultBoxDimControlModel = new BoxDimControlModel(_model._EstData, _model.GrpID, _model.SubRoomNum, _model.InsertMode);
                    var defaultBaseDimControlPresenter = new BoxDimControlPresenter(defaultBoxDimControlModel);

                    defaultBoxDimControlModel.ChangeImage += ChangeImageHandler;

                    _baseDimPresenterControl = defaultBaseDimControlPresenter;
                    shapeChoice = SubroomTypeEnum.Box;
                    ViewControl(shapeChoice, defaultBaseDimControlPresenter);
                    break;
            }
            // The resolved type, Box for an unknown shape, is written to the local subroom doc on
            // every call.
            _model.LocalSubroomDoc.Type = shapeChoice;
        }

        /// <summary>
        /// Relays each child model's image to the view through ChangeImage.
        /// </summary>
        private void ChangeImageHandler([NotNull]BitmapSource image)
        {
            ChangeImage(image);
        }

        #region Events
        /// <summary>
        /// Checked for null before use; when it is unassigned, the blank-field warning is simply
        /// not shown.
        /// </summary>
        public Action<string> ShowWarningMessage;

        public Action<SubroomCodeSLPresenter> ShowSubroomCodeSL;

        /// <summary>
        /// Invoked without a null check each time GetControl runs, including from Initialized and
        /// from every shape change.
        /// </summary>
        public Action<SubroomTypeEnum, IBaseDim> ViewControl;

        public Action<BitmapSource> ChangeImage;

        public Action<MissingWallsSLPresenter> PresentMissingWallsSLView;

        #endregion

        /// <summary>
        /// accept is true when the form closes after saving or after a Yes answer, and false on
        /// Cancel.
        /// </summary>
        public delegate void DelegateCloseForm(bool accept);

        public delegate void EventShowGroupingSmartList(IXm8State xm8State);
    }
}
