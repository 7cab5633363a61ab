/*
 * Presenter for an estimate information dialog. It exposes the fields of EstimateInfoDialogModel
 * as bindable properties and turns the OK, Cancel, Print Notes and satellite link actions into
 * validation, save, print and close steps. OK and Print both run ValidateFields first.
 * ValidateFields checks the project code through an asynchronous model callback, then checks the
 * user, and records the outcome in _fieldsAreValid before the continuation runs. IsBusy is raised
 * for the length of that work. Warnings, focus requests, report printing and image display reach
 * the view through custom events whose backing delegates are invoked directly. Model property
 * changes are forwarded through OnChange so bound controls refresh.
 */
using System;
using System.Collections.Generic;
namespace Ixrerio.MP.Global.Presenter
{
    using Core.Data;
    using static Core.Data.LabelColor;
    using Core.Data.Res;
    using Core.MP.ViewModel;
    using Core.Sys;
    using Core.Sys.ButtonControllers;
    using Ixrerio.Busi;
    using Ixrerio.Busi.EstimateData;
    using Model;
    using Ixrerio.Data.ProjDoc;
    using Ixrerio.Data.ProjPLShared;
    using Ixrerio.Data.SystemDoc;
    using Ixrerio.Busi.PL;
    using Ixrerio.Interface.ITables;

    /// <summary>
    /// Dialog presenter over EstimateInfoDialogModel. Most properties read or write straight
    /// through to _model, and the presenter adds only the busy flag, the validation flag, the
    /// button list and the lazily built colour list.
    /// </summary>
    public class EstimateInfoDialogPresenter : PresenterDialog<EstimateInfoDialogModel>
    {
        #region Events
        /// <summary>
        /// Callback signatures the view can subscribe to. DelegateShowWarning carries the message
        /// text to display, and DelegatePrintNotesReport carries the project copy together with the
        /// report name chosen for its profile.
        /// </summary>
        public delegate void DelegateCloseForm(bool accept);
        public delegate void DelegateLoadFieldValues();
        public delegate void DelegatePrintNotesReport(EstData estDataCopy, string reportName);
        public delegate void DelegateSaveFieldValues();
        public delegate void DelegateSetFocus();
        public delegate void DelegateSetStates();
        public delegate void DelegateShowWarning(string msg);
        public delegate void DelegateUserSmartList(IXm8State xm8State);
        public delegate void DelegateShowSatelliteImage(IPhotoObject photo);

        /// <summary>
        /// Backing delegate for EventShowProjCodeWarning. ValidateFields invokes it with the
        /// failure reason when the project code check fails, without checking for null first, so
        /// the view must subscribe before OK or Print can be pressed.
        /// </summary>
        private DelegateShowWarning _showProjCodeWarning = null;
        public event DelegateShowWarning EventShowProjCodeWarning
        {
            // Lock-free subscribe: take a snapshot of the field, build the combined list, and
            // publish it only if the field still holds the snapshot. Otherwise retry, so
            // concurrent subscribers never overwrite each other.
            add
            {
                DelegateShowWarning _delegatecurrent;

                do
                {
                    _delegatecurrent = _showProjCodeWarning;

                    // Delegate.Combine returns a new invocation list and leaves the snapshot
                    // untouched, so nothing is visible to other threads until the exchange
                    // succeeds.
                    DelegateShowWarning _delegatenext = (DelegateShowWarning)System.Delegate.Combine(_delegatecurrent, value);

                    // CompareExchange returns the value it found in the field. Equality with the
                    // snapshot means the swap took effect; any other value means another thread
                    // changed the field in between, and the loop rebuilds from the new value.
                    if (_delegatecurrent ==
                        System.Threading.Interlocked.CompareExchange<DelegateShowWarning>(ref _showProjCodeWarning, _delegatenext, _delegatecurrent))
                    {
                        break;
                    }
                } while (true);
            }
            // Unsubscribe uses the same retry loop. Delegate.Remove drops the last matching
            // occurrence of the handler, returns the list unchanged if the handler is absent, and
            // returns null when the only handler is removed.
            remove
            {
                DelegateShowWarning _delegatecurrent;

                do
                {
                    _delegatecurrent = _showProjCodeWarning;

                    DelegateShowWarning _delegatenext = (DelegateShowWarning)System.Delegate.Remove(_delegatecurrent, value);

                    if (_delegatecurrent ==
                        System.Threading.Interlocked.CompareExchange<DelegateShowWarning>(ref _showProjCodeWarning, _delegatenext, _delegatecurrent))
                    {
                        break;
                    }
                } while (true);
            }
            
        }

        /// <summary>
        /// Backing delegate for EventShowUserWarning. It is invoked with the reason from
        /// IsUserValid when the user check fails, and it also needs a subscriber before validation
        /// runs.
        /// </summary>
        private DelegateShowWarning _showUserWarning = null;
        public event DelegateShowWarning EventShowUserWarning
        {
            // Same compare-and-swap subscribe loop as the project code warning event, applied to
            // _showUserWarning.
            add
            {
                DelegateShowWarning _delegatecurrent;

                do
                {
                    _delegatecurrent = _showUserWarning;

                    DelegateShowWarning _delegatenext = (DelegateShowWarning)System.Delegate.Combine(_delegatecurrent, value);

                    if (_delegatecurrent ==
                        System.Threading.Interlocked.CompareExchange<DelegateShowWarning>(ref _showUserWarning, _delegatenext, _delegatecurrent))
                    {
                        break;
                    }
                } while (true);
            }
            remove
            {
                DelegateShowWarning _delegatecurrent;

                do
                {
                    _delegatecurrent = _showUserWarning;

                    DelegateShowWarning _delegatenext = (DelegateShowWarning)System.Delegate.Remove(_delegatecurrent, value);

                    if (_delegatecurrent ==
                        System.Threading.Interlocked.CompareExchange<DelegateShowWarning>(ref _showUserWarning, _delegatenext, _delegatecurrent))
                    {
                        break;
                    }
                } while (true);
            }
            
        }

        /// <summary>
        /// Backing delegate for EventSetFocusToProjCode. It is invoked from ProjCodeWarningClosed
        /// so the view can return focus to the field that failed validation.
        /// </summary>
        private DelegateSetFocus _setFocusToProjCode = null;
        public event DelegateSetFocus EventSetFocusToProjCode
        {
            add
            {
                DelegateSetFocus _delegatecurrent;

                do
                {
                    _delegatecurrent = _setFocusToProjCode;

                    DelegateSetFocus _delegatenext = (DelegateSetFocus)System.Delegate.Combine(_delegatecurrent, value);

                    if (_delegatecurrent ==
                        System.Threading.Interlocked.CompareExchange<DelegateSetFocus>(ref _setFocusToProjCode, _delegatenext, _delegatecurrent))
                    {
                        break;
                    }
                } while (true);
            }
            remove
            {
                DelegateSetFocus _delegatecurrent;

                do
                {
                    _delegatecurrent = _setFocusToProjCode;

                    DelegateSetFocus _delegatenext = (DelegateSetFocus)System.Delegate.Remove(_delegatecurrent, value);

                    if (_delegatecurrent ==
                        System.Threading.Interlocked.CompareExchange<DelegateSetFocus>(ref _setFocusToProjCode, _delegatenext, _delegatecurrent))
                    {
                        break;
                    }
                } while (true);
            }
            
        }

        /// <summary>
        /// Backing delegate for EventSetFocusToUser, invoked from UserWarningClosed after the user
        /// warning is dismissed.
        /// </summary>
        private DelegateSetFocus _setFocusToUser = null;
        public event DelegateSetFocus EventSetFocusToUser
        {
            add
            {
                DelegateSetFocus _delegatecurrent;

                do
                {
                    _delegatecurrent = _setFocusToUser;

                    DelegateSetFocus _delegatenext = (DelegateSetFocus)System.Delegate.Combine(_delegatecurrent, value);

                    if (_delegatecurrent ==
                        System.Threading.Interlocked.CompareExchange<DelegateSetFocus>(ref _setFocusToUser, _delegatenext, _delegatecurrent))
                    {
                        break;
                    }
                } while (true);
            }
            remove
            {
                DelegateSetFocus _delegatecurrent;

                do
                {
                    _delegatecurrent = _setFocusToUser;

                    DelegateSetFocus _delegatenext = (DelegateSetFocus)System.Delegate.Remove(_delegatecurrent, value);

                    if (_delegatecurrent ==
                        System.Threading.Interlocked.CompareExchange<DelegateSetFocus>(ref _setFocusToUser, _delegatenext, _delegatecurrent))
                    {
                        break;
                    }
                } while (true);
            }
        }

        /// <summary>
        /// Backing delegate for EventPrintNotesReport. PrintNotesPressed invokes it with the
        /// model's project copy and the report name derived from that copy's profile code.
        /// </summary>
        private DelegatePrintNotesReport _printNotesReport = null;
        public event DelegatePrintNotesReport EventPrintNotesReport
        {
            add
            {
                DelegatePrintNotesReport _delegatecurrent;

                do
                {
                    _delegatecurrent = _printNotesReport;

                    DelegatePrintNotesReport _delegatenext = (DelegatePrintNotesReport)System.Delegate.Combine(_delegatecurrent, value);

                    if (_delegatecurrent ==
                        System.Threading.Interlocked.CompareExchange<DelegatePrintNotesReport>(ref _printNotesReport, _delegatenext, _delegatecurrent))
                    {
                        break;
                    }
                } while (true);
            }
            remove
            {
                DelegatePrintNotesReport _delegatecurrent;

                do
                {
                    _delegatecurrent = _printNotesReport;

                    DelegatePrintNotesReport _delegatenext = (DelegatePrintNotesReport)System.Delegate.Remove(_delegatecurrent, value);

                    if (_delegatecurrent ==
                        System.Threading.Interlocked.CompareExchange<DelegatePrintNotesReport>(ref _printNotesReport, _delegatenext, _delegatecurrent))
                    {
                        break;
                    }
                } while (true);
            }
        }

        /// <summary>
        /// Backing delegate for EventShowSatelliteImage. It is invoked only with a non-null photo,
        /// because SatImageLinkClicked returns early when the model has none.
        /// </summary>
        private DelegateShowSatelliteImage _showSatelliteImage = null;
        public event DelegateShowSatelliteImage EventShowSatelliteImage
        {
            add
            {
                DelegateShowSatelliteImage _delegatecurrent;

                do
                {
                    _delegatecurrent = _showSatelliteImage;

                    DelegateShowSatelliteImage _delegatenext = (DelegateShowSatelliteImage)System.Delegate.Combine(_delegatecurrent, value);

                    if (_delegatecurrent ==
                        System.Threading.Interlocked.CompareExchange<DelegateShowSatelliteImage>(ref _showSatelliteImage, _delegatenext, _delegatecurrent))
                    {
                        break;
                    }
                } while (true);
            }
            remove
            {
                DelegateShowSatelliteImage _delegatecurrent;

                do
                {
                    _delegatecurrent = _showSatelliteImage;

                    DelegateShowSatelliteImage _delegatenext = (DelegateShowSatelliteImage)System.Delegate.Remove(_delegatecurrent, value);

                    if (_delegatecurrent ==
                        System.Threading.Interlocked.CompareExchange<DelegateShowSatelliteImage>(ref _showSatelliteImage, _delegatenext, _delegatecurrent))
                    {
                        break;
                    }
                } while (true);
            }
        }
        #endregion Events


        /// <summary>
        /// Backing store for IsBusy; every write through the property also raises a change
        /// notification.
        /// </summary>
        private bool _isBusy = false;
        /// <summary>
        /// Result of the most recent ValidateFields run. The completion callbacks read this field
        /// instead of receiving the result as an argument, so it must be set before onComplete is
        /// invoked on every path.
        /// </summary>
        private bool _fieldsAreValid = false;

        /// <summary>
        /// Subscribes to model changes, builds the three dialog buttons and the satellite link
        /// command. ButtonListModel and SatelliteLinkCommand are assigned only here, which keeps
        /// their NotNull marks true for the presenter's lifetime.
        /// </summary>
        public EstimateInfoDialogPresenter(EstimateInfoDialogModel model)
            : base(model)
        {
            // Every model PropertyChanged is relayed through _model_PropertyChanged to OnChange,
            // so setters that write straight to the model depend on this hook for view refreshes.
            _model.PropertyChanged += new System.Action<string>(_model_PropertyChanged);
            ButtonListModel = new ButtonListModel();
            // Each ButtonController pairs a resource label with one of the handler methods below;
            // pressing the button calls OKPressed, CancelPressed or PrintNotesPressed.
            var okButtonController = new ButtonController(true, RS.OK, OKPressed);
            var cancelButtonController = new ButtonController(true, RS.CANCEL, CancelPressed);
            var printButtonController = new ButtonController(true, RS.PRINT_NOTE, PrintNotesPressed);
            ButtonListModel.CreateButton(okButtonController);
            ButtonListModel.CreateButton(cancelButtonController);
            ButtonListModel.CreateButton(printButtonController);
            ButtonListModel.ListOrientation = System.Windows.Controls.Orientation.Horizontal;
            // RelayCommand routes the satellite link in the view to SatImageLinkClicked.
            SatelliteLinkCommand = new RelayCommand(SatImageLinkClicked);
        }

        #region ICommand objects
        [NotNull]
        public System.Windows.Input.ICommand SatelliteLinkCommand { get; private set; }
        #endregion ICommand objects

        public override void Initialized()
        {
            TestEvents();
        }

        #region Test Functions

        void TestEvents()
        {
        }
        #endregion

        /// <summary>
        /// CloseForm
        /// </summary>
        void CloseForm(bool accept)
        {
            // The accept flag is stored on the model before the window closes, so whoever reads
            // the model after the dialog ends sees whether it was accepted.
            _model.DialogAccepted = accept;
            CloseWindow();
        }

        /// <summary>
        ///  Handle model OnChange events.
        /// </summary>
        void _model_PropertyChanged(string propertyName)
        {
            // The model's property name is passed through unchanged, so the view is notified under
            // the same name the model used.
            OnChange(propertyName);
        }

        #region Field Validation
        /// <summary>
        /// ValidateFields
        /// </summary>
        void ValidateFields([NotNull]System.Action onComplete)
        {
            // check Project Code
            _model.IsCodeValid((success, reason) =>
                {
                    // The project code check reports asynchronously. On failure, the flag is
                    // cleared and the warning is raised before onComplete, so the caller sees
                    // false and the view already shows the message.
                    if (!success)
                    {
                        _fieldsAreValid = false;
                        _showProjCodeWarning(reason);
                        SysAction.RunAction(onComplete);
                        return;
                    }

                    // check User
                    if (!_model.IsUserValid(out reason))
                    {
                        _fieldsAreValid = false;
                        _showUserWarning(reason);
                        SysAction.RunAction(onComplete);
                        return;
                    }

                    // must be OK so indicate fields are valid
                    _fieldsAreValid = true;
                    // Reaching here means both checks passed. Each of the three paths sets
                    // _fieldsAreValid and then calls onComplete once.
                    SysAction.RunAction(onComplete);

                } );
        }
        #endregion

        #region Button and Link Events
        #region OKPressed
        /// <summary>
        /// Validates, then saves, and closes with accept only when the save succeeds. If validation
        /// fails or SaveChanges reports false, the dialog stays open with the busy state cleared.
        /// </summary>
        public void OKPressed()
        {
            IsBusy = true;
            ValidateFields(() =>
            {
                if (_fieldsAreValid)
                {
                    _model.SaveChanges(saved =>
                        {
                            // The busy flag is cleared inside the save callback, before the form
                            // may close. This happens whether or not the save succeeded.
                            IsBusy = false;
                            if (saved)
                                CloseForm(true);
                        });
                }
                else
                {
                    // The validation failure path clears busy immediately, since no save is
                    // started and the warning event has already fired.
                    IsBusy = false;
                }
            } );
        }

        #endregion OKPressed

        #region PrintNotesPressed
        /// <summary>
        /// Prints notes without saving or closing the dialog. Validation must pass first. The model
        /// then builds a project copy carrying the current Notes text, so the report shows unsaved
        /// edits.
        /// </summary>
        public void PrintNotesPressed()
        {
            IsBusy = true;
            ValidateFields(() =>
                {
                    if (_fieldsAreValid)
                    {
                        // use new notes from view, pass to the copy for named product
                        var dataCopy = _model.GetProjectCopyWithNewNotes(Notes);
                        // Nothing is printed when the model returns no copy, or when the copy's
                        // profile code is null or empty. These cases end silently with busy
                        // cleared.
                        if (dataCopy != null)
                        {
                            var profileCode = dataCopy.Xm8State.ProfileCode;
                           
                            if( !String.IsNullOrEmpty(profileCode))
                            { 
                                // The report name is computed from the profile code by a static
                                // model helper, so two projects with the same profile code get the
                                // same report name.
                                string reportName = EstimateInfoDialogModel.GetProjectNotesName(profileCode);
                                _printNotesReport(dataCopy, reportName);
                            }
                        }
                    }
                    // Busy is cleared on every path, and only after the print handler has
                    // returned, because it sits after the nested checks inside the callback.
                    IsBusy = false;
                });
        }
        #endregion PrintNotesPressed

        #region SatImageLinkClicked
        /// <summary>
        /// Fetches the photo from the model, asks the view to show it, then increments the usage
        /// count. A null photo means no event is raised and no usage is recorded.
        /// </summary>
        public void SatImageLinkClicked()
        {
            IPhotoObject photo = _model.GetSatellitePhotoObject();
            if (photo == null)
                return;

            // raise the event, the view will handle it
            _showSatelliteImage(photo);

            // record usage
            _model.UpdateSatelliteImageUsageCount();
        }
        #endregion SatImageLinkClicked

        /// <summary>
        /// Closes with accept set to false, skipping validation and save, so edits are not
        /// committed through SaveChanges.
        /// </summary>
        public void CancelPressed()
        {
            CloseForm(false);
        }

        #region ProjCodeWarningClosed
        /// <summary>
        /// Called by the view once the project code warning has been dismissed, so focus returns to
        /// the field that failed.
        /// </summary>
        public void ProjCodeWarningClosed()
        {
            _setFocusToProjCode();
        }
        #endregion ProjCodeWarningClosed

        #region UserWarningClosed
        /// <summary>
        /// Same as ProjCodeWarningClosed but for the user field; _setFocusToUser needs a subscriber
        /// when this runs.
        /// </summary>
        public void UserWarningClosed()
        {
            _setFocusToUser();
        }
        #endregion UserWarningClosed
        #endregion Button and Link Events

        #region Properties

        #region IsBusy
        /// <summary>
        /// The setter notifies on every assignment, even when the value is unchanged; OKPressed and
        /// PrintNotesPressed each set it true and later false.
        /// </summary>
        [NotNull]
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnChange("IsBusy");
            }
        }
        #endregion IsBusy

        #region PictureBoxSource
        [NotNull]
        public System.Windows.Media.ImageSource PictureBoxSource
        {
            get { return _model.PictureBoxSource; }
        }
        #endregion PictureBoxSource

        #region TestChecked
        /// <summary>
        /// TestChecked and TestFlag both read and write the same model flag, so a change through
        /// either one shows in the other.
        /// </summary>
        public bool TestChecked
        {
            get
            {
                return _model.TestFlag;
            }
            set
            {
                _model.TestFlag = value;
            }
        }
        #endregion TestChecked

        #region SelectedUserIDIndex
        /// <summary>
        /// Writes go straight to the model; any change notification has to come from the model's
        /// PropertyChanged relayed in the constructor.
        /// </summary>
        public int SelectedUserIDIndex
        {
            get
            {
                return _model.SelectedUserIDIndex;
            }
            set
            {
                _model.SelectedUserIDIndex = value;
            }
        }
        #endregion SelectedUserIDIndex

        #region UserIDs
        public System.Collections.ObjectModel.ObservableCollection<string> UserIDs
        {
            get
            {
                return _model.UserIDs; 
            }
        }
        #endregion UserIDs


        #region ProjectNameLabel
        [NotNull]
        public string ProjectNameLabel
        {
            get
            {
                return _model.ProjectNameLabel;
            }
        }
        #endregion ProjectNameLabel

        #region InsuredLabel
        [NotNull]
        public string InsuredLabel
        {
            get
            {
                return _model.InsuredLabel;
            }
        }
        #endregion InsuredLabel

        #region CancelButtonText
        [NotNull]
        public string CancelButtonText
        {
            get
            {
                return _model.CancelButtonText;
            }
        }
        #endregion CancelButtonText

        #region ProjectMask
        [NotNull]
        public string ProjectMask
        {
            get
            {
                return _model.ProjectMask;
            }
        }
        #endregion ProjectMask

        #region ProjectCode
        [CanBeNull]
        public string ProjectCode
        {
            get
            {
                return _model.ProjectCode;
            }
            set
            {
                // The model is written, and OnChange raised, only when the new code differs, so
                // rebinding the same text sends no extra notification.
                if (value != _model.ProjectCode)
                {
                    _model.ProjectCode = value;
                    OnChange(() => ProjectCode);
                }
            }
        }
        #endregion ProjectCode

        #region IsProjectCodeEnabled
        public bool IsProjectCodeEnabled
        {
            get
            {
                return _model.IsProjectCodeEnabled;
            }
        }
        #endregion IsProjectCodeEnabled

        #region Enable / disable modifiers
        public bool IsUserEnabled
        {
            get { return _model.IsUserEnabled; }
        }


        public bool IsNotesEnabled
        {
            get { return _model.IsNotesEnabled; }
        }

        public bool IsProfileCompaniesEnabled
        {
            get { return _model.IsProfileCompaniesEnabled; }
        }

        public bool AreAllOtherEnabled
        {
            get { return _model.AreAllOtherEnabled; }
        }

        public bool ImageVisible
        {
            get { return _model.ImageVisible; }
        }

        public bool IsProfilesCompaniesVisible
        {
            get { return _model.IsProfilesCompaniesVisible; }
        }
        #endregion Enable / disable modifiers


        #region labelColorControlModel
        /// <summary>
        /// Both getter and setter forward to the model, so replacing this object swaps the model's
        /// instance as well.
        /// </summary>
        [NotNull]
        public Model.Low.LabelColorControlModel labelColorControlModel
        {
            get { return _model.labelColorControlModel; }
            set { _model.labelColorControlModel = value; }
        }
        #endregion labelColorControlModel

        #region InsuredNameChanged
        [NotNull]
        public string InsuredName
        {
            get 
            { 
                return _model.InsuredName; 
            }
        }
        #endregion InsuredNameChanged

        #region PolicyType
        [NotNull]
        public string PolicyType
        {
            get { return _model.PolicyType; }
        }
        #endregion PolicyType

        #region Status
        [NotNull]
        public string Status
        {
            get { return _model.Status; }
        }
        #endregion Status

        #region PropertyAddress
        [NotNull]
        public string PropertyAddress
        {
            get { return _model.PropertyAddress; }
        }
        #endregion PropertyAddress

        #region Location properties
        /// <summary>
        /// Coordinates pass through to the model unchanged; the presenter does no range checking.
        /// </summary>
        public double Latitude
        {
            get { return _model.Latitude;}
            set { _model.Latitude = value;}
        }

        public double Longitude
        {
            get { return _model.Longitude; }
            set { _model.Longitude = value; }
        }
        #endregion Location properties

        #region ProfilesCompanies
        [NotNull]
        public System.Collections.ObjectModel.ObservableCollection<string> ProfileCompanies
        {
            get
            {
                return _model.ProfileCompanies;
            }
        }
        #endregion ProfileCompanies

        #region Notes
        [NotNull]
        public string Notes
        {
            get 
            { 
                return _model.Notes;
            }
            set
            {
                _model.Notes = value;
            }
        }
        #endregion Notes

        #region CreatedDateTime
        [NotNull]
        public string CreatedDateTime
        {
            get
            {
                // The date and time labels are joined with one space. For example, date text "A"
                // and time text "B" give "A B", while two empty labels give a single space.
                return _model.CreatedDateLabelText + " " + _model.CreatedTimeLabelText;
            }
        }
        #endregion CreatedDateTime

        #region CreatedDateLabelText
        [NotNull]
        public string CreatedDateLabelText
        {
            get { return _model.CreatedDateLabelText; }
        }
        #endregion CreatedDateLabelText

        #region CreatedTimeLabelText
        [NotNull]
        public string CreatedTimeLabelText
        {
            get { return _model.CreatedTimeLabelText; }
        }
        #endregion CreatedTimeLabelText

        #region ModifiedDateTime
        [NotNull]
        public string ModifiedDateTime
        {
            get
            {
                // Built the same way as CreatedDateTime, from the modified date and time labels.
                return _model.ModifiedDateLabelText + " " + _model.ModifiedTimeLabelText;
            }
        }
        #endregion ModifiedDateTime

        #region ModifiedDateLabelText
        [NotNull]
        public string ModifiedDateLabelText
        {
            get
            {
                return _model.ModifiedDateLabelText;
            }
        }
        #endregion ModifiedDateLabelText

        #region ModifiedTimeLabelText
        [NotNull]
        public string ModifiedTimeLabelText
        {
            get
            {
                return _model.ModifiedTimeLabelText;
            }
        }
        #endregion ModifiedTimeLabelText

        #region User
        [NotNull]
        public string User
        {
            get { return _model.User; }
            set { _model.User = value; }
        }
        #endregion User

        #region ProfileCompanyDesc
        [NotNull]
        public string ProfileCompanyDesc
        {
            get { return _model.ProfileCompanyDesc; }
            set { _model.ProfileCompanyDesc = value; }
        }
        #endregion ProfileCompanyDesc

        public bool TestFlag
        {
            get { return _model.TestFlag; }
            set { _model.TestFlag = value; }
        }

        #region ColorValue
        [NotNull]
        public ColorEnum ColorValue
        {
            get { return _model.ColorValue; }
            set { _model.ColorValue = value; }
        }
        #endregion ColorValue

        #region ButtonListModel
        [NotNull]
        public ButtonListModel ButtonListModel { get; private set; }
        #endregion ButtonListModel

        #region Colors
        /// <summary>
        /// Lazily built colour list. It starts null and is filled on the first read of Colors.
        /// </summary>
        [NotNull]
        private System.Collections.ObjectModel.ObservableCollection<ColorEnum> _colors = null;
        [NotNull]
        public System.Collections.ObjectModel.ObservableCollection<ColorEnum> Colors
        {
            get
            {
                // The list is built once from SysEnum<ColorEnum>.GetValues and then cached, so
                // every later read returns the same collection instance.
                if (_colors == null)
                {
                    _colors = new System.Collections.ObjectModel.ObservableCollection<ColorEnum>();
                    foreach (ColorEnum color in SysEnum<ColorEnum>.GetValues(typeof(ColorEnum)))
                    {
                        _colors.Add(color);
                    }
                }
                return _colors;
            }
        } 
        #endregion Colors

        #endregion Properties
    }
}
