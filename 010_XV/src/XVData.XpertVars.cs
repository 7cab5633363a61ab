/*
 * Holds the static lookup tables and enums that turn short text tags into room types, room sizes,
 * deck shapes, garage sizes and room variables, plus a table of size rows per room type giving
 * square footage and dimensions. Several tag arrays are positional: a tag's index is the value of
 * its enum member, and XVValues objects are built from those arrays with counts taken from the
 * enums. Helper methods read below-grade square-foot details to get basement figures. Other
 * helpers split condition strings joined by '&' or '|' into tokens and pull out the
 * comma-separated ids for one key. The XML tag objects are resolved once, when the type loads.
 */
using System;
using System.Collections.Generic;

using Ixrerio.Data.ProjDoc;
using Ixrerio.Data.XV;

namespace XV
{  
	public abstract partial class XVData
	{
		#region Xpert Var Members

		/// <summary>
		/// Room type tags in positional order, so a tag's index is its enum value. There are 33
		/// entries, the same count passed to _roomTypeIHValues and the same number of entries as
		/// xvRoomSizes. Reordering or inserting a tag shifts every later index.
		/// </summary>
		private static readonly string[] xvDataRoomTags = new string[]
		{
			// MUST stay in same order as enum XVDataRoomTypes
			"UNK", "LIV", "BED", "KIT", "BTH12", "BTH34", "BTH10", "BTH15", "UTL",
			"GRG", "AS", "NR", "UNF", "STR", "RF", "DECK", "POR", "HALL", "DIN",
			"BELRINEX", "LAUN", "NOOK", "WCL", "CAR", "SUN", "GRN", "LAN", "SPRCRT",
			"DEN", "LIB", "PAN", "POL", "OUTKIT"
	    };
		public static string[] xvDataDeckShapes =
		{
			"R",
			"L",
			"I"					// keep this list same order as enum DeckShape
		};
        /// <summary>
        /// Two tags, matching GarageSubType.Count = 2. The array must stay declared above
        /// _garageSubTypeValues, because static initializers in one file run in text order and a
        /// later declaration would still be null when that XVValues is built.
        /// </summary>
        public static string[] xvDataGarageSubTypeTags =
		{
			// MUST stay in same order as enum GarageSubType
			"ATT", "DU"
		};
		/// <summary>
		/// Size tags indexed by RoomSizes, from Small = 0 to ExtraLarge = 3. RoomSizes.Unknown is
		/// -1 and has no tag here.
		/// </summary>
		public static string[] xvRoomSizeTags = 
		{
			"S", "M", "L", "XL"
	    };
		/// <summary>
		/// Sixteen garage size tags, one per GarageSizes member from OneCar (0) to EightAndAHalfCar
		/// (15). That is also the row count of the 16-row tables in xvRoomSizes.
		/// </summary>
		public static string[] xvGarageSizeTags =
		{
			"1", "1.5", "2", "2.5", "3", "3.5", "4", "4.5", "5", "5.5", "6", "6.5", "7", "7.5", "8", "8.5"
		};
        /// <summary>
        /// Room variable tags whose positions match RoomVariables: RT is Type (0), RS is Size (1),
        /// and so on up to OFD at OutdoorFireplace (15). The 16 entries equal RoomVariables.Count,
        /// which _roomVars uses as its bound.
        /// </summary>
        public static string[] xvDataRoomVars = new string[]
	    {
		    "RT", "RS", "RQ", "DS", "DH", "DL", "GST", "HEAT", "BASEMENT", "COV", "ENC", "RQP", "NCW", "LH", "BOP",
			"OFD"
	    };
		/// <summary>
		/// Question section tags grouped under the headings below. Some texts, such as DS, RF, STR
		/// and POL, also appear in other tag arrays here, so a lookup must use the right array.
		/// </summary>
		public static string[] xvDataQuestSectTags = new string[]
	    {
		    // Common Structure & Fixtures
		    "WM", "IWF", "CF", "FC", "RF", "KA", "BF", 
			// Structural Features										  
		    "CVT", "CVF", "EWF", "RC", 
			"EF", "HA", "HS", 
			// Overrides by level for structural features (there are nonoverride versions above)
		    "AWM", "AIWF", "ACF", "AFC", "AEWF", "ARC", 
		    "DS",
		    "AF", "DCF", "DEWF", "DFC", "DIWF", "DRC", "DRF", "DWM", "GCF", "GEWF", "GFC", 
		    "GIWF", "GRC", "GWM", "PCF", "PEWF", "PFC", "PIWF", "PRC", "PWM", "CCF", "CEWF", 
		    "CFC", "CIWF", "CRC", "CWM", "IF", "AC", "FP", "SCF", "SEWF", "SFC", "SIWF", "SRC", "SWM", 
		    "GRCF", "GREWF", "GRFC", "GRIWF", "GRRC", "GRWM", "AFP", 
			// Fixtures & Equipment 
		    "F", "FM", "FND", "SH", "SL", "ROF", "RO",
			"IO", "PU", "P", "S", "Q", "EDW", "POL", "LT", "STR", "ELF", "SA", "CPS", "HCP",
			"WT", "WNM", "WS", "WF", "SCRF", "EWT", "PM", "HH", "AE", "ROS", "OCM", "OA", "OFC", "LANQ", "AEWT"
	    };
		/// <summary>
		/// Whole car count for each garage size index, parallel to xvGarageSizeTags. Half sizes
		/// round down; for example, index 1 ("1.5") gives 1 and index 2 ("2") gives 2.
		/// </summary>
		public static int[] xvDataNumCars =
		{
			1,1,2,2,3,3,4,4,5,5,6,6,7,7,8,8
		};

		// For the IH string processing:
		private static readonly XVValues _garageSubTypeValues = new XVValues(xvDataGarageSubTypeTags, 0, 
                (int) XVData.GarageSubType.Count);
		/// <summary>
		/// Bounds 0 and 33 cover every entry of xvDataRoomTags. The count is written as a literal
		/// rather than taken from an enum, so it must be changed by hand when tags are added.
		/// </summary>
		private static readonly XVValues _roomTypeIHValues = new XVValues(xvDataRoomTags, 0,
			33);

		/// <summary>
		/// Declared after xvDataRoomVars so that the array already exists when this runs in
		/// text-order static initialization.
		/// </summary>
		protected static XVValues _roomVars = new XVValues(xvDataRoomVars, 0, (int) XVData.RoomVariables.Count);

        /// <summary>
        /// One size row: a square-foot figure with a length and width, plus an alternate length and
        /// width. Only the Attic rows in xvRoomSizes set the alternate pair to nonzero values.
        /// </summary>
        public class RoomSizeDef
        {
            /// <summary>
            /// Square-foot figure for the row. In the multi-row tables the last row always has 0
            /// here, while its length and width are still set.
            /// </summary>
            public int SF;
            public double length;
            public double width;
            public double altLength;
            public double altWidth;


            /// <summary>
            /// Stores all five values as given, without checking them against each other. For
            /// example, the Living small row keeps SF 165 with 14 by 10.
            /// </summary>
            public RoomSizeDef(int _sf, double _length, double _width, double _altLength, double _altWidth)
            {
                SF = _sf;
                length = _length;
                width = _width;
                altLength = _altLength;
                altWidth = _altWidth;
            }

            /// <summary>
            /// Builds a row with only a square-foot value and all four dimensions set to 0. The
            /// one-row placeholder tables use it as RoomSizeDef(0).
            /// </summary>
            public RoomSizeDef(int _sf)
            {
                SF = _sf;
                length = 0.0;
                width = 0.0;
                altLength = 0.0;
                altWidth = 0.0;
            }
        }

        /// <summary>
        /// The list of size rows for one room type. Most tables have four rows (Small to
        /// ExtraLarge), placeholders have one, and the entries at indexes 9 and 23 have sixteen.
        /// </summary>
        public class XVRoomSizes
        {
            public RoomSizeDef[] size;

            /// <summary>
            /// Keeps a reference to the array passed in rather than a copy. Each table below passes
            /// a new array literal, so no two room types share rows.
            /// </summary>
            public XVRoomSizes(params RoomSizeDef[] array)
            {
                size = array;
            }
            /// <summary>
            /// Allocates GarageSizes.Count (16) slots, all null, which the caller must fill before
            /// any row is read.
            /// </summary>
            public XVRoomSizes()
            {
                size = new RoomSizeDef[(int)XVData.GarageSizes.Count];
            }
        }

		/// <summary>
		/// Size tables indexed by position. There are 33 entries, the same count as xvDataRoomTags,
		/// so an entry's index has to line up with the room type it serves. The entry with no label
		/// comment keeps the later tables in their positions, and removing any entry shifts all
		/// that follow.
		/// </summary>
		public static XVRoomSizes[] xvRoomSizes = new XVRoomSizes[]
		{
			//EnergyLib.RoomType.Unknown = 0
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef (0)
				}
			),	

			//EnergyLib.RoomType.Living
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(165, 14, 10, 0, 0),
					new RoomSizeDef(240, 18, 12, 0, 0),
					new RoomSizeDef(300, 20, 14, 0, 0),
					new RoomSizeDef(0, 22, 16, 0, 0)
				}
			),	

			//EnergyLib.RoomType.Bedroom
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(50, 8, 6, 0, 0),
					new RoomSizeDef(110, 10, 10, 0, 0),
					new RoomSizeDef(175, 14, 12, 0, 0),
					new RoomSizeDef(0, 16, 14, 0, 0)
				}
			),	

			//EnergyLib.RoomType.Kitchen
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(54, 9, 6, 0, 0),
					new RoomSizeDef(110, 11, 10, 0, 0),
					new RoomSizeDef(165, 15, 11, 0, 0),
					new RoomSizeDef(0, 18, 12, 0, 0)
				}
			),	
	
			//EnergyLib.RoomType.Bath12
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(25, 5, 5, 0, 0),
					new RoomSizeDef(40, 8, 5, 0, 0),
					new RoomSizeDef(80, 10, 8, 0, 0),
					new RoomSizeDef(0, 12, 10, 0, 0)
				}
			),	

			//EnergyLib.RoomType.Bath34(8x10)
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(25, 5, 5, 0, 0),
					new RoomSizeDef(40, 8, 5, 0, 0),
					new RoomSizeDef(80, 10, 8, 0, 0),
					new RoomSizeDef(0, 12, 10, 0, 0)
				}
			),	

			//EnergyLib.RoomType.Bath10(10x15)
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(25, 5, 5, 0, 0),
					new RoomSizeDef(40, 8, 5, 0, 0),
					new RoomSizeDef(80, 10, 8, 0, 0),
					new RoomSizeDef(0, 12, 10, 0, 0)
				}
			),	

			//EnergyLib.RoomType.Bath15(15x20)
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(25, 5, 5, 0, 0),
					new RoomSizeDef(40, 8, 5, 0, 0),
					new RoomSizeDef(80, 10, 8, 0, 0),
					new RoomSizeDef(0, 12, 10, 0, 0)
				}
			),	

			//EnergyLib.RoomType.Office
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(35, 7, 5, 0, 0),
					new RoomSizeDef(85, 10, 8, 0, 0),
					new RoomSizeDef(135, 12, 10, 0, 0),
					new RoomSizeDef(0, 15, 12, 0, 0)
				}
			),	
			
			//EnergyLib.RoomType.Garage
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(280,		20, 14, 0, 0),
					new RoomSizeDef(396,		22, 18, 0, 0),
					new RoomSizeDef(576,		24, 24, 0, 0),
					new RoomSizeDef(672,		24, 28, 0, 0),

					new RoomSizeDef(780,		26, 30, 0, 0),
					new RoomSizeDef(884,		26, 34, 0, 0),
					new RoomSizeDef(1040,		26, 40, 0, 0),
					new RoomSizeDef(1144,		26, 44, 0, 0),
				
					new RoomSizeDef(1248,		26, 48, 0, 0),
					new RoomSizeDef(1404,		27, 52, 0, 0),
					new RoomSizeDef(1512,		27, 56, 0, 0),
					new RoomSizeDef(1674,		27, 62, 0, 0),

					new RoomSizeDef(1782,		27, 66, 0, 0),
					new RoomSizeDef(1890,		27, 70, 0, 0),
					new RoomSizeDef(1998,		27, 74, 0, 0),

					new RoomSizeDef(0,			27, 80, 0, 0)
				}
			),

			//EnergyLib.RoomType.Attic
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(50, 10, 5, 0, 0),
					new RoomSizeDef(120, 24, 5, 12, 10),
					new RoomSizeDef(280, 40, 7, 20, 14),
					new RoomSizeDef(0, 20, 14, 0, 0)
				}
			),	
			
			//EnergyLib.RoomType.Nook
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(0)
				}
			),	
			
			//EnergyLib.RoomType.WaterClose
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(0)
				}
			),	

			//EnergyLib.RoomType.Unfinished
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(0)
				}
			),	

			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(0)
				}
			),	

			//EnergyLib.RoomType.StorageShedWorkShop
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(120, 12, 10, 0, 0),
					new RoomSizeDef(364, 24, 14, 0, 0),
					new RoomSizeDef(768, 32, 24, 0, 0),
					new RoomSizeDef(0, 40, 30, 0, 0)
				}
			),	

			//EnergyLib.RoomType.UtilityRoom
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(80, 10, 8, 0, 0),
					new RoomSizeDef(120, 12, 10, 0, 0),
					new RoomSizeDef(200, 20, 10, 0, 0),
					new RoomSizeDef(0, 40, 12, 0, 0)
				}
			),	
			
			//EnergyLib.RoomType.Porch
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(30, 10, 3, 0, 0),
					new RoomSizeDef(60, 15, 4, 0, 0),
					new RoomSizeDef(90, 15, 6, 0, 0),
					new RoomSizeDef(0, 15, 8, 0, 0)
				}
			),	

			//EnergyLib.RoomType.Hall
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(165, 14, 10, 0, 0),
					new RoomSizeDef(240, 18, 12, 0, 0),
					new RoomSizeDef(300, 20, 14, 0, 0),
					new RoomSizeDef(0, 22, 16, 0, 0)
				}
			),	

			//EnergyLib.RoomType.FamilyRoom
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(50, 8, 6, 0, 0),
					new RoomSizeDef(110, 10, 10, 0, 0),
					new RoomSizeDef(175, 14, 12, 0, 0),
					new RoomSizeDef(0, 16, 14, 0, 0)
				}
			),	

			//EnergyLib.RoomType.Entry
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(35, 7, 5, 0, 0),
					new RoomSizeDef(85, 10, 8, 0, 0),
					new RoomSizeDef(135, 12, 10, 0, 0),
					new RoomSizeDef(0, 15, 12, 0, 0)
				}
			),	
			
			//EnergyLib.RoomType.Laundry
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(50, 8, 6, 0, 0),
					new RoomSizeDef(110, 10, 10, 0, 0),
					new RoomSizeDef(175, 14, 12, 0, 0),
					new RoomSizeDef(0, 16, 14, 0, 0)
				}
			),	
			
			//EnergyLib.RoomType.Deck
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(35, 7, 5, 0, 0),
					new RoomSizeDef(85, 10, 8, 0, 0),
					new RoomSizeDef(135, 12, 10, 0, 0),
					new RoomSizeDef(0, 15, 12, 0, 0)
				}
			), 

			//EnergyLib.RoomType.Garden
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(280, 20, 14, 0, 0),
					new RoomSizeDef(396, 22, 18, 0, 0),
					new RoomSizeDef(576, 24, 24, 0, 0),
					new RoomSizeDef(672, 24, 28, 0, 0),

					new RoomSizeDef(780, 26, 30, 0, 0),
					new RoomSizeDef(884, 26, 34, 0, 0),
					new RoomSizeDef(1040, 26, 40, 0, 0),
					new RoomSizeDef(1144, 26, 44, 0, 0),
				
					new RoomSizeDef(1248, 26, 48, 0, 0),
					new RoomSizeDef(1404, 27, 52, 0, 0),
					new RoomSizeDef(1512, 27, 56, 0, 0),
					new RoomSizeDef(1674, 27, 62, 0, 0),

					new RoomSizeDef(1782, 27, 66, 0, 0),
					new RoomSizeDef(1890, 27, 70, 0, 0),
					new RoomSizeDef(1998, 27, 74, 0, 0),

					new RoomSizeDef(0, 27, 80, 0, 0)
				}
			), 

			//EnergyLib.RoomType.Sunroom
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(165, 14, 10, 0, 0),
					new RoomSizeDef(240, 18, 12, 0, 0),
					new RoomSizeDef(300, 20, 14, 0, 0),
					new RoomSizeDef(0, 22, 16, 0, 0)
				}
			),	
			
			//EnergyLib.RoomType.Lanai
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(288, 24, 12, 0, 0),
					new RoomSizeDef(480, 24, 20, 0, 0),
					new RoomSizeDef(720, 30, 24, 0, 0),
					new RoomSizeDef(0, 38, 24, 0, 0)
				}
			),
		
			//EnergyLib.RoomType.Hottub
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(288, 24, 12, 0, 0),
					new RoomSizeDef(480, 24, 20, 0, 0),
					new RoomSizeDef(720, 30, 24, 0, 0),
					new RoomSizeDef(0, 38, 24, 0, 0)
				}
			),	

			//EnergyLib.RoomType.SwimmingPool
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(500, 50, 10, 0, 0),
					new RoomSizeDef(800, 40, 20, 0, 0),
					new RoomSizeDef(1204, 43, 28, 0, 0),
					new RoomSizeDef(0, 60, 30, 0, 0)
				}
			),	

			//EnergyLib.RoomType.Den
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(140, 14, 10, 0, 0),
					new RoomSizeDef(240, 18, 12, 0, 0),
					new RoomSizeDef(300, 20, 14, 0, 0),
					new RoomSizeDef(0, 22, 16, 0, 0)
				}
			),

			//EnergyLib.RoomType.Library
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(140, 14, 10, 0, 0),
					new RoomSizeDef(240, 18, 12, 0, 0),
					new RoomSizeDef(300, 20, 14, 0, 0),
					new RoomSizeDef(0, 22, 16, 0, 0)
				}
			),	

			//EnergyLib.RoomType.Pantry
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(35, 7, 5, 0, 0),
					new RoomSizeDef(85, 10, 8, 0, 0),
					new RoomSizeDef(135, 12, 10, 0, 0),
					new RoomSizeDef(0, 15, 12, 0, 0)
				}
			),	
			
			//EnergyLib.RoomType.PoolPatio
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(500, 50, 10, 0, 0),
					new RoomSizeDef(800, 40, 20, 0, 0),
					new RoomSizeDef(1204, 43, 28, 0, 0),
					new RoomSizeDef(0, 60, 30, 0, 0)
				}
			),
			
			//EnergyLib.RoomType.OutdoorKitchen
			new XVRoomSizes (new RoomSizeDef[] // Small Medium Large XLarge
				{
					new RoomSizeDef(80, 10, 8, 0, 0),
					new RoomSizeDef(120, 12, 10, 0, 0),
					new RoomSizeDef(200, 20, 10, 0, 0),
					new RoomSizeDef(0, 40, 12, 0, 0)
				}
			)
		};

        #region Xpert Var Enums

        /// <summary>
        /// Each member's value is the index of its tag in xvDataRoomVars. Count (16) is the array
        /// length and is used as the _roomVars bound.
        /// </summary>
        public enum RoomVariables
		{
			Type = 0,
			Size,
			Quality,
			DeckShape,
			DeckHeight,
			DeckLevels,
            GarageSubType,
			Heated,
			Basement,
            Covered,
			Enclosed,
			QualityPoints,
			NumberOfCarportWalls,
            LanaiHeight,
            BuiltOverPool,
            OutdoorFireplace,
            Count
		}
		/// <summary>
		/// Members run from 0 to 15, so Count equals 16. MaxCount is set to that same value
		/// explicitly, and it also sizes the default XVRoomSizes array.
		/// </summary>
		public enum GarageSizes
		{
			OneCar = 0,
			OneAndAHalfCar,
			TwoCar,
			TwoAndAHalfCar,
			ThreeCar,
			ThreeAndAHalfCar,
			FourCar,
			FourAndAHalfCar,
			FiveCar,
			FiveAndAHalfCar,
			SixCar,
			SixAndAHalfCar,
			SevenCar,
			SevenAndAHalfCar,
			EightCar,
			EightAndAHalfCar,
			Count,
			MaxCount = 16
		}
		public enum RoomSizes
		{
			/// <summary>
			/// Unknown is -1 so that Small starts at 0 and matches index 0 of xvRoomSizeTags. A
			/// size of -1 must not be used directly as an array index.
			/// </summary>
			Unknown = -1,
            Small,
			Medium,
			Large,
			ExtraLarge,
			Count
		}
        public enum DeckShape
        {
            Rectangle = 0,
            LShape,
            Irregular,
            Count
        };
        public enum GarageSubType
        {
            /// <summary>
            /// Values 0 and 1 index xvDataGarageSubTypeTags, and Count bounds _garageSubTypeValues.
            /// </summary>
            Attached = 0,
            Basement,
            Count
        };
        // Style when we process the QuestionAnswers XML strings of routed
		// Xpert Vars
        private enum XVProcessSection
        {
            /// <summary>
            /// None is -1, so the first real section is 0 and Count ends up as 7.
            /// </summary>
            None = -1,
            CommonStructureFixtures,
            StructuralFeatures,
            FixturesEquipment,
            HeatingSystems,
            CoolingSystems,
            FireplaceSystems,
            ComboHeatingAndCoolingSystems,
            Count
        };
		private enum XVProcessSectionFractions
		{
			/// <summary>
			/// None is -1, so InteriorWallSystem is 0 and Count is 11.
			/// </summary>
			None = -1,
			InteriorWallSystem,
			ExteriorWallFinish,
			RoofType,
			RoofSystem,
			RoofCovering,
			FloorSystem,
			TypeOfConstruction,
			Foundation,
			FoundationMaterial,
			WindowDensity,
			ExteriorShellOnly,
			Count
		};

        #endregion
      
        #endregion

		/// <summary>
		/// Basement figures are taken only from the first below-grade item that GetSFDetailItems
		/// returns, and any further items are ignored. With no below-grade items, all three outputs
		/// are 0. Otherwise the shallow share is whatever the full share leaves of 100; for
		/// example, a PercentFullBasement of 70 gives a shallowBasement of 30.
		/// </summary>
		public static void GetFoundationValuesFromSFDetail(XVSqFtDetailsDoc sfDetails,
			out int basementPct, out int fullBasement, out int shallowBasement)
		{
			List<XVSqFtDetailDoc> items = GetSFDetailItems(sfDetails, XVSqFtUtil.GradeType.Below);
			if (items.Count == 0)
			{
				basementPct = 0;
				fullBasement = 0;
				shallowBasement = 0;
				return;
			}
			XVSqFtDetailDoc item = items[0];
			basementPct = item.PercentOfGround;
			fullBasement = item.PercentFullBasement;
			shallowBasement = 100 - fullBasement;
		}

		/// <summary>
		/// Counts the below-grade items, so each item counts as one level. No items give 0.
		/// </summary>
		protected static int GetBelowGradeLevelsFromSFDetail(XVSqFtDetailsDoc sfDetails)
		{
			int levels = 0;
			List<XVSqFtDetailDoc> items = GetSFDetailItems(sfDetails, XVSqFtUtil.GradeType.Below);
			levels += items.Count;
			return levels;
		}

		/// <summary>
		/// First strips parentheses through StripParenthesis, which may replace the string. It then
		/// splits on both '&amp;' and '|', so the code keeps no record of which operator joined two
		/// terms. Every space is removed from each token; for example, "RT = LIV &amp; RS = M"
		/// becomes ["RT=LIV", "RS=M"]. Two delimiters in a row leave an empty token.
		/// </summary>
		protected static string[] ExplodeIHString(string ihString)
		{

			StripParenthesis(ref ihString);
			char[] delims = new char[] { '&', '|' };
			string[] parts = ihString.Split(delims);
			int numParts = parts.Length;
			string[] export = new string[numParts];
			for (int counter = 0; counter < numParts; counter++)
			{
				string unmodified = parts[counter];
				string modified = unmodified.Replace(" ", "");
				export[counter] = modified;
			}
			return export;
		}
		/// <summary>
		/// Finds the first token whose text before '=' equals startsWith exactly, and returns the
		/// comma-separated ids that follow it. For example, startsWith "RT" with the token "RT=1,2"
		/// gives ["1", "2"]. The search stops after that first match, and it returns an empty list
		/// when no token matches.
		/// </summary>
		protected static List<string> ParseIHLine(string startsWith, string[] rawParts)
		{
			List<string> exportRoomIds = new List<string>();
			foreach (string rawPart in rawParts)
			{
				string[] segment = rawPart.Split(new char[] { '=' });
				// String.Split always returns at least one element, so this test always passes.
				if (segment.Length > 0)
				{
					if (segment[0] == startsWith)
					{
						// Replace removes every occurrence of startsWith in the token, not only
						// the leading one. Any '=' or '-' characters are then dropped before the
						// remainder is split on commas.
						string onlyNumbers = rawPart.Replace(startsWith, "");
						onlyNumbers = onlyNumbers.Replace("=", "");
						onlyNumbers = onlyNumbers.Replace("-", "");
						onlyNumbers = onlyNumbers.Trim();
						string[] deskIds = onlyNumbers.Split(new char[] { ',' });
						exportRoomIds.AddRange(deskIds);
						break;
					}
				}
			}
			return exportRoomIds;
		}
		/// <summary>
		/// Returns true only for an exact, case-sensitive match with a single letter A to F or a
		/// digit 1 to 6. Lowercase letters, padded strings and longer strings all return false.
		/// </summary>
		protected static bool IsSeismicZone(string expr)
		{
			return (expr == "A" || expr == "B" || expr == "C" ||
			 expr == "D" || expr == "E" || expr == "F" ||
			 expr == "1" || expr == "2" || expr == "3" || expr == "4" ||
			 expr == "5" || expr == "6");
		}

        #region Xpert2 Static Methods

        /// <summary>
        /// Each tag object is looked up once by name through XMLTagStrings.GetTag when the type
        /// loads, and then reused.
        /// </summary>
        private static readonly Core.Sys.XMLTag ATTR_VALUE =
            Core.Sys.XMLTagStrings.GetTag("value");
        private static readonly Core.Sys.XMLTag ATTR_TYPE =
            Core.Sys.XMLTagStrings.GetTag("type");
		private static readonly Core.Sys.XMLTag ATTR_XPERT_VAR =
			Core.Sys.XMLTagStrings.GetTag("XPERT_VAR");
		private static readonly Core.Sys.XMLTag ATTR_NAME =
			Core.Sys.XMLTagStrings.GetTag("name");
		private static readonly Core.Sys.XMLTag ATTR_ITERATED_XPERT_VAR =
			Core.Sys.XMLTagStrings.GetTag("ITERATED_XPERT_VAR");
		private static readonly Core.Sys.XMLTag ATTR_PROJECT_INFO =
			Core.Sys.XMLTagStrings.GetTag("PROJECT_INFO");
		private static readonly Core.Sys.XMLTag ATTR_XPERT_VARS =
			Core.Sys.XMLTagStrings.GetTag("XPERT_VARS");
		private static readonly Core.Sys.XMLTag ATTR_IXV_VALUE =
			Core.Sys.XMLTagStrings.GetTag("IXV_VALUE");

        #endregion
    }
}
