/*
 * Defines XML-backed document wrappers for an as-built valuation. An interior-finishes section and
 * a kitchen item each expose typed attributes and lazily created item sub-documents. A kitchens
 * container offers cursor-style navigation and lookup by tag. XVDoc is the top-level document: it
 * lazily builds its section documents and upgrades the underlying DOM between versions. Each lazy
 * child is cached in a field until DestroySubElements clears it, and the next access then builds a
 * fresh wrapper. The conversion overrides act only on restoration projects and branch on the
 * valuation type to pick which converter call rewrites the DOM.
 */
namespace Ixrerio.Data.XV.XVDocs
{
	using Core.Sys;
	using Core.Sys.NoRes;
	using Core.Sys.ScaledXML;
	using Core.Sys.XactDocs;
	using Jalterel.Core.Calculations;
	using Jalterel.Core.Project;
	using Ixrerio.Data.ProjDoc;

	[ClassCertified(NoMonetaryCalculations = true)]
	public class InteriorFinishesUpgradesSectionDoc : XactDoc
	{
		#region meta data

		/// <summary>
		/// Element tag for this section; EleTag returns it, and the parameterless and parent
		/// constructors hand it to the base.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_INTERIOR_FINISHES_UPGRADES");
		private static readonly XMLTag ATTR_AVERAGE_STORY_HEIGHT = XMLTagStrings.GetTag("ash");
		private static readonly XMLTag ATTR_AVERAGE_STORY_HEIGHT_EDITED = XMLTagStrings.GetTag("edited");

		/// <summary>
		/// Each of these three tags names a separate child element, one per finish category, so the
		/// three item lists stay apart in the XML.
		/// </summary>
		private static readonly XMLTag ATTR_FC_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_FC_ITEMS");
		private static readonly XMLTag ATTR_WF_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_WF_ITEMS");
		private static readonly XMLTag ATTR_CF_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_CF_ITEMS");
		#endregion

		#region fields



		// lazy instantiation
		private XVReplItemsDoc _floorCoveringItemsDoc;
		private XVReplItemsDoc _wallFinishItemsDoc;
		private XVReplItemsDoc _ceilingFinishItemsDoc;
		#endregion

		#region construction

		/// <summary>
		/// Builds a standalone section under TAG_NAME, with no parent passed to the base.
		/// </summary>
		public InteriorFinishesUpgradesSectionDoc()
			: base(TAG_NAME)
		{
		}

		/// <summary>
		/// Copy constructor; how much of peer is copied is left to the XactDoc base.
		/// </summary>
		public InteriorFinishesUpgradesSectionDoc(InteriorFinishesUpgradesSectionDoc peer)
			: base(peer)
		{
		}

		public InteriorFinishesUpgradesSectionDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// Typed overload that only forwards to the base Assign, so callers can pass this exact
		/// type.
		/// </summary>
		public void Assign(InteriorFinishesUpgradesSectionDoc peer)
		{
			base.Assign(peer);
		}
		#endregion

		/// <summary>
		/// Drops the cached child wrappers so the next property access builds new ones over the
		/// current XML instead of reusing stale objects.
		/// </summary>
		protected override void DestroySubElements()
		{
			_floorCoveringItemsDoc = null;
			_wallFinishItemsDoc = null;
			_ceilingFinishItemsDoc = null;
		}

		#region Property

		/// <summary>
		/// Created on first access with this document as parent and the floor-covering tag, then
		/// returned from the cache on later calls; the two properties below follow the same pattern
		/// with their own tags.
		/// </summary>
		public XVReplItemsDoc FloorCoveringItems
		{
			get
			{
				if (ReferenceEquals(_floorCoveringItemsDoc, null))
				{
					_floorCoveringItemsDoc = new XVReplItemsDoc(this, ATTR_FC_ITEMS);
				}
				return _floorCoveringItemsDoc;
			}
		}

		public XVReplItemsDoc WallFinishItemsDoc
		{
			get
			{
				if (ReferenceEquals(_wallFinishItemsDoc, null))
				{
					_wallFinishItemsDoc = new XVReplItemsDoc(this, ATTR_WF_ITEMS);
				}
				return _wallFinishItemsDoc;
			}
		}

		public XVReplItemsDoc CeilingFinishItemsDoc
		{
			get
			{
				if (ReferenceEquals(_ceilingFinishItemsDoc, null))
				{
					_ceilingFinishItemsDoc = new XVReplItemsDoc(this, ATTR_CF_ITEMS);
				}
				return _ceilingFinishItemsDoc;
			}
		}

		/// <summary>
		/// Read and written as a plain attribute on each access; nothing is cached in a field.
		/// </summary>
		public double AverageStoryHeight
		{
			get { return ReadDouble(ATTR_AVERAGE_STORY_HEIGHT); }
			set { Write(ATTR_AVERAGE_STORY_HEIGHT, value); }
		}

		/// <summary>
		/// Stored as a separate attribute; setting AverageStoryHeight does not change it, so
		/// callers set the flag themselves.
		/// </summary>
		public bool AverageStoryHeightEdited
		{
			get { return ReadBool(ATTR_AVERAGE_STORY_HEIGHT_EDITED); }
			set { Write(ATTR_AVERAGE_STORY_HEIGHT_EDITED, value); }
		}
		#endregion
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class KitchenItemDoc : XactDoc
	{
		#region meta data

		/// <summary>
		/// Element tag for one kitchen entry; KitchensDoc creates instances with the parameterless
		/// constructor, which uses this tag.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_KITCHEN_ITEM");

		private static readonly XMLTag ATTR_KITCHEN_TAG = XMLTagStrings.GetTag("tag");
		private static readonly XMLTag ATTR_KITCHEN_SIZE = XMLTagStrings.GetTag("size");
		private static readonly XMLTag ATTR_KITCHEN_SIZE_EDITED = XMLTagStrings.GetTag("sizeEdited");
		private static readonly XMLTag ATTR_QUALITY = XMLTagStrings.GetTag("quality");
		private static readonly XMLTag ATTR_QUALITY_EDITED = XMLTagStrings.GetTag("qualityEdited");

		private static readonly XMLTag ATTR_NOTES = XMLTagStrings.GetTag("notes");

		/// <summary>
		/// One tag per appliance or fixture category; each backs its own lazily created child
		/// document below.
		/// </summary>
		private static readonly XMLTag ATTR_RF_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_RF_ITEMS");
		private static readonly XMLTag ATTR_RNG_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_RNG_ITEMS");
		private static readonly XMLTag ATTR_RGH_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_RGH_ITEMS");
		private static readonly XMLTag ATTR_DW_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_DW_ITEMS");
		private static readonly XMLTag ATTR_OA_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_OA_ITEMS");
		private static readonly XMLTag ATTR_CNT_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_CNT_ITEMS");
		private static readonly XMLTag ATTR_CAB_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_CAB_ITEMS");
		/// <summary>
		/// Unlike the other item tags, this one backs an XVNewFeaturesDoc rather than an
		/// XVReplItemsDoc.
		/// </summary>
		private static readonly XMLTag ATTR_CABF_ITEMS = XMLTagStrings.GetTag("XV_AS_BUILT_CABF_ITEMS");

		#endregion

		#region fields

		// lazy instantiation
		private XVReplItemsDoc _refrigeratorItemsDoc;
		private XVReplItemsDoc _rangeOvenItemsDoc;
		private XVReplItemsDoc _rangeHoodItemsDoc;
		private XVReplItemsDoc _dishwasherItemsDoc;
		private XVReplItemsDoc _otherItemsDoc;
		private XVReplItemsDoc _countertopsItemsDoc;
		private XVReplItemsDoc _cabinetryItemsDoc;

		private XVNewFeaturesDoc _newCabinetFeatures;
		#endregion

		#region construction

		public KitchenItemDoc()
			: base(TAG_NAME)
		{
		}

		public KitchenItemDoc(KitchenItemDoc peer)
			: base(peer)
		{
		}

		public KitchenItemDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}

		public void Assign(KitchenItemDoc peer)
		{
			base.Assign(peer);
		}

		#endregion

		/// <summary>
		/// Clears all eight cached child wrappers, including the new-cabinet-features one, so later
		/// property reads rebuild them.
		/// </summary>
		protected override void DestroySubElements()
		{
			_refrigeratorItemsDoc = null;
			_rangeOvenItemsDoc = null;
			_rangeHoodItemsDoc = null;
			_dishwasherItemsDoc = null;
			_otherItemsDoc = null;
			_countertopsItemsDoc = null;
			_cabinetryItemsDoc = null;
			_newCabinetFeatures = null;
		}

		#region Property

		/// <summary>
		/// On first access, creates the refrigerator item list as a child of this kitchen under its
		/// own tag and caches it; the other item-list getters work the same way.
		/// </summary>
		public XVReplItemsDoc RefrigeratorItemsDoc
		{
			get
			{
				if (ReferenceEquals(_refrigeratorItemsDoc, null))
				{
					_refrigeratorItemsDoc = new XVReplItemsDoc(this, ATTR_RF_ITEMS);
				}
				return _refrigeratorItemsDoc;
			}
		}

		public XVReplItemsDoc RangeOvenItemsDoc
		{
			get
			{
				if (ReferenceEquals(_rangeOvenItemsDoc, null))
				{
					_rangeOvenItemsDoc = new XVReplItemsDoc(this, ATTR_RNG_ITEMS);
				}
				return _rangeOvenItemsDoc;
			}
		}

		public XVReplItemsDoc RangeHoodItemsDoc
		{
			get
			{
				if (ReferenceEquals(_rangeHoodItemsDoc, null))
				{
					_rangeHoodItemsDoc = new XVReplItemsDoc(this, ATTR_RGH_ITEMS);
				}
				return _rangeHoodItemsDoc;
			}
		}

		public XVReplItemsDoc DishwasherItemsDoc
		{
			get
			{
				if (ReferenceEquals(_dishwasherItemsDoc, null))
				{
					_dishwasherItemsDoc = new XVReplItemsDoc(this, ATTR_DW_ITEMS);
				}
				return _dishwasherItemsDoc;
			}
		}

		public XVReplItemsDoc OtherItemsDoc
		{
			get
			{
				if (ReferenceEquals(_otherItemsDoc, null))
				{
					_otherItemsDoc = new XVReplItemsDoc(this, ATTR_OA_ITEMS);
				}
				return _otherItemsDoc;
			}
		}

		public XVReplItemsDoc CountertopsItemsDoc
		{
			get
			{
				if (ReferenceEquals(_countertopsItemsDoc, null))
				{
					_countertopsItemsDoc = new XVReplItemsDoc(this, ATTR_CNT_ITEMS);
				}
				return _countertopsItemsDoc;
			}
		}

		public XVReplItemsDoc CabinetryItemsDoc
		{
			get
			{
				if (ReferenceEquals(_cabinetryItemsDoc, null))
				{
					_cabinetryItemsDoc = new XVReplItemsDoc(this, ATTR_CAB_ITEMS);
				}
				return _cabinetryItemsDoc;
			}
		}

		/// <summary>
		/// Same lazy pattern as the item lists, but builds an XVNewFeaturesDoc.
		/// </summary>
		public XVNewFeaturesDoc NewCabinetFeaturesDoc
		{
			get
			{
				if (ReferenceEquals(_newCabinetFeatures, null))
				{
					_newCabinetFeatures = new XVNewFeaturesDoc(this, ATTR_CABF_ITEMS);
				}
				return _newCabinetFeatures;
			}
		}

		/// <summary>
		/// Identifier that KitchensDoc.Get and Remove(string) match against with ordinary string
		/// equality.
		/// </summary>
		public string Tag
		{
			get { return ReadString(ATTR_KITCHEN_TAG); }
			set { Write(ATTR_KITCHEN_TAG, value); }
		}

		/// <summary>
		/// Stored as an int attribute, separate from the KitchenSizeEdited flag below.
		/// </summary>
		public int KitchenSize
		{
			get { return ReadInt(ATTR_KITCHEN_SIZE); }
			set { Write(ATTR_KITCHEN_SIZE, value); }
		}

		public bool KitchenSizeEdited
		{
			get { return ReadBool(ATTR_KITCHEN_SIZE_EDITED); }
			set { Write(ATTR_KITCHEN_SIZE_EDITED, value); }
		}

		public string Quality
		{
			get { return ReadString(ATTR_QUALITY); }
			set { Write(ATTR_QUALITY, value); }
		}

		public bool QualityEdited
		{
			get { return ReadBool(ATTR_QUALITY_EDITED); }
			set { Write(ATTR_QUALITY_EDITED, value); }
		}

		public string Notes
		{
			get { return ReadString(ATTR_NOTES); }
			set { Write(ATTR_NOTES, value); }
		}
		#endregion
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
	}

	[ClassCertified(NoMonetaryCalculations = true)]
	public class KitchensDoc : XactDoc
	{
		#region meta data

		/// <summary>
		/// Container element whose children are KitchenItemDoc entries.
		/// </summary>
		private static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("XV_AS_BUILT_KITCHENS");

		#endregion

		#region construction

		public KitchensDoc()
			: base(TAG_NAME)
		{
		}

		public KitchensDoc(KitchensDoc peer)
			: base(peer)
		{
		}

		public KitchensDoc(XactDoc parent)
			: base(parent, TAG_NAME)
		{
		}
		#endregion

		#region Root Methods

		/// <summary>
		/// Appends the given kitchen as the last child, with no check for an existing entry with
		/// the same Tag.
		/// </summary>
		public void Add(KitchenItemDoc doc)
		{
			AppendChild(doc);
		}

		public int GetCount()
		{
			return GetChildCount();
		}

		/// <summary>
		/// Creates an empty KitchenItemDoc and asks the base to bind it to the first child; on
		/// failure the out value is null, so callers must test the returned bool.
		/// </summary>
		public bool GetFirst(out KitchenItemDoc doc)
		{
			var rv = new KitchenItemDoc();
			if (GetFirstChild(rv))
			{
				doc = rv;
				return true;
			}
			doc = null;
			return false;
		}

		/// <summary>
		/// Steps from doc to its next sibling using the same fresh-instance pattern; returns false
		/// and a null nextDoc at the end.
		/// </summary>
		public bool GetNext(KitchenItemDoc doc, out KitchenItemDoc nextDoc)
		{
			var rv = new KitchenItemDoc();
			if (GetNextChild(doc, rv))
			{
				nextDoc = rv;
				return true;
			}
			nextDoc = null;
			return false;
		}

		/// <summary>
		/// Binds a new wrapper to the n-th child; what happens when n is out of range is left to
		/// GetNthChild, and a false result yields null.
		/// </summary>
		public bool GetNth(int n, out KitchenItemDoc doc)
		{
			var rv = new KitchenItemDoc();
			if (GetNthChild(n, rv))
			{
				doc = rv;
				return true;
			}
			doc = null;
			return false;
		}

		public bool GetPrev(KitchenItemDoc doc, out KitchenItemDoc prevDoc)
		{
			var rv = new KitchenItemDoc();
			if (GetPrevChild(doc, rv))
			{
				prevDoc = rv;
				return true;
			}
			prevDoc = null;
			return false;
		}

		/// <summary>
		/// Linear scan from the first child that returns the first kitchen whose Tag equals
		/// kitchenTag. If tags repeat, later matches are never found; with no children or no match
		/// it returns false and null. Passing dataDoc as both argument and out target works because
		/// the current value is read before GetNext overwrites it, and the loop stops once GetNext
		/// returns false.
		/// </summary>
		public bool Get(string kitchenTag, out KitchenItemDoc doc)
		{
			KitchenItemDoc dataDoc;

			if (GetFirst(out dataDoc))
			{
				do
				{
					if (dataDoc.Tag == kitchenTag)
					{
						doc = dataDoc;
						return true;
					}

				} while (GetNext(dataDoc, out dataDoc));
			}
			doc = null;
			return false;
		}

		/// <summary>
		/// Removes the given child element; the second argument is passed as null.
		/// </summary>
		public void Remove(KitchenItemDoc doc)
		{
			RemoveChild(doc, null);
		}

		/// <summary>
		/// Removes only the first kitchen with this tag, found through Get, and does nothing when
		/// none matches.
		/// </summary>
		public void Remove(string kitchenTag)
		{
			KitchenItemDoc kitchenDoc;
			if (Get(kitchenTag, out kitchenDoc))
			{
				Remove(kitchenDoc);
			}
		}

		public void RemoveAll()
		{
			RemoveAllChildren();
		}
		#endregion
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}
	}

	/// <summary>
	/// Top-level project document; each section property builds its wrapper on first use and caches
	/// it.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class XVDoc : ProjectDoc
	{
		private XVUIDoc _UI;
		private XVAddFeaturesDoc _addFeatures;
		private XVAdditionsDoc _additions;
		private XTSettingsDoc _xtSettings;
		private XVYearBuiltsDoc _yearBuilts;
		private XVFireplacesDoc _fireplaces;
		private XVSecondaryOccupanciesDoc _secondaryOccupancies;
		private XVAsBuiltDoc _asBuiltDoc;
		private XVBalconiesDoc _balconies;
		private XVAuxiliaryStructuresDoc _auxiliaryStructures;
		private XVWindowsDoc _windowsDoc;
		private XVSqFtDetailsDoc _sqFtDetailsDoc;
		private XVPropInsightInfo _propInsightInfo;

		public XVDoc()
		{
		}

		/// <summary>
		/// Copy constructor; the peer must not be null.
		/// </summary>
		public XVDoc([NotNull] XVDoc peer)
			: base(peer)
		{
		}

		public void Assign([NotNull] XVDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Clears every cached section wrapper, including the subtotal-categories field declared
		/// further down, so each one is rebuilt from the DOM on next access.
		/// </summary>
		protected override void DestroySubElements()
		{
			_UI = null;
			_addFeatures = null;
			_additions = null;
			_xtSettings = null;
			_yearBuilts = null;
			_fireplaces = null;
			_secondaryOccupancies = null;
			_asBuiltDoc = null;
			_balconies = null;
			_auxiliaryStructures = null;
			_windowsDoc = null;
			_sqFtDetailsDoc = null;
			_subtotalCategories = null;
			_propInsightInfo = null;
		}

		/// <summary>
		/// The getter creates the UI section on demand. The setter passes value to Assign on the
		/// current or newly created section instead of swapping the field, so the cached wrapper
		/// stays bound to this document.
		/// </summary>
		[NotNull]
		public XVUIDoc UI
		{
			get
			{
				if (ReferenceEquals(_UI, null))
				{
					_UI = new XVUIDoc(this);
				}
				return _UI;
			}
			set { UI.Assign(value); }
		}

		[NotNull]
		public XVAddFeaturesDoc AddFeatures
		{
			get
			{
				if (ReferenceEquals(_addFeatures, null))
				{
					_addFeatures = new XVAddFeaturesDoc(this);
				}
				return _addFeatures;
			}
		}

		[NotNull]
		public XVAdditionsDoc Additions
		{
			get
			{
				if (ReferenceEquals(_additions, null))
				{
					_additions = new XVAdditionsDoc(this);
				}
				return _additions;
			}
			// Copies into the existing additions section through Assign, in the same way as the UI
			// setter.
			set { Additions.Assign(value); }
		}

		[NotNull]
		public XTSettingsDoc XTSettings
		{
			get
			{
				if (ReferenceEquals(_xtSettings, null))
				{
					_xtSettings = new XTSettingsDoc(this);
				}
				return _xtSettings;
			}
			set { XTSettings.Assign(value); }
		}

		[NotNull]
		public XVYearBuiltsDoc YearBuilts
		{
			get
			{
				if (ReferenceEquals(_yearBuilts, null))
				{
					_yearBuilts = new XVYearBuiltsDoc(this);
				}
				return _yearBuilts;
			}
		}

		[NotNull]
		public XVFireplacesDoc Fireplaces
		{
			get
			{
				if (ReferenceEquals(_fireplaces, null))
				{
					_fireplaces = new XVFireplacesDoc(this);
				}
				return _fireplaces;
			}
		}

		[NotNull]
		public XVSecondaryOccupanciesDoc SecondaryOccupancies
		{
			get
			{
				if (ReferenceEquals(_secondaryOccupancies, null))
				{
					_secondaryOccupancies = new XVSecondaryOccupanciesDoc(this);
				}
				return _secondaryOccupancies;
			}
			set { SecondaryOccupancies.Assign(value); }
		}

		[NotNull]
		public XVAsBuiltDoc AsBuiltDoc
		{
			get
			{
				if (ReferenceEquals(_asBuiltDoc, null))
				{
					_asBuiltDoc = new XVAsBuiltDoc(this);
				}
				return _asBuiltDoc;
			}
			set { AsBuiltDoc.Assign(value); }
		}

		[NotNull]
		public XVBalconiesDoc Balconies
		{
			get
			{
				if (ReferenceEquals(_balconies, null))
				{
					_balconies = new XVBalconiesDoc(this);
				}
				return _balconies;
			}
			set { Balconies.Assign(value); }
		}

		[NotNull]
		public XVAuxiliaryStructuresDoc AuxiliaryStructures
		{
			get
			{
				if (ReferenceEquals(_auxiliaryStructures, null))
				{
					_auxiliaryStructures = new XVAuxiliaryStructuresDoc(this);
				}
				return _auxiliaryStructures;
			}
			set { AuxiliaryStructures.Assign(value); }
		}

		[NotNull]
		public XVWindowsDoc XVWindows
		{
			get
			{
				if (ReferenceEquals(_windowsDoc, null))
				{
					_windowsDoc = new XVWindowsDoc(this);
				}
				return _windowsDoc;
			}
		}

		[NotNull]
		public XVSqFtDetailsDoc XVSqFtDetails
		{
			get
			{
				if (ReferenceEquals(_sqFtDetailsDoc, null))
				{
					_sqFtDetailsDoc = new XVSqFtDetailsDoc(this);
				}
				return _sqFtDetailsDoc;
			}
		}

		/// <summary>
		/// Same lazy caching as the sections above, written with the null-coalescing operator.
		/// </summary>
		private XVSubtotalCategories _subtotalCategories;
		public XVSubtotalCategories SubTotalCategories
		{
			get { return _subtotalCategories ?? (_subtotalCategories = new XVSubtotalCategories(this)); }
		}

		public XVPropInsightInfo PropInsightInfo
		{
			get { return _propInsightInfo ?? (_propInsightInfo = new XVPropInsightInfo(this)); }
		}

		/// <summary>
		/// Public entry point to the base class's converted-tag check, used by
		/// ConvertTagValuationConvertNotify.
		/// </summary>
		public bool CheckConvertedTagExists(string tag)
		{
			return ConvertedTagExists(tag);
		}

		public void SetConvertedTagExists(string tag, bool val)
		{
			SetConvertedTag(tag, val);
		}

		/// <summary>
		/// Returns a new XVDoc built by CloneReferenceFrom on projDoc; what that call shares or
		/// copies depends on the base.
		/// </summary>
		public static XVDoc NewFromProjDoc([NotNull] ProjectDoc projDoc)
		{
			var retVal = new XVDoc();
			retVal.CloneReferenceFrom(projDoc);
			return retVal;
		}

		/// <summary>
		/// Flag kept under the fixed converted-tag key "ValuationConvertNotify" and read and
		/// written through the two wrapper methods above.
		/// </summary>
		public bool ConvertTagValuationConvertNotify
		{
			get { return CheckConvertedTagExists("ValuationConvertNotify"); }
			set { SetConvertedTagExists("ValuationConvertNotify", value); }
		}

		/// <summary>
		/// Runs the base upgrade first, then for restoration projects only applies
		/// valuation-specific changes to this document's DOM.
		/// </summary>
		public override void ConvertFromVersionEleven()
		{
			base.ConvertFromVersionEleven();

			if (Info.ProjType != ProjectType.Restoration)
			{
				return;
			}

			var dom = GetDOM();

			// Scratch XVDoc bound by CloneReferenceFrom(this, false) and handed to the converter
			// with the DOM.
			var dummy = new XVDoc();
			dummy.CloneReferenceFrom(this, false);

			var convertXvTo27 = new ConvertXV26to27(dom, dummy);

			switch (Info.ValuationType)
			{
				case ValuationType.FindEdit:
					convertXvTo27.DoXVBasicConversion();
					break;
				case ValuationType.AdvancedRestoration:
					convertXvTo27.DoXVResConversion();
					break;
				case ValuationType.CMC:
					convertXvTo27.DoXVCmcConversion();
					break;
				case ValuationType.CondoBWI:
					convertXvTo27.DoXVCondoBWIConversion();
					break;
				// These three types share FindEdit's basic conversion; None and any unlisted value
				// leave the DOM untouched.
				case ValuationType.Auto:
				case ValuationType.Cabinetry:
				case ValuationType.BackToBackProject:
					convertXvTo27.DoXVBasicConversion();
					break;
				case ValuationType.None:
				default:
					break;
			}
		}

		/// <summary>
		/// Base upgrade first; after that, only restoration projects with AdvancedRestoration
		/// valuation get the extra DOM conversion.
		/// </summary>
		public override void ConvertFromVersionTwelve()
		{
			base.ConvertFromVersionTwelve();

			if (Info.ProjType != ProjectType.Restoration)
			{
				return;
			}

			var cx = new ConvertXVFrom12to13(GetDOM());

			// Without a default case, any valuation type not listed here also falls through with
			// no conversion.
			switch (Info.ValuationType)
			{
				case ValuationType.FindEdit:
					break;
				case ValuationType.AdvancedRestoration:
					cx.DoResConversion();
					break;
				case ValuationType.CMC:
				case ValuationType.CondoBWI:
				case ValuationType.Cabinetry:
				case ValuationType.Auto:
				case ValuationType.BackToBackProject:
				case ValuationType.None:
					break;
			}
		}

		/// <summary>
		/// Unlike the earlier steps, the valuation-specific conversion runs before the base
		/// conversion here, and non-restoration projects run only the base step before returning
		/// early.
		/// </summary>
		public override void ConvertFromVersionThirteen()
		{
			if (Info.ProjType != ProjectType.Restoration)
			{
				base.ConvertFromVersionThirteen();
				return;
			}

			// Built for every restoration project, but only the AdvancedRestoration branch calls
			// it.
			var cx = new ConvertXVFrom13to14(GetDOM());

			switch (Info.ValuationType)
			{
				case ValuationType.FindEdit:
					break;
				case ValuationType.AdvancedRestoration:
					cx.DoResConversion();
					break;
				case ValuationType.CMC:
				case ValuationType.CondoBWI:
				case ValuationType.Cabinetry:
				case ValuationType.Auto:
				case ValuationType.BackToBackProject:
				case ValuationType.None:
					break;
			}

			base.ConvertFromVersionThirteen();
		}

		/// <summary>
		/// Has no base call; only restoration projects with AdvancedRestoration valuation get the
		/// roof structure appended to the DOM, and every other case does nothing.
		/// </summary>
		public override void ConvertXvRoofStruct()
		{
			if (Info.ProjType != ProjectType.Restoration)
			{
				return;
			}

			switch (Info.ValuationType)
			{
				case ValuationType.AdvancedRestoration:
					ConvertTo27_5.AppendRoofStructure(GetDOM());
					break;
				case ValuationType.FindEdit:
				case ValuationType.CMC:
				case ValuationType.CondoBWI:
				case ValuationType.Cabinetry:
				case ValuationType.Auto:
				case ValuationType.BackToBackProject:
				case ValuationType.None:
					break;
			}
		}
	}
}
