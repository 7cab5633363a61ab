/*
 * Holds the inputs and intermediate results of a residential calculation as public settable
 * properties: story-type fractions, SF totals, room and closet counts, door and window tallies,
 * and per-level arrays. The constructor allocates every array, takes the rooms document from the
 * XVDataRes passed in, sets UsedHomeQuality to "U" and starts with an empty InputData tree. The
 * nested enums name the categories and their counts, which match the fixed array dimensions. No
 * calculation happens inside this class.
 */
namespace XV {
	using Core.Sys;
	using Ixrerio.Data.XVRes;

	public class XVDataResCalc {
		/// <summary>
		/// Array sizes are literals. Windows is 4 × 5, matching the counts of WINDOW_TYPE (4) and
		/// WINDOW_SHAPE (5). Doors is 2 × 6 × 5, matching DOOR_INT_EXT (2), DOOR_TYPE (6) and
		/// DOOR_STYLE (5). Changing an enum's member count means resizing the matching array here
		/// by hand.
		/// </summary>
		public XVDataResCalc([NotNull]XVDataRes xvData) {
			StructY = new double[MAX_LEVELS];
			StructX = new double[MAX_LEVELS];
			EPW = new double[MAX_LEVELS];
			Windows = new int[4, 5];
			FinishedSF = new double[MAX_LEVELS];
			Doors = new int[2, 6, 5];
			IPW = new double[MAX_LEVELS];
			// Rooms is whatever xvData.XVRooms returns at construction, so xvData must already
			// have its rooms set up.
			Rooms = xvData.XVRooms;
			UsedHomeQuality = "U";
			// A fresh symbol tree, separate from the estimate's XpertVars.
			InputData = new ABSymbolTree3Doc();
		}

		[NotNull]
		public XVRoomsDoc Rooms { get; set; }

		[NotNull]
		public ABSymbolTree3Doc InputData { get; set; }

		public double AffluenceFactor { get; set; }

		public double OneStoryFrac { get; set; }

		public double OneAndAHalfStoryFrac { get; set; }

		public double TwoStoryFrac { get; set; }

		public double TwoAndAHalfStoryFrac { get; set; }

		public double ThreeStoryFrac { get; set; }

		public double ThreeAndAHalfStoryFrac { get; set; }

		public double FourStoryFrac { get; set; }

		public double BiLevelFrac { get; set; }

		public double SplitLevelFrac { get; set; }

		public double FinBaseFrac { get; set; }

		public double FinAtticFrac { get; set; }

		public double CalculatedTotalRoomSf { get; set; }

		public double TotalRoomSF  { get; set; }

		public double AdditionalSF  { get; set; }

		public double TotalSF  { get; set; }

		public double GarageAttachedSF  { get; set; }

		public double GarageInSF  { get; set; }

		public double GarageUnderSF  { get; set; }

		[NotNull]
		public double[] FinishedSF  { get; set; }

		public double FirstFloorSF  { get; set; }

		public double BasementSF  { get; set; }

		public double AtticSF  { get; set; }

		public double FinishedAtticSF  { get; set; }

		public double TotalFinishedSF  { get; set; }

		public double TotalStructureSF  { get; set; }

		[NotNull]
		public string UsedHomeQuality { get; set; }

		public int NumStories { get; set; }

		public int NumUnits { get; set; }

		public int NumCentralAirUnits { get; set; }

		public int NumQpFireplaces { get; set; }

		public int NumLivingRooms { get; set; }

		public int NumRecRooms { get; set; }

		public int NumFamilyRooms { get; set; }

		public int NumFoyers { get; set; }

		public int NumStudys { get; set; }

		public int NumLaundrys { get; set; }

		public int NumMudRooms { get; set; }

		public int NumStorageRooms { get; set; }

		public int NumDiningRooms { get; set; }

		public int NumSunRooms { get; set; }

		public int NumWalkinClosets { get; set; }

		public int NumDecks { get; set; }

		public int NumEntries { get; set; }

		public int NumBathrooms { get; set; }

		public int NumFullBathrooms { get; set; }

		public int NumKitchens { get; set; }

		public int NumBedrooms { get; set; }

		public int NumAttachedCarSpaces { get; set; }

		public int NumACSNotPartOfBasement { get; set; }

		public double NumACSNPOBLivingSpaceAbove { get; set; }

		public int TotalNumConsRooms { get; set; }

		public int TotalLivingSpacesRooms { get; set; }

		public int TotalBedroomAndMiscRooms { get; set; }

		public int BedroomClosets { get; set; }

		public int LinenClosets { get; set; }

		public int CoatClosets { get; set; }

		public int NumSportCourts { get; set; }

		public int NumDens { get; set; }

		public int NumLibraries { get; set; }

		public int NumPantries { get; set; }

		public int NumPoolSpas { get; set; }

		public int NumOutdoorKithens { get; set; }

		[NotNull]
		public int[, ,] Doors { get; set; }

		public int IntDoors { get; set; }

		public int ExtDoors { get; set; }

		[NotNull]
		public int[,] Windows  { get; set; }

		public double InteriorWallHeight { get; set; }

		public double ExteriorWallHeight { get; set; }

		[NotNull]
		public double[] IPW { get; set; }

		[NotNull]
		public double[] EPW { get; set; }

		[NotNull]
		public double[] StructX { get; set; }

		[NotNull]
		public double[] StructY { get; set; }

		public int NumOffsets { get; set; }

		public double TotalC { get; set; }

		public double TotalW { get; set; }

		public double TotalWC { get; set; }

		public double TotalPC { get; set; }

		public double TotalPF { get; set; }

		/// <summary>
		/// Sets the length of FinishedSF, IPW, EPW, StructX and StructY, so valid level indexes are
		/// 0 to 9.
		/// </summary>
		internal const int MAX_LEVELS = 10;

		/// <summary>
		/// NUM_DOOR_INT_EXT (2) equals the first dimension of Doors.
		/// </summary>
		public enum DOOR_INT_EXT {
			INTERIOR = 0,
			EXTERIOR = 1,

			NUM_DOOR_INT_EXT
		}

		/// <summary>
		/// NUM_DOOR_STYLES (5) equals one dimension of Doors; new styles go before it.
		/// </summary>
		public enum DOOR_STYLE {
			FLUSH = 0,
			PANELED = 1,
			FRENCH = 2,
			LOUVERED = 3,
			HALF_LOUVERED = 4,

			NUM_DOOR_STYLES // must be last!
		}

		/// <summary>
		/// NUM_DOOR_TYPES (6) equals one dimension of Doors.
		/// </summary>
		public enum DOOR_TYPE {
			STANDARD = 0,
			BIFOLD = 1,
			SLIDING = 2,
			DUTCH = 3,
			POCKET = 4,
			OVERHEAD = 5,

			NUM_DOOR_TYPES // must be last!
		}

		/// <summary>
		/// NUM_WINDOW_SHAPES (5) equals the second dimension of Windows.
		/// </summary>
		public enum WINDOW_SHAPE {
			RECTANGLE = 0,
			FLAT_ARCH = 1,
			ROUND_ARCH = 2,
			ROUND = 3,
			OCTAGON = 4,

			NUM_WINDOW_SHAPES // Must be last
		}

		/// <summary>
		/// NUM_WINDOW_TYPES (4) equals the first dimension of Windows.
		/// </summary>
		public enum WINDOW_TYPE {
			PICTURE = 0,
			DOUBLE_HUNG = 1,
			HORIZ_SLIDING = 2,
			CASEMENT = 3,

			NUM_WINDOW_TYPES // must be last!
		}
	}
}
