/*
 * Hosts the work order pages in one dialog. Each page presenter is created on first use over the
 * same shared model data and is then kept. A page change asks the current page to Save and
 * switches in its completion callback; the page that was left gets a check image. Closing goes
 * through the same save-or-discard question as OK. Two flags decide whether OnClosing allows the
 * close or whether a later answer closes the window itself.
 */
using System;
using Core.MP.Model;
using Core.MP.Presenter;
using Core.Sys;
using Ixrerio.Data;
using Ixrerio.MP.WorkOrder.Model;
using Ixrerio.Data.Res;
using Core.Data;

namespace Ixrerio.MP.WorkOrder.Presenter
{

    public class WorkOrderShellPresenter : PresenterDialog<WorkOrderShellModel>
    {
        /// <summary>
        /// Assigned by the view to show the page; it is called without a null check each time that
        /// page is chosen.
        /// </summary>
        public Action<SetupPresenter> ShowSetupPage;

        public Action<EstimateAttributesPresenter> ShowEstAttributesPage;

        public Action<NotesPresenter> ShowNotesPage;

        public Action<ItemsListPresenter> ShowItemsListPage;

        public Action<PrintPresenter> ShowPrintPage;

        /// <summary>
        /// Raised with the question text and a callback; the callback's Result picks between
        /// saving, discarding and staying open.
        /// </summary>
        public event Action<string, Action<Result>> AskYesNoCancelQuestion;

        public RelayCommandBase OkCommand { get; private set; }

        private SetupPresenter SetupPresenter
        {
            get
            {
                // Created once on first access; later reads return the same instance, so page
                // state survives moving back and forth.
                return _setupPresenter ?? (_setupPresenter = new SetupPresenter(new SetupModel(_model.Data)));
            }
        }


        private EstimateAttributesPresenter EstimateAttribsPresenter
        {
            get
            {
                return _estAttrPresenter ?? (_estAttrPresenter = new EstimateAttributesPresenter(new EstimateAttributesModel(_model.Data)));
            }
        }

        private NotesPresenter NotesPresenter
        {
            get
            {
                return _notesPresenter ?? (_notesPresenter = new NotesPresenter(new NotesModel(_model.Data)));
            }
        }

        private ItemsListPresenter ItemsPresenter
        {
            get
            {
                if (_itemsPresenter == null)
                {
                    _itemsPresenter = new ItemsListPresenter(new ItemsListModel(_model.Data));
                }
                return _itemsPresenter;
            }
        }

        private PrintPresenter PrintPresenter
        {
            get
            {
                return _printPresenter ?? (_printPresenter = new PrintPresenter(new PrintModel(_model.Data)));
            }
        }

        public WorkOrderShellPresenter(WorkOrderShellModel model)
            : base(model)
        {
            OkCommand = new RelayCommand(OnOkClicked);
            // The setup shell shares this OkCommand, so its OK button runs the same OnOkClicked.
            SetupShellPresenter = new SetupShellPresenter<SetupShellModel>(_model) { OkCommand = OkCommand };
            model.ChangePage += DoPageChange;
        }

        /// <summary>
        /// The current page is saved before the switch, and ChangePage runs inside the save
        /// callback. On the very first change there is no current page, so the switch happens at
        /// once.
        /// </summary>
        private void DoPageChange(string pageName)
        {
            if (CurrentPresenter != null)
            {
                CurrentPresenter.Save(() => ChangePage(pageName));
            }
            else
            {
                ChangePage(pageName);
            }
        }

        private void ChangePage(string pageName)
        {
            // Read once before any branch runs. All three later pages test this same value, and
            // the setup and estimate attribute pages never apply the filters.
            bool previouslySavedFilters = _model.Data.WorkOrderInfo.EstAttributes.FiltersApplied;

            if (pageName == _model.RsSetupPage)
            {
                CurrentPresenter = SetupPresenter;
                ShowSetupPage(SetupPresenter);
            }
            else if (pageName == _model.RsEstAttrPage)
            {
                CurrentPresenter = EstimateAttribsPresenter;
                ShowEstAttributesPage(EstimateAttribsPresenter);
            }
            else if (pageName == _model.RsNotesPage)
            {
                if (!previouslySavedFilters)     // first time here
                    _model.Data.ApplySelectedFilters();
                CurrentPresenter = NotesPresenter;
                ShowNotesPage(NotesPresenter);
            }
            else if (pageName == _model.RsItemListPage)
            {
                if (!previouslySavedFilters)     // first time here
                    _model.Data.ApplySelectedFilters();
                CurrentPresenter = ItemsPresenter;
                ShowItemsListPage(ItemsPresenter);
            }
            else if (pageName == _model.RsPrintPage)
            {
                if (!previouslySavedFilters)     // first time here
                    _model.Data.ApplySelectedFilters();
                CurrentPresenter = PrintPresenter;
                ShowPrintPage(PrintPresenter);
            }

            // Nothing is marked on the first page change, because _previousPageName starts out
            // null. After that, the page that was left gets the check image, even when the new
            // name matched no branch.
            if (!String.IsNullOrEmpty(_previousPageName))
            {
                var prevpage = _model.Pages[_model.Pages.IndexOf(_previousPageName)];
                prevpage.DefaultImageSource = "/Ixrerio.UI.WorkOrder;component/Resources/Check.png";
            }

            _previousPageName = pageName;
        }

        public override void Initialized() { }

        /// <summary>
        /// OnOkClicked may call CloseIfNotClosing while this check is running. The flag keeps it
        /// from calling CloseWindow again in the middle of the close; it only sets _okToClose,
        /// which is returned here. If the question is answered after this returns false, the flag
        /// is already reset, so the answer closes the window.
        /// </summary>
        public override bool OnClosing()
        {
            _checkingOkToClose = true;

            if (!_okToClose)
                OnOkClicked();

            _checkingOkToClose = false;

            return _okToClose;
        }

        private void CloseIfNotClosing()
        {
            _okToClose = true;

            if (!_checkingOkToClose)
                CloseWindow();
        }

        /// <summary>
        /// When CompareToSaved reports no change, Result is set to false and the window closes
        /// without a question. Yes saves; if the save fails, a warning is shown and the window
        /// stays open, and if it succeeds, the work order usage count goes up before closing. No
        /// closes without saving, and any other answer leaves the window open.
        /// </summary>
        public void OnOkClicked()
        {
            CurrentPresenter.Save(() =>
            {
                if (_model.Data.CompareToSaved())
                {
                    _model.Result = false;
                    CloseIfNotClosing();
                    return;
                }

                AskYesNoCancelQuestion(RS.WO_UI_WOWRITER_SAVE_WO, (Result resultToQuestion) =>
                {
                    if (resultToQuestion == Result.Yes)   // 'yes' means they want to save changes. 
                    {
                        _model.Result = true;
                        if (!_model.Data.Save())
                        {
                            SendWarning(RS.WO_UI_SAVE_ERROR(_model.Data.WorkOrderInfo.Name));
                            return;
                        }

                        UsageCounts.Current.IncrementUsage(UsageCounts.Xm8Features.WorkOrder, _model.Data.ConnectedEDPL.ED.Xm8State.ProfileCode);
                        CloseIfNotClosing();
                    }
                    else if (resultToQuestion == Result.No)
                    {
                        CloseIfNotClosing();
                    }
                    else
                        return;
                });
            });
        }


        /// <summary>
        /// Becomes true once the dialog may close and is never reset, so a later OnClosing returns
        /// true without asking again.
        /// </summary>
        bool _okToClose;
        bool _checkingOkToClose;
        private SetupPresenter _setupPresenter;
        private EstimateAttributesPresenter _estAttrPresenter;
        private NotesPresenter _notesPresenter;
        private ItemsListPresenter _itemsPresenter;
        private PrintPresenter _printPresenter;
        /// <summary>
        /// Name of the page shown before the current one; ChangePage uses it to mark that page
        /// done.
        /// </summary>
        string _previousPageName;


        public SetupShellPresenter<SetupShellModel> SetupShellPresenter { get; private set; }

        /// <summary>
        /// The page presenter last shown; both page changes and OK save through it.
        /// </summary>
        public IWorkOrderPresenter CurrentPresenter { get; private set; }


        public string WorkOrderShellTitle
        {
            get { return _model.WorkOrderShellTitle; }
            set
            {
                _model.WorkOrderShellTitle = value;
                OnChange("WorkOrderShellTitle");
            }
        }
    }
}
