/*
 * Abstract user control listing addition rows (AdditionItem) stacked in an inner panel, with an
 * add link below the last row. Call Initialize with the data and writer first, then LoadData.
 * LoadData runs the subclass hooks SetupStoriesSelection and SetupDefaults, builds one row per
 * stored addition, or a single default row when there are none, and sets the enabled state from
 * the writer. ValidateAdditions marks error icons per row and shows one combined warning. SaveData
 * clears the stored additions and writes one entry per row. ItemsEdited feeds the host dialog's
 * close prompt.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Core.Sys;
using Core.UI;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XVRes;

namespace XV.UI
{
    /// <summary>
    /// Mutable result passed to name-change handlers. The handler clears _changeAllowed and sets
    /// _errorMessage to veto a name. By default the name is allowed with an empty message.
    /// </summary>
    public class AdditionNameChangedEventArgs : System.EventArgs 
    {
        public  string _newName;
        public  string _errorMessage;
        public  bool _changeAllowed;
        public AdditionNameChangedEventArgs(string newName) 
        {
            _newName = newName;
            _errorMessage = "";
            _changeAllowed = true;
        }
    }

    public abstract class AdditionsSection : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Pixel gaps used by RepositionItems: a top margin before the first row and a gap after
        /// each row and after the link.
        /// </summary>
        private const int BORDER_WIDTH = 10;
        private const int BETWEEN_ITEMS_SPACE = 5;
        private System.Windows.Forms.LinkLabel _lnkAdd;
        private System.Collections.Generic.List<AdditionItem> _additionItems;
        private System.Windows.Forms.Panel _pnlInner;

        private StoryData[] _storiesSelections;
        private AdditionItemData _defaultInitData;
        /// <summary>
        /// Zero means no maximum has been set. The first AddItem replaces it with the current year.
        /// </summary>
        private int _maxYear;
        private bool _isReadOnly;
        private int _homeYearBuilt;
        /// <summary>
        /// Sticky flag. It is never reset to false once set.
        /// </summary>
        private bool _itemsEdited = false;
        private XVData _pXVData;
        private XVWriter _pXVWrit;

        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Used as each row's MinimumYear and as the lower bound in ValidateAdditionsBase. The
        /// calcable value is only passed on to rows.
        /// </summary>
        private int _minYearAbsolute = 1600;
        private int _minYearCalcable = 1850;

		public AdditionsSection()
		{
            this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
            this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			LanguageReplacer.Replace("XV.UI.AdditionsSection",this);
            _additionItems = new System.Collections.Generic.List<AdditionItem>();
            // Overrides the link text that the designer and LanguageReplacer set.
            _lnkAdd.Text = XVRS.CLICK_HERE_TO_ADD_ANOTHER_ADDITION;
		}

        protected abstract void SetupStoriesSelection();
        protected abstract void SetupDefaults();
        
        /// <summary>
        /// Both references are dereferenced by LoadData and SaveData, and _pXVData also by
        /// ValidateAdditions, so this call must come first.
        /// </summary>
        public void Initialize( XVData xvData, XVWriter xvWrit )
        {
            _pXVData = xvData;
            _pXVWrit = xvWrit;
        }


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this._lnkAdd = new System.Windows.Forms.LinkLabel();
            this._pnlInner = new System.Windows.Forms.Panel();
            this._pnlInner.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lnkAdd
            // 
            this._lnkAdd.Location = new System.Drawing.Point(40, 80);
            this._lnkAdd.Name = "_lnkAdd";
            this._lnkAdd.Size = new System.Drawing.Size(214, 24);
            this._lnkAdd.TabIndex = 1;
            this._lnkAdd.TabStop = true;
            this._lnkAdd.Text = "Click here to add another addition";
            this._lnkAdd.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this._lnkAdd_LinkClicked);
            // 
            // _pnlInner
            // 
            this._pnlInner.Controls.Add(this._lnkAdd);
            this._pnlInner.Location = new System.Drawing.Point(0, 0);
            this._pnlInner.Name = "_pnlInner";
            this._pnlInner.Size = new System.Drawing.Size(318, 112);
            this._pnlInner.TabIndex = 2;
            // 
            // AdditionsSection
            // 
            this.AutoScroll = true;
            this.Controls.Add(this._pnlInner);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "AdditionsSection";
            this.Size = new System.Drawing.Size(321, 160);
            this._pnlInner.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

        public StoryData[] AdditionStoriesSelections
        {
            get { return _storiesSelections; }
            set {_storiesSelections = value;}
        }

        public int HomeYearBuilt
        {
            get { return _homeYearBuilt; }
            set {_homeYearBuilt = value;}
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set {_isReadOnly = value;}
        }

        public int MinimumYearAbsolute
        {
            get { return _minYearAbsolute; }
            set { _minYearAbsolute = value; }
        }

        public int MinimumYearCalcable
        {
            get { return _minYearCalcable; }
            set { _minYearCalcable = value; }
        }

        public int MaximumYear
        {
            get { return _maxYear; }
            set { _maxYear = value; }
        }

        public bool ItemsEdited
        {
            get 
            {
                // Rows are scanned only while the flag is false. The first time any row reports
                // ItemEdited, the result is cached for all later reads.
                if(!_itemsEdited) 
                {
                    foreach(AdditionItem additionItem in _additionItems) 
                    {
                        if(additionItem.ItemEdited) 
                        {
                            _itemsEdited = true;
                        }
                    }
                }
                return _itemsEdited;
            }
        }

        private void _lnkAdd_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            AddItem(true);
            // Adding a row counts as an edit even before the new row is touched.
            _itemsEdited = true;
        }

        private void ItemSizeChanged(object sender, System.EventArgs e) 
        {
            RepositionItems();
        }

        private void ItemNameChanging(object sender, AdditionNameChangedEventArgs e) 
        {
            // Whitespace-only names such as "   " are rejected as blank.
            if(e._newName.Trim().Length == 0) 
            {
                e._changeAllowed = false;
                e._errorMessage = XVRS.BLANK_ADDITION_NAMES_ARE_NOT_ALLOWEDDOTNEWLINEPLEASE_ENTER_A_NAMEDOT;
                return;
            }

            // With true, a duplicate is reported only when a second row matching the name is
            // found. One matching row, such as the row being renamed, is allowed.
            if(CheckForDuplicateNames(e._newName, true)) 
            {
                e._changeAllowed = false;
                e._errorMessage = XVRS._0_IS_A_DUPLICATE_NAMEDOTNEWLINEPLEASE_ENTER_A_NON_DUPLICATE_NAMEDOT(e._newName);
            }
        }

        private void ItemDeleteLinkClicked(object sender, System.EventArgs e) 
        {
            _itemsEdited = true;
            AdditionItem additionItem = (AdditionItem) sender;
            // Detaches the resize and delete handlers, removes the row from both the list and the
            // panel, then re-lays out so later rows move up.
            additionItem.Resize -= new EventHandler(ItemSizeChanged);
            additionItem.AdditionItemDeleteClickedEvent -= new AdditionItemDeleteClickedEventHandler(ItemDeleteLinkClicked);
            _additionItems.Remove(additionItem);
            _pnlInner.Controls.Remove(additionItem);
            RepositionItems();
        }
        public  void LoadData()
        {
            using( WaitIndicator wi = new WaitIndicator() )
            {
                // The subclass hooks run first so that the stories choices and the defaults exist
                // before any AddItem uses them.
                SetupStoriesSelection();
                SetupDefaults();
                XVDoc xvDoc               = _pXVData.NewXVDoc;
                XVAdditionsDoc pAdditions = xvDoc.Additions;

                XVAdditionDoc pAdditionDoc = new XVAdditionDoc();

                // GetFirst and GetNext walk the stored additions. Each one becomes a row, with
                // Profile passed as the stories tag. An empty collection yields one default row.
                if (pAdditions.GetFirst(out pAdditionDoc))
                {
                    do
                    {
                        AddItem(pAdditionDoc.Name, pAdditionDoc.Year, pAdditionDoc.SF,
                                            pAdditionDoc.Profile);
                    } while (pAdditions.GetNext(ref pAdditionDoc));
                }
                else
                {
                    AddItem(true);
                }
                
                // SetEnabled also sets IsReadOnly, which the host dialog reads to choose its
                // buttons.
                if (_pXVWrit.IsReadOnly)
                {
                    SetEnabled(false);
                }
                else
                {
                    SetEnabled(true);
                }
            }
        }
        public  bool SaveData()
        {
            using( WaitIndicator wi = new WaitIndicator() )
            {
                XVDoc xvDoc               = _pXVData.NewXVDoc;
                XVAdditionsDoc pAdditions = xvDoc.Additions;
                XVDoc pXVDoc             = _pXVData.NewXVDoc;
                XVAdditionsDoc pXVAdditionsDoc = pXVDoc.Additions;

                // The count is captured once and index 0 is removed on each pass. For example, 3
                // entries give three removals, emptying the collection.
                int xCount = pXVAdditionsDoc.Count;
                for(int ix=0; ix < xCount; ix++)
                {
                    XVAdditionDoc deleterDoc = new XVAdditionDoc();
                    pXVAdditionsDoc.Get(0,out deleterDoc);
                    pXVAdditionsDoc.Remove(deleterDoc);
                }
                // A single untouched row (year 0, square footage 0, stories null) is treated as no
                // additions, so nothing is written after clearing.
                if(_additionItems.Count == 1 && IsAdditionItemEmpty(GetAdditionItem(0)))
                    return true;
                // Each row's data is mapped back to the same fields LoadData reads: SqFt to SF,
                // YearBuilt to Year, StoryTag to Profile.
                for(int iy=0;iy < _additionItems.Count;iy++)
                {
                    AdditionItemData itemData = GetAdditionItemData(iy);
                    XVAdditionDoc pXVAdditionDoc = new XVAdditionDoc();
                    pXVAdditionDoc.Name = itemData.Name;
                    pXVAdditionDoc.SF = itemData.SqFt;
                    pXVAdditionDoc.Year = itemData.YearBuilt;
                    pXVAdditionDoc.Profile = itemData.StoryTag;
                    pAdditions.Add(pXVAdditionDoc);
                } 
                return true;
           }
        }

        public bool ValidateAdditions() 
        {
            // Any per-row error stops here, before the total square footage check.
            if(!ValidateAdditionsBase()) 
            {
                return false;
            }

            // Check for abnormal sums of addition squarefootage.
            int sqFtSum = 0;

            for(int index = 0; index < _additionItems.Count; index++) 
            {
                AdditionItemData additionItemData = GetAdditionItemData(index);
                // For example, rows of 300 and 250 sum to 550. If UserDefinedTotalSF is 500, a
                // warning is shown but validation still returns true.
                sqFtSum += additionItemData.SqFt;
            }

            if(_pXVData.UserDefinedTotalSF < sqFtSum) 
            {
                MessageBoxOld.Warning(this, XVRS.SQUARE_FOOTAGE_DISCREPANCY_ERROR_MESSAGE);
            }
            return true;
        }

        private void RepositionItems() 
        {
            // Example: two rows 40 pixels high get tops of 10 and 55. The link then goes to 100,
            // and with a link height of 24 the panel height becomes 129. Tab indexes follow list
            // order, with the link last.
            int nextTop = BORDER_WIDTH;
            int nextTab = 0;
            foreach(AdditionItem additionItem in _additionItems) 
            {
                additionItem.Top = nextTop;
                additionItem.TabIndex = nextTab++;
                nextTop = additionItem.Bottom + BETWEEN_ITEMS_SPACE;
            }
            _lnkAdd.Top = nextTop;
            _lnkAdd.TabIndex = nextTab;

            _pnlInner.Height = _lnkAdd.Bottom + BETWEEN_ITEMS_SPACE;
        }

        private void AddItem(bool applyInitDefaults) 
        {
            string name;
            int yearBuilt;
            int sqFt;
            string stories;
            if(applyInitDefaults) 
            {
                // Values come from SetDefaultItemData. The other branch uses the generic resource
                // name with a zero year, zero square footage and empty stories.
                name = _defaultInitData.Name;
                yearBuilt = _defaultInitData.YearBuilt;
                sqFt = _defaultInitData.SqFt;
                stories = _defaultInitData.StoryTag;
            } 
            else 
            {
                name = XVRS.ADDITION;
                yearBuilt = 0;
                sqFt = 0;
                stories = "";
            }
			
			// The loop solves the duplication problem, but the name suffix numbers may become non-continuous
			// because the user may change the name.
            int suffix = 2;
            string nameTmp = name;
            // Uses false, so a single existing match counts as a clash. If "Addition" and
            // "Addition-2" both exist, the new row is named "Addition-3".
            while(CheckForDuplicateNames(nameTmp, false)) 
            {
                nameTmp = name + "-" + suffix++;
            }
            AddItem(nameTmp, yearBuilt, sqFt, stories);
        }

        private void AddItem(string name, int yearBuilt, int sqft, string stories) 
        {
            AdditionItem additionItem = new AdditionItem();

            additionItem.MinimumYear = MinimumYearAbsolute;
            int maxYear = MaximumYear;
            // The current year is stored back into MaximumYear so that later rows and
            // ValidateAdditionsBase share the same upper bound.
            if(maxYear == 0) 
            {
                maxYear = DateTime.Now.Year;
                MaximumYear = maxYear;
            }

            additionItem.MaxYear = maxYear;
            additionItem.MinimumYearCalcable = MinimumYearCalcable;
            additionItem.MinimumYear = MinimumYearAbsolute;
            
            additionItem.SetData(name, yearBuilt, sqft, 
                                 stories, _storiesSelections, HomeYearBuilt);
            _pnlInner.Controls.Add(additionItem);
            _additionItems.Add(additionItem);
            // Resize re-lays out the list, delete removes the row, and name changing can veto a
            // new name.
            additionItem.Resize += new System.EventHandler(ItemSizeChanged);
            additionItem.AdditionItemDeleteClickedEvent += new AdditionItemDeleteClickedEventHandler(ItemDeleteLinkClicked);
            additionItem.AdditionItemNameChangedEvent += new AdditionItemNameChangedEventHandler(ItemNameChanging);
            additionItem.ValidateYearBuilt();
            RepositionItems();
        }

        /// <summary>
        /// Counts rows whose name matches exactly (case-sensitive). With checkItemIsAdded false it
        /// returns true at the first match; with true it returns true only at the second.
        /// </summary>
        private bool CheckForDuplicateNames(string nameToCheck, bool checkItemIsAdded) 
        {
            int foundCount = 0;
            foreach(AdditionItem additionItem in _additionItems) 
            {
                if(additionItem.AdditionName == nameToCheck) 
                {
                    foundCount++;
                    if(checkItemIsAdded && foundCount == 2) 
                    {
                        return true;
                    }
                    if(!checkItemIsAdded && foundCount == 1) 
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        protected void SetDefaultItemData(string defName, int defYear, int defSqFt, string defProfileTag) 
        {
            _defaultInitData.Name = defName;
            _defaultInitData.YearBuilt = defYear;
            _defaultInitData.SqFt = defSqFt;
            _defaultInitData.StoryTag = defProfileTag;
        }

        public void SetEnabled(bool enabled) 
        {
            int count = _additionItems.Count;
            for(int index = 0; index < count; index ++) 
            {
                AdditionItem additionItem = _additionItems[index];
                additionItem.SetEnabled(enabled);
            }

            _lnkAdd.Enabled = enabled;
            // Keeps IsReadOnly in step with the rows and the link, so the host's button layout
            // matches.
            IsReadOnly = !enabled;
        }

        public AdditionItemData GetAdditionItemData(int additionIndex) 
        {
            // An out-of-range index gives a null row, so a new AdditionItemData is returned
            // instead.
            AdditionItem additionItem = GetAdditionItem(additionIndex);
            if(additionItem != null) 
            {
                return additionItem.GetAdditionItemData();
            }

            return new AdditionItemData();
        }

        public AdditionItem GetAdditionItem(int additionIndex) 
        {
            // Valid indexes are 0 to Count-1. Anything else returns null.
            if((additionIndex < _additionItems.Count) && (additionIndex >= 0))
            {
                return _additionItems[additionIndex];
            }
            return null;
        }

        public bool IsAdditionItemEmpty(AdditionItem additionItem) 
        {
            // All three conditions must hold. An empty-string stories value does not count as
            // empty here.
            return (additionItem.AdditionYearBuilt == 0 && additionItem.AdditionSqFt == 0 && 
                additionItem.AdditionStories == null);
        }

        public virtual bool ValidateAdditionsBase() 
        {
            bool yearFormatError = false;
            bool yearTooYoungError = false;
            bool sqFtError = false;
            bool storiesError = false;

            foreach(AdditionItem additionItem in _additionItems) 
            {
                AdditionItemData additionItemData = additionItem.GetAdditionItemData();
                // A year below HomeYearBuilt always takes the home-year message. For example, with
                // a minimum of 1600 and a home year of 1950, both 1500 and 1940 get that message.
                if( additionItemData.YearBuilt < MinimumYearAbsolute || 
                    additionItemData.YearBuilt > MaximumYear ||
                    additionItemData.YearBuilt < HomeYearBuilt) 
                {
                    if(additionItemData.YearBuilt < HomeYearBuilt) 
                    {
                        additionItem.SetYearBuiltErrorIconVisible( XVRS.YEAR_BUILT_MUST_BE_GREATER_THAN_THE_YEAR_THE_HOME_WAS_BUILT_0(HomeYearBuilt));
                        yearTooYoungError = true;
                    } 
                    else 
                    {
                        additionItem.SetYearBuiltErrorIconVisible(XVRS.YEAR_BUILT_IS_INVALIDDOT);
                        yearFormatError = true;
                    }
                } 
                else 
                {
                    // Empty text clears the row's year error.
                    additionItem.SetYearBuiltErrorIconVisible("");
                }

                // The valid range is 1 to 99999 inclusive.
                if(additionItemData.SqFt <= 0 || additionItemData.SqFt > 99999) 
                {
                    additionItem.SqFtErrorIconVisible = true;
                    sqFtError = true;
                } 
                else 
                {
                    additionItem.SqFtErrorIconVisible = false;
                }

                if(additionItemData.StoryTag == null || additionItemData.StoryTag.Length == 0) 
                {
                    additionItem.StoriesErrorIconVisible = true;
                    storiesError = true;
                } 
                else 
                {
                    additionItem.StoriesErrorIconVisible = false;
                }
            }

            // The message starts as null. Concatenating onto null treats it as empty, and each
            // error kind is appended at most once, however many rows fail.
            string message = null;
            if(yearFormatError)
                message += XVRS.YEAR_BUILT_MUST_BE_GREATER_THAN_0_AND_LESS_THAN_1DOTNEWLINE(MinimumYearAbsolute, MaximumYear);
            if(yearTooYoungError)
                message += XVRS.YEAR_BUILT_MUST_BE_GREATER_THAN_THE_YEAR_THE_HOME_WAS_BUILT_0DOTNEWLINE(HomeYearBuilt);
            if(sqFtError) 
                message += XVRS.SQUARE_FOOTAGE_MUST_BE_GREATER_THAN_0_AND_LESS_THAN_0DOTNEWLINE(99999);
            if(storiesError)
                message += XVRS.PLEASE_SELECT_THE_NUMBER_OF_STORIESDOTNEWLINE;

            // The warning is shown only if at least one error text was appended.
            if(message != null && message.Length > 1) 
            {
                message += XVRS.NEWLINEPLEASE_CORRECT_THE_MARKED_FIELDS_OR_DELETE_THE_ADDITIONDOT;
                MessageBoxOld.Warning(this, message);
            }
            // Returns false if any row failed any check. The error icons stay set on the failing
            // rows.
            return !(storiesError || sqFtError || yearFormatError || yearTooYoungError);
        }
    }
}
