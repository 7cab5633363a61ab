using System;
using System.Diagnostics;
using System.Linq;
using Core.Data;
using Core.Sys;
using Sketch;
using Sketch.Busi;
using Sketch.Sys;
using System.Xml.Linq;



namespace Sketch.Busi
{
  public class ManualEditVerticalPolygon
  {

    public int Id;

    public Polygon EditedPoly;

    public static SKT_EH_TYPE_ID EditHandleTypeIDLine = SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_LINE;
    public static SKT_EH_TYPE_ID EditHandleTypeIDVertex = SKT_EH_TYPE_ID.SKT_EHT_EDITPOLY_VERTEX;

    #region Constructors and overrides
    public ManualEditVerticalPolygon(Polygon initalPoly)
    {
      // The input polygon is copied, so later edits do not change the caller's polygon; null
      // starts an empty outline.
      EditedPoly = (initalPoly == null) ? new Polygon() : new Polygon(initalPoly);
      Id = 0;
    }

    public ManualEditVerticalPolygon(Polygon initalPoly, int id)
    {
      EditedPoly = (initalPoly == null) ? new Polygon() : new Polygon(initalPoly);
      Id = id;
    }

    public ManualEditVerticalPolygon(ManualEditVerticalPolygon cpy)
    {
      EditedPoly = new Polygon(cpy.EditedPoly);
      Id = cpy.Id;
    }
    #endregion


    /// <summary>
    /// The bottom points come first and then the top points, in their stored order, with no
    /// reversal or deduplication.
    /// </summary>
    public static Polygon BuildPolygon(ManualEditVerticalPolygon bottom, ManualEditVerticalPolygon tops)
    {
      Polygon bottomPolygon = bottom.EditedPoly;
      Polygon topsPolygon = tops.EditedPoly;
      Polygon retPoly = new Polygon();
      retPoly.AddPoints(bottomPolygon);
      retPoly.AddPoints(topsPolygon);
      return retPoly;
    }

    #region Polygon Rendering
    /// <summary>
    /// Render the polygons as polygon lines and rest polygons.
    /// Works only in Perspective display.
    /// Works with all other polygons (perp, plan, curved)
    /// Based on ExteriorSurface.RenderAsLines()
    /// </summary>
    /// <param name="dp"></param>
    public void CameraDisplay(DisplayParams dp)
    {
      if (EditedPoly == null) return;
      PointD surfaceNormal = new PointD();
      surfaceNormal = this.EditedPoly.GetSurfaceNormal();
      dp.engine.Polygon(EditedPoly, surfaceNormal, RenderFillType.RFT_NONE);
      dp.engine.SetPenColor(SysCore.STDCOLOR_RED);
      dp.engine.SetLineStyle(RenderLineStyle.RLS_SOLID);
      // Now draw the borders of the polygons surrounding this above ground extension
      ExteriorSurfaceOperator.RenderAsLines(dp, EditedPoly);
    }

    /// <summary>
    ///  Renders the height measurements.
    /// Works only in Plan POV
    /// Based on ExteriorSurfaceOperator.RenderVerticalSurfaceheightMeasurements3D()
    /// </summary>
    /// <param name="dp"></param>
    public void PlanDisplay(DisplayParams dp)
    {
      // no op.

    }

    #endregion


    /// <summary>
    ///  Not yet used
    /// </summary>
    /// <param name="mmts"></param>
    /// <param name="sets"></param>
    /// <param name="is3D"></param>
    /// <returns></returns>
    public bool GetMeasurements(Measurements mmts, uint sets, bool is3D)
    {
      return false;
    }
    public bool GetLinearMeasurement(LinearMeasurement mmt, ref PointD pt0, ref PointD pt1)
    {
      return false;
    }

    public int PlanSelect(DisplayParams dp, ref PointD pt)
    {
      if (EditedPoly != null && EditedPoly.IsPtInside(pt)) return 1;
      return 0;
    }
    public int PlanSelect(DisplayParams dp, Rect rect)
    {
      if (EditedPoly != null && rect.Overlap(EditedPoly)) return 1;
      return 0;
    }

    public bool GetBoundingCube(ref PointD lo, ref PointD hi, DisplayParams dp)
    {
      if (EditedPoly == null) return false;
      BoundingCube bc = EditedPoly.GetBoundingCube();
      lo = bc.Lo;
      hi = bc.Hi;
      return true;
    }

    #region Edit Handles

    public bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos, Base baseObj)
    {
      return GetEditHandleInfos(dp, ehInfos, baseObj, false);
    }
    public bool GetEditHandleInfos(DisplayParams dp, EHInfos ehInfos, Base baseObj, bool omitLastLine)
    {

      PointD[] pts;
      GetPoints(out pts);
      int nPts = pts.Count();
      if (nPts == 0) return false;

      PointD surfaceNormal = new PointD();
      if (EditedPoly != null)
        surfaceNormal = this.EditedPoly.GetSurfaceNormal();
      else
        surfaceNormal = new PointD();

      int iFirstSegmentHandleForLoop = 0;
      int nSegmentHandleLoopCount = nPts;
      int nVertexHandleLoopCount = nPts;
      int iFirstVertexHandleForLoop = 0;
      if (omitLastLine == true)
      {
        // With omitLastLine, the first and last side handles are left out, and vertex handles
        // start at 1 and stop before the last point.
        nSegmentHandleLoopCount = nSegmentHandleLoopCount - 2;
        iFirstSegmentHandleForLoop = 1;
        nVertexHandleLoopCount = nVertexHandleLoopCount - 1;
        iFirstVertexHandleForLoop = 1;
      }

      for (int pass = iFirstSegmentHandleForLoop; pass < nSegmentHandleLoopCount; pass++)
      {

        GetEditHandleSegment(ehInfos, baseObj, pass, surfaceNormal);
      }

      // And the points.
      for (int vId = iFirstVertexHandleForLoop; vId < nVertexHandleLoopCount; vId++)
      {
        GetEditHandleVertex(ehInfos, baseObj, vId, surfaceNormal);
      }


      return true;
    }


    public void GetEditHandleSegment(EHInfos ehInfos, Base baseObj, int segmentIndex)
    {
      PointD surfaceNormal = new PointD();
      if (EditedPoly != null)
        surfaceNormal = this.EditedPoly.GetSurfaceNormal();
      else
        surfaceNormal = new PointD();

      GetEditHandleSegment(ehInfos, baseObj, segmentIndex, surfaceNormal);
    }

    public void GetEditHandleSegment(EHInfos ehInfos, Base baseObj, int segmentIndex, PointD staticNormal)
    {
      EditHandleInfo.DerivePosition derive = rederiveInfo =>
      {
        // The handle index is checked again each time the position is re-derived, because breaks
        // and merges can shorten the polygon after the handle was made.
        if (rederiveInfo.HandleIndex >= EditedPoly.Count) return false;
        // The normal is captured when the handle is made and is not worked out again for later
        // shapes.
        rederiveInfo.RotationNormal = staticNormal;
        rederiveInfo.Position = EditedPoly.GetSide(rederiveInfo.HandleIndex).GetMidPoint();
        return true;
      };


      var eh = new EditHandleInfo(baseObj, EditHandleTypeIDLine,
          segmentIndex, false, derive)
      {
        DataReference = new HandleData()
        {
          EhSegmentId = segmentIndex,
          PolyId = this.Id,
        }
      };
      ehInfos.Add(eh);




    }

    public void GetEditHandleVertex(EHInfos ehInfos, Base baseObj, int vertexIndex)
    {
      PointD surfaceNormal = new PointD();
      if (EditedPoly != null)
        surfaceNormal = this.EditedPoly.GetSurfaceNormal();
      else
        surfaceNormal = new PointD();

      GetEditHandleVertex(ehInfos, baseObj, vertexIndex, surfaceNormal);

    }
    public void GetEditHandleVertex(EHInfos ehInfos, Base baseObj, int vertexIndex, PointD staticNormal)
    {
      EditHandleInfo.DerivePosition derive = rederiveInfo =>
      {
        if (rederiveInfo.HandleIndex >= EditedPoly.Count) return false;
        rederiveInfo.RotationNormal = staticNormal;
        rederiveInfo.Position = EditedPoly.GetPoint(rederiveInfo.HandleIndex);
        return true;
      };


      var eh = new EditHandleInfo(baseObj, EditHandleTypeIDVertex,
          vertexIndex, false, derive)
      {
        DataReference = new VertexHandleData()
        {
          EhSegmentId = vertexIndex,
          EhVertexId = vertexIndex,
          PolyId = this.Id,

        }
      };
      ehInfos.Add(eh);
    }

    /// <summary>
    /// Always false, we delegate to specfic edit handle dragger instead of podding ouit to edithandleselect2.cs
    ///
    /// </summary>
    public bool GetEditHandlePt(DisplayParams dp, SKT_EH_TYPE_ID ehType, int ehID,
        out PointD pt)
    {
      pt = new PointD();
      return false;
    }


    /// <summary>
    /// Because this is a conotainer, we have private read/write implementations.
    /// </summary>
    public bool Read(InStream stream)
    {
      // The polygon is replaced before reading, so a failed read leaves an empty outline, not the
      // old one.
      EditedPoly = new Polygon();
      stream.ReadField(Sketch.Sys.SketchTag.ATTR_SKT_FN_SURFACE_WALL_TOP_MANUALEDITS, EditedPoly);

      return true;
    }

    public void Write(OutStream stream)
    {
      stream.WriteField(SketchTag.ATTR_SKT_FN_SURFACE_WALL_TOP_MANUALEDITS, EditedPoly);
    }

    public PointD GetPointByVector(int ptIndex, int ptIndexFar, PointD pointToReach)
    {
      // The point is snapped onto the line from ptIndexFar to ptIndex, so its direction stays the
      // same while it moves to the nearest spot to pointToReach.
      PointD lineStart = EditedPoly.GetPoint(ptIndexFar);
      PointD lineEnd = EditedPoly.GetPoint(ptIndex);

      LineSeg ls = new LineSeg(lineStart, lineEnd);
      double t = ls.SnapT(pointToReach);
      PointD ret;
      ret = ls.GetPointByT(t);
      return ret;
    }

    /// <summary>
    /// A static version of  reader based on stream
    /// </summary>
    public static bool Read(InStream stream, out ManualEditVerticalPolygon manualEditVerticalPoly)
    {
      manualEditVerticalPoly = new ManualEditVerticalPolygon(new Polygon());
      // Even when the stream is null, the out value is set to an empty polygon, so callers always
      // get an instance.
      if (stream == null) return false;
      return manualEditVerticalPoly.Read(stream);
    }

    /// <summary>
    /// A static versit of writer.
    /// </summary>
    public static void Write(OutStream stream, ManualEditVerticalPolygon manualEditVerticalPoly)
    {
      if (stream == null || manualEditVerticalPoly == null)
        return;
      manualEditVerticalPoly.Write(stream);
    }

    #endregion


    public void Translate(ref PointD translateVector)
    {
      EditedPoly.Translate(translateVector);
    }

    #region Semantic Methods
    /// <summary>
    /// Gets the nearist line in plan/ground space
    /// </summary>
    /// <param name="pt">Plan / ground point</param>
    /// <param name="distanceSq">THe distance for this line from teh pt passed in.</param>
    /// <param name="nearistLine">The LineSeg that closest to point on teh clicked plane.</param>
    /// <returns>True if something is close to this point, false if nothing is close..</returns>
    public bool GetNearestEditLineToPoint(PointD pt, out LineSeg nearistLine, out double distanceSq,
        out int segmentId)
    {
      return GetNearestEditLineToPoint(pt, out nearistLine, out distanceSq, out segmentId, false);
    }
    public bool GetNearestEditLineToPoint(PointD pt, out LineSeg nearistLine, out double distanceSq,
        out int segmentId, bool omitLastLine)
    {
      nearistLine = null;
      distanceSq = double.MaxValue;
      segmentId = -1;


      PointD[] pts;
      GetPoints(out pts);
      int nPts = pts.Count();
      if (nPts == 0)
      {
        nearistLine = LineSeg.Empty;
        return false;
      }

      PointD firstPoint = pts[nPts - 1];



      // The walk starts with the closing side, from the last point to point 0, and each side is
      // scored by the index of the point where it ends.
      for (int pass = 0; pass < nPts; ++pass)
      {
        var lastPoint = pts[pass];
        // With omitLastLine the closing side is skipped, but firstPoint still has to move forward
        // for the next side to be built.
        if (pass == 0 && omitLastLine == true)
        {
          firstPoint = lastPoint;
          continue;
        }
        var testline = new LineSeg(firstPoint, lastPoint);
        double snapt = testline.SnapT(pt);

        // not on this line, continue to next test.
        if (snapt.LT(0, 0) || snapt.GT(1, 0))
        {
          firstPoint = lastPoint;
          continue;
        }

        // On this line that is the nearist to teh point on the plane, so get its distance
        PointD ptOnLine;
        ptOnLine = testline.GetPointByT(snapt);
        double d = ptOnLine.DistanceSquared(pt);

        if (d.LT(distanceSq, 0))
        {
          distanceSq = d;
          segmentId = pass;
        }

        firstPoint = lastPoint;

      }

      if (segmentId >= 0)
      {
        // we have to offset by one because segments are in space between points.
        segmentId = segmentId - 1;
        if (segmentId < 0)
        {
          segmentId = nPts - 1;
        }
        // To which ex side does this edit belong too?
        // it is the side that has the edit point as its startpoint.
        nearistLine = EditedPoly.GetSide(segmentId);
        return true;
      }
      return false;
    }

    #endregion

    /// <summary>
    /// Create two front slopes
    /// </summary>
    /// <returns></returns>
    public bool DoBreak(object record, bool isVertex, bool alternateBehavior, out object newRecord, out bool reselectEditHandle)
    {
      // square ends, creates points that break teh sides at a right angle.
      if (isVertex == true)
      {
        return BreakVertex(record, out newRecord, out reselectEditHandle, 25.4);
      }
      else if (alternateBehavior == true)
      {
        return BreakSegment(record, out newRecord, out reselectEditHandle, 25.4);
      }
      else
      {
        return BreakSegmentSquare(record, out newRecord, out reselectEditHandle, 25.4);
      }
    }


    /// <summary>
    /// Splits a permiter poly into two sides.
    /// The side is broken in two and line to line breaks added to teh splitting poitn of teh
    /// two segments that make up the side.
    /// </summary>
    /// <returns></returns>
    private bool BreakSegmentSquareSingle(ExteriorSurface.PreExSurfBreakOpData manualEditRec, out object newRecord, out bool reselectEditHandle, double samePointEpsilonDistance)
    {
      newRecord = null;
      reselectEditHandle = false;
      // Split points in teh length measure of the poly
      int polySegmentId = manualEditRec.BreakOpDataReference.SegmentId;
      int handleIndex = manualEditRec.HandleIndex;
      double t0 = manualEditRec.T0;

      LineSeg origionalLine = this.EditedPoly.GetSide(polySegmentId);
      double lenOrigionalLine = origionalLine.GetLength();

      if (SysMathExt.EQ(lenOrigionalLine, 0)) return false;
      /// these test should bethe same as inthe editclient. if theorginoal edit point is not on teh
      /// line, it cant be broken and should not have been "edit-able" in the first place.

      double tEpsilonDistance = samePointEpsilonDistance / lenOrigionalLine;// in 64th of an inch

      // check if split t is a the very ends of the teh shape.
      if (t0.LE(0, tEpsilonDistance)) return false;
      if (t0.GE(1, tEpsilonDistance)) return false;

      PointD t0Pt;
      t0Pt = origionalLine.GetPointByT(t0);
      //Create the split poly
      Polygon workingPoly = new Polygon();

      PointD[] siblings = EditedPoly.ToArray();
      int nSiblings = siblings.Count();

      // Do we add extra points to the beginning or end of this list?
      int pointsAdjust = handleIndex == 0 ? 0 : 2;

      for (int pass = 0; pass < nSiblings; ++pass)
      {
        var sibling = siblings[pass];
        if (polySegmentId == pass)
        {
          // The split point is added twice. This gives a side of zero length between the two
          // halves, which a later drag can pull apart.
          workingPoly.AddPoint(sibling);
          workingPoly.AddPoint(t0Pt); //15
          workingPoly.AddPoint(t0Pt); //15
        }
        else
        {
          workingPoly.AddPoint(sibling);
        }

      }

      this.EditedPoly = workingPoly;


      var dragData = new HandleData()
      {
        EhSegmentId = (polySegmentId + pointsAdjust),
      };
      newRecord = dragData;
      return true;
    }

    /// <summary>
    /// Breaks a polygon into two sides by adding points on two seperate line segments
    /// which we get by tides arameters attached to the record.
    /// </summary>
    /// <returns></returns>
    private bool BreakSegmentSquareDouble(ExteriorSurface.PreExSurfBreakOpData manualEditRec, out object newRecord, out bool reselectEditHandle, double samePointEpsilonDistance)
    {
      reselectEditHandle = false;

      // Split points in teh length measure of the poly
      int polySegmentId = manualEditRec.BreakOpDataReference.SegmentId;
      int handleIndex = manualEditRec.HandleIndex;
      double t0 = manualEditRec.T0;
      double t1 = manualEditRec.T1;


      LineSeg origionalLine = this.EditedPoly.GetSide(polySegmentId);
      // The second split lands on the side after the chosen one, with the index wrapping to 0
      // after the last side.
      int otherSelTeReferenceId = EditedPoly.CircIndex(polySegmentId + 1);


      PointD t0Pt, t1Pt;
      t1Pt = origionalLine.GetPointByT(t1);
      t0Pt = origionalLine.GetPointByT(t0);

      Polygon workingPoly = new Polygon();
      PointD[] siblings = EditedPoly.ToArray();
      int nSiblings = siblings.Count();

      for (int pass = 0; pass < nSiblings; ++pass)
      {
        if (polySegmentId == pass)
        {
          workingPoly.AddPoint(siblings[pass]);
          workingPoly.AddPoint(t0Pt);
          workingPoly.AddPoint(t0Pt);
        }
        else if (otherSelTeReferenceId == pass)
        {
          workingPoly.AddPoint(t1Pt);
          workingPoly.AddPoint(t1Pt);
          workingPoly.AddPoint(siblings[pass]);
        }
        else
        {
          workingPoly.AddPoint(siblings[pass]);
        }

      }

      this.EditedPoly = workingPoly;

      int pointsAdjust = 0;

      // Handle 0 keeps the chosen side; handles 1 and 2 skip past the two or four points inserted
      // before them.
      if (handleIndex == 1) pointsAdjust = 2;
      if (handleIndex == 2) pointsAdjust = 4;

      var dragData = new HandleData()
      {
        EhSegmentId = (polySegmentId + pointsAdjust),
      };
      newRecord = dragData;
      return true;

    }


    public bool BreakSegmentSquare(object record, out object newRecord, out bool reselectEditHandle, double samePointEpsilonDistance)
    {
      newRecord = null;
      reselectEditHandle = false;

      if (!(record is ExteriorSurface.PreExSurfBreakOpData))
      {
        return false;
      }

      var rec = record as ExteriorSurface.PreExSurfBreakOpData;
      if (rec.BreakOpDataReference == null) return false;
      if (rec.IsSingleBreak())
      {

        if (BreakSegmentSquareSingle(rec, out newRecord, out reselectEditHandle, samePointEpsilonDistance) == false) return false;
      }
      else
      {
        if (BreakSegmentSquareDouble(rec, out newRecord, out reselectEditHandle, samePointEpsilonDistance) == false) return false;
      }

      // in all ssquare navigtion, we pass off a oharticular edit handle for collecting further edit.ss
      // what wehave created now is a new side to further work with, break again, edit
      // etc.
      reselectEditHandle = true;
      return true;

    }

    public bool BreakSegment(object record, out object newRecord, out bool reselectEditHandle, double samePointEpsilonDistance)
    {
      newRecord = null;
      reselectEditHandle = false;
      if (!(record is ExteriorSurface.PreExSurfBreakOpData))
      {
        return false;
      }

      var bd = record as ExteriorSurface.PreExSurfBreakOpData;
      if (bd.BreakOpDataReference == null) return false;



      #region oldest version
      // Split points in teh length measure of the poly
      int polySegmentId = bd.BreakOpDataReference.SegmentId;
      int handleIndex = bd.HandleIndex;
      double t0 = bd.T0;
      double t1 = bd.T1;



      PointD t0Pt;
      PointD t1Pt;

      LineSeg origionalLine = this.EditedPoly.GetSide(polySegmentId);
      double lenOrigionalLine = origionalLine.GetLength();

      if (SysMathExt.EQ(lenOrigionalLine, 0)) return false;
      double tEpsilonDistance = samePointEpsilonDistance / lenOrigionalLine;// in 64th of an inch
      int otherSelTeReferenceId = EditedPoly.CircIndex(polySegmentId + 1);



      // A t0 near the start reuses the existing corner, so no near-duplicate point is added.
      bool isT0Start = t0.LE(0, tEpsilonDistance);
      if (isT0Start)
      {
        t0Pt = this.EditedPoly.GetPoint(polySegmentId);
      }
      else
      {
        t0Pt = origionalLine.GetPointByT(t0);
      }

      bool isT1End = t1.GE(1, tEpsilonDistance);
      if (isT1End)
      {
        t1Pt = this.EditedPoly.GetPoint(otherSelTeReferenceId);
      }
      else
      {
        t1Pt = origionalLine.GetPointByT(t1);
      }

      //Create the split poly
      Polygon workingPoly = new Polygon();
      PointD[] siblings = EditedPoly.ToArray();
      int nSiblings = siblings.Count();

      for (int pass = 0; pass < nSiblings; ++pass)
      {

        if (polySegmentId == pass) // our line
        {
          if (isT0Start == true)
          {
            workingPoly.AddPoint(t0Pt);
          }
          else
          {
            workingPoly.AddPoint(siblings[pass]);
            workingPoly.AddPoint(t0Pt);
          }
        }
        else if (otherSelTeReferenceId == pass && pass != 0) // other line
        {
          if (isT1End == true)
          {
            workingPoly.AddPoint(t1Pt);
          }
          else
          {
            workingPoly.AddPoint(t1Pt);
            workingPoly.AddPoint(siblings[pass]);
          }
        }
        else // sibling line
        {
          workingPoly.AddPoint(siblings[pass]);
        }
      }

      // if we didnt incorporate the otherline for the start point , then do so now.
      // if we did, the other seleteabline  would be handle index == 0.
      if (otherSelTeReferenceId == 0) workingPoly.AddPoint(t1Pt);

      #endregion

      EditedPoly = workingPoly;

      var dragData = new HandleData()
      {
        EhSegmentId = (polySegmentId + handleIndex),
        PolyId = this.Id

      };
      newRecord = dragData;
      reselectEditHandle = true;
      return true;
    }



    public bool BreakVertex(object breakDataObject, out object newRecord, out bool reselectEditHandle, double samePointEpsilonDistance)
    {
      newRecord = null;
      reselectEditHandle = false;
      if (!(breakDataObject is ExteriorSurface.PreExSurfBreakOpData))
      {
        return false;
      }

      var bd = breakDataObject as ExteriorSurface.PreExSurfBreakOpData;
      if (bd.BreakOpDataReference == null) return false;


      // Split points in teh length measure of the poly
      int polySegmentId = bd.BreakOpDataReference.SegmentId;
      double t0 = bd.T0;

      LineSeg origionalLine = this.EditedPoly.GetSide(polySegmentId);
      double lenOrigionalLine = origionalLine.GetLength();

      if (SysMathExt.EQ(lenOrigionalLine, 0)) return false;

      // in all case case, we must break teh teestline into parts so we have points we can move in and out
      // to create vertical cut lines.
      double tEpsilonDistance = samePointEpsilonDistance / lenOrigionalLine;// in 64th of an inch



      PointD t0Pt;

      // "break" the origional line with t0 as the point
      bool isT0Start = t0.LE(0, tEpsilonDistance);
      if (isT0Start)
      {
        t0Pt = this.EditedPoly.GetPoint(polySegmentId);
      }
      else
      {
        bool isT0End = t0.GE(1, tEpsilonDistance);
        if (isT0End)
        {
          t0Pt = this.EditedPoly.GetPoint(EditedPoly.CircIndex(polySegmentId + 1));
        }
        else
        {
          t0Pt = origionalLine.GetPointByT(t0);
        }
      }



      //Create new poly by addign new point after n segmetn index.
      Polygon workingPoly = new Polygon();
      PointD[] siblings = EditedPoly.ToArray();
      int nSiblings = siblings.Count();

      for (int pass = 0; pass < nSiblings; ++pass)
      {
        workingPoly.AddPoint(siblings[pass]);
        // The new vertex goes straight after the start of the chosen side, so its index is
        // polySegmentId + 1. The returned handle points there.
        if (pass == polySegmentId)
        {
          workingPoly.AddPoint(t0Pt);
        }
      }


      EditedPoly = workingPoly;

      var dragData = new VertexHandleData()
      {
        EhSegmentId = (polySegmentId + 1),
        EhVertexId = (polySegmentId + 1),
        PolyId = this.Id
      };
      newRecord = dragData;
      reselectEditHandle = true;
      return true;
    }
    #region Points
    public bool GetPoints(out PointDs pts)
    {
      pts = new PointDs();
      if (EditedPoly == null) return false;
      int nSiblings = EditedPoly.Count;

      PointD[] pointList = EditedPoly.ToArray();

      for (int pass = 0; pass < nSiblings; ++pass)
      {
        pts.Add(pointList[pass]);
      }

      return true;
    }

    public bool GetPoints(out PointD[] pts)
    {
      if (EditedPoly == null)
      {
        pts = new PointD[3];
        return false;
      }
      pts = EditedPoly.ToArray();
      return true;
    }
    #endregion

    public GeomD GetPointSubset(Polygon extentsPoly, bool getBottom,
        bool makeAsCcw, double samePointEpsilon)
    {
      if (EditedPoly == null || extentsPoly == null) return new GeomD();
      if (EditedPoly.Count < 3 || extentsPoly.Count < 3) return new GeomD();

      var poly = EditedPoly;
      var pointList = poly.ToArray();

      var extentBottomLine = extentsPoly.GetSide(0);
      var extentTopLine = extentsPoly.GetSide(1);

      int bottom1st = -1;
      // The best t along the top side is tracked for points that sit at each end of the bottom
      // side. getBottom picks the highest t and the other mode picks the lowest.
      double bottom = (getBottom == true) ? double.MinValue : double.MaxValue;

      int top1st = -1;
      double top = (getBottom == true) ? double.MinValue : double.MaxValue;

      double bottomLineLen = extentBottomLine.GetLength();

      double t = bottomLineLen.EQ(0) ? 0 : samePointEpsilon / bottomLineLen;

      int ptCount = pointList.Count();
      for (int pass = 0; pass < ptCount; ++pass)
      {
        PointD pt = pointList[pass];
        double tBottom = extentBottomLine.SnapT(pt);
        double tTop = extentTopLine.SnapT(pt);

        // A point with t near 1 on the bottom side sits at its far corner; the tolerance is the
        // same-point distance in t units.
        if (tBottom.EQ(1, t))
        {
          if (getBottom == true)
          {
            if (tTop >= bottom)
            {
              bottom = tTop;
              bottom1st = pass;
            }
          }
          else
          {
            if (tTop <= bottom)
            {
              bottom = tTop;
              bottom1st = pass;
            }
          }
        }

        if (tBottom.EQ(0, t))
        {
          if (getBottom == true)
          {
            if (tTop >= top)
            {
              top = tTop;
              top1st = pass;
            }
          }
          else
          {
            if (tTop <= top)
            {
              top = tTop;
              top1st = pass;
            }
          }
        }

      }

      // we found nothing? exit
      if (bottom1st < 0 || top1st < 0)
      {
        return new GeomD();
      }


      GeomD ret = new GeomD(ptCount);


      // we found somethign along the bottom, we found something along the top.

      // Compare to the passed in polygon as to whether we need to reverse output.
      // stolen from PolygonOperator::GetPointSubset(
      bool doRetAsCCw = (getBottom == true && makeAsCcw == true || getBottom == false && makeAsCcw == false);
      if (doRetAsCCw)
      {
        // reverse order
        for (int pass = 0; pass < ptCount; ++pass)
        {
          // The walk wraps round the ring and stops at the other match, so it returns a single arc
          // of points, both ends included.
          int j = poly.CircIndex(top1st + pass);
          ret.AddPoint(pointList[j]);

          if (j == bottom1st) break;
        }
      }
      else
      {
        for (int pass = 0; pass < ptCount; ++pass)
        {
          int j = poly.CircIndex(bottom1st + pass);
          ret.AddPoint(pointList[j]);

          if (j == top1st) break;
        }
      }
      return ret;
    }

    /// <summary>
    /// Align the drag overwrite command..
    /// </summary>
    /// <returns></returns>
    public bool UpdatePoint(int sideIndex, PointD newPt,
        Polygon extentsPoly, double samePointEpsilon)
    {
      if (extentsPoly == null || EditedPoly == null) return false;
      if (EditedPoly.Count < 3 || extentsPoly.Count < 3) return false;

      var fullextent = extentsPoly.ToArray();

      var fullEditlist = EditedPoly.ToArray();

      PointD bottom;
      PointD top;

      // The extents polygon is read as at least three ordered corners: index 0, 1 and 2, giving
      // the bottom and top of each side. Any side index above 3 is refused.
      switch (sideIndex)
      {
        case 0:
          bottom = fullextent[1].SetZ(newPt.Z);
          top = fullextent[2];
          break;
        case 1:
          bottom = fullextent[0];
          top = newPt.SetZ(fullextent[1].Z);
          break;
        case 2:
          bottom = fullextent[1];
          top = fullextent[2].SetZ(newPt.Z);
          break;
        case 3:
          bottom = newPt.SetZ(fullextent[0].Z);
          top = fullextent[1];
          break;
        default:
          return false;
      }

      LineSeg editedLine = new LineSeg(bottom, top);

      // Sides 0 and 2 measure positions along extents corners 1 to 2; sides 1 and 3 measure along
      // corners 0 to 1.
      bool isOldAnchor = (sideIndex == 0) || (sideIndex == 2);

      LineSeg lineIn = isOldAnchor == true
          ? new LineSeg(fullextent[1], fullextent[2])
          : new LineSeg(fullextent[0], fullextent[1]);

      int ptCount = fullEditlist.Count();

      var ret = new GeomD(ptCount);

      double workingLength = lineIn.GetLength();
      if (workingLength.EQ(0)) return false;

      double newLen = editedLine.GetLength();
      if (newLen.EQ(0)) return false;


      // The same-point distance turned into t units on each line, so 25.4 on a 254-long line
      // becomes 0.1 in t.
      double ep = samePointEpsilon / newLen;
      double ep2 = samePointEpsilon / workingLength;
      // Ratio of the old reference side to the new one, used to rescale each point's t onto the
      // edited line; an old length of 100 and a new one of 200 give 0.5.
      double len = workingLength / newLen;

      for (int pass = 0; pass < ptCount; ++pass)
      {
        PointD pt = fullEditlist[pass];

        double t = lineIn.SnapT(pt);
        PointD dst;


        // Points sitting on either end of the old reference side snap straight to the new ends, so
        // corners follow the drag exactly instead of drifting through the scaling.
        if (t.EQ(0, ep2))
        {
          dst = bottom;
        }
        else if (t.EQ(1, ep2))
        {
          dst = top;
        }
        else
        {
          double tVertOut; // t in the vertical line search space the new vertex.
          switch (sideIndex)
          {
            case 0:
              // Sides 0 and 3 keep the top end fixed, so t is measured back from 1; with len = 2 a
              // point at t = 0.75 lands at 1 - 2 * 0.25 = 0.5 on the edited line.
              tVertOut = 1 - (len * (1 - t));//OldFrontBottom ok
              break;
            case 1:
              // Sides 1 and 2 keep the bottom end fixed and scale t directly; with len = 0.5 a
              // point at t = 0.6 lands at 0.3 on the edited line.
              tVertOut = t * len;//NewFrontTop
              break;
            case 2:
              tVertOut = t * len;  //OldBackTop ok
              break;
            case 3:
              tVertOut = 1 - (len * (1 - t)); // backbottom ok.
              break;
            default:
              tVertOut = 0;
              Debug.Assert(false);
              break;
          }

          // A scaled t that falls outside the edited line is clamped to its nearest end, which
          // keeps every moved point on the segment.
          if (tVertOut.LE(0, ep))
          {
            dst = bottom;
          }
          else if (tVertOut.GE(1, ep))
          {
            dst = top;
          }
          else
          {
            dst = editedLine.GetPointByT(tVertOut);
          }
        }

        // For sides 0 and 2 a point keeps its own X and Y and only takes the new height; for sides
        // 1 and 3 it takes the new X and Y and keeps its own height.
        PointD outpt = isOldAnchor ? pt.SetZ(dst.Z) : dst.SetZ(pt.Z);

        ret.AddPoint(outpt);
      }

      // The polygon is replaced only once every point has been mapped, so an early return leaves
      // the old outline unchanged.
      EditedPoly = new Polygon(ptCount);
      EditedPoly.AddPoints(ret);
      return true;
    }


    /// <summary>
    /// based on surfacewalltopoperator, there are more statistics gathered there.
    /// Combine if we need it, fine here
    /// </summary>
    /// <param name="min"></param>
    /// <param name="max"></param>
    public void GetHeights(ref double min, ref double max)
    {
      // The values passed in are only widened, so a caller needs to start with min high and max
      // low, or the result is just those values.
      GetMinMaxZ(EditedPoly, ref min, ref max);
    }

    /// <summary>
    /// The pair wise rejects do not report if somethign changed by setoutput.Changed
    /// like the ThreeDPolyOperator
    /// </summary>
    /// <returns></returns>
    public bool CoalesceColinearSides(out bool changedSomething)
    {
      return CoalesceColinearSides(out changedSomething, 63.5, 4);
    }

    /// <summary>
    /// Didnt reject arctan. . reject pairswsie nodes.
    /// </summary>
    public bool CoalesceColinearSides(out bool changedSomething, double epsilonSamePoint,
        double epislonAngleDegrees)
    {
      Polygon polyDestination;
      if (ManualEditVerticalPolygon.CoalesceColinearSides(EditedPoly, out polyDestination,
          out changedSomething, epsilonSamePoint, epislonAngleDegrees) == true)
      {
        EditedPoly = polyDestination;
        return true;
      }
      return false;
    }

    /// <summary>
    /// Render support
    /// </summary>
    public void GetCenterPoint(int vertexId, out PointD halfwayPt, bool in3D)
    {
      // The neighbours wrap at both ends, so the midpoint for vertex 0 uses the last point and
      // point 1.
      int prevVertexId = vertexId - 1;
      if (prevVertexId < 0)
      {
        prevVertexId = EditedPoly.Count - 1;
      }

      int nextVertexId = vertexId + 1;
      if (nextVertexId >= EditedPoly.Count)
      {
        nextVertexId = 0;
      }

      PointD angleOriginPt = EditedPoly.GetPoint(prevVertexId);
      PointD angleEndPt = EditedPoly.GetPoint(nextVertexId);
      // In 3D both neighbours are moved to this vertex's height; otherwise they are flattened to
      // the XY plane.
      if (in3D == true)
      {
        double z = EditedPoly.GetPoint(vertexId).Z;
        angleOriginPt = angleOriginPt.SetZ(z);
        angleEndPt = angleEndPt.SetZ(z);
      }
      else
      {
        angleOriginPt = angleOriginPt.ProjectXY();
        angleEndPt = angleEndPt.ProjectXY();
      }

      LineSeg line = new LineSeg(angleOriginPt, angleEndPt);
      halfwayPt = line.GetMidPoint();
    }

    /// <summary>
    /// Renders the helper right triangle between the two points and labels its two acute angles.
    /// </summary>
    /// <param name="dp"></param>
    /// <param name="topPt"></param>
    /// <param name="otherPt"></param>
    /// <param name="angleDeg"></param>
    public void RenderVertialRightTriangleMeasurements(DisplayParams dp,
        PointD topPt, PointD otherPt, double angleDeg)
    {

      // lift up so we can see teh measurements in teh wireframe
      topPt += new PointD(0, 762, 0);
      otherPt += new PointD(0, 762, 0);

      // interesting is that the snapshot is using the Z of the other pt for horizontal.
      PointD horizontalAxisPt = topPt.SetZ(otherPt.Z);

      // render the help triangle.
      dp.engine.SetPenColor(SysCore.STDCOLOR_BLACK);
      dp.engine.SetLineStyle(RenderLineStyle.RLS_DOT);
      dp.engine.Line(topPt, otherPt);
      dp.engine.Line(otherPt, horizontalAxisPt);  // this is the horizontal leg to measure the altitude.
      dp.engine.Line(horizontalAxisPt, topPt);  // hypotenuse of help triangle.

      // The line to which we rotate to is the altitude.
      // i.e. the line from the tip of the triangle to where it intersects the horizontal axix.
      PointD topNormal = PointD.NormalizedVectorXY(topPt, otherPt);

      bool highlight = HighlightableAngle(angleDeg);
      dp.engine.SetFillColor(highlight == true ? SysCore.STDCOLOR_HIGHLIGHT
          : SysCore.STDCOLOR_BLACK);

      var ignoreOut = string.Format("{0:F1}", angleDeg);
      var backTopOrigin = topPt; // end
      var backTopAngleEnd = topPt + ScaleVector(127, topNormal);
      Mat4 backTopRotation = MeasurableHelper.GetTextRotationConstrainedToSegment(
          backTopOrigin,
          backTopAngleEnd,
          dp.engine);
      dp.engine.Text3D(ignoreOut, topPt, backTopRotation, SK_TEXT_JUSTIFY.SK_TEXT_RIGHT,
          SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER);

      // Bottom pt is the one not at 90 it is the yet to find
      // which after we call GetPointByTVector is the oppostite of 90-AngleOut
      ignoreOut = string.Format("{0:F1}", 90 - angleDeg);
      var backBottomOrigin = otherPt; // end
      var backBottomAngleEnd = otherPt + ScaleVector(127, topNormal);
      Mat4 backButtomRotaion = MeasurableHelper.GetTextRotationConstrainedToSegment(
          backBottomOrigin,
          backBottomAngleEnd,
          dp.engine);
      dp.engine.Text3D(ignoreOut, otherPt, backButtomRotaion,
          SK_TEXT_JUSTIFY.SK_TEXT_RIGHT, SK_TEXT_JUSTIFY_VERTICAL.SK_TEXT_CENTER);

    }

    #region Private Poly Methods

    /// <summary>
    /// EFT based.not a perfect simple poly-to-simple operation as it can break
    /// polygon by returning a complex shape if the poly input has very small segments
    /// </summary>
    /// <param name="polyDestination"></param>
    /// <returns></returns>
    public static bool CoalesceColinearSides(Polygon poly, out Polygon polyDestination,
        out bool changedSomething, double epislonSamePoint, double epislonAngleDegrees)
    {

      changedSomething = false;

      if (poly == null || poly.Count < 3)
      {
        polyDestination = new Polygon();
        return false;
      }

      int nPts = poly.Count;
      PointDs pds = new PointDs(nPts);

      var ptList = poly.ToArray();
      for (int pass = 0; pass < nPts; ++pass)
      {
        pds.Add(ptList[pass]);
      }


      // Each step looks at three neighbours in a ring. When the middle point matches the first, or
      // the three lie on one line, the middle one is dropped and the same start point is tested
      // again against the new neighbours.
      for (int pass = 0; pass < nPts; ++pass)
      {
        int _h = Sketch.Interface.Extras.SktMathExt.Circ(pass + 1, nPts);
        int _t = Sketch.Interface.Extras.SktMathExt.Circ(pass + 2, nPts);

        PointD pt0 = pds[pass];
        PointD pt1 = pds[_h];
        PointD pt2 = pds[_t];

        bool isEqual = pt0.IsEqual(pt1, epislonSamePoint);
        bool isColinear = CoLinearSequentialLineCheck(ref pt0, ref pt1, ref pt2, epislonAngleDegrees);
        if (isEqual == true || isColinear)
        {
          pds.RemoveAt(_h);
          // The count shrinks with the list, so the ring indices above wrap over the points that
          // are still there.
          nPts = nPts - 1;
          pass--;
          changedSomething = true;
        }
      }

      // When nothing was merged, a copy of the input is returned, so the caller gets a new
      // instance either way.
      if (!changedSomething)
      {
        polyDestination = new Polygon(poly);
        return true;
      }

      polyDestination = new Polygon();
      // When merging leaves fewer than three points, the result is an empty polygon and false is
      // returned, and the caller keeps its old outline.
      if (nPts < 3) return false; // a design choice: custody specific.

      foreach (PointD _pt in pds)
      {
        PointD pt = _pt;  // so we can use byref correctly
        polyDestination.AddPoint(pt);
      }

      return true;


    }

    /// <summary>
    /// for each incoming bidirection sequential
    /// line, check that the tips are overlapping and resolve as a
    /// colinear line
    /// </summary>
    /// <param name="pt0"></param>
    /// <param name="pt1"></param>
    /// <param name="pt2"></param>
    /// <returns></returns>
    public static bool CoLinearSequentialLineCheck(
        ref PointD pt0, ref PointD pt1, ref PointD pt2,
        double epislonAngleDegrees)
    {
      // adapted form ThreeDPolyOperator.
      var seqLineSeg = new LineSeg(pt0, pt1);
      double p0p2Funct = seqLineSeg.SnapT(pt2);
      double p0p1Len = seqLineSeg.GetLength();
      PointD pt0p2AtHyptent; // that "t" the price is righ.
      pt0p2AtHyptent = seqLineSeg.GetPointByT(p0p2Funct);

      double p0p2Dist = pt0p2AtHyptent.Distance(pt2);
      // The angle is taken from a vector built out of the distance along the first side and the
      // sideways offset of the third point. So a point straight ahead or straight behind gives
      // about 0 or 180 degrees.
      double ang = new PointD(p0p2Funct * p0p1Len, p0p2Dist, 0).Angle;
      if (ang < 0) ang = -ang;


      // The angle tolerance is in degrees; the default of 4 counts bends within 4 degrees of
      // straight, or of folding straight back, as one line.
      if (ang.EQ(0, epislonAngleDegrees) || ang.EQ(180, epislonAngleDegrees))
      {
        return true;
      }
      return false;

    }

    /// <summary>
    /// THhis is used to decide whether we must adressthe
    /// overall monotone assertion, and possibly focus the monotone overpide.
    /// the idea being monotones are ignorable before the graph category testing but are essential before
    /// the flat-Plate height testing can be passed as being "decidable".
    /// operator too constrained to user for general purpose use.
    /// </summary>
    /// <returns></returns>
    public static bool GetMinMaxZ(Polygon poly, ref double min, ref double max)
    {
      PointD[] pointList = poly.ToArray();
      int ptCount = pointList.Count();
      for (int pass = 0; pass < ptCount; ++pass)
      {
        double z = pointList[pass].Z;
        if (z < min) min = z;
        if (z > max) max = z;
      }
      return true;
    }


    /// <summary>
    /// this is similar to the ArchCalculator::UnitScalerVector implementation
    /// </summary>
    /// <returns></returns>
    public static PointD ScaleVector(double scaler, PointD normalizedVector)
    {
      return new PointD(scaler * normalizedVector.X, scaler * normalizedVector.Y, scaler * normalizedVector.Z);

    }


    /// <summary>
    /// simihard with the pitch and the plane breaks to highlight on occurance.
    /// </summary>
    /// <returns></returns>
    public static bool HighlightableAngle(double angleDeg)
    {
      // funny naming convention used in plane breaks.
      double mod = angleDeg % 22.5;
      if (mod.EQ(0, 0.05) || mod.EQ(22.5, 0.05)) return true;
      return false;
    }
    #endregion


    #region Edit Handle data representations.

    public class DragDescription
    {
      public int PolyId;
      public bool DdIsValid;
      public bool DdOnTopLine;
      public LineSeg EditLine;
      public int SegmentId;
    }

    public class PreBreakHandleData
    {
      public int PolyId;
      public bool PbOnTopLine;
      public int PbSegmentId;
      public int PbBreakIndex;
      public double T0;
      public double T1;

    }

    public class PreBreakVertexHandleData
    {
      public int PolyId;
      public bool PbOnTopLine;
      public int PbSegmentId;
      public int PbBreakIndex;
      public double T0;
    }
    public class HandleData
    {
      public int PolyId;
      public bool EhTopLine;
      public int EhSegmentId;

    }

    public class VertexHandleData
    {
      public int PolyId;
      public bool EhTopLine;
      public int EhSegmentId;
      public int EhVertexId;
    }
    #endregion

  }
}
