/*
 * Builds, filters, highlights and draws angle-measurement arcs around a center point for a sketch
 * view. Collect turns a center and its surrounding vertices into a list of arcs, one per gap
 * between neighbouring vertices in angle order. RemoveAnglesLargerThan, DetermineHighlighting and
 * SetBaseHeightForall then edit that list in place, and the static DisplayAnglarMeasurements sets
 * shared pen and font state before each arc draws itself. Each AngleArc draws a filled band with a
 * 3D label in 3D views, or a wireframe arc with a flat label otherwise; all sizes come from the
 * shared static radius fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Busi;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

public class AngleArcs: List<AngleArc> 
{
    public AngleArcs()  {  }
    public AngleArcs(int cap) : base(cap)
    {        
    }

    public AngleArcs(IEnumerable<AngleArc> collection) : base(collection)
    {        
    }
    /// <summary>
    /// All the angles will be divded by this valud.  If the final is < angleEpsilon, highlight it.
    /// Default to every 10 as 90 / 10 and so forth.
    /// </summary>
    /// <param name="lineAngles"></param>
    public static void DetermineHighlighting(double angleIncr, double angleEpsilon, List<AngleArc> lineAngles)
    {
        if (lineAngles == null || !lineAngles.Any() || SktMathExt.LE(angleIncr, 0)) return;

        foreach (var aangle in lineAngles)
        {
            double angle = aangle.AArc.SweepAngle;
            //// decrement by angleIncr
            while (SktMathExt.GE(angle, 0))
            {
                if (SktMathExt.EQ(angle, angleIncr, angleEpsilon))
                {
                    aangle.Highlight = true;
                    break;
                }
                angle -= angleIncr;
            }
            // When the loop ran out without a match, angle lies between -angleIncr and 0, so the
            // quotient truncates to 0 and testMod is 0.
            double test = angle / angleIncr;
            var iTest = (int)test;
            var testMod = iTest * angleIncr;
            if (SktMathExt.EQ(testMod, angleIncr, angleEpsilon))
            {
                aangle.Highlight = true;
            }

        }
    }


    /// <summary>
    /// SLS234 at this time Less than or equal.
    /// </summary>
    /// <param name="angle"></param>
    /// <param name="lineAngles"></param>
    public static void RemoveAnglesLargerThan(double angle, List<AngleArc> lineAngles)
    {
        if (lineAngles == null || !lineAngles.Any()) return;
        int cnt = lineAngles.Count;
        for (int i=0; i<cnt; i++)
        {
            var largeAngle = lineAngles[i];
            if (SktMathExt.GE(largeAngle.AArc.SweepAngle, angle))
            {
                // Stepping i and cnt back keeps the element that shifts into slot i from being
                // skipped.
                lineAngles.RemoveAt(i);
                cnt--;
                i--;
            }
        }
    }


    public static void DisplayAnglarMeasurements(DisplayParams dp, List<AngleArc> lineAngles)
    {
        if (dp == null || dp.engine == null || lineAngles==null || !lineAngles.Any()) return;

        var engine = dp.engine;
        // These pen and font settings are shared by all arcs; each arc then sets its own pen or
        // fill colour for highlighting.
        engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
        engine.SetPenColor(SysCore.STDCOLOR_GRAY);
        engine.SetLineWidth(1);

        engine.SetFont("Arial", 12, RenderFontStyle.BOLD, 0);

        int cnt = lineAngles.Count-1;
        for (int i=0; i<=cnt; i++)
        {
            lineAngles[i].DisplayAnglarMeasurements(dp);
        }
    }

    /// <summary>
    /// lineAngles is always assigned, and is left empty when there are fewer than two vertices or
    /// none survive filtering.
    /// </summary>
    public static void Collect(PointD centerPoint, PointDs outerVertexList, double maxAngleAllowed, out List<AngleArc> lineAngles)
    {
        lineAngles = new AngleArcs();
        int cnt = outerVertexList.Count;
        if (cnt <= 1) return;

        var indexAngles = new List<KeyValuePair<int, double>>(cnt);
        bool zeroFound = false;
        bool ZeroingDone = false;
        for (int i = 0; i < cnt; i++)
        {
            // Each vertex angle is normalised into 0 to 360 degrees about the center.
            double angle = (outerVertexList[i] - centerPoint).Angle;
            if (SktMathExt.LT(angle, 0))
                angle += 360;
            if (SktMathExt.GT(angle, 360))
                angle -= 360;

            // these angles are going to be sorted, so just zero one 0 and 180, and the rest, don't matter
            if (SktMathExt.EQ(angle, 0, .05))
            {
                angle = 0;
                if (!zeroFound)
                {
                    zeroFound = true;
                }
                else
                {
                    continue;
                }
            }
            if (SktMathExt.EQ(angle, 180, .05))
            {
                angle = 180;
                if (!ZeroingDone)
                {
                    ZeroingDone = true;
                }
                else
                {
                    continue;
                }
            }

            indexAngles.Add(new KeyValuePair<int, double>(i, angle));
        }

        if (!indexAngles.Any()) return;

        cnt = indexAngles.Count;
        // With one surviving vertex, the arc runs from it to vertex 0, or to vertex 1 when the
        // survivor is vertex 0 itself.
        if (cnt == 1)
        {
            var bangle = new AngleArc();
            bangle.Highlight = false;
            int startOfARc = indexAngles[0].Key;
            int endOfArc = startOfARc != 0 ? 0 : 1;
            PointD startPt = outerVertexList[startOfARc];
            PointD endPt = outerVertexList[endOfArc];
            bangle.AArc = new Arc(centerPoint, startPt, endPt);
            lineAngles.Add(bangle);
            return;
        }

        // sort by descending
        indexAngles.Sort(new Comparison<KeyValuePair<int, double>>(AngleArc.SortTestHiToLow));
        PointD prevPt = outerVertexList[indexAngles[0].Key];
        // Flags are reset so the second pass can reuse them to keep only one near-zero and one
        // near-180 sweep.
        zeroFound = false;
        ZeroingDone = false;
        // when we have 90,0,270 we need the 270 to 90 arc and not the 90 to 0.
        // we already marched on 0, so we need that not used.
        for (int i = 0; i < cnt; i++)
        {
            // The last entry pairs with the first, closing the ring; in the example the arcs are
            // 270 to 90, 90 to 0 and 0 to 270.
            int nextI = i + 1 >= cnt ? indexAngles[0].Key : indexAngles[i + 1].Key;
            PointD nextPt = outerVertexList[nextI];

            var angle = new AngleArc();
            angle.Highlight = false;
            angle.AArc = new Arc(centerPoint, prevPt, nextPt);
            // prevPt advances before any filter, so a skipped arc still moves the chain on to the
            // next vertex.
            prevPt = nextPt;

            double arcy = angle.AArc.SweepAngle;
            if (SktMathExt.GT(arcy, maxAngleAllowed)) continue;

            if (SktMathExt.EQ(arcy, 0, .05))
            {
                if (!zeroFound)
                {
                    zeroFound = true;
                }
                else
                {
                    continue;
                }
            }
            if (SktMathExt.EQ(arcy, 180, .05))
            {
                if (!ZeroingDone)
                {
                    ZeroingDone = true;
                }
                else
                {
                    continue;
                }
            }

            lineAngles.Add(angle);
        }
    }

    /// <summary>
    /// Sets the Z lift used by the 3D drawing of every arc; lineAngles must not be null.
    /// </summary>
    public static void SetBaseHeightForall(double heightOffset, List<AngleArc> lineAngles)
    {
        int cnt = lineAngles.Count;
        for (int i = 0; i < cnt; i++)
        {
            var angle = lineAngles[i];
            angle.DisplayHeightOffset = heightOffset;
        }
    }
}

public class AngleArc
{
    /// <summary>
    /// With 1524 units per inch this is a 3 inch inner radius.
    /// </summary>
    public static double ArcInnerRadius = 4572;            // 1" = 1524.  We get that page size is about 30x40, this is 15x20, so double.
    public static double ArcThickness = 127;               // 1/20*40
    /// <summary>
    /// At 4/60 points per degree, a 20 degree arc needs ceil(1.33) = 2 interior points, giving 4
    /// points with both edges.
    /// </summary>
    public static double ArcPointsPerDegree = 4.0 / 60;          // the points per degree will be ceilinged
    /// <summary>
    /// Evaluated once at type initialisation as 4572 + 127 + 635 = 5334, so later changes to
    /// ArcInnerRadius or ArcThickness do not update it.
    /// </summary>
    public static double TextRadiusOffset = ArcInnerRadius + ArcThickness + 635;

    /// <summary>
    /// Orders pairs by Value, largest first; equal values compare as 0.
    /// </summary>
    public static int SortTestHiToLow(KeyValuePair<int, double> a, KeyValuePair<int, double> b)
    {
        if (a.Value > b.Value) return -1;
        if (a.Value < b.Value) return 1;
        return 0;
    }


    public Arc AArc;
    public bool Highlight;
    public double DisplayHeightOffset;

    /// <summary>
    /// Samples the arc into matching inner and outer point rings in the XY plane at the center's Z
    /// plus DisplayHeightOffset, and returns +Z as the normal.
    /// </summary>
    public virtual void BuildBasicArcGeometry(out PointD[] ptsInner, out PointD[] ptsOuter, out PointD normal,out PointD halfAngleVector, out PointD halfAngleVectorBy90)
    {
        var thisAngle = this;
        var theArc = thisAngle.AArc;
        var outerArcRadiusOffset = ArcInnerRadius + ArcThickness;
        var offset = thisAngle.DisplayHeightOffset;
        PointD sPt = theArc.StartPt;
        PointD ePt = theArc.EndPt;
        PointD center = thisAngle.AArc.Center;
        double v = (sPt - center).Angle;
        double e = (ePt - center).Angle;
        double start = SktMathExt.LT(v, 0) ? v + 360 : v;
        double end = SktMathExt.LT(e, 0) ? e + 360 : e;
        // The sweep is the signed difference wrapped into -180..180, so sampling goes the short
        // way round. For example, start 350 and end 10 give -340, which becomes 20.
        double aa = end - start;
        if (SktMathExt.GT(aa, 180)) aa -= 360.0;
        else if (SktMathExt.LT(aa, -180)) aa += 360.0;
        // Abs keeps the count positive for clockwise sweeps, and cnt is always at least 2, so
        // delta divides by at least 1.
        int arcPtsCnt = Math.Abs((int)Math.Ceiling(aa * ArcPointsPerDegree));
        int cnt = 2 + arcPtsCnt;   // edges

        double current = SktMath.DegToRad(v);
        // cnt points spaced by aa/(cnt-1) place the first point on the start angle and the last on
        // the end angle.
        double delta = SktMath.DegToRad(aa / (cnt - 1));

        ptsInner = new PointD[cnt];
        ptsOuter = new PointD[cnt];
        normal = new PointD(0, 0, 1);
        for (int i = 0; i < cnt; ++i)
        {
            double cosTheta = Math.Cos(current);
            double sinTheta = Math.Sin(current);
            current += delta;
            var pt1 = new PointD(center.X + ArcInnerRadius * cosTheta, center.Y + ArcInnerRadius * sinTheta, center.Z + offset);
            ptsInner[i] = pt1;
            var pt2 = new PointD(center.X + outerArcRadiusOffset * cosTheta, center.Y + outerArcRadiusOffset * sinTheta, center.Z + offset);
            ptsOuter[i] = pt2;
        }

        // Unit vector along the arc's bisector; the second one is turned 90 degrees back from it
        // and is used to orient the label.
        halfAngleVector = new PointD(1, 0, 0).RotateXY(start + 0.5 * aa);
        halfAngleVectorBy90 = new PointD(1, 0, 0).RotateXY(start + 0.5 * aa - 90);
    }

    /// <summary>
    /// Produces one closed outline: the inner points from end back to start, then the outer points
    /// from start to end.
    /// </summary>
    public virtual Polygon BuildArcPolygon(PointD[] ptsInner, PointD[] ptsOuter, PointD normal)
    {
        PointD[] reversed = ptsInner.Reverse().ToArray();
        int cnt = ptsInner.Length;
        var tri = new Polygon(2 * cnt);

        for (int i=0; i<cnt; i++)
        {
            tri.AddPoint(reversed[i]);
        }
        for (int i = 0; i < cnt; i++)
        {
            tri.AddPoint(ptsOuter[i]);
        }

        return tri;
    }

    /// <summary>
    /// Builds one quad per segment between adjacent samples, ordered inner i, outer i, outer i+1,
    /// inner i+1.
    /// </summary>
    public virtual Polygons BuildArcPolygons(PointD[] ptsInner, PointD[] ptsOuter, PointD normal)
    {
        var polys = new Polygons();
        int cnt = ptsOuter.Length;
        for (int i=0; i<cnt-1; i++)
        {
            var poly = new Polygon();
            poly.AddPoint(ptsInner[i]);
            poly.AddPoint(ptsOuter[i]);
            poly.AddPoint(ptsOuter[i + 1]);
            poly.AddPoint(ptsInner[i + 1]);
            polys.Add(poly);
            
        }

        return polys;
    }

    /// <summary>
    /// Splits each segment into two triangles: inner i, outer i, outer i+1, and then outer i+1,
    /// inner i, inner i+1.
    /// </summary>
    public virtual TessInfo BuildArcTessInfo(PointD[] ptsInner, PointD[] ptsOuter, PointD normal)
    {
        int cnt = ptsOuter.Length;
        var tess = new TessInfo();
        int idx = 0;
        for (int i=0; i<cnt-1;i++)
        {
            tess.AddPoint(ptsInner[i]);
            tess.AddNormal(normal);
            // True flags sit on the vertex that begins each triangle's outer-arc or inner-arc
            // side. The two extra flags at the first and last vertex add the start and end radial
            // sides, so diagonals and interior radial sides stay unmarked.
            tess.SetEdge(idx++, false);
            tess.AddPoint(ptsOuter[i]);
            tess.AddNormal(normal);
            tess.SetEdge(idx++, true);
            tess.AddPoint(ptsOuter[i + 1]);
            tess.AddNormal(normal);
            tess.SetEdge(idx++, false);
            tess.AddPoint(ptsOuter[i + 1]);
            tess.AddNormal(normal);
            tess.SetEdge(idx++, false);
            tess.AddPoint(ptsInner[i]);
            tess.AddNormal(normal);
            tess.SetEdge(idx++, true);
            tess.AddPoint(ptsInner[i + 1]);
            tess.AddNormal(normal);
            tess.SetEdge(idx++, false);
        }

        tess.SetEdge(0, true);
        tess.SetEdge(idx-1, true);

        return tess;
    }

    public virtual void DisplayAnglarMeasurements(DisplayParams dp)
    {
        var thisAngle = this;
        var theArc = thisAngle.AArc;
        bool highlight = thisAngle.Highlight;
        // The label shows the sweep to one decimal, for example 89.96 shows as "90.0".
        string angle = string.Format("{0:F1}", theArc.SweepAngle);
        if (dp.view.Type == Sketch.Busi.View.ViewType.E3D )
        {
            dp.engine.SetFillColor(highlight ? SysCore.STDCOLOR_HIGHLIGHT : SysCore.STDCOLOR_GRAY);

            PointD[] ptsInner, ptsOuter;
            PointD normal, halfAngleVector, halfAngleVectorBy90;

            this.BuildBasicArcGeometry(out ptsInner, out ptsOuter, out normal, out halfAngleVector, out halfAngleVectorBy90);
            var tess = this.BuildArcTessInfo(ptsInner, ptsOuter, normal);
            dp.engine.Polygon(tess, RenderFillType.RFT_FILL);

            // The label sits TextRadiusOffset along the bisector from the center, raised by the
            // same height offset as the band. The second point, one offset further along the
            // perpendicular, gives the direction the text is aligned to.
            var textLoc = this.AArc.Center + new PointD(TextRadiusOffset * halfAngleVector.X, TextRadiusOffset * halfAngleVector.Y,
                TextRadiusOffset * halfAngleVector.Z);
            textLoc = textLoc.AddZ(this.DisplayHeightOffset);
            var ortho = textLoc + new PointD(TextRadiusOffset * halfAngleVectorBy90.X, TextRadiusOffset * halfAngleVectorBy90.Y,
                TextRadiusOffset * halfAngleVectorBy90.Z);

            Mat4 vTextXForm = MeasurableHelper.GetTextRotationConstrainedToSegment(textLoc, ortho, dp.engine);
            dp.engine.Text3D(angle, textLoc, vTextXForm, SK_TEXT_JUSTIFY.SK_TEXT_CENTER, SK_TEXT_JUSTIFY_VERTICAL.MIDDLE);
        }
        else
        {
            dp.engine.SetPenColor(highlight ? SysCore.STDCOLOR_HIGHLIGHT : SysCore.STDCOLOR_GRAY);
            dp.engine.Arc(theArc.Center, ArcInnerRadius, RenderFillType.WIREFRAME,
                theArc.StartAngle, theArc.EndAngle);

            double width, height;
            dp.engine.GetTextSize(angle, out width, out height);
            // The label radius is at least TextRadiusOffset and grows to twice the text height for
            // large text, keeping it clear of the arc.
            theArc = theArc.GetArcWithDiffRadius(Math.Max(height * 2, TextRadiusOffset));
            var ptLoc = theArc.MidPoint;
            dp.engine.Text(angle, ptLoc, out width, out height, SK_TEXT_JUSTIFY.SK_TEXT_CENTER);
        }
    }

    /// <summary>
    /// Draws only in 3D views, labelling the given angle 1524 units below pt and aligned with the X
    /// axis through a segment running from X - 127 to X + 127.
    /// </summary>
    public void DisplayAngleMeasurementVertical(DisplayParams dp, double angle, PointD pt)
    {
        if (dp.view.Type != Sketch.Busi.View.ViewType.E3D)
            return;

        string ang = string.Format("{0:F1}", angle);

        PointD textLoc = new PointD(pt.X - 127, pt.Y, pt.Z-1524);
        PointD ortho = new PointD(pt.X + 127, pt.Y, pt.Z-1524);

        Mat4 vTextXForm = MeasurableHelper.GetTextRotationConstrainedToSegment(textLoc, ortho, dp.engine);
        dp.engine.Text3D(ang, textLoc, vTextXForm, SK_TEXT_JUSTIFY.SK_TEXT_CENTER, SK_TEXT_JUSTIFY_VERTICAL.MIDDLE);
    }

}
