/*
 * Defines the typed wrappers for the XML elements and attributes in one document tree. Each class
 * resolves its element tag once through XMLTagStrings and hands it to a base constructor. Leaf
 * classes read and write string or int attributes through ReadString, ReadInt and Write. Most text
 * fields come in pairs, an Orig-prefixed attribute beside an unprefixed one, and several leaves
 * return the Orig value from GetKey. Container classes are generic over their own type and their
 * child type; the phases container keeps its children sorted by ID, and the item element creates
 * its nested acts container only when first read.
 */
using Core.Sys;

namespace Core.Data
{
	/// <summary>
	/// Container element whose children are LangReplSimpleItemDoc nodes; it is built with its
	/// parent node and its tag, so it is attached to an existing tree rather than standing alone.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplSimpleItemsDoc : LangReplDescOnlyContainer<LangReplSimpleItemsDoc, LangReplSimpleItemDoc>
	{
		public LangReplSimpleItemsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		/// <summary>
		/// Static readonly tags are resolved once for each type before any instance exists, so the
		/// constructor can safely pass TAG_NAME to the base.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SIMPLE_ITEMS");
	}

	/// <summary>
	/// Leaf with only a description, told apart from the other description-only leaves by its tag
	/// alone.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplGrpDoc : LangReplDescOnlyDoc
	{
		public LangReplGrpDoc() : base(TAG_NAME) { }
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("GRP");
	}

	/// <summary>
	/// Pairs with LangReplGrpDoc: the generic arguments fix both the container's own type and the
	/// type of child it holds.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplGrpsDoc : LangReplDescOnlyContainer<LangReplGrpsDoc, LangReplGrpDoc>
	{
		public LangReplGrpsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("GRPS");
	}

	/// <summary>
	/// Description-only leaf; its children live under the COVERAGES container below.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplCoverageDoc : LangReplDescOnlyDoc
	{
		public LangReplCoverageDoc() : base(TAG_NAME) { }
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGE");
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplCoveragesDoc : LangReplDescOnlyContainer<LangReplCoveragesDoc, LangReplCoverageDoc>
	{
		public LangReplCoveragesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COVERAGES");
	}

	/// <summary>
	/// Code-and-description leaf; no matching container is declared here, so it is added wherever a
	/// parent accepts this element.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplJobInfoDoc : LangReplCodeAndDescDoc
	{
		public LangReplJobInfoDoc() : base(TAG_NAME) { }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("JobInfo");
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplTOLDoc : LangReplCodeAndDescDoc
	{
		public LangReplTOLDoc() : base(TAG_NAME) { }
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TOL");
	}

	/// <summary>
	/// Holds LangReplTOLDoc children through the code-and-description container base, unlike the
	/// description-only containers above.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplTOLsDoc : LangReplCodeAndDescContainer<LangReplTOLsDoc, LangReplTOLDoc>
	{
		public LangReplTOLsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("TOLS");
	}

	/// <summary>
	/// Description-only leaf that also carries an integer ID; LangReplPhasesDoc orders and looks up
	/// its children by that ID.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplPhaseDoc : LangReplDescOnlyDoc
	{
		public LangReplPhaseDoc() : base(TAG_NAME) { }
		/// <summary>
		/// The typed signature limits the copy source to another phase; all the copying is done by
		/// the base Assign.
		/// </summary>
		public void Assign([NotNull] LangReplPhaseDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Stored in the attribute tagged phase; ReadInt turns the stored text into the number that
		/// Add compares.
		/// </summary>
		public int ID
		{
			get { return ReadInt(ATTR_PHASE_ID); }
			set { Write(ATTR_PHASE_ID, value); }
		}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PHASE");
		private static readonly XMLTag ATTR_PHASE_ID = XMLTagStrings.GetTag("phase");
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplPhasesDoc : LangReplDescOnlyContainer<LangReplPhasesDoc, LangReplPhaseDoc>
	{
		public LangReplPhasesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		/// <summary>
		/// Inserts the new phase so that the children stay in ascending ID order, and replaces any
		/// child with the same ID. For example, with IDs 1, 3, 5: adding 4 gives differences -3,
		/// -1, 1 and goes before 5; adding 3 hits a difference of 0 and replaces the old 3; adding
		/// 7 never finds a larger ID and is appended. An empty container also falls through to the
		/// append.
		/// </summary>
		public void Add([NotNull] LangReplPhaseDoc phaseDoc)
		{
			LangReplPhaseDoc childDoc;
			int id = phaseDoc.ID;
			if (GetFirst(out childDoc))
			{
				do
				{
					// The checked context throws OverflowException rather than wrapping when the
					// subtraction overflows, for example int.MinValue minus 1, so a wrapped result
					// can never flip the sign and misplace the node.
					int diff = checked(childDoc.ID - id);
					if (diff == 0)
					{
						// The new node is inserted before the old one is removed, because the old
						// node is the anchor for AddChildBefore; the replacement therefore takes
						// the same position.
						AddChildBefore(childDoc, phaseDoc);
						Remove(childDoc);
						return;
					}

					// The first child with a larger ID marks the insertion point; this works only
					// because the earlier children, kept sorted by this method, all have smaller
					// IDs.
					if (diff > 0)
					{
						AddChildBefore(childDoc, phaseDoc);
						return;
					}
				}
				while (GetNext(ref childDoc));
			}
			AppendChild(phaseDoc);
		}

		/// <summary>
		/// A linear scan that does not rely on the sort order and stops at the first child whose ID
		/// matches. Only a true result identifies a matching phase in doc.
		/// </summary>
		public bool Get(int id, out LangReplPhaseDoc doc)
		{
			if (GetFirst(out doc))
			{
				do
				{
					int readid = doc.ID;
					if (readid == id) return true;
				}
				while (GetNext(ref doc));
			}
			return false;
		}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("PHASES");
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplSalesTaxDoc : LangReplDescOnlyDoc
	{
		public LangReplSalesTaxDoc() : base(TAG_NAME) { }
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SALES_TAX");
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplSalesTaxesDoc : LangReplDescOnlyContainer<LangReplSalesTaxesDoc, LangReplSalesTaxDoc>
	{
		public LangReplSalesTaxesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SALES_TAXES");
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplBurdenTaxDoc : LangReplDescOnlyDoc
	{
		public LangReplBurdenTaxDoc() : base(TAG_NAME) { }
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BURDENTAX");
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplBurdenTaxesDoc : LangReplDescOnlyContainer<LangReplBurdenTaxesDoc, LangReplBurdenTaxDoc>
	{
		public LangReplBurdenTaxesDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BURDENTAXES");
	}

	/// <summary>
	/// Derives directly from XactDocContained, so it supplies its own element tag and key instead
	/// of getting them from a description or code base class.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplSptDoc : XactDocContained
	{
		public LangReplSptDoc() : base(TAG_NAME) { }
		public LangReplSptDoc([NotNull] LangReplSptDoc peer) : base(peer) { }

		public void Assign([NotNull] LangReplSptDoc peer)
		{
			base.Assign(peer);
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// Keyed by the Orig code attribute, not by Code, so changing Code leaves the key
		/// unchanged.
		/// </summary>
		public override string GetKey()
		{
			return OrigCode;
		}

		/// <summary>
		/// Each property below is a thin pass-through to one attribute; no value is cached on the
		/// object.
		/// </summary>
		public string Div
		{
			get { return ReadString(ATTR_SPT_DIV); }
			set { Write(ATTR_SPT_DIV, value); }
		}
		public string OrigCode
		{
			get { return ReadString(ATTR_ORIG); }
			set { Write(ATTR_ORIG, value); }
		}
		public string Code
		{
			get { return ReadString(ATTR_CODE); }
			set { Write(ATTR_CODE, value); }
		}
		public string OrigDesc
		{
			get { return ReadString(ATTR_ORIG_DESC); }
			set { Write(ATTR_ORIG_DESC, value); }
		}
		public string Desc
		{
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}
		public string OrigRestDesc
		{
			get { return ReadString(ATTR_SPT_ORIG_REST_DESC); }
			set { Write(ATTR_SPT_ORIG_REST_DESC, value); }
		}
		public string RestDesc
		{
			get { return ReadString(ATTR_SPT_REST_DESC); }
			set { Write(ATTR_SPT_REST_DESC, value); }
		}
		public string OrigTotalDesc
		{
			get { return ReadString(ATTR_SPT_ORIG_TOTAL_DESC); }
			set { Write(ATTR_SPT_ORIG_TOTAL_DESC, value); }
		}
		public string TotalDesc
		{
			get { return ReadString(ATTR_SPT_TOTAL_DESC); }
			set { Write(ATTR_SPT_TOTAL_DESC, value); }
		}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SPT");
		private static readonly XMLTag ATTR_SPT_DIV = XMLTagStrings.GetTag("div");
		private static readonly XMLTag ATTR_ORIG = XMLTagStrings.GetTag("orig");
		private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
		private static readonly XMLTag ATTR_ORIG_DESC = XMLTagStrings.GetTag("origDesc");
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		private static readonly XMLTag ATTR_SPT_ORIG_REST_DESC = XMLTagStrings.GetTag("origRestDesc");
		private static readonly XMLTag ATTR_SPT_REST_DESC = XMLTagStrings.GetTag("restDesc");
		private static readonly XMLTag ATTR_SPT_ORIG_TOTAL_DESC = XMLTagStrings.GetTag("origTotalDesc");
		private static readonly XMLTag ATTR_SPT_TOTAL_DESC = XMLTagStrings.GetTag("totalDesc");
	}

	/// <summary>
	/// Uses the plain LangReplContainer, because its children are keyed and built by hand rather
	/// than by the description or code bases; its element tag is SUPP_EVENTS.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplSptsDoc : LangReplContainer<LangReplSptsDoc, LangReplSptDoc>
	{
		public LangReplSptsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SUPP_EVENTS");
	}

	/// <summary>
	/// Like LangReplSptDoc, this leaf defines its own tag and key; GetKey returns OrigCode.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplBSCDoc : XactDocContained
	{
		public LangReplBSCDoc() : base(TAG_NAME) { }
		public LangReplBSCDoc([NotNull] LangReplBSCDoc peer) : base(peer) { }

		public void Assign([NotNull] LangReplBSCDoc peer)
		{
			base.Assign(peer);
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		[NotNull]public override string GetKey()
		{
			return OrigCode;
		}

		/// <summary>
		/// The read and write tags differ in case from LangReplSptDoc (origCode here, orig there),
		/// so the two elements use different attribute names for the same role.
		/// </summary>
		[NotNull]public string OrigCode
		{
			get { return ReadString(ATTR_ORIG_CODE); }
			set { Write(ATTR_ORIG_CODE, value); }
		}
		[NotNull]public string Code
		{
			get { return ReadString(ATTR_CODE); }
			set { Write(ATTR_CODE, value); }
		}
		[NotNull]public string OrigName
		{
			get { return ReadString(ATTR_ORIG_NAME); }
			set { Write(ATTR_ORIG_NAME, value); }
		}
		[NotNull]public string Name
		{
			get { return ReadString(ATTR_NAME); }
			set { Write(ATTR_NAME, value); }
		}
		[NotNull]public string OrigWarning
		{
			get { return ReadString(ATTR_ORIG_WARN); }
			set { Write(ATTR_ORIG_WARN, value); }
		}
		[NotNull]public string Warning
		{
			get { return ReadString(ATTR_WARN); }
			set { Write(ATTR_WARN, value); }
		}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BSC_WARNING");
		private static readonly XMLTag ATTR_ORIG_CODE = XMLTagStrings.GetTag("origCode");
		private static readonly XMLTag ATTR_CODE = XMLTagStrings.GetTag("code");
		private static readonly XMLTag ATTR_ORIG_NAME = XMLTagStrings.GetTag("origName");
		private static readonly XMLTag ATTR_NAME = XMLTagStrings.GetTag("name");
		private static readonly XMLTag ATTR_ORIG_WARN = XMLTagStrings.GetTag("origWarn");
		private static readonly XMLTag ATTR_WARN = XMLTagStrings.GetTag("warn");
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplBSCsDoc : LangReplContainer<LangReplBSCsDoc, LangReplBSCDoc>
	{
		public LangReplBSCsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("BSC_WARNINGS");
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplCmpDoc : LangReplCodeAndDescDoc
	{
		public LangReplCmpDoc() : base(TAG_NAME) { }
		/// <summary>
		/// Unlike the other copy constructors, which pass the peer to base(peer), this one builds
		/// an empty element with its own tag and then copies the peer's contents with Assign.
		/// </summary>
		public LangReplCmpDoc([NotNull] LangReplCmpDoc peer)
			: base(TAG_NAME)
		{
			base.Assign(peer);
		}

		public void Assign([NotNull] LangReplCmpDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Overrides the tag reported by the base; it returns the same static tag that the
		/// constructors pass in.
		/// </summary>
		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// Adds division and BSC description pairs on top of the inherited code and description.
		/// </summary>
		[NotNull]public string Div
		{
			get { return ReadString(ATTR_CMP_DIV); }
			set { Write(ATTR_CMP_DIV, value); }
		}
		[NotNull]public string OrigBSCDesc
		{
			get { return ReadString(ATTR_CMP_ORIG_BSC_DESC); }
			set { Write(ATTR_CMP_ORIG_BSC_DESC, value); }
		}
		[NotNull]public string BSCDesc
		{
			get { return ReadString(ATTR_CMP_BSC_DESC); }
			set { Write(ATTR_CMP_BSC_DESC, value); }
		}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CMP");
		private static readonly XMLTag ATTR_CMP_DIV = XMLTagStrings.GetTag("div");
		private static readonly XMLTag ATTR_CMP_ORIG_BSC_DESC = XMLTagStrings.GetTag("origBSCDesc");
		private static readonly XMLTag ATTR_CMP_BSC_DESC = XMLTagStrings.GetTag("bscDesc");
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplCmpsDoc : LangReplContainer<LangReplCmpsDoc, LangReplCmpDoc>
	{
		public LangReplCmpsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		/// <summary>
		/// These four attributes sit on the COMPONENTS container element itself, not on its CMP
		/// children.
		/// </summary>
		public string DivTypeMat
		{
			get { return ReadString(ATTR_MAT); }
			set { Write(ATTR_MAT, value); }
		}
		public string DivTypeRetLab
		{
			get { return ReadString(ATTR_RLB); }
			set { Write(ATTR_RLB, value); }
		}
		public string DivTypeHOLab
		{
			get { return ReadString(ATTR_HLB); }
			set { Write(ATTR_HLB, value); }
		}
		public string DivTypeEqu
		{
			get { return ReadString(ATTR_EQU); }
			set { Write(ATTR_EQU, value); }
		}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("COMPONENTS");
		private static readonly XMLTag ATTR_MAT = XMLTagStrings.GetTag("divMAT");
		private static readonly XMLTag ATTR_RLB = XMLTagStrings.GetTag("divRLB");
		private static readonly XMLTag ATTR_HLB = XMLTagStrings.GetTag("divHLB");
		private static readonly XMLTag ATTR_EQU = XMLTagStrings.GetTag("divEQU");
	}

	/// <summary>
	/// Description-only leaf, collected by LangReplVarsDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplVarDoc : LangReplDescOnlyDoc
	{
		public LangReplVarDoc() : base(TAG_NAME) { }
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VAR");
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplVarsDoc : LangReplDescOnlyContainer<LangReplVarsDoc, LangReplVarDoc>
	{
		public LangReplVarsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("VARS");
	}

	/// <summary>
	/// Code-and-description leaf, collected by LangReplUnitsDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplUnitDoc : LangReplCodeAndDescDoc
	{
		public LangReplUnitDoc() : base(TAG_NAME) { }
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("UNIT");
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplUnitsDoc : LangReplCodeAndDescContainer<LangReplUnitsDoc, LangReplUnitDoc>
	{
		public LangReplUnitsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("UNITS");
	}

	/// <summary>
	/// Code-and-description leaf, collected by LangReplActsDoc.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplActDoc : LangReplCodeAndDescDoc
	{
		public LangReplActDoc() : base(TAG_NAME) { }
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ACT");
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplActsDoc : LangReplCodeAndDescContainer<LangReplActsDoc, LangReplActDoc>
	{
		public LangReplActsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ACTS");
	}

	/// <summary>
	/// Keyed by its Act attribute rather than an Orig value, so within the parent's acts container
	/// the act text identifies each entry.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplItemActDoc : XactDocContained
	{
		public LangReplItemActDoc() : base(TAG_NAME) { }
		public LangReplItemActDoc([NotNull] LangReplItemActDoc peer) : base(peer) { }

		public void Assign([NotNull] LangReplItemActDoc peer)
		{
			base.Assign(peer);
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		public override string GetKey()
		{
			return Act;
		}

		public string Act
		{
			get { return ReadString(ATTR_ACT); }
			set { Write(ATTR_ACT, value); }
		}
		/// <summary>
		/// Five definition fields follow, each stored as an Orig-prefixed attribute beside an
		/// unprefixed one.
		/// </summary>
		public string OrigDefinitionIncluded
		{
			get { return ReadString(ATTR_ORIG_DEFN_INC); }
			set { Write(ATTR_ORIG_DEFN_INC, value); }
		}
		public string DefinitionIncluded
		{
			get { return ReadString(ATTR_DEFN_INCL); }
			set { Write(ATTR_DEFN_INCL, value); }
		}
		public string OrigDefinitionExcluded
		{
			get { return ReadString(ATTR_ORIG_DEFN_EXCL); }
			set { Write(ATTR_ORIG_DEFN_EXCL, value); }
		}
		public string DefinitionExcluded
		{
			get { return ReadString(ATTR_DEFN_EXCL); }
			set { Write(ATTR_DEFN_EXCL, value); }
		}
		public string OrigDefinitionQuality
		{
			get { return ReadString(ATTR_ORIG_DEFN_QUAL); }
			set { Write(ATTR_ORIG_DEFN_QUAL, value); }
		}
		public string DefinitionQuality
		{
			get { return ReadString(ATTR_DEFN_QUAL); }
			set { Write(ATTR_DEFN_QUAL, value); }
		}
		public string OrigDefinitionReference
		{
			get { return ReadString(ATTR_ORIG_DEFN_REF); }
			set { Write(ATTR_ORIG_DEFN_REF, value); }
		}
		public string DefinitionReference
		{
			get { return ReadString(ATTR_DEFN_REF); }
			set { Write(ATTR_DEFN_REF, value); }
		}
		public string OrigDefinitionNotes
		{
			get { return ReadString(ATTR_ORIG_DEFN_NOTES); }
			set { Write(ATTR_ORIG_DEFN_NOTES, value); }
		}
		public string DefinitionNotes
		{
			get { return ReadString(ATTR_DEFN_NOTES); }
			set { Write(ATTR_DEFN_NOTES, value); }
		}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM_ACT");
		private static readonly XMLTag ATTR_ACT = XMLTagStrings.GetTag("act");
		private static readonly XMLTag ATTR_ORIG_DEFN_INC = XMLTagStrings.GetTag("origDefnInc");
		private static readonly XMLTag ATTR_DEFN_INCL = XMLTagStrings.GetTag("defnIncl");
		private static readonly XMLTag ATTR_ORIG_DEFN_EXCL = XMLTagStrings.GetTag("origDefnExcl");
		private static readonly XMLTag ATTR_DEFN_EXCL = XMLTagStrings.GetTag("defnExcl");
		private static readonly XMLTag ATTR_ORIG_DEFN_QUAL = XMLTagStrings.GetTag("origDefnQual");
		private static readonly XMLTag ATTR_DEFN_QUAL = XMLTagStrings.GetTag("defnQual");
		private static readonly XMLTag ATTR_ORIG_DEFN_REF = XMLTagStrings.GetTag("origDefnRef");
		private static readonly XMLTag ATTR_DEFN_REF = XMLTagStrings.GetTag("defnRef");
		private static readonly XMLTag ATTR_ORIG_DEFN_NOTES = XMLTagStrings.GetTag("origDefnNotes");
		private static readonly XMLTag ATTR_DEFN_NOTES = XMLTagStrings.GetTag("defnNotes");
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplItemActsDoc : LangReplContainer<LangReplItemActsDoc, LangReplItemActDoc>
	{
		public LangReplItemActsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM_ACTS");
	}

	/// <summary>
	/// Item element that owns a nested acts container. The container wrapper is cached in _itemActs
	/// and is created on first access.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplItemDoc : XactDocContained
	{
		public LangReplItemDoc() : base(TAG_NAME) { }
		public LangReplItemDoc([NotNull] LangReplItemDoc peer) : base(peer) { }

		public void Assign([NotNull] LangReplItemDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Clearing the cached reference makes the next ItemActs read build a new wrapper instead
		/// of reusing one tied to destroyed sub-elements.
		/// </summary>
		protected override void DestroySubElements()
		{
			_itemActs = null;
		}

		protected override XMLTag EleTag { get { return TAG_NAME; } }

		/// <summary>
		/// Creates the container with this item as its parent the first time it is read, so callers
		/// never receive null.
		/// </summary>
		[NotNull]public LangReplItemActsDoc ItemActs
		{
			get
			{
				if (_itemActs == null)
				{
					_itemActs = new LangReplItemActsDoc(this);
				}
				return _itemActs;
			}
			// The setter copies value's contents into the existing container through Assign; it
			// does not replace the reference, so the container stays parented to this item.
			set { ItemActs.Assign(value); }
		}

		public override string GetKey()
		{
			return OrigCode;
		}

		[NotNull]public string OrigCode
		{
			get { return ReadString(ATTR_ORIG); }
			set { Write(ATTR_ORIG, value); }
		}
		[NotNull]public string Selector
		{
			get { return ReadString(ATTR_ITEM_SEL); }
			set { Write(ATTR_ITEM_SEL, value); }
		}
		/// <summary>
		/// Rebuilds a code from the category part of OrigCode and the current Selector.
		/// ExtractCodePieces splits OrigCode, the selector it returns (oldSel) is thrown away, and
		/// BuildCode joins the category part with the new selector. The result is computed on every
		/// read and never stored.
		/// </summary>
		[NotNull]public string OrigCatPlusNewSel
		{
			get
			{
				string sel = Selector;
				string code = OrigCode;
				string catPart;
				string oldSel;
				Item.ExtractCodePieces(code, out catPart, out oldSel);
				return Item.BuildCode(catPart, sel);
			}
		}
		[NotNull]public string OrigDesc
		{
			get { return ReadString(ATTR_ORIG_DESC); }
			set { Write(ATTR_ORIG_DESC, value); }
		}
		[NotNull]public string Desc
		{
			get { return ReadString(ATTR_DESC); }
			set { Write(ATTR_DESC, value); }
		}
		[NotNull]public string OrigDefinitionNotes
		{
			get { return ReadString(ATTR_ORIG_DEFN_NOTES); }
			set { Write(ATTR_ORIG_DEFN_NOTES, value); }
		}
		[NotNull]public string DefinitionNotes
		{
			get { return ReadString(ATTR_DEFN_NOTES); }
			set { Write(ATTR_DEFN_NOTES, value); }
		}
		/// <summary>
		/// Reading ItemActs first makes sure there is a container to pass to RemoveChild. Resetting
		/// the field afterwards means a later read creates a new, empty container.
		/// </summary>
		public void RemoveItemActs()
		{
			RemoveChild(ItemActs);
			_itemActs = null;
		}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEM");
		private static readonly XMLTag ATTR_ORIG = XMLTagStrings.GetTag("orig");
		private static readonly XMLTag ATTR_ITEM_SEL = XMLTagStrings.GetTag("sel");
		private static readonly XMLTag ATTR_ORIG_DESC = XMLTagStrings.GetTag("origDesc");
		private static readonly XMLTag ATTR_DESC = XMLTagStrings.GetTag("desc");
		private static readonly XMLTag ATTR_ORIG_DEFN_NOTES = XMLTagStrings.GetTag("origDefnNotes");
		private static readonly XMLTag ATTR_DEFN_NOTES = XMLTagStrings.GetTag("defnNotes");

		/// <summary>
		/// Lazily filled cache for the acts child; it is reset by DestroySubElements and
		/// RemoveItemActs.
		/// </summary>
		private LangReplItemActsDoc _itemActs;
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplItemsDoc : LangReplContainer<LangReplItemsDoc, LangReplItemDoc>
	{
		public LangReplItemsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		/// <summary>
		/// An attribute on the ITEMS container element, separate from the selectors stored on each
		/// item.
		/// </summary>
		public string MiscSel
		{
			get { return ReadString(ATTR_MISC_SEL); }
			set { Write(ATTR_MISC_SEL, value); }
		}

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("ITEMS");
		private static readonly XMLTag ATTR_MISC_SEL = XMLTagStrings.GetTag("miscSel");
	}

	/// <summary>
	/// Code-and-description leaf whose element tag is CATEGORY; it is collected by LangReplCatsDoc
	/// under CATEGORIES.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplCatDoc : LangReplCodeAndDescDoc
	{
		public LangReplCatDoc() : base(TAG_NAME) { }
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CATEGORY");
	}

	[ClassCertified(NoMonetaryCalculations = true)] public class LangReplCatsDoc : LangReplCodeAndDescContainer<LangReplCatsDoc, LangReplCatDoc>
	{
		public LangReplCatsDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME) { }

		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("CATEGORIES");
	}
}
