/*
 * Runs the dialog that copies data from another project into the current one. The user picks a
 * source project through a project smart list dialog, and `_model.Data.SetProjectCode` checks that
 * choice and reports success plus an error code. Every option checkbox setter writes into
 * `_model.Data` and then calls `SetAvailableOptions`. That method asks the data object to
 * recompute which options are allowed, mirrors the result into the `*Available` and `Is*Visible`
 * properties, and raises one change notification covering all of them. Pressing Copy may first ask
 * for confirmation, then runs `PerformCopyAsync`, may restrict the price list, and finishes on the
 * dispatcher. From there it either raises `RepriceEstimate` or goes straight to counting usage,
 * closing the window and saving the estimate.
 */
using System;
using System.Windows.Input;
using Core.Data;
using Core.Data.Res;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Global.Model;
using Ixrerio.MP.Global.Presenter;
using Ixrerio.MP.ProjMan.Model;
using Ixrerio.MP.ProjMan.Presenter;
using System.Linq;
using Ixrerio.MP.Proj.Model.Project;

namespace Ixrerio.MP.Proj.Presenter.Project
{
    //! The Copy From Project Presenter
    //! Exposing any events that it needs to the outside world and handling interactions with the model
    public class CopyFromProjectPresenter : PresenterDialog<CopyFromProjectModel>
    {
        /// <summary>
        /// Holds the last error code reported by the `SetProjectCode` callback;
        /// `SetProjectErrorMsg` reads it to pick the warning text, so it must be assigned before
        /// that call.
        /// </summary>
        private CopyFromProjDataError _error;

        public delegate void DelegateLoadFieldValues();
        public delegate void DelegateSaveFieldValues();
        public delegate void DelegateShowWarning(string msg);

        #region ------------ EVENTS -------------------
        
        [NotNull]
        public DelegateShowWarning EventShowWarning { get; set; }
        #endregion

        #region ------------ TOP LEVEL PROPERTIES -------------------

        #region SelectedProject
        private string _selectedProject;

        [NotNull] //always initialized to blank, not null
        public string SelectedProject
        {
            // The getter maps null to an empty string, so bindings get "" until a project is
            // chosen; the setter runs only after `SetProjectCode` succeeds with a non-empty
            // project name.
            get { return _selectedProject ?? String.Empty; }
            set { _selectedProject = value; OnChange("SelectedProject"); }
        }
        #endregion

        #region RepriceText
        private string _repriceText;

        [NotNull] //always initialized to blank, not null
        public string RepriceText
        {
            // Filled in by `SetAvailableOptions` only when reprice is available and the model data
            // has a price list; the text is built from that price list.
            get { return _repriceText ?? String.Empty; }
            set { _repriceText = value; OnChange("RepriceText"); }
        }
        #endregion

        #region AdminText
        private string _adminText;

        [NotNull] //always initialized to blank, not null
        public string AdminText
        {
            // Chosen in `SetAvailableOptions`: the client wording when the residential industry
            // feature is available, otherwise the insured wording.
            get { return _adminText ?? String.Empty; }
            set { _adminText = value; OnChange("AdminText"); }
        }
        #endregion

        #endregion

        #region ------------  Option Properties ------------

        #region CopyAdminChecked
        public bool CopyAdminChecked
        {
            // The option flags live on `_model.Data` rather than in presenter fields, so the
            // object that later runs `PerformCopyAsync` reads exactly what the checkboxes show.
            get { return _model.Data.CopyAdmin; }
            // Recomputes availability after every change, since one option can change whether
            // other options or the Copy button are allowed.
            set { _model.Data.CopyAdmin = value; this.SetAvailableOptions(true); }
        }
        #endregion

        #region MergeCoverageChecked
        public bool MergeCoverageChecked
        {
            get { return _model.Data.MergeCoverage; }
            set
            {
                _model.Data.MergeCoverage = value;
                // Clearing merge coverage also clears scope copy, the mirror of `CopyScopeChecked`
                // forcing merge on. Example: with scope and merge both true, unchecking merge
                // leaves both false.
                if (value == false)
                {
                    _model.Data.CopyScope = false;
                }
                this.SetAvailableOptions(true);
            }
        }
        #endregion

        #region CopyParamsChecked
        public bool CopyParamsChecked
        {
            get { return _model.Data.CopyParams; }
            set { _model.Data.CopyParams = value; this.SetAvailableOptions(true); }
        }
        #endregion

        #region CopyClaimManagerChecked
        public bool CopyClaimManagerChecked
        {
            get { return _model.Data.CopyClaimManager; }
            set { _model.Data.CopyClaimManager = value; this.SetAvailableOptions(true); }
        }
        #endregion

        #region CopyScopeChecked
        public bool CopyScopeChecked
        {
            get { return _model.Data.CopyScope; }
            set
            {
                _model.Data.CopyScope = value;
                // Checking scope turns merge coverage on as well, so scope is never on while merge
                // is off.
                if (value == true)
                {
                    _model.Data.MergeCoverage = true;
                }
                this.SetAvailableOptions(true);
            }
        }
        #endregion

        #region CopyPaymentTrackerChecked
        public bool CopyPaymentTrackerChecked
        {
            get { return _model.Data.CopyPaymentTracker; }
            set { _model.Data.CopyPaymentTracker = value; this.SetAvailableOptions(true); }
        }
        #endregion

        #region CopyDigitalImagesChecked

        public bool CopyDigitalImagesChecked
        {
            get { return _model.Data.CopyDigitalImages; }
            set
            {
                _model.Data.CopyDigitalImages = value;
                // Runs whether the flag was set on or off. It reads `DigitalImageOptionsAvailable`
                // from the previous `SetAvailableOptions` run, because the recomputation below
                // comes afterwards. If the sub-options were enabled and neither append nor replace
                // was chosen, append becomes the default; that setter itself triggers one more
                // `SetAvailableOptions` pass.
                if (DigitalImageOptionsAvailable && !AppendDigitalImagesChecked && !DigitalImagesReplaceChecked)
                {
                    AppendDigitalImagesChecked = true;
                }
                this.SetAvailableOptions(true);
            }
        }
        #endregion


        #region AppendDigitalImagesChecked

        /// <summary>
        /// The append choice is kept on the presenter and copied into
        /// `_model.Data.AppendDigitalImages` each time `SetAvailableOptions` runs.
        /// </summary>
        private bool _appendDigitalImagesChecked;

        public bool AppendDigitalImagesChecked
        {
            get { return _appendDigitalImagesChecked; }
            set
            {
                _appendDigitalImagesChecked = value;
                SetAvailableOptions(true);
            }
        }
        #endregion

        #region DigitalImagesReplaceChecked

        /// <summary>
        /// `SetAvailableOptions` sets this to the inverse of the append choice, so after each
        /// recalculation exactly one of append and replace is true. The view learns of the change
        /// through that method's final blanket `OnChange`.
        /// </summary>
        private bool _digitalImagesReplaceChecked;

        public bool DigitalImagesReplaceChecked
        {
            get { return _digitalImagesReplaceChecked; }

            // NOT OnChange below!!  
            set { _digitalImagesReplaceChecked = value; }
        }
        #endregion


        #region RepriceChecked
        /// <summary>
        /// Kept in its own field and also copied to `_model.Data.Reprice`. `FinishCopy` reads that
        /// copy, together with `RepriceAvailable`, to decide whether to reprice after copying.
        /// </summary>
        private bool _repriceChecked;

        public bool RepriceChecked
        {
            get
            {
                return _repriceChecked;
            }
            set
            {
                _repriceChecked = value;
                _model.Data.Reprice = _repriceChecked;
            }
        }
        #endregion


        //Required by xaml to enable check boxes

        #region property CopyAdminAvailable

        private bool _copyAdminAvailable;

        /// <summary>
        /// None of these `*Available` setters raises a change event. The view sees new values only
        /// through the `OnChange("")` at the end of `SetAvailableOptions`, so they should be
        /// changed only through that method.
        /// </summary>
        public bool CopyAdminAvailable
        {
            get { return _copyAdminAvailable; }
            set { _copyAdminAvailable = value; }
        }
        #endregion

        #region property MergeCoverageAvailable

        private bool _mergeCoverageAvailable;

        public bool MergeCoverageAvailable
        {
            get { return _mergeCoverageAvailable; }
            set { _mergeCoverageAvailable = value; }
        }
        #endregion property MergeCoverageAvailable

        #region property CopyParamsAvailable
        private bool _copyParamsAvailable;

        public bool CopyParamsAvailable
        {
            get { return _copyParamsAvailable; }
            set { _copyParamsAvailable = value; }
        }
        #endregion property CopyParamsAvailable

        #region property CopyClaimMangerAvailable
        private bool _copyClaimManagerAvailable;

        public bool CopyClaimManagerAvailable
        {
            get { return _copyClaimManagerAvailable; }
            set { _copyClaimManagerAvailable = value; }
        }
        #endregion property CopyClaimMangerAvailable

        #region property CopyScopeAvailable
        private bool _copyScopeAvailable;

        public bool CopyScopeAvailable
        {
            get { return _copyScopeAvailable; }
            set { _copyScopeAvailable = value; }
        }
        #endregion

        #region property CopyPaymentTrackerAvailable
        private bool _copyPaymentTrackerAvailable;

        public bool CopyPaymentTrackerAvailable
        {
            get { return _copyPaymentTrackerAvailable; }
            set { _copyPaymentTrackerAvailable = value; }
        }
        #endregion

        #region CopyDigitalImagesAvailable
        private bool _copyDigitalImagesAvailable;

        public bool CopyDigitalImagesAvailable
        {
            get { return _copyDigitalImagesAvailable; }
            set { _copyDigitalImagesAvailable = value; }
        }
        #endregion

        #region DigitalImageOptionsAvailable
        private bool _digitalImageOptionsAvailable;

        /// <summary>
        /// Enables the append/replace choice for digital images. `CopyDigitalImagesChecked` also
        /// reads it to decide whether to default to append.
        /// </summary>
        public bool DigitalImageOptionsAvailable
        {
            get { return _digitalImageOptionsAvailable; }
            set { _digitalImageOptionsAvailable = value; }
        }

        #endregion

        #region RepriceAvailable
        private bool _repriceAvailable;

        public bool RepriceAvailable
        {
            get { return _repriceAvailable; }
            set { _repriceAvailable = value; }
        }
        #endregion

        #region IsPaymentTrackerVisible
        /// <summary>
        /// Set on every recalculation from whether the Payment Tracker feature is available in
        /// `Xm8State`.
        /// </summary>
        private bool _isPaymentTrackerVisible;

        /// <summary>
        /// Payment Tracker visibility
        /// </summary>
        public bool IsPaymentTrackerVisible
        {
            get { return _isPaymentTrackerVisible; }
            set { _isPaymentTrackerVisible = value; }
        }
        #endregion

        #region IsClaimManagerVisible
        /// <summary>
        /// Set on every recalculation from whether the Claim Manager feature is available in
        /// `Xm8State`.
        /// </summary>
        private bool _isClaimManagerVisible;

        /// <summary>
        /// Claim Manager visibility
        /// </summary>
        public bool IsClaimManagerVisible
        {
            get { return _isClaimManagerVisible; }
            set { _isClaimManagerVisible = value; }
        }
        #endregion

        #region IsRepriceVisible
        /// <summary>
        /// Follows `RepriceAvailable` on every recalculation, so the reprice area is hidden
        /// whenever repricing is not allowed.
        /// </summary>
        private bool _isRepriceVisible;

        /// <summary>
        /// Reprice  visibility
        /// </summary>
        public bool IsRepriceVisible
        {
            get { return _isRepriceVisible; }
            set { _isRepriceVisible = value; }
        }
        #endregion
        #endregion
        // ------------  End Options Proerties

        #region------------ Copy/Cancel Buttons --------------

        private ButtonController _copyButton, _cancelButton;

        //exposed the copy and cancel button to the popup view model

        [NotNull]
        public ButtonListModel ButtonList { get; private set; }
        #endregion

        #region ------------ Project select button ------------

        /// <summary>
        /// Bound to the project selection button; runs `ProjectsSLOptionClicked`, which opens the
        /// project smart list dialog.
        /// </summary>
        [NotNull] //always initialized to not null
        public ICommand ProjectsSLButtonClick { get; private set; }
        #endregion


        #region ------------ EVENTS_ -------------------
        //ASK question event
		/// <summary>
		/// ASK A Yes/No question
		/// </summary>
		public event Func<string, Result> AskYesNoQuestionEvent;

		/// <summary>
		/// The answer to our Yes/No question
		/// </summary>
        public MessageBoxModel.MessageBoxDialogClosed AnswerYesNoQuestion;

        //Reprice event. when done (may be a bit later) call the onComplete action which causes the incrementing of the copy from project usage count
        public event Action<string, Action> RepriceEstimate;


		/// <summary>
		/// The delegate
		/// </summary>
        static Action<bool> _projectCopyComplete;
       

        /// <summary>
        /// Show the Project Smart List
        /// </summary>
        public event Action<ProjectSmartListDialogPresenter> ShowFormSmartList;
        #endregion

        #region ------------ Constructor and INIT -------------------

        /// <summary>
        /// The buttons are built before the first `SetAvailableOptions` call because that method
        /// sets `_copyButton.IsEnabled`. Calling it first would dereference a null button.
        /// </summary>
        public CopyFromProjectPresenter([NotNull] CopyFromProjectModel model)
            : base(model)
        {
            this.SetUpButtons();
            this.ProjectsSLButtonClick = new RelayCommand(this.ProjectsSLOptionClicked);
            // Computes the initial enable and visibility state from whatever option and
            // availability values the model data starts with.
            this.SetAvailableOptions(true);
        }

        public override void Initialized()
        {
            TestEvents();
        }

        /// <summary>
        /// for testing only
        /// </summary>
        void TestEvents()
        {
        }
        #endregion


        #region ============ BUSY ==============
        /// <summary>
        /// if xact contents are only in a cache, then we need to revisit copying.
        /// need to load from our xact tables.  
        /// </summary>
        public bool IsXactContentsOnline
        {
            get
            {
                return this._model.Xm8State.IsXactContentsOnline;
            }
        }

        /// <summary>
        /// Busy
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this._model.IsBusy;
            }

            set
            {
                // Busy state is stored on the model; the lambda form of `OnChange` raises the
                // notification for this property so the busy indicator updates.
                this._model.IsBusy = value;
                OnChange(() => this.IsBusy);
            }
        }

        /// <summary>
        /// Content to display During the Busy state
        /// </summary>
        public string BusyContent
        {
            get
            {
                return this._model.BusyContent;
            }

            set
            {
                this._model.BusyContent = value;
                OnChange(() => this.BusyContent);
            }
        }
        #endregion


        #region SetUpButtons
        /// <summary>
        /// SetUpButtons
        /// </summary>
        void SetUpButtons()
        {
            // Copy is the default button, so Enter triggers `OnCopy`; Cancel only closes the
            // window, and no copy takes place.
            ButtonList = new ButtonListModel() { ListOrientation = System.Windows.Controls.Orientation.Horizontal };
            // Created enabled; `SetAvailableOptions` immediately overrides `IsEnabled` from
            // `CopyAvailable` and the `available` argument.
            this._copyButton = new ButtonController(true, Core.Data.Res.RS.COPY_MENU, new Action(this.OnCopy)) { IsDefault = true };
            this._cancelButton = new ButtonController(true, Ixrerio.Data.Res.RS.CANCEL, new Action(this.CloseWindow));
            this.ButtonList.ButtonList.Add(this._copyButton);
            this.ButtonList.ButtonList.Add(this._cancelButton);
        }
        #endregion

        #region SetAvailableOptions
        /// <summary>
        /// SetAvailableOptions
        /// </summary>
        /// <param name="available"></param>
        void SetAvailableOptions(bool available)
        {
            // Recomputes the data-side availability flags first, because every assignment below
            // reads them.
            _model.Data.SetOptionAvailability();

			#region ------------  Option Checkbox Enable/Disable
            // Pushes the append choice to the data and derives replace from it. Example: append
            // starts false, so replace becomes true until append is checked.
            this._model.Data.AppendDigitalImages = this.AppendDigitalImagesChecked;
            this.DigitalImagesReplaceChecked = !this.AppendDigitalImagesChecked;


            // Each enable flag is the data flag AND the `available` argument. Passing false, as
            // after a failed project selection, disables every option and the Copy button whatever
            // the data allows. Example: data `CopyParamsAvailable` true with `available` false
            // gives false.
            CopyAdminAvailable = !this._model.Data.CopyAdminAvailable ? false : available;
            this.MergeCoverageAvailable = !this._model.Data.MergeCoverageAvailable ? false : available;
            this.CopyParamsAvailable = !this._model.Data.CopyParamsAvailable ? false : available;
            this.CopyScopeAvailable = !this._model.Data.CopyScopeAvailable ? false : available;
            this.CopyClaimManagerAvailable = !this._model.Data.CopyClaimManagerAvailable ? false : available;
            this.CopyPaymentTrackerAvailable = !this._model.Data.CopyPaymentTrackerAvailable ? false : available;
            this.CopyDigitalImagesAvailable = !this._model.Data.CopyDigitalImagesAvailable ? false : available;
            this.DigitalImageOptionsAvailable = !this._model.Data.DigitalImageOptionsAvailable ? false : available;

            this.RepriceAvailable = !this._model.Data.RepriceAvailable ? false : available;
            // Copy is enabled only when the data reports a copy is possible and `available` is
            // true.
            _copyButton.IsEnabled = !this._model.Data.CopyAvailable ? false : available;

            // if has Default Price List
            if (this.RepriceAvailable)
            {
                // The reprice text is rebuilt only when a price list is present; visibility still
                // follows `RepriceAvailable` alone.
                if (this._model.Data.PriceList != null)
                {
                    this.RepriceText = Ixrerio.Data.Res.RS.PROJ_COPY_REPRICE_FROM(this._model.Data.PriceList);
				}
                this.IsRepriceVisible = true;
            }
            else
            {
                this.IsRepriceVisible = false;
            }

            // Picks the admin label wording from the residential industry feature, as described at
            // `AdminText`.
            this.AdminText = this._model.Xm8State.IsAvailable(AvailableEnum.INDUSTRY_RESIDENTIAL) ? Ixrerio.Data.Res.RS.REMOD_COPY_CLIENT : Ixrerio.Data.Res.RS.REMOD_COPY_INSURED;

            this.IsPaymentTrackerVisible = this._model.Xm8State.IsAvailable(AvailableEnum.PaymentTracker);
            this.IsClaimManagerVisible = this._model.Xm8State.IsAvailable(AvailableEnum.ClaimManager);

            // An empty property name signals that all properties changed, which is how the plain
            // `*Available` and `Is*Visible` setters reach the view.
            this.OnChange("");
        }
		#endregion
        #endregion

        #region ------------ PERFORM COPY -------------------
        /// <summary>
        /// Perform Copy
        /// </summary>
        void OnCopy()
        {
            // Confirmation is needed only when copying scope into a project that already has line
            // items; every other combination starts the copy at once.
            if (CopyScopeChecked && _model.ProjectHasExistingLineItems)
            {
                var cnfrm = AskYesNoQuestionEvent;
                if (cnfrm != null)
                {
                    // The handler returns the answer synchronously, which is forwarded with no
                    // message box model. The copy runs only when a subscribed handler returns Yes.
                    var result = cnfrm(Ixrerio.Data.Res.RS.EW_COPY_FROM_PROJECT_WARNING);
                    this.OnAnswerYesNoQuestion(result, null);
                }
            }
            else
            {
                StartCopy();
            }
        }

        /// <summary>
        /// Answer the Message box dialog closed
        /// </summary>
        /// <param name="result"></param>
        /// <param name="messageBoxModel"></param>
        void OnAnswerYesNoQuestion(Result result, MessageBoxModel messageBoxModel)
        {
            // Only Yes starts the copy; any other result leaves the dialog open with nothing
            // changed.
            if (result == Result.Yes)
            {
                StartCopy();
            }
        }

        void StartCopy()
        {
            // Busy is set before the async work begins so the progress text shows for the whole
            // copy.
            IsBusy = true;
            BusyContent = Ixrerio.Data.Res.RS.PLWRITER_COPYING; 

            AsyncTask.Do(completer =>  //asynchronously launch our copy
            {
                // The callback receives a success flag once the copy completes, and every branch
                // below leads to `FinishCopy`.
                _model.Data.PerformCopyAsync(copyWasSuccessful => //asynchronously back on main thread after copy has completed
                {
                    if (copyWasSuccessful)
                    {
                        // The dialog result becomes OK as soon as the data copy succeeds, before
                        // any price list restriction or repricing.
                        _model.DialogResult = Result.OK;
                        // Restricting to the price list is done only when the params option was
                        // both available and checked.
                        if (_model.Data.CopyParamsAvailable && _model.Data.CopyParams)//we don't need to restrict price list if we don't copy params
                        {
                            // `FinishCopy(true)` runs from the restriction callback, and the
                            // `plOpened` value it receives is not checked.
                            _model.EDPL.RestrictToPriceListAsync(plOpened => { FinishCopy(true); });
                        }
                        else
                        {
                            FinishCopy(true);
                        }
                    }
                    else
                    {
                        FinishCopy(false);
                    }
                   
                    completer.CompleteTask(); //we must complete this for us so that the busy condition stays to exit it
                });
            }).Start(); //we must start this task
        }

        void FinishCopy(bool copyWasSuccessful)
        {
            // Marshalled through the dispatcher because `FinishCopy` can be reached from async
            // callbacks, while the busy state and window changes belong on the UI thread.
            DispatcherManager.BeginInvoke(() =>
            {
                //now just prepare to exit: update our ui, then exit
                IsBusy = false;
                BusyContent = String.Empty;
                if (copyWasSuccessful)
                {
                    // Reprices only when repricing is both available and checked.
                    // `IncrementCopyFromProject` is passed as the completion action, so usage
                    // counting and window closing wait until the reprice handler calls it.
                    if (_model.Data.RepriceAvailable && _model.Data.Reprice)
                    {
                        /* Remem: When this class calls the closure below (preceded by the event), 
                         * we don't yet have the new items so must rely on OnComplete param to tell 
                         * Reprice that they're done copying so it can reprice (otherwise it'll get the old items * ...and leave the new ones)*/

                        OnRepriceEstimate(IncrementCopyFromProject);
                    }
                    else
                    {
                        IncrementCopyFromProject();
                    }
                }
                else
                {
                    // A failed copy skips the usage count but still closes the window and
                    // refreshes and saves the estimate.
                    PerformPostCopy();
                }
            });
        }


        /// <summary>
        /// Increment Usage
        /// </summary>
        void IncrementCopyFromProject()
        {
            // The copy-from-project usage count is incremented only on the success paths, either
            // directly or after repricing.
            UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.CopyFromProject);
            PerformPostCopy();
        }

        /// <summary>
        /// Finished
        /// </summary>
        void PerformPostCopy()
        {
            // The window closes first, and the estimate data is then refreshed and saved through
            // the estimate table.
            CloseWindow();

            // Need to force update the estform so the job value is correct.
            EstData estData = _model.EDPL.ED;
            estData.SavbrimeRelInfo(true);

            // Standard Save
            _model.Xm8State.Xm8Tables.Estimate.UpdateDocAsync(estData.Xm8State, estData.Info.ProfileCode, estData.Info.ProjCode, estData, success => { });
        }
        #endregion

        #region ------------ Call Event chain -------------------
        void OnRepriceEstimate(Action onComplete)
        {
            var action = RepriceEstimate;
            if (action != null)
            {
                // The handler receives the old price list and the completion action; the finishing
                // steps depend on the handler invoking that action.
                action(_model.Data.OldPriceList, onComplete);
            }
        }
        #endregion

        #region ------------ Project SmartList -------------------
        private void ProjectsSLOptionClicked()
        {
            // The smart list works on a copy of the current state built by `ConstructICopy`, cast
            // to `IXm8State`.
            var state = (IXm8State)this._model.Xm8State.ConstructICopy();
            var model = new ProjectSmartListDialogModel(state, ProjectSmartListDialogModel.ProjectSmartListViewType.CopyFromProject);
            var presenter = new ProjectSmartListDialogPresenter(model);
            // The closed handler is attached before the dialog is shown, so the selection is
            // picked up when it closes.
            presenter.WindowClosedEvent += new PresenterDialog<ProjectSmartListDialogModel>.ClosedAction(this.ProjectSmartListClosed);
            // Hands the new presenter to `ShowFormSmartList` subscribers through
            // `SysAction.RunAction`, which is expected to display the dialog.
            SysAction.RunAction(this.ShowFormSmartList, presenter);
        }
        void ProjectSmartListClosed([NotNull] ProjectSmartListDialogModel model)
        {
            // Acts only on an OK result with at least one selected row; only the first selected
            // row is used.
            if((model.DialogResult == Result.OK) && model.SelectedRows.Count>0)
            {
                ProjectSLRow project = (ProjectSLRow)model.SelectedRows[0];
                _model.Data.SetProjectCode(project.Name, project.ProfileCode, (success, errorCode) =>
                {
                    // Success also needs a non-empty project name. Otherwise options are
                    // recomputed with `available` false, which disables every option and the Copy
                    // button.
                    if (success && !string.IsNullOrEmpty(project.Name))
                    {
                        SelectedProject = project.Name;
                        this.SetAvailableOptions(true);
                    }
                    else
                    {
                        this.SetAvailableOptions(false);
                    }
                    // The error code is stored after options are recomputed and then turned into a
                    // warning message.
                    _error = errorCode;
                    this.SetProjectErrorMsg();
                });
            }
        }

        private void SetProjectErrorMsg()
        {
            // Starts empty; `NoError` leaves it unchanged, and no warning is sent in that case.
            String msg = "";
            switch (_error)
            {
                case CopyFromProjDataError.NoError:
                    break;
                case CopyFromProjDataError.ProjectNotFound:
                    msg = Ixrerio.Data.Res.RS.PROJ_COPY_NOT_FOUND;
                    break;
                case CopyFromProjDataError.ProjectIsSelf:
                    msg = Ixrerio.Data.Res.RS.PROJ_COPY_CANT_COPY_SELF;
                    break;
                case CopyFromProjDataError.ProjectInUse:
                    msg = Ixrerio.Data.Res.RS.PROJ_COPY_IN_USE;
                    break;
                case CopyFromProjDataError.UnableToOpenProject:
                    msg = Ixrerio.Data.Res.RS.PROJ_COPY_UNABLE_TO_OPEN;
                    break;
                case CopyFromProjDataError.MismatchedCurrency:
                    msg = Core.Data.Res.RS.CURRENCY_PASTE_MATCH;
                    break;
                case CopyFromProjDataError.MismatchedLCM:
                    msg = Ixrerio.Data.Res.RS.LCM_DIFFERENT_CANNOT_COPY;
                    break;
            }
            // A warning is sent through `SendWarning` for any code other than `NoError`.
            if (this._error != CopyFromProjDataError.NoError)
            {
                this.SendWarning(msg);
            }
        }
        #endregion


    }
}
