#region

using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.MP.Proj.Model;

#endregion

namespace Ixrerio.MP.Proj.Presenter
{
    /// <summary>
    ///     Dialog for adding/editing a missing wall
    /// </summary>
    public class MissingWallPresenter : PresenterDialog<MissingWallModel>
    {
        #region Delegates

        public delegate void ShowMessageDelegate([CanBeNull] string message, [CanBeNull] MessageBoxModel.MessageBoxDialogClosed closedEvent);

        #endregion

        public Action HeightFocus;

        public Action LengthFocus;

        private ShowMessageDelegate _showMessage;

        /// <summary>
        ///     The delegate that is called to show a message dialog
        /// </summary>
        public ShowMessageDelegate ShowMessage {
            [NotNull] get { return _showMessage; }
            [NotNull] set { _showMessage = value; }
        }

        private ICommand _okCommand;

        /// <summary>
        ///     ICommand for the OK button
        /// </summary>
        [NotNull]
        public ICommand OKCommand {
            [NotNull] get { return _okCommand; }
            [NotNull] private set { _okCommand = value; }
        }

        private ICommand _cancelCommand;

        /// <summary>
        ///     ICommand for the Cancel button
        /// </summary>
        [NotNull]
        public ICommand CancelCommand {
            [NotNull] get { return _cancelCommand; }
            [NotNull] private set { _cancelCommand = value; }
        }

        private ICommand _openNoneCommand;

        /// <summary>
        ///     ICommand for setting down walls with no openings
        /// </summary>
        [NotNull]
        public ICommand OpenNoneCommand {
            [NotNull] get { return _openNoneCommand; }
            [NotNull] private set { _openNoneCommand = value; }
        }

        private ICommand _openCeilCommand;

        /// <summary>
        ///     ICommand for setting down walls with a ceiling opening
        /// </summary>
        [NotNull]
        public ICommand OpenCeilCommand {
            [NotNull] get { return _openCeilCommand; }
            [NotNull] private set { _openCeilCommand = value; }
        }

        private ICommand _openFloorCommand;

        /// <summary>
        ///     ICommand for setting down walls with a floor opening
        /// </summary>
        [NotNull]
        public ICommand OpenFloorCommand {
            [NotNull] get { return _openFloorCommand; }
            [NotNull] private set { _openFloorCommand = value; }
        }

        private ICommand _openBothCommand;

        /// <summary>
        ///     ICommand for setting down walls with a floor and ceiling opening
        /// </summary>
        [NotNull]
        public ICommand OpenBothCommand {
            [NotNull] get { return _openBothCommand; }
            [NotNull] private set { _openBothCommand = value; }
        }

        #region Read-Only Form Items

        /// <summary>
        ///     Gets the largest length offered by any wall type
        /// </summary>
        public double LengthMax {
            get { return _model.LengthMax; }
        }

        /// <summary>
        ///     Gets the largest height offered by any wall type
        /// </summary>
        public double HeightMax {
            get { return _model.HeightMax; }
        }

        /// <summary>
        ///     Gets the default spinner increment for the length and height
        /// </summary>
        public double DefaultSpinnerIncrement { get; private set; }

        /// <summary>
        ///     Gets the default spinner unit for the length and height
        /// </summary>
        public SketchDimensionUnit DefaultSpinnerUnit { get; private set; }

        /// <summary>
        ///     Gets the title to appear in the window's header
        /// </summary>
        [NotNull]
        public string Title {
            get { return _model.Title; }
        }

        /// <summary>
        ///     Gets the visibility of the NonePic image
        /// </summary>
        public bool VisibleNonePic {
            get { return _model.VisibleNonePic; }
        }

        /// <summary>
        ///     Gets the visibility of the FloorPic image
        /// </summary>
        public bool VisibleFloorPic {
            get { return _model.VisibleFloorPic; }
        }

        /// <summary>
        ///     Gets the visibility of the CeilPic image
        /// </summary>
        public bool VisibleCeilPic {
            get { return _model.VisibleCeilPic; }
        }

        /// <summary>
        ///     Gets the visibility of the BothPic image
        /// </summary>
        public bool VisibleBothPic {
            get { return _model.VisibleBothPic; }
        }

        /// <summary>
        ///     Gets the enabled status of the OpenNoneButton
        /// </summary>
        public bool OpenNoneBtnEnabled {
            get { return _model.OpenNoneBtnEnabled; }
        }

        /// <summary>
        ///     Gets the enabled status of the OpenCeilingButton
        /// </summary>
        public bool OpenCeilBtnEnabled {
            get { return _model.OpenCeilBtnEnabled; }
        }

        /// <summary>
        ///     Gets the enabled status of the OpenFloorButton
        /// </summary>
        public bool OpenFloorBtnEnabled {
            get { return _model.OpenFloorBtnEnabled; }
        }

        /// <summary>
        ///     Gets the enabled status of the OpenBothButton
        /// </summary>
        public bool OpenBothBtnEnabled {
            get { return _model.OpenBothBtnEnabled; }
        }

        /// <summary>
        ///     Gets the name of the selected wall type as it should appear in parentheses in the window
        /// </summary>
        [NotNull]
        public string CurrentTypeText {
            get { return _model.CurrentTypeText; }
        }

        #endregion

        #region User Definable Form Items

        /// <summary>
        ///     Gets or sets the quantity of the missing wall
        /// </summary>
        public int MissingWallQuantity {
            get { return _model.MissingWallQuantity; }
            set { _model.MissingWallQuantity = value; }
        }

        /// <summary>
        ///     Gets or sets the length of the missing wall
        /// </summary>
        public double Length {
            get { return _model.Length; }
            set { _model.Length = value; }
        }

        /// <summary>
        ///     Gets or sets the height of the missing wall
        /// </summary>
        public double Height {
            get { return _model.Height; }
            set { _model.Height = value; }
        }

        /// <summary>
        ///     Gets or sets the list of grouping type selections
        /// </summary>
        [NotNull]
        public ObservableCollection<string> GroupingTypes {
            get { return _model.GroupingTypes; }
        }

        /// <summary>
        ///     Gets or sets the seletcted index of the grouping type
        /// </summary>
        public int SelectedIndex {
            get { return _model.SelectedIndex; }
            set { _model.SelectedIndex = value; }
        }

        #endregion

        #region Constructors and Destructor

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="model"> the model the presenter handles </param>
        public MissingWallPresenter([NotNull] MissingWallModel model) : base(model)
        {
            OKCommand = new RelayCommand(OkClicked);
            CancelCommand = new RelayCommand(CancelClicked);

            OpenNoneCommand = new RelayCommand(OpenNoneButtonClicked);
            OpenCeilCommand = new RelayCommand(OpenCeilingButtonClicked);
            OpenFloorCommand = new RelayCommand(OpenFloorButtonClicked);
            OpenBothCommand = new RelayCommand(OpenFloorCeilButtonClicked);

            // Messages raised by the model go through ShowMessage, so the view decides how to
            // present them.
            _model.ShowMessage += ShowMessageHandler;
            
            // The spinner step and unit follow the estimate's measurement system.
            if (_model.IsMetric)
            {
                DefaultSpinnerIncrement = 50d;
                DefaultSpinnerUnit = SketchDimensionUnit.Meter;
            }
            else
            {
                DefaultSpinnerIncrement = 127d;
                DefaultSpinnerUnit = SketchDimensionUnit.Foot;
            }
        }

        #endregion

        /// <summary>
        ///     Handles any last-minute stuff our Presenter needs to perform prior to showing the window.
        /// </summary>
        public override void Initialized()
        {
            // Subscribed here rather than in the constructor. LengthFocus and HeightFocus are read
            // at this point, so the view must assign them before Initialized runs.
            _model.COLPropertyChanged += OnChange;
            _model.LengthFocus += LengthFocus;
            _model.HeightFocus += HeightFocus;
            // An empty property name tells WPF bindings that every property may have changed, so
            // the whole form refreshes.
            OnChange("");
        }

        private void OpenNoneButtonClicked()
        {
            _model.SetOpenNonePicButton();
        }

        private void OpenCeilingButtonClicked()
        {
            _model.SetOpenCeilingPicButton();
        }

        private void OpenFloorButtonClicked()
        {
            _model.SetFloorPicButton();
        }

        private void OpenFloorCeilButtonClicked()
        {
            _model.SetFloorCeilingPicButton();
        }

        private void ShowMessageHandler([NotNull] string message, [CanBeNull] MessageBoxModel.MessageBoxDialogClosed closedEvent)
        {
            // A local copy means the null check and the call see the same delegate.
            ShowMessageDelegate handler = ShowMessage;
            if (handler != null)
                handler(message, closedEvent);
        }

        /// <summary>
        ///     Handler for the OK button
        /// </summary>
        public void OkClicked()
        {
            // FormExit validates and reports back through the callback. The dialog stays open when
            // the walls are not valid.
            _model.FormExit(HandleValidMissingWalls);
        }

        private void HandleValidMissingWalls(bool isValidMissingWalls)
        {
            if (isValidMissingWalls)
            {
                _model.SaveData();
                // Result is set before closing so that WindowClosedEvent handlers can read it.
                _model.Result = true;
                CloseWindow();
            }
        }

        /// <summary>
        ///     Handler for the Cancel button
        /// </summary>
        public void CancelClicked()
        {
            // A false Result tells the list's closed handler to leave the walls unchanged.
            _model.Result = false;
            CloseWindow();
        }

        #region Selection changed handlers

        /// <summary>
        ///     Handles the event for updating the picture when the OpensIntoSelection is changed
        /// </summary>
        public void OpensIntoSelectionChanged()
        {
            _model.OpensIntoSelectionChanged();
        }

        #endregion
    }
}
