/*
 * Wraps one XML element that stands for an item and holds a list of item-activation child
 * elements, with typed accessors over the element's attributes. Navigation fills a new
 * PTItemActDoc wrapper through the base child-traversal calls and reports success as a bool. The
 * get-first/get-next pair also drives the foreach enumerator, so the aggregate queries, the
 * non-empty searches and the money totals all walk the same ordered child list. Attribute
 * properties read and write through static tag fields that are resolved once per type. Coverage
 * lookups need CustomData to hold a ProjectDoc.
 */
using System;
using Core.Sys;
using Core.Data;
using Core.Data.Estimation;
using Ixrerio.Data.Res;
namespace Ixrerio.Data.ProjDoc
{
	/// <summary>
	/// Represents a single item in a single activation loss.
	/// </summary>
	public partial class PTItemDoc : XactDoc, System.Collections.IEnumerable, VelroFenDocGetFirst<PTItemActDoc>{
		/// <summary>
		/// The default constructor builds a detached element tagged PT_ITEM; the second attaches
		/// the new element under the given parent; the third wraps an existing peer element.
		/// </summary>
		public PTItemDoc(): base(TAG_NAME){}
		public PTItemDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME){}
		public PTItemDoc([NotNull] PTItemDoc peer) : base(peer){}

		#region Overrides
		protected override XMLTag EleTag{get{return TAG_NAME;}}
		#endregion

		#region Adding, removing, emptying & getting item activations.
		/// <summary>
		/// Appends at the end, so a newly added activation is the last one reached by GetNext.
		/// </summary>
		public void Add([NotNull] PTItemActDoc ItemActDoc)
		{
			AppendChild(ItemActDoc);
		}
		public void Remove(PTItemActDoc doc)
		{
			RemoveChild(doc); 
		}
		public void RemoveAll() { RemoveAllChildren(); }

		/// <summary>
		/// On failure the out parameter is set to null and not left as the unfilled wrapper, so
		/// callers can test either the bool or the reference.
		/// </summary>
		public bool GetFirst(out PTItemActDoc doc)
		{
			PTItemActDoc tempDoc = new PTItemActDoc();
			bool found = GetFirstChild(tempDoc);
			doc = found ? tempDoc : null;
			return found;
		}
		/// <summary>
		/// The result is a new wrapper, so the input doc is left untouched.
		/// </summary>
		public bool GetNext([NotNull] PTItemActDoc doc, out PTItemActDoc nextDoc)
		{
			PTItemActDoc tempDoc = new PTItemActDoc();
			bool found = GetNextChild(doc, tempDoc);
			nextDoc = found ? tempDoc : null;
			return found;
		}
		/// <summary>
		/// Passes the same variable in and out, so the caller's cursor advances in place and
		/// becomes null when there are no more children; do/while loops here rely on this.
		/// </summary>
		public bool GetNext(ref PTItemActDoc doc) { return GetNext(doc, out doc); }
		public bool GetPrev([NotNull] PTItemActDoc doc, out PTItemActDoc prevDoc)
		{
			PTItemActDoc tempDoc = new PTItemActDoc();
			bool found = GetPrevChild(doc, tempDoc);
			prevDoc = found ? tempDoc : null;
			return found;
		}
		/// <summary>
		/// Same in-place pattern as GetNext(ref), moving backwards; the cursor becomes null before
		/// the first child.
		/// </summary>
		public bool GetPrev(ref PTItemActDoc doc) { return GetPrev(doc, out doc); }
		#endregion

		#region NonEmpty Functions
		// Search for the first item activation with a non-zero replacement cost.  
		//  If mustHaveReceipt is true then it must have at least one corresponding receipt.
		public bool GetFirstNonEmpty(out PTItemActDoc itemAct)
		{ return GetFirstNonEmpty(out itemAct, false); }
		/// <summary>
		/// Returns false with itemAct null both when there are no children and when none qualifies,
		/// because GetNext(ref) clears the cursor at the end.
		/// </summary>
		public bool GetFirstNonEmpty(out PTItemActDoc itemAct, bool mustHaveReceipt)
		{
			if (GetFirst(out itemAct))
				do
				{
					// The receipt check runs only when mustHaveReceipt is true; with false, any
					// activation whose replacement cost is not zero qualifies.
					if (itemAct.ReplacementCost != 0 && (!mustHaveReceipt || itemAct.HasReceipts())) return true;
				} while (GetNext(ref itemAct));
			return false;
		}
		// Search for the next item act with a non-zero replacement cost. 
		//  If mustHaveReceipt is true then it must have at least one corresponding receipt.
		public bool GetNextNonEmpty(ref PTItemActDoc itemAct)
		{ return GetNextNonEmpty(ref itemAct, false); }
		/// <summary>
		/// Starts after the given itemAct, so the activation passed in is never tested itself, and
		/// pairs with GetFirstNonEmpty to visit each qualifying activation once.
		/// </summary>
		public bool GetNextNonEmpty(ref PTItemActDoc itemAct, bool mustHaveReceipt)
		{
			if (GetNext(ref itemAct))
				do
				{
					if (itemAct.ReplacementCost != 0 && (!mustHaveReceipt || itemAct.HasReceipts())) return true;
				} while (GetNext(ref itemAct));
			return false;
		}
		#endregion NonEmpty Functions

		#region Sibling-Relative Positioning

		/// <summary>
		/// Finds the next item under the same header, not a child activation; it needs this
		/// element's parent to be readable as a PTHeaderDoc.
		/// </summary>
		public bool GetNextSibling(out PTItemDoc doc)
		{
			doc = null;
			PTHeaderDoc headerDoc = new PTHeaderDoc();
			// A detached item has no parent, so it has no sibling and doc stays null.
			if (!GetParent(headerDoc))
			{
				return false;
			}
			return headerDoc.GetNext(this, out doc);
		}
		#endregion Sibling-Relative Positioning

		#region Information Methods
		/// <summary>
		/// Counts all child elements, including activations flagged as deleted.
		/// </summary>
		public int Count { [SchemaMethod(ExcludeFromSchema=true)] get { return GetChildCount(); } }
		/// <summary>
		/// True only when every activation is deleted; an item with no activations also counts as
		/// deleted, because the loop never runs.
		/// </summary>
		public bool Deleted
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get 
			{
				PTItemActDoc itemAct;
				if (GetFirst(out itemAct)) do
				{
					if (!itemAct.Deleted) return false;
				} while (GetNext(ref itemAct));
				return true;
			}
		}
		#endregion Information Methods

		#region Accessors

		// <summary>
		// Replacement-cost RefID, not category RefID. Note that the RefDBID is stored under the PTItemAct
		// node. See PTItemAct.RefID.
		// </summary>
		public int RefID
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, RequiresReview=true)]
			get { return ReadInt(ATTR_REF_ID); }
			set { Write(ATTR_REF_ID, value); }
		}
		public int RefLabMinID
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, Documentation="ADDED:8-31-12 jdx 109028 pt8928 Accommodate labor minimums in the payment tracker as items.")]
			get { return ReadInt(ATTR_REF_LAB_MIN_ID); }
			set { Write(ATTR_REF_LAB_MIN_ID, value); }
		}
		/// <summary> reassigned in undesc, order prior to undesc (parse order) </summary>
		public int LineNumber
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, RequiresReview=true)]
			get { return ReadInt(ATTR_LIN_NUM); }
			set { Write(ATTR_LIN_NUM, value); }
		}
		[NotNull]
		public string Desc
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}
		[NotNull]
		public string Notes
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
			get { return ReadString(ATTR_NOTES); }
			set { Write(ATTR_NOTES, value); }
		}
		/// <summary>
		/// Matches the value in PTHeader name attr. for item notes header
		/// (e.g. Desc (4 items) means this value is 4)
		/// Optional
		/// </summary>
		[NotNull]
		public int NotesCount
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, RequiresReview=true)]
			get { return ReadInt(ATTR_NOTES_COUNT); }
			// The setter uses WriteEmptyIsSig, unlike the other setters, so this attribute is
			// written through a separate path, and NotesCountExists below reports whether it is
			// present.
			set{WriteEmptyIsSig(ATTR_NOTES_COUNT,value);}
		}
		/// <summary>
		/// Lets callers tell an absent notes count apart from a value read back by ReadInt.
		/// </summary>
		public bool NotesCountExists
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, RequiresReview=true)]
			get { return AttributeExists(ATTR_NOTES_COUNT); }
		}
		[NotNull]
		public string Cat
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, Use = SchemaUsage.required, TypeOfData = TypeOfData.type_string, RequiresReview = true)]
			get { return ReadString(ATTR_CAT); }
			set { Write(ATTR_CAT, value); }
		}
		[NotNull]
		public string Sel
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
			get { return ReadString(ATTR_SEL); }
			set { Write(ATTR_SEL, value); }
		}
		[NotNull]
		public string Unit
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
			get { return ReadString(ATTR_UNIT); }
			set { Write(ATTR_UNIT, value); }
		}
		public int CoverageID
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, RequiresReview=true)]
			get { return ReadInt(ATTR_COV); }
			set { Write(ATTR_COV, value); }
		}
		public int SubCoverage
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_integer, RequiresReview=true)]
			get { return ReadInt(ATTR_SUB_COV); }
			set { Write(ATTR_SUB_COV, value); }
		}
		public bool IsMIL
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_xbool, RequiresReview=true)]
			get { return ReadBool(ATTR_IS_MIL); }
			set { Write(ATTR_IS_MIL, value); }
		}
		/// <summary>
		/// Stored as the enum's integer value, so renumbering ItemAvailabilityType members changes
		/// how saved documents are read.
		/// </summary>
		public ItemAvailabilityType Availability
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_enumeration, RequiresReview=true)]
			get { return (ItemAvailabilityType)ReadInt(ATTR_AVAILABILITY); }
			set {Write(ATTR_AVAILABILITY, (int)value); }
		}
		public ItemReplacedByType ReplacedByType
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_enumeration, RequiresReview=true)]
			get { return (ItemReplacedByType)ReadInt(ATTR_REPLACED_BY_TYPE); }
			set {Write(ATTR_REPLACED_BY_TYPE, (int)value); }
		}
		/// <summary> Note: This can contain data even if the ReplacedByType is NoReplace </summary>
		public IDRefList ReplacedBy
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
			get { return ReadIDRefList(ATTR_REPLACED_BY); }
			set { Write(ATTR_REPLACED_BY, value); }
		}
		/// <summary> Note: This can contain data even if the ReplacedByType is DirectReplacement </summary>
		public IDRefList Replaces
		{
			[SchemaMethod(Use=SchemaUsage.required, SchemaType=SchemaType.Attribute, TypeOfData=TypeOfData.type_string, RequiresReview=true)]
			get { return ReadIDRefList(ATTR_REPLACES); }
			set { Write(ATTR_REPLACES, value); }
		}
		/// <summary>
		/// True only if every activation is a direct replacement; an item with no activations gives
		/// true.
		/// </summary>
		public bool IsDirectReplacement
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get { foreach (PTItemActDoc act in this) { if(!act.IsDirectReplacement) return false; } return true; }
		}
		public bool IsContents
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get 
			{
				// Without a ProjectDoc in CustomData the coverage cannot be looked up, so the item
				// is treated as not contents.
				object customData = CustomData;
				if (customData != null)
				{
					// Maps CoverageID to a base coverage type through the project's coverage list;
					// the cast throws if CustomData holds some other type.
					CovBaseType type = ((ProjectDoc)customData).Adm.CoverageLossInfo.Coverages.GetCoverageTypeFromID(CoverageID);
					return type == CovBaseType.Contents;
				}
				return false;
			}
		}
		/// <summary>
		/// Like IsDirectReplacement, this needs every activation to be PWI and is vacuously true
		/// when there are none.
		/// </summary>
		public bool IsPWI
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get { foreach (PTItemActDoc act in this) { if(!act.IsPWI) return false; } return true; }
		}
		/// <summary>
		/// Receipts are needed only for items that are both under a contents coverage and flagged
		/// MIL, so a missing ProjectDoc makes this false.
		/// </summary>
		public bool RequiresReceipts
		{
			[SchemaMethod(ExcludeFromSchema=true)]
			get { return IsContents && IsMIL; }
		}
		#endregion Accessors

		#region Point data access
		/// <summary>
		/// Sums the chosen data piece over the activations that are not deleted; with no
		/// activations the total is 0.
		/// </summary>
		internal double GetDataPiece(PTDataPiece dp)
		{
            double total = 0;
			PTItemActDoc act;
			if (GetFirst(out act)) do
            {
				// Inside a do/while, continue jumps to the loop condition, so GetNext still runs
				// and the skip does not stall the loop.
				if (act.Deleted) continue;
                total += act.GetDataPiece(dp);
			}  while (GetNext(ref act));
			return total;
		}
		/// <summary>
		/// grouped selects activations with a GroupReceiptID of 0 or more, and false selects
		/// negative ones; for activations worth 10 (ID -1) and 5 (ID 3), true gives 5 and false
		/// gives 10.
		/// </summary>
		internal double GetDataPiece(PTDataPiece dp, bool grouped)
		{
			double total = 0;
			foreach (PTItemActDoc act in this)
			{ if (!act.Deleted && grouped == (act.GroupReceiptID >= 0)) total += act.GetDataPiece(dp); }
			return total;
		}
		internal bool CheckForNonZeroPiece(PTDataPiece dp)
		{
			// Stops at the first non-deleted activation whose piece CompareDoubles does not report
			// as equal to 0.0, so deleted activations never make this true.
			PTItemActDoc act; if (GetFirst(out act)) do { if (!act.Deleted && SysMath.CompareDoubles(act.GetDataPiece(dp),0.0) != 0) return true;} while (GetNext(ref act));
			return false;
		}
		#endregion Point data access
		/// <summary>
		/// Passes the conversion to each activation in order, deleted ones included, since no
		/// Deleted filter is applied.
		/// </summary>
		internal void ConvertTaxDollarsToRate()
		{
			foreach (PTItemActDoc act in this) act.ConvertTaxDollarsToRate();
		}
		/// <summary>
		/// True as soon as any activation reports Show; false for an item with no activations.
		/// </summary>
		public bool Show()
		{
			PTItemActDoc act; if (GetFirst(out act)) do { if (act.Show()) return true;} while (GetNext(ref act));
			return false;
		}
		/// <summary>
		/// Used by the foreach loops in this class; it walks the children through the same
		/// get-first/get-next calls as the manual loops.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator() { return new XactDocGetFirstNextEnumerator<PTItemActDoc>(this); }
		/// <summary>
		/// The wrapper is typed as PTItemActDoc whatever the child element is, and a null return
		/// means no child at index n.
		/// </summary>
		public new PTItemActDoc this[int n] //hide base class [] overload, assumes that all children PTItemActDoc
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				PTItemActDoc retVal = new PTItemActDoc();
				if (GetNthChild(n, retVal)) return retVal;
				else return null;
			}
		}
        [NotNull]
        public static string IDPrefix { [SchemaMethod(ExcludeFromSchema = true)] get { return ID_PREFIX; } }
        [NotNull]
        new public int ID
        {
            // The schema expects the ID attribute to be the PT prefix followed by digits, while
            // the property exposes only the integer part.
            [SchemaMethod(Use = SchemaUsage.required, SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, RequiresReview = true, Pattern = "PT[0-9]+")]
            get { return ReadIDAttribute(IDPrefix); }
            set { WriteIDAttribute(IDPrefix, value); }
        }

        private const string ID_PREFIX = "PT";
		// XML Data Definitions:
		static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PT_ITEM");
		static readonly XMLTag ATTR_REF_ID = XMLTagStrings.GetTag("refID");
		static readonly XMLTag ATTR_REF_LAB_MIN_ID = XMLTagStrings.GetTag("refLabMinID");
		static readonly XMLTag ATTR_LIN_NUM = XMLTagStrings.GetTag("linNum");
		static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		static readonly XMLTag ATTR_CAT = XMLTagStrings.GetTag("cat");
		static readonly XMLTag ATTR_SEL = XMLTagStrings.GetTag("sel");
		static readonly XMLTag ATTR_UNIT = XMLTagStrings.GetTag("unit");
		static readonly XMLTag ATTR_COV = XMLTagStrings.GetTag("coverage");
		static readonly XMLTag ATTR_SUB_COV = XMLTagStrings.GetTag("subCoverage");
		static readonly XMLTag ATTR_IS_MIL = XMLTagStrings.GetTag("isMIL");
		static readonly XMLTag ATTR_AVAILABILITY = XMLTagStrings.GetTag("availability");
		static readonly XMLTag ATTR_REPLACED_BY_TYPE = XMLTagStrings.GetTag("replacedByType");
		static readonly XMLTag ATTR_REPLACES = XMLTagStrings.GetTag("replaces");
		static readonly XMLTag ATTR_REPLACED_BY = XMLTagStrings.GetTag("replacedBy");
		static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("notes");
		static readonly XMLTag ATTR_NOTES_COUNT = XMLTagStrings.GetTag("notesCount");
	}
}
