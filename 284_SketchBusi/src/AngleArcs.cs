/*
 * Gathers, filters, highlights and draws lists of AngleArc markers. Collect builds arcs between
 * vertices that neighbor each other in angle around a center; RemoveAnglesLargerThan and
 * DetermineHighlighting prune and flag them, and SetBaseHeightForall sets their Z lift.
 * DisplayAnglarMeasurements hands the list to a renderer or sets a shared style and lets each arc
 * draw itself.
 */
using System.Collections.Generic;
using System.Linq;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
	public class AngleArcs : List<AngleArc>
	{
	#region Constructors and Destructors

		public AngleArcs()
		{
		}

	public AngleArcs(int cap) : base(cap)
	{ 
	}

	public AngleArcs(IEnumerable<AngleArc> collection) : base(collection)
	{
	}

		#endregion Constructors and Destructors


		#region Methods


		public static void DetermineHighlighting(double angleIncr,
		  double angleEpsilon, List<AngleArc> lineAngles)
		{
				if (lineAngles == null || ! lineAngles.Any())
				return;

			if (angleIncr <= 0)
				return;

			// Subtracts angleIncr repeatedly and flags the arc once the remainder matches
			// angleIncr within angleEpsilon: with increment 45, a sweep of 90 matches on the
			// second pass, while 0 never does. Highlight is never cleared here.
			foreach (var item in lineAngles)
			{
				var sa = item.AArc.SweepAngle;
				while (sa >= 0)
				{
					if (SktMathExt.EQ(sa, angleIncr, angleEpsilon))
					{
						item.Highlight = true;
						break;
					}
					sa -= angleIncr;
				}

				var iVal = (int)(sa / angleIncr);
				if (SktMathExt.EQ(iVal * angleIncr, angleIncr, angleEpsilon))
				{
					item.Highlight = true;
				}
			}
			return;
		}

		public static void RemoveAnglesLargerThan(double angle, List<AngleArc> lineAngles)
		{
			if (lineAngles == null || !lineAngles.Any()) 
				return;
			var count = lineAngles.Count;

			// Removal shifts later items down, so index and bound step back to re-test the same
			// slot.
			for (var i = 0; i < count; ++i)
			{
				if (lineAngles[i].AArc.SweepAngle >= angle)
				{
					lineAngles.RemoveAt(i);
					--count;
					--i;
				}
			}
			return;
		}

		public static void DisplayAnglarMeasurements(DisplayParams dp,
			AngleArcs lineAngles)
		{
			if (dp.renderer != null) 
			{
				dp.renderer.Submit(lineAngles, dp);
				return; 
			}
			DisplayAnglarMeasurements_Internal(dp, lineAngles);
		}

		public static void DisplayAnglarMeasurements_Internal(DisplayParams dp,
			List<AngleArc> lineAngles)
		{
			if (dp == null || dp.engine == null || lineAngles == null || !lineAngles.Any())
				return;

			dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
			dp.engine.SetPenColor(SysCore.STDCOLOR_GRAY);
			dp.engine.SetLineWidth(1.0);
			dp.engine.SetFont("Arial"); dp.engine.SetFont(12); dp.engine.SetFont(RenderFontStyle.BOLD);

			var count = lineAngles.Count;

			for (var i = 0; i < count; ++i)
			{
				var lineAngle = lineAngles[i];
				lineAngle.DisplayAnglarMeasurements(dp);
			}

			return;
		}

		public static void Collect(PointD centerPoint, PointDs outerVertexList,
		  double maxAngleAllowed, out List<AngleArc> lineAngles)
		{
			lineAngles = new AngleArcs();

			var count = outerVertexList.Count;
			if (count <= 1) return;
			PointD ptL;
			PointD ptC;
				var angleList = new List<KeyValuePair<int, double>>(capacity: count);

			var fndZero = false;
			var fnd180 = false;
			// Angles within 0.05 of 0 or 180 are snapped to it, and only the first vertex of each
			// is kept.
			for (var i = 0; i < count; ++i)
			{
				var angle = outerVertexList[i].AngleToPointXY(centerPoint);
				angle = Angle.KeepInRange(angle);
				if (SktMathExt.EQ(angle, 0.0, 0.05))
				{
					angle = 0.0;
					if (fndZero) continue;
					fndZero = true;
				}
				if (SktMathExt.EQ(angle, 180.0, 0.05))
				{
					angle = 180.0;
					if (fnd180) continue;
					fnd180 = true;
				}
				angleList.Add(new KeyValuePair<int, double>(i, angle));
			}
			if (!angleList.Any()) 
				return;
			count = angleList.Count;

			// With one surviving vertex, the arc runs from it to vertex 0, or to vertex 1 when it
			// is vertex 0.
			if (count == 1)
			{
				var lineAngle = new AngleArc();
				lineAngle.Highlight = false;
				var index = angleList[0].Key;
				var index1 = (index != 0) ? 0 : 1;
				ptL = outerVertexList[index];
				ptC = outerVertexList[index1];
				lineAngle.AArc = new Arc(centerPoint, ptL, ptC);
				lineAngles.Add(lineAngle);
				return;
			}
			// Sorted highest first, each arc joins one vertex to the next and the last wraps to
			// the first: angles 270, 90, 0 give arcs 270 to 90, 90 to 0 and 0 to 270.
			angleList.Sort(AngleArc.SortTestHiToLow);

			ptL = outerVertexList[angleList[0].Key];

			fndZero = false;
			fnd180 = false;

			for (var i = 0; i < count; ++i)
			{
				var index = i + 1;
				if (index >= count) index = angleList[0].Key;
				else index = angleList[index].Key;
				ptC = outerVertexList[index];

				var lineAngle = new AngleArc();

				lineAngle.Highlight = false;

				lineAngle.AArc = new Arc(centerPoint, ptL, ptC);
				ptL = ptC;

				var angle = lineAngle.AArc.SweepAngle;
				// Sweeps over maxAngleAllowed are dropped, and only the first near-zero and first
				// near-180 sweep are kept.
				if (angle > maxAngleAllowed) continue;
				if (SktMathExt.EQ(angle, 0.0, 0.05))
				{
					if (fndZero) continue;
					fndZero = true;
				}
				if (SktMathExt.EQ(angle, 180.0, 0.05))
				{
					if (fnd180) continue;
					fnd180 = true;
				}
				lineAngles.Add(lineAngle);
			}
			return;
		}
		#endregion Methods

		public static void SetBaseHeightForall(double heightOffset,
			   List<AngleArc> lineAngles)
		{

			var count = lineAngles.Count;

			for (var i = 0; i < count; ++i)
			{
				lineAngles[i].DisplayHeightOffset = heightOffset;
			}
		}


	}
}
