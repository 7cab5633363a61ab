using Sketch.Utils;

namespace Sketch.Interface
{
	/// <summary>
	/// Index values depend on the product edition and are read through properties on every access,
	/// so they must not be cached across an edition change.
	/// </summary>
	public class FrameWallHeaderSizeID
	{
		//
		//	When the UK product uses this it is fixed at real values.
		//	These are what the head of the array would be if the FWHS_COUNT
		//	was build to the actual internal count.
		//	Never use these except to index into a size implementation table, if this is still needed.
		//
		public static int FWHS_TWO_X_FOUR 		= 0;
		/// <summary>
		/// The first five indexes are the same in both editions; only the entries after them shift.
		/// </summary>
		public static int FWHS_TWO_X_SIX 		= 1;
		public static int FWHS_TWO_X_EIGHT 		= 2;
		public static int FWHS_TWO_X_TEN 		= 3;
		public static int FWHS_TWO_X_TWELVE 	= 4;
		//
		public static int FWHS_FRMBMM2X6  		=> UK			//	UK
											? -1
											: 5;
		public static int FWHS_FRMBMM2X8 		=> UK			//	UK
											? 5
											: 6;
		public static int FWHS_FRMBMM2X10 		=> UK			//	UK
											? 6
											: 7;
		public static int FWHS_FRMBMM2X12 		=> UK			//	UK
											? 7
											: 8;
		public static int FWHS_FOUR_X_FOUR_ENG 	=> UK			//	UK
											? 8
											: 9;
		public static int FWHS_SIX_X_SIX_ENG 	=> UK			//	UK
											? 9
											: 10;
		//
		public static int Count					=> UK			//	UK
											? 10
											: 11;
		//
		static bool UK { get { return HostSettings.IsGlobalProduct; } }
	}
}
