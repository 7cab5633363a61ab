/*
 * Edits a list of macro line items in a grid and converts between stored items and display rows.
 * Items can be priced line items or note attachments. Stored items in _macroItems become rows in
 * GetData, which FillRowFromItem fills with display text. The Items getter turns the current rows
 * back into item codes. An entry form of bound properties (category, selector, activity, calc,
 * coverage, price note, tags, RTF note) builds a row through FillRowFromFields. AddItem either
 * adds that row or replaces the row opened by OnEdit. The form is reset afterwards. The category,
 * coverage and grid lists load asynchronously, so AsyncInit must run after construction and before
 * the buttons or grid are used. Category and selector pickers are raised to the view through
 * events, and their results come back through CatSLWindowClosed and SelectorSLClosed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Core.Data;
using Core.MP.Model;
using Core.MP.Model.UI.Extended;
using Core.MP.ViewModel;
using Core.Sys;
using Core.Sys.ButtonControllers;
using Ixrerio.Busi.EDPL;
using Ixrerio.Busi.EstimateData;
using Ixrerio.Busi.Transfer;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Res;
using Ixrerio.Interface.ITables;
using Ixrerio.MP.Contact;
using Ixrerio.MP.Proj.Model.CategorySL;
using Ixrerio.MP.Proj.Presenter;
using Ixrerio.MP.Proj.Presenter.CategorySL;

namespace Ixrerio.MP.EWD.Model.Macro
{
    /// <summary>
    /// Macro Item Model
    /// </summary>
	public class MacroItemModel:SmartListModel
    {
        /// <summary>
        /// Invokes up to the Presenter, which then invokes down into the View's implementation
        /// </summary>
        /// <param name="catSLPresenter">MVP Presenter</param>
        public delegate void ShowCategorySLDelegate(CategorySLPresenter catSLPresenter);

        /// <summary>
        /// Invokes up to the Presenter, which then invokes down into the View's implementation
        /// </summary>
        /// <param name="priceNoteListPresenter">MVP Presenter</param>
        public delegate void ShowPriceNoteSLDelegate(PriceNoteListPresenter priceNoteListPresenter);

        /// <summary>
        /// Invokes up to the Presenter, which then invokes down into the View's implementation
        /// </summary>
        /// <param name="xm8State">IXm8State object</param>
        /// <param name="readOnly">Is the form read-only</param>
        /// <param name="tagCollection">Tags</param>
        public delegate void ShowTagDialogDelegate(IXm8State xm8State, bool readOnly, TagCollection tagCollection);

        /// <summary>
        /// Notification event for the case where an item is added to the item list and the page
        /// needs to scroll to the equivalent position in the scroller
        /// </summary>
        internal event VoidDelegate ItemAdded;

        /// <summary>
        /// Use content from Scope of Work tab
        /// </summary>
        public event Func<string> PlainText;

        /// <summary>
        /// Command for Category
        /// </summary>
        internal ICommand CatSLClickedCommand { get; set; }

        /// <summary>
        /// Command for Category text change
        /// </summary>
        internal ICommand CatTextChangedCommand { get; set; }

        /// <summary>
        /// Command for Selector text change
        /// </summary>
        internal ICommand SelTextChangedCommand { get; set; }

        /// <summary>
        /// Command for Price Note
        /// </summary>
        internal ICommand PriceNoteSEClickedCommand { get; set; }

        /// <summary>
        /// Command for Tags
        /// </summary>
        internal ICommand EditTagsLinkClickedCommand { get; set; }

        /// <summary>
        /// Grid column
        /// </summary>
	    private SmartListColumn CatCol { get; set; }

        /// <summary>
        /// Grid column
        /// </summary>
	    private SmartListColumn SelCol { get; set; }

        /// <summary>
        /// Grid column
        /// </summary>
	    private SmartListColumn ActCol { get; set; }

        /// <summary>
        /// Grid column
        /// </summary>
	    private SmartListColumn CalcCol { get; set; }

        /// <summary>
        /// Holds the Add/Update and Reset buttons shown under the entry form. It is null until
        /// AsyncInit reaches InitButtons.
        /// </summary>
        internal ButtonListModel LineItemButtonListModel { get; private set; }

        /// <summary>
        /// Coverage choices for the line-item form. FillCoverages always puts the blank unspecified
        /// entry first, and Reset and OnEdit rely on index 0 being that entry.
        /// </summary>
        internal List<CoverageItem> Coverages
        {
            get { return _coverages; }
            private set
            {
                _coverages = value;
                OnChange("Coverages");
            }
        }

        /// <summary>
        /// Items property
        /// </summary>
        internal List<IMacroLineItem> Items
        {
            // Rebuilds the item list from the grid rows on every read, reversing FillRowFromItem.
            // Display text goes back to codes through Translator. A row whose Act text equals
            // RS.DEFAULT sets UseDefaultAct and leaves Act unset. A row without an ExtraItemInfo
            // yields an item with only Cat, Sel, Act and Calc filled. A null NoteText is stored as
            // an empty string.
            get
            {
                List<IMacroLineItem> items = new List<IMacroLineItem>();

                foreach (MacroItemRow row in ListData)
                {
                    MacroLineItem item = new MacroLineItem {Cat = Translator.CatCodeFromDisplay(row.Cat)};

                    item.Sel = Translator.SelCodeFromDisplay(item.Cat, row.Sel);

                    string actStr = row.Act;
                    if (actStr == RS.DEFAULT)
                    {
                        item.UseDefaultAct = true;
                    }
                    else
                    {
                        item.UseDefaultAct = false;
                        item.Act = Translator.ActCodeFromDisplay(actStr);
                    }

					string calcStr = row.Calc;
                    calcStr = Translator.CalcFromDisplay(calcStr);
                    item.Calc = calcStr;

					var temp = row.ExtraInfo as ExtraItemInfo;
                    if (temp != null)
                    {
                        item.Attached = temp.Attached;
                        item.InternalNote = temp.InternalNote;
                        item.Bold = temp.Bold;
                        item.Excluded = temp.Excluded;
                        item.IsMILItem = temp.IsMILItem;
                        item.MILDeptID = temp.MILDeptID;
                        item.MILGroupID = temp.MILGroupID;
                        item.MILItemID = temp.MILItemID;
                        item.PWI = temp.PWI;
                        item.Underline = temp.Underline;
                        item.IsNote = temp.IsNote;
                        item.NoteText = String.IsNullOrEmpty(temp.NoteText) ? String.Empty : temp.NoteText;
                        item.DeprecType = temp.DeprecType;
                        item.Recov = temp.Recov;
                        item.Cov = temp.Cov;
                        item.CovType = temp.CovType;
                        item.TagsEdited = temp.TagsEdited;
                        item.PriceNote = temp.PriceNote;
                        item.Tags = temp.Tags;
                        item.Div = temp.Div;
                        item.CompCode = temp.CompCode;												
                    }

                    items.Add(item);
                }

                return items;
            }
        }

        /// <summary>
        /// RTF content of the note editor. Setting it also refreshes the button states, because in
        /// note mode the Add button depends on the note's plain text.
        /// </summary>
        internal string RtfText
        {
            get { return _rtfText; }
            set
            {
                _rtfText = value;
                SetButtonsState();
				OnChange("RtfText");
            }
        }

        internal RtfEditorModel RtfEditor
        {
            get { return _rtfEditor; }
            set
            {
                _rtfEditor = value;
                OnChange("RtfEditor");
            }
        }

        /// <summary>
        /// List of available label filters
        /// </summary>
        internal List<LabelFilter> Filters;

        /// <summary>
        /// Calc Box Model
        /// </summary>
        internal CalcBoxModel CalcBoxModel
        {
            get { return _calcBoxModel; }
            set
            {
                _calcBoxModel = value;
                OnChange("CalcBoxModel");
            }
        }

        // Price Note field value
        internal string PriceNote
        {
            // Chosen price note text. It is copied into _tempInfo when a line-item row is built,
            // and it is compared with the edited row in NeedToAskSaveData.
            get { return _priceNote; }
            set
            {
                _priceNote = value;
                OnChange("PriceNote");
            }
        }

        internal bool IsPriceNoteEnabled
        {
            get { return _isPriceNoteEnabled; }
            set
            {
                _isPriceNoteEnabled = value;
                OnChange("IsPriceNoteEnabled");
            }
        }

        internal bool IsFilterVisible
        {
            get { return _isFilterVisible; }
            set { _isFilterVisible = value; }
        }

        internal bool IsRecovTypeEnabled
        {
            get { return _isRecovTypeEnabled; }
            set
            {
                _isRecovTypeEnabled = value;
                OnChange("IsRecovTypeEnabled");
            }
        }

        internal bool IsRecovTypeVisible
        {
            get { return _isRecovTypeVisible; }
            set { _isRecovTypeVisible = value; }
        }

        internal bool IsCoverageVisible
        {
            get { return _isCoverageVisible; }
            set
            {
                _isCoverageVisible = value;
                OnChange("IsCoverageVisible");
            }
        }

        internal bool IsCoverageEnabled
        {
            get { return _isCoverageEnabled; }
            set
            {
                _isCoverageEnabled = value;
                OnChange("IsCoverageEnabled");
            }
        }

        internal bool IsTagsLinkVisible
        {
            get { return _isTagsLinkVisible; }
            set
            {
                _isTagsLinkVisible = value;
                OnChange("IsTagsLinkVisible");
            }
        }

        internal bool IsTagsLinkEnabled
        {
            get { return _isTagsLinkEnabled; }
            set
            {
                _isTagsLinkEnabled = value;
                OnChange("IsTagsLinkEnabled");
            }
        }

        /// <summary>
        /// The getter never returns null. The setter runs CategoryChanged only when the value
        /// actually differs, so assigning the same category again keeps the selector list and
        /// dependent fields as they are.
        /// </summary>
        internal string CurrentCategory
        {
            get { return _currentCategory ?? string.Empty; }
            set
            {
                if (_currentCategory != value)
                {
                    _currentCategory = value;
                    CategoryChanged();
                    OnChange("CurrentCategory");
                }
            }
        }
        private string _currentCategory = string.Empty;

        /// <summary>
        /// Unlike CurrentCategory, every assignment runs SelectorChanged, even with an unchanged
        /// value. Each such assignment clears the activity, calc and price note fields and reloads
        /// their defaults.
        /// </summary>
        internal string CurrentSelector
        {
            get
            {
                return _currentSelector ?? string.Empty;
            }
            set
            {
                _currentSelector = value;
                SelectorChanged();
                OnChange("CurrentSelector");
            }
        }
        private string _currentSelector = string.Empty;

        /// <summary>
        /// Price Note Items
        /// </summary>
        internal List<String> PriceNoteItems
        {
            get { return _priceNoteItems; }
            set
            {
                _priceNoteItems = value;
                OnChange("PriceNoteItems");
            }
        }

        /// <summary>
        /// List of Categories
        /// </summary>
        internal List<string> CatList
        {
            get { return _catList; }
            set
            {
                _catList = value;
                OnChange("CatList");
            }
        }

        /// <summary>
        /// Activity List
        /// </summary>
        internal ObservableCollection<Activity> ActivityList
        {
            // Created on first read, so the activity list exists only after something asks for it.
            // InitActList refills it in place rather than replacing it, so bindings to the same
            // collection stay valid.
            get
            {
                if (_activityList == null)
                {
                    _activityList = new ObservableCollection<Activity>();
                    OnChange("ActivityList");
                }

                return _activityList;
            }
        }

        /// <summary>
        /// List of Selections
        /// </summary>
	    internal ObservableCollection<string> SelList
        {
            // When no list has been set, a new empty collection is returned on each read instead
            // of null.
            get { return _selList ?? (new ObservableCollection<string>()); }
            set
            {
                _selList = value;
                OnChange("SelList");
            }
        }

	    /// <summary>
	    /// Index order matters. SelectedRecovIndex indexes this list, and FillTempInfoFromFields
	    /// stores index minus one, so RS.UNSPECIFIED (0) is kept as -1, RS.NONRECOVERABLE as 0 and
	    /// RS.RECOVERABLE as 1.
	    /// </summary>
	    internal List<string> RecovTypes = new List<string>
	                                {
	                                    RS.UNSPECIFIED,
	                                    RS.NONRECOVERABLE,
	                                    RS.RECOVERABLE
	                                };

        internal int SelectedRecovIndex
        {
            get { return _selectedRecovIndex; }
            set
            {
                _selectedRecovIndex = value;
                OnChange("SelectedRecovIndex");
            }
        }

        internal CoverageItem SelectedCoverage
        {
            get { return _selectedCoverage; }
            set
            {
                _selectedCoverage = value;
                OnChange("SelectedCoverage");
            }
        }

        internal bool IsAttached
        {
            get { return _isAttached; }
            set
            {
                _isAttached = value;
                OnChange("IsAttached");
            }
        }

        internal bool IsInternalNote
        {
            get { return _isInternalNote; }
            set
            {
                _isInternalNote = value;
                OnChange("IsInternalNote");
            }
        }

        internal bool IsBold
        {
            get { return _isBold; }
            set
            {
                _isBold = value;
                OnChange("IsBold");
            }
        }

        internal bool IsUnderlined
        {
            get { return _isUnderlined; }
            set
            {
                _isUnderlined = value;
                OnChange("IsUnderlined");
            }
        }

        internal string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnChange("Description");
            }
        }

        /// <summary>
        /// Currently selected filter
        /// </summary>
        internal LabelFilters SelectedFilter
        {
            get { return _selectedFilter; }
            // Changing the filter reloads the category list. The SelectedFilter change
            // notification is raised only once the new list has arrived, so the view sees the
            // filter and its categories together.
            set
            {
                _selectedFilter = value;
                InitCatList(
                    delegate { OnChange("SelectedFilter"); }
                    );
            }
        }
        internal LabelFilters _selectedFilter;

        /// <summary>
        /// IsNoteChecked and IsLineItemChecked share the single _isLineItemChecked flag, one being
        /// the negation of the other. Button states are recomputed only when the setter switches
        /// into its own mode.
        /// </summary>
        internal bool IsNoteChecked
        {
            get { return !_isLineItemChecked; }
            set
            {
                _isLineItemChecked = !value;

                if (value)
                    SetButtonsState();

                OnChange("IsNoteChecked");
            }
        }

        internal bool IsLineItemChecked
        {
            get { return _isLineItemChecked; }
            set
            {
                _isLineItemChecked = value;

                if (value)
                    SetButtonsState();

                OnChange("IsLineItemChecked");
            }
        }

        internal bool IsDefaultActivityEnabled
        {
            get { return _isDefaultActivityEnabled; }
            set
            {
                _isDefaultActivityEnabled = value;
                OnChange("IsDefaultActivityEnabled");
            }
        }

        internal bool UseDefaultActivity
        {
            get { return _useDefaultActivity; }
            set
            {
                _useDefaultActivity = value;
                SetButtonsState();
                OnChange("UseDefaultActivity");
            }
        }

        internal bool IsSelEnabled
        {
            get { return _isSelEnabled; }
            set
            {
                _isSelEnabled = value;
                OnChange("IsSelEnabled");
            }
        }

        internal bool IsCalculationEnabled
        {
            get { return _isCalculationEnabled; }
            set
            {
                _isCalculationEnabled = value;
                OnChange("IsCalculationEnabled");
            }
        }

        /// <summary>
        /// Code/display translator taken from the shared IXm8State. Every code-to-text conversion
        /// in this model goes through it.
        /// </summary>
        internal Translator Translator
        {
            get { return _xm8State.Translator; }
        }

        internal IXm8State XState
        {
            get { return _xm8State; }
        }

        /// <summary>
        /// Selected activity
        /// </summary>
        internal string SelectedActivity
        {
            get { return _selectedActivity ?? string.Empty; }
            set
            {
                _selectedActivity = value;
                SetButtonsState();
                OnChange("SelectedActivity");
            }
        }

        internal bool IsActivityEnabled
        {
            get { return _isActivityEnabled; }
            set
            {
                _isActivityEnabled = value;
                OnChange("IsActivityEnabled");
            }
        }

        internal EDPL EDPL
        {
            get { return _edpl; }
        }

        // boolean variables monitored:
        bool _isSelEnabled,

        _isDefaultActivityEnabled, _useDefaultActivity = true, _isActivityEnabled, _isCalculationEnabled;

        string _selectedActivity = string.Empty;

        string _description;

        // attachments
        bool _isAttached, _isInternalNote;

        // font (for linking rows)
        bool _isBold, _isUnderlined;

        /// <summary>
        /// Div = Div of Comp Code if this line item has come from a component
        /// The following 2 are management info for the d/d window
        /// and its loading of data
        /// </summary>
        string _div, _compCode;
        List<string> _catList;
        ObservableCollection<string> _selList;
        /// <summary>
        /// Stays null until ActivityList is first read.
        /// </summary>
        ObservableCollection<Activity> _activityList = null; // don't populate unless asked for
        private List<CoverageItem> _coverages;
        CoverageItem _selectedCoverage;
        private int _selectedRecovIndex;
        private List<string> _priceNoteItems;
        private string _priceNote;
        private bool _isPriceNoteEnabled;
        private bool _isFilterVisible;
        private bool _isTagsLinkVisible;
        private bool _isTagsLinkEnabled;
        private bool _isRecovTypeVisible;
        private bool _isRecovTypeEnabled;
        private bool _isCoverageVisible;
        private bool _isCoverageEnabled;
        /// <summary>
        /// Called after an item is added and when a category is chosen without a selector, so the
        /// view can move focus to the selector entry.
        /// </summary>
        public Action SetSelectionFocus;
        ButtonController _addItemButton;
        ButtonController _resetButton;
        /// <summary>
        /// Shared application state supplying the translator, core tables, availability checks and
        /// project defaults.
        /// </summary>
        readonly IXm8State _xm8State;
        /// <summary>
        /// Source items shown by GetData. Rows added or removed later change only ListData, and the
        /// Items getter reads the edited list back from the rows.
        /// </summary>
        List<IMacroLineItem> _macroItems;
        readonly EDPL _edpl;
        bool _readOnly = false; // view-only.

        State _state; // Adding or Editing

        /// <summary>
        /// Working ExtraItemInfo for the row being added or edited. FillRowFromFields stores this
        /// same object on the row, which is why Reset drops the reference afterwards.
        /// </summary>
        ExtraItemInfo _tempInfo;
        /// <summary>
        /// Row opened by OnEdit. It is null while adding, and AddItem replaces it when the edit is
        /// saved.
        /// </summary>
        MacroItemRow _editingRow;

        /// <summary>
        /// Only the parts that need no asynchronous data are set up here. The price note list
        /// request is started but not awaited. The category list, coverages, buttons and grid are
        /// built later by AsyncInit.
        /// </summary>
        public MacroItemModel([NotNull]IXm8State xm8State, [NotNull]List<IMacroLineItem> macroItems, [NotNull]EDPL edpl, bool readOnly)
        {
            _xm8State = xm8State;
            _macroItems = macroItems;
            _edpl = edpl;
            _readOnly = readOnly;
            // ITEMS TO INIT BEFORE GETTING INTO PARSE!
            InitCommands();
            InitPriceNote();
            InitRtfEditor();
            InitCalcBox();
        }

        /// <summary>
        /// Runs the dependent setup in sequence through callbacks: the category list first, then
        /// the coverage list, then filters, buttons and the grid. InitButtons must come before
        /// SetButtonsState, which reads _addItemButton. onComplete is run only after the whole
        /// chain finishes.
        /// </summary>
        public void AsyncInit(Action onComplete)
        {
            InitCatList
                (
                () => InitCoverage
                         (() =>
                          {
                              InitFilters();
                              InitButtons();
                              InitSmartList();

                              IsFilterVisible = _xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.LabelFiltersActive);
                              IsTagsLinkVisible = _xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.InsuranceProducts) && !_edpl.ED.Prm.TagsOffForEstimate;
                              IsRecovTypeVisible = _xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.RecoverableControlForWorksheets);
                              IsCoverageVisible = _xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.Coverages); 

                              // _div is left empty here, so defaults for activity and calc come
                              // from the regular item lookups until a component result sets it.
                              _div = string.Empty; // Blank to start. If set then it will load differently

                              SetButtonsState();
                              SysAction.RunAction(onComplete);
                          })
                );
        }

        /// <summary>
        /// Only three commands are created. CatTextChangedCommand and SelTextChangedCommand stay
        /// unset here.
        /// </summary>
        private void InitCommands()
        {
            CatSLClickedCommand = new RelayCommand(CatSLClicked);
            PriceNoteSEClickedCommand = new RelayCommand(PriceNoteSEClicked);
            EditTagsLinkClickedCommand = new RelayCommand(EditTagsLinkClicked);
        }

        /// <summary>
        /// The Add button starts disabled and is the default button. SetButtonsState enables it
        /// once the form holds enough data.
        /// </summary>
        private void InitButtons()
        {
            LineItemButtonListModel = new ButtonListModel();
            LineItemButtonListModel.ListOrientation = System.Windows.Controls.Orientation.Horizontal;

            _addItemButton = new ButtonController(true, RS.ADD_ITEM_BUTTON, AddMacroItem) { IsEnabled = false, IsDefault = true };
            LineItemButtonListModel.ButtonList.Add(_addItemButton);

            _resetButton = new ButtonController(true, RS.RESET_BUTTON, ResetFields);
            LineItemButtonListModel.ButtonList.Add(_resetButton);
        }

        /// <summary>
        /// Fetches categories for the current filter asynchronously. OnComplete runs inside the
        /// callback, so anything that needs CatList must be chained through it.
        /// </summary>
        private void InitCatList([NotNull]Action OnComplete)
        {
            _edpl.GetAvailableDisplayCatsAsync(SelectedFilter, (List<string> cats) =>
            {
				// An empty entry is ensured so the blank category is part of the list. Sorting
				// follows, because CategoryChanged checks membership with Array.BinarySearch,
				// which needs a sorted array under the same default string comparer.
				if(!cats.Contains(string.Empty))
					cats.Add(string.Empty);

				cats.Sort();

                CatList = cats;
                OnComplete();
            });
        }

		/// <summary>
		/// Rebuilds ActivityList from the legal activities for the current category and selector.
		/// _edpl returns these as one string in which each character is a single activity code. A
		/// three-character string therefore yields three Activity entries, each with display code
		/// and description from Translator.
		/// </summary>
		private void InitActList()
		{
            string catCode = Translator.CatCodeFromDisplay(CurrentCategory);
            string selCode = Translator.SelCodeFromDisplay(catCode, CurrentSelector);

			string legalActs = _edpl.GetLegalActivities(catCode, selCode, false);
            ActivityList.Clear();
			for (int i = 0; i < legalActs.Length; ++i)
			{
				string actCode = legalActs.Substring(i, 1);
				string dispCode = Translator.ActCodeToDisplay(actCode);

                string actDesc = Act.GetActivityDescription(actCode);
                string dispDesc = Translator.ActDescToDisplay(actCode, actDesc);
                var item = new Activity(actCode, dispCode, actDesc, dispDesc);
                ActivityList.Add(item);
			}
		}

        /// <summary>
        /// Initializes an instance of a RTF editor toolbar ViewModel
        /// </summary>
        private void InitRtfEditor()
        {
            RtfEditor = new RtfEditorModel(_xm8State);
        }

        private void InitCalcBox()
        {
            CalcBoxModel = new CalcBoxModel() { Format = CalcBoxFormat.Default };
            CalcBoxModel.Text = String.Empty;
            CalcBoxModel.ValueChanged += CalcBoxValueChanged;
        }
        /// <summary>
        /// Loads selectors for the current category. The filter is derived from _div and the
        /// category code, so component-based rows can list a different set.
        /// </summary>
        private void InitSelList()
		{
		    string catCode = Translator.CatCodeFromDisplay(CurrentCategory);
		    List<string> sels = _edpl.GetAvailableDisplaySels(DivType.GetFilterFromDivTypeCode(_div, catCode), catCode);

			// Same rule as the category list: the empty entry is ensured and the list is sorted so
			// that SelectorChanged's BinarySearch lookup is valid.
			if(!sels.Contains(string.Empty))
				sels.Add(string.Empty);

			sels.Sort();

		    var list = new ObservableCollection<string>(sels);
            SelList = list;
		}

        /// <summary>
        /// Populates the CoverageList variable with the list of Coverage items
        /// </summary>
        private void InitCoverage(Action onComplete)
        {
            // Requests the coverage profile list asynchronously. onComplete runs only after
            // FillCoverages has built Coverages, which AsyncInit relies on before building the
            // grid.
            _xm8State.CoreTables.ProfileLists.GetSelectionItemsAsync(Core.Interface.ITables.ProfileListType.Coverage,
                                                                    (covList) => 
                                                                    {
                                                                        FillCoverages(covList);
                                                                        SysAction.RunAction(onComplete);
                                                                    }
                                                                    );
        }

        /// <summary>
        /// Builds Coverages from profile items. Each item's Code becomes Name, its Desc is parsed
        /// as an integer CovBaseType, and TransName is the translated display text.
        /// </summary>
        private void FillCoverages(IEnumerable<Core.Interface.ITables.ProfileListsSelectionItem> covList)
        {
            // The blank unspecified entry goes first. Reset and OnEdit fall back to index 0 and
            // expect this entry there.
            Coverages = new List<CoverageItem> { new CoverageItem(string.Empty, RS.UNSPECIFIED, Ixrerio.Data.CovBaseType.Unspec) };

            foreach (var item in covList)
            {
                CoverageItem addCov = new CoverageItem { Name = item.Code };

                var name = addCov.Name;
                int type;
                SysConvert.StringToInt(item.Desc, out type);
                addCov.BaseType = (Ixrerio.Data.CovBaseType)type;
                addCov.TransName = Translator.CoverageDescToDisplay(name);

                Coverages.Add(addCov);
            }

            // Items are added after the setter has already notified, and List.Add raises no
            // notification, so the change is raised again once the list is complete.
            OnChange("Coverages");
        }

        private void InitFilters()
        {
            Filters = new List<LabelFilter>
                          {
                              new LabelFilter("All", LabelFilters.All),
                              new LabelFilter("Labor", LabelFilters.Labor),
                              new LabelFilter("Equipment", LabelFilters.Equipment),
                              new LabelFilter("Materials", LabelFilters.Materials),
                              new LabelFilter("Other", LabelFilters.Other)
                          };
        }

        /// <summary>
        /// Initializes visibility and populates the dropdown list of price note items
        /// </summary>
        private void InitPriceNote()
        {
            // Loads price note choices asynchronously. A null result becomes an empty list so
            // bindings never see null.
            _xm8State.CoreTables.ProfileLists.GetItemsAsync(Core.Interface.ITables.ProfileListType.PriceNotes, 
                                                            (pricenoteItems) => PriceNoteItems = pricenoteItems != null ? pricenoteItems.ToList() : new List<string>());
        }

        /// <summary>
        /// Configures the grid and then loads its rows through GetData, which hands them to
        /// RefreshList.
        /// </summary>
        private void InitSmartList()
        {
            ShowButtonsPanel = true;
            ShowSearchPanel = false;

            InitColumns();
            // Read-only mode makes the grid read-only, and auto filtering is turned off in both
            // modes.
            Flags = _readOnly ? SLFlags.SL_READ_ONLY : SLFlags.Undefined;

            Flags |= SLFlags.DisableAutoFilter;

            SetButtonsAndOptions();

            GetData(RefreshList);
        }

        public bool IsReadOnly
        {
            get
            {
                return _readOnly;
            }
        }

	    private void InitColumns()
	    {
	        CatCol = new SmartListColumn("Cat", RS.CAT_COL, typeof (string), false, false, false, true, true, true)
	                        {
	                            MinWidth = 80,
	                            AutoWidth = true
	                        };
	        SelCol = new SmartListColumn("Sel", RS.SEL_COL, typeof (string), false, false, false, true, true, true)
	                        {
	                            MinWidth = 100,
	                            AutoWidth = true
	                        };

            ActCol = new SmartListColumn("Act", RS.ACT_COL, typeof (string), false, false, false, true, true, true)
                                  {
                                      MinWidth = 50,
                                      AutoWidth = true
                                  };

            CalcCol = new SmartListColumn("Calc", RS.CALC_COL, typeof (string), false, false, false, true, true, true)
                                  {
                                      MinWidth = 100,
                                      AutoWidth = true
                                  };
	        ColumnsList.AddRange(new List<SmartListColumn>{CatCol, SelCol, ActCol, CalcCol});
	    }

	    /// <summary>
	    /// Strips the standard dialog buttons and the options menu, leaving the grid with its edit
	    /// and delete actions.
	    /// </summary>
	    private void SetButtonsAndOptions()
		{
            // Making sure to remove default pink highlighting - because if it is not removed, 
            // it will not be rehighlighted on the next RefreshList
            var list = new List<ButtonController> { OkButton, OpenButton, ViewButton, CancelButton, OptionsButton };
            RemoveButtons(list);

            OptionsMenu.Clear();
		}

        /// <summary>
        /// Only the Editing state changes buttons here: Edit and Delete are disabled while a row is
        /// open. Reset goes back to Adding by setting the field directly.
        /// </summary>
        private void SetState(State state)
        {
            _state = state;
            switch (_state)
            {
                    case State.Editing:
                        EditButton.IsEnabled = false;
                        DeleteButton.IsEnabled = false;
                        break;
            }
        }

        public bool IsSelValid { get; private set; }

        public bool IsCatValid { get; private set; }

	    /// <summary>
	    /// Raises this class's own PropertyChanged event, which hides the base event, passing only
	    /// the property name. Nothing is raised when there are no subscribers.
	    /// </summary>
	    private void OnChange(String propName)
	    {
			if(PropertyChanged != null)
				PropertyChanged(propName);

		}

        /// <summary>
        /// Clears the fields that depend on the selector. Setting UseDefaultActivity also refreshes
        /// the button states, so the Add button turns off here until the defaults are reloaded.
        /// </summary>
        private void ClearSubordinateFields()
        {
            UseDefaultActivity = false;
            ActivityList.Clear();
            IsActivityEnabled = false;
            CalcBoxModel.Text = String.Empty;
            PriceNote = String.Empty;
        }

        /// <summary>
        /// Obtains the item description. If the cat/sel combination is not valid, it sets the description back to empty
        /// </summary>
        private void SetDescription(Action OnComplete)
        {
            // The description is cleared first, so it stays empty when the lookup fails or the
            // category is invalid.
            Description = String.Empty;

            // With a valid category and selector the item lookup is synchronous and OnComplete
            // runs right away. With only the category valid, the description comes from an
            // asynchronous category lookup. When the category is invalid neither branch runs, so
            // OnComplete is not called.
            if (IsCatValid && IsSelValid)
            {
                string catCode = Translator.CatCodeFromDisplay(CurrentCategory);
                string selCode = Translator.SelCodeFromDisplay(catCode, CurrentSelector);

                var success = _edpl.PL.GetItem(catCode, selCode, out Ixrerio.Data.PLDoc.ItemDoc item);
                if (success)
                {
                    Description = Translator.CatDescToDisplay(catCode, item.Description);
                }

                OnComplete();
            }
            else if (IsCatValid)
            {
                string catCode = Translator.CatCodeFromDisplay(CurrentCategory);
                _edpl.GetTransferCatDocAsync(catCode,
                                            (bool success, TransferCategoryDoc catDoc) =>
                                            {
                                                if (success)
                                                {
                                                    Description = Translator.CatDescToDisplay(catDoc.Code, catDoc.Desc);
                                                }

                                                OnComplete();
                                            });
            }
        }

        /// <summary>
        /// Decides whether Add and Reset are usable. Read-only mode leaves the buttons as they are.
        /// A line item needs category, selector, an activity (default or chosen) and a non-empty
        /// calc. A note needs non-empty plain text from the PlainText handler.
        /// </summary>
        private void SetButtonsState()
        {
            if (_readOnly)
                return;

            // A missing selected coverage is replaced with a blank item. An existing selection is
            // kept.
            SelectedCoverage = SelectedCoverage ?? new CoverageItem();

            if (IsLineItemChecked)
            {
                _addItemButton.IsEnabled = CurrentCategory.Length > 0 &&
                        CurrentSelector.Length > 0 &&
                        (UseDefaultActivity || SelectedActivity.Length > 0) &&
                        !(String.IsNullOrEmpty(CalcBoxModel.Text));

                _resetButton.IsEnabled = CurrentCategory.Length > 0;
            }
            else
            {
                // With no PlainText subscriber the count stays 0, so Add is disabled in note mode.
                // With several subscribers, invoking the event returns the last handler's value.
                int editBoxCount = 0;
                if(PlainText != null)
                    editBoxCount = PlainText().Length;

                _addItemButton.IsEnabled = editBoxCount > 0;
                _resetButton.IsEnabled = true;
            }
        }

        /// <summary>
        /// Keeps _compCode in step with the chosen category and selector when a Div is set. With no
        /// Div it is cleared. Otherwise the first component entry whose Cat matches and whose Code
        /// equals the selector or category plus selector is taken. If nothing matches, the previous
        /// _compCode stays.
        /// </summary>
        private void ResetCompCodeIfNecessary(string realCatCode, string realSelCode)
        {
            if(String.IsNullOrEmpty(_div)) // No Div, no dice:
            {
                _compCode = String.Empty;
                return;
            }

            List<CompItemData> itemData = _edpl.GetComponentItemData(SelectedFilter);
            foreach (CompItemData datum in itemData) // For now don't admit the possibility that there could be duplicates
            {
                if (datum.Cat == realCatCode)
                {
                    if (datum.Code == realSelCode || datum.Code == realCatCode + realSelCode) // only comps can be catsell
                    {
                        _compCode = datum.Code;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Only call this on an actual change from command code. (To avoid being called every initialization)
        /// </summary>
        private void SetDefaultLineItemAct(string cat, string sel)
        {
            // The activity list is rebuilt before the default is chosen, so the selected activity
            // can be found among the current entries.
            InitActList();
            if (String.IsNullOrEmpty(_div)) // No Div, no dice:
            {
                SelectedActivity = _edpl.GetDefaultActivity(cat, sel);
                UseDefaultActivity = true;
            }
            else // Div, we don't know - we need to get this from the component list. Insurance accurate acts are non-negotiable
            {
                // Component rows get activity "+" with the default flag off, rather than a lookup
                // from _edpl.
                UseDefaultActivity = false; // fail-safe
                SelectedActivity = "+";
            }
        }

        /// <summary>
        /// With no Div the default calc comes from _edpl and is shown in display form through
        /// Translator. With a Div the calc is set to "1".
        /// </summary>
        private void SetDefaultCalculation(string cat, string sel)
        {
            if (String.IsNullOrEmpty(_div)) // No Div, no dice:
            {
                string calc = string.Empty;
                _edpl.GetDefaultCalculation(cat, sel, ref calc);           
                CalcBoxModel.Text = Translator.CalcToDisplay(calc);
            }
            else  // Division provided - there will be a calc (or we say '1' here if we don't receive one)
            {
                CalcBoxModel.Text = "1"; // these are already in effect
            }
        }

		/// <summary>
		/// Converts a stored item into a grid row. Codes become display text, and the Act column
		/// shows RS.DEFAULT when the item uses its default activity. ExtraInfo is a new
		/// ExtraItemInfo built from the item, so editing the row does not write back into the
		/// source item.
		/// </summary>
		void FillRowFromItem(MacroItemRow row, IMacroLineItem item)
		{
            row.Cat = Translator.CatCodeToDisplay(item.Cat);
            row.Sel = Translator.SelCodeToDisplay(item.Cat, item.Sel);
            row.Act = item.UseDefaultAct ? RS.DEFAULT : Translator.ActCodeToDisplay(item.Act);
            string calcStr = item.Calc;
            row.Calc = Translator.CalcToDisplay(calcStr);

            row.ExtraInfo = new ExtraItemInfo(item);
            row.IsAttachment = item.IsNote;
            
			// For notes the row shows only the first line of the note's plain text. For example,
			// RTF whose plain text is "abc\ndef" shows "abc".
			if(item.IsNote && item.NoteText != null)
			{
                string plainText = RtfParser.PlainTextFromRtf(item.NoteText);
                var index = plainText.IndexOf('\n');
                if (index >= 0)
                {
                    plainText = plainText.Substring(0, index);
                }

                row.AttachmentText = plainText;
            }

            row.IsAttached = item.Attached;
	        row.AttachmentType = AttachmentTypeEnum.Unknown;
		}

        /// <summary>
        /// This is the method that creates a SmartRow to be added or edited in the MacroItem List from
        /// the controls / VM vars. When creating them you can control what record selection will happen after the fact
        /// </summary>
        /// <param name="row">The ref to create</param>
        void FillRowFromFields(MacroItemRow row)
        {
            // The form values are already display text, so they are stored as they are, with no
            // translation. The Items getter translates them back to codes.
            row.Cat = CurrentCategory;
            row.Sel = CurrentSelector;
            row.Act = UseDefaultActivity ? RS.DEFAULT : SelectedActivity;
            row.Calc = CalcBoxModel.Text;

            FillTempInfoFromFields();

            // The row keeps a reference to _tempInfo itself, not a copy. Reset nulls _tempInfo
            // afterwards so the next entry starts with a new object and cannot change this row.
            row.ExtraInfo = _tempInfo;

            row.IsAttachment = _tempInfo.IsNote;
            row.AttachmentText = _tempInfo.PlainNoteText;
            row.IsAttached = _tempInfo.Attached;
            row.AttachmentType = AttachmentTypeEnum.Unknown;
        }

	    /// <summary>
	    /// Copies the form into _tempInfo, creating it when needed. The note branch and the
	    /// line-item branch each overwrite only the fields that belong to their kind of row.
	    /// </summary>
	    void FillTempInfoFromFields()
        {
            if (_tempInfo == null)
                _tempInfo = new ExtraItemInfo();

            _tempInfo.IsNote = IsNoteChecked;

            _tempInfo.Bold = IsBold;
            _tempInfo.Underline = IsUnderlined;
            // must be typed on the backend, since it's type this may be a waste of memory as a tempinfo
            if(_tempInfo.IsNote) // Note Attachment
            {
                _tempInfo.Attached = IsAttached;
                _tempInfo.InternalNote = IsInternalNote;
                _tempInfo.NoteText = RtfText;

                if (PlainText != null)
                    _tempInfo.PlainNoteText = PlainText();

                // Notes carry no recovery or coverage data, so -1 and an empty coverage are stored
                // for them.
                _tempInfo.DeprecType = -1;
                _tempInfo.Recov = -1;
                _tempInfo.Cov = string.Empty;
            }
            else // Line Item
            {
                _tempInfo.Attached = false;
                _tempInfo.NoteText = string.Empty;

                // We don't really have a corresponding string value to add here, so store 0/-1 type int for now. We'll work with that until such time as it
                // becomes unworkable. We want to keep the "unspecified" value (0) but correspond it to -1.
                _tempInfo.Recov = SelectedRecovIndex - 1;
                // When no coverage is selected, Cov and CovType keep whatever _tempInfo already
                // held.
                if (SelectedCoverage != null)
                {
                    _tempInfo.Cov = SelectedCoverage.Name;
                    _tempInfo.CovType = SelectedCoverage.BaseType;
                }

                _tempInfo.PriceNote = PriceNote;
                _tempInfo.Div = _div;
                _tempInfo.CompCode = _compCode;
            }
        }

        /// <summary>
        /// Returns one more than the largest row key, starting from -1. An empty list gives key 0,
        /// and keys 0, 1 and 4 give 5, so a new key never repeats an existing one even after
        /// deletions.
        /// </summary>
        int GetNextKey()
        {
            int maxKey = ListData.Cast<MacroItemRow>().Aggregate(-1, (current, row) => Math.Max(current, row.Key));
            return maxKey + 1;
        }

        /// <summary>
        /// Saves the form into the grid according to the current state. The form is then reset in
        /// every case, and ItemAdded is raised only when a row was actually added or replaced.
        /// </summary>
        void AddItem()
        {
        	bool isSuccess = false;
            switch (_state)
            {
                case State.Adding:
                    {
                        // A new row gets the next free key and is selected right away.
                        // AddMacroItem sets _isProcessing so that this selection does not trigger
                        // the unsaved-changes prompt.
                        MacroItemRow row = new MacroItemRow { Key = GetNextKey() };
                        FillRowFromFields(row);

                        AddRow(row);
                        var keys = new List<object[]>{row.GetKeys()}; // Only one key in this case
                        SelectMacroItems(keys);

						isSuccess = true;
                        break;
                    }
                case State.Editing:
                    {
                        // The edited row is removed, refilled from the form and added back as the
                        // same object, so its key is kept. Without an open row nothing changes and
                        // isSuccess stays false.
                        if(_editingRow != null)
                        {
                            ListData.Remove(_editingRow);
                            FillRowFromFields(_editingRow);

                            ListData.Add(_editingRow);

                            isSuccess = true;
                        }
                        break;
                    }
            }

            // The form goes back to adding mode after every save attempt, which also drops
            // _editingRow and _tempInfo.
            Reset();

			if(isSuccess && ItemAdded != null)
				ItemAdded(); // Window will handle calling SetSelectionFocus
        }

        /// <summary>
        /// Selects rows by key lists. Each entry is the key array of one row, as returned by
        /// GetKeys.
        /// </summary>
        private void SelectMacroItems(List<object[]> keys)
        {
            SelectedKeys = keys;
            SetSelectKeys(); // forces selection at UI
        }

        /// <summary>
        /// Opens the tag dialog through the ShowTagDialog event with the working tags, or with an
        /// empty collection when none exist yet. TagDialogClosed is the method here that stores the
        /// chosen tags back into _tempInfo.
        /// </summary>
        private void EditTagsLinkClicked()
        {
            TagCollection tags = null;
            if(_tempInfo != null && _tempInfo.Tags != null)
                tags = _tempInfo.Tags;

            if(tags == null)
                tags = new TagCollection();

            if(ShowTagDialog != null)
                ShowTagDialog(_xm8State, _readOnly, tags);
        }

        #region Price Note Parameter Screen + Model (No need to generalize)


        /// <summary>
        /// Proxy method to format the MVP Presenter for the PriceNoteList before sending it to the UI to show itself,
        /// and to connect up some stopgap communication methods for to check the results and repopulate the price note
        /// string if needed
        /// </summary>
        void PriceNoteSEClicked()
        {
            // A new price note list model and presenter are built on each click. Nothing is shown
            // unless the view subscribes to ShowPriceNoteSL.
            var priceNoteListModel = new Ixrerio.MP.Proj.Model.PriceNoteListModel(_xm8State.CoreTables.ProfileLists);
            var presenter = new PriceNoteListPresenter(priceNoteListModel);
            presenter.WindowClosedEvent += PriceNoteWindowClosed;

            if(ShowPriceNoteSL != null)
                ShowPriceNoteSL(presenter);
        }

        /// <summary>
        /// Only an accepted dialog changes PriceNote. Cancelling keeps the current value.
        /// </summary>
        private void PriceNoteWindowClosed(Ixrerio.MP.Proj.Model.PriceNoteListModel model)
        {
            if (model.DialogAccepted)
            {
                PriceNote = model.SelectedNote;
            }
        }

        #endregion

        #region Category + Selector Proxying

        /// <summary>
        /// Runs on every CurrentSelector assignment. It checks that the selector is in SelList,
        /// enables or disables the line-item controls to match, clears the dependent fields and,
        /// for a valid selector, reloads the component code, default activity and default calc. It
        /// then refreshes the description and the buttons.
        /// </summary>
        void SelectorChanged()
        {
            // Set up the state of the program based on the new selector. This also gets the Div/Durable, and the Description.

            String sel = CurrentSelector;

            if (String.IsNullOrEmpty(sel))
                IsSelValid = false;

            // Validity is decided by BinarySearch on the sorted selector list, so it depends on
            // InitSelList having sorted the list with the same comparer.
            if (SelList == null)
                IsSelValid = false;
            else
                IsSelValid = Array.BinarySearch(SelList.ToArray(), sel) >= 0;
                // This will only work if the temp SelList is in the same order as the SelList from the expected source.

            bool isValid = IsSelValid;
            // _div is recomputed from the current filter here. The isDiv variable is true when
            // _div is empty, so default activity is offered only for a valid selector without a
            // Div.
            _div = DivType.GetDivTypeCode(SelectedFilter);
            bool isDiv = String.IsNullOrEmpty(_div);
            IsDefaultActivityEnabled = isValid && isDiv;
            IsCalculationEnabled = isValid;
            IsRecovTypeEnabled = isValid;
            IsCoverageEnabled = isValid;
            IsPriceNoteEnabled = isValid;
            IsTagsLinkEnabled = isValid;

            // Dependent fields are cleared before the defaults are applied, so the defaults
            // overwrite an empty state rather than mixing with the previous item's values.
            ClearSubordinateFields();

            // The defaults are looked up with the category display text and the selector exactly
            // as entered.
            if (isValid)
            {
                string catCode = Translator.CatCodeFromDisplay(CurrentCategory), selCode = Translator.SelCodeFromDisplay(catCode, sel);
                ResetCompCodeIfNecessary(catCode, selCode);
                SetDefaultLineItemAct(CurrentCategory, sel);
                SetDefaultCalculation(CurrentCategory, sel);
            }

            // SetButtonsState runs as the description callback, so button states follow the
            // description lookup. SetDescription does not call it when the category is invalid.
            SetDescription(() => SetButtonsState());
        }

        /// <summary>
        /// Runs when CurrentCategory actually changes. Validity is a BinarySearch in the sorted
        /// CatList. Only the selector field follows category validity. The other line-item controls
        /// stay disabled until SelectorChanged accepts a selector.
        /// </summary>
        internal void CategoryChanged()
        {
            IsCatValid = (CatList != null) && (Array.BinarySearch(CatList.ToArray(), CurrentCategory) >= 0);
            bool isValid = IsCatValid;
            IsSelEnabled = isValid;

            IsDefaultActivityEnabled = false;
            IsCalculationEnabled = false;
            IsRecovTypeEnabled = false;
            IsCoverageEnabled = false;
            IsPriceNoteEnabled = false;
            IsTagsLinkEnabled = false;

            ClearSubordinateFields();

            // The selector list is reloaded only for a valid category. Otherwise SelList keeps its
            // earlier contents.
            if (isValid)
            {
                InitSelList();
            }

            SetDescription(() => SetButtonsState());
        }

        internal event ShowCategorySLDelegate ShowCategorySL;

        /// <summary>
        /// Opens the category picker with multiple selection allowed, no "none" item, the All
        /// filter, and the current category as the starting position. The picker is shown only when
        /// the view handles ShowCategorySL, and its result arrives in CatSLWindowClosed.
        /// </summary>
        void CatSLClicked() 
        {
             var parameters = new CategorySLParams
                          {
                              _EDPL = _edpl, _pl = _edpl.PL, 
                              _defPos = CurrentCategory, _hasNoneItem = false, // Can't have none item on categories
                              _allowMultipleItemSelection = true, _filter = LabelFilters.All
                          };

             var model = new CategorySLModel(_xm8State, parameters, false, CategorySLModel.PL_CAT_SL_INDEX);
             var presenter = new CategorySLPresenter(model);
             presenter.WindowClosedEvent += CatSLWindowClosed;

             if(ShowCategorySL != null)
                 ShowCategorySL(presenter);
        }

        /// <summary>
        /// Handles three kinds of picker result, and only when the dialog returned OK. A transfer
        /// list adds every item as a new row. A category result fills the category and possibly the
        /// selector. A MIL category result sets only the category.
        /// </summary>
        void CatSLWindowClosed(Ixrerio.MP.Proj.Model.CategorySL.CategorySLModel catModel) 
        {
            if(catModel.DialogResult != Core.MP.Model.Result.OK)
                return;

            CategorySLParams parameters = catModel.SLParams;

            // Transfer results are walked with GetFirstItem/GetNextItem. Each item becomes its own
            // row with a fresh key, and the form is reset once after all of them are added.
            if(parameters._tr != null)
            {
                TransferItemDoc item;
                if(parameters._tr.Items.GetFirstItem(out item))
                {
                    do
                    {
                        MacroLineItem add = new MacroLineItem
                                                {
                                                    Cat = item.Cat, 
                                                    Sel = item.Sel, 
                                                    Act = item.Act, 
                                                    Calc = item.Calc,
                                                    TagsEdited = item.TagsEdited,
                                                    Tags = item.Tags
                                                };
                        // Items taken from a component keep their Div and CompCode, so
                        // FillRowFromItem stores them in the row's extra info.
                        if(item.FromComponent)
                        {
                            add.Div = item.Div; // get Div from component list (xmForcg.uvar). In your divinfo type
                            add.CompCode = item.CmpCode;
                        }

                        MacroItemRow row = new MacroItemRow { Key = GetNextKey() };

                        FillRowFromItem(row, add);
                
                        AddRow(row);

                    } while(parameters._tr.Items.GetNextItem(ref item));
                }

                Reset();

                if (ItemAdded != null)
                    ItemAdded();
            }
            else if(parameters.CatResults.Count > 0)
            {
                // Only the first category result is used. Setting CurrentCategory runs
                // CategoryChanged, which validates the category and loads its selectors.
                CategoryResult catResult = parameters.CatResults[0];
                string resultCatCode = catResult.CatResult;
                CurrentCategory = Translator.CatCodeToDisplay(resultCatCode);

                string selDisplay = catResult.SelResult;
                // For a component result, _div and _compCode come from the result, and the
                // selector display text is replaced with the component's own display code from the
                // component data for the current filter.
                if(!String.IsNullOrEmpty(catResult.CmpResult))
                {
                    _div = catResult.DivResult;
                    _compCode = catResult.CmpResult;

                    string compCatDisplay = null, compDescDisplay = null;
                    List<CompItemData> itemData = _edpl.GetComponentItemData(SelectedFilter);
                    foreach (CompItemData datum in itemData)
                    {
                        if (datum.Cat == resultCatCode && datum.Code == _compCode)
                        {
                            datum.GetDispCodes(Translator, out compCatDisplay, out selDisplay, out compDescDisplay);
                            break;
                        }
                    }
                }

                // When a selector is known, it is put through code and back to display text so it
                // matches the list's form. The method then returns without moving focus.
                if(!String.IsNullOrEmpty(selDisplay))
                {
                    InitSelList();
                    string selCode = Translator.SelCodeFromDisplay(resultCatCode, selDisplay);
                    CurrentSelector = Translator.SelCodeToDisplay(resultCatCode, selCode);
                    SetDefaultCalculation(resultCatCode, selCode);
                    return;
                }

                // With no selector, focus moves to the selector entry so the user can choose one.
                if(SetSelectionFocus != null)
                    SetSelectionFocus();
            }
            else if(parameters._milCat != null) // milCatSL
            {
                // A MIL category result sets only the category. When the category actually
                // changes, a selector already entered is cleared together with its activities and
                // calc, because it belonged to the old category.
                string catCode = parameters._milCat.Code;
				string catDisplayCode = Translator.CatCodeToDisplay(catCode);
                bool catChanged = CurrentCategory != catDisplayCode;
                CurrentCategory = catDisplayCode;

                // if sel present + cat change, clear (Cat needs to be Assigned from the UVAR selcatParams.Cat)
                if(CurrentSelector.Length > 0 && catChanged)
                {
                    CurrentSelector = String.Empty;
                    ActivityList.Clear();
                    CalcBoxModel.Text = String.Empty;
                }
            }
        }
        #endregion

        #region Window Commands and Actions 

		/// <summary>
		/// Reset button handler. It clears the form without saving.
		/// </summary>
		void ResetFields()
		{
            Reset();
		}

        /// <summary>
        /// Entry point used by the Add button, the Enter key and SaveCurentObject. Focus is passed
        /// back to the view after the item is stored.
        /// </summary>
        internal void AddMacroItem()
        {
            // since the item is auto-selected after adding, the selection event that shows up after adding
            // must not be answered; this flag stops the response while the item is added
            _isProcessing = true;
            AddItem();
            _isProcessing = false;
            SysAction.RunAction(SetSelectionFocus);
        } 

        /// <summary>
        /// Every calc edit rechecks the Add button, which needs a non-empty calc for a line item.
        /// </summary>
        private void CalcBoxValueChanged(object sender, EventArgs e)
        {
            SetButtonsState();
        }

        /// <summary>
        /// Set while this model changes the selection itself, so RowSelectionChanged skips the
        /// unsaved-changes prompt.
        /// </summary>
        bool _isProcessing;

        /// <summary>
        /// This is a custom override for the RowSelectionChanged event of the grid.
        /// </summary>
        public override void RowSelectionChanged()
        {
            // A selection raised from inside AddItem or the prompt handling is passed straight to
            // the base class.
            if(_isProcessing)
            {
                base.RowSelectionChanged();
                return;
            }

            // Leaving a filled-in form prompts the user. Yes saves, No clears the form, and Cancel
            // selects the row being edited again, so the edit stays in view.
            if(NeedToAskSaveData())
            {
                // The flag is raised before AddItem or SelectMacroItems can change the selection.
                // Otherwise their selection events would prompt again while this one is open.
                _isProcessing = true;

                Result result = AskYesNoCancelQuestion(RS.EWD2_CHANGES_MADE_WO_OK);
                switch(result)
                {
                    case Result.Yes:
                        AddItem();
                        break;
                    case Result.No:
                        Reset(); // We aren't saving, but we want to clear out the form anyway
                        break;
                    default:
                        if(_editingRow != null)
                        {
                            List<object[]> keys = new List<object[]>{_editingRow.GetKeys()}; // Only one key in this case
                            SelectMacroItems(keys);
                        }
                        break;
                }
            }
            
            base.RowSelectionChanged();
            _isProcessing = false;
        }

        #endregion

        #region WindowFunction Overrides

        /// <summary>
        /// Enumerates a copy of MacroItems as MacroItemRow objects for the UI
        /// </summary>
        protected override void GetData([NotNull]Action<IEnumerable<SmartListRow>> OnGetDataComplete)
        {
            // With the exception of filtering or save, I don't see this function ever needing to be called more than once.
            // Could even be done in the window contructor - but doing it here for consistency sake
            int key = 0;

            // Row keys are the positions in _macroItems, so n items get keys 0 to n-1. Later
            // additions continue from there through GetNextKey.
            List<SmartListRow> listRow = new List<SmartListRow>();
            foreach (IMacroLineItem item in _macroItems)
            {
                MacroItemRow row = new MacroItemRow {Key = key++};
                FillRowFromItem(row, item);
                listRow.Add(row);
            }

			OnGetDataComplete(listRow);
        }

        /// <summary>
        /// Not necessarily an override, but in this project with historical override. Basically the model version of
        /// OnEditing, or the processing done on clicking the Edit button.
        /// </summary>
        protected override void OnEdit()
        {
            // Switches the form to editing the current row and relabels the Add button as Update.
            // A row without ExtraItemInfo switches state but loads no fields.
            SetState(State.Editing);
            _addItemButton.ButtonName = RS.UPDATE_ITEM_BUTTON;
            _editingRow = CurrentItem as MacroItemRow;
            if(_editingRow != null)
            {
                _tempInfo = _editingRow.ExtraInfo as ExtraItemInfo;
                if(_tempInfo != null)
                {
                    // Div and component code are restored first, because the selector and filter
                    // handling below read them.
                    _div = _tempInfo.Div;
                    _compCode = _tempInfo.CompCode;

                    IsBold = _tempInfo.Bold;
                    IsUnderlined = _tempInfo.Underline;
                    if (_tempInfo.IsNote)
                    {
                        // Opening a note switches to note mode and clears the line-item fields.
                        // Each of those assignments runs its change handler.
                        IsNoteChecked = true;
                        IsAttached = _tempInfo.Attached;
                        IsInternalNote = _tempInfo.InternalNote;
                        RtfText = _tempInfo.NoteText;
    
                        CurrentCategory = String.Empty;
                        CurrentSelector = String.Empty;
                        UseDefaultActivity = false;
                        SelectedActivity = string.Empty;
                        CalcBoxModel.Text = string.Empty;
                    }
                    else
                    {
                        IsLineItemChecked = true;
                        // Order matters. The filter comes first so the right categories apply. The
                        // category assignment runs CategoryChanged and loads the selectors. The
                        // selector assignment runs SelectorChanged, which clears and re-defaults
                        // the dependent fields. The lines after it then overwrite those defaults
                        // with the row's stored activity and calc.
                        SelectedFilter = DivType.GetFilterFromDivTypeCode(_div, _editingRow.Cat);
                        CurrentCategory = _editingRow.Cat;                       
                        CurrentSelector = _editingRow.Sel;

                        // The Act column holds RS.DEFAULT for default activities. Any other text
                        // is display text and goes straight into SelectedActivity.
                        string actCode = _editingRow.Act;
                        IsDefaultActivityEnabled = true;
                        if(actCode == RS.DEFAULT)
                            UseDefaultActivity = true;
                        else
                        {
                            UseDefaultActivity = false;
                            SelectedActivity = actCode;
                        }

                        CalcBoxModel.Text = _editingRow.Calc;
                        // Reverses the minus-one mapping from FillTempInfoFromFields. A stored -1
                        // gives index 0, the unspecified entry.
                        SelectedRecovIndex = _tempInfo.Recov + 1;
                        bool setDefCoverage = false;
                        foreach (var cov in Coverages)
                        {
                            if (cov.Name == _tempInfo.Cov && cov.BaseType == _tempInfo.CovType)
                            {
                                SelectedCoverage = cov;
                                setDefCoverage = true;
                                break;
                            }
                        }
                        // A coverage matches only on both Name and BaseType. Without a match the
                        // blank entry at index 0 is used.
                        if (!setDefCoverage)
                            SelectedCoverage = Coverages[0]; // the matching coverage wasn't set, so we'll pick the blank one (they should be ordered this way)
                        // The controls are enabled directly, because the values loaded here did
                        // not all pass through the validation in SelectorChanged.
                        PriceNote = _tempInfo.PriceNote;
                        IsSelEnabled = true;
                        IsCalculationEnabled = true;
                        IsRecovTypeEnabled = true;
                        IsCoverageEnabled = true;
                        IsPriceNoteEnabled = true;
                        IsTagsLinkEnabled = true;

                        PrmDoc prm = _edpl.ED.Prm;
                        // When insurance products are available, tags are on for the estimate and
                        // the row's tags were never edited, the row takes the estimate-level tags.
                        // Those are first seeded from the project defaults if they are unedited
                        // and empty. This assigns prm.Tags on the shared estimate parameters.
                        if(_xm8State.IsAvailable(Core.Interface.ITables.AvailableEnum.InsuranceProducts) && 
                            !prm.TagsOffForEstimate && !_tempInfo.TagsEdited)
                        {
                            if(!prm.TagsEdited && prm.Tags.NumTags == 0)
                            {
                                prm.Tags = _xm8State.ProjDefaults.Tags;
                            }

                            _tempInfo.Tags = prm.Tags;
                        }
                    }
                }
            }

            SetButtonsState();
        }

        /// <summary>
        /// (One of the three custom processing steps triggered by the options controls) - only processed for rows selected at the UI
        /// </summary>
        /// <param name="rows">The list of selected rows</param>
        protected override void OnDelete(List<SmartListRow> rows)
        {
            // Removes the rows returned by GetSelectedRows, read through a local copy of the
            // delegate, rather than the rows passed in. Nothing is removed when the delegate is
            // unset or returns no rows.
            List<SmartListRow> listRows = null;
            var func = GetSelectedRows;
            if(func != null)
                listRows = func();
            if (listRows != null && listRows.Count > 0)
            {
                foreach (MacroItemRow row in listRows)
                {
                    ListData.Remove(row);
                }
            }
        }

        #endregion

        /// <summary>
        /// Enter adds or updates only when the Add button is enabled, so an incomplete form is left
        /// as it is.
        /// </summary>
        internal void OnEnterKeyPressed()
        {
            if (_addItemButton.IsEnabled)
                AddMacroItem();
        }

        /// <summary>
        /// Save current object.
        /// </summary>
        internal void SaveCurentObject()
        {
            // Goes through the same path as the Add button, including the focus handling
            // afterwards.
            AddMacroItem();
        }

        /// <summary>
        /// Returns the form to adding a new line item. The selector is cleared before the category,
        /// and each assignment runs its change handler. Coverage falls back to the blank first
        /// entry, or null when the list is not loaded yet.
        /// </summary>
        internal void Reset()
        {
            _state = State.Adding;
            _addItemButton.ButtonName = RS.ADD_ITEM_BUTTON;
            _editingRow = null;
            _tempInfo = null;
            CurrentSelector = String.Empty;
            CurrentCategory = String.Empty;
            _compCode = string.Empty;
            IsLineItemChecked = true;
            IsBold = false;
            IsUnderlined = false;
            RtfText = String.Empty;
            SelectedCoverage = (Coverages != null && Coverages.Count > 0) ? Coverages[0] : null;
            PriceNote = String.Empty;
            SelectedRecovIndex = 0;

            SetButtonsState();
        }

        /// <summary>
        /// Reports whether leaving the form would lose input. It returns false whenever the Add
        /// button is disabled. When adding, an enabled button is enough. When editing, any
        /// difference from the open row counts, and so does a tag edit.
        /// </summary>
        internal bool NeedToAskSaveData()
        {
			bool askSave = false;
			if(_addItemButton.IsEnabled)
			{   
				switch (_state)
				{
                    // if all the fields are filled out, always ask to save
					case State.Adding:
						askSave = true;
						break;
				    case State.Editing:
				        if(_editingRow != null)
				        {
				            string actCode = _editingRow.Act;
				            // Compares form values with the row's stored display values and extra
				            // info: category, selector, default flag or activity, calc, coverage
				            // name and price note. For example, a default-activity row changed to
				            // a chosen activity differs on the activity test.
				            askSave = (CurrentCategory != _editingRow.Cat) ||
				                      (CurrentSelector != _editingRow.Sel) ||
				                      (UseDefaultActivity && (actCode != RS.DEFAULT)) ||
				                      (!UseDefaultActivity && (SelectedActivity != actCode)) ||
				                      (CalcBoxModel.Text != _editingRow.Calc) ||
				                      (SelectedCoverage.Name != ((ExtraItemInfo)_editingRow.ExtraInfo).Cov) ||
				                      (PriceNote != ((ExtraItemInfo)_editingRow.ExtraInfo).PriceNote)
					              || _tempInfo.TagsEdited;
				        }
				        break;
				}
			}

			return askSave;
        }

        /// <summary>
        /// Stores the tags chosen in the tag dialog into the working info and marks them edited.
        /// NeedToAskSaveData then treats the open row as changed, and OnEdit leaves these tags in
        /// place.
        /// </summary>
        internal void TagDialogClosed(TagCollection tagCollection)
        {
            if(_tempInfo == null)
                _tempInfo = new ExtraItemInfo();

            _tempInfo.Tags = tagCollection;
            _tempInfo.TagsEdited = true;
        }

        /// <summary>
        /// Gets called by Presenter after SL has closed.
        /// </summary>
        internal void SelectorSLClosed([CanBeNull]IList<TransferItemDoc> transferItemDocs)
        {
            // Null means the picker returned no usable result and the form is left unchanged. An
            // empty list also changes nothing.
            if(transferItemDocs == null)
                return; // Results not valid

            // Several results are added as separate rows with fresh keys, with an empty note, an
            // empty coverage and an unspecified coverage type. The form is then reset once.
            if(transferItemDocs.Count > 1)
            {
                // Logic same as on filling cat-sel from uvar in CatSLWindowClosed.
                foreach (TransferItemDoc item in transferItemDocs)
                {
                    MacroLineItem add = new MacroLineItem
                    {
                        Cat = item.Cat,
                        Sel = item.Sel,
                        Act = item.Act,
                        Calc = item.Calc,
                        NoteText = String.Empty,
                        Cov = string.Empty,
                        CovType = Ixrerio.Data.CovBaseType.Unspec,
                        TagsEdited = item.TagsEdited,
                        Tags = item.Tags
                    };

                    if (item.FromComponent)
                    {
                        add.Div = item.Div; // get Div from component list (xmForcg.uvar). In your divinfo type
                        add.CompCode = item.CmpCode;
                    }

                    MacroItemRow row = new MacroItemRow { Key = GetNextKey() };

                    FillRowFromItem(row, add);

                    AddRow(row);
                }

                Reset();

                if (ItemAdded != null)
                    ItemAdded();
            }
            else if(transferItemDocs.Count > 0)
            {
                // A single result fills only the selector for the current category and loads its
                // default activity and calc. Div and component code are taken from the result when
                // it came from a component.
                TransferItemDoc result = transferItemDocs[0];
                String catCode = result.Cat, selCode = result.Sel;
                CurrentSelector = Translator.SelCodeToDisplay(catCode, selCode);
                if(result.FromComponent) // These values must be assigned, since they come from we don't know where.
                {
                    _div = result.Div;
                    _compCode = result.CmpCode;
                }
                SetDefaultLineItemAct(catCode, selCode);
                SetDefaultCalculation(catCode, selCode);
                // EnableControls turns on the default activity, calc, recovery and coverage
                // fields. Price note and tags keep whatever state SelectorChanged gave them.
                EnableControls();
            }
        
        }

        void EnableControls()
        {
            IsDefaultActivityEnabled = true;
            IsCalculationEnabled = true;
            IsRecovTypeEnabled = true;
            IsCoverageEnabled = true;
        }

        /// <summary>
        /// Releases the commands, the button list model and the ItemAdded subscribers before the
        /// base cleanup, so the view no longer holds references through them.
        /// </summary>
        public void CleanUpModel()
        {
            CleanUpCommands();

            if (LineItemButtonListModel != null)
                LineItemButtonListModel.CleanUp();

            ItemAdded = null;

            base.CleanUp();
        }

        /// <summary>
        /// Nulls every command property, including the two that InitCommands never assigns.
        /// </summary>
        private void CleanUpCommands()
        {
            CatSLClickedCommand = null;
            CatTextChangedCommand = null;
            SelTextChangedCommand = null;
            PriceNoteSEClickedCommand = null;
            EditTagsLinkClickedCommand = null;
        }

        internal event ShowPriceNoteSLDelegate ShowPriceNoteSL;
        internal event ShowTagDialogDelegate ShowTagDialog;
        /// <summary>
        /// Starts true, so the form opens in line-item mode.
        /// </summary>
        bool _isLineItemChecked = true;
        private CalcBoxModel _calcBoxModel;
        private RtfEditorModel _rtfEditor;
        private string _rtfText;

        #region MVVM Bindings

        // Event to let the View know a property has changed
        internal new event OnChangedDelegate PropertyChanged;

        #endregion

        /// <summary>
        /// Adding creates a new row on save. Editing replaces _editingRow.
        /// </summary>
        enum State { Adding, Editing }
    }
}
