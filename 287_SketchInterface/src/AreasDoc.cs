/*
 * Keeps room-area data as XML elements: an AREAS element collects AREA child elements, and each
 * AREA stores one area's names, dimensions, multiplier, living flag, unit and perimeter as
 * attributes. Set copies an Area record into those attributes, and each typed property reads or
 * writes one attribute through the inherited Read and Write helpers. The tag and attribute names
 * are looked up once, in static fields that every instance shares.
 */
using Core.Data;
using Core.Sys;
using Core.Interface.ITables;

using Sketch.Data.Res;

namespace Sketch.Interface
{
	//////////////////////////// AreasDoc ///////////////////////////
	public  class AreasDoc : XactDoc
	{
    /// <summary>
    /// Shared by the constructors and EleTag, so new and existing elements use the same AREAS tag.
    /// </summary>
    internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("AREAS");
     
    public AreasDoc()
      : base(TAG_ID){}

    /// <summary>
    /// The cast makes the call bind to the base constructor that takes one XactDoc, not to the
    /// overload that takes a parent and a tag.
    /// </summary>
    public AreasDoc (AreasDoc peer) : base((XactDoc)peer){}
    public AreasDoc(XactDoc parent)
      : base(parent, TAG_ID)
    {
    }
		protected override XMLTag EleTag { get { return TAG_ID; } }
		
		/// <summary>
		/// Only AreaDoc children can be added this way, so the container holds area elements in the
		/// order they were added.
		/// </summary>
		public void Add (AreaDoc doc)
		{
			AppendChild (doc);
		}
	}

	//////////////////////////// AreaDoc ///////////////////////////
	public  class AreaDoc : XactDoc
	{
    internal static readonly XMLTag TAG_ID = XMLTagStrings.GetTag("AREA");
    internal static readonly XMLTag ATTR_X_DIM = XMLTagStrings.GetTag("xDim");
    internal static readonly XMLTag ATTR_Y_DIM = XMLTagStrings.GetTag("yDim");
    internal static readonly XMLTag ATTR_MULTIPLIER = XMLTagStrings.GetTag("multiplier");
    internal static readonly XMLTag ATTR_LEVEL_NAME = XMLTagStrings.GetTag("levelName");
    internal static readonly XMLTag ATTR_ROOM_NAME = XMLTagStrings.GetTag("roomName");
    internal static readonly XMLTag ATTR_AREA_NAME = XMLTagStrings.GetTag("areaName");
    internal static readonly XMLTag ATTR_IS_LIVING = XMLTagStrings.GetTag("isLiving");
    internal static readonly XMLTag ATTR_UNIT = XMLTagStrings.GetTag("unit");
    internal static readonly XMLTag ATTR_PERIMETER = XMLTagStrings.GetTag("perimeter");
    public AreaDoc()
      : base(TAG_ID){}

    public AreaDoc (AreaDoc peer) : base((XactDoc)peer){}
    public AreaDoc(XactDoc parent)
      : base(parent, TAG_ID)
    {
    }
		
		/// <summary>
		/// Writes all nine attributes from the given Area, overwriting earlier values; a null area
		/// throws on the first field read.
		/// </summary>
		public void Set (Area area)
		{
			LevelName = area.levelName;
			RoomName = area.roomName;
			AreaName = area.areaName;
			xDim = area.xDimension;
			yDim = area.yDimension;
			Multiplier = area.multiplier;
			IsLiving = area.livingArea;
			Unit = area.unitOfMeasure;
			Perimeter = area.perimeter;
		}

		protected override XMLTag EleTag { get { return TAG_ID; } }

		public double xDim
		{
			get { return ReadDouble (ATTR_X_DIM); }
			set { Write (ATTR_X_DIM, value); }
		}
		
		public double yDim
		{
			get { return ReadDouble (ATTR_Y_DIM); }
			set { Write (ATTR_Y_DIM, value); }
		}
		
		// area multiplier
		public double Multiplier
		{
			get { return ReadDouble (ATTR_MULTIPLIER); }
			set { Write (ATTR_MULTIPLIER, value); }
		}
		
		public string LevelName
		{
			get { return ReadString (ATTR_LEVEL_NAME); }
			set { Write (ATTR_LEVEL_NAME, value); }
		}
		
		public string RoomName
		{
			get { return ReadString (ATTR_ROOM_NAME); }
			set { Write (ATTR_ROOM_NAME, value); }
		}
		
		public string AreaName
		{
			get { return ReadString (ATTR_AREA_NAME); }
			set { Write (ATTR_AREA_NAME, value); }
		}
		
		public bool IsLiving
		{
			get { return ReadBool (ATTR_IS_LIVING); }
			set { Write (ATTR_IS_LIVING, value); }
		}
		
		public string Unit
		{
			get { return ReadString (ATTR_UNIT); }
			set { Write (ATTR_UNIT, value); }
		}
		
		/// <summary>
		/// Stored as a double attribute next to the dimensions, not computed from xDim and yDim.
		/// </summary>
		public double Perimeter
		{
			get { return ReadDouble (ATTR_PERIMETER); }
			set { Write (ATTR_PERIMETER, value); }
		}
	}
}
