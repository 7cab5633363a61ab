/*
 * Builds and draws an angle marker for an Arc: a band between two radii around the arc center,
 * labelled with the sweep angle to one decimal place. BuildBasicArcGeometry samples the inner and
 * outer radii and finds the mid-sweep direction. BuildArcPolygon or BuildArcTessInfo turns those
 * samples into a fill shape, and DisplayAnglarMeasurements picks one by whether a renderer is
 * present. Views other than Camera get an outlined arc and a flat label instead, with Highlight
 * choosing the color and DisplayHeightOffset lifting the band along Z.
 */
using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;

namespace Sketch.Busi
{
	public class AngleArc 
		{
			#region Enums And Constants

			public  static double ArcInnerRadius = 4572.0;

			public static double ArcThickness = 127.0;
			public static double ArcPointsPerDegree = 0.06666666666666667;
			/// <summary>
			/// Computed once when the type is initialized, so later changes to ArcInnerRadius or
			/// ArcThickness do not move the label.
			/// </summary>
			public static double TextRadiusOffset = ArcInnerRadius + ArcThickness + 635.0;

			#endregion Enums And Constants

			#region Fields And Auto Props

			public Arc AArc;

			public bool Highlight;

			public double DisplayHeightOffset;
		#endregion Fields And Auto Props

		#region Methods

		/// <summary>
		/// Comparison for List.Sort that orders pairs by Value from highest to lowest.
		/// </summary>
		public static int SortTestHiToLow(KeyValuePair<int, double> a, KeyValuePair<int, double> b)
		{
			if (a.Value > b.Value)
				return -1;
			if (a.Value < b.Value)
				return +1;
			return 0;
		}

		public virtual void BuildBasicArcGeometry(out PointD[] ptsInner, out PointD[] ptsOuter, out PointD normal, out PointD halfAngleVector,out PointD halfAngleVectorBy90)
		{
			var aAngleArc=this;
			var arc = aAngleArc.AArc;
			var displayRadiusInner = AngleArc.ArcInnerRadius;
			var displayRadiusOuter = AngleArc.ArcInnerRadius + AngleArc.ArcThickness;

			var displayHeightOffset = aAngleArc.DisplayHeightOffset;

			PointD pt;
			PointD anglePt1;
			PointD antlePt2;

			anglePt1 = arc.StartPt;
			antlePt2 = arc.EndPt;
			pt = aAngleArc.AArc.Center;

			var angle1 = anglePt1.AngleToPointXY(pt);
			var angle2 = antlePt2.AngleToPointXY(pt);
			var baseAngle = Angle.KeepInRange(angle1);
			// The end angle is taken relative to the start, and a difference beyond half a turn is
			// folded by a full turn, e.g. base 350 and end 10 give -340, folded to +20.
			var diffAngle = Angle.KeepInRange(angle2) - baseAngle;

			if (diffAngle > 180)
				diffAngle -= 360.0;
			else if (diffAngle < -180)
				diffAngle += 360.0;

			// A 90 degree sweep gives 6 segments and 8 samples spaced 90/7 degrees apart; a zero
			// sweep still yields 2 samples at the same point.
			var numSegs = System.Math.Abs((int)System.Math.Ceiling(diffAngle * ArcPointsPerDegree));
			var count = 2 + numSegs;

			var ang = Angle.DegToRad(angle1);

			var incrAng = Angle.DegToRad(diffAngle / (count - 1));

			ptsInner = new PointD[count];
			ptsOuter = new PointD[count];
			normal = new PointD(0.0, 0.0, 1.0);
			// Samples run from angle1 to angle1 + diffAngle, and inner and outer points at the
			// same index share a direction.
			for (int i = 0; i < count; ++i)
			{
				var x = System.Math.Cos(ang);
				var y = System.Math.Sin(ang);
				ang += incrAng;

				var ptInner = new PointD(pt.X + displayRadiusInner * x,
					pt.Y + displayRadiusInner * y,
					pt.Z + displayHeightOffset);
				ptsInner[i] = ptInner;

				var ptOuter = new PointD(pt.X + displayRadiusOuter * x,
					pt.Y + displayRadiusOuter * y,
					pt.Z + displayHeightOffset);
				ptsOuter[i] = ptOuter;
			}

			var vector1 = new PointD(1, 0, 0);
			// The mid-sweep direction places the label, and the By90 vector, turned 90 degrees
			// less, sets the text baseline.
			var aRadVector = vector1.RotateXY(Angle.ToTurnDegrees(baseAngle + 0.5 * diffAngle));

			halfAngleVector = aRadVector;

			var aRadVectorBy90 = vector1.RotateXY(Angle.ToTurnDegrees(baseAngle + 0.5 * diffAngle - 90.0));

			halfAngleVectorBy90 = aRadVectorBy90;
		}

		public virtual Polygon BuildArcPolygon(PointD[] ptsInner, PointD[] ptsOuter, PointD normal)
		{
			// Inner samples are reversed so the outline runs back along the inner radius, then
			// forward along the outer radius, giving 2 * count points.
			var rptsInner = Enumerable.Reverse(ptsInner).ToArray();
			var count = ptsInner.Length;
			var poly = new Polygon(2 * count);
			for (var i = 0; i < count; ++i)
			{
				poly.AddPoint(rptsInner[i]);
			}
			for (var i = 0; i < count; ++i)
			{
				poly.AddPoint(ptsOuter[i]);
			}
			return poly;
		}

		public virtual TessInfo BuildArcTessInfo(PointD[] ptsInner, PointD[] ptsOuter, PointD normal)
		{
			var count = ptsOuter.Length;
			var tessInfo = new TessInfo();
			var e = 0;

			// Each segment becomes two triangles, (inner i, outer i, outer i+1) and (outer i+1,
			// inner i, inner i+1), six vertices with one normal each; 7 segments give 42 vertices.
			for (var i = 0; i < count - 1; ++i)
			{
				tessInfo.AddPoint(ptsInner[i]);
				tessInfo.AddNormal(normal);
				tessInfo.SetEdge(e++, false);

				tessInfo.AddPoint(ptsOuter[i]);
				tessInfo.AddNormal(normal);
				tessInfo.SetEdge(e++, true);

				tessInfo.AddPoint(ptsOuter[i + 1]);
				tessInfo.AddNormal(normal);
				tessInfo.SetEdge(e++, false);

				tessInfo.AddPoint(ptsOuter[i + 1]);
				tessInfo.AddNormal(normal);
				tessInfo.SetEdge(e++, false);

				tessInfo.AddPoint(ptsInner[i]);
				tessInfo.AddNormal(normal);
				tessInfo.SetEdge(e++, true);

				tessInfo.AddPoint(ptsInner[i + 1]);
				tessInfo.AddNormal(normal);
				tessInfo.SetEdge(e++, false);
			}
			// Besides the outer i and second inner i vertices flagged in the loop, the very first
			// and last vertices are flagged too.
			tessInfo.SetEdge(0, true);
			tessInfo.SetEdge(e - 1, true);

			return tessInfo;
		}

		public virtual void DisplayAnglarMeasurements(DisplayParams dp)
		{
			var aAngleArc=this;
			var arc = aAngleArc.AArc;
			var lineHighlight = aAngleArc.Highlight;
			var vtext = string.Format("{0:F1}", arc.SweepAngle);
			
			if (dp.view.Type == View.ViewType.Camera)
			{
				dp.engine.SetFillColor(lineHighlight ?
					SysCore.STDCOLOR_HIGHLIGHT : SysCore.STDCOLOR_GRAY);

				PointD[] ptsInner;
				PointD[] ptsOuter;
				PointD normal;
				PointD halfAngleVector;
				PointD halfAngleVectorBy90;
				aAngleArc.BuildBasicArcGeometry(out ptsInner,out ptsOuter,out normal,out halfAngleVector, out halfAngleVectorBy90);

				if (dp.renderer != null)
				{
					var polygon = aAngleArc.BuildArcPolygon(ptsInner, ptsOuter, normal);
					dp.engine.Polygon(polygon, RenderFillType.RFT_FILL);
				}
				else
				{
					var tessInfo = aAngleArc.BuildArcTessInfo(ptsInner, ptsOuter, normal);
					dp.engine.Polygon(tessInfo, RenderFillType.RFT_FILL);
				}

				// The label sits TextRadiusOffset from the center along the mid-sweep direction,
				// just beyond the band, raised by DisplayHeightOffset like the band.
				var textCenter = arc.Center + new PointD(TextRadiusOffset * halfAngleVector.X,
					TextRadiusOffset * halfAngleVector.Y, TextRadiusOffset * halfAngleVector.Z);

				textCenter=textCenter.AddZ(DisplayHeightOffset);
				var textEnd = textCenter + new PointD(TextRadiusOffset * halfAngleVectorBy90.X,
					TextRadiusOffset * halfAngleVectorBy90.Y, TextRadiusOffset* halfAngleVectorBy90.Z);
				var txtRot = MeasurableHelper.GetTextRotationConstrainedToSegment(textCenter, textEnd, dp.engine);
				dp.engine.Text3D(vtext, textCenter, txtRot, SK_TEXT_JUSTIFY.SK_TEXT_CENTER,
					SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER);
				return;
			}

			dp.engine.SetPenColor(lineHighlight ?
				SysCore.STDCOLOR_HIGHLIGHT : SysCore.STDCOLOR_GRAY);

			dp.engine.Arc(arc.Center, AngleArc.ArcInnerRadius, RenderFillType.RFT_OUTLINE,
				arc.StartAngle, arc.EndAngle);

			double w;
			double h;

			dp.engine.GetTextSize(vtext, out w, out h);

			// The label goes at the midpoint of a copy of the arc whose radius is twice the text
			// height or TextRadiusOffset, whichever is larger.
			arc = arc.GetArcWithDiffRadius(System.Math.Max(h * 2.0, TextRadiusOffset));

			var pt1 = arc.MidPoint;

			dp.engine.Text(vtext, pt1, out w, out h, SK_TEXT_JUSTIFY.SK_TEXT_CENTER);
		}

		public void DisplayAngleMeasurementVertical(
			DisplayParams dp, double angle, PointD pt)
		{
			// Camera views only; the label is anchored at the start of a 254-unit segment along X,
			// centered 1524 units below pt.
			if (dp.view.Type != View.ViewType.Camera) return;
			var vtext = string.Format("{0:F1}", angle);
			var textStart = new PointD(
				pt.X - 127.0,
				pt.Y,
				pt.Z - 1524.0);
			var textEnd = new PointD(
				pt.X + 127.0,
				pt.Y,
				pt.Z - 1524.0);
			var txtRot = MeasurableHelper.GetTextRotationConstrainedToSegment(textStart, textEnd, dp.engine);
			dp.engine.Text3D(vtext, textStart, txtRot,
				SK_TEXT_JUSTIFY.SK_TEXT_CENTER,
				SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER);
		}

		#endregion Methods
	}
}
