/*
 * Holds sketch-derived area measurements as attributes on an AREA_DIM_VARS element, built on the
 * room dimension-variable document it derives from. Each property is a thin pass-through: the
 * getter reads one attribute by its static tag, and the setter writes the value back under the
 * same tag. There is no arithmetic and no check that ties one property to another. The
 * SchemaMethod attributes on the getters declare the schema's limits, and the setters enforce none
 * of them.
 */
using Core.Data;
using Core.Sys;
using Core.Data.Estimation;

namespace Ixrerio.Data.ProjDoc
{
	//////////////////////////////////////////////////////////////////////////////
	//
	// LIAreaDimVars xml doc
	// 
	//////////////////////////////////////////////////////////////////////////////
	[ClassCertified(NoMonetaryCalculations = true)]
	public class LIAreaDimVarsDoc : LIRoomDimVarsDoc
	{
		//------------------------------------
		// area dimension variables
		//------------------------------------
		internal static readonly XMLTag TAG_NAME					= XMLTagStrings.GetTag("AREA_DIM_VARS");
		/// <summary>
		/// Attribute tags are resolved once when the type is initialized and shared by every
		/// instance. Internal visibility lets other code in this assembly address the same
		/// attributes.
		/// </summary>
		internal static readonly XMLTag ATTR_SF_SK_FLOOR			= XMLTagStrings.GetTag("sfSkFloor");
		internal static readonly XMLTag ATTR_SF_SK_TOTAL_FLOOR		= XMLTagStrings.GetTag("sfSkTotalFloor");
		internal static readonly XMLTag	ATTR_SF_SK_INT_WALL			= XMLTagStrings.GetTag("sfSkIntWall");
		internal static readonly XMLTag ATTR_SF_SK_EXT_WALL			= XMLTagStrings.GetTag("sfSkExtWall");
		internal static readonly XMLTag	ATTR_LF_SK_EXT_WALL_PERIM	= XMLTagStrings.GetTag("lfSkExtWallPerim");

		
		//------------------------------------------------------------------
		// Constructors
		//------------------------------------------------------------------
		public LIAreaDimVarsDoc() : base(TAG_NAME)
		{}
		/// <summary>
		/// The peer constructor passes no tag to the base, unlike the other two, so the element
		/// name of a copy depends on the base and on the EleTag override below.
		/// </summary>
		public LIAreaDimVarsDoc(LIAreaDimVarsDoc peer) : base(peer)
		{}
		public LIAreaDimVarsDoc(XactDoc parent) : base(parent, TAG_NAME)
		{}

		/// <summary>
		/// sf of Sketch floor
		/// </summary>
		public double SFSketchFloor
		{
			// The declared limits, at most 999999999.99 with two fraction digits, describe the
			// schema only. This setter neither rounds nor rejects a value such as 1234.567.
			[SchemaMethod(SchemaType=SchemaType.Attribute, 
				TypeOfData=TypeOfData.type_double,
				MaxInclusive=999999999.99,
				FractionDigits=2,
				Use=SchemaUsage.optional, 
				RequiresReview = true, 
				Documentation="Square footage of floor.")]
			get	
			{
				return ReadDouble(ATTR_SF_SK_FLOOR);
			}
			set
			{
				Write(ATTR_SF_SK_FLOOR, value);
			}
		}

		/// <summary>
		/// sf of Sketch total floor
		/// </summary>
		public double SFSketchTotalFloor
		{
			// Total floor and floor are separate attributes and nothing here derives one from the
			// other. They only agree if a caller sets both.
			[SchemaMethod(SchemaType=SchemaType.Attribute, 
				TypeOfData=TypeOfData.type_double,
				MaxInclusive=999999999.99,
				FractionDigits=2,
				Use=SchemaUsage.optional, 
				RequiresReview = true, 
				Documentation="Square footage of the floor of all sketch dimensioned rooms including the area underneath the walls.")]
			get	
			{
				return ReadDouble(ATTR_SF_SK_TOTAL_FLOOR);
			}
			set
			{
				Write(ATTR_SF_SK_TOTAL_FLOOR, value);
			}
		}

		/// <summary>
		/// sf of Sketch Interior Wall
		/// </summary>
		public double SFSketchInteriorWall
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, 
				TypeOfData=TypeOfData.type_double,
				MaxInclusive=999999999.99,
				FractionDigits=2,
				Use=SchemaUsage.optional, 
				RequiresReview = true, 
				Documentation="Square footage of interior wall for all sketch dimensioned rooms.")]
			get	
			{
				return ReadDouble(ATTR_SF_SK_INT_WALL);
			}
			set
			{
				Write(ATTR_SF_SK_INT_WALL, value);
			}
		}

		/// <summary>
		/// sf of Sketch Exterior Wall
		/// </summary>
		public double SFSketchExteriorWall
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, 
				TypeOfData=TypeOfData.type_double,
				MaxInclusive=999999999.99,
				FractionDigits=2,
				Use=SchemaUsage.optional, 
				RequiresReview = true, 
				Documentation="Square footage of exterior wall for all sketch dimensioned rooms.")]
			get	
			{
				return ReadDouble(ATTR_SF_SK_EXT_WALL);
			}
			set
			{
				Write(ATTR_SF_SK_EXT_WALL, value);
			}
		}

		/// <summary>
		/// lf of exterior wall perimeter
		/// </summary>
		public double LFSketchExtWallPerim
		{
			[SchemaMethod(SchemaType=SchemaType.Attribute, 
				TypeOfData=TypeOfData.type_double,
				MaxInclusive=999999999.99,
				FractionDigits=2,
				Use=SchemaUsage.optional, 
				RequiresReview = true, 
				Documentation="Linear feet of exterior wall perimeter for all sketch dimensioned rooms.")]
			get	
			{
				return ReadDouble(ATTR_LF_SK_EXT_WALL_PERIM);
			}
			set
			{
				Write(ATTR_LF_SK_EXT_WALL_PERIM, value);
			}
		}

		//------------------------------------------------------------------
		// EleTag
		// 
		//------------------------------------------------------------------
		protected override XMLTag EleTag
		{
			// Returns the same tag that the parameterless and parent constructors pass to the
			// base, so elements of this class report AREA_DIM_VARS even though they share the room
			// base class.
			get { return TAG_NAME; }
		}

		public void Assign(LIAreaDimVarsDoc peer)
		{
			// Typed overload that accepts only an area peer and hands all the work to the base
			// Assign.
			base.Assign(peer);
		}
	}
}
