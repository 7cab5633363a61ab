using Core.Sys.NoRes;
using Jalterel.Core.Calculations;
using Jalterel.Core.Project.Extensions.ProjDoc;
using Jalterel.Core.Project.ProjDoc;
using Ixrerio.Data.ProjDoc;
using System.Linq;

namespace Ixrerio.MP.Proj.Model.Dim
{
#if false // No caller: 194's DimDoc has an instance FindExtremes of the same signature, which every call binds to; this copy reads DimDoc.Items and IDimSubroomDoc, which 194's DimDoc does not have.
	public static class DimDocExtensions
	{
		/// <summary>
		/// Clamps missing walls that touch subroom srNum to mwLongest and mwTallest and sums their
		/// area, floor length and ceiling length. Returns true if any wall had to be changed by
		/// more than the rounding threshold.
		/// </summary>
		public static bool FindExtremes(this DimDoc doc, int srNum, out double mwArea,
			out double mwFloor, out double mwCeil, ref double mwLongest, ref double mwTallest, bool isMetric)
		{
			bool extreme = false;
			mwArea = mwFloor = mwCeil = 0;
			// Walls in other subrooms that open into this one are checked first, then this
			// subroom's own walls; both add to the same totals.
			if (FindExtremesCheckingOpensInto(doc, srNum, ref mwArea, ref mwFloor, ref mwCeil, ref mwLongest, ref mwTallest, isMetric))
			{
				extreme = true;
			}

			if (FindExtremesCheckingOwn(doc.Items.ElementAtOrDefault(srNum), ref mwArea, ref mwFloor, ref mwCeil, ref mwLongest, ref mwTallest, isMetric))
			{
				extreme = true;
			}
			return extreme;
		}

		private static bool FindExtremesCheckingOwn(IDimSubroomDoc subroom, ref double mwArea,
			ref double mwFloor, ref double mwCeil, ref double mwLongest, ref double mwTallest, bool isMetric)
		{
			bool extreme = false;
			IDimMissingWallsDoc missingWalls = subroom.MissingWalls;

			// Imperial values may differ by up to a sixteenth of a foot before a clamp counts as
			// an expansion, to allow for inch rounding. Metric uses no tolerance.
			var threshold = isMetric ? 0 : 1d/16d;

			foreach (IDimMissingWallDoc doc in missingWalls.Items)
			{
				bool expand = false;

				// A non-positive limit means no limit, so the length is left alone.
				if (mwLongest > 0
					&& doc.GetLengthConvert(isMetric) > mwLongest)
				{
					if (SysMath.CompareDoubles(threshold, doc.GetLengthConvert(isMetric) - mwLongest) < 0)
					{
						expand = true;
					}
					// The clamp always happens, even when the excess is within the threshold and
					// expand stays false.
					doc.PutLengthConvert(mwLongest, isMetric);
				}

				if (mwTallest > 0)
				{
					if (doc.GetHeightConvert(isMetric) > mwTallest)
					{
						if (SysMath.CompareDoubles(threshold, doc.GetHeightConvert(isMetric) - mwTallest) < 0)
						{
							expand = true;
						}
						doc.PutHeightConvert(mwTallest, isMetric);
					}
					var mwHeight = doc.GetHeightConvert(isMetric);
					if (!isMetric)
					{
						// Rounding to the nearest inch lets a wall that is within an inch of the
						// tallest height count as full height.
						mwHeight = SysMath.RoundFeetInchesValueToNearestInch(mwHeight);
					}
					// A full-height wall must open to both floor and ceiling. A shorter wall may
					// not open to both, so both flags are cleared.
					if (SysMath.CompareDoubles(mwHeight, mwTallest) == 0)
					{
						if (!doc.OpensToFloor || !doc.OpensToCeil)
						{
							doc.OpensToFloor = doc.OpensToCeil = true;
							expand = true;
						}
					}
					else if (doc.OpensToFloor && doc.OpensToCeil)
					{
						doc.OpensToFloor = doc.OpensToCeil = false;
						expand = true;
					}
				}

				// Qty scales each total. For example, a 10 ft wall of area 80 with Qty 2 adds 160
				// to the area and 20 to each opening it has.
				mwArea += doc.GetAreaConvert(isMetric) * doc.Qty;
				if (doc.OpensToCeil)
					mwCeil += doc.GetLengthConvert(isMetric) * doc.Qty;
				if (doc.OpensToFloor)
					mwFloor += doc.GetLengthConvert(isMetric) * doc.Qty;
				if (expand)
				{
					extreme = true;
				}
			}
			return extreme;
		}

		private static bool FindExtremesCheckingOpensInto(DimDoc doc, int srNum, ref double mwArea,
			ref double mwFloor, ref double mwCeil, ref double mwLongest, ref double mwTallest, bool isMetric)
		{
			bool extreme = false;
			var threshold = isMetric ? 0 : 1d / 16d;

			foreach (IDimSubroomDoc subroom in doc.Items)
			{
				foreach (IDimMissingWallDoc mw in subroom.MissingWalls.Items)
				{
					// Exterior openings are skipped because they do not point at a subroom index.
					if (!mw.GetOpensIntoExterior() && mw.OpensInto == srNum)
					{
						bool expand = false;

						if (mwLongest > 0
							&& mw.GetLengthConvert(isMetric) > mwLongest)
						{
							if (SysMath.CompareDoubles(threshold, mw.GetLengthConvert(isMetric) - mwLongest) < 0)
							{
								expand = true;
							}
							mw.PutLengthConvert(mwLongest, isMetric);
						}

						if (mwTallest > 0)
						{
							if (mw.GetHeightConvert(isMetric) > mwTallest)
							{
								if (SysMath.CompareDoubles(threshold, mw.GetHeightConvert(isMetric) - mwTallest) < 0)
								{
									expand = true;
								}
								mw.PutHeightConvert(mwTallest, isMetric);
							}
							subroom.DimVarsIXVIVAN.GetRoomHeight(out var roomHeight);
							// When the other room is taller than this limit, the wall can only
							// open to the floor.
							if (roomHeight > mwTallest)
							{
								if (mw.OpensToCeil || !mw.OpensToFloor)
								{
									mw.OpensToCeil = false;
									mw.OpensToFloor = true;
									expand = true;
								}
							}
							else if (mw.GetHeightConvert(isMetric) == mwTallest )
							{
								if (!mw.OpensToCeil || !mw.OpensToFloor)
								{
									mw.OpensToCeil = mw.OpensToFloor = true;
									expand = true;
								}
							}
						}

						mwArea += mw.GetAreaConvert(isMetric) * mw.Qty;
						if (mw.OpensToCeil)
							mwCeil += mw.GetLengthConvert(isMetric) * mw.Qty;
						if (mw.OpensToFloor)
							mwFloor += mw.GetLengthConvert(isMetric) * mw.Qty;
						if (expand)
						{
							extreme = true;
						}
					}
				}
			}

			return extreme;
		}
	}
#endif
}
