using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using Sketch.Interface.Extras;

namespace Sketch.Sys
{
	/// <summary>
	/// Orders primitives for painting: output index 0 is drawn first, so later entries cover
	/// earlier ones.
	/// </summary>
	[SuppressMessage("ReSharper", "InconsistentNaming")]
	public static class Primitive3dSorterSimple {

		public static void GetSortedPaintersAlgorythm(List<Primitive3d> input, List<Primitive3d> output, bool fast)
		{
			if (fast)
			{
				// Binary insertion keeps output ordered by Primitive3d.CompareTo. Equal sampleZ
				// values may land in any order among themselves.
				FastSortByCenter(input, output);
			} else {
				AccurateSort(input, output);
			}
		}

		private static void FastSortByCenter(List<Primitive3d> input, List<Primitive3d> output)
		{
			foreach (Primitive3d param in input)
			{
				int pos = output.BinarySearch(param);
				if (pos < 0)
					pos = ~pos;
				output.Insert(pos, param);
			}
		}

		private static void AccurateSort(List<Primitive3d> input, List<Primitive3d> output)
		{
			// Simplified version of 'The Newell algorythm' (from Foley P670)
			var cnt = input.Count;
			// Row i holds one sbyte per primitive. A -1 at column k means i must be painted after
			// k, 1 means the reverse, and 0 means no constraint.
			var behindness = new List<List<sbyte>>(cnt);

			// First create a 2 2d array 
			for (var index = 0; index < cnt; index++)
			{
				behindness.Add(new List<sbyte>(cnt));
			}

			// Compare each with all others
			for (var ix = 0; ix < cnt; ix++)
			{
				// Starting jx at ix and appending to both rows keeps column k of every row
				// referring to input[k], since row jx receives its earlier entries before its
				// diagonal.
				for (var jx = ix; jx < cnt; jx++)
				{
					if (ix == jx) {
						// Always zero for a prim to itself always covers
						behindness[ix].Add(0);
						continue;
					}

					GetBehideness(input[ix], input[jx], out var ans12, out var ans21);
					behindness[ix].Add(ans12);
					behindness[jx].Add(ans21);
				}
			}

			// Now do sort - one at a time process guaranteed not to be behind others
			// until empty.. next move up on removed std index as we've removed one 
			while (input.Count > 0)
			{
				var currentSize = input.Count;

				// Walks backward so RemoveAt does not shift entries still to visit. Removing a row
				// also removes its column from every other row, and input ends up empty.
				for (var i = input.Count - 1; i >= 0; i--)
				{
					// if element[i] always previous primtves in order then move it out
					if (behindness[i].Contains(-1)) continue;

					output.Add(input[i]);
					input.RemoveAt(i);
					behindness.RemoveAt(i);

					// Removes a compare to this current item
					for (var j = behindness.Count - 1; j >= 0; j--)
					{
						behindness[j].RemoveAt(i);
					}
				}
				
				// If we didn't find any obvious ones to remove
				if (currentSize == input.Count) {
					// Remove the item from the list that has the least number of overlapped
					// prims within it
					int removeIndex = -1;
					// A row holds at most Count - 1 entries of -1, so this starting value
					// guarantees a pick. The <= test chooses the last row with the fewest.
					int minCharges = input.Count;
					for (int j = 0, n = input.Count; j < n; j++) {
						List<sbyte> row = behindness[j];
						int charges = row.Count(it => it == -1);
						if (charges <= minCharges) {
							// Remove it
							minCharges = charges;
							removeIndex = j;
						}
					}

					if (removeIndex != -1) {
						output.Add(input[removeIndex]);
						input.RemoveAt(removeIndex);
						behindness.RemoveAt(removeIndex);

						// Removes a compare to this current item
						for (int j = behindness.Count - 1; j >= 0; j--) {
							behindness[j].RemoveAt(removeIndex);
						}
					}
				}
			}
		}

		static void GetBehideness(Primitive3d a, Primitive3d b, out sbyte answer1, out sbyte answer2)
		{
			// if no overlap then no comparison necessary
			if (!BoundingCube.TouchXandY(a.bound, b.bound)) {
				answer1 = 0;
				answer2 = 0;
				return;
			}

			if (DoesOverlapXY(a.points, b.points))
			{
				int ret = IsBehind(a, b);
				if (ret == 1)
				{
					answer1 = 1; // its right (in front)
					answer2 = -1; // 
					return;
				}
				if (ret == -1)
				{
					answer1 = -1; // its right (in front)
					answer2 = 1; // 
					return;
				}

				// Lines have no facing direction but they always should be in front of a poly
				// Here we don't actually check the Z along the polygon face it should only really
				// matter if the polygon is oblique to the screen, also we may need to introduce a proximity
				// detection...
				if (a.type == Primitive.PrimitiveType.Polygon  && b.type == Primitive.PrimitiveType.Line)
				// Logic relies on polygon always being drawn first - line always second
				{
					// When depth gives no answer, a line is always painted after a polygon it
					// overlaps.
					answer1 = 1; // its right (in front) // OBSERVER
					answer2 = -1; // 
					return;
				}

				if (a.type == Primitive.PrimitiveType.Line && b.type == Primitive.PrimitiveType.Polygon)
				// Logic relies on polygon always being drawn first - line always second
				{
					answer1 = -1; // its right (in front)
					answer2 = 1; // 
					return;
				}
			}
			answer1 = 0; // null covers
			answer2 = 0; // 

		}

		private static int IsBehind(Primitive3d a, Primitive3d b)
		{
			// Disjoint Z ranges decide directly: -1 makes a be painted after b, and 1 before.
			if (a.bound.Hi.Z < b.bound.Lo.Z)
				return -1;
			if (a.bound.Lo.Z > b.bound.Hi.Z)
				return 1;

			int ahidesb = PointsOfAlphaInFrontOfBetasNormal(a, b);
			int bhidesa = PointsOfAlphaInFrontOfBetasNormal(b, a);

			// Each call yields +1, -1 or 0, and their difference picks the order. Equal results
			// give 0, leaving no constraint.
			int retval = ahidesb - bhidesa;
			if (retval > 0)
				return -1; // a is behind
			if (retval < 0)
				return 1; // a is in front
			return 0; // error
		}

		private static bool DoesOverlapXY(PointD[] a, PointD[] b) {
			Polygon polyA = new Polygon((IList<PointD>)a);
			Polygon polyB = new Polygon((IList<PointD>)b);
			// Uses a 1e-6 tolerance, and any result other than no intersection counts as overlap.
			polyA.IntersectXY(polyB,out var intersect, 1e-6);
			return intersect != PolygonIntersect.PolyIntFlag.PIF_NO_INTERSECT;
		}

		// Behind means counterclockwise 
		private static int PointsOfAlphaInFrontOfBetasNormal(Primitive3d alpha, Primitive3d beta) {
			// Must have no left or right in this model - lines must be drawn on the top of polys
			// otherwise HIDDEN is returned

			if (beta.points.Length < 1) return 0; // could also be an error but HIDDEN is harmless...

			// Signs alpha's vertices against beta's plane through beta.points[0] with beta.normal.
			// Vertices within 1e-6 of the plane are skipped. All one sign returns that sign, while
			// mixed signs or all coplanar return 0. For example, dots of 0.5 and 2 give 1, and
			// adding -1 gives 0.
			PointD pr = beta.points[0];
			int windingo = 0; // Old winding order if there is a change then return that they cross anyway

			foreach (PointD pc in alpha.points)
			{
				PointD dirpc = pc - pr;
				double dotc = dirpc.DotProduct(beta.normal);
				int windingn = SktMathExt.EQ0(dotc, 1e-6) ? 0 : (dotc > 0 ? 1 : -1);
				if (windingn == 0) continue; // co planar points 
				if (windingo == 0) // First in or behind result 
				{
					windingo = windingn;
				}
				else
				{
					if (windingo != windingn) // Any two points cross each other
					{
						return 0; // cross over means neither is hiding the other a full z sort will handle this  (HIDES)
					}
				}
			}

			return windingo; // Wether +ve of -ve is in front the caller will check this is consistant
		}
	}
}
