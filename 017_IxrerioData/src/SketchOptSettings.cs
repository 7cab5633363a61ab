using System;
using Core.Sys;

namespace Ixrerio.Data
{
	/// <summary>
	/// SketchOptSettings XM node.
	/// </summary>
	[ClassCertified(NoMonetaryCalculations = true)]
	public class SketchOptSettings : XactDoc
	{
		#region SketchOptSettings XML Tags

		/// <summary>
		/// Root element for sketch print options. Its SKVIEW children are reached through SktOpt
		/// and the Add/Get/Remove helpers.
		/// </summary>
		private readonly static XMLTag TAG_ID = XMLTagStrings.GetTag("SKTOPTS");

		private readonly static XMLTag ATTR_SKT_TEMPLATE_NAME = XMLTagStrings.GetTag("name");
		private readonly static XMLTag ATTR_EXIST_LEVEL_IMGS = XMLTagStrings.GetTag("existLevImgs");
		private readonly static XMLTag ATTR_PROPOSED_LEVEL_IMGS = XMLTagStrings.GetTag("proposedLevImgs");
		private readonly static XMLTag ATTR_WALL_FRAME_IMGS = XMLTagStrings.GetTag("wfImgs");
		private readonly static XMLTag ATTR_CARPET_ROLL_CUT = XMLTagStrings.GetTag("carpetRollCut");
		private readonly static XMLTag ATTR_DIMENSIONS = XMLTagStrings.GetTag("dimensions");
		private readonly static XMLTag ATTR_TO_FLOOR_FRAMING = XMLTagStrings.GetTag("floorFrTO");
		private readonly static XMLTag ATTR_TO_FLOORING = XMLTagStrings.GetTag("flooringTO");
		private readonly static XMLTag ATTR_TO_FTGS_FOUND = XMLTagStrings.GetTag("ftgsFoundTO");
		private readonly static XMLTag ATTR_TO_ROOF_FRAMING = XMLTagStrings.GetTag("roofFrTO");
		private readonly static XMLTag ATTR_TO_WALL_FRAMING = XMLTagStrings.GetTag("wallFrTO");
		private readonly static XMLTag ATTR_TO_DECK_FRAMING = XMLTagStrings.GetTag("deckFrTO");
		private readonly static XMLTag ATTR_TO_STAIRCASE_FRAMING = XMLTagStrings.GetTag("staircaseFrTO");
		private readonly static XMLTag ATTR_ROOF_ANNOTATIONS = XMLTagStrings.GetTag("roofAnnotations");

		#endregion

		/// <summary>
		/// Cached child wrapper. It is created on first access to SktOpt and cleared in
		/// DestroySubElements.
		/// </summary>
		private SketchOptSetting _sktOpt = null;

		public SketchOptSettings()
			: base(TAG_ID)
		{
		}

		/// <summary>
		/// Copy-Constructor for a XactDoc
		/// </summary>
		/// <param name="peer">SketchOptSettings base XactDoc</param>
		public SketchOptSettings([NotNull] SketchOptSettings peer)
			: base(peer)
		{
		}

		/// <summary>
		/// Construct a new instance of a SketchOptSettings as child of an existing XactDoc
		/// </summary>
		/// <param name="parent">Parent XactDoc</param>
		public SketchOptSettings([NotNull] XactDoc parent)
			: base(parent, TAG_ID)
		{
		}

		/// <summary>
		/// Gets, the tag associated with the XML element.
		/// </summary>
		protected override XMLTag EleTag
		{
			get
			{
				return TAG_ID;
			}
		}

		/// <summary>
		/// Gets or sets, SKT ORIGINS template
		/// </summary>
		[NotNull]
		public SketchOptSetting SktOpt
		{
			[SchemaMethod(SchemaType = SchemaType.Element, Recurrance = Recurrance.OneToMany, RequiresReview = true)]
			get
			{
				// Created on demand so that SktOpt never returns null, which keeps its NotNull
				// contract.
				if (_sktOpt == null)
				{
					_sktOpt = new SketchOptSetting(this);
				}
				return _sktOpt;
			}
			set
			{
				// The setter copies the given value into the cached child instead of replacing the
				// reference.
				SktOpt.Assign(value);
			}
		}

		/// <summary>
		/// Gets or sets, SKT template name
		/// </summary>
		public string TemplateName /* SKT name */
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_string, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadString(ATTR_SKT_TEMPLATE_NAME);
			}
			set
			{
				Write(ATTR_SKT_TEMPLATE_NAME, value);
			}
		}

		/// <summary>
		/// Gets or sets, print existing (pevious) level exteriors with sub-floors
		/// </summary>
		public bool PrintExistLevImgs
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_EXIST_LEVEL_IMGS);
			}
			set
			{
				Write(ATTR_EXIST_LEVEL_IMGS, value);
			}
		}

		/// <summary>
		/// Gets or sets, print proposed level exteriors with sub-floors
		/// </summary>
		public bool PrintProposedLevImgs
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_PROPOSED_LEVEL_IMGS);
			}
			set
			{
				Write(ATTR_PROPOSED_LEVEL_IMGS, value);
			}
		}

		/// <summary>
		/// Gets or sets, print wall frame views
		/// </summary>
		public bool PrintWFImgs
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_WALL_FRAME_IMGS);
			}
			set
			{
				Write(ATTR_WALL_FRAME_IMGS, value);
			}
		}

		/// <summary>
		/// Gets or sets, print roll cut approximations
		/// </summary>
		public bool PrintCarpetRollCut
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_CARPET_ROLL_CUT);
			}
			set
			{
				Write(ATTR_CARPET_ROLL_CUT, value);
			}
		}

		/// <summary>
		/// Gets or sets, print all views with dimensions (default) or all views without dimensions
		/// </summary>
		public bool PrintWithoutDimensions
		{
			// Despite the attribute name, true means views are printed without dimensions. The
			// default, with dimensions, is false.
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_DIMENSIONS);
			}
			set
			{
				Write(ATTR_DIMENSIONS, value);
			}
		}

		/// <summary>
		/// Gets or sets, print floor framing take-offs
		/// </summary>
		public bool PrintFloorFramingTakeoff
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_TO_FLOOR_FRAMING);
			}
			set
			{
				Write(ATTR_TO_FLOOR_FRAMING, value);
			}
		}

		/// <summary>
		/// Gets or sets, print deck framing take-offs
		/// </summary>
		public bool PrintDeckFramingTakeoff
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_TO_DECK_FRAMING);
			}
			set
			{
				Write(ATTR_TO_DECK_FRAMING, value);
			}
		}

		/// <summary>
		/// Gets or sets, print staircase framing take-offs
		/// </summary>
		public bool PrintStaircaseFramingTakeoff
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_TO_STAIRCASE_FRAMING);
			}
			set
			{
				Write(ATTR_TO_STAIRCASE_FRAMING, value);
			}
		}

		/// <summary>
		/// Gets or sets, print flooring take-offs
		/// </summary>
		public bool PrintFlooringTakeoff
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_TO_FLOORING);
			}
			set
			{
				Write(ATTR_TO_FLOORING, value);
			}
		}

		/// <summary>
		/// Gets or sets, print ftgs foundation take-offs
		/// </summary>
		public bool PrintFtgsFoundationTakeoff
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_TO_FTGS_FOUND);
			}
			set
			{
				Write(ATTR_TO_FTGS_FOUND, value);
			}
		}

		/// <summary>
		/// Gets or sets, print roof framing take-offs
		/// </summary>
		public bool PrintRoofFramingTakeoff
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_TO_ROOF_FRAMING);
			}
			set
			{
				Write(ATTR_TO_ROOF_FRAMING, value);
			}
		}

		/// <summary>
		/// Gets or sets, print wall framing take-offs
		/// </summary>
		public bool PrintWallFramingTakeoff
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_TO_WALL_FRAMING);
			}
			set
			{
				Write(ATTR_TO_WALL_FRAMING, value);
			}
		}

		/// <summary>
		/// Gets or sets, print roof annotations
		/// </summary>
		public bool PrintRoofAnnotations
		{
			[SchemaMethod(SchemaType = SchemaType.Attribute, TypeOfData = TypeOfData.type_xbool, Use = SchemaUsage.optional, RequiresReview = true)]
			get
			{
				return ReadBool(ATTR_ROOF_ANNOTATIONS);
			}
			set
			{
				Write(ATTR_ROOF_ANNOTATIONS, value);
			}
		}

		protected override void DestroySubElements()
		{
			// Drops the cached SktOpt so that the next access rebuilds it against the current
			// children.
			_sktOpt = null;
		}

		/// <summary>
		/// Appends the sketchOptSetting element (original SKT origins) to the children of Sketch doc head, wraps around AppendChild
		/// </summary>
		/// <param name="sketchOptSetting">Sketch element</param>
		public void Add([NotNull] SketchOptSetting sketchOptSetting)
		{
			AppendChild(sketchOptSetting);
		}

		/// <summary>
		/// Remove first item matched from child nodes, wraps RemoveChild
		/// </summary>
		/// <param name="doc">Sketch element to remove</param>
		public void Remove(SketchOptSetting doc)
		{
			RemoveChild(doc, null);
		}

		/// <summary>
		/// Get the first SKVIEW Sketch element (the original SKT origins) from the head / children of our Sketch doc,
		/// wraps around GetFirstChild
		/// </summary>
		/// <returns>True if a first element exists</returns>
		public bool GetFirst(out SketchOptSetting doc)
		{
			// A fresh instance is filled by GetFirstChild. The instance is handed out only when a
			// child exists, otherwise doc is null.
			var sk = new SketchOptSetting();
			if (GetFirstChild(sk))
			{
				doc = sk;
				return true;
			}
			//	No Sketch Doc/head/children of head exist
			doc = null;
			return false;
		}

		/// <summary>
		/// Get the first SKVIEW Sketch element with the given DocIndex from children of our Sketch doc
		/// </summary>
		/// <param name="docIdx">Sketch DocIndex to match ON</param>
		/// <param name="doc">Sketch element</param>
		/// <param name="position">Ord position into the results</param>
		/// <returns>True if a matching doc was found</returns>
		public bool GetFirst(int docIdx, out SketchOptSetting doc, out int position)
		{
			// Starts at -1 so the first visited child is counted as position 0. Example: children
			// with DocIndex 5, 7, 9 and docIdx 9 give position 2.
			position = -1;
			if (GetFirst(out doc))
			{
				do
				{
					// Counts every child visited, whether or not it matches, so position is the
					// ordinal among all SKVIEW children.
					position++;
				}
				while (doc.DocIndex != docIdx && GetNext(ref doc));

			}

			// When nothing matches, GetNext has already set doc to null, so false is returned.
			// Position is then left at the last visited index.
			return (doc != null);
		}

		/// <summary>
		/// Get the next SKVIEW Sketch element from children of our Sketch doc, wraps around GetNextChild
		/// </summary>
		/// <param name="doc">Current Sketch element</param>
		/// <param name="nextDoc">Next Sketch element from current doc</param>
		public bool GetNext([NotNull] SketchOptSetting doc, out SketchOptSetting nextDoc)
		{
			// A new instance is filled for each step, so the caller's current element is never
			// modified.
			var nxt = new SketchOptSetting();
			if (GetNextChild(doc, nxt))
			{
				nextDoc = nxt;
				return true;
			}
			//	No more Sketch Doc/head/children of head exist
			nextDoc = null;
			return false;
		}

		/// <summary>
		/// Get the next SKVIEW Sketch element from children of our Sketch doc, wraps around GetNextChild
		/// </summary>
		/// <param name="doc">Current Sketch element</param>
		/// <returns>True is meant for fetching multiple results</returns>
		public bool GetNext(ref SketchOptSetting doc)
		{
			// The same variable is passed by value and as out. The current element is read before
			// it is overwritten with the next one, or with null at the end.
			return GetNext(doc, out doc);
		}

		/// <summary>
		/// Get the next SKVIEW Sketch element from children of our Sketch doc, wraps around GetNextChild
		/// </summary>
		/// <param name="docIdx">Sketch DocIndex to match ON</param>
		/// <param name="doc">Sketch element</param>
		/// <param name="position">Ord position into the results</param>
		/// <returns>True if we successfully fetched the next doc</returns>
		public bool GetNext(int docIdx, ref SketchOptSetting doc, ref int position)
		{
			// Steps past the current element first, so repeated calls return successive matches.
			// Position continues from the caller's value.
			if (GetNext(ref doc))
			{
				do
				{
					position++;
				}
				while (doc.DocIndex != docIdx && GetNext(ref doc));

			}

			return (doc != null);
		}

		/// <summary>
		/// Get the <paramref name="n"/>th SKVIEW Sketch element from children of our Sketch doc, wraps around GetNthChild
		/// </summary>
		/// <param name="n">Zero based instance of XactDoc</param>
		/// <param name="doc">Sketch element</param>
		/// <returns>True is meant for general fetching of multiple results</returns>
		public bool GetNth(int n, out SketchOptSetting doc)
		{
			// Holds null when the index is out of range, so do not rely on the pre-allocated
			// instance after a false result.
			doc = new SketchOptSetting();
			if (GetNthChild(n, doc))
			{
				return true;
			}
			//	No more Sketch Doc/head/children of head exist
			doc = null;
			return false;
		}

		/// <summary>
		/// Deletes all SKVIEW Sketch element in the children of our Sketch doc, wraps around GetFirst and Remove
		/// </summary>
		public void ClearSketchViews()
		{
			SketchOptSetting doc;
			// Always takes the current first child, since each removal shifts the rest forward.
			// The loop ends only when no child remains.
			while (GetFirst(out doc))
			{
				Remove(doc);
			}
		}
	}
}
