/*
 * Holds the grouping and filter state of a view as attributes of one XML-backed element: three
 * flags, an integer filter type, and four lists of integer IDs for the room filter and the marked,
 * filtered and collapsed groupings. Each ID list is joined into one string by
 * SysConvert.IntArrayToString on write and parsed back by SysConvert.StringToIntArray on read.
 * Nothing is cached in fields, so every getter reads the element as it was last written.
 * SummaryMatrixStateDoc creates and caches one of these as its child through the parent
 * constructor.
 */
using Core.Sys;

namespace Ixrerio.Data.ProjDoc
{
	[ClassCertified(NoMonetaryCalculations = true)]
	public class GroupingFilterStateDoc : XactDoc
	{
		internal static readonly XMLTag TAG_NAME = XMLTagStrings.GetTag("GroupingFilterState");
		private static readonly XMLTag MARKED_GROUPING = XMLTagStrings.GetTag("markedGrouping");
		private static readonly XMLTag FILTERED_GROUPING = XMLTagStrings.GetTag("filteredGrouping");
		private static readonly XMLTag IS_FILTER_TO_SELECTED = XMLTagStrings.GetTag("isFilterToSelected");
		private static readonly XMLTag IS_LISTVIEW = XMLTagStrings.GetTag("isListView");
		private static readonly XMLTag IS_GROUPING_SELECTION_SINGLE = XMLTagStrings.GetTag("isGroupingSelectionSingle");
		private static readonly XMLTag ROOM_FILTER_TYPE = XMLTagStrings.GetTag("roomFilterType");
		private static readonly XMLTag ROOM_FILTER = XMLTagStrings.GetTag("roomFilter");
		private static readonly XMLTag COLLAPSED_IDS = XMLTagStrings.GetTag("collapsedIDs");


		#region Construct/Destruct/Assign
		public GroupingFilterStateDoc() : base(TAG_NAME)
		{
		}

		public GroupingFilterStateDoc([NotNull] GroupingFilterStateDoc peer) : base(peer)
		{
		}

		/// <summary>
		/// Creates the element under the given parent; SummaryMatrixStateDoc.GroupingFilterDoc uses
		/// this on first access.
		/// </summary>
		public GroupingFilterStateDoc([NotNull] XactDoc parent) : base(parent, TAG_NAME)
		{
		}

		/// <summary>
		/// The class keeps no fields of its own, so copying the base element's content is the whole
		/// assignment.
		/// </summary>
		public void Assign([NotNull] GroupingFilterStateDoc peer)
		{
			base.Assign(peer);
		}
		#endregion

		#region Properties
		public bool IsFilterToSelected
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadBool(IS_FILTER_TO_SELECTED);
			}

			set
			{
				Write(IS_FILTER_TO_SELECTED, value);
			}
		}

		public bool IsListView
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadBool(IS_LISTVIEW);
			}

			set
			{
				Write(IS_LISTVIEW, value);
			}
		}

		public bool IsGroupingSelectionSingle
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_xbool,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadBool(IS_GROUPING_SELECTION_SINGLE);
			}
			set
			{
				Write(IS_GROUPING_SELECTION_SINGLE, value);
			}
		}

		public int[] GetRoomFilter()
		{
			// An empty stored string returns a new zero-length array instead of being handed to
			// StringToIntArray; the same guard is repeated in the three other ID-list getters
			// below.
			string str = ReadString(ROOM_FILTER);
			if (str.Length == 0)
			{
				return new int[0] { };
			}
			return SysConvert.StringToIntArray(str);
		}

		public void SetRoomFilter(int[] filter)
		{
			// The array is kept only as one string, so a later GetRoomFilter returns values parsed
			// from that string.
			Write(ROOM_FILTER, SysConvert.IntArrayToString(filter));
		}

		/// <summary>
		/// Stored under its own type attribute, separate from the ID list kept by GetRoomFilter and
		/// SetRoomFilter.
		/// </summary>
		public int FilterType
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute,
				TypeOfData = TypeOfData.type_integer,
				Use = SchemaUsage.optional,
				RequiresReview = true
			)]
			get
			{
				return ReadInt(ROOM_FILTER_TYPE);
			}

			set
			{
				Write(ROOM_FILTER_TYPE, value);
			}
		}

		public int[] GetMarkedGroupingIDs()
		{
			string str = ReadString(MARKED_GROUPING);
			if (str.Length == 0)
			{
				return new int[0] { };
			}
			return SysConvert.StringToIntArray(str);
		}

		public void SetMarkedGroupingIDs(int[] ids)
		{
			Write(MARKED_GROUPING, SysConvert.IntArrayToString(ids));
		}

		public int[] GetFilteredGroupingIDs()
		{
			string str = ReadString(FILTERED_GROUPING);
			if (str.Length == 0)
			{
				return new int[0] { };
			}
			return SysConvert.StringToIntArray(str);
		}

		public void SetFilteredGroupingIDs(int[] ids)
		{
			Write(FILTERED_GROUPING, SysConvert.IntArrayToString(ids));
		}

		public int[] GetCollapsedIDs()
		{
			string str = ReadString(COLLAPSED_IDS);
			if (str.Length == 0)
			{
				return new int[0] { };
			}
			return SysConvert.StringToIntArray(str);
		}

		public void SetCollapsedIDs(int[] ids)
		{
			Write(COLLAPSED_IDS, SysConvert.IntArrayToString(ids));
		}


		/// <summary>
		/// Reports IsEmpty() of the element and is excluded from the schema, so it is computed on
		/// each read rather than stored as an attribute.
		/// </summary>
		public bool IsNew
		{
			[SchemaMethod(ExcludeFromSchema = true)]
			get
			{
				return IsEmpty();
			}
		}
		#endregion Properties
	}
}
