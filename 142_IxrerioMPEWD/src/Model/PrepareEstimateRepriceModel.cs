using System;
using System.Collections.Generic;
using Core.Sys;
using Core.Data;
using Core.MP.Model;
using Core.Interface.ITables;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.ProjReprice;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Busi.PL;
using Ixrerio.MP.Proj;
using Ixrerio.MP.Proj.Model.TaxJurisdiction;
using Ixrerio.MP.Proj.Model.CategorySL;
using Ixrerio.MP.Proj.Presenter.CategorySL;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Interface.ITables;
using Ixrerio.Busi;
using Ixrerio.Data.ProjPLShared;
using Ixrerio.Busi.Monetary;

namespace Ixrerio.MP.EWD.Model
{
    /// <summary>
    /// Wraps RepriceParams so the reprice dialog's checkboxes write straight into the parameters
    /// used by GetRepriceEstimate.
    /// </summary>
    public class PrepareEstimateRepriceModel : IModel
    {
        #region Constructors

        // constructor when called from command line EW.PreRe
        public PrepareEstimateRepriceModel(EDPL estDataPriceList, bool fromMIL, string oldPLCode)
            : this(new RepriceParams(estDataPriceList) { FromMIL = fromMIL, RepricePL = true, RepriceGQ = true, OrigPLCode=oldPLCode })
        {
        }

        public PrepareEstimateRepriceModel(RepriceParams repriceParams)
        {
            _repriceParams = repriceParams;
            CategoryList categoryList = new CategoryList(repriceParams.EdPL.GetCategoriesCacheEstOnly(LabelFilters.All));
            _categories = new List<string>();
            foreach (CategoryInfo info in categoryList)
            {
                _categories.Add(info.DisplayCode);
            }
        }

        #endregion
        private readonly List<string> _emptyList = new List<string>();

        #region Public Properties
        [NotNull]
        public EstData EstData { get { return _repriceParams.EdPL.ED; } }

        private readonly RepriceParams _repriceParams;

        [NotNull]
        private List<string> _selectedCategories = new List<string>(); // the results of the selection in CategorySL

        /// <summary>
        /// The steps are nested callbacks so that onComplete runs only after both the mitigation
        /// map and the availability check have finished.
        /// </summary>
        internal void CacheNeededData([NotNull] Action onComplete)
        {
            var edpl = _repriceParams.EdPL;
            var state = edpl.ED.Xm8State;

            //Cat mitigation map must be done first because it's used in CacheThisProject as well as elsewhere
            CorrosionMitigationMapping.CacheMappingAsync(state, delegate
                {
                    //hasPurchXC needed for isDisplayable call in TransferItemDoc.CacheQuantityIsLockedDoExtraCalcs
                    state.IsAvailableAsync(AvailableEnum.PurchaseAndCostCapture, 
                        delegate(
                            bool hasPurchXC)
                            {
                                onComplete();
                            }
                    );
                });
        }

        /// <summary>
        /// While true, SelectedCategories returns an empty list and the reprice params carry null
        /// categories, meaning all categories.
        /// </summary>
        private  bool _isAllCategoriesChecked = true;

        public bool IsPausePriceDiffersChecked
        {
            get { return _repriceParams.PausePriceDiffers; }
            set { _repriceParams.PausePriceDiffers = value; }
        }

        /// <summary>
        /// Indicates how much difference in the pricing would cause us to pause the process.
        /// Prescribed in integral percent.
        /// </summary>
        public int PercentDifference { get {return _repriceParams.PercentDiff; } set {_repriceParams.PercentDiff = value; } }

        public bool IsPauseDescDiffersChecked
        {
            get { return _repriceParams.PauseDescDiffers; }
            set { _repriceParams.PauseDescDiffers = value; }
        }

        public bool IsRepriceDescChecked
        {
            get { return _repriceParams.RepriceDescDiffers; }
            set { _repriceParams.RepriceDescDiffers = value; }
        }

        public bool IsPauseNotExistsChecked
        {
            get { return _repriceParams.PauseNotExist; }
            set { _repriceParams.PauseNotExist = value; }
        }

        [NotNull]
        public List<string> SelectedCategories
        {
            get
            {
                if (!_isAllCategoriesChecked)
                    return _selectedCategories;
                // A shared empty list is returned; callers that add to it would change what every
                // later read returns.
                return _emptyList;
            }
        }

        [NotNull]
        public List<string> Categories
        {
            get
            {
                return _categories;
            }
        }

        public bool IsRepriceContentsVendorItemsChecked
        {
            get { return _repriceParams.RepriceMIL; }
            set { _repriceParams.RepriceMIL = value; }
        }

        public bool IsRepriceGeneralQuoteItemsChecked
        {
            get  { return _repriceParams.RepriceGQ; }
            set { _repriceParams.RepriceGQ = value; }
        }

        public bool IsRepricePriceListItemsChecked
        {
            get  { return _repriceParams.RepricePL; }
            set { _repriceParams.RepricePL = value; }
        }
        internal void SetParamsCategories(bool isAllCategoriesChecked)
        {
             _isAllCategoriesChecked = isAllCategoriesChecked;
            if (isAllCategoriesChecked)
            {
                // Null categories, not an empty list, means reprice everything.
                _repriceParams.Categories = null;
            }
            else
            {
                // Passes the same list instance, so later selections in CategorySLClosed reach the
                // params without calling this again.
                _repriceParams.Categories = _selectedCategories;
            }

            OnChange("SelectedCategory");
            
        }

        /// <summary>
        /// Captures the current parameter object; option changes made afterwards still reach it
        /// because the instance is shared.
        /// </summary>
        internal  RepriceEstimate GetRepriceEstimate()
        {
            return new RepriceEstimate(_repriceParams);
        }
        #endregion

        #region Events

        public Action<string> OnChange;

        /// <summary>
        /// Indicates that the reprice has completed successfully.
        /// </summary>
        public Action OnRepriceComplete;

        /// <summary>
        /// An open action that puts a smartlist up by calling its constructor.
        /// </summary>
        public Action<CategorySLPresenter> OpenCategorySL;
        #endregion

        /// <summary>
        /// The categories displayed by the dropdown menu
        /// </summary>
        private  List<string> _categories;

        /// <summary>
        /// Returns the Name of the current PriceList
        /// </summary>
        /// <returns></returns>
        internal  string GetCurrentPLName()
        {
            return EstData.PLCode;
        }

        /// <summary>
        /// Provides the tax doc and the estdata so that a SmartListModel can be created and returned.
        /// </summary>
        /// <param name="currentPLCode"></param>
        /// <returns></returns>
        public TaxJurisdictionSLModel GetTaxJurisdictionSLModel(string currentPLCode, bool cancelDisabled)
        {
            var edpl = _repriceParams.EdPL;
            var estData = edpl.ED;
            var state = estData.Xm8State;
            return new TaxJurisdictionSLModel(edpl, state,
                currentPLCode,
                                      estData.Prm.Jurisdiction,
                                      estData.Prm.SalesTaxes, null, Core.MP.Model.SmartListModel.SLFlags.SL_NONE
                                              )
            {
                DisableCancel = cancelDisabled
            };
        }

        public void SetNewPriceListAsync(string plCode, Action<bool> onNewPriceListSet)
        {
            var edpl = _repriceParams.EdPL;
            var estData = edpl.ED;
            var priceListSelection = estData.Prm.PLFilterSelection;
            //plCode corresponds to the display code in this case.
            _repriceParams.EdPL.BaseXactOpenPriceListAsync(plCode: plCode, forceFullLoad: true, filters: priceListSelection, 
                                                       onOpenPriceListComplete: delegate (PriceList pricelist, string reason)
                                                       {
                                                           // Stores the price list's internal name, which can
                                                           // differ from the display code passed in.
                                                           _repriceParams.PLCode = pricelist.PLDoc.PLInfo.Name;
                                                           _repriceParams.NewPl = pricelist;
                                                           // The callback always reports true here; the reason
                                                           // argument is not inspected.
                                                           onNewPriceListSet(true);
                                                       });
        }

        /// <summary>
        /// Sets the jurisdiction where the estimate will be repriced.
        /// </summary>
        public void SetJurisdiction(string jurisdiction)
        {
            _repriceParams.Jurisdiction = jurisdiction;
        }


        /// <summary>
        /// Allows the category smartlist to be created and opened.  OpenCategorySL must be set and must take the form:  
        /// Action<CategorySLPresenter> OpenCategorySL {get; set}
        /// </summary>
        public void CreateAndOpenCategorySL()
        {
            var catSLParams = new CategorySLParams()
            {
                _EDPL = _repriceParams.EdPL,
                _usePl = false,
                _hasNoneItem = false,
                _allowMultipleCatSelection = true,
                _noMIL = true
            };
            var catSLModel = new CategorySLModel(EstData.Xm8State, catSLParams, false, CategorySLModel.PL_CAT_SL_INDEX);
            var catSLPresenter = new CategorySLPresenter(catSLModel);
            catSLPresenter.WindowClosedEvent += CategorySLClosed;
          
            // Nothing opens when OpenCategorySL is not set, so the view must assign it first.
            SysAction.RunAction(OpenCategorySL, catSLPresenter);
            
        }
     
        /// <summary>
        /// Collects the results of the CategorySL and stores them in the list of selected categories.
        /// </summary>
        /// <param name="catSLModel"></param>
        private void CategorySLClosed(CategorySLModel catSLModel)
        {
            // Cancelling the category dialog keeps the previous selection unchanged.
            if (catSLModel.DialogResult != Result.OK)
                return;
            CategorySLParams catSLParams = catSLModel.SLParams;
            //parsing logic taken from the regular Transfer
            if (catSLParams != null)
            {
                // A new selection replaces the previous one rather than adding to it.
                _selectedCategories.Clear();
                // Only one result source is read, in this order of priority: transfer items, then
                // the MIL category, then plain category results.
                if (catSLParams._tr != null) //normal
                {
                    TransferItemDoc catTID;
                    if (catSLParams._tr.Items.GetFirstItem(out catTID))
                    {
                        do
                        {
                            _selectedCategories.Add(catTID.Cat);
                        } while (catSLParams._tr.Items.GetNextItem(ref catTID));
                    }
                }
                else if (catSLParams._milCat != null) //MIL
                {
                    _selectedCategories.Add(catSLParams._milCat.Code);
                }
                else if (catSLParams.CatResults.Count > 0) //regular category and all others
                {
                    foreach (CategoryResult cr in catSLParams.CatResults)
                    {
                        _selectedCategories.Add(cr.CatResult);
                    }
                }
                OnChange("SelectedCategory"); // causes view to rebind the info and displaycategories
            }
        }
    }
}
