using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Sketch.UI.Settings;
using Ixrerio.MP.Proj.Presenter.Preferences.Sketch.Construction;
using Ixrerio.Data.SystemDoc;

using Sketch.Interface;

using Core.Sys;
using Core.UI;

namespace Ixrerio.UI.WizardPrefs
{
    /// <summary>
    /// Code behind file for "SketchStaircaseOptsCtrl.xaml" used to control 
    /// the layout and functionality of the staircase opts option window for "SketchUI".
    /// </summary>
    public partial class SketchStaircaseOptsCtrl : SketchOptionsCtrl, INotifyPropertyChanged
    {
        /// <summary>
        /// Enum that represents the tabs that are currently shown.
        /// </summary>
        public enum StaircaseTabs
        {
            /// <summary>
            /// Represents the tab that contains the staircase construction tab.
            /// </summary>
            STAIRCASE_CONSTRUCTION,

            /// <summary>
            /// Represents the tab that contains the railing construction tab.
            /// </summary>
            RAILING_CONSTRUCTION
        }

        #region Fields

        /// <summary>
        /// The presenter is set only by Initialize; GetAll, GetOpts, SetFields and the FromSketch
        /// methods all read it, so Initialize has to run before any of them.
        /// </summary>
        private SketchStaircaseOptsCtrlPresenter        _presenter;
        private ReferenceWindow                         _refWin;

        /// <summary>
        /// True when either tab's framing is on. ShowRefWindow opens nothing while it is false, and
        /// ValidateEitherFraming closes any open reference window when it turns false.
        /// </summary>
        private bool                                    _eitherFramingOn;
        /// <summary>
        /// SelectTab clears this flag and then waits for it to turn true. ShowRefWindow is the only
        /// place that sets it.
        /// </summary>
        private bool                                    _refWindowReloaded;

        /// <summary>
        /// Holds the last screen position of the reference window, so that switching tabs reopens
        /// the window where it was.
        /// </summary>
        private Point                                   _refWinPos;
        private Visibility                              _formVisibility;
        private string                                  _sourceStr;

        /// <summary>
        /// Set once a tab has been removed for Sketch. After that SelectTab does nothing, because
        /// the tab it asks for may no longer be in the tab control.
        /// </summary>
        private bool                                    _tabRemovedForSketch;

        #endregion

        #region Events

        public event PropertyChangedEventHandler        PropertyChanged;

        #endregion

        #region Constructor

        /// <summary>
        /// Class constructor
        /// </summary>
        public SketchStaircaseOptsCtrl()
        {
            this.InitializeComponent();
            LanguageReplacer.Replace(this);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Both child controls have to be initialized before ValidateEitherFraming runs, since that
        /// method reads their IsFramed values.
        /// </summary>
        public void Initialize([NotNull] SketchStaircaseOptsCtrlPresenter presenter)
        {
            _presenter      = presenter;
            DataContext     = presenter;

            _staircaseConstrCtrl.Initialize(presenter.StaircaseContrPresenter);
            _railingConstrCtrl.Initialize(presenter.StaircaseRailingConstrPresenter);

            _presenter.StaircaseContrPresenter.ValidateEitherFraming += ValidateEitherFraming;
            _presenter.StaircaseRailingConstrPresenter.ValidateEitherFraming += ValidateEitherFraming;

            // Sets the camera image and the framing flag from the starting framing state. When
            // neither tab is framed, this also closes any reference window.
            ValidateEitherFraming(false);
            _cameraImg.Visibility = Visibility.Visible;

            _staircaseConstrCtrl.DisplayItemInfo += DisplayItemInfo;
            _railingConstrCtrl.DisplayItemInfo += DisplayItemInfo;
        }

        /// <summary>
        /// Clean up control callbacks
        /// </summary>
        public override void CleanUpControl()
        {
            base.CleanUpControl();

            if (_staircaseConstrCtrl != null)
                _staircaseConstrCtrl.DisplayItemInfo -= DisplayItemInfo;

            if (_railingConstrCtrl != null)
                _railingConstrCtrl.DisplayItemInfo -= DisplayItemInfo;
        }

        /// <summary>
        /// Always returns true. The options come from the presenter's Opts, not from the field
        /// values currently in the controls.
        /// </summary>
        public override bool GetAll(Dictionary<string, object> opts)
        {
            StaircaseConstrOpts Opts = _presenter.Opts;

            Opts.GetAll(opts);

            return true;
        }

        public void SetFields([NotNull] IStaircaseConstrOpts opts)
        {
            // The baluster and fittings documents are rebuilt after the presenter has its new
            // options, so they are filled from those options.
            _presenter.SetFields(opts);

            _railingConstrCtrl.InitializeBalustersDoc();
            _railingConstrCtrl.InitializeFittingsDoc();
        }

        /// <summary>
        /// Method which retrieves the binded IStaircaseConstrOpts object on demand
        /// </summary>
        [NotNull]
        public IStaircaseConstrOpts GetOpts()
        {
            return _presenter.Opts;
        }

        /// <summary>
        /// Method which selects the supplied staircase tab and highlights the supplied reference window's hotspot doc
        /// </summary>
        /// <param name="tabToSelect">The supplied staircase tab to select</param>
        /// <param name="hotSpotDoc">A highlighting hot spot document</param>
        public void SelectTab([NotNull] StaircaseTabs tabToSelect, [NotNull] IHHotSpotDoc hotSpotDoc)
        {
            // The tab named by tabToSelect may have been removed already. In that case no
            // selection is made and nothing is highlighted.
            if (_tabRemovedForSketch)
                return;

            _refWindowReloaded = false;

            switch (tabToSelect)            
            {
                case StaircaseTabs.STAIRCASE_CONSTRUCTION: _stairConstructionRtb.SelectedItem = _stairConstrRti; break;
                case StaircaseTabs.RAILING_CONSTRUCTION: _stairConstructionRtb.SelectedItem = _railingConstrRti; break;
            }

            // This only reopens the reference window if it is open already, which is the case when
            // the camera image is collapsed. If it is not open, nothing sets _refWindowReloaded
            // and there is no window to highlight in.
            TabItem_SelectionChanged();

            if (!_refWindowReloaded)
                return;

            // _refWin is null here unless some reference window has been shown since this control
            // was created.
            _refWin.HighlightAndSetGridFocus(hotSpotDoc);
        }

        /// <summary>
        /// Method which sets the mouse focus on the given staircase construction control
        /// </summary>
        /// <param name="prop">The given staircase property</param>
        /// <returns>True if setting mouse fcous is successful, false if not</returns>
        public bool SetFocus(ReferenceWindow.StaircaseProperty prop)
        {
            // If the staircase tab is not the selected one, focus goes to the railing control,
            // including when nothing is selected.
            return _stairConstructionRtb.SelectedItem == _stairConstrRti ? _staircaseConstrCtrl.SetFocus(prop) : _railingConstrCtrl.SetFocus(prop);
        }

        /// <summary>
        /// Method which closes the reference window, if it's open
        /// </summary>
        public void CloseRefWindow()
        {
            // The camera image is hidden while the reference window is open, so closing the window
            // shows it again.
            if (_cameraImg.Visibility == Visibility.Collapsed)
                _cameraImg.Visibility = Visibility.Visible;

            if (_refWin != null)
                _refWin.Close();

            if (_staircaseConstrCtrl != null)
                _staircaseConstrCtrl.RefWindowOpen = false;

            if (_railingConstrCtrl != null)
                _railingConstrCtrl.RefWindowOpen = false;
        }

        /// <summary>
        /// Sets the presenter's staircase construction exterior value from sketch for staircase corridor 
        /// </summary>
        /// <param name="exterior">Representing the exterior flag</param>
        public void FromSketchSetExteriorStaircase(bool exterior)
        {
            _presenter.StaircaseContrPresenter.ExteriorStair = exterior;
        }

        /// <summary>
        /// Sets the presenter's flag representing whether the user is in staircase or railing 
        /// construction from sketch for staircase corridor 
        /// </summary>
        /// <param name="isStairRail">Flag representing whether the user is in staircase or railing construction</param>
        public void FromSketchSetIsStairRail(bool isStairRail)
        {
            _presenter.StaircaseRailingConstrPresenter.IsStairRail = isStairRail;
        }

        /// <summary>
        /// Method which instantiates the opts property object to prevent resetting it when setting fields
        /// </summary>
        public void FromSketchCreateOptsObject()
        {
            // A new options object is created so that the SetFields call that follows does not
            // reset an existing one. In SetupGridForSketch this runs before SetFields.
            _presenter.Opts = new StaircaseConstrOpts();            
        }

        /// <summary>
        /// Hide tab for Sketch
        /// </summary>
        /// <param name="hideRailing">Indicate which tab to hide. Staircase tab will be hidden if hideRailing hide value is false</param>
        public void FromSketchHideTab(bool hideRailing)
        {
            // Only one tab is removed. The other stays as the only tab and keeps its reference
            // window behaviour.
            _tabRemovedForSketch = true;
            _stairConstructionRtb.Items.Remove(hideRailing ? _railingConstrRti : _stairConstrRti);
        }

        /// <summary>
        /// Hides the help descriptions for Sketch
        /// </summary>
        public void FromSketchHideHelpDescriptions()
        {
            _railingConstrCtrl.HideHelpDescription();
            _staircaseConstrCtrl.HideHelpDescription();
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Method which sets the framing flags
        /// </summary>
        /// <param name="framed">True if setting framing in either control is true, false otherwise</param>
        private void ValidateEitherFraming(bool framed)
        {
            _eitherFramingOn = _staircaseConstrCtrl.IsFramed || _railingConstrCtrl.IsFramed;
            // The camera icon looks disabled when neither tab is framed. ShowRefWindow also
            // refuses to open in that state.
            SourceStr = _eitherFramingOn ? "Images/photo.png" : "Images/disabled_photo.png";

            if (!_eitherFramingOn)            
                CloseRefWindow();            
        }

        private void OnChange([NotNull] string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Event Handler for when the camera image is clicked, show window
        /// </summary>
        /// <param name="sender">The object which raised the event</param>
        /// <param name="e">The data associated with the event</param>
        private void Camera_Clicked(object sender, MouseButtonEventArgs e)
        {
            Point cameraPos         = e.GetPosition(this);
            Point mousePosOnScreen  = PointToScreen(cameraPos);
            // Opens the window 200 pixels to the right of the click point, in screen coordinates,
            // so it does not cover the camera icon. For example, a click at screen point (500,
            // 300) opens it at (700, 300).
            mousePosOnScreen        = new Point(mousePosOnScreen.X + 200, mousePosOnScreen.Y);

            ShowRefWindow(mousePosOnScreen);
        }

        /// <summary>
        /// Method which shows the reference window for the currently selected tab using the given position
        /// </summary>
        /// <param name="pos">The given position as a point</param>
        private void ShowRefWindow([NotNull] Point pos)
        {
            if (!_eitherFramingOn)       
                return;

            // Treats anything other than the staircase tab as the railing tab.
            RadTabItem selectedTab = _stairConstructionRtb.SelectedItem == _stairConstrRti ? _stairConstrRti : _railingConstrRti;

            // A new window is created every time. Callers close the previous one first, as
            // TabItem_SelectionChanged and CloseRefWindow do.
            _refWin = new ReferenceWindow();
            _refWin.SetOwnerControl(this);
            _refWin.Initialize(_presenter.StaircaseRefWindowPresenter);
            _refWin.Initialize(this, selectedTab, _presenter.PL, _presenter.Edpl, pos);

            // The collapsed camera image is what TabItem_SelectionChanged and CloseRefWindow check
            // to know the window is open.
            _cameraImg.Visibility = Visibility.Collapsed;

            _refWin.Show();
            _refWin.Focus();

            // Set only after Show, so SelectTab's wait ends once the window exists and _refWin
            // points to it.
            _refWindowReloaded = true;

            if (_staircaseConstrCtrl != null)
                _staircaseConstrCtrl.RefWindowOpen = true;

            if (_railingConstrCtrl != null)
                _railingConstrCtrl.RefWindowOpen = true;
        }

        /// <summary>
        /// Method which saves the current reference window position, closes the window,
        /// and opens a new reference window with new content depending on the selected tab.
        /// </summary>
        private void TabItem_SelectionChanged()
        {
            // The reference window is only reopened for the new tab if it is open already.
            if (_cameraImg.Visibility == Visibility.Collapsed)
            {
                _cameraImg.Visibility = Visibility.Visible;

                if (_refWin != null)
                {
                    // The position is read before Close so the reopened window appears at the same
                    // place.
                    _refWinPos.X = _refWin.Left;
                    _refWinPos.Y = _refWin.Top;
                    _refWin.Close();
                }

                ShowRefWindow(_refWinPos);
            }                        
        }

        /// <summary>
        /// Only forwarded while a reference window exists.
        /// </summary>
        private void DisplayItemInfo(ReferenceWindow.StaircaseProperty prop)
        {
            if (_refWin != null)
                _refWin.DisplayItemInfo(prop);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Property which retrieves the staircase construction tab item
        /// </summary>
        [NotNull]
        public RadTabItem StairConstrutionRTI { get { return _stairConstrRti; } }

        /// <summary>
        /// Property which retrieves the railing construction tab item
        /// </summary>
        [NotNull]
        public RadTabItem RailingConstructionRTI { get { return _railingConstrRti; } }

        /// <summary>
        /// Ixrerio staircase construction control
        /// </summary>
        [NotNull]
        public StaircaseConstruction StaircaseConstrCtrl { get { return _staircaseConstrCtrl; } } 

        /// <summary>
        /// Ixrerio railing construction control
        /// </summary>
        [NotNull]
        public StaircaseWallRailingConstruction RailingConstrCtrl { get { return _railingConstrCtrl; } }

        /// <summary>
        /// Camera image to launch the reference window
        /// </summary>
        [NotNull]
        public Image CameraImg { get { return _cameraImg; } }    
                
        [CanBeNull]
        public string SourceStr
        {
            get
            {
                return _sourceStr;
            }
            set
            {
                _sourceStr = value;
                OnChange("SourceStr");
            }
        }

        public Visibility FormVisibility
        {
            get
            {
                return _formVisibility;
            }
            set
            {
                // Any change to the form's visibility closes the reference window. This setter
                // does not raise a property change.
                _formVisibility = value; 
                CloseRefWindow();
            }
        }
        #endregion
    }
}
