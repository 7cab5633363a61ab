/*
 * Turns building features into quality points and exposes the tables behind them. Square footage,
 * profile and average ceiling height are scored by walking ordered cutoff tables until the input
 * falls within a tier. The many constants give fixed point values per feature, split by build year
 * against the cutoff and by whether the property is a condo. The rating limits give ascending
 * lower bounds under a 60-point maximum. Public read-only lists pair point values with resource
 * names in matching order.
 */
using Core.Sys;
using Ixrerio.Data.XVRes;

namespace Ixrerio.Data.XV {
	public class QualityWizardPointSystem {
		#region Constants

		/// <summary>
		/// Column indices into the square footage tables: column 0 is the inclusive upper bound of
		/// a tier and column 1 is its point value.
		/// </summary>
		public const int SF_CUTOFF_LEVEL_INDEX = 0;
		public const int SF_POINT_VALUE_INDEX = 1;
		/// <summary>
		/// Row counts of the residential and condo square footage tables. The condo table has one
		/// more tier, and these counts bound the scan in CalculateSquareFootagePoints.
		/// </summary>
		public const int NUM_SF_CUTOFF_LEVELS = 5;
		public const int NUM_CONDO_SF_CUTOFF_LEVELS = (NUM_SF_CUTOFF_LEVELS + 1);
		public const int YEAR_BUILT_CUTOFF = 1940;
		public const int ROOF_YEAR_BUILT_CUTOFF = 1955;

		// Avg Ceiling Height
		private const int WALL_HEIGHT_LEVEL_INDEX = 0;
		/// <summary>
		/// Column indices into AVERAGE_WALL_HEIGHT_POINT_VALUES, laid out the same way as the
		/// square footage tables.
		/// </summary>
		private const int WALL_HEIGHT_POINT_VALUE_INDEX = 1;
		public const int NUM_WALL_HEIGHT_LEVELS = 3;

		// Fireplaces
		public const int POINT_VALUE_MASONRY_FIREPLACE_BEFORE_YEAR_BUILT_CUTOFF = 1;
		public const int POINT_VALUE_MASONRY_FIREPLACE_AFTER_YEAR_BUILT_CUTOFF = 5;
		public const int CONDO_POINT_VALUE_MASONRY_FIREPLACE_BEFORE_YEAR_BUILT_CUTOFF = 1;
		public const int CONDO_POINT_VALUE_MASONRY_FIREPLACE_AFTER_YEAR_BUILT_CUTOFF = 4;

		// Custom Masonry Fireplaces
		public const int POINT_VALUE_CUSTOM_MASONRY_FIREPLACE_BEFORE_YEAR_BUILT_CUTOFF = 1;
		public const int POINT_VALUE_CUSTOM_MASONRY_FIREPLACE_AFTER_YEAR_BUILT_CUTOFF = 6;
		public const int CONDO_POINT_VALUE_CUSTOM_MASONRY_FIREPLACE_BEFORE_YEAR_BUILT_CUTOFF = 1;
		public const int CONDO_POINT_VALUE_CUSTOM_MASONRY_FIREPLACE_AFTER_YEAR_BUILT_CUTOFF = 5;

		// Zero Clearance Fireplace
		public const int POINT_VALUE_ZERO_CLEARANCE_FIREPLACE_BEFORE_YEAR_BUILT_CUTOFF = 2;
		public const int POINT_VALUE_ZERO_CLEARANCE_FIREPLACE_AFTER_YEAR_BUILT_CUTOFF = 3;
		public const int CONDO_POINT_VALUE_ZERO_CLEARANCE_FIREPLACE_BEFORE_YEAR_BUILT_CUTOFF = 2;
		public const int CONDO_POINT_VALUE_ZERO_CLEARANCE_FIREPLACE_AFTER_YEAR_BUILT_CUTOFF = 2;

		// Built-In Bookcase
		public const int POINT_VALUE_BUILT_IN_BOOKCASE_BEFORE_YEAR_BUILT_CUTOFF = 1;
		public const int POINT_VALUE_BUILT_IN_BOOKCASE_AFTER_YEAR_BUILT_CUTOFF = 2;
		public const int CONDO_POINT_VALUE_BUILT_IN_BOOKCASE_BEFORE_YEAR_BUILT_CUTOFF = 1;
		public const int CONDO_POINT_VALUE_BUILT_IN_BOOKCASE_AFTER_YEAR_BUILT_CUTOFF = 2;

		// Walk-In Closet
		public const int POINT_VALUE_FIRST_WALK_IN_CLOSET_BEFORE_YEAR_BUILT_CUTOFF = 1;
		public const int POINT_VALUE_EACH_ADDL_WALK_IN_CLOSET_BEFORE_YEAR_BUILT_CUTOFF = 2;
		public const int POINT_VALUE_FIRST_WALK_IN_CLOSET_AFTER_YEAR_BUILT_CUTOFF = 1;
		public const int POINT_VALUE_EACH_ADDL_WALK_IN_CLOSET_AFTER_YEAR_BUILT_CUTOFF = 2;
		public const int CONDO_POINT_VALUE_WALK_IN_CLOSET_BEFORE_YEAR_BUILT_CUTOFF = 2;
		public const int CONDO_POINT_VALUE_WALK_IN_CLOSET_AFTER_YEAR_BUILT_CUTOFF = 2;

		// Ornate Staircase
		public const int POINT_VALUE_ORNATE_STAIRCASE_BEFORE_YEAR_BUILT_CUTOFF = 4;
		public const int POINT_VALUE_ORNATE_STAIRCASE_AFTER_YEAR_BUILT_CUTOFF = 4;
		public const int CONDO_POINT_VALUE_ORNATE_STAIRCASE_BEFORE_YEAR_BUILT_CUTOFF = 2;
		public const int CONDO_POINT_VALUE_ORNATE_STAIRCASE_AFTER_YEAR_BUILT_CUTOFF = 3;

		// Quality Rating Limits
		public const float ECONOMY_LOWER_LIMIT = 0f;
		/// <summary>
		/// The band lower bounds rise in order from 0 through 12.10, 26.10, 38.10 and 50.10, all
		/// under the 60-point maximum.
		/// </summary>
		public const float STANDARD_LOWER_LIMIT = 12.10f;
		public const float ABOVE_AVERAGE_LOWER_LIMIT = 26.10f;
		public const float CUSTOM_LOWER_LIMIT = 38.10f;
		public const float PREMIUM_LOWER_LIMIT = 50.10f;
		public const float MAXIMUM_QUALITY_POINTS = 60f;

		// Profile
		public const string PROFILE_TAG_1_STORY = "1";
		public const string PROFILE_TAG_1_5_STORY = "1.5";
		public const string PROFILE_TAG_SPLIT_LEVEL = "SPLIT";
		public const string PROFILE_TAG_BI_LEVEL = "BI";
		public const string PROFILE_TAG_FOUR_LEVEL_SPLIT = "4LS";
		public const string PROFILE_TAG_2_STORY = "2";
		public const string PROFILE_TAG_2_5_STORY = "2.5";
		public const string PROFILE_TAG_3_STORY = "3";
		public const string PROFILE_TAG_3_5_STORY = "3.5";
		public const string PROFILE_TAG_4_STORY = "4";

		/// <summary>
		/// Row selectors for PROFILE_SF_POINT_LEVELS, passed as pointScale to
		/// CalculateProfilePoints: row 0 holds the lower square footage thresholds and row 1 the
		/// higher ones.
		/// </summary>
		public const int LOWER_PROFILE_SF_POINT_SCALE_INDEX = 0;
		public const int HIGHER_PROFILE_SF_POINT_SCALE_INDEX = 1;
		/// <summary>
		/// Column count of PROFILE_SF_POINT_LEVELS and the length of PROFILE_POINT_LEVELS; both
		/// tables must keep this many entries for the profile loop to stay in range.
		/// </summary>
		private const int NUM_PROFILE_POINT_LEVELS = 5;

		// Roofing Types
		public const string TAG_ROOFING_METAL_COPPER_SHINGLES = "COP";
		public const string TAG_ROOFING_WOOD_SHINGLES_OR_SHAKES = "W";
		public const string TAG_ROOFING_SLATE = "SL";

		// Central Vacuum
		public const int POINT_VALUE_CENTRAL_VACUUM_SYSTEM_BEFORE_YEAR_BUILT_CUTOFF = 1;
		public const int POINT_VALUE_CENTRAL_VACUUM_SYSTEM_AFTER_YEAR_BUILT_CUTOFF = 1;

		// Additional Moldings
		public const float POINT_VALUE_CROWN_MOLDING_BEFORE_YEAR_BUILT_CUTOFF = 0.25f;
		public const float POINT_VALUE_CROWN_MOLDING_AFTER_YEAR_BUILT_CUTOFF = 0.25f;
		public const float POINT_VALUE_EXPOSED_BEAMS_BEFORE_YEAR_BUILT_CUTOFF = 0.10f;
		public const float POINT_VALUE_EXPOSED_BEAMS_AFTER_YEAR_BUILT_CUTOFF = 0.10f;

		// 8' Tall Doors
		public const float POINT_VALUE_EIGHT_FOOT_DOORS_BEFORE_YEAR_BUILT_CUTOFF = 0.25f;
		public const float POINT_VALUE_EIGHT_FOOT_DOORS_AFTER_YEAR_BUILT_CUTOFF = 0.25f;

		// Arch Top Windows & Doors
		public const float POINT_VALUE_ARCH_TOP_DOORS_BEFORE_YEAR_BUILT_CUTOFF = 0.25f;
		public const float POINT_VALUE_ARCH_TOP_DOORS_AFTER_YEAR_BUILT_CUTOFF = 0.25f;

		// Transom Windows
		public const float POINT_VALUE_TRANSOM_WINDOWS_BEFORE_YEAR_BUILT_CUTOFF = 0.10f;
		public const float POINT_VALUE_TRANSOM_WINDOWS_AFTER_YEAR_BUILT_CUTOFF = 0.10f;

		// Jetted Tubs
		public const float POINT_VALUE_RES_JETTED_TUBS_BEFORE_YEAR_BUILT_CUTOFF = 1f;
		public const float POINT_VALUE_RES_JETTED_TUBS_AFTER_YEAR_BUILT_CUTOFF = 1f;

		// Antique Mantels
		public const int POINT_VALUE_AM_NONE = 2;
		public const int POINT_VALUE_AM_LESS_THAN_20 = 4;
		public const int POINT_VALUE_AM_20_TO_50 = 5;
		public const int POINT_VALUE_AM_MORE_THAN_50 = 7;

		// Condo Specific Items
		public const int CONDO_POINT_VALUE_COFFERED_CEILING_BEFORE_YEAR_BUILT_CUTOFF = 2;
		public const int CONDO_POINT_VALUE_COFFERED_CEILING_AFTER_YEAR_BUILT_CUTOFF = 2;
		public const int CONDO_POINT_VALUE_VAULTED_CEILING_BEFORE_YEAR_BUILT_CUTOFF = 2;
		public const int CONDO_POINT_VALUE_VAULTED_CEILING_AFTER_YEAR_BUILT_CUTOFF = 2;
		public const int CONDO_POINT_VALUE_2_STORY_CEILING_BEFORE_YEAR_BUILT_CUTOFF = 2;
		public const int CONDO_POINT_VALUE_2_STORY_CEILING_AFTER_YEAR_BUILT_CUTOFF = 2;
		public const int CONDO_POINT_VALUE_JETTED_TUB_BEFORE_YEAR_BUILT_CUTOFF = 2;
		public const int CONDO_POINT_VALUE_JETTED_TUB_AFTER_YEAR_BUILT_CUTOFF = 2;

		#endregion ............................ Constants

		#region Fields

		// Different size tiers for condos and subject residentials
		private static int[,] RESIDENTIAL_SF_CUTOFF_LEVELS = {
			{ 2499, 0 },
			{ 3500, 2 },
			{ 4500, 3 },
			{ 6500, 6 },
			{ int.MaxValue, 12 }
		};

		/// <summary>
		/// Each row is an inclusive upper bound with its points, checked in ascending order. The
		/// int.MaxValue row catches every larger size; for example, 1700 sq ft passes 1600 and
		/// stops at the 1800 row for 5 points.
		/// </summary>
		private static int[,] CONDO_SF_CUTOFF_LEVELS = {
			{ 1099, 2 },
			{ 1600, 4 },
			{ 1800, 5 },
			{ 2200, 7 },
			{ 3000, 10 },
			{ int.MaxValue, 12 }
		};

		// Avg Ceiling Height
		private static int[,] AVERAGE_WALL_HEIGHT_POINT_VALUES = {
			{ 8, 0 },
			{ 9, 4 },
			{ int.MaxValue, 6 }
		};

		/// <summary>
		/// Copies the point column of AVERAGE_WALL_HEIGHT_POINT_VALUES in row order, giving {0, 4,
		/// 6}, aligned index by index with AverageWallHeightResNames.
		/// </summary>
		public static int[] AverageWallHeightPointsArray = { AVERAGE_WALL_HEIGHT_POINT_VALUES[0, WALL_HEIGHT_POINT_VALUE_INDEX], AVERAGE_WALL_HEIGHT_POINT_VALUES[1, WALL_HEIGHT_POINT_VALUE_INDEX], AVERAGE_WALL_HEIGHT_POINT_VALUES[2, WALL_HEIGHT_POINT_VALUE_INDEX] };

		// Roofing
		private static readonly string[] _beforeYearBuiltCutoffRoofingTags = { TAG_ROOFING_METAL_COPPER_SHINGLES, TAG_ROOFING_WOOD_SHINGLES_OR_SHAKES, TAG_ROOFING_SLATE };
		/// <summary>
		/// Each row pairs an index into BeforeYearBuiltCutoffRoofingTags with a point value: the
		/// COP and SL rows give 10 points and the W row gives 2.
		/// </summary>
		private static readonly int[,] _roofingPointsBeforeYearBuiltCutoffArray = { { 0, 10 }, { 1, 2 }, { 2, 10 } };

		// Profile
		private static string[] PROFILE_SELECTIONS_AVAILABLE = {
			PROFILE_TAG_1_STORY,
			PROFILE_TAG_1_5_STORY,
			PROFILE_TAG_2_STORY,
			PROFILE_TAG_2_5_STORY,
			PROFILE_TAG_3_STORY,
			PROFILE_TAG_BI_LEVEL,
			PROFILE_TAG_SPLIT_LEVEL,
			PROFILE_TAG_FOUR_LEVEL_SPLIT,
			PROFILE_TAG_3_5_STORY,
			PROFILE_TAG_4_STORY
		};

		/// <summary>
		/// Points for each threshold column of PROFILE_SF_POINT_LEVELS, falling from 5 to 1 as the
		/// threshold falls.
		/// </summary>
		private static int[] PROFILE_POINT_LEVELS = { 5, 4, 3, 2, 1 };

		/// <summary>
		/// Square footage thresholds per point scale, in descending order. The trailing 0 means any
		/// non-negative size earns at least 1 point; for example, 2500 on the lower row fails 4000
		/// and 3000, then meets 2200 in column 2 for 3 points.
		/// </summary>
		private static int[,] PROFILE_SF_POINT_LEVELS = {
			{ 4000, 3000, 2200, 1400, 0 },
			{ 5000, 4000, 3000, 2000, 0 }
		};

		#endregion ............................. Fields

		#region Properties

		public static string[] BeforeYearBuiltCutoffRoofingTags {
			get { return (_beforeYearBuiltCutoffRoofingTags); }
		}

		public static int[,] RoofingPointsBeforeYearBuiltCutoffArray {
			get { return (_roofingPointsBeforeYearBuiltCutoffArray); }
		}

		#endregion ........................... Properties

		#region Methods

		/// <summary>
		/// Scans the chosen table from the smallest tier and returns the points of the first tier
		/// whose upper bound is at least sf. For example, residential 3000 skips 2499 and stops at
		/// 3500 for 2 points, while 2499 or less, including negative sizes, gives 0. Every int is
		/// at most int.MaxValue, so with these tables the last row always matches before the
		/// trailing return.
		/// </summary>
		public static int CalculateSquareFootagePoints(int sf, bool isCondo)  {
			int[,] sfCutOffLevels = RESIDENTIAL_SF_CUTOFF_LEVELS;
			// The loop bound follows the chosen table, so the condo scan covers its extra row and
			// the residential scan stops at its fifth.
			int lastSFCutOffLevelIndex = NUM_SF_CUTOFF_LEVELS;
			if (isCondo)  {
				sfCutOffLevels = CONDO_SF_CUTOFF_LEVELS;
				lastSFCutOffLevelIndex = NUM_CONDO_SF_CUTOFF_LEVELS;
			}
			for (int index = 0; index < lastSFCutOffLevelIndex; index++)  {
				if (sf <= sfCutOffLevels[index, SF_CUTOFF_LEVEL_INDEX])
					return (sfCutOffLevels[index, SF_POINT_VALUE_INDEX]);
			} // for loop
			return (0);
		}

		/// <summary>
		/// Walks the row picked by pointScale from the largest threshold to the smallest and
		/// returns the points for the first one that squareFootage meets or exceeds. For example,
		/// 4500 on the higher row fails 5000, meets 4000 and gets 4 points. pointScale must be 0 or
		/// 1 or the array access throws, and only negative sizes miss every column and fall through
		/// to 0.
		/// </summary>
		public static int CalculateProfilePoints(int squareFootage, int pointScale)  {
			for (int i = 0; i < NUM_PROFILE_POINT_LEVELS; i++)  {
				if (squareFootage >= PROFILE_SF_POINT_LEVELS[pointScale, i])
					return (PROFILE_POINT_LEVELS[i]);
			}
			return (0);
		}

		/// <summary>
		/// Scores only buildings whose yearBuilt is at least YEAR_BUILT_CUTOFF, 1940; earlier years
		/// get 0. The first row whose height bound is at least the input wins, so a height of 8 or
		/// less gives 0, 9 gives 4, and 10 or more gives 6.
		/// </summary>
		public static int CalculateAvgCeilingHeightPoints(int avgCeilingHeight, int yearBuilt)  {
			if (yearBuilt >= YEAR_BUILT_CUTOFF)  {
				for (int index = 0; index < NUM_WALL_HEIGHT_LEVELS; index++)  {
					if (avgCeilingHeight <= AVERAGE_WALL_HEIGHT_POINT_VALUES[index, WALL_HEIGHT_LEVEL_INDEX])
						return (AVERAGE_WALL_HEIGHT_POINT_VALUES[index, WALL_HEIGHT_POINT_VALUE_INDEX]);
				} // for loop
			}
			return (0);
		}

		/// <summary>
		/// Indexes PROFILE_SELECTIONS_AVAILABLE, whose order differs from the order the tag
		/// constants are declared in, for example index 5 is the bi-level tag. An index outside 0
		/// to 9 throws IndexOutOfRangeException.
		/// </summary>
		public static string GetProfileTag(int tagIndex)  {
			return (PROFILE_SELECTIONS_AVAILABLE[tagIndex]);
		}

		#endregion ............................ Methods

		#region ReadOnlyFields

		/// <summary>
		/// Point values 2, 4, 5 and 7, in the same order as AdditionalMoldingsResNames, so the same
		/// index in both lists refers to the same choice.
		/// </summary>
		public static ReadOnlyList<int> AdditionalMoldingsPointsArray =
				new ReadOnlyList<int>(new[] { POINT_VALUE_AM_NONE, POINT_VALUE_AM_LESS_THAN_20, POINT_VALUE_AM_20_TO_50, POINT_VALUE_AM_MORE_THAN_50 });

		public static ReadOnlyList<string> AdditionalMoldingsResNames =
				new ReadOnlyList<string>(new[] { XVRS.NONE, XVRS.LESS_THAN_20PERCENT, XVRS._20_50PERCENT, XVRS.MORE_THAN_50PERCENT });

		/// <summary>
		/// Labels in the same order as AverageWallHeightPointsArray, one per ceiling height tier.
		/// </summary>
		public static ReadOnlyList<string> AverageWallHeightResNames =
				new ReadOnlyList<string>(new[] { XVRS._8, XVRS._9, XVRS._10_OR_MORE });

		/// <summary>
		/// Six labels: an unknown entry first, followed by five entries in the same order as the
		/// ascending rating lower limits.
		/// </summary>
		public static ReadOnlyList<string> OverallQualityResNames =
				new ReadOnlyList<string>(new[] { XVRS.UNKNOWN, XVRS.ECONOMY, XVRS.STANDARD, XVRS.ABOVE_AVERAGE, XVRS.CUSTOM, XVRS.PREMIUM });

		#endregion ......................... ReadOnlyFields
	}

}
