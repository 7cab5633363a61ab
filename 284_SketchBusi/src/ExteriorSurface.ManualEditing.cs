/*
 * Supports manual editing and roof trimming of an exterior surface. It clips a vertical extents
 * polygon against intersecting roofs, builds parapets from continuous clip lines, checks final
 * polygons for errors, and converts vertical wall polygons to and from a flat XY frame. Manual
 * edits live in ManualEditPoly: each break, line or vertex operation first calls
 * ManualEditingTurnOn, changes the edited polygon, then calls SetExtentsFromManualEditing or
 * ConstructFinalPolygons. Static helpers create surfaces from 3D base lines, delete undersized
 * ones, and map edit-handle types and data records to cursors and operation types.
 */
namespace Sketch.Busi
{
using System;
using System.Collections.Generic;
using System.Linq;
using Sketch.CoreEnumerations;
using static Sketch.Data.Res.RC;
using Sketch.Interface;
using Sketch.Interface.Extras;
using Sketch.Sys;
using Newtonsoft.Json;

public partial class ExteriorSurface : Dimensioned, IDumpableObject, ICanHostShape, IHasPolygon, IHasGroup, IImageInspectable
{
    /// <summary>
    /// Asks the collector for roofs that intersect extentsPolyToTrim; with none, it returns false
    /// with an empty clip record. Otherwise it packs this surface's tolerances and the trim flags
    /// into a clip record and returns ClipVerticalPolySafe's result, so clipData is never null on
    /// return.
    /// </summary>
    public bool ClipThisExtentsPoly(ExteriorSurfaceClip.ClippableCollector clips, Polygon extentsPolyToTrim,
        bool overhangsClip, bool trimTop, bool trimBottom, double raiseTopRoofClipsBy, out ExteriorSurfaceClip clipData)
    {
        ExteriorSurfaceClip.ClippingRecords relevantClips = null;

        if (!clips.GetIntersectingRoofs(extentsPolyToTrim, out relevantClips, overhangsClip))
        {
            clipData = new ExteriorSurfaceClip();
            return false;
        }

        // SmallestSegmentAllowed is 2 * 63.5 = 127, the same length whose square is the minimum
        // area test in the static ConsiderErrorState.
        clipData = new ExteriorSurfaceClip()
        {
            ExtentsPolyToTrim = extentsPolyToTrim,
            ClipLines = relevantClips,
            TrimTop = trimTop,
            TrimBottom = trimBottom,
            SamePointEpsilon = EpsilonSamePoint,
            SmallestSegmentAllowed = 2 * 63.5,
            EpsilonAngleToCoaleseBy = 2,
            MustRaiseRoofsBy = raiseTopRoofClipsBy,
        };

        return clipData.ClipVerticalPolySafe();
    }
    

    /// <summary>
    /// Splits the parapet clip lines into continuous groups and tries to make one parapet per
    /// group. If no grouping is found, it returns an empty Parapets, not null.
    /// </summary>
    public Parapets InitParapets(ExteriorSurfaceClip.FinalClippingRecords parapetLines)
    {
        Parapets parapets = new Parapets();

        // ok, search through our lines and try to make any parapets we can
        List<ExteriorSurfaceClip.FinalClippingRecords> lines;
        if (!parapetLines.GetCountinousLinesGroup(out lines))
        {
            return parapets;
        }

        GeomD parentGeomd;
        Base parent;
        Parapet parapet;
        // The face normal is computed once and used as the thickness direction for every parapet
        // built below.
        PointD surfaceNormal = GetFaceNormal();
        
        // make a parapet for each poly
        foreach (var line in lines)
        {
            // A group is skipped silently when its lines can't be built, when it has no non-null
            // parent, or when CreateParapetFrom fails, so the result can hold fewer parapets than
            // groups.
            if (line.ConstructLinesFrom(out parentGeomd, EpsilonSamePoint)
                && line.GetFirstNonNullParent(out parent)
                && CreateParapetFrom(parentGeomd, parent, surfaceNormal, out parapet))
            {
                parapets.Add(parapet);
            }
        }
        return parapets;
    }
    


    /// <summary>
    /// Copies this surface's parapet height, thickness and type into a ParapetConstruction, uses
    /// surfaceNormal as the thickness direction, and grows the parapet from topGeo. On failure
    /// parapet is null and false is returned.
    /// </summary>
    public bool CreateParapetFrom(GeomD topGeo, Base parent, PointD surfaceNormal, out Parapet parapet)
    {
        var c = new ParapetConstruction()
        {
            ParapetHeight = ParapetHeight,
            ParapetThickness = ParapetThickness,
            ParapetType = ParapetType,
            EpsilonSmallestLineXy = 2 * 63.5,
            SamePointEpsilon = EpsilonSamePoint,
            NormalsPointInside = false, // because we don't care...
            NormalizedThicknessVector = surfaceNormal,
            ParentObject = parent,
        };

        if (!c.InitParapets(topGeo))
        {
            parapet = null;
            return false;
        }

        // The vertical polygons are the parapet's side faces; together with the construction's top
        // polygons they form the new Parapet.
        var vertically = c.GetAllVerticalPolygons();

        // in terms of parent/child, skin is a parent,
        // and its the vertical polygons that are child(ren) of said skin.

        parapet = new Parapet(vertically, c.TopPolygons);

        return true;
    }


    /// <summary>
    /// A missing or empty final polygon list counts as an error. Otherwise each final polygon is
    /// tested against _extentsPoly. ErrorState is only ever set to true here, never cleared, so an
    /// earlier true stays. ErrorStateMessage is written by every call, so it holds the message from
    /// the last polygon tested.
    /// </summary>
    public bool ConsiderErrorState()
    {
        if (_finalPolygons == null || !_finalPolygons.Any())
        {
            return true;
        }

        foreach (Polygon poly in _finalPolygons)
        {
            if (ConsiderErrorState(_extentsPoly, poly, out ErrorStateMessage))
            {
                ErrorState = true;
            }
        }

        return ErrorState;
    }

    /// <summary>
    /// Runs the checks in order: null, fewer than 3 points, area of at most 127 * 127 = 16129, then
    /// self-intersection of the flattened polygon. The first failed check returns true with its
    /// message; a polygon that passes all of them returns false with an empty message.
    /// </summary>
    public static bool ConsiderErrorState(Polygon maxPoly, Polygon poly, out string debugMessage)
    {
        debugMessage = "";

        if (poly == null)
        {
            debugMessage = "Was Null";
            return true;
        }

        if (poly.Count < 3)
        {
            debugMessage += "Only " + poly.Count + " Points\n";
            return true;
        }

        // The flattening uses the XY angle of maxPoly's first side, so poly is viewed in the
        // wall's own frame. It runs before the area test, so maxPoly must hold at least one side
        // even for polygons that the area test would reject.
        Polygon projected = ProjectVerticalPolygonToXY(poly, ((GeomD)maxPoly).GetSide(0).GetAngleXY());

        if (poly.Area() <= 127 * 127)
        {
            debugMessage += "Empty Area\n";
            return true;
        }

        if (projected.SelfIntersect())
        {
            debugMessage += "Self Intersection\n";
            return true;
        }


        return debugMessage.Length > 0;

    }
    
    /// <summary>
    /// Rotates each point about the Z axis by -knownAngle so the wall runs along X, then keeps X
    /// and uses Z as the new Y, dropping the depth coordinate. With knownAngle 0, the point (30, 0,
    /// 200) becomes (30, 200, 0).
    /// </summary>
    public static Polygon ProjectVerticalPolygonToXY(Polygon poly, double knownAngle)
    {
        int count = poly.Count;
        var projected = new Polygon(count);

        // The cosine and sine are computed once and reused for every point.
        double angRot = Angle.DegToRad(-knownAngle);
        double cos = Math.Cos(angRot);
        double sin = Math.Sin(angRot);

        for (int i = 0; i < count; i++)
        {
            PointD pt = poly[i].RotateXY(cos, sin);
            pt = new PointD(pt.X, pt.Z, 0);
            projected.AddPoint(pt);
        }

        return projected;
    }

    /// <summary>
    /// Same as the overload above, but subtracts origionPt first, so flat coordinates are measured
    /// from that point. UnProjectVerticalPolygonToXy with the same origin and angle maps points on
    /// the wall's vertical plane back to where they were.
    /// </summary>
    public static Polygon ProjectVerticalPolygonToXY(Polygon poly, PointD origionPt, double knownAngle)
    {
        int count = poly.Count;
        var projected = new Polygon(count);

        double angRot = Angle.DegToRad(-knownAngle);
        double cos = Math.Cos(angRot);
        double sin = Math.Sin(angRot);

        for (int i = 0; i < count; i++)
        {
            PointD pt = poly[i] - origionPt;
            pt = pt.RotateXY(cos, sin);
            pt = new PointD(pt.X, pt.Z, 0);
            projected.AddPoint(pt);
        }

        return projected;
    }

    /// <summary>
    /// Single-point form. It passes an Angle.Turn built from -knownAngle to RotateXY instead of a
    /// precomputed cosine and sine.
    /// </summary>
    public static PointD ProjectVerticalPolygonToXY(PointD point, PointD origionPt, double knownAngle)
    {
        PointD projected = point - origionPt;
        projected = projected.RotateXY(Angle.ToTurnDegrees(-knownAngle));
        projected = new PointD(projected.X, projected.Z, 0);
        return projected;
    }

    /// <summary>
    /// Reverses the projection: flat (X, Y) becomes (X, 0, Y), is rotated by +knownAngle, and is
    /// moved by origionPt. With knownAngle 0 and origin (10, 0, 0), the point (30, 200) becomes
    /// (40, 0, 200).
    /// </summary>
    public static Polygon UnProjectVerticalPolygonToXy(Polygon poly, PointD origionPt, double knownAngle)
    {
        int count = poly.Count;
        var projected = new Polygon(count);

        double angRot = Angle.DegToRad(knownAngle);
        double cos = Math.Cos(angRot);
        double sin = Math.Sin(angRot);

        for (int i = 0; i < count; i++)
        {
            PointD pt = poly[i];
            pt = new PointD(pt.X, 0, pt.Y);
            pt = pt.RotateXY(cos, sin);
            pt = pt + origionPt;
            projected[i] = pt;
        }

        return projected;
    }

    /// <summary>
    /// Applies the same inverse mapping to every polygon. One cosine and sine pair serves all of
    /// them, and the output keeps the input order.
    /// </summary>
    public static Polygons UnProjectVerticalPolygonToXy(Polygons polys, PointD origionPt, double knownAngle)
    {
        int polyCount = polys.Count;
        var retPolys = new Polygons(polyCount);

        double angRot = Angle.DegToRad(knownAngle);
        double cos = Math.Cos(angRot);
        double sin = Math.Sin(angRot);

        for (int i = 0; i < polyCount; i++)
        {
            Polygon poly = polys[i];
            int count = poly.Count;
            var projected = new Polygon(count);
            for (int j = 0; j < count; j++)
            {
                PointD pt = poly[j];
                pt = new PointD(pt.X, 0, pt.Y);
                pt = pt.RotateXY(cos, sin);
                pt = pt + origionPt;
                projected[j] = pt;
            }
            retPolys.Add(projected);
        }

        return retPolys;
    }

    /// <summary>
    /// Array form of the inverse mapping. It builds a new array of the same length and leaves the
    /// input untouched.
    /// </summary>
    public static PointD[] UnProjectVerticalPolygonToXy(PointD[] points, PointD origionPt, double knownAngle)
    {
        int count = points.Count();
        var retPoints = new PointD[count];

        Angle.Turn ang = Angle.ToTurnDegrees(knownAngle);

        for (int j = 0; j < count; j++)
        {
            PointD pt = points[j];
            pt = new PointD(pt.X, 0, pt.Y);
            pt = pt.RotateXY(ang);
            pt = pt + origionPt;
            retPoints[j] = pt;
        }

        return retPoints;
    }


    /// <summary>
    /// Single-point form of the inverse mapping.
    /// </summary>
    public static PointD UnProjectVerticalPolygonToXy(PointD point, PointD origionPt, double knownAngle)
    {
        PointD pt = point;
        
        pt = new PointD(pt.X, 0, pt.Y);
        pt = pt.RotateXY(Angle.ToTurnDegrees(knownAngle));
        pt = pt + origionPt;
        return pt;
    }

    /// <summary>
    /// Maps both endpoints of each segment back to 3D and builds new segments in the same order.
    /// The rotation is rebuilt from knownAngle for every endpoint.
    /// </summary>
    public static LineSegs UnProjectVerticalPolygonToXy(LineSegs lines, PointD origionPt, double knownAngle)
    {
        int lineCount = lines.Count();

        var retLines = new LineSegs(lineCount);

        for (int i = 0; i < lineCount; i++)
        {
            LineSeg ln = lines[i];
            PointD p0, p1;
            p0 = ln.P0;
            p1 = ln.P1;

            p0 = new PointD(p0.X, 0, p0.Y);
            p0 = p0.RotateXY(Angle.ToTurnDegrees(knownAngle));
            p0 = p0 + origionPt;

            p1 = new PointD(p1.X, 0, p1.Y);
            p1 = p1.RotateXY(Angle.ToTurnDegrees(knownAngle));
            p1 = p1 + origionPt;

            retLines.Add(new LineSeg(p0, p1));
        }

        return retLines;
    }


    /// <summary>
    /// Wraps _extentsPoly as a single CSG intersect polygon flagged as a wall section and returns
    /// it in a one-element list.
    /// </summary>
    public INTERSECT_POLYGONS GetIntersectPolys()
    {
        INTERSECT_POLYGON poly = CSG.CreateIntersectPolygon(_extentsPoly);
        INTERSECT_POLYGONS ret = new INTERSECT_POLYGONS();
        poly.wallSection = true;
        ret.Add(poly);
        return ret;
    }

    /// <summary>
    /// Replaces the manual edit polygon with one built from poly. It then refreshes the extents
    /// from it, rebuilds the final polygons and clears the render list.
    /// </summary>
    public void SetManualEditingPolygon(Polygon poly)
    {
        ManualEditPoly = new ManualEditPolygon(poly);
        SetExtentsFromManualEditing();
        ConstructFinalPolygons();
        ClearRenderList();
    }

    /// <summary>
    /// Does nothing, and reports no change, when there is no manual edit polygon or while any
    /// clipping is active. Extents are refreshed only when coalescing succeeds; the final polygons
    /// are not rebuilt here.
    /// </summary>
    public void ManualEditingCoalesceColinearSides(out bool changedThePolygon)
    {
        changedThePolygon = false;
        if (ManualEditPoly == null || ClippingAny()) return;

        if (!ManualEditPoly.CoalesceAndRemoveDuplicates(out changedThePolygon, EpsilonSharedVertex, 2)) return;

        SetExtentsFromManualEditing();
    }

    public void ResetClippingAndManualEditing()
    {
        ClearRenderList();
        ResetClipPoly();
    }


    /// <summary>
    /// Stores the new roof-trimming setting and reacts only when it changes whether any clipping is
    /// active.
    /// </summary>
    private void ManualEditingPropertyUpdate(ExteriorSurfaceTrimRoofs newTrimConfig)
    {
        bool wasAny = ClippingAny();

        this.RoofTrimming = newTrimConfig;

        bool isAny = ClippingAny();

        // The XOR is false when clipping was and still is active, or was and still is inactive;
        // nothing else needs to change then.
        if (!(wasAny ^ isAny)) // they were the same
        {
            return;
        }

        // Clipping was active and now is not: the current clipped polygon becomes the starting
        // polygon for manual editing.
        if (wasAny) // make a manual edit version
        {
            this.ManualEditPoly = new ManualEditPolygon(this._clippedPoly);
        }
        else  // clear it and clear clipping
        {
            ResetClipPoly();
        }
    }


    /// <summary>
    /// Routes through ManualEditingPropertyUpdate so manual-edit state follows any change in
    /// whether clipping is active.
    /// </summary>
    public void TrimmToRoofTurnOn()
    {
        ManualEditingPropertyUpdate(ExteriorSurfaceTrimRoofs.TRIM_ABOVE);
    }

    /// <summary>
    /// Called at the start of each manual edit operation below. If switching to TRIM_NEITHER turns
    /// clipping off, the clipped polygon is copied into ManualEditPoly before the edit is applied.
    /// </summary>
    public void ManualEditingTurnOn()
    {
        ManualEditingPropertyUpdate(ExteriorSurfaceTrimRoofs.TRIM_NEITHER);
    }
    

    /// <summary>
    /// Adds one pre-break vertex handle at parameter T0 along a copy of the break line, oriented by
    /// the face normal. The position and normal are captured once, so the handle does not follow
    /// later edits. Returns false when the break data or its line is missing.
    /// </summary>
    public bool ManualEditPreVertexEditHandles(EHInfos ehInfos, PreExSurfBreakOpData preBreakDataRef)
    {
        if (preBreakDataRef == null || preBreakDataRef.BreakOpDataReference == null)
        {
            return false;
        }

        LineSeg line = preBreakDataRef.BreakOpDataReference.CopyOfLineSegment;
        if (line == null) return false;

        double t0 = preBreakDataRef.T0;

        SKT_EH_TYPE_ID ehTypeID = GetEditHandleType(ExteriorSurface.ExtSurfEditOpType.ManualEditingPreVertexBreak);

        PointD staticRotation = GetFaceNormal();
        PointD pointCenter = line.GetPointByT(t0);

        EditHandleInfo.DerivePosition derivePos = (EditHandleRederiveInfo rederiveInfo) =>
        {
            rederiveInfo.RotationNormal = staticRotation;
            rederiveInfo.Position = pointCenter;
            return true;
        };

        var ehInfo = new EditHandleInfo(this, ehTypeID,
            -1, false, derivePos);

        ehInfo.DataReference = preBreakDataRef.GetCopy(1);
        ehInfos.Add(ehInfo);
        return true;
    }

    /// <summary>
    /// Adds handles at the middle of each piece of the break line cut at T0 and T1. Each handle
    /// carries its own data copy, indexed 0, 1, 2 from the start end. Returns false when the break
    /// data or its line is missing.
    /// </summary>
    public bool ManualEditPreBreakEditHandles(EHInfos ehInfos, PreExSurfBreakOpData preBreakDataRef)
    {
        if (preBreakDataRef == null || preBreakDataRef.BreakOpDataReference == null)
        {
            return false;
        }

        LineSeg line = preBreakDataRef.BreakOpDataReference.CopyOfLineSegment;
        if (line == null) return false;

        PointD line0p0 = line.P0;
        PointD line1p1 = line.P1;

        double t0 = preBreakDataRef.T0;
        double t1 = preBreakDataRef.T1;

        // T0 and T1 are put in order first. Example: a line from (0,0,0) to (100,0,0) with T0 0.6
        // and T1 0.2 is cut at x = 20 and x = 60, giving handles at x = 10, 40 and 80.
        if (t0 > t1)
        {
            double temp = t1;
            t1 = t0;
            t0 = temp;
        }

        // Clamping keeps both cut points on the segment even if the stored parameters fall outside
        // 0 to 1.
        t0 = Math.Max(0, t0); // just to be safe...
        t1 = Math.Min(1, t1);

        PointD line0p1 = line.GetPointByT(t0);
        PointD line1p0 = line.GetPointByT(t1);

        bool isSame = SktMathExt.EQ(t0, t1);

        SKT_EH_TYPE_ID ehTypeID = GetEditHandleType(ExteriorSurface.ExtSurfEditOpType.ManualEditingPreBreak); // the midpoints of each line

        PointD staticRotation = GetFaceNormal();
        PointD lineP0 = line0p0;
        PointD lineP1 = line0p1;
        PointD lineP2 = line1p0;
        PointD lineP3 = line1p1;

        // Equal parameters leave a zero-length middle piece, so only the two outer handles, with
        // data copies 0 and 1, are added.
        if (isSame) // there are just two
        {
            PointD line0Mid = PointD.GetMidPoint(lineP0, lineP1);
            PointD line1Mid = PointD.GetMidPoint(lineP2, lineP3);

            EditHandleInfo.DerivePosition derivePos = (EditHandleRederiveInfo rederiveInfo) =>
            {
                rederiveInfo.RotationNormal = staticRotation;
                rederiveInfo.Position = line0Mid;
                return true;
            };

            EditHandleInfo ehInfo = new EditHandleInfo(this, ehTypeID,
                -1, false,
                derivePos);

            ehInfo.DataReference = preBreakDataRef.GetCopy(0);
            ehInfos.Add(ehInfo);

            derivePos = (EditHandleRederiveInfo rederiveInfo) =>
            {
                rederiveInfo.RotationNormal = staticRotation;
                rederiveInfo.Position = line1Mid;
                return true;
            };

            ehInfo = new EditHandleInfo(this, ehTypeID,
                -1, false,
                derivePos);

            ehInfo.DataReference = preBreakDataRef.GetCopy(1);
            ehInfos.Add(ehInfo);
        }
        else
        {
            PointD lhMidpoint = PointD.GetMidPoint(lineP0, lineP1);
            PointD midMidpoint = PointD.GetMidPoint(lineP1, lineP2);
            PointD rhMidpoint = PointD.GetMidPoint(lineP2, lineP3);

            EditHandleInfo.DerivePosition derivePos = (EditHandleRederiveInfo rederiveInfo) =>
            {
                rederiveInfo.RotationNormal = staticRotation;
                rederiveInfo.Position = lhMidpoint;
                return true;
            };
            EditHandleInfo ehInfo = new EditHandleInfo(this, ehTypeID,
                -1, false,
                derivePos);

            ehInfo.DataReference = preBreakDataRef.GetCopy(0);
            ehInfos.Add(ehInfo);

            derivePos = (EditHandleRederiveInfo rederiveInfo) =>
            {
                rederiveInfo.RotationNormal = staticRotation;
                rederiveInfo.Position = midMidpoint;
                return true;
            };
            ehInfo = new EditHandleInfo(this, ehTypeID,
                -1, false,
                derivePos);

            ehInfo.DataReference = preBreakDataRef.GetCopy(1);
            ehInfos.Add(ehInfo);

            derivePos = (EditHandleRederiveInfo rederiveInfo) =>
            {
                rederiveInfo.RotationNormal = staticRotation;
                rederiveInfo.Position = rhMidpoint;
                return true;
            };
            ehInfo = new EditHandleInfo(this, ehTypeID,
                -1, false,
                derivePos);

            ehInfo.DataReference = preBreakDataRef.GetCopy(2);
            ehInfos.Add(ehInfo);
        }

        return true;
    }

    /// <summary>
    /// Switches to manual editing, then asks ManualEditPoly to break at the given record. The final
    /// polygons are rebuilt only when the break succeeds; the new record and the reselect flag come
    /// straight from DoBreak.
    /// </summary>
    public bool ManualEditBreakLines(object record, bool isVertex, bool alternateBehavior, out object newRecord, 
        out bool reselectEditHandle)
    {
        ManualEditingTurnOn();
        
        if (ManualEditPoly.DoBreak(record, isVertex, alternateBehavior, out newRecord,
            out reselectEditHandle))
        {
            ConstructFinalPolygons();
            return true;
        }

        return false;
    }


    /// <summary>
    /// Builds one vertex or side handle for the manual edit polygon. Unlike the pre-break handles,
    /// its position is read live from EditedPoly by rederiveInfo.HandleIndex each time it is
    /// rederived, so it tracks edits. Returns false when dataRecord is not the expected record
    /// type.
    /// </summary>
    public bool ManualEditGetEditHandle(EHInfos ehInfos, DisplayParams dp, bool isVertex, object dataRecord)
    {
        if (isVertex)
        {
            ManualEditPolygon.VertexHandleData moveVertexData = dataRecord as ManualEditPolygon.VertexHandleData;
            if (moveVertexData == null) return false;
            int index = moveVertexData.EhVertexId;
            EditHandleInfo.DerivePosition position = (EditHandleRederiveInfo rederiveInfo) =>
            {
                rederiveInfo.Position = ManualEditPoly.EditedPoly.GetPoint(rederiveInfo.HandleIndex);
                rederiveInfo.RotationNormal = GetFaceNormal();
                return true;
            };

            EditHandleInfo ehInfo = new EditHandleInfo(this, ManualEditPolygon.EditHandleTypeIDVertex,
                index, false, position);
            ehInfo.DataReference = moveVertexData;

            ehInfos.Add(ehInfo);
        }
        else
        {
            ManualEditPolygon.HandleData moveLineData = dataRecord as ManualEditPolygon.HandleData;
            if (moveLineData == null) return false;
            int sideIndex = moveLineData.EhSegmentId;
            EditHandleInfo.DerivePosition position = (EditHandleRederiveInfo rederiveInfo) =>
            {
                rederiveInfo.Position = ManualEditPoly.EditedPoly.GetSideMidPoint(rederiveInfo.HandleIndex);
                rederiveInfo.RotationNormal = GetFaceNormal();
                return true;
            };

            EditHandleInfo ehInfo = new EditHandleInfo(this, ManualEditPolygon.EditHandleTypeIDLine,
                sideIndex, false, position);
            ehInfo.DataReference = moveLineData;

            ehInfos.Add(ehInfo);
        }
        return true;
    }



    /// <summary>
    /// Records the direction vector of the edited side when a line drag starts; the caller passes
    /// it back to ManualEditLineSet. A null record yields the origin and false.
    /// </summary>
    public bool ManualEditLineValidateAtStartup(ManualEditPolygon.HandleData manualEditRec, out PointD originalLineNormalizedVector)
    {
        if (manualEditRec == null)
        {
            originalLineNormalizedVector = PointD.Origin;
            return false;
        }
        originalLineNormalizedVector = ManualEditPoly.EditedPoly.GetSide(manualEditRec.EhSegmentId).GetVector();
        return true;
    }

    /// <summary>
    /// Moves a manual edit side so its midpoint reaches newMidPoint, using the direction recorded
    /// at drag start. Returns true only when both the side move and the extents refresh succeed;
    /// hitFocalPoint comes from the side move.
    /// </summary>
    public bool ManualEditLineSet(ManualEditPolygon.HandleData manualEditRec, PointD newMidPoint,
        PointD originalLineNormalizedVector, bool coalesceAsNeeded, out bool hitFocalPoint)
    {
        ManualEditingTurnOn();

        hitFocalPoint = false;

        if (ManualEditPoly == null || !ManualEditPoly.SetSideLikeRoomWall(manualEditRec, newMidPoint,
            originalLineNormalizedVector, EpsilonSamePoint, coalesceAsNeeded, out hitFocalPoint))
        {
            return false;
        }

        if (SetExtentsFromManualEditing()) return true;

        
        return false;
    }

    /// <summary>
    /// Moves one vertex of the manual edit polygon. A null record or an out-of-range index leaves
    /// the polygon untouched.
    /// </summary>
    public void ManualEditLineSet(ManualEditPolygon.VertexHandleData vertexEditRec, PointD newPt)
    {
        if (vertexEditRec == null)
        {
            return;
        }

        ManualEditingTurnOn();

        int index = vertexEditRec.EhVertexId;
        Polygon edited = ManualEditPoly.EditedPoly;

        if (index < 0 || index >= edited.Count) return;

        // The new point is projected onto the plane of the extents polygon so the vertex stays in
        // the wall plane.
        PlaneEq eq = _extentsPoly.CalcPlaneEquation();

        PointD pt = eq.ProjectPointToPlane(newPt);

        PointD previousPoint = edited.GetPoint(index);

        edited.SetPoint(index, pt);

        bool leaveItAlone = SetExtentsFromManualEditing();

        // If the extents refresh rejects the moved vertex, the previous point is restored in the
        // edited polygon.
        if (!leaveItAlone) // put it back
        {
            edited.SetPoint(index, previousPoint);
        }
    }

    /// <summary>
    /// Adds a new surface to the document's exterior level and makes its name and code unique among
    /// the level's dimensioned objects. It also adds the surface to the default custom report group
    /// when needed. Returns false with a null surface when the document or its exterior level is
    /// missing.
    /// </summary>
    public static bool CreateNewSurface(out ExteriorSurface newSurface, Document doc)
    {
        newSurface = null;

        Level level = doc?.GetExteriorLevel();

        if (level == null) return false;

        newSurface = level.AddChildObject<ExteriorSurface>(TypeID.ExteriorSurface);

        var names = new Namespace();
        names.SetValidation(false);

        var codes = new Namespace();
        level.GetDimensionedNamesAndCodes(names, codes, null);
        level.MakeNamesUnique(names, codes, newSurface);

        CustomReportGroup.AddToDefaultCustomGroupIfNeeded(level, newSurface);

        return true;
    }

    /// <summary>
    /// Creates one surface for each base segment that passes IsValidSize. Its height runs from
    /// floorBaseHeight to the higher endpoint: ends at Z 300 and 250 with base 100 give a height of
    /// 200. The new surfaces can then be clipped together. Either their extents are minimized and
    /// undersized ones deleted, or all are added to referenceList.
    /// </summary>
    public static void CreateExteriorSurfaces(Document doc, LineSegs baseLine3D,
        double floorBaseHeight, double height, bool clipAll, bool removeSmallSegments, ExteriorSurfaces referenceList)
    {
        ExteriorSurfaces newSurfaces = new ExteriorSurfaces();

        int count = baseLine3D.Count;
        for (int i = 0; i < count; i++)
        {
            LineSeg line = baseLine3D[i];
            PointD ptA = line.P0;
            PointD ptB = line.P1;

            if (!IsValidSize(ptA, ptB, floorBaseHeight, height, doc.DimDefs)) continue;

            double maxZ = Math.Max(ptA.Z, ptB.Z);

            double surfaceHeight = maxZ - floorBaseHeight;
            ExteriorSurface newSurface;
            CreateNewSurface(out newSurface, doc);

            newSurface.Construct(ptA, ptB, floorBaseHeight, surfaceHeight);

            newSurfaces.Add(newSurface);
        }

        if (clipAll)
        {
            ExteriorSurfaceClip.ClipAllExteriorSurfaces(doc, newSurfaces);
        }

        if (removeSmallSegments)
        {
            DeleteIfInvalidSize(newSurfaces, true, referenceList);
        }
        else
        {
           referenceList?.AddRange(newSurfaces);
        }
    }


    /// <summary>
    /// Returns true only when a non-null surface fails IsValidSize and has been detached through
    /// DeleteSelf; null returns false.
    /// </summary>
    public static bool DeleteIfInvalidSize(ExteriorSurface exSurf)
    {
        if (exSurf == null)
        {
            return false;
        }

        if (!exSurf.IsValidSize())
        {
            exSurf.DeleteSelf(); // so we won't hear from it any more
            return true;
        }

        return false;
    }

    /// <summary>
    /// Leaves exSurfs itself unchanged, adds each surviving surface to remainingList when one is
    /// given, and reports whether any surface was deleted.
    /// </summary>
    public static bool DeleteIfInvalidSize(ExteriorSurfaces exSurfs, ExteriorSurfaces remainingList)
    {
        bool wasAnyDeleted = false;

        for (int i = 0; i < exSurfs.Count; i++)
        {
            ExteriorSurface exSurf = exSurfs[i];

            if (DeleteIfInvalidSize(exSurf))
            {
                wasAnyDeleted = true;
            }
            else
            {
                remainingList?.Add(exSurf);
            }
        }

        return wasAnyDeleted;
    }



    /// <summary>
    /// Clears the shared snap record IDs before detaching from the parent.
    /// </summary>
    public void DeleteSelf()
    {
        ClearSharedSnapRecordIDs();
        DisconnectFromParent();
    }


    /// <summary>
    /// When minimizeExtents is set, each surface's extents are minimized before the size test, so
    /// validity is judged on the minimized extents.
    /// </summary>
    public static void DeleteIfInvalidSize(ExteriorSurfaces exSurfs, bool minimizeExtents,
        ExteriorSurfaces referenceList)
    {
        int count = exSurfs.Count;
        for (int i = 0; i < count; i++)
        {
            ExteriorSurface exSurf = exSurfs[i];

            if (minimizeExtents)
            {
                exSurf.MinimzeExtents();
            }

            if (!DeleteIfInvalidSize(exSurf))
            {
                if (referenceList != null)
                {
                    referenceList.Add(exSurf);
                }
            }
        }
    }


    /// <summary>
    /// Move and drag handles get the hand cursor; edge, height and pre-break handles get MVVT. Any
    /// other type leaves the arrow cursor and returns false.
    /// </summary>
    public static bool GetCursor(SKT_EH_TYPE_ID handleType, out SketchCursors cursorID)
    {
        cursorID = SketchCursors.ARROW;

        switch (handleType)
        {
            case SKT_EH_TYPE_ID.SKT_EHT_MOVE:
            case SKT_EH_TYPE_ID.SKT_EHT_SURFACE_EDGE_DRAG:
            case SKT_EH_TYPE_ID.SKT_EHT_EXTENTS_WIDTH:
            case SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_LINE:
            case SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_VERTEX:
                cursorID = SketchCursors.HAND;
                break;
            case SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE:
            case SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE:
            case SKT_EH_TYPE_ID.SKT_EHT_EXTENTS_HEIGHT:
            case SKT_EH_TYPE_ID.SKT_EHT_PREBREAK:
            case SKT_EH_TYPE_ID.SKT_EHT_PREBREAK_VERTEX:
                cursorID = SketchCursors.MVVT;
                break;
            default:
                return false;
        }

        return true;
    }

    /// <summary>
    /// The enum's zero value maps straight to the hand cursor; other operations go through their
    /// edit handle type.
    /// </summary>
    public static bool GetCursor(ExtSurfEditOpType operationType, out SketchCursors cursorID)
    {
        if (operationType == 0)
        {
            cursorID = SketchCursors.HAND;
            return true;
        }

        return GetCursor(GetEditHandleType(operationType), out cursorID);
    }

    /// <summary>
    /// Unlisted handle types fall back to MoveFullSurface, the same result as SKT_EHT_MOVE.
    /// </summary>
    public static ExtSurfEditOpType GetEditOperationType(SKT_EH_TYPE_ID handleType)
    {
        switch (handleType)
        {
            case SKT_EH_TYPE_ID.SKT_EHT_MOVE:
                return ExtSurfEditOpType.MoveFullSurface;

            case SKT_EH_TYPE_ID.SKT_EHT_SURFACE_EDGE_DRAG:
                return ExtSurfEditOpType.MoveVertex;
            case SKT_EH_TYPE_ID.SKT_EHT_EXTENTS_WIDTH:
                return ExtSurfEditOpType.ExtentsMoveSingleEdgeWidth;
            case SKT_EH_TYPE_ID.SKT_EHT_EXTENTS_HEIGHT:
                return ExtSurfEditOpType.ExtentsMoveSingleEdgeHeight;

            case SKT_EH_TYPE_ID.SKT_EHT_PREBREAK:
                return ExtSurfEditOpType.ManualEditingPreBreak;
            case SKT_EH_TYPE_ID.SKT_EHT_PREBREAK_VERTEX:
                return ExtSurfEditOpType.ManualEditingPreVertexBreak;
            case SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_LINE:
                return ExtSurfEditOpType.ManualEditingBreak;
            case SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_VERTEX:
                return ExtSurfEditOpType.ManualEditingVertex;
            case SKT_EH_TYPE_ID.SKT_EHT_HEIGHT_CHANGE:
                return ExtSurfEditOpType.BaseHeightChange;
            case SKT_EH_TYPE_ID.SKT_EHT_EDGE_MOVE:
                return ExtSurfEditOpType.Break;
            default:
                return ExtSurfEditOpType.MoveFullSurface;
        }
    }

    /// <summary>
    /// A non-null data reference decides the operation, and the handle type is used only when the
    /// reference is null. A PreExSurfBreakOpData maps by its break record type. Manual edit side
    /// and vertex records map to ManualEditingBreak and ManualEditingVertex. Any other reference,
    /// including break data with no record or an unlisted record type, gives MoveVertex.
    /// </summary>
    public static ExtSurfEditOpType GetEditOperationType(SKT_EH_TYPE_ID handleType, object dataReference)
    {
        if (dataReference != null)
        {
            if (dataReference is PreExSurfBreakOpData)
            {
                var r = (PreExSurfBreakOpData)dataReference;

                if (r.BreakOpDataReference != null)
                {
                    switch (r.BreakOpDataReference.OpType)
                    {
                        case ExSurfBreakOpData.BreakRecordType.BreakSurfaceSegment:
                            return ExtSurfEditOpType.Break;
                        case ExSurfBreakOpData.BreakRecordType.BreakSurfaceVertex:
                            return ExtSurfEditOpType.MoveVertex;
                        case ExSurfBreakOpData.BreakRecordType.BreakManualEditSegment:
                            return ExtSurfEditOpType.ManualEditingPreBreak;
                        case ExSurfBreakOpData.BreakRecordType.BreakManualEditVertex:
                            return ExtSurfEditOpType.ManualEditingPreVertexBreak;
                        default:
                            break;
                    }
                }
            }
            else if (dataReference is ManualEditPolygon.HandleData)
            {
                return ExtSurfEditOpType.ManualEditingBreak;
            }
            else if (dataReference is ManualEditPolygon.VertexHandleData)
            {
                return ExtSurfEditOpType.ManualEditingVertex;
            }

            return ExtSurfEditOpType.MoveVertex;
        }

        return GetEditOperationType(handleType);
    }


}

}
