/*
 * Builds barrel, gambrel and turret roof primitives from faces looked up by name. BuildPrim needs
 * the calls in a fixed order: it loads the faces listed in PrimData, unions their outlines into
 * UnionPoly (the footprint), then runs a type-specific builder that checks the geometry and fills
 * Ridges, Orientation, Slope or TurretSegCount. Barrels and gambrels order their faces along a
 * sort line taken from the first face's XY direction. Turrets cluster nearby vertices into
 * CommonPoints to find a peak shared by every face, check the slopes and the even spacing of
 * directions, and replace UnionPoly with a regular polygon. Faces is appended to and never
 * cleared, so each instance is built once.
 */
using Sketch.Interface.Extras;
using Sketch.Sys;
using System;
using System.Collections.Generic;
namespace Sketch.Busi
{
   public class RIPrimMultiFace : RIPrimBase, IRIPrimClass
   {
      // basically we need a sort line that is longer than the longest 
      // edge of the polygon. The SORT_LINE_LENGTH increased because we had a hip in a sketch whose 
      // end feathered out a bit before the hip ridge ended and thus the sort line was outside the 
      // polyline that represent the end of the hip.
      const double SORT_LINE_LEN = 76200.0; // 300" or 25'

      public RIPrimData PrimData;
      public PrimClassEnum PrimClass { get { return PrimClassEnum.MultiFace; } }
      /// <summary>
      /// Filled only on the turret path, through ValidateTurretFaces. It gets the first face's
      /// slope even when validation later fails.
      /// </summary>
      public double Slope;
      public int TurretSegCount;
      /// <summary>
      /// XY direction of the middle sorted face for a barrel or the second sorted face for a
      /// gambrel. It stays null for turrets.
      /// </summary>
      public PointD? Orientation;
      /// <summary>
      /// One entry for a barrel and three for a gambrel.
      /// </summary>
      public RidgeInfo [] Ridges;
      public Polygon FPPoly { get { return UnionPoly; } }

      /// <summary>
      /// Filled by LoadFaces in the order of PrimData.Faces.
      /// </summary>
      public List<RIFace> Faces = new List<RIFace>();

      // bool checkOrientation is false for a Turret
      public bool BuildPrim( RIPrimData primData, List<RIFace> allFaces )
      {
         this.PrimData = primData;

         bool checkOrientation = false;
         switch( primData.PrimType )
         {
         case PrimTypeEnum.Barrel:
         case PrimTypeEnum.Gambrel:
            checkOrientation = true;
            break;
         case PrimTypeEnum.Turret:
            break;
         // Unsupported types are rejected before any faces are loaded, so Faces and UnionPoly stay
         // untouched.
         default:
            return false;
         }

         if( !LoadFaces( allFaces ) )
            return false;

         if(Faces.Count < 2)
         {
            // If we've filtered out our small faces then our gambrel might have only 3 faces or our turret only 5
            return false;
         }

         // Besides the orientation check, this sets UnionPoly, which BuildTurretBounds later reads
         // and replaces.
         if( !AssembleFaces( checkOrientation ) )
            return false;

         switch( primData.PrimType )
         {
         case PrimTypeEnum.Barrel:
            return BuildBarrel( );
         case PrimTypeEnum.Turret:
            return BuildTurret( );
         case PrimTypeEnum.Gambrel:
            return BuildGambrel( );
         default:
            return false;
         }
      }

      /// <summary>
      /// Accepts exactly the three types that BuildPrim can build.
      /// </summary>
      public static bool IsMultiFace( RIPrimData primData )
      {
         switch( primData.PrimType )
         {
         case PrimTypeEnum.Barrel:
         case PrimTypeEnum.Gambrel:
         case PrimTypeEnum.Turret:
            return true;
         default:
            return false;
         }
      }

      /// <summary>
      /// The sorted faces must form a chain in which each face is adjacent to the next. Every pair
      /// must also face the same or the opposite XY direction within 5 degrees; the inner loop
      /// starts at ii, so each face is also compared with itself at 0.
      /// </summary>
      public bool BuildBarrel()
      {
         var sortedFaces = new List<RIFace>();
         var sortedBases = new List<LineSeg>();
         var sortedTVals = new List<double>();
         if( !GetSortedFaces( sortedFaces, sortedBases, sortedTVals ) )
            return false;
         for( int ii = 0; ii < sortedFaces.Count - 1; ++ii )
         {
            if( !sortedFaces[ii].IsAdjacentFace( sortedFaces[ii + 1] ) )
               return false;
         }
         for( int ii = 0; ii < sortedFaces.Count; ++ii )
         {
            var planeA = sortedFaces[ii].PlaneEq;
            for( int jj = ii; jj < sortedFaces.Count; ++jj )
            {
               double subAngle = planeA.GetVectorXY().SubtractAngle( sortedFaces[jj].PlaneEq.GetVectorXY() );
               if( !SktMathExt.EQ( subAngle, 0, 5 ) && !SktMathExt.EQ( subAngle, 180, 5 ) )
                  return false;
            }
         }

         Ridges = new RidgeInfo[1];
         // The middle face in sorted order supplies the ridge height and orientation. For example,
         // with 5 faces, index 5/2 = 2 is used.
         Ridges[0].height = sortedFaces[sortedFaces.Count / 2].GetHighestZ();
         Orientation = sortedFaces[sortedFaces.Count / 2].PlaneEq.GetVectorXY();
         return true;
      }

      /// <summary>
      /// Turrets need at least 5 faces. Vertices are clustered within 762 (3 inches on the scale of
      /// SORT_LINE_LEN), and then the steps run in order: the peak and radius come first, then the
      /// slope check, then the new footprint built from both.
      /// </summary>
      public bool BuildTurret()
      {
         if( Faces.Count < 5 )
            return false;
         PointD peak;
         double radius;
         var commonPts = FindCommonPoints( 762.0 );
         if( !FindTurretPeak( commonPts, out peak, out radius, 762.0 ) )
            return false;
         if( !ValidateTurretFaces( out Slope ) )
            return false;
         if( !BuildTurretBounds( commonPts, radius, peak ) )
            return false;
         return true;
      }

      /// <summary>
      /// Only clusters lying at the turret radius (within 762) from the center, which are the eave
      /// corners, are scanned in angle order. A gap between consecutive corners counts as matching
      /// when it equals 360/n within 20/n degrees; for example, 8 faces give 45 ± 2.5 degrees. When
      /// three matching gaps occur in a row, the start of the third gap becomes the vertex the new
      /// bounds are built from. The method returns false if no such run exists, leaving UnionPoly
      /// unchanged.
      /// </summary>
      public bool BuildTurretBounds( CommonPoints commonPts, double radius, PointD centerPt )
      {
         SetTurretPtAngles( centerPt, commonPts );
         commonPts.SortByAngleWithPeak();
         double verySmallAngle = (360.0 / (double)Faces.Count);

         double eps = 762.0;
         int maxBadFSides = 0;

         int badFSideCount = 0;
         CommonPoint lastPt = null;
         PointD? newPeak = null;
         for( int ii = 0; ii < commonPts.Count; ++ii )
         {
            if( SktMathExt.EQ( commonPts[ii].GetAveragePoint().Distance2D( centerPt ), radius, eps ) )
            {
               var currPt = commonPts[ii];
               if( lastPt == null )
               {
                  lastPt = currPt;
               }
               else
               {
                  var lastAngle = lastPt.AngleWithPeak360;
                  var currAngle = currPt.AngleWithPeak360;
                  var subAngle = Math.Abs( lastAngle - currAngle );
                  // Wraps the gap into 0..180, so corners at 350 and 10 degrees give 20, not 340.
                  if( subAngle > 180 ) subAngle = 360 - subAngle;

                  if( SktMathExt.EQ( verySmallAngle, subAngle, 20.0 / (double)Faces.Count ) )
                  {
                     ++badFSideCount;
                     if( badFSideCount == 3 )
                     {
                        newPeak = lastPt.GetAveragePoint( );
                     }
                  }
                  else
                  {
                     // Any gap that does not match restarts the run, so the three matching gaps
                     // must be consecutive.
                     badFSideCount = 0;
                  }
                  if( badFSideCount > maxBadFSides )
                  {
                     maxBadFSides = badFSideCount;
                  }
                  lastPt = currPt;
               }
            }
         }
         if( newPeak != null )
         {
            Polygon newBounds = new Polygon();
            var pt2 = newPeak.Value;
            double currAngle = verySmallAngle;
            var tVec = PointD.VectorXY( centerPt, pt2 );
            TurretSegCount = 0;
            // For 8 faces, currAngle goes 45, 90, ..., 360 and stops at 405, so 8 points are
            // added. Each point is rotated one step further than the last, which brings the final
            // point back to the starting vertex.
            while( currAngle < verySmallAngle + 360 )
            {
               ++TurretSegCount;
               var rotZAngle = Angle.ToTurnDegrees( verySmallAngle );
               tVec = tVec.RotateXY( rotZAngle );
               pt2 = centerPt.Translate( tVec, radius );
               newBounds.AddPoint( pt2 );
               currAngle += verySmallAngle;
            }

            // The old footprint's lowest Z is read before the outline is replaced, so the new
            // regular polygon sits at the same height.
            double polyZ = UnionPoly.GetMinZ();
            UnionPoly.Set( newBounds );
            UnionPoly.SetZs( polyZ );

            return true;
         }

         return false;
      }

      /// <summary>
      /// A cluster within 762 of the center keeps its existing angle, 0 by default, so the peak
      /// cluster sorts with the smallest angles.
      /// </summary>
      public void SetTurretPtAngles( PointD centerPt, CommonPoints commonPts )
      {
         for( int ii = 0; ii < commonPts.Count; ++ii )
         {
            var pt = commonPts[ii].GetAveragePoint();
            if( !pt.IsEqual( centerPt, 762.0 ) )
            {
               commonPts[ii].AngleWithPeak360 = PointD.VectorXY( centerPt, pt ).Angle360;
            }
         }
      }

      /// <summary>
      /// The first face sets the reference slope and XY direction, and both are taken from each
      /// polygon's freshly computed plane. Every other face must match the slope within 31.75 and
      /// differ in direction by close to a whole multiple of 360/n.
      /// </summary>
      public bool ValidateTurretFaces( out double slope )
      {
         slope = 0;
         double baseAngle = 0;
         int num = Faces.Count;
         double wantedAngleDif = 360.0 / (double)num;
         for( int ii = 0; ii < num; ++ii )
         {
            var planeEq = Faces[ii].Poly.CalcPlaneEquation();
            double currSlope = planeEq.GetSlopeSKU();
            double currBaseAngle = planeEq.GetVectorXY().Angle360;
            if( ii == 0 )
            {
               slope = currSlope;
               baseAngle = currBaseAngle;
            }
            else if( !SktMathExt.EQ( slope, currSlope, 31.75 ) )
            {
               return false;
            }
            else
            {
               double baseAngleDif = Math.Abs( baseAngle - currBaseAngle );
               // For example, with 6 faces the step is 60 degrees. A difference of 120.5 gives a
               // fraction of 2.0083 and an error of -0.5 degrees, which is within 5/5 = 1.
               double szFraction = baseAngleDif / wantedAngleDif;

               // The error is the distance from the nearest whole step, scaled by the step
               // angle; it must be within 5/(n-1).
               if( !SktMathExt.EQ0( ( SktMath.RoundDoubleToInt( szFraction ) - szFraction ) * wantedAngleDif, 5.0 / ( num - 1 ) ) )
                  return false;
            }
         }
         return true;
      }

      /// <summary>
      /// The most populated cluster must have as many entries as there are faces and must include
      /// every face; its average point is the peak. The radius ends up as the largest XY length,
      /// over all faces, of the two edges that meet at the peak. Both branches below only ever
      /// raise it.
      /// </summary>
      public bool FindTurretPeak( CommonPoints commonPts, out PointD peak, out double radius, double eps )
      {
         radius = 0;
         peak = PointD.Origin;
         int num = Faces.Count;
         var mostCommon = commonPts.FindMostCommon();
         if( mostCommon == null || num != mostCommon.Count )
            return false;
         peak = mostCommon.GetAveragePoint();
         foreach( var face in Faces )
         {
            if( !mostCommon.ContainsFace( face ) )
               return false;
            var ptIdx = face.Poly.FindPointXY( peak, eps );
            var edge1 = face.Poly.GetSideLengthXY( ptIdx );
            var edge2 = face.Poly.GetSideLengthXY( face.Poly.CircIndex( ptIdx - 1 ) );
            double bigger = edge1 > edge2 ? edge1 : edge2;
            if( SktMathExt.EQ( bigger, radius, eps ) )
            {
               radius = bigger > radius ? bigger : radius;
            }
            else if( bigger > radius )
            {
               radius = bigger;
            }
         }
         return true;
      }

      /// <summary>
      /// Every vertex of every face joins the first cluster whose current average lies within eps,
      /// or else starts a new cluster. Because the averages shift as points are added, the result
      /// can depend on face order.
      /// </summary>
      public CommonPoints FindCommonPoints( double eps )
      {
         var commonPts = new CommonPoints();
         foreach( var face in Faces )
         {
            foreach( PointD pt in face.Poly )
            {
               commonPts.AddPoint( pt, face, eps );
            }
         }
         return commonPts;
      }

      #region CommonPoint, CommonPoints

      /// <summary>
      /// Holds one point and one face entry per vertex added, so the same face can appear twice,
      /// and Count counts entries rather than distinct faces.
      /// </summary>
      public class CommonPoint
      {
         Polygon _points = new Polygon();
         List<RIFace> _faces = new List<RIFace>();
         public double AngleWithPeak360 = 0;

         public void AddPoint( PointD point, RIFace face )
         {
            _points.AddPoint( point );
            _faces.Add( face );
         }

         public bool IsEqual( PointD point, double eps )
         {
            return point.IsEqual( GetAveragePoint(), eps );
         }

         public PointD GetAveragePoint()
         {
            return _points.GetCenterPoint();
         }

         public bool ContainsFace( RIFace face )
         {
            return _faces.Contains( face );
         }

         public int Count { get { return _faces.Count; } }
      }

      public class CommonPoints : List<CommonPoint>
      {
         public void AddPoint( PointD point, RIFace face, double eps )
         {
            bool addedPoint = false;
            foreach( var comPt in this )
            {
               if( comPt.IsEqual( point, eps ) )
               {
                  comPt.AddPoint( point, face );
                  addedPoint = true;
                  break;
               }
            }
            if( !addedPoint )
            {
               var comPt = new CommonPoint();
               comPt.AddPoint( point, face );
               Add( comPt );
            }
         }

         /// <summary>
         /// The strict comparison keeps the earliest cluster on ties. An empty list returns null.
         /// </summary>
         public CommonPoint FindMostCommon()
         {
            int counter = 0;
            CommonPoint comPt = null;
            foreach( var pt in this )
            {
               if( pt.Count > counter )
               {
                  comPt = pt;
                  counter = pt.Count;
               }
            }
            return comPt;
         }

         static int CompareAngleWithPeak( CommonPoint comPt0, CommonPoint comPt1 )
         {
            return SktMath.CompareDoubles( comPt0.AngleWithPeak360, comPt1.AngleWithPeak360 );
         }

         /// <summary>
         /// Sort the common points by the angle created by the line from their average point
         /// to the peak point and 360 degrees.
         /// </summary>
         public void SortByAngleWithPeak( )
         {
            this.Sort( CompareAngleWithPeak );
         }

      }

      #endregion

      /// <summary>
      /// A line of length SORT_LINE_LEN starts at the first face's base point and runs along that
      /// face's XY direction. Each face's base start point is snapped onto it to get a t value, and
      /// the faces are insertion-sorted by ascending t. The three output lists stay parallel, and
      /// the method always returns true.
      /// </summary>
      public bool GetSortedFaces( List<RIFace> sortedFaces, List<LineSeg> sortedBaseLines, List<double> sortedTVals )
      {
         LineSeg sortLine = null;
         var normVec = Faces[0].PlaneEq.GetVectorXY();
         for( int ii = 0; ii < Faces.Count; ++ii )
         {
            LineSeg currFaceBase = Faces[ii].GetBaseLine();
            double currTVal;
            bool inserted = false;
            if( ii == 0 )
            {
               sortLine = new LineSeg( currFaceBase.P0, normVec, SORT_LINE_LEN );
               currTVal = sortLine.SnapTXY( currFaceBase.P0 );
            }
            else
            {
               var ptOnFaceOne = currFaceBase.P0;
               currTVal = sortLine.SnapTXY( ptOnFaceOne );
               for( int jj = 0; jj < sortedFaces.Count; ++jj )
               {
                  var ptOnFaceTwo = sortedBaseLines[jj].P0;
                  double tOfFaceTwo = sortLine.SnapTXY( ptOnFaceTwo );
                  // The strict comparison places a face with an equal t after those already
                  // sorted, keeping their arrival order.
                  if( currTVal < tOfFaceTwo )
                  {
                     sortedFaces.Insert( jj, Faces[ii] );
                     sortedBaseLines.Insert( jj, currFaceBase );
                     sortedTVals.Insert( jj, currTVal );
                     inserted = true;
                     break;
                  }
               }
            }
            if( inserted )
               continue;
            sortedFaces.Add( Faces[ii] );
            sortedBaseLines.Add( currFaceBase );
            sortedTVals.Add( currTVal );
         }
         return true;
      }

      /// <summary>
      /// Expects exactly 4 faces in sorted order 0..3. The outer pair (0, 3) and the inner pair (1,
      /// 2) must each match in slope within 31.75 and in eave height within 127. Faces 0 and 1 and
      /// faces 2 and 3 must point the same way, the opposite faces must point opposite ways within
      /// 5 degrees, and the faces must form an adjacent chain.
      /// </summary>
      public bool BuildGambrel()
      {
         if( Faces.Count != 4 )
            return false;
         var sortedFaces = new List<RIFace>();
         var sortedBases = new List<LineSeg>();
         var sortedTVals = new List<double>();
         if( !GetSortedFaces( sortedFaces, sortedBases, sortedTVals ) )
            return false;

         if( !SktMathExt.EQ( sortedFaces[0].PlaneEq.GetSlopeSKU(), sortedFaces[3].PlaneEq.GetSlopeSKU(), 31.75 ) ||
             !SktMathExt.EQ( sortedFaces[1].PlaneEq.GetSlopeSKU(), sortedFaces[2].PlaneEq.GetSlopeSKU(), 31.75 ) )
            return false;

         if( !SktMathExt.EQ( sortedBases[0].P0.Z, sortedBases[3].P1.Z, 127.0 ) ||
             !SktMathExt.EQ( sortedBases[1].P0.Z, sortedBases[2].P1.Z, 127.0 ) )
            return false;

         if( !SktMathExt.EQ( sortedFaces[0].PlaneEq.GetVectorXY().SubtractAngle( sortedFaces[1].PlaneEq.GetVectorXY() ), 0, 5 ) ||
             !SktMathExt.EQ( sortedFaces[2].PlaneEq.GetVectorXY().SubtractAngle( sortedFaces[3].PlaneEq.GetVectorXY() ), 0, 5 ) ||
             !SktMathExt.EQ( sortedFaces[0].PlaneEq.GetVectorXY().SubtractAngle( sortedFaces[3].PlaneEq.GetVectorXY() ), 180, 5 ) ||
             !SktMathExt.EQ( sortedFaces[1].PlaneEq.GetVectorXY().SubtractAngle( sortedFaces[2].PlaneEq.GetVectorXY() ), 180, 5 ) )
            return false;

         if( !sortedFaces[0].IsAdjacentFace( sortedFaces[1] ) ||
             !sortedFaces[1].IsAdjacentFace( sortedFaces[2] ) ||
             !sortedFaces[2].IsAdjacentFace( sortedFaces[3] ) )
            return false;

         Ridges = new RidgeInfo[3];
         // The outer ridges sit at the base height of face 1, where the slope breaks, and the
         // middle ridge sits at the top of face 1.
         Ridges[0].height = sortedBases[1].P0.Z;
         Ridges[1].height = sortedFaces[1].GetHighestZ();
         Ridges[2].height = Ridges[0].height;

         // Sort-line t values are scaled by SORT_LINE_LEN, and t3 is measured from the first
         // face's position.
         double t0 = sortedTVals[0] * SORT_LINE_LEN;
         double t1 = sortedTVals[1] * SORT_LINE_LEN;
         double t3 = sortedTVals[3] * SORT_LINE_LEN - t0;
         Ridges[0].position = (t1 - t0) / t3;
         Ridges[1].position = t3 / 2;
         Ridges[2].position = t3 - Ridges[0].position;

         Orientation = sortedFaces[1].PlaneEq.GetVectorXY();
         return true;
      }

      /// <summary>
      /// Each name is matched linearly, and the first face with that name wins. Any missing name
      /// fails the load, and faces found before the failure remain in Faces.
      /// </summary>
      public bool LoadFaces( List<RIFace> allFaces )
      {
         foreach( var name in PrimData.Faces )
         {
            RIFace foundFace = null;
            foreach( var face in allFaces )
            {
               if( face.Name == name )
               {
                  foundFace = face;
                  break;
               }
            }
            if( foundFace != null )
            {
               Faces.Add( foundFace );
            }
            else
            {
               return false;
            }
         }
         return true;
      }

      /// <summary>
      /// With checkOrientation, every face's XY direction must be parallel or opposite, within 5
      /// degrees, to the first face's. The outlines are unioned, and the result must be exactly one
      /// polygon, which is flattened to the lowest Z of all faces. Its collinear sides are then
      /// merged within 127.
      /// </summary>
      public bool AssembleFaces( bool checkOrientation )
      {
         var polys = new List<Polygon>();
         PlaneEq? planeEq = null;
         double zValue = double.MaxValue;
         foreach( var face in Faces )
         {
            var faceOutline = face.Poly;
            if( checkOrientation )
            {
               var testPlaneEq = faceOutline.CalcPlaneEquation();

               if( planeEq == null )
               {
                  planeEq = testPlaneEq;
               }
               else
               {
                  var subAngle = planeEq.Value.GetVectorXY().SubtractAngle( testPlaneEq.GetVectorXY() );
                  if( !SktMathExt.EQ( subAngle, 180, 5 ) && !SktMathExt.EQ( subAngle, 0, 5 ) )
                     return false;
               }
               
            }
            double newZ = faceOutline.GetMinZ( );
            if( newZ < zValue )
            {
               zValue = newZ;
            }
            polys.Add( new Polygon( faceOutline ) );
         }
         double eps = 0.0001;
         BusiCore.UnionPolys( polys, true, true, eps );
         if( polys.Count != 1 )
            return false;
         UnionPoly = polys[0];
         UnionPoly.SetZs( zValue );
         UnionPoly.CoalesceColinearSidesXYDistanceMethod( true, 127.0 );
         return true;
      }
   }
}
