/*
 * Typed wrappers over XML elements that hold a work order's data; each simple property reads or
 * writes one attribute, named by a static tag, through the inherited Read and Write helpers.
 * WorkOrderProjDoc exposes a WorkOrderInfoDoc, which exposes setup values, estimate attributes,
 * room notes, page states and print options. Estimate attributes hold a category container and
 * selected divisions, and each category holds summary items that Add keeps in ascending SumRefID
 * order. Child wrappers are built on first access with the owner as parent and cached in a field,
 * and DestroySubElements drops those caches so the next access builds new ones. Setters of child
 * properties pass the value to Assign on that cached child instead of replacing the field.
 */
using System.Diagnostics.CodeAnalysis;
using Core.Sys;
using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.Contact;

namespace Ixrerio.Data.WorkOrderDoc
{
    /// <summary>
    /// Estimate-level settings: grouping choices, repaired-by filters, whether filters were
    /// applied, and original totals and addon values, plus the categories and selected divisions
    /// children.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class EstAttributesDoc : XactDoc
    {
        /// <summary>
        /// Element tag for this class; EleTag returns it, and the default and parent constructors
        /// pass it to the base.
        /// </summary>
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("EST_ATTRIBUTES");
 
        internal static readonly XMLTag ATTR_MARKED_GROUPING = XMLTagStrings.GetTag("markedGrouping");
        internal static readonly XMLTag ATTR_ALL_GROUPING = XMLTagStrings.GetTag("allGrouping");
        internal static readonly XMLTag ATTR_INCLUDE_RB_CONTRACTOR = XMLTagStrings.GetTag("includeRBContractor");
        internal static readonly XMLTag ATTR_INCLUDE_RB_HOMEOWNER = XMLTagStrings.GetTag("includeRBHomeowner");
        internal static readonly XMLTag ATTR_FILTERS_APPLIED = XMLTagStrings.GetTag("filtersApplied");
        internal static readonly XMLTag ATTR_ORIG_ITEMS_TOTAL_OP = XMLTagStrings.GetTag("origItemsTotalOP");
        internal static readonly XMLTag ATTR_ORIG_ITEMS_TOTAL_NON_OP = XMLTagStrings.GetTag("origItemsTotalNonOP");
        internal static readonly XMLTag ATTR_ORIG_BSC = XMLTagStrings.GetTag("origBSC");
        internal static readonly XMLTag ATTR_ORIG_ADDON1 = XMLTagStrings.GetTag("origAddon1");
        internal static readonly XMLTag ATTR_ORIG_ADDON2 = XMLTagStrings.GetTag("origAddon2");

        /// <summary>
        /// Cached child wrappers, created on first access to Categories or SelectedDivisions and
        /// set back to null by DestroySubElements.
        /// </summary>
        private WorkOrderCatsDoc _catsDoc;
        private SelectedDivisionsDoc _selectedDivs;

        public EstAttributesDoc() : base(TAG_NAME)
        {
        }

        public EstAttributesDoc(EstAttributesDoc peer) : base(peer)
        {
        }

        public EstAttributesDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Only forgets the cached wrappers; the next getter call constructs a new wrapper against
        /// this element.
        /// </summary>
        protected override void DestroySubElements()
        {
            _catsDoc = null;
            _selectedDivs = null;
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public WorkOrderCatsDoc Categories
        {
            get
            {
                // Because of lazy creation, reading Categories never yields null; the wrapper is
                // built with this as parent and reused on later reads.
                if (_catsDoc == null)
                    _catsDoc = new WorkOrderCatsDoc(this);
                return _catsDoc;
            }
            // The setter goes through the getter, so a cached wrapper exists first, and the
            // incoming value is handed to its Assign; the field itself is never replaced by value.
            set { Categories.Assign(value); }
        }
        
        public SelectedDivisionsDoc SelectedDivisions
        {
            get
            {
                // Same lazy pattern as Categories: built once with this as parent, reused until
                // DestroySubElements clears it.
                if (_selectedDivs == null)
                    _selectedDivs = new SelectedDivisionsDoc(this);
                return _selectedDivs;
            }
            set { SelectedDivisions.Assign(value); }
        }

        public string MarkedGrouping
        {
            get { return ReadString(ATTR_MARKED_GROUPING); }
            set { Write(ATTR_MARKED_GROUPING, value); }
        }

        public bool AllGrouping
        {
            get { return ReadBool(ATTR_ALL_GROUPING); }
            set { Write(ATTR_ALL_GROUPING, value); }
        }

        public bool IncludeRepairedByContractor
        {
            get { return ReadBool(ATTR_INCLUDE_RB_CONTRACTOR); }
            set { Write(ATTR_INCLUDE_RB_CONTRACTOR, value); }
        }

        public bool IncludeRepairedByHomeowner
        {
            get { return ReadBool(ATTR_INCLUDE_RB_HOMEOWNER); }
            set { Write(ATTR_INCLUDE_RB_HOMEOWNER, value); }
        }

        public bool FiltersApplied
        {
            get { return ReadBool(ATTR_FILTERS_APPLIED); }
            set { Write(ATTR_FILTERS_APPLIED, value); }
        }

        public double OrigItemsTotalOP
        {
            get { return ReadDouble(ATTR_ORIG_ITEMS_TOTAL_OP); }
            set { Write(ATTR_ORIG_ITEMS_TOTAL_OP, value); }
        }

        public double OrigItemsTotalNonOP
        {
            get { return ReadDouble(ATTR_ORIG_ITEMS_TOTAL_NON_OP); }
            set { Write(ATTR_ORIG_ITEMS_TOTAL_NON_OP, value); }
        }

        /// <summary>
        /// The property name differs from the stored attribute name origBSC; the tag decides what
        /// is read and written, so renaming the property leaves stored data unaffected.
        /// </summary>
        public double OrigLaborMinimums
        {
            get { return ReadDouble(ATTR_ORIG_BSC); }
            set { Write(ATTR_ORIG_BSC, value); }
        }

        public double OrigAddon1
        {
            get { return ReadDouble(ATTR_ORIG_ADDON1); }
            set { Write(ATTR_ORIG_ADDON1, value); }
        }

        public double OrigAddon2
        {
            get { return ReadDouble(ATTR_ORIG_ADDON2); }
            set { Write(ATTR_ORIG_ADDON2, value); }
        }
    }

    /// <summary>
    /// Flags for which cost divisions are selected, one boolean attribute each, with All as its own
    /// flag; nothing here keeps All consistent with the individual flags.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class SelectedDivisionsDoc : XactDoc
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SELECTED_DIVISIONS");

        internal static readonly XMLTag ATTR_ALL = XMLTagStrings.GetTag("all");
        internal static readonly XMLTag ATTR_LABOR_WAGE = XMLTagStrings.GetTag("laborWage");
        internal static readonly XMLTag ATTR_LABOR_BURDEN = XMLTagStrings.GetTag("laborBurden");
        internal static readonly XMLTag ATTR_LABOR_OVERHEAD = XMLTagStrings.GetTag("laborOverhead");
        internal static readonly XMLTag ATTR_MATERIAL = XMLTagStrings.GetTag("material");
        internal static readonly XMLTag ATTR_EQUIPMENT = XMLTagStrings.GetTag("equipment");
        internal static readonly XMLTag ATTR_MARKET_COND = XMLTagStrings.GetTag("marketCond");

        public SelectedDivisionsDoc() : base(TAG_NAME)
        {
        }

        public SelectedDivisionsDoc(SelectedDivisionsDoc peer) : base(peer)
        {
        }

        public SelectedDivisionsDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }


        public bool All
        {
            get { return ReadBool(ATTR_ALL); }
            set { Write(ATTR_ALL, value); }
        }

        public bool LaborWage
        {
            get { return ReadBool(ATTR_LABOR_WAGE); }
            set { Write(ATTR_LABOR_WAGE, value); }
        }

        public bool LaborBurden
        {
            get { return ReadBool(ATTR_LABOR_BURDEN); }
            set { Write(ATTR_LABOR_BURDEN, value); }
        }

        public bool LaborOverhead
        {
            get { return ReadBool(ATTR_LABOR_OVERHEAD); }
            set { Write(ATTR_LABOR_OVERHEAD, value); }
        }

        public bool Material
        {
            get { return ReadBool(ATTR_MATERIAL); }
            set { Write(ATTR_MATERIAL, value); }
        }

        public bool Equipment
        {
            get { return ReadBool(ATTR_EQUIPMENT); }
            set { Write(ATTR_EQUIPMENT, value); }
        }

        public bool MarketCond
        {
            get { return ReadBool(ATTR_MARKET_COND); }
            set { Write(ATTR_MARKET_COND, value); }
        }
    }
    
    /// <summary>
    /// Container of WorkOrderCatDoc children with its own Blank flag, adding a two-level lookup and
    /// a bulk reset on top of the inherited container.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class WorkOrderCatsDoc : XactDocContainer<WorkOrderCatDoc>
    {
        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("WORK_ORDER_CATS");
        internal static readonly XMLTag ATTR_BLANK = XMLTagStrings.GetTag("blank");

        public WorkOrderCatsDoc() : base(TAG_NAME)
        {
        }

        public WorkOrderCatsDoc(WorkOrderCatsDoc peer) : base(peer)
        {
        }

        public WorkOrderCatsDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// Uses the same attribute name as WorkOrderCatDoc.Blank but is stored on the container
        /// element, so the two flags are independent.
        /// </summary>
        public bool Blank
        {
            get { return ReadBool(ATTR_BLANK); }
            set { Write(ATTR_BLANK, value); }
        }

        /// <summary>
        /// Finds the category by catCode through the inherited Get, then the summary item by
        /// sumRefID. A miss at either level returns false with woSumItemDoc null. That differs from
        /// WorkOrderCatDoc.Get, which leaves a new detached item on a miss, so callers of this
        /// overload must check for null.
        /// </summary>
        public bool Get(string catCode, int sumRefID, out WorkOrderSumItemDoc woSumItemDoc)
        {
            WorkOrderCatDoc woCatDoc;
            if (Get(catCode, out woCatDoc) && woCatDoc.Get(sumRefID, out woSumItemDoc))
                return true;
            // Reached on a category miss, where the short-circuit left the out value unassigned,
            // and on an item miss, where it overwrites the placeholder from WorkOrderCatDoc.Get.
            woSumItemDoc = null;
            return false;
        }

        /// <summary>
        /// Keeps every category element along with its code, description, percent, note and blank
        /// flag. It clears only the lump-sum flag, the three totals and all summary items. For
        /// example, a category with Total 500 and three items ends with Total 0 and no items but
        /// the same Code.
        /// </summary>
        public void ResetCategories()
        {
            foreach (WorkOrderCatDoc woCatDoc in this)
            {
                woCatDoc.IsLumpSum = false;
                woCatDoc.Total = 0;
                woCatDoc.OrigTotalOP = 0;
                woCatDoc.OrigTotalNonOP = 0;
                woCatDoc.RemoveAllSumItems();
            }
        }
    }
    
    /// <summary>
    /// One work order category, keyed by Code through GetKey, that carries totals, a percent, a
    /// note and a list of WorkOrderSumItemDoc children ordered by SumRefID.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class WorkOrderCatDoc : XactDocContained
    {
        public const double DEFAULT_PERCENTAGE = 100;

        internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("WORK_ORDER_CAT");
        internal static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
        internal static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
        internal static readonly XMLTag ATTR_IS_LUMP_SUM = XMLTagStrings.GetTag("isLumpSum");
        internal static readonly XMLTag ATTR_TOTAL = XMLTagStrings.GetTag("total");
        internal static readonly XMLTag ATTR_ORIG_TOTAL_OP = XMLTagStrings.GetTag("origTotalOP");
        internal static readonly XMLTag ATTR_ORIG_TOTAL_NON_OP = XMLTagStrings.GetTag("origTotalNonOP");
        internal static readonly XMLTag ATTR_PERCENT = XMLTagStrings.GetTag("percent");
        internal static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("note");
        internal static readonly XMLTag ATTR_BLANK = XMLTagStrings.GetTag("blank");

        public WorkOrderCatDoc() : base(TAG_NAME)
        {
        }

        public WorkOrderCatDoc(WorkOrderCatDoc peer) : base(peer)
        {
        }

        public override string GetKey()
        {
            return Code;
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public bool Blank
        {
            get { return ReadBool(ATTR_BLANK); }
            set { Write(ATTR_BLANK, value); }
        }

        public string Code
        {
            get { return ReadString(ATTR_CODE); }
            set { Write(ATTR_CODE, value); }
        }

        public string Desc
        {
            get { return ReadString(ATTR_DESC); }
            set { Write(ATTR_DESC, value); }
        }

        public bool IsLumpSum
        {
            get { return ReadBool(ATTR_IS_LUMP_SUM); }
            set { Write(ATTR_IS_LUMP_SUM, value); }
        }

        public double OrigTotalOP
        {
            get { return ReadDouble(ATTR_ORIG_TOTAL_OP); }
            set { Write(ATTR_ORIG_TOTAL_OP, value); }
        }

        public double OrigTotalNonOP
        {
            get { return ReadDouble(ATTR_ORIG_TOTAL_NON_OP); }
            set { Write(ATTR_ORIG_TOTAL_NON_OP, value); }
        }

        public double Total
        {
            get { return ReadDouble(ATTR_TOTAL); }
            set { Write(ATTR_TOTAL, value); }
        }

        public double Percent
        {
            get { return ReadDouble(ATTR_PERCENT); }
            set { Write(ATTR_PERCENT, value); }
        }

        public string Note
        {
            // Stored through the editor-text helpers rather than plain ReadString and Write.
            get { return ReadEditorText(ATTR_NOTE); }
            set { WriteEditorText(ATTR_NOTE, value); }
        }

        // sorted in forward order
        public void Add(WorkOrderSumItemDoc wosumItem)
        {
            // An empty wrapper used as a cursor: GetFirstChild and GetNextChild bind it to each
            // existing child in turn, and GetNextChild takes it as both the current child and the
            // target.
            WorkOrderSumItemDoc woSumItemDoc = new WorkOrderSumItemDoc();
            // Read once before the loop; each child's id is compared against this value.
            int newSumRef = wosumItem.SumRefID;
            if (GetFirstChild(woSumItemDoc))
            {
                do
                {
                    int iref = woSumItemDoc.SumRefID;
                    // Checked arithmetic throws OverflowException instead of wrapping when the
                    // difference leaves the int range, for example an existing id of int.MinValue
                    // against a new id of 1. Only the sign of i is used.
                    int i = checked(iref - newSumRef);
                    // Equal ids mean replacement: the new item is inserted before the old one,
                    // which is then removed, so the new item takes the old position. With children
                    // 2, 5, 9, adding a new 5 leaves 2, 5, 9 with the new element in the middle.
                    if (i == 0)
                    {
                        AddChildBefore(woSumItemDoc, wosumItem);
                        RemoveChild(woSumItemDoc, null);
                        return;
                    }
                    // The first child with a larger id marks the insertion point: with 2, 5, 9,
                    // adding 7 gives 2, 5, 7, 9. The order holds only if the children were already
                    // sorted, because the scan stops at the first larger id.
                    if (i > 0)
                    {
                        AddChildBefore(woSumItemDoc, wosumItem);
                        return;
                    }
                } while (GetNextChild(woSumItemDoc, woSumItemDoc));
            }
            // Reached when there are no children or every id is smaller; for example, adding 12 to
            // 2, 5, 9 appends it at the end.
            AppendChild(wosumItem);
        }

        /// <summary>
        /// Removes the first item whose SumRefID matches; if none matches, nothing changes.
        /// </summary>
        public void Remove(int sumRefID)
        {
            WorkOrderSumItemDoc woSumItemDoc;
            if (Get(sumRefID, out woSumItemDoc)) 
            {
				Remove(woSumItemDoc);
            }
        }
        
        public void Remove(WorkOrderSumItemDoc doc)
        {
            RemoveChild(doc, null);
        }
        
        public void RemoveAllSumItems()
        {
			// Bulk removal selected by the summary item tag; ResetCategories relies on it to empty
			// each category.
			RemoveChildrenCheckTag(WorkOrderSumItemDoc.TAG_NAME);
        }
        
        /// <summary>
        /// Scans linearly from the first child comparing SumRefID and returns the first match, so
        /// with duplicate ids the earlier one wins.
        /// </summary>
        public bool Get(int sumRefID, out WorkOrderSumItemDoc doc)
        {
            if (GetFirst(out doc))
            {
                do
                {
                    if (doc.SumRefID == sumRefID)
                        return true;
                } while (GetNext(ref doc));
            }
            // On a miss, the out value is a new detached item rather than null, so callers can
            // read it without a null check but must use the return value to tell a hit from a
            // miss.
            doc = new WorkOrderSumItemDoc();
            return false;
        }

        /// <summary>
        /// Returns false and a null doc for a category with no children; the new wrapper is handed
        /// out only after GetFirstChild has bound it.
        /// </summary>
        public bool GetFirst(out WorkOrderSumItemDoc doc)
        {
            WorkOrderSumItemDoc newDoc = new WorkOrderSumItemDoc();

            if (GetFirstChild(newDoc))
            {
                doc = newDoc;
                return true;
            }
            doc = null;
            return false;
        }
        
        /// <summary>
        /// Each call allocates its own wrapper, so the returned nextDoc is a different object from
        /// doc, and doc still refers to its element.
        /// </summary>
        public bool GetNext(WorkOrderSumItemDoc doc, out WorkOrderSumItemDoc nextDoc)
        {
            WorkOrderSumItemDoc newDoc = new WorkOrderSumItemDoc();

            if (GetNextChild(doc, newDoc))
            {
                nextDoc = newDoc;
                return true;
            }
            nextDoc = null;
            return false;
        }
        
        /// <summary>
        /// Passes doc as both the current item and the output, so the caller's variable advances in
        /// place; at the end it becomes null and false is returned, which ends the loop in Get.
        /// </summary>
        public bool GetNext(ref WorkOrderSumItemDoc doc)
        {
            return GetNext(doc, out doc);
        }
        
		/// <summary>
		/// Returns false and changes nothing when oldSumID is absent. Otherwise it builds a new
		/// item from the found one through the peer constructor before removing the original, sets
		/// newSumID on it, and re-inserts it with Add so it lands in sorted position. If newSumID
		/// already exists, Add replaces that item. Example: with 2, 5, 9, changing 2 to 7 gives 5,
		/// 7, 9.
		/// </summary>
		public bool ChangeSumItemID(int oldSumID, int newSumID)
		{
            WorkOrderSumItemDoc doc;
            if (Get(oldSumID, out doc))
            {
                WorkOrderSumItemDoc newDoc = new WorkOrderSumItemDoc(doc);
                Remove(doc);
                newDoc.SumRefID = newSumID;
                Add(newDoc);
                return true;
            }
            return false;
		}
    }
     
    /// <summary>
    /// One summary item under a category, identified by SumRefID, with soft costs, a price note, a
    /// deleted flag and an OP flag.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class WorkOrderSumItemDoc : XactDoc
    {
        internal static readonly XMLTag TAG_NAME =
           XMLTagStrings.GetTag("WORK_ORDER_SUM_ITEM");
        private static readonly XMLTag ATTR_SUM_REF_ID = XMLTagStrings.GetTag("sumRefID");
        private static readonly XMLTag ATTR_ORIGINAL_SOFT_COSTS = XMLTagStrings.GetTag("originalSoftCosts");
        private static readonly XMLTag ATTR_NON_OP = XMLTagStrings.GetTag("nonOP");
        private static readonly XMLTag ATTR_PRICE_NOTE = XMLTagStrings.GetTag("priceNote");
        private static readonly XMLTag ATTR_DELETED = XMLTagStrings.GetTag("deleted");

        public WorkOrderSumItemDoc() : base(TAG_NAME)
        {
        }

        public WorkOrderSumItemDoc(WorkOrderSumItemDoc peer) : base(peer)
        {
        }

        public WorkOrderSumItemDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        /// <summary>
        /// The ordering and lookup key within a category; Add, Get, Remove and ChangeSumItemID all
        /// compare on it.
        /// </summary>
        public int SumRefID
        {
            get { return ReadInt(ATTR_SUM_REF_ID); }
            set { Write(ATTR_SUM_REF_ID, value); }
        }
        
        public double OriginalSoftCosts
        {
            get { return ReadDouble(ATTR_ORIGINAL_SOFT_COSTS); }
            set { Write(ATTR_ORIGINAL_SOFT_COSTS, value); }
        }
        
        /// <summary>
        /// Stored inverted as the nonOP attribute: setting OPable true writes nonOP false, and
        /// reading negates what ReadBool returns.
        /// </summary>
        public bool OPable {
            get { return !ReadBool(ATTR_NON_OP); }
            set { Write(ATTR_NON_OP, !value); }
        }
        
        public string PriceNote {
            get { return ReadString(ATTR_PRICE_NOTE); }
            set { Write(ATTR_PRICE_NOTE, value); }
        }
        
        public bool Deleted
        {
            get { return ReadBool(ATTR_DELETED); }
            set { Write(ATTR_DELETED, value); }
        }
    }
    
    /// <summary>
    /// A project document variant that adds a lazily created WorkOrderInfoDoc child on top of
    /// ProjectDoc.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class WorkOrderProjDoc : ProjectDoc 
    {
        private WorkOrderInfoDoc _workOrderInfo;

        public WorkOrderProjDoc()
        {
        }

        public WorkOrderProjDoc(WorkOrderProjDoc peer) : base(peer)
        {
        }

        /// <summary>
        /// Clears its own cache and then lets ProjectDoc run its own cleanup.
        /// </summary>
        protected override void DestroySubElements()
        {
            _workOrderInfo = null;

            base.DestroySubElements();
        }

		/// <summary>
		/// Reports true unconditionally in place of the ProjectDoc check.
		/// </summary>
		protected override bool CheckConvert()
		{
			return true;
		}

        public WorkOrderInfoDoc WorkOrderInfo
        {
            get { 
                // Built once with this project as parent and reused, so the getter never returns
                // null.
                if (_workOrderInfo == null)
                    _workOrderInfo = new WorkOrderInfoDoc(this);
                return _workOrderInfo; 
            }
            set { WorkOrderInfo.Assign(value); }
        }
    }
    
    /// <summary>
    /// Holds a single note attribute, read and written through the editor-text helpers, like the
    /// category Note and JobInstructions.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class DefaultNoteDoc : XactDoc
    {
        internal static readonly XMLTag TAG_NAME =
           XMLTagStrings.GetTag("DEFAULT_NOTE");

        internal static readonly XMLTag ATTR_NOTE = XMLTagStrings.GetTag("note");

        public DefaultNoteDoc() : base(TAG_NAME)
        {
        }

        public DefaultNoteDoc(DefaultNoteDoc peer) : base(peer)
        {
        }

        public DefaultNoteDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        public string Note
        {
            get { return ReadEditorText(ATTR_NOTE); }
            set { WriteEditorText(ATTR_NOTE, value); }
        }
    }
    
    /// <summary>
    /// Layout state: the stored writer window info and two integer heights.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class WorkOrderUIInfoDoc : XactDoc
    {
        internal static readonly XMLTag TAG_NAME =
          XMLTagStrings.GetTag("WORK_ORDER_UI_INFO");

        internal static readonly XMLTag ATTR_WRITER_INFO =
            XMLTagStrings.GetTag("writerFormInfo");

        internal static readonly XMLTag ATTR_CAT_NOTES_SL_HEIGHT = 
            XMLTagStrings.GetTag("catNotesSLHeight");

        internal static readonly XMLTag ATTR_ROOM_NOTES_TREE_HEIGHT =
            XMLTagStrings.GetTag("roomNotesTreeHeight");

        public WorkOrderUIInfoDoc() : base(TAG_NAME)
        {
        }

        public WorkOrderUIInfoDoc(WorkOrderUIInfoDoc peer) : base(peer)
        {
        }

        public WorkOrderUIInfoDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        public WindowInfo WriterFormInfo
        {
            // Read with the dedicated ReadWindowInfo helper and written through the general Write
            // overload.
            get { return ReadWindowInfo(ATTR_WRITER_INFO); }
            set { Write(ATTR_WRITER_INFO, value); }
        }

        public int CatNotesSLHeight
        {
            get { return ReadInt(ATTR_CAT_NOTES_SL_HEIGHT); }
            set { Write(ATTR_CAT_NOTES_SL_HEIGHT, value); }
        }

        public int RoomNotesTreeHeight
        {
            get { return ReadInt(ATTR_ROOM_NOTES_TREE_HEIGHT); }
            set { Write(ATTR_ROOM_NOTES_TREE_HEIGHT, value); }
        }
    }
    
    /// <summary>
    /// The work order data under the project: a name attribute plus five lazily created children,
    /// each cached in its own field.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class WorkOrderInfoDoc : XactDoc
    {
        internal static readonly XMLTag TAG_NAME =
            XMLTagStrings.GetTag("WORK_ORDER_INFO");
        
        internal static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
        
        private SetupInfoDoc _setupDoc;
		private EstAttributesDoc _estAttributesDoc;
		private RoomNotesDoc _roomNotesDoc;
        private PageStatesDoc _pageStatesDoc;
        private WorkOrderPrintOptionsDoc _printOptionDoc;

        public WorkOrderInfoDoc() : base(TAG_NAME)
        {
        }

        public WorkOrderInfoDoc(WorkOrderInfoDoc peer) : base(peer)
        {
        }

        public WorkOrderInfoDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        /// <summary>
        /// Clears all five caches together; a getter called afterwards builds a new wrapper against
        /// this element.
        /// </summary>
        protected override void DestroySubElements()
        {
			_setupDoc = null;
			_estAttributesDoc = null;
			_roomNotesDoc = null;
            _pageStatesDoc = null;
            _printOptionDoc = null;
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public SetupInfoDoc SetupInfo
        {
            get
            {
                if (_setupDoc == null)
                    _setupDoc = new SetupInfoDoc(this);
                return _setupDoc;
            }
            // Like the other child setters, it assigns into the cached wrapper that the getter
            // creates, and does not swap the field.
            set { SetupInfo.Assign(value); }
        }
        public EstAttributesDoc EstAttributes
        {
            get
            {
                if (_estAttributesDoc == null)
                    _estAttributesDoc = new EstAttributesDoc(this);
                return _estAttributesDoc;
            }
            set { EstAttributes.Assign(value); }
        }

		public RoomNotesDoc RoomNotes
		{
			get
			{
				if (_roomNotesDoc == null)
					_roomNotesDoc = new RoomNotesDoc(this);
				return _roomNotesDoc;
			}
			set { RoomNotes.Assign(value); }
		}

		public PageStatesDoc PageStates
		{
			get
			{
				if (_pageStatesDoc == null)
					_pageStatesDoc = new PageStatesDoc(this);
				return _pageStatesDoc;
			}
			set { PageStates.Assign(value); }
		}

        public WorkOrderPrintOptionsDoc PrintOptions
        {
            get
            {
                if (_printOptionDoc == null)
                    _printOptionDoc = new WorkOrderPrintOptionsDoc(this);
                return _printOptionDoc;
            }
            set { PrintOptions.Assign(value); }
        }

        public string Name
        {
            get { return ReadString(ATTR_NAME); }
            set { Write(ATTR_NAME, value); }
        }
    }
    
    /// <summary>
    /// Setup values for pricing and the job (addon values, margin and cumulative OP flags, labor
    /// minimums, taxes, job text), plus contractor, job address and category addon children.
    /// </summary>
    [ClassCertified(NoMonetaryCalculations = true)]
    public class SetupInfoDoc : XactDoc
    {
        internal static readonly XMLTag TAG_NAME =
            XMLTagStrings.GetTag("SETUP_INFO");   
            
        internal static readonly XMLTag ATTR_ADDON1 = XMLTagStrings.GetTag("addon1");
        internal static readonly XMLTag ATTR_ADDON2 = XMLTagStrings.GetTag("addon2");
        internal static readonly XMLTag ATTR_CUM_OP = XMLTagStrings.GetTag("cumulativeOP");
        internal static readonly XMLTag ATTR_IS_MARGIN = XMLTagStrings.GetTag("isMargin");
        internal static readonly XMLTag ATTR_BSC = XMLTagStrings.GetTag("baseServiceCharges");
        internal static readonly XMLTag ATTR_TAXES = XMLTagStrings.GetTag("taxes");
        internal static readonly XMLTag ATTR_JOB_INSTRUCTIONS = 
            XMLTagStrings.GetTag("jobInstructions");
        internal static readonly XMLTag ATTR_JOB_NAME = XMLTagStrings.GetTag("jobName");
        
        private ContractorDoc _contractorDoc;
		private AddressDoc _jobAddressDoc;
        private CategoryAddonsDoc _catAddonsDoc;

        public SetupInfoDoc() : base(TAG_NAME)
        {
        }

        public SetupInfoDoc(SetupInfoDoc peer) : base(peer)
        {
        }

        public SetupInfoDoc(XactDoc parent)
            : base(parent, TAG_NAME)
        {
        }

        protected override void DestroySubElements()
        {
            _contractorDoc = null;
			_jobAddressDoc = null;
            _catAddonsDoc = null;
        }

        protected override XMLTag EleTag
        {
            get { return TAG_NAME; }
        }

        public double Addon1
        {
            get { return ReadDouble(ATTR_ADDON1); }
            set { Write(ATTR_ADDON1, value); }
        }

        public double Addon2
        {
            get { return ReadDouble(ATTR_ADDON2); }
            set { Write(ATTR_ADDON2, value); }
        }

        public bool IsMargin
        {
            get { return ReadBool(ATTR_IS_MARGIN); }
            set { Write(ATTR_IS_MARGIN, value); }
        }

        public bool CumulativeOP
        {
            get { return ReadBool(ATTR_CUM_OP); }
            set { Write(ATTR_CUM_OP, value); }
        }

        /// <summary>
        /// Stored under the baseServiceCharges attribute even though the property is named
        /// LaborMinimums; the tag, not the property name, sets what is persisted.
        /// </summary>
        public double LaborMinimums
        {
            get { return ReadDouble(ATTR_BSC); }
            set { Write(ATTR_BSC, value); }
        }

        public double Taxes
        {
            get { return ReadDouble(ATTR_TAXES); }
            set { Write(ATTR_TAXES, value); }
        }
        
        public string JobInstructions
        {
            get { return ReadEditorText(ATTR_JOB_INSTRUCTIONS); }
            set { WriteEditorText(ATTR_JOB_INSTRUCTIONS, value); }
        }
        
        public string JobName
        {
            get { return ReadString(ATTR_JOB_NAME); }
            set { Write(ATTR_JOB_NAME, value); }
        }

        /// <summary>
        /// The getter never returns null: it builds a ContractorDoc with this as parent on first
        /// use and reuses it, and the setter assigns into that cached instance.
        /// </summary>
        public ContractorDoc Contractor
        {
            [NotNull]
            get
            {
                if (_contractorDoc == null)
                    _contractorDoc = new ContractorDoc(this);
                return _contractorDoc;
            }
            [NotNull]
            set { Contractor.Assign(value); }
        }
        
		public AddressDoc JobAddress
		{
			[NotNull]
			get
			{
                // Same lazy creation as Contractor: the AddressDoc is parented to this setup
                // element and reused until DestroySubElements clears it.
                if (_jobAddressDoc == null)
                    _jobAddressDoc = new AddressDoc(this);
				return _jobAddressDoc;
			}
			[NotNull]
			set { JobAddress.Assign(value); }
		}
        
        public CategoryAddonsDoc CategoryAddons
        {
            [NotNull]
            get
            {
                if (_catAddonsDoc == null)
                    _catAddonsDoc = new CategoryAddonsDoc(this);
                return _catAddonsDoc;
            }
            [NotNull]
            set { CategoryAddons.Assign(value); }
        }
    }
}
