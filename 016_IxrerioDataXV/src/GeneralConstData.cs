/*
 * Carries general building figures: the greatest story count, the largest use tag, total square
 * footage and average story height.
 */
using Core.Sys;

namespace Ixrerio.Data.XV {
	
	public class GeneralConstData {
		#region Properties

		public double GreatestNumStories { get; set; }

		[NotNull]
		public string LargestUseTag { get; set; }

		public double TotalSquareFootage { get; set; }

		public int GNSAverageStoryHeight { get; set; }

		#endregion ................................. Properties

	}

}
