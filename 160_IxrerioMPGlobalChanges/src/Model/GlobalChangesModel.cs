/*
 * Backs a global-changes wizard that applies one kind of bulk change (coverage, factoring, taxes,
 * tags, depreciation, job tax type, contents category selection, notes or labor minimum) to a set
 * of estimate line IDs, optionally limited to chosen categories. The constructor filters the line
 * IDs through the item view filter and loads the categories of those lines. InitChangesTypeList
 * then asynchronously creates one sub-model per change kind and builds the list of offered kinds
 * from feature availability and estimate settings. Every sub-model writes into the shared
 * GlobalEstChangesReturn, and the active one is flushed whenever CurrentChangeType changes and
 * again on OK. OK checks the category choice and the active page, fills the return object and
 * closes through CloseWizard, while the view is reached through the delegate fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Core.Interface.ITables;
using Core.MP.Model;
using Core.Sys;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.GlobalChanges.Presenter;
using Ixrerio.MP.Proj.Model.CategorySL;
using Ixrerio.MP.Proj.Presenter;
using ErrorStatus = Ixrerio.Busi.Transfer.ErrorStatus;

namespace Ixrerio.MP.GlobalChanges.Model
{
    /// <summary>
    /// Most members assume that InitChangesTypeList's callback has run, because the sub-model
    /// properties stay null until then.
    /// </summary>
    public class GlobalChangesModel : IModel
    {
          
        /// <summary>
        /// Raised with a property name whenever a bound value changes; it is null until the view
        /// subscribes, so OnChange checks it first.
        /// </summary>
        internal Action<string> OnPropertyChange;
        /// <summary>
        /// Callbacks the view sets to show the category smart list and the price-list category
        /// form, and to close the wizard; each is checked for null before it is called.
        /// </summary>
        internal Action<CatSLPresenter> ShowCategorySL;
        internal Action<CategoryFormPresenter> ShowPLCategorySL;
        internal Action CloseWizard;

        internal CoveragesModel CoveragesModel { get; private set; }
        internal LaborMinimumModel LaborMinimumModel { get; private set; }
        internal FactoringModel FactoringModel { get; private set; }
        internal TOPRBModel ToprbModel { get; private set; }
        internal TagsModel TagsModel { get; private set; }
        internal DepreciationModel DeprModel { get; private set; }
        internal JobTaxTypeModel JobTaxTypeModel { get; private set; }
        internal CatSelChangeModel CatSelChangeModel { get; private set; }
        [NotNull] internal NotesModel NotesModel { get; private set; }
        /// <summary>
        /// Starts as Cancel in the constructor and is changed afterwards only through Close.
        /// </summary>
        public Result DialogResult { get; set; }
        [NotNull] public IDRefList LinIDs { get { return _linIDs; } }
        private readonly EDPL _edpl;
        private readonly EstData _estData;
        private readonly IXm8State _xm8State;
        private readonly GlobalEstChangesReturn _ret;
        /// <summary>
        /// Line IDs after the item view filter; null only when the caller passed null.
        /// </summary>
        private readonly IDRefList _linIDs;
        private readonly GroupMarks _marks;
        private readonly bool _modifyTags;
        /// <summary>
        /// Display forms of the category codes in _cats, filled by InitCatList.
        /// </summary>
        private List<string> _catList = new List<string>();
        private bool _isAllCategory = true;
        /// <summary>
        /// Comma-separated display category names, written by CategorySLClosed and split by
        /// OpenCategorySL and GetMarkedCats; empty means nothing has been picked yet.
        /// </summary>
        private string _selectedCategory = String.Empty;
        private CategoriesDoc _cats;
        private List<GlobalChangesType> _changesTypeList;
        private GlobalChangesTypeEnum _currentChangeType;
        private bool _isPV;
        /// <summary>
        /// The most recently opened category smart list presenter, kept so CleanUp can detach its
        /// handlers.
        /// </summary>
        private CatSLPresenter _catSLPresenter;
        internal ICommand CatSLClickedCommand { get; set; }
        internal ICommand CancelCommand { get; set; }

        internal ICommand OkCommand { get; set; }

        private bool _isBusy;
        /// <summary>
        /// Convenience overload that initializes synchronously.
        /// </summary>
        public GlobalChangesModel(EDPL edpl, GlobalEstChangesReturn ret, IDRefList linIDs, GroupMarks marks, bool modifyTags)
            :this(edpl, ret, linIDs, marks, modifyTags, false)
        {

        }

        /// <summary>
        /// With isAsyncInit true the commands, change types and sub-models are not created here,
        /// and the caller must call InitAsync before using them.
        /// </summary>
        public GlobalChangesModel(EDPL edpl, GlobalEstChangesReturn ret, IDRefList linIDs, GroupMarks marks, bool modifyTags, bool isAsyncInit)
        {
            _edpl = edpl;
            _estData = _edpl.ED;
            _xm8State = _estData.Xm8State;
            // _edpl has to be assigned before this call because the filter reads its view filter
            // options; the categories on the next line are then looked up for the filtered IDs
            // only.
            _linIDs = GetItemViewFilteredList( linIDs );
            _cats = _estData.GetCategoriesForLinIDs(_linIDs);
            _ret = ret;
            _marks = marks;
            _modifyTags = modifyTags;
            if (!isAsyncInit)
            {
                Init();
            }
            DialogResult = Result.Cancel;
        }

        /// <summary>
        /// Get a filtered list of linIDs if item view filter has been set
        /// </summary>
        /// <param name="refList"></param>
        /// <returns></returns>
        [CanBeNull]
        private IDRefList GetItemViewFilteredList([CanBeNull] IDRefList refList)
        {
            // With no filter, or a disabled one, the incoming list itself is returned rather than
            // a copy.
            if ( _edpl.ItemViewFilterOptions == null || !_edpl.ItemViewFilterOptions.Enabled )
            { return refList; }

            if (refList == null)
            { return null; }

            IDRefList ret = new IDRefList();
            foreach (int linID in refList)
            {
                TransferItemDoc item = TransferItemDoc.Create();
                // An ID is dropped only when its item loads successfully and lies outside the view
                // filter, so an ID whose item fails to load is kept. For example, IDs 5, 7, 9
                // where 7 is outside the filter and 9 fails to load yield 5, 9.
                ErrorStatus err = item.GetFromLinObj(_estData, linID);
                if (err == ErrorStatus.Success && !_edpl.IsItemInViewFilter(item))
                { continue; }
                ret.Add( linID );
            }

            return ret;

        }

        #region Values
        public EDPL EDPL { get { return _edpl; } }
        public GroupMarks GroupMarks { get { return _marks; } }
        public GlobalEstChangesReturn Ret { get { return _ret; } }

        internal List<GlobalChangesType> ChangesTypeList
        {
            get { return _changesTypeList; }
            set { _changesTypeList = value; }
        }

        internal GlobalChangesTypeEnum CurrentChangeType
        {
            get { return _currentChangeType; }
            set
            {
                // Writes the page being left into _ret before switching, so edits made there
                // survive moving to another change type. This uses the old _currentChangeType and
                // also refreshes the category fields of _ret.
                SetReturnData(); 
                _currentChangeType = value;
            }
        }

        internal bool IsAllCategory
        {
            get { return _isAllCategory; }
            set { _isAllCategory = value; }
        }

        internal bool IsSelectCategory
        {
            get { return !_isAllCategory; }
            set
            {
                _isAllCategory = !value;
                // Switching to select mode opens the category picker at once; setting false only
                // returns to all categories.
                if (value)
                    OpenCategorySL();
            }
        }

        internal List<string> CatList
        {
            get { return _catList; }
            set{ _catList = value;}
        }

        internal string SelectedCategory
        {
            set { _selectedCategory = value; }
            get { return _selectedCategory; }
        }

        /// <summary>
        /// These visibility pass-throughs need the matching sub-model, which exists only after
        /// InitChangesTypeList's callback has created it.
        /// </summary>
        internal bool IsCoveragesVisible
        {
            get { return CoveragesModel.IsVisible; }
            set { CoveragesModel.IsVisible = value; }
        }
        internal bool IsLaborMinimumVisible
        {
            get { return LaborMinimumModel.IsVisible; }
            set { LaborMinimumModel.IsVisible = value; }
        }
        internal bool IsFactoringVisible
        {
            get { return FactoringModel.IsVisible; }
            set { FactoringModel.IsVisible = value; }
        }
        internal bool IsTOPRBVisible
        {
            get { return ToprbModel.IsVisible; }
            set { ToprbModel.IsVisible = value; }
        }
        internal bool IsTagsVisible
        {
            get { return TagsModel.IsVisible; }
            set { TagsModel.IsVisible = value; }
        }
        internal bool IsDepreciationVisible
        {
            get { return DeprModel.IsVisible; }
            set { DeprModel.IsVisible = value; }
        }
        internal bool IsJobTaxTypeVisible
        {
            get { return JobTaxTypeModel.IsVisible; }
            set { JobTaxTypeModel.IsVisible = value; }
        }
        internal bool IsCatSelChangeVisible
        {
            get { return CatSelChangeModel.IsVisible; }
            set { CatSelChangeModel.IsVisible = value; }
        }
        internal bool IsNotesVisible
        {
            get { return NotesModel.IsVisible; }
            set { NotesModel.IsVisible = value; }
        }

        internal bool IsPV
        {
            get { return _isPV; }
            set 
            {
                _isPV = value;
                // The flag is mirrored into the return object as Pause.
                _ret.Pause = _isPV;
            }
        }

        internal bool IsBusy
        {
            get { return _isBusy; }
            // The change is announced so the view can show progress while OnOk waits for the
            // depreciation list.
            set { _isBusy = value; OnChange("IsBusy"); }
        }
        #endregion
        #region Private

        private void Init()
        {
            InitCommands();
            // A null callback is passed, and InitCatList does not wait for the availability
            // callback here, unlike InitAsync; it uses only _cats and the translator.
            InitChangesTypeList(null);
            InitCatList();
        }

        /// <summary>
        /// Initializes the model asynchronously to get better performance.
        /// </summary>
        /// <param name="onComplete"></param>
        public void InitAsync(Action onComplete)
        {
            // Same steps as Init, except that the category list is built and onComplete is called
            // only from inside the change-type callback, so the caller learns when all sub-models
            // exist.
            InitCommands();
            InitChangesTypeList(() =>
            {
                    InitCatList();
                    if (onComplete != null)
                    {
                        onComplete();
                    }
            });
        }

        private void InitCommands()
        {
            CatSLClickedCommand = new RelayCommand(CatSLClicked);
            OkCommand = new RelayCommand(OnOk);
            CancelCommand = new RelayCommand(OnCancel);
        }

        private void InitCatList()
        {
            _catList.Clear();
            foreach (CategoryDoc cat in _cats)
            {
                // Each code is converted to its display form with the state's translator, in the
                // order _cats yields them.
                _catList.Add(_xm8State.Translator.CatCodeToDisplay(cat.Code));                
            }
        }

        private void InitChangesTypeList(Action onComplete)
        {
            // The callback's bool reports whether PLDocES is available and later decides whether
            // the contents category selection option is offered. Each sub-model is created whether
            // or not its option is listed, so SetReturnData and the visibility properties can
            // reach any of them.
            _xm8State.IsAvailableAsync(AvailableEnum.PLDocES, hasPurchasedXactContents =>
                                                              {
                                                                  _changesTypeList = new List<GlobalChangesType>();
                                                                  
                                                                  // Coverage is listed only with
                                                                  // PersAndPwiAccessToForms; its label is the WD2
                                                                  // limit text when WD2 is available, otherwise the
                                                                  // coverage option text.
                                                                  CoveragesModel = new CoveragesModel(_estData, _ret);
                                                                  if (_estData.Xm8State.IsAvailable(AvailableEnum.PersAndPwiAccessToForms))
                                                                  { _changesTypeList.Add(_xm8State.IsAvailable(AvailableEnum.WD2
)
                                                                                         ? new GlobalChangesType(GlobalChangesTypeEnum.Coverage, RS.EWD2_LIMIT)
                                                                                         : new GlobalChangesType(GlobalChangesTypeEnum.Coverage, RS.COVERAGE_OPTION));}

                                                                  FactoringModel = new FactoringModel(_xm8State, _ret);
                                                                  if (_estData.Xm8State.IsAvailable(AvailableEnum.FactoringID))
                                                                  { _changesTypeList.Add(new GlobalChangesType(GlobalChangesTypeEnum.Factoring, RS.FACTORING_OPTION)); }

                                                                  // addonsZero is true when IsAddonsAllZero returns
                                                                  // false; it only chooses between label texts below.
                                                                  bool addonsZero = !_estData.IsAddonsAllZero();
                                                                  ToprbModel = new TOPRBModel(_estData, _ret);
                                                                  // TOPRB is listed in every branch, with one of four
                                                                  // label pairs chosen by CMFG and PWIReportMods
                                                                  // availability. Within each pair the TAXES_REPAIRED
                                                                  // label is used when addonsZero is false and
                                                                  // MultiJobType is unavailable, otherwise the variant
                                                                  // with OP in its name. Example: CMFG available,
                                                                  // PWIReportMods not, addonsZero false and no
                                                                  // MultiJobType gives TAXES_REPAIRED_OPTION.
                                                                  if (_estData.Xm8State.IsAvailable(AvailableEnum.CMFG) && _xm8State.IsAvailable(AvailableEnum.PWIReportMods))
                                                                  { if (!addonsZero && !_xm8State.IsAvailable(AvailableEnum.MultiJobType))
                                                                    { _changesTypeList.Add(new GlobalChangesType(GlobalChangesTypeEnum.TOPRB, RS.TAXES_REPAIRED_PWI_OPTION)); }
                                                                    else
                                                                    { _changesTypeList.Add(new GlobalChangesType(GlobalChangesTypeEnum.TOPRB, RS.MM_TAXES_OP_REPAIRED_PWI_OPTION)); }

                                                                  }
                                                                  else if (_xm8State.IsAvailable(AvailableEnum.PWIReportMods))
                                                                  { if (!addonsZero && !_xm8State.IsAvailable(AvailableEnum.MultiJobType))
                                                                    { _changesTypeList.Add(new GlobalChangesType(GlobalChangesTypeEnum.TOPRB, RS.TAXES_REPAIRED_PWI_OPTION)); }
                                                                    else
                                                                    { _changesTypeList.Add(new GlobalChangesType(GlobalChangesTypeEnum.TOPRB, RS.TAXES_OP_REPAIRED_PWI_OPTION)); }
                                                                  }
                                                                  else if (_estData.Xm8State.IsAvailable(AvailableEnum.CMFG))
                                                                  {
                                                                      if (!addonsZero && !_xm8State.IsAvailable(AvailableEnum.MultiJobType))
                                                                      { _changesTypeList.Add(new GlobalChangesType(GlobalChangesTypeEnum.TOPRB, RS.TAXES_REPAIRED_OPTION)); }
                                                                      else
                                                                      { _changesTypeList.Add(new GlobalChangesType(GlobalChangesTypeEnum.TOPRB, RS.MM_TAXES_OP_REPAIRED_OPTION)); }
                                                                  }
                                                                  else
                                                                  {
                                                                      if (!addonsZero && !_xm8State.IsAvailable(AvailableEnum.MultiJobType))
                                                                      { _changesTypeList.Add(new GlobalChangesType(GlobalChangesTypeEnum.TOPRB, RS.TAXES_REPAIRED_OPTION)); }
                                                                      else
                                                                      { _changesTypeList.Add(new GlobalChangesType(GlobalChangesTypeEnum.TOPRB, RS.TAXES_OP_REPAIRED_OPTION)); }
                                                                  }

                                                                  TagsModel = new TagsModel(_estData, _linIDs, _ret, true);
                                                                  // The remaining options and the first page are set
                                                                  // only after the tags model finishes its own async
                                                                  // init, so onComplete also waits for it.
                                                                  TagsModel.InitAsync(() =>                                                                                                          
                                                                  {
                                                                  // Tags are offered when TagsOnlyApp is available and
                                                                  // tags are not turned off for the estimate.
                                                                  if (_xm8State.IsAvailable(AvailableEnum.TagsOnlyApp) && _estData.Prm.TagsOffForEstimate == false)
                                                                  { _changesTypeList.Add(new GlobalChangesType(GlobalChangesTypeEnum.Tags, RS.TAGS_OPTION)); }

                                                                  JobTaxTypeModel = new JobTaxTypeModel(_estData, _ret);
                                                                  // Job tax type is offered only when the sales taxes
                                                                  // contain multiple tax job types.
                                                                  if (_estData.Prm.SalesTaxes.ContainsMultTaxJobTypes)
                                                                  { _changesTypeList.Add(new GlobalChangesType(GlobalChangesTypeEnum.JobTaxType, RS.JOB_TAX_TYPE_OPTION)); }

                                                                  DeprModel = new DepreciationModel(_ret, _estData);
                                                                  // Depreciation needs both WC and Depreciation to be
                                                                  // available.
                                                                  if (_xm8State.IsAvailable(AvailableEnum.WC) &&
                                                                      _xm8State.IsAvailable(AvailableEnum
                                                                          .Depreciation))
                                                                  { _changesTypeList.Add(new GlobalChangesType(GlobalChangesTypeEnum.Depreciation, RS.DEPRECIATION_OPTION)); }

                                                                  CatSelChangeModel = new CatSelChangeModel(_edpl, _ret);
                                                                  if (hasPurchasedXactContents)
                                                                  { _changesTypeList.Add(new GlobalChangesType(GlobalChangesTypeEnum.CatSel, RS.CONTENTS_CAT_SEL_OPTION)); }

                                                                  NotesModel = new NotesModel(_estData, _linIDs, _ret);
                                                                  // Notes are offered unconditionally.
                                                                  _changesTypeList.Add(new GlobalChangesType(GlobalChangesTypeEnum.Notes, RS.NOTES));


                                                                  // Picks the first page: Tags when TagsOnlyApp is
                                                                  // available and the caller asked to modify tags,
                                                                  // else Coverage when forms access exists, else
                                                                  // TOPRB, which is always listed. Assigning
                                                                  // CurrentChangeType here also runs SetReturnData for
                                                                  // the previous value of _currentChangeType.
                                                                  if (_xm8State.IsAvailable(AvailableEnum.TagsOnlyApp) == true && _modifyTags == true)
                                                                  { CurrentChangeType = GlobalChangesTypeEnum.Tags; }
                                                                  else if (_estData.Xm8State.IsAvailable(AvailableEnum.PersAndPwiAccessToForms))
                                                                  { CurrentChangeType = GlobalChangesTypeEnum.Coverage; }
                                                                  else
                                                                  { CurrentChangeType = GlobalChangesTypeEnum.TOPRB; }

                                                                  // The labor minimum option is appended after the
                                                                  // first page is chosen, and only when the labor cost
                                                                  // model is set to labor minimums.
                                                                  LaborMinimumModel = new LaborMinimumModel(_estData, _ret);
                                                                  if (_estData.Prm.LaborCostModel == LCMChoice.LaborMinimums)
                                                                  { _changesTypeList.Add(new GlobalChangesType(GlobalChangesTypeEnum.LaborMinimum, RS.LABOR_MINIMUM)); }

                                                                  // onComplete runs last, after every sub-model has
                                                                  // been created.
                                                                  if (onComplete != null)
                                                                  {
                                                                      onComplete();
                                                                  }
                                                              });
                                              
                                                                  
                                                              });
        }

        /// <summary>
        /// Returns the label of the first entry with the given type, or an empty string when the
        /// list is not built yet or the type is not offered.
        /// </summary>
        public string GetDisplayString(GlobalChangesTypeEnum type)
        {
            if (ChangesTypeList != null)
            {
                foreach (GlobalChangesType changesType in ChangesTypeList)
                {
                    if (changesType.ChangesType == type)
                    { return changesType.Value; }   
                }
            }

            return String.Empty;
        }

        private void OpenCategorySL()
        {
            List<object[]> selectedCategories = new List<object[]>();
            string[] splitCategories;
            // An empty SelectedCategory means no preselection; otherwise each comma-separated
            // display name, untrimmed, becomes a one-element row for the picker.
            if (SelectedCategory.Length != 0)
            {
                splitCategories = SelectedCategory.Split(',');
                selectedCategories.AddRange( splitCategories.Select(dispCat => new object[]{dispCat}));
            }

            CategorySLParams invokeParams = new CategorySLParams{_pl = _edpl.PL,
                                                                 _EDPL = _edpl,
                                                                 _usePl = _estData.PriceListAvailable,
                                                                 _tr = null,
                                                                 _filter = _estData.UI.LINLabelFilter};

            // The picker works over the categories of the filtered lines and allows a multiple
            // selection confirmed with OK.
            CatSLModel catSLModel = new CatSLModel(_xm8State, invokeParams, _cats, SmartListModel.SLFlags.SL_OK_MULTIPLE, selectedCategories, true);
            _catSLPresenter = new CatSLPresenter( catSLModel );
            // A new presenter is created on each call; its close event feeds CategorySLClosed and
            // its category form request is passed on to the view.
            _catSLPresenter.WindowClosedEvent += CategorySLClosed;
            _catSLPresenter.ShowCategoryForm += OnShowCategoryForm;
            //Just raise the event. View will decide what picture to show.
            if (ShowCategorySL != null)
            {
                ShowCategorySL(_catSLPresenter);
            }
        }

        private void OnShowCategoryForm([NotNull] CategoryFormPresenter categoryFormPresenter)
        {
            //Just raise the event. View will decide what picture to show.
            if (ShowPLCategorySL != null)
            {
                ShowPLCategorySL(categoryFormPresenter);
            }
        }

        /// <summary>
        /// Only a CatSLModel closed with OK changes the selection. The result is stored as a
        /// comma-joined string, the same format that OpenCategorySL and GetMarkedCats split.
        /// </summary>
        private void CategorySLClosed(PLCatModel model)
        {
            if (model is CatSLModel)// == Rerieve Items has PLCatModel AND EstCatModel
            {
                CatSLModel catSLModel = (CatSLModel)model;
                if (catSLModel.DialogResult == Result.OK)
                {
                    SelectedCategory = string.Join(",", catSLModel.SelectedCategories);
                    OnChange("SelectedCategory");
                }              
            }
        }

        /// <summary>
        /// Ensure if all mandatory fields / validations are valid
        /// </summary>
        /// <remarks>
        /// Add case statement here for every visible subpage that has a mandatory field
        /// </remarks>
        /// <returns></returns>
        private bool EnsureValidityOfSubpage()
        {
            bool pass = true;
            // Only the contents category selection page has a check; every other listed type, and
            // any type not listed, passes.
            switch (_currentChangeType)
            {
                case GlobalChangesTypeEnum.CatSel:
                    pass = CatSelChangeModel.EnsureValidity(); break;
                case GlobalChangesTypeEnum.Coverage:
                    break;
                case GlobalChangesTypeEnum.Factoring:
                    break;
                case GlobalChangesTypeEnum.TOPRB:
                    break;
                case GlobalChangesTypeEnum.Tags:
                    break;
                case GlobalChangesTypeEnum.Depreciation:
                    break;
                case GlobalChangesTypeEnum.JobTaxType:
                    break;
                case GlobalChangesTypeEnum.Notes:
                    break;
                case GlobalChangesTypeEnum.LaborMinimum:
                    break;
            }
            return pass;
        }

        /// <summary>
        /// Gathers the return Data for the current changes type update.
        /// </summary>
        /// <returns>If process was okay</returns>
        private bool SetReturnData()
        {
            // Only the sub-model of the current page is flushed here, so pages visited earlier
            // rely on the flush done by the CurrentChangeType setter.
            switch (_currentChangeType)
            {
                case GlobalChangesTypeEnum.Factoring:
                    FactoringModel.FillGlobalEstChangesReturn(); 
                    break;
                case GlobalChangesTypeEnum.Coverage:
                    CoveragesModel.FillGlobalEstChangesReturn(); 
                    break;
                case GlobalChangesTypeEnum.TOPRB:
                    ToprbModel.FillGlobalEstChangesReturn(); 
                    break;
                case GlobalChangesTypeEnum.Tags:
                    TagsModel.FillGlobalEstChangesReturn();
                    break;
                case GlobalChangesTypeEnum.JobTaxType:
                    JobTaxTypeModel.FillGlobalEstChangesReturn();
                    break;
                case GlobalChangesTypeEnum.Depreciation:
                    DeprModel.FillGlobalEstChangesReturn();
                    break;
                case GlobalChangesTypeEnum.CatSel:
                    CatSelChangeModel.FillGlobalEstChangesReturn();
                    break;
                case GlobalChangesTypeEnum.Notes:
                    NotesModel.FillGlobalEstChangesReturn(); 
                    break;
                case GlobalChangesTypeEnum.LaborMinimum:
                    LaborMinimumModel.FillGlobalEstChangesReturn();
                    break;
            }
            // The category choice is written for every page type, after the page data.
            _ret.CategoryOptionSelected = IsAllCategory ? GlobalEstChangesReturn.CategoryOption.All : GlobalEstChangesReturn.CategoryOption.Select;
            _ret.MarkedCategories = GetMarkedCats();

            // Returns false only when a selected category name cannot be resolved, and by then the
            // page data is already written into _ret.
            return _ret.MarkedCategories != null;
        }

         /// <summary>
         /// Builds the category set keyed by code. In all-category mode it walks every category of
         /// the estimate, not only those of the filtered lines, using GetFirst and GetNext. In
         /// select mode it turns each trimmed display name back into a code; one unresolved name
         /// makes the whole result null, so "A, X" with X unknown returns null even though A
         /// exists.
         /// </summary>
         private SysSortedList<string, CategoryDoc> GetMarkedCats()
         {
             CategoryDoc cat = default(CategoryDoc);
             SysSortedList<string, CategoryDoc> markedCats = new SysSortedList<string, CategoryDoc>();
             CategoriesDoc catsDoc = _estData.Categories;

             if (IsAllCategory)
             {
                 if (catsDoc.GetFirst(out cat))
                 { 
                     do
                     {
                         markedCats.Add(cat.Code, cat); 
                     }while (catsDoc.GetNext(ref cat));
                 }
             }
             else
             {
                 //Selected Category
                 string disp = SelectedCategory;
                 string[] dispCats = disp.Split(',');
                 foreach (string dispCat in dispCats)
                 {                     
                    if (!catsDoc.Get(_xm8State.Translator.CatCodeFromDisplay(dispCat.Trim()), out cat))
                         return null;  // catsDoc.Get(...) returned false => exit method!
                    markedCats.Add(cat.Code, cat);
                 }
             }

             return markedCats;             
         }
        #endregion
        #region Event handler
        private void OnChange(string propName)
        {
            if (OnPropertyChange != null)
                OnPropertyChange(propName);
        }

        /// <summary>
        /// Detaches from the last picker so that its events no longer reach this model once the
        /// wizard closes.
        /// </summary>
        private void CleanUp()
        {
            if (_catSLPresenter != null)
            {
                _catSLPresenter.WindowClosedEvent -= CategorySLClosed;
                _catSLPresenter.ShowCategoryForm -= OnShowCategoryForm;
                _catSLPresenter = null;
            }
        }

        private void Close(Result dialogResult)
        {
            CleanUp();
            // DialogResult is set before CloseWizard so the listener reads the final result.
            DialogResult = dialogResult;
            if (CloseWizard != null)
            {
                CloseWizard();
            }
        }

        /// <summary>
        /// Select mode is valid only with a non-empty selection whose names all resolve in
        /// GetMarkedCats.
        /// </summary>
        private bool SelectCatsIsValid()
        {
            if (SelectedCategory.Length > 0)
            {
                SysSortedList<string, CategoryDoc> markedCats = GetMarkedCats();
                if (markedCats == null)
                { return false; }
            }
            else
            {
                return false;
            }

            return true;
        }

        private void OnCancel()
        {
            Close(Result.Cancel);
        }

        private void OnOk()
        {
            // An empty or unresolvable selection reopens the picker instead of closing the wizard.
            if (IsSelectCategory && !SelectCatsIsValid())
            {
                OpenCategorySL();
                return;
            }

            if ( !EnsureValidityOfSubpage() )
            {
                return;            
            }

            // For contents category selection the depreciation list is ensured first. The
            // dispatcher is captured on the calling thread so that BeginInvoke runs
            // SetDataAndClose back on it once the async work completes, and IsBusy covers the
            // wait.
            if (_currentChangeType == GlobalChangesTypeEnum.CatSel)
            {
                IsBusy = true;
                //To prevent hanging, dispatcher begin Invoke has been used.
                System.Windows.Threading.Dispatcher dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;               
                _edpl.ED.EnsureDeprListAsync(()=> dispatcher.BeginInvoke(new Action(SetDataAndClose)));       
            }
            else
            {
                 SetDataAndClose();
            }     
        }

        /// <summary>
        /// Set the return data and close the dialog.
        /// </summary>
        private void SetDataAndClose()
        {
            IsBusy = false;
            // IsBusy is cleared first, so the busy state ends even when SetReturnData fails and
            // the wizard stays open.
            if (SetReturnData())
            {
                Close(Result.OK);
            }
        }
        private void CatSLClicked()
        {
            // Each click opens a fresh picker.
            OpenCategorySL();
        }

        #endregion
    }
}
