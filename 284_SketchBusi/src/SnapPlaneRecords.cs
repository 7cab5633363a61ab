/*
 * Collects snap planes from walls, exterior surfaces and roofs whose horizontal angle is parallel,
 * within EpsilonAngle, to a reference exterior surface. SetParameters must be called first,
 * because each filled-in AddPlanesIfParallel overload returns without adding anything while ExSurf
 * is null. Wall and exterior surfaces contribute their own surface polygons, while roof edges are
 * turned into planes by AddParallelLineGeneric. When HeightRangeCheck is set, candidates outside
 * MinZ to MaxZ, with EpsilonMinMax as tolerance, are skipped.
 */
using System.Collections.Generic;
using System.Linq;
using Core.Sys;
using Sketch.Sys;

namespace Sketch.Busi
{
  public class SnapPlaneRecords : List<SnapPlaneRecord>
  {
    public ExteriorSurface ExSurf;

    public bool IncludeUnderstructure;
    public double EpsilonAngle;

    public bool HeightRangeCheck;
    public double MinZ;
    public double MaxZ;
    public double EpsilonMinMax;

    public void SetParameters(ExteriorSurface exSurf, 
      bool includeUnderstructure, bool heightRangeCheck,
      double epsilonAngle, double minZ, double maxZ, double epsilonMinMax)
    {
      ExSurf = exSurf;
      IncludeUnderstructure = includeUnderstructure;
      EpsilonAngle = epsilonAngle;
      HeightRangeCheck = heightRangeCheck;
      MinZ = minZ;
      MaxZ = maxZ;
      EpsilonMinMax = epsilonMinMax;
    }

    public SnapPlaneRecords()
    { }
    
    public SnapPlaneRecords(int capasity)
      : base(capasity)
    { }

    /// <summary>
    /// Side 1 of each wall polygon is used for the height test, and side 0 supplies the XY angle
    /// that is compared with the reference angle.
    /// </summary>
    public void AddPlanesIfParallel(WallSurfaces wallSurfaces)
    {
      if (wallSurfaces == null || !wallSurfaces.Any() || ExSurf == null) return;
      double exLineAngle = ExSurf.GetAngle();

      for (int i = wallSurfaces.Count, icounter = 0; icounter < i; icounter++)
      {
        WallSurface wallSf = wallSurfaces[icounter];
        Polygon poly = wallSf.GetSurfacePolyCopy();
        if (poly == null) continue;

        LineSeg side1 = poly.GetSide(1);
        if (HeightRangeCheck && !ExteriorSurfaceOperator.IsLineWithinZ(side1, MinZ, MaxZ, EpsilonMinMax))
          continue;

        LineSeg side0 = poly.GetSide(0);
        double wallAngle = side0.GetAngleXY();
        if (ExteriorSurfaceOperator.ParallelCheck(wallAngle, exLineAngle, EpsilonAngle))
        {
          SnapPlaneRecord record = new SnapPlaneRecord { ObjPtr = wallSf, Poly = poly };
          Add(record);
        }
      }
    }

    public void AddPlanesIfParallel(ExteriorSurfaces surfaces)
    {
      if (surfaces == null || !surfaces.Any() || ExSurf == null) return;
      double exLineAngle = ExSurf.GetAngle();

      for (int i = surfaces.Count, icounter = 0; icounter < i; icounter++)
      {
        ExteriorSurface exS = surfaces[icounter];
        // As with walls, side 1 is used for the height test, but the angle comes from the
        // surface's own GetAngle.
        LineSeg side1 = exS.GetSide(1);
        if (HeightRangeCheck && !ExteriorSurfaceOperator.IsLineWithinZ(side1, MinZ, MaxZ, EpsilonMinMax))
          continue;
        
        double exSangle = exS.GetAngle();
        if (ExteriorSurfaceOperator.ParallelCheck(exSangle, exLineAngle, EpsilonAngle))
        {
          SnapPlaneRecord record = new SnapPlaneRecord { ObjPtr = exS, Poly = exS.GetSurfacePolyCopy() };
          Add(record);
        }
      }
    }

    /// <summary>
    /// Each roof edge that passes becomes its own record, so one roof can add several planes, and
    /// all of them point to that roof.
    /// </summary>
    public void AddPlanesIfParallel(StdRoof2s roofs)
    {
      if (roofs == null || !roofs.Any() || ExSurf == null) return;
      double exLineAngle = ExSurf.GetAngle();

      for (int i = roofs.Count, icounter = 0; icounter < i; icounter++)
      {
        StdRoof2 roof = roofs[icounter];
        List<Roof2.EdgeInfo> lines = roof.EdgeLines;
        if (lines == null) continue;
        for (int j = lines.Count, jcounter = 0; jcounter < j; jcounter++)
        {
          Roof2.EdgeInfo ei = lines[jcounter];
          LineSeg line = ei.Edge;
          AddParallelLineGeneric(line, roof, jcounter, exLineAngle);
        }

        // The understructure polygon's sides are also tested, indexed from zero like the edge
        // lines.
        if (IncludeUnderstructure)
        {
          Polygon polyUS = roof.GetUSPoly();
          for (int j = polyUS.Count, jcounter = 0; jcounter < j; jcounter++)
          {
            LineSeg line = polyUS.GetSide(jcounter);
            AddParallelLineGeneric(line, roof, jcounter, exLineAngle);
          }
        }
      }
    }
    public void AddPlanesIfParallel(RoofWireFrames roofs)
    {}

    public void AddPlanesIfParallel(List<RoofWireFrame2> roofs)
    {}

    /// <summary>
    /// Orders the line's end heights into lineMinZ and lineMaxZ, so both the range test and
    /// LineToPlane receive them sorted. It then builds the plane polygon from the two end points.
    /// </summary>
    public void AddParallelLineGeneric(LineSeg line, Base baseObj, int sideId, double exLineAngle)
    {
      if (line == null) return;
      double lineAngle = line.GetAngleXY();

      if (!ExteriorSurfaceOperator.ParallelCheck(lineAngle, exLineAngle, EpsilonAngle)) return;

      double lineMinZ, lineMaxZ;
      PointD begP = line.GetPoint(0);
      PointD endP = line.GetPoint(1);

      // If the heights are equal by SysMathExt.LT, the end point's Z becomes the minimum. For
      // example, a begin Z of 3 and an end Z of 1 give a minimum of 1 and a maximum of 3.
      if (SysMathExt.LT(begP.Z, endP.Z))
      {
        lineMinZ = begP.Z;
        lineMaxZ = endP.Z;
      }
      else
      {
        lineMinZ = endP.Z;
        lineMaxZ = begP.Z;
      }

      if (HeightRangeCheck && !ExteriorSurfaceOperator.IsLineWithinZ(lineMinZ, lineMaxZ, MinZ, MaxZ, EpsilonMinMax))
        return;

      // LineToPlane takes the maximum height before the minimum.
      var resultPoly = ExteriorSurfaceOperator.LineToPlane(begP, endP, lineMaxZ, lineMinZ);
      var record = new SnapPlaneRecord {ObjPtr = baseObj, Poly = resultPoly};
      Add(record);
    }
  }
}
