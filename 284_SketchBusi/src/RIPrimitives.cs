/*
 * List of RIPrimGableHip primitives with two searches: one finds which primitives use a given
 * face, the other finds which ridge or hip line passes through a point. Both can exclude one
 * primitive, and the list order decides which match is found first.
 */
using Sketch.Sys;
using System.Collections.Generic;

namespace Sketch.Busi
{
   public class RIPrimitives : List<RIPrimGableHip>
   {
      /// <summary>
      /// Returns every primitive that reports having the face, except skipConn; a null skipConn
      /// excludes nothing. The A/B side from HasFace is ignored.
      /// </summary>
      public RIPrimitives FindConnsForFace( RIFace face, RIPrimGableHip skipConn )
      {
         var connsForFace = new RIPrimitives();
         foreach( var conn in this )
         {
            bool isFaceA;
            if( conn.HasFace( face, out isFaceA ) )
            {
               if( skipConn == null || conn != skipConn )
               {
                  connsForFace.Add( conn );
               }
            }
         }
         return connsForFace;
      }

      /// <summary>
      /// Returns the first primitive other than skipConn that has a vertex within 127 of testPt in
      /// XY. The ridge line is tried first, then only the first line of each of the four hip sets.
      /// isHipRidge is true only when a hip line matched, and null is returned when nothing
      /// matches.
      /// </summary>
      public RIPrimGableHip FindConnRidgeForPoint( PointD testPt, RIPrimGableHip skipConn, out bool isHipRidge )
      {
         isHipRidge = false;
         double eps = 127.0;
         foreach( var conn in this )
         {
            if( skipConn != conn )
            {
               if( conn.RidgeLine != null )
               {
                  if( conn.RidgeLine.FindPointXY( testPt, eps ) != -1 )
                  {
                     return conn;
                  }
               }
               if( conn.HipLinesAC != null )
               {
                  if( conn.HipLinesAC[0].FindPointXY( testPt, eps ) != -1 )
                  {
                     isHipRidge = true;
                     return conn;
                  }
               }
               if( conn.HipLinesAD != null )
               {
                  if( conn.HipLinesAD[0].FindPointXY( testPt, eps ) != -1 )
                  {
                     isHipRidge = true;
                     return conn;
                  }
               }
               if( conn.HipLinesBC != null )
               {
                  if( conn.HipLinesBC[0].FindPointXY( testPt, eps ) != -1 )
                  {
                     isHipRidge = true;
                     return conn;
                  }
               }
               if( conn.HipLinesBD != null )
               {
                  if( conn.HipLinesBD[0].FindPointXY( testPt, eps ) != -1 )
                  {
                     isHipRidge = true;
                     return conn;
                  }
               }
            }
         }
         return null;
      }
   }
}
