/*
 * Collects the wire lines that meet at one point, orders them by angle, and finds the neighbours
 * on either side of a chosen main line. InitalizeAll must run first: it appends the entries,
 * attaches an arc to each one and sets MainLineIndex, which the other methods read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Interface.Extras;

namespace Sketch.Busi
{
	[Serializable]
	public class LineAngles : List<RoofWireLines.LineAngle>
	{
		/// <summary>
		/// Position of the main line after sorting and pruning; -1 when the main line was not
		/// found.
		/// </summary>
		public int MainLineIndex;

	    public LineAngles()
		{
		}
		public LineAngles(int capacity) : base(capacity)
		{
		}
		public LineAngles(IEnumerable<RoofWireLines.LineAngle> collection) : base(collection) { }

		public bool InitalizeAll(RoofWireFrame roofWireFrame, RoofWireLine mainLine, SktID idCommonPt, RoofWireLines lines)
		{
			if (lines == null)
			{
				lines = roofWireFrame.FindEdges(idCommonPt);
			}
			AddRange(from line in lines
					 select new RoofWireLines.LineAngle
					 {
						 Line = line,
						 Angle360 = line.GetAngle360(idCommonPt, true)
					 });

			// Ascending Angle360 order makes neighbouring entries adjacent around the point, with
			// the last entry wrapping round to the first.
			Sort((RoofWireLines.LineAngle line1, RoofWireLines.LineAngle line2) =>
			{
				return line1.Angle360.CompareTo(line2.Angle360);
			});
			int j = -1;
			int count = Count;
			PointD pt = roofWireFrame.GetPointXY(idCommonPt);
			for (int i = 0; i < count; i++)
			{
				RoofWireLines.LineAngle lineAngle = this[i];
				int nextIndex = SktMathExt.Next(i, count);
				Arc angleArc = new Arc(pt,
					roofWireFrame.GetPointXY(lineAngle.Line.GetOppPtID(idCommonPt)),
					roofWireFrame.GetPointXY(this[nextIndex].Line.GetOppPtID(idCommonPt)));
				// An entry whose arc to the next line's far end sweeps more than 180 degrees is
				// removed.
				if (angleArc.SweepAngle > 180)
				{
					this.RemoveAt(i);
					count--;
					continue;
				}
				lineAngle.AngleArc = angleArc;
				if (mainLine.ID == lineAngle.Line.ID)
				{
					j = i;
					// IMPORTANT: Do not break here since we need to initalize the arcs
					// for the -1 and +1 lines
				}
			}
			MainLineIndex = j;
			if (j < 0)
				return false;
			return true;
		}

		/// <summary>
		/// Returns the entries cyclically before and after the main line; needs a found main line
		/// and at least three entries.
		/// </summary>
		public bool GetSaddlingLines(ref RoofWireLines.LineAngle linePre, ref RoofWireLines.LineAngle linePost)
		{
			if (MainLineIndex < 0)
				return false;
			if (Count < 3)
				return false;
			linePre = this[SktMathExt.Prev(MainLineIndex, Count)];
			linePost = this[SktMathExt.Next(MainLineIndex, Count)];
			return true;
		}
		public RoofWireLines.LineAngle GetMainLineAngle()
		{
			return this[MainLineIndex];
		}
	}
}
