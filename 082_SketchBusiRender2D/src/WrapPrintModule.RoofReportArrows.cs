/*
 * Lays out, merges and draws the labels of a roof report: one pair of area and pitch labels per
 * roof face, and one length label per line segment. Each label stores a text rectangle in drawing
 * space, so overlap can be tested between labels of different faces or segments. When two faces
 * merge, their areas are summed, the area label moves to the midpoint of the two, and the pitch
 * label and arrow survive only if the two faces agree. Display then draws the remaining labels
 * and, for a face with a pitch label, a filled black arrow or diamond next to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.Sys;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Busi.Data;
using Sketch.CoreInterface;
using Sketch.CoreEnumerations;

namespace Sketch.Busi.Render2D
{
    public partial class WrapPrintModule : IPrint
    {
        public partial class RoofReportStore
        {
            public partial class FaceStore : IComparable<FaceStore>
            {
                public LabelStore areaLabel = new LabelStore();
                public LabelStore pitchLabel = new LabelStore();

                /// <summary>
                /// The pitch is shown with no decimals. A face polygon, when present, decides the
                /// anchor; otherwise the previous anchor is reused. The text rectangle extends
                /// leftward by the width and downward by the height, so the anchor is its top-right
                /// corner.
                /// </summary>
                void UpdatePitchLabel(DisplayParams dp)
                {
                    dp.engine.SetFont(LOW_RES_FONT_SIZE);
                    dp.engine.SetFont("Arial");
                    dp.engine.SetFont(RenderFontStyle.ITALIC);
                    double width;
                    double height;
                    string str = pitchval.ToString("F0");
                    dp.engine.GetTextSize(str, out width, out height);
                    PointD pos;
                    if (facePoly != null)
                    {
                        FindLabelPosition findlop = new FindLabelPosition();
                        pos = findlop.Find(facePoly, 0.5);
                    }
                    else
                    {
                        pos = pitchLabel.pos;
                    }
                    // Moving the anchor down by 0.625 of the text height keeps the pitch text
                    // clear of the area label placed at the same spot.
                    pos = pos - new PointD(0, height * 0.625, 0);   //  vertical offset to differentiate from areaLabel
                    pitchLabel.pos = pos;
                    pitchLabel.text = str;
                    pitchLabel.width = width;
                    pitchLabel.height = height;
                    //  textpoly
                    Polygon textpoly = new Polygon(4);
                    PointD tl = new PointD(-width + pos.X, pos.Y, 0);
                    PointD tr = new PointD(pos.X, pos.Y, 0);
                    PointD br = new PointD(pos.X, pos.Y - height, 0);
                    PointD bl = new PointD(-width + pos.X, pos.Y - height, 0);
                    textpoly.AddPoint(tl);
                    textpoly.AddPoint(tr);
                    textpoly.AddPoint(br);
                    textpoly.AddPoint(bl);
                    pitchLabel.textPoly = textpoly;
                }
                /// <summary>
                /// The arrow's box is a square with sides 0.7 of the pitch label height, offset 0.1
                /// height from the label anchor. With no pitch label, no arrow is drawn.
                /// </summary>
                public Polygon GetArrowPolygon()
                {
                    if (pitchLabel == null)
                        return null;
                    PointD pos = pitchLabel.pos;
                    double height = pitchLabel.height;
                    Rect fit = new Rect(pos.X + height * 0.1, pos.Y - height * 0.1, height * 0.7, height * 0.7);
                    return GetRoofReportArrow(fit, arrowdirection);
                }
                /// <summary>
                /// Tests each surviving label of one face against each of the other's. The first
                /// pair whose rectangles intersect in any way returns true. Labels without a
                /// rectangle are skipped, so two faces with no rectangles never overlap.
                /// </summary>
                public static bool DoesOverlap(FaceStore a, FaceStore b)
                {
                    List<LabelStore> astore = new List<LabelStore>();
                    List<LabelStore> bstore = new List<LabelStore>();
                    if (a.areaLabel != null)
                        astore.Add(a.areaLabel);
                    if (a.pitchLabel != null)
                        astore.Add(a.pitchLabel);
                    if (b.areaLabel != null)
                        bstore.Add(b.areaLabel);
                    if (b.pitchLabel != null)
                        bstore.Add(b.pitchLabel);
                    for (int ia = 0; ia < astore.Count; ia++)
                    {
                        for (int ib = 0; ib < bstore.Count; ib++)
                        {
                            LabelStore la = astore[ia];
                            LabelStore lb = bstore[ib];
                            if (la != null && la.textPoly != null && lb != null && lb.textPoly != null)
                            {
                                PolygonIntersect.StaticIntersectXY(la.textPoly, lb.textPoly, out PolygonIntersect.PolyIntFlag count, 127);
                                if (count != PolygonIntersect.PolyIntFlag.PIF_NO_INTERSECT)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    return false;
                }
                public void RoofReportDisplay(DisplayParams dp)
                {
                    // A face without an area label draws nothing, not even its pitch or arrow.
                    if (areaLabel == null)
                        return;
                    areaLabel.RoofReportDisplay(dp);
                    if (pitchLabel != null)
                    {
                        pitchLabel.RoofReportDisplay(dp);
                    }
                    // Both pen and fill are set to opaque black, so the arrow is drawn as a solid
                    // shape with RFT_BOTH.
                    dp.engine.SetPenColor(Color.GetColorFromArgb(255, 0, 0, 0));
                    dp.engine.SetFillColor(Color.GetColorFromArgb(255, 0, 0, 0));
                    Polygon arrow = GetArrowPolygon();
                    if (arrow != null)
                        dp.engine.Polygon(arrow, RenderFillType.RFT_BOTH);
                }

                /// <summary>
                /// Orders faces by scaleCompare alone, which CombineAreaAssign grows as faces
                /// merge.
                /// </summary>
                public int CompareTo(FaceStore other)
                {
                    return scaleCompare.CompareTo(other.scaleCompare);
                }
                /// <summary>
                /// The area step runs first because it computes the shift that the pitch label must
                /// follow.
                /// </summary>
                public void CombineAssign(FaceStore other)
                {
                    PointD move = CombineAreaAssign(other);
                    CombinePitchAssign(other, move);
                }
                /// <summary>
                /// Example: anchors at (0,0) and (4,2) give a midpoint of (2,1), so move is (2,1).
                /// The anchor and the text rectangle are both shifted by it, which keeps them in
                /// step for later overlap tests.
                /// </summary>
                PointD CombineAreaAssign(FaceStore other)
                {
                    scaleCompare += other.scaleCompare;
                    areaLabel.text = scaleCompare.ToString("F0");
                    PointD move = ((areaLabel.pos + other.areaLabel.pos) * 0.5) - areaLabel.pos;
                    areaLabel.pos = areaLabel.pos + move;
                    areaLabel.textPoly.Translate(move);
                    return move;
                }
                /// <summary>
                /// The arrow is reset to the origin unless both directions point the same way.
                /// GetRoofReportArrow then draws a diamond in place of a direction.
                /// </summary>
                void CombinePitchAssign(FaceStore other, PointD move)
                {
                    if (!ShouldKeepArrow(arrowdirection, other.arrowdirection))
                    {
                        arrowdirection = PointD.Origin;
                    }
                    bool haspitch = false;
                    // Pitches within 0.1 of each other count as equal. If either face lacks a
                    // pitch label, or the pitches differ, the merged face loses its pitch label.
                    if (pitchLabel == null || other.pitchLabel == null || !SktMathExt.EQ(pitchval, other.pitchval, 0.1))
                    {   //  different pitches
                        if (pitchLabel != null)
                        {
                            haspitch = true;
                        }
                        pitchLabel = null;
                    }
                    if (pitchLabel != null)
                    {   // same pitch
                        pitchLabel.pos = pitchLabel.pos + move;
                        pitchLabel.textPoly.Translate(move);
                    }
                    // haspitch is true only when this face had a pitch label that was just
                    // dropped. The area label then moves into the space that label left.
                    if (haspitch)
                    {  //  just need to center area text
                        CenterAreaVert();
                    }
                }
                void CenterAreaVert()
                {
                    if (areaLabel != null && pitchLabel == null)
                    {
                        // Moves half the area height in negative Y, the same direction the pitch
                        // label was offset in UpdatePitchLabel.
                        PointD move = new PointD(0, -areaLabel.height / 2, 0);
                        areaLabel.pos = areaLabel.pos + move;
                        areaLabel.textPoly.Translate(move);
                    }
                }
                static bool ShouldKeepArrow(PointD dir, PointD otherdir)
                {
                    // A dot product of zero or less covers opposite and perpendicular directions,
                    // and also any zero direction. Once an arrow has been reset to the origin,
                    // later merges keep it reset.
                    if (dir.DotProduct(otherdir) <= 0)  //  opposite directions
                        return false;
                    // With normalized vectors the XY cross product is the sine of the angle
                    // between them. Example: (1,0) and (1,1) give a positive dot but a cross of
                    // about 0.707, so the arrow is dropped.
                    if (PointD.CrossProductXY(dir.NormalizeXY(), otherdir.NormalizeXY()).EQ(0, 0.01)) //  same or parallel direction
                        return true;
                    return false;
                }
                static Polygon GetRoofReportArrow(Rect fit, PointD dir)
                {
                    // A zero direction has no angle to rotate by, so a diamond is drawn in its
                    // place.
                    if (dir.X == 0 && dir.Y == 0)
                        return GetRoofReportDotArrow(fit);
                    Polygon poly = new Polygon();
                    // Unit arrow pointing along +X: the tip is at (1,0), the head is 0.75 to each
                    // side at x=0, and the shaft is 0.2 to each side back to x=-1. The shape spans
                    // -1..1, so scaling by half the box size fills the box.
                    PointD pt0 = new PointD(1, 0, 0);
                    PointD pt1 = new PointD(0, .75, 0);
                    PointD pt2 = new PointD(0, .2, 0);
                    PointD pt3 = new PointD(-1, .2, 0);
                    PointD pt4 = new PointD(-1, -.2, 0);
                    PointD pt5 = new PointD(0, -.2, 0);
                    PointD pt6 = new PointD(0, -.75, 0);
                    PointD center = new PointD((fit.Left + fit.Right) * 0.5, (fit.Top + fit.Bottom) * 0.5, 0);
                    PointD size = new PointD(fit.Width * 0.5, fit.Height * 0.5, 0);
                    poly.AddPoint(pt0);
                    poly.AddPoint(pt1);
                    poly.AddPoint(pt2);
                    poly.AddPoint(pt3);
                    poly.AddPoint(pt4);
                    poly.AddPoint(pt5);
                    poly.AddPoint(pt6);
                    PointD ndir = dir.NormalizeXY();
                    Mat4 mat = new Mat4();
                    // The normalized X and Y components give the rotation that turns the +X tip
                    // toward the face direction.
                    mat.Rotate(ndir.X, ndir.Y, new PointD(0, 0, 1));
                    mat.Scale(size);
                    mat.Translate(center);
                    poly.Transform(mat);
                    return poly;
                }
                /// <summary>
                /// Diamond with corners at ±1 on each axis, scaled by half the box and centered in
                /// it, like the arrow but with no rotation.
                /// </summary>
                static Polygon GetRoofReportDotArrow(Rect fit)
                {
                    Polygon poly = new Polygon();
                    PointD pt0 = new PointD(1, 0, 0);
                    PointD pt1 = new PointD(0, 1, 0);
                    PointD pt2 = new PointD(-1, 0, 0);
                    PointD pt3 = new PointD(0, -1, 0);
                    PointD center = new PointD((fit.Left + fit.Right) * 0.5, (fit.Top + fit.Bottom) * 0.5, 0);
                    PointD size = new PointD(fit.Width * 0.5, fit.Height * 0.5, 0);
                    poly.AddPoint(pt0);
                    poly.AddPoint(pt1);
                    poly.AddPoint(pt2);
                    poly.AddPoint(pt3);
                    Mat4 mat = new Mat4();
                    mat.Scale(size);
                    mat.Translate(center);
                    poly.Transform(mat);
                    return poly;
                }
            }
            public class LineStore : IComparable<LineStore>
            {
                public LabelStore label = new LabelStore();
                public LineSeg seg;
                /// <summary>
                /// scaleCompare drives the sort order. scalegroup is the value shown as text.
                /// </summary>
                public double scaleCompare;
                public double scalegroup;
                /// <summary>
                /// Optional outward normal. When it is null, the label goes to the left-rotated
                /// side of the reading direction.
                /// </summary>
                public PointD? outside;
                public void UpdateLabel(DisplayParams dp)
                {
                    dp.engine.SetFont(label.faceName);
                    dp.engine.SetFont(label.style);
                    dp.engine.SetFont(label.sizePts);
                    double width;
                    double height;
                    string str = WrapPrintModule.GetClampedString(scalegroup);
                    dp.engine.GetTextSize(str, out width, out height);
                    PointD vec = seg.GetVectorXY();
                    // The direction is flipped when needed so its X is never negative, which keeps
                    // text reading left to right. A vertical segment (X equal to 0) uses (0,1).
                    // Example: segment vector (-3,4) becomes (3,-4).
                    PointD bottomvec = vec.X.EQ(0) ? new PointD(0, 1, 0) : vec.X < 0 ? -vec : vec;
                    double angle = bottomvec.Angle;
                    PointD outen = outside == null ? bottomvec.RotateXY90() : outside.Value;
                    // The text rectangle hangs one height below the anchor in its own frame. On
                    // the rotated side, the 1.2 height offset clears the text and leaves a 0.2
                    // height gap. On the opposite side, a 0.4 height gap is enough.
                    double offsetlen = PointD.DotProductXY(outen, bottomvec.RotateXY90()) > 0 ? height * 1.2 : height * 0.4;
                    PointD pos = seg.GetMidPoint() + outen * offsetlen;
                    label.pos = pos;
                    label.text = str;
                    label.angle = angle;
                    label.width = width;
                    label.height = height;
                    //  textpoly
                    Polygon textpoly = new Polygon(4);
                    // The rectangle is built around the origin, with the anchor at its top-center.
                    // It is then rotated to the label angle and moved to the anchor, so it matches
                    // the drawn text.
                    PointD tl = new PointD(-width / 2, 0, 0);
                    PointD tr = new PointD(width / 2, 0, 0);
                    PointD br = new PointD(width / 2, -height, 0);
                    PointD bl = new PointD(-width / 2, -height, 0);
                    textpoly.AddPoint(tl);
                    textpoly.AddPoint(tr);
                    textpoly.AddPoint(br);
                    textpoly.AddPoint(bl);
                    Mat4 mat = new Mat4();
                    mat.RotateXY((angle).ToTurnDegrees());
                    mat.Translate(pos);
                    textpoly.Transform(mat);
                    label.textPoly = textpoly;
                }
                public static bool DoesOverlap(LineStore a, LineStore b)
                {
                    // A label whose rectangle has not been built by UpdateLabel is treated as
                    // non-overlapping.
                    if (a.label.textPoly == null || b.label.textPoly == null)
                        return false;
                    PolygonIntersect.StaticIntersectXY(a.label.textPoly, b.label.textPoly, out PolygonIntersect.PolyIntFlag count, 127);
                    return count != PolygonIntersect.PolyIntFlag.PIF_NO_INTERSECT;
                }
                public void RoofReportDisplay(DisplayParams dp)
                {
                    label.RoofReportDisplay(dp);
                }

                public int CompareTo(LineStore other)
                {
                    // Labels in flashcolor sort ahead of labels in perimcolor, whatever their
                    // scaleCompare. Every other color pair falls back to scaleCompare.
                    if (label.color == flashcolor && other.label.color == perimcolor)
                    {
                        return -1;
                    }
                    if (label.color == perimcolor && other.label.color == flashcolor)
                    {
                        return 1;
                    }
                    return scaleCompare.CompareTo(other.scaleCompare);
                }
            }
        }
    }
}
