/*
 * Shared base for the framing calculators. A subclass's Execute fills the take-off collection
 * _materials. AddItemsToEstimate then matches it against the host's existing line items for one
 * group and algorithm type: matched items are modified, new ones are loaded from the price list,
 * and leftovers are deleted. The host supplies the profile code, translator, price list and every
 * line-item operation, while DimDefs follow the metric flag given at construction. Geometry
 * helpers gather and order crossings of a probe line with an outline and its wall openings, test
 * points against an outline minus openings, and build perpendicular probe lines. AddSheathingItems
 * turns per-code areas into take-off items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Sketch.CoreEnumerations;
using Sketch.CoreInterface;
using Sketch.Data.Res;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;

namespace Sketch.Busi
{
    #region FrameBase

    [Serializable]
    public class FrameBase
    {
        #region private member variables

        /// <summary>
        /// Level being processed; null until a subclass's Execute stores one.
        /// </summary>
        protected Level _pLevel;
        /// <summary>
        /// Host, excluded from serialization; all price-list and line-item calls go through it.
        /// </summary>
        [NonSerialized] protected readonly IHost _iHost;

        /// <summary>
        /// Take-off items built by the last Execute; not serialized, so OnDeserializingMethod
        /// recreates an empty collection.
        /// </summary>
        [NonSerialized] protected TakeOffItemCollection _materials;
        protected bool _generateItems;
        protected bool _isMetric;

        #endregion

        #region construction and initialization

        public FrameBase(IHost host, bool isMetric)
        {
            _pLevel = null;
            _iHost = host;
            _materials = new TakeOffItemCollection();
            _isMetric = isMetric;
        }

        /// <summary>
        /// Runs before deserialized fields are filled and gives the non-serialized _materials an
        /// empty collection, so GetTakeOffItems and AddItemsToEstimate do not meet a null.
        /// </summary>
        [System.Runtime.Serialization.OnDeserializing]
        internal void OnDeserializingMethod(System.Runtime.Serialization.StreamingContext context)
        {
            _materials = new TakeOffItemCollection();
        }

        #endregion

        #region AlgorithmInterface

        public string ProfileCode { get { return _iHost.ProfileCode; } }

        public ISketchTranslator Translator { get { return _iHost.Translator; } }

        /// <summary>
        /// Dimension definitions are picked by the metric flag on every access.
        /// </summary>
        protected DimDefs DimDefs { get { return DimDefs.GetDimDef(_isMetric); } }

        #endregion


        #region algorithm implementation

        /// <summary>
        /// Returns the live collection from the last Execute, so callers see later clears and
        /// additions.
        /// </summary>
        public virtual TakeOffItemCollection GetTakeOffItems()
        {
            return _materials;
        }

        /// <summary>
        /// The base version does nothing and reports failure; subclasses override it to fill
        /// _materials and optionally push them to the estimate.
        /// </summary>
        public virtual bool Execute(Level pLevel, bool addItems)
        {
            return false;
        }

        public void AddItemsToEstimate(AlgorithmType calc, int grpID)
        {
            AddItemsToEstimate(calc, grpID, false);
        }

        /// <summary>
        /// The items list holds the host's current line items for this group and algorithm.
        /// AddItemToEstimate removes each one it matches, so whatever is left after the loop has no
        /// take-off counterpart and is deleted. With removeOnly true, matching is skipped and every
        /// existing item for the group and algorithm is deleted.
        /// </summary>
        public void AddItemsToEstimate(AlgorithmType calc, int grpID, bool removeOnly)
        {
            List<ISketchTransferItemDoc> items = new List<ISketchTransferItemDoc>();

            _iHost.GetAlgorithmItems(grpID, (int)calc, items);

            // The flag brackets all additions, modifications and deletions, and is reset only
            // after the deletions.
            _iHost.ItemModificationInProgress = true;
            if (!removeOnly)
            {
                foreach (TakeOffItem item in _materials)
                {
                    AddItemToEstimate(item, items, calc, grpID);
                }
            }

            foreach (ISketchTransferItemDoc item in items)
            {
                _iHost.DeleteLineItem((uint)item.RefItemID);
            }
            _iHost.ItemModificationInProgress = false;
        }

        /// <summary>
        /// Matches on Code, and also on Act unless the take-off item's Act is empty, taking the
        /// first hit. A matched line item leaves algItems so the caller will not delete it, and is
        /// sent to the host only when its Calc text changes. An unmatched code is loaded from the
        /// price list; a code absent from the price list adds nothing.
        /// </summary>
        public void AddItemToEstimate(TakeOffItem item, List<ISketchTransferItemDoc> algItems, AlgorithmType calc, int grpID)
        {
            ISketchTransferItemDoc lineItem = null;

            for (int i = 0; i < algItems.Count; i++)
            {
                if (algItems[i].Code == item.Code)
                {
                    if (item.Act.Length == 0 || algItems[i].Act == item.Act)
                    {
                        lineItem = algItems[i];
                        break;
                    }
                }
            }

            if (lineItem != null)
            {
                algItems.Remove(lineItem);

                // The quantity is rounded to two decimals and formatted with invariant culture, so
                // a decimal point is used in any locale and the comparison with the stored Calc is
                // a plain text comparison.
                string qtyStr = SktMath.Round(item.Qty, 2).ToString(CultureInfo.InvariantCulture);
                if (qtyStr != lineItem.Calc)
                {
                    lineItem.Calc = qtyStr;
                    _iHost.ModifyLineItem(lineItem);
                }
            }
            else
            {
                lineItem = _iHost.LoadLineItemFromPriceList(item.Code);
                if (lineItem != null)
                {
                    lineItem.SketchAlgorithmType = (int)calc;
                    lineItem.Calc = SktMath.Round(item.Qty, 2).ToString(CultureInfo.InvariantCulture);
                    // The new line gets the host's next free line ID and the group ID as an
                    // unsigned value.
                    _iHost.AddLineItem(lineItem, _iHost.GetNextAvailLinID(), (uint)grpID);
                }
            }
        }

        /// <summary>
        /// Removes the level's group items for this algorithm through the level's own host, without
        /// setting the modification flag; a null level is ignored.
        /// </summary>
        public void DeleteFramingItems(Level pLevel, AlgorithmType calc)
        {
            if (pLevel == null) { return; }
            pLevel.Host.DeleteGroupItems(pLevel.GrpID, (int)calc);
        }

        /// <summary>
        /// Same removal done line by line through this framer's host inside the modification flag;
        /// pLevel must not be null here.
        /// </summary>
        public void DeleteFramingLineItems(Level pLevel, AlgorithmType calc)
        {
            List<ISketchTransferItemDoc> items = new List<ISketchTransferItemDoc>();

            _iHost.GetAlgorithmItems(pLevel.GrpID, (int)calc, items);

            _iHost.ItemModificationInProgress = true;
            foreach (ISketchTransferItemDoc item in items)
            {
                _iHost.DeleteLineItem((uint)item.RefItemID);
            }
            _iHost.ItemModificationInProgress = false;
        }

        #endregion

        #region creation of joists and rafters

        [Serializable]
        protected class FloorSection
        {
            public Polygon Poly;
            public Polygons HolePolys;
            public SktID ObjectID;

            public double FloorElev;

            public FloorSection()
            {
                Poly = new Polygon(); HolePolys = new Polygons();
            }
        };

        #endregion

        #region utilities

        /// <summary>
        /// Adds to pIntersectPoints each crossing of pIntersectLine with a side of the outline, and
        /// with a side of each opening's center polygon after moving it by trans. Points already in
        /// the collection count as well; true means at least two points, which is enough for a
        /// span.
        /// </summary>
        protected bool GetIntersectPoints(Polygon pPoly, LineSeg pIntersectLine, GeomD pIntersectPoints, WallOpenings pOpenings, Transform trans, Transform revtrans)
        {
            int count = pPoly.Count;
            for (int i = 0; i < count; i++)
            {
                LineSeg line = pPoly.GetSide(i);
                bool isColinear;
                PointD intersectPt;
                uint lineID;
                if (pIntersectLine.IntersectsXY(line, out lineID, out isColinear, out intersectPt))
                {
                    pIntersectPoints.AddPoint(intersectPt);
                }
            }

            int count1 = pOpenings.Count;
            for (int i = 0; i < count1; i++)
            {
                Polygon openingPoly = pOpenings[i].GetCenterPoly();
                openingPoly.Transform(trans);
                for (int j = 0; j < openingPoly.Count; j++)
                {
                    LineSeg line = openingPoly.GetSide(j);
                    bool isColinear;
                    PointD intersectPt;
                    uint lineID;
                    if (pIntersectLine.IntersectsXY(line, out lineID, out isColinear, out intersectPt))
                    {
                        pIntersectPoints.AddPoint(intersectPt);
                    }
                }
            }

            return pIntersectPoints.Count > 1;
        }

        /// <summary>
        /// A point counts only if it lies in the outline and in no opening polygon after trans.
        /// strictInside applies only to the opening test, so it alone decides whether a point on an
        /// opening edge is excluded.
        /// </summary>
        protected bool IsPtInsidePoly(Polygon pPoly, WallOpenings pOpenings, PointD pt, Transform trans, bool strictInside)
        {
            if (!pPoly.IsPtInside(pt)) { return false; }

            int count = pOpenings.Count;
            for (int i = 0; i < count; i++)
            {
                Polygon openingPoly = pOpenings[i].GetCenterPoly();
                openingPoly.Transform(trans);
                if (openingPoly.IsPtInside(pt, strictInside))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Orders the points with FramingPointComparerNew, seeded with the line's start point P0.
        /// </summary>
        protected void SortIntersectionPointsByT(LineSeg pLine, GeomD pIntersectPoints)
        {
            PointD pt = pLine.P0;
            pIntersectPoints.Sort(new FramingPointComparerNew(pt));
        }

        /// <summary>
        /// Returns true as soon as rimLine is colinear with any cross beam's center line. The
        /// beam's actual depth goes in as the last IntersectsXY argument, and the intersection
        /// point itself is ignored.
        /// </summary>
        protected bool LineOnBeam(LineSeg rimLine, FramingItems crossBeams)
        {
            int count = crossBeams.Count;
            for (int i = 0; i < count; i++)
            {
                FramingItem beam = crossBeams[i];

                bool isColinear;
                uint lineID;
                PointD intersectPt;
                beam.CenterLine.IntersectsXY(rimLine, out lineID, out isColinear, out intersectPt, beam.GetActualDepth());

                if (isColinear) { return true; }
            }
            return false;
        }

        /// <summary>
        /// The probe length is the larger of the distances from startPt to the two ends of
        /// otherLine, so the probe can reach either end; distances 3 and 5 give startLine's
        /// direction scaled by 5.
        /// </summary>
        protected static bool GetPerpIntersectingLine(PointD startPt, LineSeg startLine, LineSeg otherLine, out LineSeg intersectLine)
        {
            PointD otherStart = otherLine.P0;
            PointD otherEnd = otherLine.P1;

            double d1 = startPt.Distance2D(otherStart);
            double d2 = startPt.Distance2D(otherEnd);
            double max = d1;
            if (d1 < d2) { max = d2; }

            PointD pt = startLine.GetVector() * max;
            PointD pt2 = pt;
            // The first try uses the scaled direction turned +90 degrees, while pt2 keeps the
            // unturned copy for the second try.
            pt = pt.RotateXY90();

            PointD endPt1 = startPt + pt;

            PointD intersectPt;
            uint lineID;
            bool isColinear;

            LineSeg cLine;

            LineSeg line1 = new LineSeg(startPt, endPt1);

            if (line1.IntersectsXY(otherLine, out lineID, out isColinear, out intersectPt))
            {
                cLine = new LineSeg(startPt, intersectPt);
                intersectLine = cLine;
                return true;
            }

            // The second try turns the original direction -90 degrees, covering the case where
            // otherLine lies on the other side.
            pt2 = pt2.RotateXYMinus90();
            PointD endPt2 = startPt + pt2;

            LineSeg line2 = new LineSeg(startPt, endPt2);
            if (line2.IntersectsXY(otherLine, out lineID, out isColinear, out intersectPt))
            {
                cLine = new LineSeg(startPt, intersectPt);
                intersectLine = cLine;
                return true;
            }

            // When neither side reaches otherLine, the result is LineSeg.Empty and false.
            intersectLine = LineSeg.Empty;
            return false;
        }

        /// <summary>
        /// Snaps each vertex of the listed hole polygons onto the joist center line and measures
        /// its distance from the start P0, keeping the nearest and the furthest snapped point. With
        /// no holes, both outputs stay at the origin. furthestPt also stays there if every snapped
        /// point lies at distance zero, since only a larger distance replaces it.
        /// </summary>
        protected void GetClosestPt(FramingItem pJoist1, IEnumerable<int> holes, FloorSection section, out PointD closestPt, out PointD furthestPt)
        {
            furthestPt = PointD.Origin;
            closestPt = PointD.Origin;
            double tol = 1E-06;
            PointD ptStart = pJoist1.CenterLine.P0;
            double maxDistance = 0;
            double minDistance = double.MaxValue;
            foreach (int holeIndex in holes)
            {
                foreach (PointD pt in section.HolePolys[holeIndex])
                {
                    PointD ptSnap = pJoist1.CenterLine.SnapPointXY(pt, tol);
                    double distance = ptStart.Distance2D(ptSnap);
                    if (distance > maxDistance)
                    {
                        maxDistance = distance;
                        furthestPt = ptSnap;
                    }
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        closestPt = ptSnap;
                    }
                }
            }
        }

        /// <summary>
        /// Turns per-code areas into SF take-off items and stores a sheet count in Ext under
        /// "sheets"; the item quantity stays the area.
        /// </summary>
        protected void AddSheathingItems(Dictionary<string, double> sheathingArea)
        {
            string sheathingLabor = null;

            IPriceList ipPriceList = _iHost.GetIPriceList(false);

            foreach (var kvp in sheathingArea)
            {
                // Zero areas make no item, so the labor text is fetched only once, on the first
                // nonzero area.
                if (kvp.Value.EQ0())
                {
                    continue;
                }

                if (sheathingLabor == null)
                {
                    sheathingLabor = RC.GetStr("SKFRAMEWALL_LABOR_DESC");
                }

                int sheets;
                double area;
                if (_isMetric)
                {
                    // Sheets are rounded up: a non-metric area of 100 gives 100 / 32 = 3.125, so 4
                    // sheets.
                    sheets = (int)Math.Ceiling(kvp.Value / 2.9768);
                    area = kvp.Value;
                }
                else
                {
                    sheets = (int)Math.Ceiling(kvp.Value / 32);
                    area = kvp.Value;
                }

                IPLItem ipPLItem = null;
                if (ipPriceList != null)
                {
                    ipPLItem = ipPriceList.GetPLItem(kvp.Key);
                }

                // A missing price list or price list item leaves the description empty, but the
                // item is still added.
                TakeOffItem item = new TakeOffItem(_isMetric)
                {
                    Desc = ipPLItem != null ? ipPLItem.Description : string.Empty,
                    LaborDesc = sheathingLabor,
                    Code = kvp.Key,
                    Qty = area,
                    Unit = TakeOffItemUnit.SF,
                    LinIDs = string.Empty
                };
                item.Ext.Add("sheets", sheets.ToString());
                _materials.Add(item);
            }
        }

        #endregion
    }

    #endregion
}
