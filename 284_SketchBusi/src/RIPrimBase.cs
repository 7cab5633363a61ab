/*
 * Splits a face along a line. The largest leftover piece stays in the original face, and the other
 * leftover pieces and the intersection pieces become new child faces, each projected onto the
 * face's plane.
 */
using Sketch.Interface.Extras;
using Sketch.Sys;
using System.Collections.Generic;
namespace Sketch.Busi
{
	public class RIPrimBase
	{
      public Polygon UnionPoly;
      /// <summary>
      /// Pieces with an area below threshold are dropped and returned nowhere. If the line does not
      /// intersect the polygon, the face is left untouched and the list is empty.
      /// </summary>
      static public List<RIFace> SplitFace( LineSeg line, RIFace face, double threshold )
      {
         var newFaces = new List<RIFace>();
         Polygons intPolys = new Polygons();
         Polygons remainPolys = new Polygons();
         if( face.Poly.LineIntersectXY( line, intPolys, remainPolys ) )
         {
            PlaneEq planeEq = face.PlaneEq;
            var largestPoly = remainPolys[0];
            largestPoly.ProjectZToPlane( planeEq );
            if( remainPolys.Count > 1 )
            {
               for( int ii = 1; ii < remainPolys.Count; ++ii )
               {
                  remainPolys[ii].ProjectZToPlane( planeEq );
                  var smaller = remainPolys[ii];
                  // Swapping keeps the largest piece seen so far in largestPoly, so only the
                  // smaller one of each comparison is emitted as a child face.
                  if( largestPoly.Area( planeEq ) < smaller.Area( planeEq ) )
                  {
                     smaller = largestPoly;
                     largestPoly = remainPolys[ii];
                  }
                  if( smaller.Area( planeEq ) < threshold )
                     continue;

                  var splitFace = new RIFace( face );
                  RIFace.SetParentChild( face, face.Poly, splitFace );
                  splitFace.Poly.Set( smaller );
                  newFaces.Add( splitFace );
               }
            }
            // The pre-split outline is captured before face.Poly is overwritten, so the
            // intersection children are linked to the outline the face had before the split.
            var sourcePoly = new RIPolygon();
            sourcePoly.CopyFrom( face.Poly );
            face.Poly.Set( largestPoly );
            foreach( var intPoly in intPolys )
            {
               intPoly.ProjectZToPlane( planeEq );
               if( intPoly.Area( planeEq ) < threshold )
                  continue;

               var splitFace = new RIFace( face );
               RIFace.SetParentChild( face, sourcePoly, splitFace );
               splitFace.Poly.Set( intPoly );
               newFaces.Add( splitFace );
            }
         }
         return newFaces;
      }
	}

}
