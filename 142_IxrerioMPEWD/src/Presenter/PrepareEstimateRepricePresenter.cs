/*
 * Runs the reprice-estimate dialog. The constructor wires the commands, starts the model's data
 * caching and keeps OK/Cancel disabled until the caching callback enables it. Picking a price list
 * asks the model to apply it asynchronously, and the model calls back into the tax-jurisdiction
 * picker. Pressing OK builds and prepares a RepriceEstimate. The check-items screen then opens
 * when any item needs checking; otherwise the estimate is repriced and the summary is shown. The
 * summary's close sets the dialog result. Most option properties read and write straight through
 * to the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ixrerio.Busi.ProjReprice;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.MP.EWD.Model;
using Ixrerio.MP.Proj.Model.TaxJurisdiction;
using Ixrerio.MP.Proj.Presenter.CategorySL;
using Ixrerio.MP.Proj.Presenter.TaxJurisdiction;
using Ixrerio.MP.Proj.ViewModel;

using Core.Data;
using Core.Data.Res;
using Core.MP.Model;
using Core.MP.ViewModel;
using Core.Sys;
using RS = Ixrerio.Data.Res.RS;

namespace Ixrerio.MP.EWD.Presenter
{
    public class PrepareEstimateRepricePresenter : PresenterDialog<PrepareEstimateRepriceModel>
    {
        /// <summary>
        /// The presenter only builds the child dialogs; these events let the view open them, and
        /// most are raised through SysAction.RunAction.
        /// </summary>
        public event Action<SelectPLViewModel> OpenSelectPL;
        public event Action<TaxJurisdictionSLPresenter> OpenTaxJurisdiction;
        public event Action<RepriceCheckItemsPresenter> OpenRepriceCheckItems;
        public event Action<RepriceSummaryPresenter> OpenRepriceSummary;
        /// <summary>
        /// This is a public delegate field, not an event; the model's requests reach it through
        /// OnOpenCategorySL, which the constructor assigns to the model.
        /// </summary>
        public Action<CategorySLPresenter> OpenCategorySL;

        public PrepareEstimateRepricePresenter(PrepareEstimateRepriceModel model)
            : base(model)
        {
            // Set on the field directly, so SetParamsCategories is not called for this starting
            // value; the property setter only forwards changes.
            _isAllCategoriesChecked = true;

            SelectPriceListCommand = new RelayCommand(OnSelectPriceList);
            SelectJurisdictionCommand = new RelayCommand(OnSelectJurisdiction);
            OkCancelCommand = new RelayCommand<bool>(OnOkCancel);
            OkCancelCommand.IsEnabled = false;//need to wait for data to be cached

            OpenCategorySLCommand = new RelayCommand(OnOpenCategorySLCommand);

            // One command serves both OK and Cancel, so both stay unavailable until the model runs
            // this callback after caching.
            _model.CacheNeededData(() => OkCancelCommand.IsEnabled = true);
            _model.OpenCategorySL = OnOpenCategorySL;
            _model.OnChange = OnChange;

            // Both start at the RS.REPRICE_USE_CURRENT marker; OnSelectJurisdiction checks for it
            // to fall back to the current price list name.
            NewPriceList = RS.REPRICE_USE_CURRENT;
            NewJurisdiction = RS.REPRICE_USE_CURRENT;
        }
        #region Presenter methods
        override public void Initialized()
        {}
        #endregion
        #region Methods
        private void OnSelectPriceList()
        {
            string currentPriceListName = _model.GetCurrentPLName();

            // The current list is passed as the ignored entry so it is not offered again; with no
            // current name, nothing is ignored.
            List<string> ignored = currentPriceListName != null ? new List<string> { currentPriceListName } : null;
            SelectPLViewModel selectPLViewModel = new SelectPLViewModel(_model.EstData.Xm8State, SelectPLFlags.NONE, ignored, null, Ixrerio.Interface.ITables.PLSelectionRestriction.None, null, false);
            // SelectPriceListComplete detaches itself, so reopening the picker does not stack
            // handlers.
            selectPLViewModel.DialogClosing += SelectPriceListComplete;
            SysAction.RunAction(OpenSelectPL, selectPLViewModel);
        }

        private void SelectPriceListComplete(DialogSmartListViewModelBase<Ixrerio.Data.SmartListRows.PriceListRow> viewModel)
        {            
            if (viewModel.DialogResult)
            {
                var selectedPriceListRows = viewModel.SelectedRows;

                // If OK returns no selected rows, the name stays empty and is still compared
                // against NewPriceList below.
                string selectedPriceListName = string.Empty;

                if (selectedPriceListRows != null && selectedPriceListRows.Count > 0)
                {
                    selectedPriceListName = ((Ixrerio.Data.SmartListRows.PriceListRow)selectedPriceListRows[0]).Name;//xtra variable for readability
                }

                // Picking the list already chosen changes nothing. Because NewPriceList starts at
                // the marker, the first real pick always passes. The jurisdiction is cleared
                // because it belongs to the old list, and the busy flag stays set until
                // TaxJurisdictionSelected clears it.
                if (NewPriceList != selectedPriceListName)
                {
                    IsBusy = true;
                    BusyContentType = BusyIndicatorType.DotBarOnly;
                    NewJurisdiction = string.Empty;                    
                    NewPriceList = selectedPriceListName;
                    // The model receives OnSelectJurisdiction as its completion callback, so the
                    // jurisdiction picker follows the price list change.
                    _model.SetNewPriceListAsync(NewPriceList, (OnSelectJurisdiction));
                }
            }

            viewModel.DialogClosing -= SelectPriceListComplete;
        }

        private void OnSelectJurisdiction()
        {
            OnSelectJurisdiction(false);
        }

        private void OnSelectJurisdiction(bool taxJurisdictionCancelDisabled)
        {
            // Example: if NewPriceList still holds RS.REPRICE_USE_CURRENT, the model's current
            // list name is used to build the jurisdiction list.
            string priceListName = NewPriceList == RS.REPRICE_USE_CURRENT ? _model.GetCurrentPLName() : NewPriceList;
            TaxJurisdictionSLModel model = _model.GetTaxJurisdictionSLModel(priceListName, taxJurisdictionCancelDisabled);            
            _taxJurisdictionSLPresenter = new TaxJurisdictionSLPresenter(model);
            // The presenter is kept in a field so TaxJurisdictionSelected can detach from the same
            // instance.
            _taxJurisdictionSLPresenter.WindowClosedEvent += TaxJurisdictionSelected;
            SysAction.RunAction(OpenTaxJurisdiction, _taxJurisdictionSLPresenter);
        }

        private void TaxJurisdictionSelected(TaxJurisdictionSLModel model)
        {
            // Busy is cleared whether or not the picker was cancelled, ending the wait started by
            // a price list change.
            IsBusy = false;

            // On cancel NewJurisdiction keeps its value, which is an empty string right after a
            // price list change.
            if (model.DialogResult != Result.Cancel)
            {
                var JList = model.Jurisdictions;

                if (JList != null)
                {
                    NewJurisdiction = JList.SmartFieldText;
                    _model.SetJurisdiction(NewJurisdiction);
                }
            }

            this._taxJurisdictionSLPresenter.WindowClosedEvent -= TaxJurisdictionSelected;
        }

        private void OnOkCancel(bool okayPressed)
        {
            if (okayPressed == true)
            {
                // Stored in a field because ShowSummary reads it later and opens nothing while it
                // is null.
                _repriceEstimate = _model.GetRepriceEstimate();
                _repriceEstimate.PrepareEstimateForReprice();

                // The check screen opens when any item needs checking; with none, repricing
                // runs at once.
                if (_repriceEstimate.ItemsToCheck.Count > 0)
                {
                    RepriceCheckItemsModel repriceCheckItemsModel = new RepriceCheckItemsModel(_repriceEstimate);
                    RepriceCheckItemsPresenter repriceCheckItemsPresenter = new RepriceCheckItemsPresenter(repriceCheckItemsModel);

                    SysAction.RunAction(OpenRepriceCheckItems, repriceCheckItemsPresenter);
                }
                else
                {
                    // The bool from DoReprice becomes the dialog result once the summary window
                    // closes.
                    ItemsRepriced(_repriceEstimate.DoReprice());
                }
            }
            else
            {
                // Cancel closes at once, with no summary.
                DialogResult = false;
                CloseWindow();
            }
        }

        /// <summary>
        /// The result is set and the window closed only from the summary's close callback; if no
        /// estimate exists, ShowSummary opens nothing and this window stays open.
        /// </summary>
        public void ItemsRepriced(bool repriceSucceded)
        {
            ShowSummary((model) =>
            {
                DialogResult = repriceSucceded;
                CloseWindow();
            });
        }

        private void ShowSummary(Presenter<RepriceSummaryModel>.ClosedAction onComplete)
        {
            if (_repriceEstimate != null)
            {
                RepriceProjDoc repriceProjDoc = _repriceEstimate.RepriceProjDoc;
                RepriceSummaryModel repriceSummaryModel = new RepriceSummaryModel(_model.EstData, repriceProjDoc);
                RepriceSummaryPresenter repriceSummaryPresenter = new RepriceSummaryPresenter(repriceSummaryModel);
                repriceSummaryPresenter.WindowClosedEvent += onComplete;

                // Unlike the other child dialogs, this event is invoked directly rather than
                // through SysAction.RunAction.
                OpenRepriceSummary(repriceSummaryPresenter);
            }
        }

        private void OnOpenCategorySLCommand()
        {
            // The model builds the category presenter and hands it back through the OpenCategorySL
            // callback set in the constructor.
            _model.CreateAndOpenCategorySL();
        }

        private void OnOpenCategorySL(CategorySLPresenter presenter)
        {
            SysAction.RunAction(OpenCategorySL, presenter);
        }
        #endregion
        #region Properties
        public RelayCommandBase SelectPriceListCommand { get; private set; }
        public RelayCommandBase SelectJurisdictionCommand { get; private set; }
        public RelayCommandBase OkCancelCommand { get; private set; }
        public RelayCommandBase OpenCategorySLCommand { get; private set; }

        public string SelectedCategory
        {
            get
            {
                // Example: selected {"A"} returns "A"; {"A","B"} returns RS.MULT; an empty
                // selection returns null.
                if (_model.SelectedCategories.Count == 0)
                {
                    return null;
                }
                else if (_model.SelectedCategories.Count == 1)
                {
                    return _model.SelectedCategories.First<string>();
                }
                else //more then one
                {
                    // The getter changes the model: removing RS.MULT and then adding it keeps a
                    // single RS.MULT entry, moved to the end of Categories, so the bound list can
                    // show it.
                    _model.Categories.Remove(RS.MULT);
                    _model.Categories.Add(RS.MULT);
                    return RS.MULT;
                }
            }
            set
            {
                // Choosing RS.MULT or an empty value is ignored. A real pick drops the RS.MULT
                // entry and becomes the only selected category.
                if (!string.IsNullOrEmpty(value) && value != RS.MULT)
                {
                    _model.Categories.Remove(RS.MULT);
                    _model.SelectedCategories.Clear();
                    _model.SelectedCategories.Add(value);
                }
            }
        }

        public List<string> Categories
        {
            get { return _model.Categories; }
        }

        /// <summary>
        /// This property and BusyContentType raise OnChange; the pass-through option properties
        /// below do not raise it here.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnChange(() => IsBusy);
            }
        }

        public BusyIndicatorType BusyContentType
        {
            get { return _busyContentType; }
            set
            {
                _busyContentType = value;
                OnChange(() => BusyContentType);
            }
        }

        public bool IsRepriceContentsVendorItemsChecked
        {
            get { return _model.IsRepriceContentsVendorItemsChecked; }
            set { _model.IsRepriceContentsVendorItemsChecked = value; }
        }

        public bool IsRepriceGeneralQuoteItemsChecked
        {
            get { return _model.IsRepriceGeneralQuoteItemsChecked; }
            set { _model.IsRepriceGeneralQuoteItemsChecked = value; }
        }

        public bool IsRepricePriceListItemsChecked
        {
            get { return _model.IsRepricePriceListItemsChecked; }
            set { _model.IsRepricePriceListItemsChecked = value; }
        }

        /// <summary>
        /// The change notice is raised even when the same value is assigned again.
        /// </summary>
        public string NewPriceList
        {
            get { return _newPriceList; }
            set
            {
                _newPriceList = value;
                OnChange(() => NewPriceList);
            }
        }

        public string NewJurisdiction
        {
            get { return _newJurisdiction; }
            set
            {
                _newJurisdiction = value;
                OnChange(() => NewJurisdiction);
            }
        }

        public bool IsAllCategoriesChecked
        {
            get { return _isAllCategoriesChecked; }
            set
            {
                // The guard keeps a repeated value from being sent to SetParamsCategories again.
                if (_isAllCategoriesChecked != value)
                {
                    _isAllCategoriesChecked = value;
                    _model.SetParamsCategories(_isAllCategoriesChecked);
                }
            }
        }

        public bool IsPausePriceDiffersChecked
        {
            get { return _model.IsPausePriceDiffersChecked; }
            set { _model.IsPausePriceDiffersChecked = value; }
        }

        /// <summary>
        /// The value is passed to the model as is; no range is checked here.
        /// </summary>
        public int PercentDifference
        {
            get { return _model.PercentDifference; }
            set { _model.PercentDifference = value; }
        }

        public bool IsPauseDescDiffersChecked
        {
            get { return _model.IsPauseDescDiffersChecked; }
            set { _model.IsPauseDescDiffersChecked = value; }
        }

        public bool IsRepriceDescChecked
        {
            get { return _model.IsRepriceDescChecked; }
            set { _model.IsRepriceDescChecked = value; }
        }

        public bool IsPauseNotExistsChecked
        {
            get { return _model.IsPauseNotExistsChecked; }
            set { _model.IsPauseNotExistsChecked = value; }
        }
        #endregion
        #region Members
        /// <summary>
        /// Holds the last jurisdiction picker so its close handler can be detached.
        /// </summary>
        private TaxJurisdictionSLPresenter _taxJurisdictionSLPresenter;
        private RepriceEstimate _repriceEstimate;
        private bool _isBusy = false;
        private BusyIndicatorType _busyContentType;
        /// <summary>
        /// Null only until the constructor sets the use-current marker.
        /// </summary>
        private string _newPriceList = null;
        private string _newJurisdiction = null;
        private bool _isAllCategoriesChecked;
        #endregion
    }
}
