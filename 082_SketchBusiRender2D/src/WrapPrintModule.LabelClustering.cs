/*
 * Prepares roof-report labels and computes view bounds for unfolded wall pages. RoofReportStore
 * holds line and face label records in two shared lists. Filter prunes and merges those records.
 * ClusterAndUpdate (or ClusterNoOpAndUpdate) then sets each line's scalegroup before every line
 * and face label is re-measured, and RoofReportDisplay draws lines first and faces second. The
 * static helpers pad, reshape and split model bounding boxes, estimate an XY viewing direction
 * from surface normals, place labels clear of hole boxes, and pass an image to an iTextSharp
 * content stream.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;


using Sketch.Busi.Render2D;
using Sketch.Interface.Extras;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Sys;


namespace Sketch.Busi.Render2D
{
    public partial class WrapPrintModule : IPrint
    {
        #region RoofReport Store Container Class


        /// <summary>
        /// Packed ARGB value built once when the type loads: alpha 255, red 0, green 127, blue 0.
        /// </summary>
        private static readonly int perimcolor = Sketch.Sys.Color.GetColorFromArgb(255, 0, 127, 0);
        private static readonly int flashcolor = Sketch.Sys.SysCore.STDCOLOR_ORANGE;
        public partial class RoofReportStore
        {
            // Declaration

            public List<LineStore> lines = new List<LineStore>();
            public List<FaceStore> faces = new List<FaceStore>();

            public HashSet<SktFaceID> SharedFaceIDs = new HashSet<SktFaceID>();

            /// <summary>
            /// One drawable text item: font settings, colour, anchor, measured size, justification
            /// and an optional outline rectangle.
            /// </summary>
            public class LabelStore
            {
                public PointD pos;
                public string text;
                public string faceName;
                public int sizePts;
                public RenderFontStyle style;
                public double angle = 0.0;
                public int color;
                public double width;
                public double height;
                public SK_TEXT_JUSTIFY justify;

                /// <summary>
                /// Screen-space box around the text, filled in by FaceStore.UpdateAreaLabel for
                /// area labels; drawing does not read it.
                /// </summary>
                public Polygon textPoly;

                /// <summary>
                /// Font and pen colour are engine state, so they are set before Text for this
                /// label's settings to apply.
                /// </summary>
                public void RoofReportDisplay(DisplayParams dp)
                {
                    dp.engine.SetFont(faceName, sizePts, style, angle);
                    dp.engine.SetPenColor(color);
                    dp.engine.Text(text, pos, width, justify);
                }
            }

            public partial class FaceStore : IComparable<FaceStore>
            {
                /// <summary>
                /// Set to PointD.Origin by FilterTooSmallSlope when pitchval is 0.5 or less.
                /// </summary>
                public PointD arrowdirection;
                public double pitchval;

                public Polygon facePoly;

                /// <summary>
                /// Measured value used to build the area text when face names are turned off.
                /// </summary>
                public double scaleCompare;

                /// <summary>
                /// The area label is always refreshed; the pitch label is refreshed only when one
                /// exists, and after the area label.
                /// </summary>
                public void UpdateLabels(DisplayParams dp)
                {
                    UpdateAreaLabel(dp);
                    // IF PITCH NOT NULL
                    if (pitchLabel != null) { UpdatePitchLabel(dp); }
                }

                /// <summary>
                /// Font size, face and style are set before GetTextSize, so the measured w and h
                /// match those settings.
                /// </summary>
                private void UpdateAreaLabel(DisplayParams dp)
                {
                    dp.engine.SetFont(LOW_RES_FONT_SIZE);
                    dp.engine.SetFont("Arial");
                    dp.engine.SetFont(RenderFontStyle.BOLD | RenderFontStyle.ITALIC);
                    double w;
                    double h;
                    string text;
                    // With face names on, the existing label text is kept; otherwise the text is
                    // rebuilt from scaleCompare.
                    if (dp.roofReportParams._faceNames)
                    {
                        text = areaLabel.text;
                    }
                    else
                    {
                        text = GetClampedString(this.scaleCompare);
                    }

                    dp.engine.GetTextSize(text, out w, out h);


                    // get position of face poly label
                    PointD pos;
                    // Without a face polygon, the previous anchor is reused, so areaLabel must
                    // already be populated.
                    if(facePoly != null)
                    {
                        FindLabelPosition finder = new FindLabelPosition();
                        pos = finder.Find(this.facePoly, 0.5);
                    }
                    else
                    {
                        pos = areaLabel.pos;
                    }
                    

                    // get baseline position of AreaLabel
                    PointD baseline = pos + new PointD(0.0, h * 0.625, 0.0);

                    // need height for update pitch label
                    areaLabel.pos = baseline;
                    areaLabel.text = text;
                    areaLabel.width = w;
                    areaLabel.height = h;


                    // Corners run from bottom-left to bottom-right, top-right and top-left, with
                    // the top at baseline.Y - h. For example, baseline (100, 50), w 40 and h 20
                    // give X 80..120 and Y 30..50.
                    Polygon textPoly = new Polygon(4);
                    PointD RS = new PointD(-w / 2 + baseline.X, baseline.Y, 0);
                    PointD RE = new PointD(w / 2 + baseline.X, baseline.Y, 0);
                    PointD TR = new PointD(w / 2 + baseline.X, baseline.Y - h, 0);
                    PointD TL = new PointD(-w / 2 + baseline.X, baseline.Y - h, 0);
                    textPoly.AddPoint(RS); textPoly.AddPoint(RE);
                    textPoly.AddPoint(TR); textPoly.AddPoint(TL);
                    this.areaLabel.textPoly = textPoly;
                }
            }


            /// <summary>
            /// Clustering runs first so that every line has a scalegroup before its label is
            /// rebuilt.
            /// </summary>
            public void ClusterAndUpdate(DisplayParams dp)
            {
                ClusterLinear();
                UpdateLines(dp);
                UpdateFaces(dp);
            }

            /// <summary>
            /// Same update sequence as ClusterAndUpdate, but each line simply takes its own
            /// scaleCompare as its scalegroup.
            /// </summary>
            public void ClusterNoOpAndUpdate(DisplayParams dp)
            {
                ClusterLinearNO_OPERATION();
                UpdateLines(dp);
                UpdateFaces(dp);
            }

            public void UpdateLines(DisplayParams dp)
            {
                if (this.lines.Count < 1) { return; }
                foreach (var item in this.lines)
                {
                    item.UpdateLabel(dp);
                }
            }

            private void UpdateFaces(DisplayParams dp)
            {
                if (this.faces.Count < 1) { return; }
                foreach (var item in this.faces)
                {
                    item.UpdateLabels(dp);
                }
            }

            /// <summary>
            /// Ungrouped variant: each line's scalegroup equals its scaleCompare.
            /// </summary>
            private void ClusterLinearNO_OPERATION()
            {
                if (this.lines.Count < 1) { return; }

                foreach (var item in this.lines)
                {
                    item.scalegroup = item.scaleCompare;
                }
            }

            // establish the representitive value of each group
            private void ClusterLinear()
            {
                //  do not clusters labels with scaleCompare < 10 (ft or m)
                //  do not cluster LineStore if it doesnt have a neighboing LineStore that shares an endpoint
                //      estalish & cluster forms of contigous LineStores.
                //  do not cluster LineStore if it's value differs from a group too much

                if (this.lines.Count < 1) { return; }
                // Lines with scaleCompare under 10 are collected here and keep their own value.
                List<LineStore> ignoreGroup = new List<LineStore>();
                List<List<LineStore>> Groups = new List<List<LineStore>>();

                // Create Atom Groups
                for (int i = 0; i < this.lines.Count; i++)
                {
                    // A line joins a group when any member has the same label colour, a
                    // scaleCompare within 0.25, and an endpoint within 0.08. Groups linked through
                    // the new line are merged.
                    AddToGroup(ignoreGroup, Groups, this.lines[i], 0.25);
                }

                // After grouping, any group whose values span more than 0.5 is split into bands.
                DivideLargeGroups(Groups, 0.50);

                // Grouped lines get the midpoint of their group's min and max; ignored lines pass
                // their own value through.
                Int32 num = AssignAverage(Groups);
                num += AssignPassthrough(ignoreGroup);
            }

            // add to an existing atom list of Linear Size
            private static void AddToGroup(List<LineStore> ignoregroup, List<List<LineStore>> groups, LineStore toadd, double toaddeps)
            {
                // do not add
                if (toadd.scaleCompare < 10)
                {
                    // Below the threshold, the line is never compared with any group.
                    ignoregroup.Add(toadd);
                    return;
                }

                // cache the tested atoms similar in size to toadd
                List<Int32> ATOMCACHE = new List<Int32>();

                // gather all the atoms that have a similar size
                for (int i = 0; i < groups.Count; i++)
                {
                    // Matching is chain-like: one similar member is enough to link the whole
                    // group, so a group's range can grow beyond 0.25.
                    List<LineStore> tested = groups[i];
                    bool atomNearby = false;
                    foreach (var atomAB in tested)
                    {
                        if (IsAinGroupB(toadd, atomAB, toaddeps, 0.08))
                        {
                            atomNearby = true;
                            break;
                        }
                    }
                    if (atomNearby)
                    {
                        ATOMCACHE.Add(i);
                    }
                }

                // did not find an similar size here, make a new atom group.
                if (ATOMCACHE.Count == 0)
                {
                    // No group matched, so the line starts a group of its own.
                    groups.Add(new List<LineStore>() { toadd });
                }
                else
                {
                    // combine all found atom groups into one list, and delete all groups.
                    List<LineStore> target = groups[ATOMCACHE[0]];

                    // ATOMCACHE holds indices in ascending order. Removing from the highest index
                    // down keeps the lower cached indices and target's index valid. For example,
                    // matches [1, 3, 4] remove 4 and then 3, and all of their members join group
                    // 1.
                    for (int i = ATOMCACHE.Count - 1; i >= 1; i--)
                    {
                        Int32 atomIndex = ATOMCACHE[i];
                        List<LineStore> tocombine = groups[atomIndex];

                        target.AddRange(tocombine);
                        groups.RemoveAt(atomIndex);
                    }

                    target.Add(toadd);
                }
            }

            /// <summary>
            /// Walks backwards so RemoveAt(i) leaves lower indices unchanged. Replacement groups
            /// are appended past i and are never divided again.
            /// </summary>
            private static void DivideLargeGroups(List<List<LineStore>> groups, double divideps)
            {
                for (int i = groups.Count - 1; i >= 0; i--)
                {
                    List<LineStore> ofInterest = groups[i];
                    List<List<LineStore>> newGroups;
                    if (DivideGroup(ofInterest, out newGroups, divideps))
                    {
                        groups.RemoveAt(i);
                        groups.AddRange(newGroups);
                    }
                }
            }


            /// <summary>
            /// Splits one group into equal-width value bands between its min and max. Returns false
            /// and a null list when the span is within divideps. Some bands can end up empty.
            /// </summary>
            private static bool DivideGroup(List<LineStore> group, out List<List<LineStore>> newgroups, double divideps)
            {
                //  if the spread of the values is greater than divideps
                //  divide the groups between them
                //  return false if nothing divided

                /// units are (feet, meters)


                Double min; Double max;
                GetSpan(group, out min, out max);
                Double range = max - min;

                // For an empty group, GetSpan leaves min at Double.MaxValue and max at
                // Double.MinValue. Their difference is negative, so nothing is divided.
                if (range <= divideps)
                {
                    newgroups = null;
                    return false;
                }

                newgroups = new List<List<LineStore>>();

                // get number of divisions
                Double range_not_rounded = range / divideps;
                // Truncates toward zero. For example, min 10, max 11.2 and divideps 0.5 give 2.4,
                // so integral is 2 and there are 3 bands.
                Int32 integral = (Int32)range_not_rounded;
                Int32 num_groups = integral + 1;


                // construct partition points
                for (int i = 0; i < num_groups; i++)
                {
                    newgroups.Add(new List<LineStore>());
                }

                // Continuing the example: the band width is 1.2 / 3 = 0.4, so the partitions are
                // 10.4, 10.8 and Double.MaxValue.
                Double totwo = num_groups;
                Double each_range = range / totwo;

                Double[] partitions = new Double[num_groups];
                for (int i = 0; i < (integral); i++)
                {
                    Double index = i + 1;
                    partitions[i] = index * each_range + min;
                }
                // The last upper bound is Double.MaxValue so that the maximum value, which is not
                // below its own computed bound, still lands in the top band.
                partitions[integral] = Double.MaxValue;

                // fit into correct groups
                foreach (var item in group)
                {
                    // Each item goes into the first band whose upper bound exceeds it. With
                    // partitions 10.4, 10.8 and MaxValue, the value 10.3 goes to band 0, 10.6 to
                    // band 1 and 11.2 to band 2.
                    for (int i = 0; i < partitions.Length; i++)
                    {
                        if (item.scaleCompare < partitions[i])
                        {
                            newgroups[i].Add(item);
                            break;
                        }
                    }
                }
                return true;
            }

            // average all values
            // take the group to all hold the average value
            private static int AssignAverage(List<List<LineStore>> groups)
            {
                if (groups == null) { return 0; }
                Int32 num = 0;
                foreach (var group in groups)
                {
                    Double min; Double max;
                    GetSpan(group, out min, out max);
                    // Uses the midpoint of the span, not the mean. Values 10.0, 10.1 and 10.4 all
                    // get 10.2. An empty band assigns nothing.
                    Double ave = (min + max) * 0.5;

                    foreach (var item in group)
                    {
                        item.scalegroup = ave;
                        num++;
                    }
                }
                return num;
            }

            /// <summary>
            /// Copies each line's own scaleCompare into scalegroup and returns how many lines were
            /// set.
            /// </summary>
            private static int AssignPassthrough(List<LineStore> group)
            {
                if (group == null) { return 0; }
                Int32 num = 0;
                foreach (var item in group)
                {
                    item.scalegroup = item.scaleCompare;
                    num++;
                }
                return num;
            }

            #region Static Helper

            /// <summary>
            /// Returns the smallest and largest scaleCompare in the group.
            /// </summary>
            private static void GetSpan(List<LineStore> group, out Double min, out Double max)
            {
                min = Double.MaxValue;
                max = Double.MinValue;
                // For null or empty input, min stays at Double.MaxValue and max at
                // Double.MinValue.
                if (group == null) { return; }
                foreach (var item in group)
                {
                    min = Math.Min(min, item.scaleCompare);
                    max = Math.Max(max, item.scaleCompare);
                }
            }

            /// <summary>
            /// All three tests must pass: the same label colour, scaleCompare equal within
            /// lengtheps by SktMathExt.EQ, and a shared endpoint within equalpointeps.
            /// </summary>
            private static bool IsAinGroupB(LineStore A, LineStore B, Double lengtheps, Double equalpointeps)
            {
                // operator the same
                if (A.label.color != B.label.color) { return false; }

                // same length
                if (!SktMathExt.EQ(A.scaleCompare, B.scaleCompare, lengtheps)) { return false; }

                // share an end point
                if (!DoShareEndPoint(A.seg, B.seg, equalpointeps)) { return false; }

                return true;
            }

            /// <summary>
            /// Compares all four endpoint pairings, so the direction of either segment does not
            /// matter.
            /// </summary>
            private static bool DoShareEndPoint(LineSeg A, LineSeg B, double eps)
            {
                PointD A0 = A.P0;
                PointD A1 = A.P1;
                PointD B0 = B.P0;
                PointD B1 = B.P1;

                return A0.IsEqual(B0, eps) ||
                        A0.IsEqual(B1, eps) ||
                        A1.IsEqual(B0, eps) ||
                        A1.IsEqual(B1, eps);
            }

            /// <summary>
            /// Inclusive range test with the range widened by eps on both sides.
            /// </summary>
            private static bool IsBetween(Double value, Double min, Double max, Double eps)
            {
                if (value >= min - eps && value <= max + eps)
                {
                    return true;
                }
                return false;
            }

            #endregion


            /// <summary>
            /// Pruning runs only when dp, its roof-report parameters or the face-name option are
            /// absent or off. Small slopes are handled first, then short lines, then duplicates,
            /// then overlaps, so short lines are gone before overlap tests.
            /// </summary>
            public void Filter(DisplayParams dp)
            {
                if (dp == null || dp.roofReportParams == null || dp.roofReportParams._faceNames == false)
                {
                    FilterTooSmallSlope();
                    FilterTooSmall();
                    FilterLineDups();
                    FilterOverlaps();
                }
            }

            /// <summary>
            /// Walks backwards so RemoveAt does not skip the next item. Lines with scaleCompare
            /// below 0.35 are dropped.
            /// </summary>
            public void FilterTooSmall()
            {
                for (int i = this.lines.Count - 1; i >= 0; i--)
                {
                    LineStore ST = this.lines[i];
                    if (ST.scaleCompare < 0.35)
                    {
                        this.lines.RemoveAt(i);
                    }
                }
            }

            public void FilterLineDups()
            {
            }

            public void FilterOverlaps()
            {
                FilterOverlapLines();
                FilterOverlapFaces();
            }

            /// <summary>
            /// After sorting by LineStore's own ordering and reversing, the list is in descending
            /// order. Each line from the end is tested against every line before it and removed on
            /// the first overlap, so lines nearer the front take priority.
            /// </summary>
            public void FilterOverlapLines()
            {
                lines.Sort();
                lines.Reverse();
                for (int i = lines.Count - 1; i >= 0; i--)
                {
                    for (int k = i - 1; k >= 0; k--)
                    {
                        LineStore A = lines[i];
                        LineStore B = lines[k];
                        if (A == null)
                        {
                            lines.RemoveAt(i); break;
                        }
                        if (B == null) { continue; }

                        // After RemoveAt(i), break moves on to i - 1; the earlier indices were not
                        // shifted by the removal.
                        if (LineStore.DoesOverlap(A, B))
                        {
                            lines.RemoveAt(i); break;
                        }
                    }
                }
            }

            /// <summary>
            /// Faces with pitchval at or below 0.5 stay in the list, but their arrow direction is
            /// cleared to the origin.
            /// </summary>
            public void FilterTooSmallSlope()
            {
                for (int i = faces.Count - 1; i >= 0; i--)
                {
                    FaceStore ST = this.faces[i];
                    if (ST != null && ST.pitchval <= 0.5)
                    {
                        ST.arrowdirection = PointD.Origin;
                    }
                }
            }

            /// <summary>
            /// Same descending scan as FilterOverlapLines, except that an overlapping later face is
            /// merged into the earlier one before it is removed.
            /// </summary>
            public void FilterOverlapFaces()
            {
                // FACET REPORT FACE FILTER
                this.faces.Sort();
                this.faces.Reverse();
                for (int i = faces.Count - 1; i >= 0; i--)
                {
                    for (int k = i - 1; k >= 0; k--)
                    {
                        FaceStore A = this.faces[i];
                        FaceStore B = this.faces[k];
                        if (A == null)
                        {
                            this.faces.RemoveAt(i); break;
                        }
                        if (B == null) { continue; }

                        if (FaceStore.DoesOverlap(A, B))
                        {
                            // B sits earlier in the list and survives, so A's data is combined
                            // into B before A is removed.
                            B.CombineAssign(A);
                            this.faces.RemoveAt(i);
                            break;
                        }
                    }
                }
            }


            /// <summary>
            /// All line labels are drawn first, then all face labels.
            /// </summary>
            public void RoofReportDisplay(DisplayParams dp)
            {
                foreach (WrapPrintModule.RoofReportStore.LineStore item in lines)
                {
                    item.RoofReportDisplay(dp);
                }

                foreach (WrapPrintModule.RoofReportStore.FaceStore item in this.faces)
                {
                    item.RoofReportDisplay(dp);
                }
            }
        }
        #endregion


        #region Interface

        static double draw3dWallsOffsetX = 31;
        static double draw3dWallsOffsetY = 57.5;

        // ADD IMAGE TO PDF CONTENT
        public void AddImageToPDF(Object directContent, Object directContentUnder,
            byte[] image,
            float X, float Y, float W, float ROT, float CHOP_X, float CHOP_Y)
        {
            // Any object that is not a PdfContentByte yields null here, and the call then does
            // nothing; a null image likewise does nothing.
            iTextSharp.text.pdf.PdfContentByte content = directContent as iTextSharp.text.pdf.PdfContentByte;
            if (image != null && content != null)
            {
                // The six floats go to iTextSharp's AddImage in order as transform matrix entries
                // a, b, c, d, e and f; e and f position the image.
                content.AddImage(iTextSharp.text.Image.GetInstance(image), X, Y, W, ROT, CHOP_X, CHOP_Y);
            }
        }

        #region Math Core


        /// <summary>
        /// Takes the XY bounding box of all wall polygons, pads it, reshapes it to myRect's aspect
        /// ratio, then doubles its Y span and moves it up by a quarter.
        /// </summary>
        private static void PIWallGetModelBoundsUnfold(Rect mainRect, Rect myRect, Polygons walls, out Tuple<PointD, PointD> answer)
        {
            PointD lo = PointD.Max;
            PointD hi = PointD.Min;
            foreach (Polygon item in walls)
            {
                item.AddToBoundingCube(ref lo, ref hi);
            }
            PointD DIFF = hi - lo;

            // 12 * 25.4 converts feet to millimetres. For example, with DIFF 6000 by 3000, X is
            // the larger side, so minPad is max(-6000 + 15240, -3000 + 4572) = 9240. Smaller
            // models therefore get more padding.
            Double minPad = DIFF.X >= DIFF.Y ?
                Math.Max(-DIFF.X + 50.0 * 12 /*feet of padding*/ * 25.4, -DIFF.Y + 15 * 12 * 25.4) :
                    Math.Max(-DIFF.Y + 50.0 * 12 /*feet of padding*/ * 25.4, -DIFF.X + 15 * 12 * 25.4);

            // Continuing the example, percPad is max(150, 300) = 300, so pad is 9240 and is added
            // on every side.
            Double percPad = Math.Max(DIFF.X * 0.025, DIFF.Y * 0.1);
            Double pad = Math.Max(minPad, percPad);
            Add2DBufferToBounds(ref lo, ref hi, pad);

            // Only one axis is stretched, about the centre, so the box matches width over height.
            PIWallAdjustBoundsToMatchAspectRatio(myRect.Width, myRect.Height, lo, hi, out PointD newlo, out PointD newhi);
            // Combined with the next step, this extends the box upward only. Y from 0 to 100
            // becomes -50 to 150, then moving up a quarter of the new span of 200 gives 0 to 200.
            DoubleYSpanOfBounds(ref newlo, ref newhi);
            MoveUpYSpanQuarterOfBounds(ref newlo, ref newhi);

            answer = new Tuple<PointD, PointD>(newlo, newhi);
        }


        // OLD 2D PLAN VIEW UNFOLD
        private static void PIWallAdjustBoundsToMatchAspectRatio(Double width, Double height,
            PointD lo, PointD hi, out PointD loAnswer, out PointD hiAnswer)
        {
            // R is the target width over height, and d_of_model is the box's own ratio.
            Double R = width / height;
            PointD DIFF = hi - lo;
            PointD CENTER = (lo + hi) * 0.5;


            Double d_of_model = DIFF.X / DIFF.Y;
            // When the target is relatively wider, X is stretched so that the new X span equals
            // DIFF.Y * R. For example, R 2 with a 100 by 100 box gives an X span of 200 about the
            // centre, with Y unchanged.
            if (R >= d_of_model)
            {
                Double fx = R / d_of_model;
                Double newspanx = DIFF.X * fx;

                loAnswer = new PointD(CENTER.X - newspanx * 0.5, lo.Y, lo.Z);
                hiAnswer = new PointD(CENTER.X + newspanx * 0.5, hi.Y, hi.Z);
                return;
            }

            // Otherwise Y is stretched so that the new Y span equals DIFF.X / R, with X unchanged.
            Double fy = d_of_model / R;
            Double newspany = DIFF.Y * fy;
            loAnswer = new PointD(lo.X, CENTER.Y - newspany * 0.5, lo.Z);
            hiAnswer = new PointD(hi.X, CENTER.Y + newspany * 0.5, hi.Z);
        }

        private static void AddYBufferToBounds(ref PointD lo, ref PointD hi, Double amount)
        {
            lo = new PointD(lo.X, lo.Y - amount, lo.Z);
            hi = new PointD(hi.X, hi.Y + amount, hi.Z);
        }

        private static void Add2DBufferToBounds(ref PointD lo, ref PointD hi, Double amount)
        {
            lo = new PointD(lo.X - amount, lo.Y - amount, lo.Z);
            hi = new PointD(hi.X + amount, hi.Y + amount, hi.Z);
        }

        /// <summary>
        /// Keeps the centre and doubles the X span: X from 0 to 10 becomes -5 to 15.
        /// </summary>
        private static void DoubleXSpanOfBounds(ref PointD lo, ref PointD hi)
        {
            Double centerX = (lo.X + hi.X) * 0.5;
            Double mSpan = hi.X - lo.X;
            lo = new PointD(centerX - mSpan, lo.Y, lo.Z);
            hi = new PointD(centerX + mSpan, hi.Y, hi.Z);
        }

        private static void DoubleYSpanOfBounds(ref PointD lo, ref PointD hi)
        {
            Double centerY = (lo.Y + hi.Y) * 0.5;
            Double mSpan = hi.Y - lo.Y;
            lo = new PointD(lo.X, centerY - mSpan, lo.Z);
            hi = new PointD(hi.X, centerY + mSpan, hi.Z);
        }

        /// <summary>
        /// Shifts both edges by a quarter of the current Y span, so the size is unchanged.
        /// </summary>
        private static void MoveUpYSpanQuarterOfBounds(ref PointD lo, ref PointD hi)
        {
            Double mSpan = hi.Y - lo.Y;
            lo = new PointD(lo.X, lo.Y + mSpan * 0.25, lo.Z);
            hi = new PointD(hi.X, hi.Y + mSpan * 0.25, hi.Z);
        }
        private static void MoveDownYSpanQuarterOfBounds(ref PointD lo, ref PointD hi)
        {
            Double mSpan = hi.Y - lo.Y;
            lo = new PointD(lo.X, lo.Y - mSpan * 0.25, lo.Z);
            hi = new PointD(hi.X, hi.Y - mSpan * 0.25, hi.Z);
        }
        private static void MoveLeftXSpanQuarterOfBounds(ref PointD lo, ref PointD hi)
        {
            Double mSpan = hi.X - lo.X;
            lo = new PointD(lo.X - mSpan * 0.25, lo.Y, lo.Z);
            hi = new PointD(hi.X - mSpan * 0.25, hi.Y, hi.Z);
        }

        /// <summary>
        /// Scales the half-span about the centre. A scale of 1 leaves the box unchanged, and a
        /// scale of 2 matches DoubleXSpanOfBounds.
        /// </summary>
        private static void ScaleXSpanOfBounds(ref PointD lo, ref PointD hi, Double scale)
        {
            Double centerX = (lo.X + hi.X) * 0.5;
            Double mSpan = (hi.X - lo.X) * 0.5;
            lo = new PointD(centerX - mSpan * scale, lo.Y, lo.Z);
            hi = new PointD(centerX + mSpan * scale, hi.Y, hi.Z);
        }

        private static void ScaleYSpanOfBounds(ref PointD lo, ref PointD hi, Double scale)
        {
            Double centerY = (lo.Y + hi.Y) * 0.5;
            Double mSpan = (hi.Y - lo.Y) * 0.5;
            lo = new PointD(lo.X, centerY - mSpan * scale, lo.Z);
            hi = new PointD(hi.X, centerY + mSpan * scale, hi.Z);
        }

        /// <summary>
        /// Translates along X by a fraction of the span. For example, a fraction of -0.25 matches
        /// MoveLeftXSpanQuarterOfBounds.
        /// </summary>
        private static void MoveXSpanFractionOfBounds(ref PointD lo, ref PointD hi, Double fraction)
        {
            Double mSpan = hi.X - lo.X;
            lo = new PointD(lo.X + mSpan * fraction, lo.Y, lo.Z);
            hi = new PointD(hi.X + mSpan * fraction, hi.Y, hi.Z);
        }

        private static void MoveYSpanFractionOfBounds(ref PointD lo, ref PointD hi, Double fraction)
        {
            Double mSpan = hi.Y - lo.Y;
            lo = new PointD(lo.X, lo.Y + mSpan * fraction, lo.Z);
            hi = new PointD(hi.X, hi.Y + mSpan * fraction, hi.Z);
        }

        /// <summary>
        /// Corners go lo-lo, hi-lo, hi-hi, lo-hi, with Z forced to 0.
        /// </summary>
        private static Polygon GetRectangle2dFromBounds(PointD lo, PointD hi)
        {
            Polygon answer = new Polygon();
            PointD a = new PointD(lo.X, lo.Y, 0.0);
            PointD b = new PointD(hi.X, lo.Y, 0.0);
            PointD c = new PointD(hi.X, hi.Y, 0.0);
            PointD d = new PointD(lo.X, hi.Y, 0.0);
            answer.AddPoint(a);
            answer.AddPoint(b);
            answer.AddPoint(c);
            answer.AddPoint(d);

            return answer;
        }

        /// <summary>
        /// The 4 rectangles:
        ///       c d e
        ///       f g h
        ///       n o p
        /// </summary>
        /// <param name="lo"></param>
        /// <param name="hi"></param>
        /// <returns></returns>
        private static Polygons Get4Rectangle2dFromBounds(PointD lo, PointD hi)
        {

            // The midpoints split the box into four equal quarters that share corner g.
            Double midX = (lo.X + hi.X) * 0.5;
            Double midY = (lo.Y + hi.Y) * 0.5;

            PointD c = new PointD(lo.X, lo.Y, 0.0);
            PointD d = new PointD(midX, lo.Y, 0.0);
            PointD e = new PointD(hi.X, lo.Y, 0.0);

            PointD f = new PointD(lo.X, midY, 0.0);
            PointD g = new PointD(midX, midY, 0.0);
            PointD h = new PointD(hi.X, midY, 0.0);

            PointD n = new PointD(lo.X, hi.Y, 0.0);
            PointD o = new PointD(midX, hi.Y, 0.0);
            PointD p = new PointD(hi.X, hi.Y, 0.0);

            Polygon w = new Polygon();
            Polygon x = new Polygon();
            Polygon y = new Polygon();
            Polygon z = new Polygon();


            // w is the low-X low-Y quarter, x the high-X low-Y quarter, y the low-X high-Y quarter
            // and z the high-X high-Y quarter. Each lists its corners in the same rotational order
            // as GetRectangle2dFromBounds.
            w.AddPoint(c); w.AddPoint(d); w.AddPoint(g); w.AddPoint(f);
            x.AddPoint(d); x.AddPoint(e); x.AddPoint(h); x.AddPoint(g);
            y.AddPoint(f); y.AddPoint(g); y.AddPoint(o); y.AddPoint(n);
            z.AddPoint(g); z.AddPoint(h); z.AddPoint(p); z.AddPoint(o);
            Polygons answer = new Polygons();
            answer.Add(w);
            answer.Add(x);
            answer.Add(y);
            answer.Add(z);

            return answer;
        }



        /// <summary>
        /// For each element, the summed cycle normals, optionally blended with the camera normal,
        /// are weighted by MyChildrenAndIArea3D and accumulated. The normalized XY result is
        /// returned with 0.5 added to Z.
        /// </summary>
        private static PointD GetDirectionToCamera(DisplayParams dp, GraphExteriorSurface ges, GraphExteriorSurface.UnfoldElementPage list)
        {
            PointD direction = PointD.Origin;
            foreach (var item in list)
            {
                foreach (var ue in item)
                {
                    PointD normal = PointD.Origin;
                    foreach (var cyclenormal in ue.Node.CycleNormals)
                    {
                        normal += cyclenormal.Value;
                    }
                    // The cycle sum is normalized before the camera normal is added, so both
                    // contribute comparable XY weight.
                    if (ue.Node.CameraNormal.HasValue)
                    {
                        normal = normal.NormalizeXY();
                        normal += ue.Node.CameraNormal.Value;
                    }
                    normal = normal.NormalizeXY();
                    // A normal that does not come out with unit XY length, such as one whose parts
                    // cancel, contributes nothing.
                    if (normal.MagnitudeXY.EQ(1))
                    {
                        Double mag = ue.Node.MyChildrenAndIArea3D();
                        direction += normal * mag;
                    }
                }
            }

            direction = direction.NormalizeXY();

            PointD answer;
            // When the weighted directions cancel or are absent, the fallback is the negative Y
            // axis.
            if (direction.MagnitudeXY.EQ(1))
            {
                answer = direction;
            }
            else
            {
                answer = new PointD(0, -1, 0);
            }
            // 0.5 is added to Z whether or not the fallback was used.
            answer = answer + new PointD(0, 0, 0.5);
            return answer;
        }


        /// <summary>
        /// Same area-weighted sum as GetDirectionToCamera, but built from cycle normals only.
        /// </summary>
        private static PointD GetDirectionToCamera_v2(DisplayParams dp, GraphExteriorSurface ges, GraphExteriorSurface.UnfoldElementPage list)
        {
            PointD direction = PointD.Origin;
            foreach (var item in list)
            {
                foreach (var ue in item)
                {
                    PointD normal = PointD.Origin;
                    foreach (var cyclenormal in ue.Node.CycleNormals)
                    {
                        normal += cyclenormal.Value;
                    }
                    normal = normal.NormalizeXY();
                    if (normal.MagnitudeXY.EQ(1))
                    {
                        Double mag = ue.Node.MyChildrenAndIArea3D();
                        direction += normal * mag;
                    }
                }
            }
            direction = direction.NormalizeXY();
            PointD answer;
            if (direction.MagnitudeXY.EQ(1))
            {
                answer = direction;
            }
            else
            {
                answer = new PointD(0, -1, 0);
            }
            answer = answer + new PointD(0, 0, 0.5);
            return answer;
        }



        /// <summary>
        /// Direction runs in XY from the centre of all pages' bounds to this page's model bounds
        /// centre, then 0.5 is added to Z.
        /// </summary>
        private static PointD GetDirectionToCamera_v1(DisplayParams dp,
            GraphExteriorSurface ges, GraphExteriorSurface.UnfoldElementPage list)
        {
            PointD unfoldcenter_lo;
            PointD unfoldcenter_hi;
            ges.GetBoundsOfAllPagesOfModel(out unfoldcenter_lo, out unfoldcenter_hi);

            PointD modellocenter_lo;
            PointD modellocenter_hi;
            list.GetBoundsOfModel(out modellocenter_lo, out modellocenter_hi);

            PointD unfoldcenter = (unfoldcenter_hi + unfoldcenter_lo) * 0.5;
            PointD modellocenter = (modellocenter_hi + modellocenter_lo) * 0.5;

            // If the two centres coincide in XY, the direction cannot be normalized, so the
            // negative Y axis is used instead.
            PointD direction = modellocenter - unfoldcenter;
            if (direction.X.EQ(0) && direction.Y.EQ(0))
            {
                direction = new PointD(0, -1, 0);
            }
            else
            {
                direction = direction.NormalizeXY();
            }
            direction = direction + new PointD(0, 0, 0.5);

            return direction;
        }


        /// <summary>
        /// Starts from FindLabelPosition on the page polygons. If that point falls inside a hole's
        /// box, grown by half the text size, the label is moved above that box.
        /// </summary>
        private static PointD GetLabelPosition(GraphExteriorSurface.UnfoldElement ue,
            double tw, double th)
        {
            FindLabelPosition FL = new FindLabelPosition();
            PointD labelPos = FL.Find(ue.PolygonsPage, 0.5);

            int count = ue.HolesPage.Count;
            if (count == 0)
            {
                return labelPos;
            }

            // For example, a hole spanning Y 10..30 with th 8 grows to 6..34. A label at Y 20
            // inside it moves to 34 + 4 = 38.
            PointD extend = new PointD(tw * 0.5, th * 0.5, 0);               // extend the region by half the text dims to see if that is clear.

            PointD[] lo = new PointD[count];
            PointD[] hi = new PointD[count];
            for (int i = 0; i < count; i++)
            {
                Polygon aHole = ue.HolesPage[i];
                BoundingCube holeCube = aHole.GetBoundingCube();
                PointD L = holeCube.Lo;
                PointD H = holeCube.Hi;
                L = L - extend;
                H = H + extend;
                lo[i] = L;
                hi[i] = H;

            }

            // Holes are checked in list order, and the method returns after the first shift
            // without checking the new position against any hole.
            for (int i = 0; i < ue.HolesPage.Count; i++)
            {
                if (IsInBounds(labelPos, lo[i], hi[i]))
                {
                    // shove it above the bounds
                    labelPos = labelPos + new PointD(0, hi[i].Y - labelPos.Y + th * 0.5, 0);
                    return labelPos;
                }
            }

            return labelPos;
        }


        /// <summary>
        /// True when the point lies inside the XY box, edges included; Z is ignored.
        /// </summary>
        private static bool IsInBounds(PointD p, PointD lo, PointD hi)
        {
            return IsBetween(p.X, lo.X, hi.X)
                && IsBetween(p.Y, lo.Y, hi.Y);
        }


        private static bool IsBetween(double value, double min, double max)
        {
            return value >= min && value <= max;
        }


        private static PointD GetLabelPosition(Polygon poly)
        {
            FindLabelPosition FL = new FindLabelPosition();
            PointD labelPos = FL.Find(poly, 0.5);
            return labelPos;
        }
        #endregion


        #endregion
    }
}
