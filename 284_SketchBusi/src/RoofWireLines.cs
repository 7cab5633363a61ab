/*
 * Holds a set of roof wire lines and answers queries over it: filtering by type or endpoint,
 * finding the line that joins two points, renaming a point, counting shared lines and sorting
 * lines by angle around a point. GetLinesValuesForWaste sums 3D lengths per line category and
 * divides every total by one divisor chosen by the metric flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using Sketch.Sys;
using Sketch.Interface.Extras;
using Sketch.Interface;

namespace Sketch.Busi
{
	[Serializable]
	public class RoofWireLines : List<RoofWireLine>
	{
		public RoofWireLines()
		{
		}
		public RoofWireLines(int capacity) : base(capacity)
		{
		}
		public RoofWireLines(IEnumerable<RoofWireLine> collection) : base(collection) { }

		public RoofWireLines GetLinesByType(RoofWireLineType type)
		{
			return GetLinesByType(new RoofWireLineType[] { type });
		}
		public bool HasType(RoofWireLineType type)
		{
			foreach (RoofWireLine line in this)
			{
				if (line.LineType == type) return true;
			}
			return false;
		}
		/// <summary>
		/// A line is added once even if its type appears more than once in types, and the result
		/// keeps this list's order.
		/// </summary>
		public RoofWireLines GetLinesByType(RoofWireLineType[] types)
		{
			RoofWireLines lines = new RoofWireLines();
			foreach (RoofWireLine line in this)
			{
				foreach (RoofWireLineType type in types)
				{
					if (line.LineType == type)
					{
						lines.Add(line);
						break;
					}
				}
			}

			return lines;
		}
		public RoofWireLines GetLinesByPt(SktID ptID)
		{
			RoofWireLines lines = new RoofWireLines();
			foreach (RoofWireLine line in this)
			{
				if (line.Pt0Id == ptID || line.Pt1Id == ptID)
				{
					lines.Add(line);
				}
			}

			return lines;
		}
		/// <summary>
		/// Endpoint order does not matter; returns the first match, or null.
		/// </summary>
		public RoofWireLine GetLinesBy2Pt(SktID ptIdx, SktID ptIdy)
		{
			foreach (RoofWireLine line in this)
			{
				if ((line.Pt0Id == ptIdx && line.Pt1Id == ptIdy)
					||
					(line.Pt0Id == ptIdy && line.Pt1Id == ptIdx))
				{
					return line;
				}
			}
			return null;
		}
		/// <summary>
		/// Because of the else, a line whose two ends both equal oldPt has only Pt0Id replaced.
		/// </summary>
		public void ReplacePtInLines(SktID oldPt, SktID newPt)
		{
			foreach (RoofWireLine line in this)
			{
				if (line.Pt0Id == oldPt)
					line.Pt0Id = newPt;
				else if (line.Pt1Id == oldPt)
					line.Pt1Id = newPt;
			}
		}
		/// <summary>
		/// Counts this list's lines that are found in lines through Contains, so a line repeated in
		/// this list is counted each time.
		/// </summary>
		public int FindCommonLineCount(RoofWireLines lines)
		{
			int count = 0;
			foreach (RoofWireLine line in this)
			{
				if (lines.Contains(line))
				{
					++count;
				}
			}
			return count;
		}
		/// <summary>
		/// Unlike LineAngles.InitalizeAll, this neither removes entries nor sets AngleArc; angleArc
		/// is passed straight to GetAngle360.
		/// </summary>
		public List<LineAngle> GetLineAngles(SktID idCommonPt, bool angleArc)
		{
			List<LineAngle> lineAngles = new List<LineAngle>(Count);
			foreach (RoofWireLine line in this)
			{
				LineAngle lineAngle = new LineAngle();
				lineAngle.Line = line;
				lineAngle.Angle360 = line.GetAngle360(idCommonPt, angleArc);
				lineAngles.Add(lineAngle);
			}

			lineAngles.Sort((LineAngle line1, LineAngle line2) =>
			{
				return line1.Angle360.CompareTo(line2.Angle360);
			});

			return lineAngles;
		}
		/// <summary>
		/// One line with its angle around a shared point; AngleArc is filled by
		/// LineAngles.InitalizeAll.
		/// </summary>
		[Serializable]
		public class LineAngle
		{
			public RoofWireLine Line;
			public double Angle360;
			public bool Highlight;
			public Arc AngleArc;
		}
		public void GetLinesValuesForWaste(out double rake, out double eave, out double ridge, out double hip, out double val, out double flash, bool isMetric, SketchBuildNumberEnum buildNumber)
		{
			rake = eave = ridge = hip = val = flash = 0;
			double len;
			foreach (RoofWireLine line in this)
			{
				len = line.GetLine3D().GetLength();
				// Lines flagged DoubleLength count twice, so a 3D length of 10 adds 20.
				if (line.DoubleLength == true) len *= 2;
				switch (line.LineType)
				{
					case RoofWireLineType.Edge:
						// An edge that is neither eave nor rake adds to no total.
						if (line.IsEave) eave += len;
						else if (line.IsRake) rake += len;
						break;
					case RoofWireLineType.Ridge:
						ridge += len;
						break;
					case RoofWireLineType.HipRidge:
						hip += len;
						break;
					case RoofWireLineType.Valley:
						val += len;
						break;
					case RoofWireLineType.Flash:
					case RoofWireLineType.StepFlash:
						// StepFlash always counts; plain Flash counts only for builds older than
						// the build in this check.
						if ((buildNumber < SketchBuildNumberEnum.BUILD_2017_MAY_SU26) || line.LineType != RoofWireLineType.Flash)
							flash += len;
						break;
				}
			}
			// All six totals share one divisor: 5000 when metric, otherwise 1524.
			if (isMetric)
			{
				eave /= (5 * 1000);
				rake /= (5 * 1000);
				ridge /= (5 * 1000);
				hip /= (5 * 1000);
				val /= (5 * 1000);
				flash /= (5 * 1000);
			}
			else
			{
				eave /= 1524;
				rake /= 1524;
				ridge /= 1524;
				hip /= 1524;
				val /= 1524;
				flash /= 1524;
			}
		}
	}
}
