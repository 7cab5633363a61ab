/*
 * Runs the quality review wizard shell. The constructor wraps the estimate, builds the shell model
 * with a Print button and an OK command, listens for page changes and requests the QR rules; when
 * they arrive, RulesRetreived loads reasons, builds the QR data, fills the header fields and
 * computes the OK state. Page view models are created when a page is first shown and then reused,
 * and leaving a page saves it through SavePreviousPage, which ORs each page's change result into
 * one shared flag. Validation combines the header fields (reinspector and two dates), the
 * questions and the results; failures show as error icons on shell page entries. OK is enabled
 * only when the header data is valid and no page entry shows the error icon, and IsLoading keeps
 * setters from validating while data is still loading.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Core.Data;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Rpt.Data;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Core.Sys.MVVM;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.ProjAccum;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;

namespace Ixrerio.MP.QualityReviewWizard.ViewModel
{
    public partial class QualityReviewShellViewModel : ViewModelBase<ViewModelBaseEventArgs>
    {
        /// <summary>
        /// Icon paths put on a shell page entry; IsEverythingIsValid compares page icons against
        /// the error path to decide whether OK may be enabled.
        /// </summary>
        public const string DEFAULT_IMAGE_SOURCE = "/Ixrerio.UI.QualityReviewWizard;component/Resources/Blank.png";
        public const string ERROR_ON_PAGE_IMAGE_SOURCE = "/Ixrerio.UI.QualityReviewWizard;component/Resources/Error.png";

        #region Delegates

        /// <summary>
        /// Callbacks the view sets to show each page with its view model; DoPageChange picks one by
        /// page name.
        /// </summary>
        public Action<QualityReviewInstructionsViewModel> ShowInstructionsPage;
        public Action<QualityReviewAllQuestionsViewModel> ShowReinspectionsQuestionsPage;
        public Action<CompareInfoViewModel> ShowCompareInfoPage;
        public Action<QualityReviewCommentsViewModel> ShowOverallCommentsPage;
        public Action<QualityReviewGroupViewModel> ShowResultsPage;
        /// <summary>
        /// SaveAndClose raises this only after ValidateFields passes.
        /// </summary>
        public event Action Completed;//notify parent view model that it is complete

        /// <summary>
        /// OnPrintClicked runs this after the results view model has been brought up to date.
        /// </summary>
        public Action<QRPrintViewModel> ShowPrintDialog;

        #endregion

        #region Class Members

        /// <summary>
        /// Wraps the EstData passed in; every page view model reads and writes the same
        /// CurrentEstData, so edits on one page are seen by validation and by the other pages.
        /// </summary>
        private readonly QrAccumEstData _qrEstData;
        private IXm8State _xm8State;

        /// <summary>
        /// Pages on this model is indexed by (int)Tasks, so page order has to match the Tasks enum
        /// values.
        /// </summary>
        private QualityReviewShellModel _shellModel;
        private QrRulesDoc _qrRulesDoc;
        /// <summary>
        /// Reason rows for the profile company, shared by the compare and results page view models;
        /// null until RulesRetreived has run.
        /// </summary>
        private List<Object[]> _qrReasons;
        private QrReInspectionOnSiteDoc _onSite;

        /// <summary>
        /// Page view models are created on first use and then reused, so their state is kept when
        /// the user returns to a page.
        /// </summary>
        private QualityReviewInstructionsViewModel _instructionsViewModel;
        private QualityReviewAllQuestionsViewModel _reinspectionQuestionsViewModel;
        private CompareInfoViewModel _compareInfoViewModel;
        private QualityReviewCommentsViewModel _commentsViewModel;
        private QualityReviewGroupViewModel _reviewGroupViewModel;
        /// <summary>
        /// SavePreviousPage only ORs into this flag, so once a page reports a change it stays true.
        /// </summary>
        private bool _isEstDataChanged;

        #endregion

        /// <summary>
        /// Order matters: the shell model and presenter must exist before InitData, because the
        /// rules callback sets OkCommand.IsEnabled on the presenter.
        /// </summary>
        public QualityReviewShellViewModel([NotNull] EstData estData)
        {
            _qrEstData = new QrAccumEstData(estData);
            _xm8State = estData.Xm8State;

            _shellModel = new QualityReviewShellModel();
            _shellModel.AddlButtonList.CreateButton(new ButtonController(true, RS.PRINT, OnPrintClicked));

            SetupShellPresenter = new SetupShellPresenter<SetupShellModel>(_shellModel);
            SetupShellPresenter.OkCommand = new RelayCommand(SaveAndClose);
            // Page navigation from the shell arrives through DoPageChange; Cleanup removes this
            // handler.
            _shellModel.ChangePage += DoPageChange;

            InitData();
        }

        /// <summary>
        /// Starts true; LoadData hides the on-site option only when the rules have no on-site
        /// setting for the profile company.
        /// </summary>
        private bool _reinspectionVisible = true;

        #region Private Methods

        /// <summary>
        /// IsLoading is set before the request so the header setters called from LoadData skip
        /// validation until all data is in place.
        /// </summary>
        private void InitData()
        {
            IsLoading = true;

            _qrRulesDoc = new QrRulesDoc();
            // The fetch is asynchronous; the rest of initialisation happens in RulesRetreived.
            _xm8State.CoreTables.GlobalData.GetAsync(GlobalDataType.QRRules, RulesRetreived);
        }

        private void RulesRetreived(byte[] retrievedBytes)
        {
            // A null result is only logged; loading continues and the null bytes are still passed
            // to Load.
            if (retrievedBytes == null)
            {
                Log.WriteLog(LogLevel.Error, "Unable to retrieve the Quality Review Rules (GlobalData.QRRules), attempting to continue...");
            }

            _qrRulesDoc.Load(retrievedBytes, true);
            var profNum = _qrEstData.CurrentEstData.XNetInfo.ProfileCompanyCode;
            // Reasons are looked up by the profile company code and "0", the same key pair used
            // for the on-site lookup in LoadData.
            _qrReasons = _qrRulesDoc.QrReasons(profNum, "0");
            // QR data is built from the rules before LoadData and validation read it.
            _qrEstData.CurrentEstData.BuildQRData(_qrRulesDoc);

            LoadData();

            // Setters skipped validation while loading, so the OK state is computed once here;
            // ValidateFields also sets the Questions and Results page icons.
            SetupShellPresenter.OkCommand.IsEnabled = ValidateFields();
            IsLoading = false;
        }

        protected ObservableCollection<ContextMenuController> PrintOptions { get; set; }

        /// <summary>
        /// Load top part of screen's data
        /// </summary>
        private void LoadData()
        {
            // The date properties read straight from QrData, so raising them here refreshes
            // bindings after the QR data has been built.
            OnChange(() => DateContacted);
            OnChange(() => DateReinspected);

            var estData = _qrEstData.CurrentEstData;
            var qrStruct = estData.QrData;

            // Reinspector
            if (qrStruct.Reinspector.Length == 0 && estData.XNetInfo.XNetReinspectionDoc.ReinspectosName.Length > 0)
            {
                // A saved reinspector name wins; the name from the reinspection doc is used only
                // when the saved one is empty and that one is not. The setter also writes the name
                // back into QrData.
                ReinspectorName = estData.XNetInfo.XNetReinspectionDoc.ReinspectosName;
            }
            else
            {
                ReinspectorName = qrStruct.Reinspector;
            }

            // Reinspection
            if (!qrStruct.HasReinspectedOnSite)
            {
                // With no saved on-site value, the rules supply it for the profile company; when a
                // setting exists but has no default, ReinspectionChecked keeps its current value.
                _onSite = _qrRulesDoc.QrReinspectedOnSites.Get(
                    estData.XNetInfo.ProfileCompanyCode, "0");
                if (_onSite != null)
                {
                    if (_onSite.ReinspectedOnSiteHasDefault)
                    {
                        ReinspectionChecked = _onSite.ReinspectedOnSite;
                    }
                }
                else
                {
                    // No on-site setting for this profile company: the checkbox is cleared and
                    // hidden.
                    ReinspectionChecked = false;
                    ReinspectionVisible = false;
                }
            }
            else
            {
                // A saved on-site value is used as it is, and the option stays visible.
                ReinspectionChecked = qrStruct.ReinspectedOnSite;
            }
        }

        /// <summary>
        /// Removes the page-change handler and the results page's yes/no handler.
        /// </summary>
        public void Cleanup()
        {
            _shellModel.ChangePage -= DoPageChange;
            if (_reviewGroupViewModel != null)
            { 
                _reviewGroupViewModel.YesNoQuestion -= AskYesNoQuestion;
            }     
        }

        /// <summary>
        /// OK: saves the page being edited (ValidateFields does) and, when every page is valid,
        /// tells the window the review is complete.
        /// </summary>
        private void SaveAndClose()
        {
            // ValidateFields saves the current page first, so edits on the open page count toward
            // the check.
            if (!ValidateFields())
                return;
            Completed?.Invoke();
        }

        private void OnPrintClicked()
        {
            // UpdateResults creates the results view model, or rebuilds it when the mapping
            // changed, so the print view model reads current results.
            UpdateResults(); //This is so all data will be save before report is generated    
            var printViewModel = new QRPrintViewModel(_qrEstData.CurrentEstData);
            SysAction.RunAction(ShowPrintDialog, printViewModel);
        }

        /// <summary>
        /// Checks all required fields have been completed adn will display error icon on appropriate page
        /// </summary>
        private bool ValidateFields()
        {
            SavePreviousPage(CurrentTask); //This is so all data changes compleated on since last save is compared/updated

            bool valid = true;
            // The header check sets no page icon; it only affects the return value.
            valid &= IsShellViewDataValid();

            bool isValid = QuestionDataValid();
            // The &= steps let the Questions and Results icons both be updated even when an
            // earlier check has already failed.
            SetErrorOnSelectionFromTaskPage(Tasks.Questions, isValid);
            valid &= isValid;

            isValid = ResultValid();
            SetErrorOnSelectionFromTaskPage(Tasks.Results, isValid);
            valid &= isValid;

            return valid;
        }

        /// <summary>
        /// Check all the results, loop the groups and items and let's check that they have a reason other than --SELECT--
        /// </summary>
        private bool ResultValid()
        {  
            // Walks every group and item; for each item only the first act doc is read, and its
            // Reason must be above zero. An item with no act doc adds no check.
            var qrData = _qrEstData.CurrentEstData.QrData;
            QrDataGroupDoc groupDoc;
            QrDataItemDoc itemDoc;
            QrDataItemActDoc actDoc;
            if (qrData.Groups.GetFirst(out groupDoc))
            {
                do
                {
                    if (groupDoc.GetFirst(out itemDoc))
                    {
                        do
                        {  
                            if (itemDoc.GetFirst(out actDoc))
                            {
                                // Example: Reason 0 or -1 returns false; Reason 3 lets the walk go
                                // on.
                                if (actDoc.Reason <= 0) //0 = --SELECT--    everything 
                                {
                                    return false;
                                }
                            }

                        } while (groupDoc.GetNext(ref itemDoc));
                    }

                } while (qrData.Groups.GetNext(ref groupDoc));
            }

            //We need the totals for things other than line items
            QrDataTotalDoc totalDoc;
            // Totals of the four listed types need a reason only when RCV, depreciation or ACV
            // differs from zero by SysMath.CompareDoubles; other total types are not checked.
            if (qrData.Totals.GetFirst(out totalDoc))
            {
                do
                {
                    switch (totalDoc.ID)
                    {
                        case QRDataResultType.Depreciation:
                        case QRDataResultType.RcvTax:
                        case QRDataResultType.TotalAmounts:
                        case QRDataResultType.Overhead:
                            //We don't know yet...but we need to know if we should show this error - there are some places where the tax 
                            //won't be coveted to materials and the doc for it should be 0
                            if(SysMath.CompareDoubles(totalDoc.RCV, 0) != 0 
                                || SysMath.CompareDoubles(totalDoc.Depreciation, 0) != 0 || SysMath.CompareDoubles(totalDoc.ACV, 0) != 0) 
                            {
                                //-1 not sure where this comes from Mass uses this to check if any of the 3 values are !=0, I will follow this design
                                if (totalDoc.Reason == 0 || totalDoc.Reason == -1)
                                {
                                    // Example: an Overhead total with RCV 120.0 and Reason 0 or -1
                                    // fails; with all three amounts at 0, any reason passes.
                                    return false;
                                }
                            } 
                            break;
                    }

                } while (qrData.Totals.GetNext(ref totalDoc));
            }
            else //THIS SHOULD NOT HAPPEN! but cover your bases
            {
                // An empty totals list counts as invalid.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Change page based on name
        /// </summary>
        /// <param name="pageName"></param>
        private void DoPageChange(string pageName)
        {
            // Both navigation buttons are enabled first; the Instructions page then turns off
            // Previous and the Results page turns off Next.
            SetupShellPresenter.NextCommand.IsEnabled = true;
            SetupShellPresenter.PreviousCommand.IsEnabled = true;
            
            QrWindowTitle = RS.QR_WIZARD_TITLE;
            // The page being left is saved under the old CurrentTask before CurrentTask is changed
            // below.
            SavePreviousPage(CurrentTask);

            // Pages are matched by the shell model's page names; a name that matches none shows no
            // page and leaves CurrentTask as it was, but the header validators below still run.
            if (pageName == _shellModel.RsInstructionsPage)
            {
                SetupShellPresenter.PreviousCommand.IsEnabled = false;
                if (_instructionsViewModel == null)
                {
                    _instructionsViewModel = new QualityReviewInstructionsViewModel(_qrEstData.CurrentEstData);
                }
                CurrentTask = Tasks.Instructions;
                SysAction.RunAction(ShowInstructionsPage, _instructionsViewModel);
            }
            else if (pageName == _shellModel.RsReinspectionQuestionsPage)
            {
                if (_reinspectionQuestionsViewModel == null)
                {
                    _reinspectionQuestionsViewModel = new QualityReviewAllQuestionsViewModel(_qrEstData.CurrentEstData, _qrRulesDoc);
                    // The questions view model reports its validity back, so the Questions icon
                    // and OK state change as answers change.
                    _reinspectionQuestionsViewModel.AreQuestionsValidAction += SetErrorOnSelectionFromTaskPage;
                }
                CurrentTask = Tasks.Questions;
                SysAction.RunAction(ShowReinspectionsQuestionsPage, _reinspectionQuestionsViewModel);
            }
            else if (pageName == _shellModel.RsCompareInfoPage)
            {
                if (_compareInfoViewModel == null)
                {
                    // Created with the shared estimate wrapper and reasons; UpdateResults also
                    // creates it when Results is reached first.
                    _compareInfoViewModel = new CompareInfoViewModel(_qrEstData, _qrReasons);
                }
                CurrentTask = Tasks.CompareInfo;
                SysAction.RunAction(ShowCompareInfoPage, _compareInfoViewModel);
            }
            else if (pageName == _shellModel.RsOverallCommentsPage)
            {
                if (_commentsViewModel == null)
                {
                    _commentsViewModel = new QualityReviewCommentsViewModel(_qrEstData.CurrentEstData);
                }
                CurrentTask = Tasks.Comments;
                SysAction.RunAction(ShowOverallCommentsPage, _commentsViewModel);
            }
            else if (pageName == _shellModel.RsResultsPage)
            {
               SetupShellPresenter.NextCommand.IsEnabled = false;
               // Creates or rebuilds the results view model before it is shown.
               UpdateResults();
               CurrentTask = Tasks.Results;
               // The title says whether the mapping gives a full or partial comparison.
               QrWindowTitle = _qrEstData.CurrentEstData.QrData.MappedInfo.FullComparison
                   ? RS.QR_WIZARD_TITLE + " - " + RS.QR_FULL_COMPARISON
                   : RS.QR_WIZARD_TITLE + " - " + RS.QR_PARTIAL_COMPARISON;
                // UpdateResults has just run, so _reviewGroupViewModel is set here.
                ShowResultsPage(_reviewGroupViewModel); //params needed in case mapping changed no data to view on this screen would cause crash
            }

            // The header validators run after every page change, so their error text matches the
            // stored values even though the setters skipped validation while loading.
            ValidateReinspector(); //Will display error on this page when wizard loads if nothing has been entered yet (is evenual additional pages possibly then on shell vm?)
            ValidateDateReinspected();
            ValidateDateContacted();
        }

        private void UpdateResults()
        {
            // The compare view model is needed to read MappingChanged, even if the user never
            // opened that page.
            if (_compareInfoViewModel == null)
            {
                _compareInfoViewModel = new CompareInfoViewModel(_qrEstData, _qrReasons);
            }

            // Rebuilds when there is no results view model yet or the compare page changed the
            // mapping. The flag is cleared first so the next call does not rebuild again, and the
            // new instance validates at once, which sets the Results icon and the OK state.
            if ((_reviewGroupViewModel == null) || (_compareInfoViewModel.MappingChanged))
            {
                _compareInfoViewModel.MappingChanged = false;

                _reviewGroupViewModel = new QualityReviewGroupViewModel(_qrEstData.CurrentEstData, _qrRulesDoc, _qrReasons);
                _reviewGroupViewModel.YesNoQuestion += AskYesNoQuestion;
                _reviewGroupViewModel.AreResultsValidAction += SetErrorOnSelectionFromTaskPage;
                _reviewGroupViewModel.ValidateControl();
            }
            
        }

        /// <summary>
        /// Save data for previous tab
        /// </summary>
        /// <param name="currentTask"></param>
        private void SavePreviousPage(Tasks currentTask)
        {
            // Each case calls the page's save method before the || so the save always runs, even
            // when the flag is already true. Instructions has no case, so nothing is saved for it.
            switch (currentTask)
            {
                case Tasks.Questions:
                    if (_reinspectionQuestionsViewModel != null)
                    {
                        // Questions ORs into the flag like the other pages, so leaving Questions
                        // with no change keeps an earlier true.
                        _isEstDataChanged = _reinspectionQuestionsViewModel.IsDataChangedAndSave() || _isEstDataChanged;
                    }
                    break;
                case Tasks.CompareInfo:
                    if (_compareInfoViewModel != null)
                    {
                        _isEstDataChanged = _compareInfoViewModel.Save() || _isEstDataChanged;
                    }
                    break;
                case Tasks.Comments:
                    if (_commentsViewModel != null)
                    {
                        _isEstDataChanged = _commentsViewModel.CheckIfChangedAndSave() || _isEstDataChanged;
                    }
                    break;
                case Tasks.Results:
                    if (_reviewGroupViewModel != null)
                    {
                        // Results saves its controls first and then reports whether data changed.
                        _reviewGroupViewModel.IsUpdatedAndSaveControl();
                        _isEstDataChanged = _reviewGroupViewModel.IsDataChanged() || _isEstDataChanged;
                    }
                    break;
            }
        }

        /// <summary>
        /// Set error image on tab based on validity 
        /// </summary>
        /// <param name="task"></param>
        /// <param name="isValid"></param>
        private void SetErrorOnSelectionFromTaskPage(Tasks task, bool isValid)
        {
            // Pages is indexed by the enum value of task; both the normal and the selected icon
            // are set, so the state shows whether or not the page is selected.
            if (isValid)
            {
                _shellModel.Pages[(int) task].DefaultImageSource = DEFAULT_IMAGE_SOURCE;
                _shellModel.Pages[(int)task].SelectedImageSource = DEFAULT_IMAGE_SOURCE;
            }
            else
            {
               _shellModel.Pages[(int) task].DefaultImageSource = ERROR_ON_PAGE_IMAGE_SOURCE;
               _shellModel.Pages[(int)task].SelectedImageSource = ERROR_ON_PAGE_IMAGE_SOURCE;
            }
            // Every icon change recomputes the OK state from all pages.
            SetupShellPresenter.OkCommand.IsEnabled = IsEverythingIsValid();
        }

        /// <summary>
        /// Checks all validation reference etc
        /// </summary>
        private bool IsEverythingIsValid()
        {
            // Unlike ValidateFields, this reruns neither the question check nor the result check;
            // it relies on icons set earlier and on the header data. It looks at
            // DefaultImageSource and ExpandedImageSource of each page.
            if (!IsShellViewDataValid())
            {
                return false;
            }

            foreach (var setupShellPage in _shellModel.Pages)
            {
                if (setupShellPage.DefaultImageSource == ERROR_ON_PAGE_IMAGE_SOURCE || setupShellPage.ExpandedImageSource == ERROR_ON_PAGE_IMAGE_SOURCE)
                {
                    return false;
                }
            }       

            return true;
        }

        private bool IsShellViewDataValid()
        {
            var qrData = _qrEstData.CurrentEstData.QrData;
            // Current time in UTC. An empty reinspector name, an empty date, or a date later than
            // this moment makes the header invalid.
            var now = new XWDateTime(true, SaveFormat.Utc);

            if (qrData.Reinspector.Length == 0 || qrData.DateTimeReinspected.IsEmpty || qrData.DateTimeContacted.IsEmpty 
                    || qrData.DateTimeReinspected > now || qrData.DateTimeContacted > now)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// An empty question list is invalid. Each question needs answer text, and it also needs
        /// notes when IsOptCommentsRequired says the chosen answer requires a comment.
        /// </summary>
        private bool QuestionDataValid()
        {
            QrDataQuestionDoc doc;
            if (!_qrEstData.CurrentEstData.QrData.Questions.GetFirst(out doc))
            {
                return false;
            }

            do
            {
                if (doc.AnswerText.Length == 0 || (doc.Notes.Length == 0 && doc.IsOptCommentsRequired(doc.Answer)))
                {
                     return false;
                }
            } 
            while (_qrEstData.CurrentEstData.QrData.Questions.GetNext(ref doc));
            return true;
        }

        /// <summary>
        /// Only sets the shown error text; whether the saved data is valid is decided separately in
        /// IsShellViewDataValid.
        /// </summary>
        private void ValidateReinspector()
        {
            if (string.IsNullOrEmpty(ReinspectorName))
            {
                ReinspectorErrorText = RS.IDS_INPUT_STATUS_EMPTY;
                ReinspectorErrorVisible = true;
            }
            else
            {
                ReinspectorErrorText = string.Empty;
                ReinspectorErrorVisible = false;
            }
        }

        /// <summary>
        /// Checks run in order (empty, then future, then before the date of loss), and the first
        /// failure sets the message. Example: loss on the 10th and contact on the 9th gives the
        /// out-of-sequence text; contact on the 10th passes.
        /// </summary>
        private void ValidateDateContacted()
        {
            if (DateContacted.IsEmpty)
            {
                DateContactedErrorText = RS.IDS_INPUT_STATUS_EMPTY;
                DateContactedVisible = true;
            }
            else
            {
                var now = new XWDateTime(true);
                // The date is compared with one built from today's year, month and day, while
                // IsShellViewDataValid compares against the full UTC time.
                var today = new XWDateTime(now.Year, now.Month, now.Day);

                if (DateContacted > today)
                {
                    DateContactedErrorText = RS.IDS_INPUT_STATUS_FUTURE_DATE;
                    DateContactedVisible = true;
                }
                else
                {
                    // Validate DateOfLoss too
                    var dateOfLoss = _qrEstData.CurrentEstData.Adm.DateOfLoss;
                    // The loss date is rebuilt from its year, month and day before it is compared.
                    var lossDate = new XWDateTime(dateOfLoss.Year, dateOfLoss.Month, dateOfLoss.Day);

                    if (lossDate > DateContacted)
                    {
                        DateContactedErrorText = RS.IDS_INPUT_STATUS_OUT_OF_SEQ;
                        DateContactedVisible = true;
                    }
                    else
                    {
                        DateContactedErrorText = string.Empty;
                        DateContactedVisible = false;
                    }
                }
            }
        }

        /// <summary>
        /// The same three checks as ValidateDateContacted, applied to DateReinspected.
        /// </summary>
        private void ValidateDateReinspected()
        {
            if (DateReinspected.IsEmpty)
            {
                DateReinspectedErrorText = RS.IDS_INPUT_STATUS_EMPTY;
                DateReinspectedVisible = true;
            }
            else
            {
                var now = new XWDateTime(true);
                var today = new XWDateTime(now.Year, now.Month, now.Day);

                if (DateReinspected > today)
                {
                    DateReinspectedErrorText = RS.IDS_INPUT_STATUS_FUTURE_DATE;
                    DateReinspectedVisible = true;
                }
                else
                {
                    // Validate DateOfLoss too
                    var dateOfLoss = _qrEstData.CurrentEstData.Adm.DateOfLoss;
                    var lossDate = new XWDateTime(dateOfLoss.Year, dateOfLoss.Month, dateOfLoss.Day);

                    if (lossDate > DateReinspected)
                    {
                        DateReinspectedErrorText = RS.IDS_INPUT_STATUS_OUT_OF_SEQ;
                        DateReinspectedVisible = true;
                    }
                    else
                    {
                        DateReinspectedErrorText = string.Empty;
                        DateReinspectedVisible = false;
                    }
                }
            }
        }

        #endregion

        #region UI Properties

        public SetupShellPresenter<SetupShellModel> SetupShellPresenter { get; private set; }

        /// <summary>
        /// The page now shown; SavePreviousPage uses it to choose which page to save. It holds the
        /// enum default until DoPageChange sets it.
        /// </summary>
        public Tasks CurrentTask { get; private set; }

        private string _qrWindowTitle;
        public string QrWindowTitle
        {
            get { return _qrWindowTitle; }
            set
            {
                _qrWindowTitle = value;
                OnChange(() => QrWindowTitle);
            }
        }

        /// <summary>
        /// Name of Inspector
        /// </summary>
        private string _reinspectorName;
        /// <summary>
        /// Writes straight to QrData. Outside loading it updates the error text and recomputes OK,
        /// which also saves the current page through ValidateFields.
        /// </summary>
        public string ReinspectorName
        {
            get { return _reinspectorName; }
            set
            {
                _reinspectorName = value;
                _qrEstData.CurrentEstData.QrData.Reinspector = value;
                if (!IsLoading)
                {
                    ValidateReinspector();
                    SetupShellPresenter.OkCommand.IsEnabled = ValidateFields();
                }

                OnChange(() => ReinspectorName);
            }
        }

        private bool _reinspectorErrorVisible;
        public bool ReinspectorErrorVisible
        {
            get { return _reinspectorErrorVisible; }
            set
            {
                _reinspectorErrorVisible = value;
                OnChange(() => ReinspectorErrorVisible);
            }
        }

        private string _reinspectorErrorText;
        public string ReinspectorErrorText
        {
            get { return _reinspectorErrorText; }
            set
            {
                _reinspectorErrorText = value;
                OnChange(() => ReinspectorErrorText);
            }
        }

        /// <summary>
        /// Reinspected On Site checked?
        /// </summary>
        private bool _reinspectionchecked;
        /// <summary>
        /// Stored only in the view model field and raised when it changes; it writes nothing to
        /// QrData and runs no validation.
        /// </summary>
        public bool ReinspectionChecked
        {
            get { return _reinspectionchecked; }
            set
            {
                if (_reinspectionchecked != value)
                {
                    _reinspectionchecked = value;
                    OnChange(() => ReinspectionChecked);
                }
            }
        }

        public bool ReinspectionVisible
        {
            get { return _reinspectionVisible; }
            set
            {
                _reinspectionVisible = value;
                OnChange(() => ReinspectionVisible);
            }
        }

        /// <summary>
        /// Reads and writes QrData directly, so there is no backing field to keep in sync.
        /// </summary>
        public XWDateTime DateContacted
        {
            get { return _qrEstData.CurrentEstData.QrData.DateTimeContacted; }
            set
            {
                _qrEstData.CurrentEstData.QrData.DateTimeContacted = value;

                if (!IsLoading)
                {
                    ValidateDateContacted();
                    SetupShellPresenter.OkCommand.IsEnabled = ValidateFields();
                }

                OnChange(() => DateContacted);
            }
        }

        private bool _dateContactedVisible;
        public bool DateContactedVisible
        {
            get { return _dateContactedVisible; }
            set
            {
                _dateContactedVisible = value;
                OnChange(() => DateContactedVisible);
            }
        }

        private string _dateContactedErrorText;
        public string DateContactedErrorText
        {
            get { return _dateContactedErrorText; }
            set
            {
                _dateContactedErrorText = value;
                OnChange(() => DateContactedErrorText);
            }
        }

        /// <summary>
        /// Same pattern as DateContacted: stored in QrData, and validated and used to recompute OK
        /// only when not loading.
        /// </summary>
        public XWDateTime DateReinspected
        {
            get { return _qrEstData.CurrentEstData.QrData.DateTimeReinspected; }
            set
            {
                _qrEstData.CurrentEstData.QrData.DateTimeReinspected = value;

                if (!IsLoading)
                {
                    ValidateDateReinspected();
                }

                if (!IsLoading)
                {
                    SetupShellPresenter.OkCommand.IsEnabled = ValidateFields();
                }
                OnChange(() => DateReinspected);
            }
        }

        private bool _dateReinspectedVisible;
        public bool DateReinspectedVisible
        {
            get { return _dateReinspectedVisible; }
            set
            {
                _dateReinspectedVisible = value;
                OnChange(() => DateReinspectedVisible);
            }
        }

        private string _dateReinspectedErrorText;
        public string DateReinspectedErrorText
        {
            get { return _dateReinspectedErrorText; }
            set
            {
                _dateReinspectedErrorText = value;
                OnChange(() => DateReinspectedErrorText);
            }
        }

        private bool _isLoading;
        /// <summary>
        /// True from InitData until RulesRetreived finishes; the reinspector and date setters skip
        /// validation while it is set.
        /// </summary>
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                OnChange(() => IsLoading);
            }
        }

        #endregion
    }
}
