/*
 * Stores the UI state of the summary matrix as one XML-backed element: a format version, the
 * current view and line-item view as enum integers, several docking layouts kept as hex-encoded
 * byte arrays, the edit-grouping popup size and state, and a search-pad flag. Two child documents,
 * SmartListsDoc and GroupingFilterStateDoc, are created lazily on first access and cached in
 * fields. DestroySubElements drops those caches so the next access builds fresh wrappers. The
 * child setters copy content into the cached child through Assign rather than swapping the object.
 */
using Core.Sys;
using Core.Data;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class SummaryMatrixStateDoc : XactDoc
	{
		/// <summary>
		/// Enum values are stored as their integers: Initial is 0, CombineSummaryAndLineItem 1,
		/// Latest 2, so inserting a member before Latest would change what already stored numbers
		/// mean.
		/// </summary>
		public enum VersionEnum
		{
			Initial,
			CombineSummaryAndLineItem,
			Latest
		}

		/// <summary>
		/// Persisted as integers through CurrentViewEnum, so the order of these members fixes the
		/// stored values; ITEM_VIEW (0) is also the fallback when reading throws.
		/// </summary>
		public enum ViewState
		{
			ITEM_VIEW,
			COMPONENT_VIEW,
			BSC_VIEW,
			SUP_EVENT_VIEW,
			MARKUP_VIEW,
			LAB_SUM_VIEW,
			LABOR_MINIMUMS_VIEW			
		}

		public enum LineItemViewState
		{
			LineItem,
			QuickEntry,
			Summary
		}

		#region Members
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("SumMatrixState");
		private static readonly XMLTag CURRENT_VIEW = XMLTagStrings.GetTag("currentView");
		private static readonly XMLTag CURRENT_LINE_ITEM_VIEW = XMLTagStrings.GetTag("currentLineItemView");
		private static readonly XMLTag VERSION = XMLTagStrings.GetTag("version");
		private static readonly XMLTag ITEM_DOCKING = XMLTagStrings.GetTag("itemDocking");
		private static readonly XMLTag CONTENT_ITEM_DOCKING = XMLTagStrings.GetTag("contentItemDocking");
		private static readonly XMLTag IS_CONTENT_DOCKING = XMLTagStrings.GetTag("isContentDocking");
		private static readonly XMLTag BSC_DOCKING = XMLTagStrings.GetTag("bscDocking");
		private static readonly XMLTag SPT_DOCKING = XMLTagStrings.GetTag("sptDocking");
		private static readonly XMLTag MARKUP_DOCKING = XMLTagStrings.GetTag("markupDocking");
		private static readonly XMLTag LAB_SUM_DOCKING = XMLTagStrings.GetTag("labSumDocking");
		private static readonly XMLTag POPUP_WIDTH = XMLTagStrings.GetTag("editGroupingPopupWidth");
		private static readonly XMLTag POPUP_HEIGHT = XMLTagStrings.GetTag("editGroupingPopupHeight");
		private static readonly XMLTag POPUP_STATE = XMLTagStrings.GetTag("editGroupingState");
		private static readonly XMLTag IS_SEARCHPAD_HIDDEN = XMLTagStrings.GetTag("isSearchPadHidden");

		public const int COMPONENT_LIST_ID = 101;
		public const int BSC_LIST_ID = 102;
		public const int SPT_LIST_ID = 103;
		public const int GROUPING_ID = 104;
		public const int MARKUP_LIST_ID = 105;
		public const int LAB_SUM_LIST_ID = 106;

		/// <summary>
		/// Lazily created child wrappers; they stay null until GroupingFilterDoc or SmartListsDoc
		/// is first read, and DestroySubElements resets them to null.
		/// </summary>
		private GroupingFilterStateDoc _groupingStateDoc = null;
		private SmartListsDoc _smartlistsDoc = null;
		#endregion

		#region Construct/Destruct/Assign
		public SummaryMatrixStateDoc() : base(TAG_NAME)
		{
		}

		public SummaryMatrixStateDoc([NotNull] SummaryMatrixStateDoc peer) : base(peer)
		{
		}

		public SummaryMatrixStateDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		public void Assign([NotNull] SummaryMatrixStateDoc peer)
		{
			base.Assign(peer);
		}

		/// <summary>
		/// Writes (int)VersionEnum.Latest, which is 2, so Version reads back Latest; Version has no
		/// setter, so in this class the attribute is written only here.
		/// </summary>
		public void SetVersionToLatest()
		{
			Write(VERSION, (int)VersionEnum.Latest);
		}
		#endregion

		/// <summary>
		/// Supplies this element's tag name to the base class.
		/// </summary>
		protected override XMLTag EleTag
		{
			get { return TAG_NAME; }
		}

		#region Properties

		public bool IsNew
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				// new only if element is new
				return IsEmpty();
			}
		}
		#region Destroy

		protected override void DestroySubElements()
		{
			// Clears only the cached child wrappers; the next read of GroupingFilterDoc or
			// SmartListsDoc constructs a new wrapper with this element as parent.
			_smartlistsDoc = null;
			_groupingStateDoc = null;
		}
		#endregion Destroy
		public VersionEnum Version
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_enumeration,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				// The stored integer is cast directly, so a value outside 0 to 2 yields an
				// undefined VersionEnum rather than an error.
				return (VersionEnum)ReadInt(VERSION);
			}
		}

		public ViewState CurrentViewEnum
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_enumeration,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				// The catch covers only exceptions thrown by ReadInt; the enum cast itself never
				// throws, so a stored 9 comes back as an undefined ViewState, not ITEM_VIEW.
				try
				{
					return (ViewState)ReadInt(CURRENT_VIEW);
				}
				catch ( System.Exception )
				{
					return ViewState.ITEM_VIEW;
				}
			}
			set
			{
				Write(CURRENT_VIEW, (int)value);
			}
		}

		public LineItemViewState CurrentLineItemView
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_enumeration,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				// Unlike CurrentViewEnum there is no fallback here, so an exception from ReadInt
				// reaches the caller.
				return (LineItemViewState)ReadInt(CURRENT_LINE_ITEM_VIEW);
			}

			set
			{
				Write(CURRENT_LINE_ITEM_VIEW, (int)value);
			}
		}

        public SmartListsDoc SmartListsDoc
		{
			[SchemaMethod(SchemaType = SchemaType.Element,
				Recurrance = Recurrance.ZeroToOne,
				RequiresReview = true
			)]
            get
            {
                // Created on first read and cached, so repeated reads return the same instance
                // until DestroySubElements runs.
                if (_smartlistsDoc == null)
                {
                    _smartlistsDoc = new SmartListsDoc(this);
                }
                return _smartlistsDoc;
            }
            set
            {
                // Goes through the getter, which creates the child if needed, and copies value
                // into it via Assign instead of replacing the reference, so callers holding the
                // cached instance see the new content.
                SmartListsDoc.Assign(value);
            }
		}

		[NotNull]
		public GroupingFilterStateDoc GroupingFilterDoc
		{
			[SchemaMethod(SchemaType = SchemaType.Element,
				Recurrance = Recurrance.ZeroToOne,
				RequiresReview = true
			)]
			get
			{
				if (_groupingStateDoc == null)
				{
					_groupingStateDoc = new GroupingFilterStateDoc(this);
				}
				return _groupingStateDoc;
			}
			set
			{
				// Same pattern as SmartListsDoc: the getter guarantees a non-null child, which
				// then copies the content of value.
				GroupingFilterDoc.Assign(value);
			}
		}

		public byte[] ItemDocking
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				// The attribute is text, so the bytes are round-tripped through hex; the other
				// docking properties below use the same scheme under their own tags.
				return ReadByteArrayFromHex(ITEM_DOCKING);
			}

			set
			{
				WriteByteArrayToHex(ITEM_DOCKING, value);
			}
		}

		public byte[] ContentItemDocking
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadByteArrayFromHex(CONTENT_ITEM_DOCKING);
			}

			set
			{
				WriteByteArrayToHex(CONTENT_ITEM_DOCKING, value);
			}
		}

		public bool IsContentDockingView
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadBool(IS_CONTENT_DOCKING);
			}

			set
			{
				Write(IS_CONTENT_DOCKING, value);
			}
		}

		public byte[] BSCDocking
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadByteArrayFromHex(BSC_DOCKING);
			}

			set
			{
				WriteByteArrayToHex(BSC_DOCKING, value);
			}
		}

		public byte[] SPTDocking
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadByteArrayFromHex(SPT_DOCKING);
			}

			set
			{
				WriteByteArrayToHex(SPT_DOCKING, value);
			}
		}

		public byte[] MarkupDocking
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadByteArrayFromHex(MARKUP_DOCKING);
			}

			set
			{
				WriteByteArrayToHex(MARKUP_DOCKING, value);
			}
		}

		public byte[] LabSumDocking
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_string,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadByteArrayFromHex(LAB_SUM_DOCKING);
			}

			set
			{
				WriteByteArrayToHex(LAB_SUM_DOCKING, value);
			}
		}

		public int EditGroupingPopupWidth
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_integer,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadInt(POPUP_WIDTH);
			}

			set
			{
				Write(POPUP_WIDTH, value);
			}
		}

		public int EditGroupingPopupHeight
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_integer,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadInt(POPUP_HEIGHT);
			}

			set
			{
				Write(POPUP_HEIGHT, value);
			}
		}

		public int EditGroupingPopupState
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_integer,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadInt(POPUP_STATE);
			}

			set
			{
				Write(POPUP_STATE, value);
			}
		}

		public bool IsSearchPadHidden
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadBool(IS_SEARCHPAD_HIDDEN);
			}

			set
			{
				Write(IS_SEARCHPAD_HIDDEN, value);
			}
		}
		#endregion
	}
}
